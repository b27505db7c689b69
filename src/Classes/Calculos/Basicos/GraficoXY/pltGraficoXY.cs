/*
 * Draws XY data plots in an XNA viewport, together with a grid, borders, axis labels and the world
 * position of the last left click. SetControleGrafico loads the effect, caches its parameters and
 * fonts, then pushes these shared references into every series. Resize and Resetando rebuild the
 * grid, border textures, camera and marker geometry in a fixed order. Render(GraphicsDevice) sets
 * the viewport and matrices and hands each level to the series; Render(SpriteBatch) draws the
 * grid, borders and texts by level. The two grid handlers derive axis steps from the data extents
 * and move the camera so the data fills the grid.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Controles.Grafico;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Constantes.Erros;
using CALTETEC.Formularios.Experimento;

namespace CALTETEC.Classes.Calculos.Basicos.GraficoXY
{
    /// <summary>
    /// Every series in _Graficos shares this instance's grid, effect, effect parameters, control
    /// and viewport by reference rather than holding its own.
    /// </summary>
    class pltGraficoXY : CALTETEC.Classes.Plotagem.ClasseBase
    {
        #region Privados
        /// <summary>
        /// Shared with every series, whose effect factor and marker sizes come from its two world
        /// multipliers.
        /// </summary>
        internal Grades Grades;
        internal s_Bordas Bordas;
		/// <summary>
		/// When false, Render(SpriteBatch) returns at once; inside this class it is only ever set
		/// to true, in the constructor.
		/// </summary>
		private bool _PlotarSprites;													//PLotar sprites
		private bool _PlotarBordas;														//Plotar bordas
		private bool _PlotarGrades;														//Plotar grades
		/// <summary>
		/// These stay null until SetControleGrafico loads the effect, and they are copied into
		/// every series by AtualizarInformacoesGrafico.
		/// </summary>
		private EffectParameter _ParamFator;
		private EffectParameter _ParamCor;
		private EffectParameter _ParamDeslocar;
        /// <summary>
        /// Written by MouseDown and read later by MontarTextoClick when the form runs the queued
        /// action.
        /// </summary>
        private string _TextoPlotarClick;                                               //Texto com informações do click
        private Textos _TextoClick;                                                     //Plotar click do mouse
        private List<clDadosGraficoXY> _Graficos;                                       //Informações dos gráficos
        private Textos _TextosGradeHorizontal;                                          //Textos grade horizontal
        private Textos _TextosGradeVertical;                                            //Textos grade vertical
        /// <summary>
        /// A single red vertex at the world origin, drawn as one point at level 2 by Rendering.
        /// </summary>
        private VertexPositionColor[] _Zero = new VertexPositionColor[] { new VertexPositionColor(new Vector3(0f, 0f, 0f), Color.Red) };
        #endregion

        #region Inicializacao
        /// <summary>
        /// The grid handlers are subscribed here, before any series exists, so every later factor
        /// calculation in Grades reaches this plot.
        /// </summary>
        internal pltGraficoXY(clTreeNode ControleBase)
            : base(ControleBase, true)
        {
            Grades = new Grades(Grades.e_ReferenciaLinhasHorizontais.BordaInferior);
            Grades.AntesCalcularFatores += new Grades.CalcularFatoresHandler(Grades_AntesCalcularFatores);
            Grades.DepoisCalcularFatores += new Grades.CalcularFatoresHandler(Grades_DepoisCalcularFatores);
            Bordas = new s_Bordas(35, 30, 60, 22);
            _PlotarSprites = _PlotarBordas = _PlotarGrades = true;
            _TextoClick = new Textos();
            _Graficos = new List<clDadosGraficoXY>();
            _TextosGradeHorizontal = new Textos();
            _TextosGradeVertical = new Textos();
        }
        public bool PlotarGrades
        {
            get { return _PlotarGrades; }
            set { _PlotarGrades = value; }
        }
        public bool PlotarBordas
        {
            get { return _PlotarBordas; }
            set { _PlotarBordas = value; }
        }
        /// <summary>
        /// Series added before a control was available captured null effect, parameter, control and
        /// viewport references, so the loop at the end hands them the fresh ones. Any exception is
        /// swallowed, which can leave _HDSL or the parameters null; Render(GraphicsDevice) then
        /// skips drawing because it checks _HDSL.
        /// </summary>
        internal override void SetControleGrafico(ctrlXNAControl Controle)
        {
            base.SetControleGrafico(Controle);
            try
            {
                // base.SetControleGrafico may leave the control null, and then nothing else is
                // prepared.
                if (_ControleGrafico != null)
                {
                    _UsarHDSL = true;
                    CarregarHDSL("Content\\MeuEfeito");
                    _ParamFator = _HDSL.Parameters["Fator"];
                    _ParamCor = _HDSL.Parameters["Cor"];
                    _ParamDeslocar = _HDSL.Parameters["Deslocar"];
                    _TextoClick.CriarFonte(_ControleGrafico);
                    _TextoClick.Cor = Color.Blue;
                    _TextosGradeHorizontal.CriarFonte(_ControleGrafico);
                    _TextosGradeVertical.CriarFonte(_ControleGrafico);
                    // AtualizarInformacoesGrafico reassigns every shared reference on each series,
                    // not just the newly loaded effect.
                    foreach (clDadosGraficoXY Grafico in _Graficos)
                    {
                        AtualizarInformacoesGrafico(Grafico);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The order matters: the grid and its labels are rebuilt for the new viewport, then the
        /// border textures, then the camera. Marker geometry comes last because GerarCustoms turns
        /// a few pixels into world units through the current viewport and camera, so markers built
        /// earlier would have the old size.
        /// </summary>
        internal override void Resize()
        {
            base.Resize();
            CriarGrades();
            Bordas.GerarTexturas(_ControleGrafico, ViewPort);
            CameraMoved();
            foreach (clDadosGraficoXY Grafico in _Graficos)
            {
                Grafico.GerarCustoms();
            }
        }
        #endregion

        #region Privados
        /// <summary>
        /// While neither set of grid lines exists yet, each camera move asks the experiment form to
        /// queue a full reset of this plot, which later runs Resetando.
        /// </summary>
        protected override void CameraMoving()
        {
            if (Grades._LinhasHorizontais == null && Grades._LinhasVerticais == null)
            {
                ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this, true));
            }
        }
        /// <summary>
        /// Camera, borders, grid and markers are rebuilt under a lock on this instance. A failure
        /// is not rethrown; it is reported through the control as a DadosErro whose description has
        /// its "&lt;a&gt;" placeholder replaced with the plot name.
        /// </summary>
        protected override void Resetando()
        {
            try
            {
                lock (this)
                {
                    CameraMoved();
                    Bordas.GerarTexturas(_ControleGrafico, ViewPort);
                    CriarGrades();
                    foreach (clDadosGraficoXY Grafico in _Graficos)
                    {
                        Grafico.Resetar();
                    }
                }
            }
            catch (Exception Erro)
            {
                DadosErro MeuErro = new DadosErro(_ControleBase.Nome, "HxA00011");
                MeuErro.OutrasInformacoes = Erro.ToString();
                MeuErro.Descricao = MeuErro.Descricao.Replace("<a>", "Plotagem Gráfico XY");
                _ControleBase.AdicionarErro(MeuErro);
            }
        }
        /// <summary>
        /// Nothing is drawn unless the viewport, the control and the effect all exist. World is
        /// identity, so vertices reach the effect in their own coordinates and the Fator parameter
        /// does the scaling. RetornarViewPort gives the control its own viewport back after this
        /// plot's area is drawn.
        /// </summary>
        internal override void Render(GraphicsDevice Device, byte Nivel)
        {
            try
            {
                if (ViewPort != null && _ControleGrafico != null && _HDSL != null)
                {
                    Device.Viewport = ViewPort._Viewport;
                    Device.VertexDeclaration = ViewPort._basicEffectVertexDeclaration;
                    _ParamProjectionMatrix.SetValue(ViewPort._Camera.ProjectionMatrix);
                    _ParamViewMatrix.SetValue(ViewPort._Camera.ViewMatrix);
                    _ParamWorldMatrix.SetValue(Matrix.Identity);
                    Rendering(Device, Nivel);
                    _ControleGrafico.RetornarViewPort();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Every series draws first at each level: at level 1 raw lines or pixels, at level 2
        /// markers. At level 2 the origin point is then drawn on top with the same effect.
        /// </summary>
        protected override void Rendering(GraphicsDevice Device, byte Nivel)
        {
            try
            {
                foreach (clDadosGraficoXY Grafico in _Graficos)
                {
                    Grafico.Rendering(Device, Nivel);
                }

                if (Nivel == 2)
                {
                    // If Begin throws, for example because the effect is still begun from an
                    // earlier failed frame, End is called and Begin is tried once more; a second
                    // failure drops to the outer catch.
                    try
                    {
                        _HDSL.Begin();
                    }
                    catch
                    {
                        _HDSL.End();
                        _HDSL.Begin();
                    }
                    // Same factor vector the series use, with the vertical multiplier in x and the
                    // horizontal multiplier in y, so the origin lands where the scaled data's zero
                    // does.
                    _ParamFator.SetValue(new Vector4(Grades.MultiplicadorDivisaoVerticalWorld, Grades.MultiplicadorDivisaoHorizontalWorld, 0.0f, 1.0f));
                    _ParamCor.SetValue(Color.Red.ToVector4());

                    foreach (EffectPass CurrentPass in _HDSL.CurrentTechnique.Passes)
                    {
                        try
                        {
                            CurrentPass.Begin();
                        }
                        catch
                        {
                            CurrentPass.End();
                            CurrentPass.Begin();
                        }
                        Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.PointList, _Zero, 0, _Zero.Length);
                        CurrentPass.End();
                    }

                    _HDSL.End();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Level 0 draws only the grid, level 1 draws nothing, and every other level draws borders,
        /// grid, both label sets and the click text in that order.
        /// </summary>
        internal override void Render(SpriteBatch spriteBatch, byte Nivel)
        {
            if(!_PlotarSprites){return;}
            try
            {
                if (Nivel == 0)
                {
                    if (Grades != null && _PlotarGrades)
                    {
                        Grades.Render(spriteBatch, Nivel);
                    }
                }
                else if (Nivel == 1)
                {

                }
                else
                {
                    if (_PlotarBordas)
                    {
                        Bordas.Render(spriteBatch);
                    }

                    if (_PlotarGrades && Grades != null)
                    {
                        Grades.Render(spriteBatch, Nivel);
                    }

                    if (_TextosGradeHorizontal != null)
                    {
                        _TextosGradeHorizontal.Render(spriteBatch);
                    }
                    if (_TextosGradeVertical != null)
                    {
                        _TextosGradeVertical.Render(spriteBatch);
                    }

                    _TextoClick.Render(spriteBatch);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Only the left button is handled, returning true; any other button returns false. The
        /// screen point is turned into a world point and formatted with the current culture. A
        /// click at (100, 50) gives "Screen(100;50)     World(x;y)". The text object is not changed
        /// here; the update is queued on the experiment form as a synchronous action.
        /// </summary>
        public bool MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Vector3 Posicao = ControleGrafico.GetPickedPosition(ViewPort, new Vector2(e.X, e.Y));
                _TextoPlotarClick = "Screen(" + e.X.ToString() + ";" + e.Y.ToString() + ")     World(" + Posicao.X.ToString() + ";" + Posicao.Y.ToString() + ")";
                _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(MontarTextoClick);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Replaces any earlier click text with one entry at the viewport's top-left corner (0, 0).
        /// </summary>
        private void MontarTextoClick()
        {
            _TextoClick.Resetar();
            _TextoClick.Add(_TextoPlotarClick, new Vector2(0, 0));
        }
        #endregion

        #region Grades
        /// <summary>
        /// Returns quietly when there is no control. The device is handed to the grid only once.
        /// The grid is regenerated only while the control has a device, but both label sets are
        /// rebuilt in every case; their own try blocks absorb missing grid lines.
        /// </summary>
        private void CriarGrades()
        {
            if (_ControleGrafico == null) { return; }
            if (Grades == null || !Grades.DeviceSetado)
            {
                Grades.SetDevice(_ControleGrafico.Device);
            }
            if (_ControleGrafico.Device != null)
            {
                Grades.GerarGrade(ViewPort, Bordas);
            }
            CriarTextoGradeHorizontal();
            CriarTextoGradeVertical();
        }
        /// <summary>
        /// Each label is the world Y at the left border of a horizontal line, divided by the
        /// horizontal multiplier and floored to two decimals. World 12.3456 with multiplier 2 gives
        /// 6.1728, then Floor(617.28)/100 = 6.17, shown as "6.17"; -1.234 floors to -1.24. Labels
        /// step by ValorDivisao while the screen position moves up by the line spacing.
        /// </summary>
        private void CriarTextoGradeHorizontal()
        {
            try
            {
                _TextosGradeHorizontal.Resetar();
                // The first horizontal vertex sets the starting screen Y; each line has two
                // vertices, so the loop below steps by 2 and makes one label per line.
                float PosicaoY = Grades._LinhasHorizontais.Vertices[0].Y;
                float ValorY = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(Bordas.Esquerda, PosicaoY)).Y;
                Vector2 Tamanho = new Vector2(0);
                Vector2 Vazio = new Vector2(0);
                ValorY /= Grades.MultiplicadorDivisaoHorizontalWorld;
                ValorY = (float)Math.Floor(ValorY * 100) / 100;
                // A zero multiplier or a failed pick gives infinity or NaN, and then no horizontal
                // labels are made at all.
                if (!Single.IsInfinity(ValorY) && !Single.IsNaN(ValorY))
                {
                    for (int Posicao = 0; Posicao < Grades._LinhasHorizontais.Vertices.Count; Posicao += 2)
                    {
                        // Add returns the measured text size, and the entry it just appended, at
                        // PosicaoArray - 1, is then moved to its final position.
                        Tamanho = _TextosGradeHorizontal.Add(ValorY.ToString("#,##0.00"), Vazio);
                        // Right-aligned 5 pixels left of the left border and offset by the
                        // viewport's screen X, because Bordas is relative to the viewport.
                        _TextosGradeHorizontal._Textos[_TextosGradeHorizontal.PosicaoArray - 1].Posicao.X = Bordas.Esquerda - 5 - (Tamanho.X) + ViewPort._Viewport.X;
                        // Centres the label vertically on its grid line.
                        _TextosGradeHorizontal._Textos[_TextosGradeHorizontal.PosicaoArray - 1].Posicao.Y = PosicaoY - Tamanho.Y / 2;
                        ValorY += Grades.ValorDivisao;
                        // Y shrinks while the value grows because screen Y increases downward.
                        PosicaoY -= Grades._EspacoEntreLinhasHorizontais;
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Labels the vertical lines left to right: the value at the first line comes from a
        /// screen-to-world pick, divided by the vertical multiplier and floored to two decimals,
        /// then grows by TempoDivisao per line. Each label is centred on its line and sits on the
        /// bottom edge of the viewport.
        /// </summary>
        private void CriarTextoGradeVertical()
        {
            try
            {
                _TextosGradeVertical.Resetar();
                float PosicaoX = Grades._LinhasVerticais.Vertices[0].X;
                float ValorX = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(PosicaoX, Grades._LinhasVerticais.Vertices[0].Y)).X;
                Vector2 Tamanho = new Vector2(0);
                Vector2 Vazio = new Vector2(0);
                ValorX /= Grades.MultiplicadorDivisaoVerticalWorld;
                ValorX = (float)Math.Floor(ValorX * 100) / 100;
                // As with the horizontal labels, an infinite or NaN start value suppresses every
                // vertical label.
                if (!Single.IsInfinity(ValorX) && !Single.IsNaN(ValorX))
                {
                    for (int Posicao = 0; Posicao < Grades._LinhasVerticais.Vertices.Count; Posicao += 2)
                    {
                        Tamanho = _TextosGradeVertical.Add(ValorX.ToString("#,##0.00"), Vazio);
                        _TextosGradeVertical._Textos[_TextosGradeVertical.PosicaoArray - 1].Posicao.X = PosicaoX - Tamanho.X / 2;
                        _TextosGradeVertical._Textos[_TextosGradeVertical.PosicaoArray - 1].Posicao.Y = ViewPort._Viewport.Y + ViewPort._Viewport.Height - Tamanho.Y;
                        ValorX += Grades.TempoDivisao;
                        PosicaoX += Grades._EspacoEntreLinhasVerticais;
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Scans every point of every series for the X and Y extents. PrimeiroPonto seeds both
        /// limits with the first point, so all-negative data still gets correct bounds. With 12
        /// vertical vertices (6 lines, 4 gaps of 50 px), LinhasVerticais is 200 and X from 0 to 8
        /// gives TempoDivisao = 50*8/200 = 2 per division; ValorDivisao is found the same way for
        /// Y.
        /// </summary>
        private void Grades_AntesCalcularFatores()
        {
            long TotalPontos = 0;
            float LinhasVerticais = Grades._EspacoEntreLinhasVerticais * (Grades._LinhasVerticais.Vertices.Count / 2 - 2);
            float LinhasHorizontais = Grades._EspacoEntreLinhasHorizontais * (Grades._LinhasHorizontais.Vertices.Count / 2 - 2);
            float LimiteX = 0, LimiteInferiorX = 0, LimiteY = 0, LimiteInferiorY = 0;
            bool PrimeiroPonto = true;
            foreach (clDadosGraficoXY Grafico in _Graficos)
            {
                // TotalPontos takes the count of the first series that has points. It stays zero
                // only when no series holds any point, and then the current divisions are left
                // unchanged.
                if (TotalPontos == 0)
                {
                    TotalPontos = Grafico.TotalPontos;
                }
                for (int IndicePontos = 0; IndicePontos < Grafico.Pontos.Count; IndicePontos++)
                {
                    for (int Posicao = 0; Posicao < Grafico.Pontos[IndicePontos].Length; Posicao++)
                    {
                        if (LimiteX < Grafico.Pontos[IndicePontos][Posicao].Position.X || PrimeiroPonto) { LimiteX = Grafico.Pontos[IndicePontos][Posicao].Position.X; }
                        if (LimiteInferiorX > Grafico.Pontos[IndicePontos][Posicao].Position.X || PrimeiroPonto) { LimiteInferiorX = Grafico.Pontos[IndicePontos][Posicao].Position.X; }
                        if (LimiteY < Grafico.Pontos[IndicePontos][Posicao].Position.Y || PrimeiroPonto) { LimiteY = Grafico.Pontos[IndicePontos][Posicao].Position.Y; }
                        if (LimiteInferiorY > Grafico.Pontos[IndicePontos][Posicao].Position.Y || PrimeiroPonto) { LimiteInferiorY = Grafico.Pontos[IndicePontos][Posicao].Position.Y; }
                        PrimeiroPonto = false;
                    }
                }
            }
            if (TotalPontos == 0) { return; }
            Grades.TempoDivisao = (Grades._EspacoEntreLinhasVerticais * (LimiteX - LimiteInferiorX)) / LinhasVerticais;
            Grades.ValorDivisao = (Grades._EspacoEntreLinhasHorizontais * (LimiteY - LimiteInferiorY)) / LinhasHorizontais;
        }
        /// <summary>
        /// Repeats the extent scan, scales the maxima into world units, then picks the world point
        /// under the last vertical line and the last horizontal line. The camera is shifted by the
        /// difference so the data maximum lands on that grid corner. For example, a world max X of
        /// 40, a picked X of 35 and a camera X of 10 give a new camera X of 15.
        /// </summary>
        private void Grades_DepoisCalcularFatores()
        {
            long TotalPontos = 0;
            float LimiteX = 0, LimiteInferiorX = 0, LimiteY = 0, LimiteInferiorY = 0;
            bool PrimeiroPonto = true;
            foreach (clDadosGraficoXY Grafico in _Graficos)
            {
                if (TotalPontos == 0)
                {
                    TotalPontos = Grafico.TotalPontos;
                }
                for (int IndicePontos = 0; IndicePontos < Grafico.Pontos.Count; IndicePontos++)
                {
                    for (int Posicao = 0; Posicao < Grafico.Pontos[IndicePontos].Length; Posicao++)
                    {
                        if (LimiteX < Grafico.Pontos[IndicePontos][Posicao].Position.X || PrimeiroPonto) { LimiteX = Grafico.Pontos[IndicePontos][Posicao].Position.X; }
                        if (LimiteInferiorX > Grafico.Pontos[IndicePontos][Posicao].Position.X || PrimeiroPonto) { LimiteInferiorX = Grafico.Pontos[IndicePontos][Posicao].Position.X; }
                        if (LimiteY < Grafico.Pontos[IndicePontos][Posicao].Position.Y || PrimeiroPonto) { LimiteY = Grafico.Pontos[IndicePontos][Posicao].Position.Y; }
                        if (LimiteInferiorY > Grafico.Pontos[IndicePontos][Posicao].Position.Y || PrimeiroPonto) { LimiteInferiorY = Grafico.Pontos[IndicePontos][Posicao].Position.Y; }
                        PrimeiroPonto = false;
                    }
                }
            }
            if (TotalPontos == 0) { return; }
            // Data is stored unscaled and the effect multiplies it by Fator, so the maxima get the
            // same multipliers before they are compared with picked world positions.
            LimiteX *= Grades.MultiplicadorDivisaoVerticalWorld;
            LimiteY *= Grades.MultiplicadorDivisaoHorizontalWorld;
            {
                Vector2 Coordenadas = new Vector2(0);
                Coordenadas.X = Grades._LinhasVerticais.Vertices[Grades._LinhasVerticais.Vertices.Count - 1].X;
                Coordenadas.Y = Grades._LinhasHorizontais.Vertices[Grades._LinhasHorizontais.Vertices.Count - 1].Y;
                {
                    Vector3 PontoAnterio = _ControleGrafico.GetPickedPosition(ViewPort, Coordenadas);
                    float XCamera = ViewPort._Camera.Position.X + (LimiteX - PontoAnterio.X);
                    float YCamera = ViewPort._Camera.Position.Y + (LimiteY - PontoAnterio.Y);
                    ViewPort._Camera.PosicionarCamera(XCamera, YCamera);
                }
            }
        }
        #endregion

        #region GraficosXY
        /// <summary>
        /// Wires and registers a new empty series, which defaults to line plotting with black trace
        /// colour.
        /// </summary>
        public clDadosGraficoXY AdicionarGrafico()
        {
            clDadosGraficoXY Grafico = new clDadosGraficoXY();
            return AdicionarGrafico(Grafico);
        }
        /// <summary>
        /// A null argument is ignored and returned as null. There is no duplicate check, so adding
        /// the same instance twice draws it twice.
        /// </summary>
        public clDadosGraficoXY AdicionarGrafico(clDadosGraficoXY Grafico)
        {
            if (Grafico != null)
            {
                AtualizarInformacoesGrafico(Grafico);
                _Graficos.Add(Grafico);
            }
            return Grafico;
        }
        /// <summary>
        /// Copies the current shared references. Before a control is set these are null, and
        /// GerarCustoms or Rendering on the series would then fail until SetControleGrafico calls
        /// this again.
        /// </summary>
        private void AtualizarInformacoesGrafico(clDadosGraficoXY Grafico)
        {
            if(Grafico != null)
            {
                Grafico.Grades = Grades;
                Grafico._HDSL = _HDSL;
                Grafico._ParamCor = _ParamCor;
                Grafico._ParamDeslocar = _ParamDeslocar;
                Grafico._ParamFator = _ParamFator;
                Grafico.ControleGrafico = _ControleGrafico;
                Grafico.ViewPort = ViewPort;
            }
        }
        /// <summary>
        /// One data series: its vertices are split into chunks no larger than the device's
        /// primitive limit, drawn as raw lines or pixels, or replaced by generated triangle markers
        /// for the Ponto, Quadrado and Triangulo types.
        /// </summary>
        public class clDadosGraficoXY
        {
            /// <summary>
            /// Each vertex holds a data X,Y with Z 0; consecutive chunks share their boundary
            /// vertex (see AdicionarPontos).
            /// </summary>
            private List<VertexPositionColor[]> _Pontos;                    //Pontos do gráfico em pixeis
            /// <summary>
            /// Null for Pixel and Linha; in that case level 1 draws _Pontos directly, otherwise
            /// level 2 draws these triangles instead.
            /// </summary>
            private List<VertexPositionColor[]> _Customs;                   //Pontos customizados
            private e_TipoPlotagem _TipoPlotagem;
            public EffectParameter _ParamFator;
            public EffectParameter _ParamCor;                               //Cor do efeito
            public EffectParameter _ParamDeslocar;                          //Deslocamento
            public Effect _HDSL;
            public Grades Grades;
            public ctrlXNAControl ControleGrafico;
            public ctrlXNAControl.Viewports ViewPort;
            /// <summary>
            /// Number of X,Y pairs last loaded, read by the grid handlers to tell whether any data
            /// exists.
            /// </summary>
            private long _TotalPontos;
            private Color _CorTracado = Color.Black;

            #region Inicializacao
            public clDadosGraficoXY()
            {
                _Pontos = new List<VertexPositionColor[]>();
                _TipoPlotagem = e_TipoPlotagem.Linha;
            }
            #endregion

            #region Atributos
            public e_TipoPlotagem TipoPlotagem
            {
                get { return _TipoPlotagem; }
                set { _TipoPlotagem = value; }
            }
            public Color CorTracado
            {
                get { return _CorTracado; }
                set { _CorTracado = value; }
            }
            public List<VertexPositionColor[]> Pontos
            {
                get { return _Pontos; }
            }
            public long TotalPontos
            {
                get { return _TotalPontos; }
            }
            #endregion

            /// <summary>
            /// Takes interleaved x,y values and replaces all earlier points. After the first chunk,
            /// every chunk gets one extra slot because the last point of a chunk is repeated as the
            /// first of the next, so line strips join. With a limit of 4 and 10 floats (5 points):
            /// chunk sizes 4 and 2, p3 in both. Empty input leaves one empty chunk and a total of
            /// 0.
            /// </summary>
            public void AdicionarPontos(float[] Pontos)
            {
                _TotalPontos = 0;
                _Pontos.Clear();
                GC.Collect();
                // The chunk limit comes from the default adapter's hardware MaxPrimitiveCount, not
                // from the device the plot draws on.
                int TamanhoMaximoArray = GraphicsAdapter.DefaultAdapter.GetCapabilities(DeviceType.Hardware).MaxPrimitiveCount;
                long PontosRestantes = Pontos.Length / 2;
                long PontosMomento = 0;
                bool PrimeiroLoop = true;
                int QuantidadeArray = 0;
                int PosicaoArray = 0;
                do
                {
                    // Makes room for the repeated boundary point in each chunk after the first.
                    if (!PrimeiroLoop) { PontosRestantes++; }
                    if (PontosRestantes > TamanhoMaximoArray)
                    {
                        PontosMomento = TamanhoMaximoArray;
                        PontosRestantes -= TamanhoMaximoArray;
                    }
                    else
                    {
                        PontosMomento = PontosRestantes;
                        PontosRestantes = 0;
                    }
                    _Pontos.Add(new VertexPositionColor[PontosMomento]);
                    PrimeiroLoop = false;
                } while (PontosRestantes > 0);

                for (int Posicao = 0; Posicao < Pontos.Length; Posicao += 2)
                {
                    // Vertices are white; the drawn colour is set through the Cor effect parameter
                    // when rendering.
                    _Pontos[QuantidadeArray][PosicaoArray] = new VertexPositionColor(new Vector3(Pontos[Posicao], Pontos[Posicao + 1], 0), Color.White);
                    if (Posicao < Pontos.Length - 2)
                    {
                        PosicaoArray++;
                        if (PosicaoArray == TamanhoMaximoArray)
                        {
                            // Stepping back one pair writes the same point again as index 0 of the
                            // next chunk.
                            Posicao -= 2;
                            PosicaoArray = 0;
                            QuantidadeArray++;
                        }
                    }
                }
                _TotalPontos = Pontos.Length / 2;
                // Marker rebuilding picks screen positions, so ControleGrafico, ViewPort and
                // Grades must already be assigned.
                GerarCustoms();
            }
            /// <summary>
            /// Only marker types are regenerated, since _Customs is non-null only for them.
            /// </summary>
            public void Resetar()
            {
                if (_Customs != null)
                {
                    GerarCustoms();
                }
            }
            #region Rendering
            /// <summary>
            /// Level 1 draws raw data only when there are no markers: a LineStrip of n vertices has
            /// n-1 segments, and a PointList has n points. Level 2 draws markers only; for Pixel
            /// and Linha it still begins and ends the effect but draws nothing.
            /// </summary>
            public void Rendering(GraphicsDevice Device, byte Nivel)
            {
                try
                {
                    if (Nivel == 1)
                    {
                        if (_Customs == null)
                        {
                            try
                            {
                                _HDSL.Begin();
                            }
                            catch
                            {
                                _HDSL.End();
                                _HDSL.Begin();
                            }
                            _ParamFator.SetValue(new Vector4(Grades.MultiplicadorDivisaoVerticalWorld, Grades.MultiplicadorDivisaoHorizontalWorld, 0.0f, 1.0f));
                            _ParamCor.SetValue(_CorTracado.ToVector4());

                            foreach (EffectPass CurrentPass in _HDSL.CurrentTechnique.Passes)
                            {
                                try
                                {
                                    CurrentPass.Begin();
                                }
                                catch
                                {
                                    CurrentPass.End();
                                    CurrentPass.Begin();
                                }
                                for (int Posicao = 0; Posicao < _Pontos.Count; Posicao++)
                                {
                                    if (_TipoPlotagem == e_TipoPlotagem.Linha)
                                    {
                                        Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineStrip, _Pontos[Posicao], 0, _Pontos[Posicao].Length - 1);
                                    }
                                    else if (_TipoPlotagem == e_TipoPlotagem.Pixel)
                                    {
                                        Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.PointList, _Pontos[Posicao], 0, _Pontos[Posicao].Length);
                                    }
                                }
                                CurrentPass.End();
                            }

                            _HDSL.End();
                        }
                    }
                    else if (Nivel == 2)
                    {
                        try
                        {
                            _HDSL.Begin();
                        }
                        catch
                        {
                            _HDSL.End();
                            _HDSL.Begin();
                        }
                        _ParamFator.SetValue(new Vector4(Grades.MultiplicadorDivisaoVerticalWorld, Grades.MultiplicadorDivisaoHorizontalWorld, 0.0f, 1.0f));
                        _ParamCor.SetValue(_CorTracado.ToVector4());

                        foreach (EffectPass CurrentPass in _HDSL.CurrentTechnique.Passes)
                        {
                            if (_Customs != null)
                            {
                                try
                                {
                                    CurrentPass.Begin();
                                }
                                catch
                                {
                                    CurrentPass.End();
                                    CurrentPass.Begin();
                                }
                                for (int Posicao = 0; Posicao < _Customs.Count; Posicao++)
                                {
                                    // Length/3 triangles per array: one for Ponto and Triangulo
                                    // entries, two for the six-vertex Quadrado entries.
                                    Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.TriangleList, _Customs[Posicao], 0, _Customs[Posicao].Length / 3);
                                }
                                CurrentPass.End();
                            }
                        }

                        _HDSL.End();
                    }
                }
                catch (Exception)
                {
                }
            }
            #endregion

            #region Customizados
            /// <summary>
            /// Dobrar is the marker half-size in pixels: 2 for squares, 3 for circles, 4 for
            /// triangles (later doubled). Picking screen (0,0) and (Dobrar,-Dobrar) gives that size
            /// in world units, and dividing by the multipliers gives data units, so markers keep a
            /// fixed pixel size at any zoom. Pixel and Linha still make the picks but add no
            /// markers.
            /// </summary>
            public void GerarCustoms()
            {
                int Dobrar = 2;
                if (_Customs != null) { _Customs.Clear(); }
                switch (_TipoPlotagem)
                {
                    case e_TipoPlotagem.Pixel:
                    case e_TipoPlotagem.Linha:
                        if (_Customs != null) { _Customs.Clear(); }
                        _Customs = null;
                        break;
                    case e_TipoPlotagem.Ponto:
                        _Customs = new List<VertexPositionColor[]>();
                        Dobrar = 3;
                        break;
                    case e_TipoPlotagem.Quadrado:
                        _Customs = new List<VertexPositionColor[]>();
                        break;
                    case e_TipoPlotagem.Triangulo:
                        Dobrar = 4;
                        _Customs = new List<VertexPositionColor[]>();
                        break;
                }

                Vector3 CorpoX = ControleGrafico.GetPickedPosition(ViewPort, new Vector2(0, 0));
                // The Y offset is negated because screen Y grows downward.
                Vector3 CorpoY = ControleGrafico.GetPickedPosition(ViewPort, new Vector2(Dobrar, -Dobrar));
                float RadiusX = CorpoY.X - CorpoX.X;
                float RadiusY = CorpoY.Y - CorpoX.Y;

                RadiusX /= Grades.MultiplicadorDivisaoVerticalWorld;
                RadiusY /= Grades.MultiplicadorDivisaoHorizontalWorld;

                switch (_TipoPlotagem)
                {
                    #region Quadrado
                    case e_TipoPlotagem.Quadrado:
                        for (int Loop = 0; Loop < _Pontos.Count; Loop++)
                        {
                            for (int Posicao = 0; Posicao < _Pontos[Loop].Length; Posicao++)
                            {
                                // Two triangles spanning ±RadiusX and ±RadiusY around the point; a
                                // point at (10, 5) with radii 0.5 and 0.2 gets a 1 by 0.4 square.
                                VertexPositionColor[] Ponto = new VertexPositionColor[6];
                                Ponto[0].Position.X = _Pontos[Loop][Posicao].Position.X - RadiusX;
                                Ponto[0].Position.Y = _Pontos[Loop][Posicao].Position.Y + RadiusY;
                                Ponto[1].Position.X = _Pontos[Loop][Posicao].Position.X + RadiusX;
                                Ponto[1].Position.Y = _Pontos[Loop][Posicao].Position.Y - RadiusY;
                                Ponto[2].Position.X = _Pontos[Loop][Posicao].Position.X - RadiusX;
                                Ponto[2].Position.Y = _Pontos[Loop][Posicao].Position.Y - RadiusY;
                                Ponto[3].Position.X = _Pontos[Loop][Posicao].Position.X - RadiusX;
                                Ponto[3].Position.Y = _Pontos[Loop][Posicao].Position.Y + RadiusY;
                                Ponto[4].Position.X = _Pontos[Loop][Posicao].Position.X + RadiusX;
                                Ponto[4].Position.Y = _Pontos[Loop][Posicao].Position.Y + RadiusY;
                                Ponto[5].Position.X = _Pontos[Loop][Posicao].Position.X + RadiusX;
                                Ponto[5].Position.Y = _Pontos[Loop][Posicao].Position.Y - RadiusY;
                                _Customs.Add(Ponto);
                            }
                        }
                        break;
                    #endregion

                    #region Ponto
                    case e_TipoPlotagem.Ponto:
                        // Circles are fans of 20 triangles, each 18 degrees (π/10 radians). The
                        // quadrant branches reduce each angle into 0–90 degrees and restore the
                        // signs, which gives cos(θ)·RadiusX and sin(θ)·RadiusY. The equality
                        // branches cover angles that fall exactly on a quadrant boundary.
                        int Divisao = 20;
                        float DiferenteGrau = (float)(360.0f / Convert.ToSingle(Divisao) * Math.PI / 180.0f);
                        float GrauAtual = DiferenteGrau;
                        float RadiusXPlaner = 0;
                        float RadiusYPlaner = 0;
                        float Angulo_90 = (float)Math.PI / 2.0f;
                        float Angulo_180_90 = (float)Math.PI + Angulo_90;
                        float Angulo_360 = (float)Math.PI * 2;
                        for (int _Pontos_0 = 0; _Pontos_0 < _Pontos.Count; _Pontos_0++)
                        {
                            for (int _Pontos_1 = 0; _Pontos_1 < _Pontos[_Pontos_0].Length; _Pontos_1++)
                            {
                                // Each point restarts at one step, so its first triangle spans
                                // angle 0 to 18 degrees.
                                GrauAtual = DiferenteGrau;
                                for (int Loop = 0; Loop < Divisao; Loop++)
                                {
                                    if (GrauAtual < Angulo_90)
                                    {
                                        RadiusXPlaner = Convert.ToSingle(Math.Cos(GrauAtual) * RadiusX);
                                        RadiusYPlaner = Convert.ToSingle(Math.Sin(GrauAtual) * RadiusY);
                                    }
                                    else if (GrauAtual > Angulo_90 && GrauAtual < Math.PI)
                                    {
                                        RadiusXPlaner = -Convert.ToSingle(Math.Cos(Math.PI - GrauAtual) * RadiusX);
                                        RadiusYPlaner = Convert.ToSingle(Math.Sin(Math.PI - GrauAtual) * RadiusY);
                                    }
                                    else if (GrauAtual > Math.PI && GrauAtual < Angulo_180_90)
                                    {
                                        RadiusXPlaner = -Convert.ToSingle(Math.Cos(GrauAtual - Math.PI) * RadiusX);
                                        RadiusYPlaner = -Convert.ToSingle(Math.Sin(GrauAtual - Math.PI) * RadiusY);
                                    }
                                    else if (GrauAtual > Angulo_180_90)
                                    {
                                        RadiusXPlaner = Convert.ToSingle(Math.Cos(Angulo_360 - GrauAtual) * RadiusX);
                                        RadiusYPlaner = -Convert.ToSingle(Math.Sin(Angulo_360 - GrauAtual) * RadiusY);
                                    }
                                    else if (GrauAtual == Angulo_90)
                                    {
                                        RadiusXPlaner = 0;
                                        RadiusYPlaner = RadiusY;
                                    }
                                    else if (GrauAtual == Math.PI)
                                    {
                                        RadiusXPlaner = -RadiusX;
                                        RadiusYPlaner = 0;
                                    }
                                    else if (GrauAtual == Angulo_180_90)
                                    {
                                        RadiusXPlaner = 0;
                                        RadiusYPlaner = -RadiusY;
                                    }
                                    VertexPositionColor[] Ponto = new VertexPositionColor[3];
                                    Ponto[0].Position.X = _Pontos[_Pontos_0][_Pontos_1].Position.X;
                                    Ponto[0].Position.Y = _Pontos[_Pontos_0][_Pontos_1].Position.Y;
                                    Ponto[1].Position.X = _Pontos[_Pontos_0][_Pontos_1].Position.X + RadiusXPlaner;
                                    Ponto[1].Position.Y = _Pontos[_Pontos_0][_Pontos_1].Position.Y + RadiusYPlaner;
                                    if (Loop == 0)
                                    {
                                        Ponto[2].Position.X = _Pontos[_Pontos_0][_Pontos_1].Position.X + RadiusX;
                                        Ponto[2].Position.Y = _Pontos[_Pontos_0][_Pontos_1].Position.Y;
                                    }
                                    else
                                    {
                                        // Reuses the rim vertex of the triangle just added. This
                                        // works because one point's 20 triangles are appended one
                                        // after another.
                                        Ponto[2].Position.X = _Customs[_Customs.Count - 1][1].Position.X;
                                        Ponto[2].Position.Y = _Customs[_Customs.Count - 1][1].Position.Y;
                                    }
                                    _Customs.Add(Ponto);
                                    GrauAtual += DiferenteGrau;
                                }
                            }
                        }
                        break;
                    #endregion

                    #region Triangulo
                    case e_TipoPlotagem.Triangulo:
                        // Doubling makes the triangle twice the base size: apex at +2·RadiusY,
                        // base corners at -2·RadiusY and ±2·RadiusX.
                        RadiusY = 2 * RadiusY;
                        RadiusX = 2 * RadiusX;
                        for (int _Pontos_0 = 0; _Pontos_0 < _Pontos.Count; _Pontos_0++)
                        {
                            for (int _Pontos_1 = 0; _Pontos_1 < _Pontos[_Pontos_0].Length; _Pontos_1++)
                            {
                                VertexPositionColor[] Ponto = new VertexPositionColor[3];
                                Ponto[0].Position.X = _Pontos[_Pontos_0][_Pontos_1].Position.X;
                                Ponto[0].Position.Y = _Pontos[_Pontos_0][_Pontos_1].Position.Y + RadiusY;
                                Ponto[1].Position.X = _Pontos[_Pontos_0][_Pontos_1].Position.X + RadiusX;
                                Ponto[1].Position.Y = _Pontos[_Pontos_0][_Pontos_1].Position.Y - RadiusY;
                                Ponto[2].Position.X = _Pontos[_Pontos_0][_Pontos_1].Position.X - RadiusX;
                                Ponto[2].Position.Y = _Pontos[_Pontos_0][_Pontos_1].Position.Y - RadiusY;
                                _Customs.Add(Ponto);
                            }
                        }
                        break;
                        #endregion
                }
            }
            #endregion
        }

        #endregion
        /// <summary>
        /// Pixel and Linha draw the stored vertices directly; Ponto, Quadrado and Triangulo draw
        /// markers generated by GerarCustoms.
        /// </summary>
        public enum e_TipoPlotagem { Pixel, Linha, Ponto, Quadrado, Triangulo}
        /// <summary>
        /// Pairs a text label with an X,Y coordinate.
        /// </summary>
        public class clDadosAdicionar
        {
            public string Rotulo;
            public float X;
            public float Y;
        }
    }
}

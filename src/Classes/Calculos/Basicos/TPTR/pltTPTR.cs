/*
 * Measures the peaks of a reference signal against a base level taken from a band, and draws the
 * result as line segments. SetReferencia chooses the reference channel and the peak channel.
 * SetLimiteInferior attaches the band whose ValorI is the base level, and setting that band queues
 * a recalculation through the form. Calcular matches each peak to a reference point by exact X and
 * walks back to where the signal crosses the base. It then walks forward to find where each
 * configured percentage of the peak height is reached, and records slopes. It ends by queueing a
 * reset; Resetando fills the vertex arrays in world coordinates, and Rendering draws them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CALTETEC.Classes.Plotagem;
using CALTETEC.Classes.Calculos.Basicos.PicosVales;

using CALTETEC.Interfaces;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.AbrirArquivos.Memoria;

namespace CALTETEC.Classes.Calculos.Basicos.TPTR
{
    internal class pltTPTR : ClasseBase
    {
        /// <summary>
        /// Reference channel: its points are scanned in Calcular, and its
        /// RetornarPosicaoWorld/RetornarValorWorld convert data values to world coordinates in
        /// Resetando.
        /// </summary>
        public IPlotagemExperimento _pltReferencia;
        /// <summary>
        /// Signal holding only the peak points, taken from channel 1 of the reference; Calcular
        /// returns at once while it is null.
        /// </summary>
        public Classes.Calculos.Basicos.Experimento.pltSinal _pltPicos;

        /// <summary>
        /// Template levels (percentage plus rise or fall); Calcular gives every result its own
        /// clone of each, in this order.
        /// </summary>
        public List<cl_Valores> _Valores;
        /// <summary>
        /// One entry per peak that reached the base level, rebuilt from empty on every Calcular.
        /// </summary>
        public List<cl_Resultados> _Resultados;

        /// <summary>
        /// Band whose FaixaUnica.ValorI is the base level; when null, Calcular uses 0.
        /// </summary>
        public pltFaixa _RefFaixa;
        public int _IndexCanalReferencia;
        /// <summary>
        /// Snapshot of the attached band's values, written back into that band if it is swapped out
        /// while configuring.
        /// </summary>
        public clFaixa.s_Faixa _CopiaFaixa;

        public pltTPTR(clTreeNode ControleBase)
            : base(ControleBase)
        {
            // No viewport until SetReferencia takes the reference's one.
            ViewPort = null;

            _Valores = new List<cl_Valores>();
            _Resultados = new List<cl_Resultados>();

            _CopiaFaixa = new clFaixa.s_Faixa();
        }
        public override bool Configurando
        {
            set
            {
                _Configurando = value;

                if (_RefFaixa != null)
                {
                    // Always unsubscribing first keeps the handler from being attached twice when
                    // Configurando is set to true repeatedly.
                    _RefFaixa.FaixaSetada -= _RefFaixa_FaixaSetada;
                    if (value)
                    {
                        _RefFaixa.FaixaSetada += _RefFaixa_FaixaSetada;
                    }
                    else
                    {                        
                        // Leaving configuration also stops the band reacting to the mouse.
                        _RefFaixa.DesvincularEventosMouse();
                    }
                }
            }
            get
            {
                return base.Configurando;
            }
        }
        public void SetReferencia(ISinal Referencia)
        {
            // Null input or a missing channel both leave _pltReferencia null, which takes the else
            // branch below.
            this._pltReferencia = Referencia != null ? Referencia.RetornarSinal(_IndexCanalReferencia) : null;
            //Gerar sinal apenas com picos
            if (Referencia != null && _pltReferencia != null)
            {
                // The cast throws if the reference's Plotagem is not a pltPicosVales; without peak
                // calculation there is no peak channel and Calcular will produce nothing.
                if (((pltPicosVales)Referencia.Plotagem).CalcularPicos)
                {
                    _pltPicos = Referencia.RetornarSinal(1);
                }
                else
                {
                    _pltPicos = null;
                }
               
                // Draws in the same viewport as the reference so world coordinates line up.
                this.ViewPort = _pltReferencia.PlotagemExperimento.ViewPort;
                if (!Carregando)
                {
                    // Skipped while loading; otherwise a reset is queued so the vertices follow
                    // the new reference.
                    ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new CALTETEC.Formularios.Experimento.frmExperimento.clResetar(this));
                }                
            }
            else
            {
                _pltPicos = null;
                _ControleBase.FormularioExperimento.SetarPrincipalTemp(null);
            }
            // Set on both branches, so the view is refreshed whether the reference was set or
            // cleared.
            this.ForcarCameraMoved = true;
        }
        public void SetLimiteInferior(pltFaixa Faixa)
        {
            // Detaches the previous band completely before the new one is stored, so only one band
            // ever drives recalculation.
            if (_RefFaixa != null)
            {
                _RefFaixa.FaixaSetada -= _RefFaixa_FaixaSetada;
                _RefFaixa.DesvincularEventosMouse();
                if (_Configurando)
                {
                    // While configuring, the old band may have been moved by the mouse; restoring
                    // the snapshot puts back the values it had when attached.
                    _CopiaFaixa.CopyTo(_RefFaixa.FaixaUnica);
                }
                _RefFaixa = null;
            }
            
            _RefFaixa = Faixa;
            
            if (Faixa != null)
            {
                // Snapshots the new band before mouse events can change it.
                Faixa.FaixaUnica.CopyTo(_CopiaFaixa);
                _RefFaixa.VincularEventosMouse();
                _RefFaixa.FaixaSetada += _RefFaixa_FaixaSetada;
            }
        }
        internal override void AlterarViewPort()
        {
        }
        protected override void Rendering(GraphicsDevice Device, byte Nivel)
        {
            // Nothing is drawn until a reference exists and the calculation status is OK.
            if (_pltReferencia != null && _ControleBase.Estatus == CALTETEC.Constantes.Enumeracoes.e_EstatusCalculo.OK)
            {               
                // Drawn while configuring, when no principal node is chosen, or when the
                // reference's node is the principal or the temporary principal.
                if (_Configurando || _ControleBase.FormularioExperimento.NodePrincipal == null || _ControleBase.FormularioExperimento.NodePrincipal == _pltReferencia.PlotagemExperimento.ControleBase
                    || _ControleBase.FormularioExperimento.NodePrincipalTemp == _pltReferencia.PlotagemExperimento.ControleBase)
                {
                    
                    // Only level 0 draws; every other level passes through.
                    if (Nivel == 0)
                    {
                        // For a multichannel source the lines belong to one channel, so they show
                        // only while that channel is selected.
                        if (_pltReferencia.PlotagemExperimento.ControleBase is ISinal)
                        {//Canais
                            if (((ISinal)_pltReferencia.PlotagemExperimento.ControleBase).SelectedIndex == _IndexCanalReferencia)
                            { 
                                for (int x = 0; x < _Resultados.Count; x++)
                                {
                                    // LineStrip with a count of 1 uses the two vertices of
                                    // PontoBase: the horizontal base line.
                                    Device.DrawUserPrimitives(PrimitiveType.LineStrip, _Resultados[x].PontoBase, 0, 1);

                                    for (int z = 0; z < _Resultados[x].Valores.Count; z++)
                                    {
                                        // Each level line is also two vertices, filled by
                                        // Resetando.
                                        Device.DrawUserPrimitives(PrimitiveType.LineStrip, _Resultados[x].Valores[z].Linha, 0, 1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            //Experimento
                            for (int x = 0; x < _Resultados.Count; x++)
                            {
                                // For a whole experiment only the base lines are drawn, not the
                                // level lines.
                                Device.DrawUserPrimitives(PrimitiveType.LineStrip, _Resultados[x].PontoBase, 0, 1);                                    
                            }
                        }
                    }
                }
            }
        }
        protected override void Resetando()
        {
            // Turns the data-space values from Calcular into world positions; it needs the
            // viewport and the reference to exist.
            if (this.ViewPort!=null && this._pltReferencia != null && this._Resultados != null)
            {
                for (int x = 0; x < this._Resultados.Count; x++)
                {
                    this._Resultados[x].PontoBase[0].Position.X = this._pltReferencia.RetornarPosicaoWorld(this._Resultados[x].ValorBase[0].X);
                    this._Resultados[x].PontoBase[0].Position.Y = this._pltReferencia.RetornarValorWorld(this._Resultados[x].ValorBase[0].Y);

                    this._Resultados[x].PontoBase[1].Position.X = this._pltReferencia.RetornarPosicaoWorld(this._Resultados[x].ValorBase[1].X);
                    // The base line is horizontal: both ends share the base level's Y, running
                    // from the base crossing to ValorBase[1].X.
                    this._Resultados[x].PontoBase[1].Position.Y = this._Resultados[x].PontoBase[0].Position.Y;

                    this._Resultados[x].PontoBase[0].Color = this._Resultados[x].PontoBase[1].Color = Microsoft.Xna.Framework.Graphics.Color.Red;

                    cl_Valores Valores;
                    for (int z = 0; z < this._Resultados[x].Valores.Count; z++)
                    {
                        Valores = this._Resultados[x].Valores[z];
                        // A rising level becomes a vertical line at its time, from its value down
                        // to the base line.
                        if (Valores.Subida)
                        {
                            Valores.Linha[0].Position.X = Valores.Linha[1].Position.X = this._pltReferencia.RetornarPosicaoWorld(Valores.Tempo);
                            Valores.Linha[0].Position.Y = this._pltReferencia.RetornarValorWorld(Valores.Valor);
                            Valores.Linha[1].Position.Y = this._Resultados[x].PontoBase[0].Position.Y;
                        }
                        else
                        {
                            // A falling level becomes a horizontal line at its value, from the end
                            // of the base line to the time the fall reached it.
                            Valores.Linha[0].Position.X = this._Resultados[x].PontoBase[1].Position.X;
                            Valores.Linha[1].Position.X = this._pltReferencia.RetornarPosicaoWorld(Valores.Tempo);

                            Valores.Linha[0].Position.Y = Valores.Linha[1].Position.Y = this._pltReferencia.RetornarValorWorld(Valores.Valor);
                        }
                        Valores.Linha[0].Color = Valores.Linha[1].Color = this._Resultados[x].PontoBase[0].Color;
                    }
                }
            }
        }
        public void Calcular()
        {
            // Cleared before the checks, so an early return leaves no stale results.
            this._Resultados.Clear();
            // Returns when there is no reference data, when the first reference segment is marked
            // Calculado, or when there is no peak channel.
            if (this._pltReferencia == null || this._pltReferencia.PlotagemExperimento == null || this._pltReferencia.PlotagemExperimento.TrechoMemoria == null || this._pltReferencia.PlotagemExperimento.TrechoMemoria.Count == 0
                || this._pltReferencia.PlotagemExperimento.TrechoMemoria[0].Calculado || this._pltPicos == null)
            {
                return;
            }
           
            int Valor0 = 0;
            float ValorX = 0;
            float ValorX2 = 0;
            float ValorY;
            float ValorY2 = 0;
            int Indexador = 0;
            int Indexador2 = 0;
            bool Continuar = false;
            float Entre = 0;
            float Entre2 = 0;
            bool Interno = false;

            if (_RefFaixa != null)
            {
                // The base level the signal must cross; 0 when no band is attached.
                ValorX = _RefFaixa.FaixaUnica.ValorI;
            }
            TrechoMemoria TrechoMemoriaX;
            VertexPositionColor Ponto;
            VertexPositionColor Ponto2;
            // Links each peak to its point in the reference, keeping the segment (Trecho) and the
            // index within it (Posicao).
            for (int x = 0; x < this._pltPicos.TrechoMemoria.Count; x++)
            {
                for (int x2=0; x2<this._pltPicos.TrechoMemoria[x].TotalPontos;x2++)
                {
                    Continuar = false;
                    Ponto = this._pltPicos.TrechoMemoria[x].RetornaPonto(x2);
                    // The search resumes at the last match (Indexador2, Indexador), so peaks are
                    // expected in the reference's X order; a peak with no exactly equal X leaves
                    // the search at the start of the last segment.
                    for (int z = Indexador2; z < this._pltReferencia.PlotagemExperimento.TrechoMemoria.Count; z++)
                    {
                        Indexador2 = z;
                        for (int z2 = Indexador; z2 < this._pltReferencia.PlotagemExperimento.TrechoMemoria[z].TotalPontos; z2++)
                        {
                            Indexador = z2;
                            // Exact float equality: a peak X that differs in any bit from every
                            // reference X is skipped.
                            if (this._pltReferencia.PlotagemExperimento.TrechoMemoria[z].RetornaPonto(z2).Position.X == Ponto.Position.X)
                            {
                                cl_Resultados Resultado = new cl_Resultados();
                                Resultado.Posicao = z2;
                                Resultado.Trecho = z;

                                Resultado.ValorBase = new PointF[2];
                                Resultado.ValorPico = Ponto.Position.Y;
                                Resultado.TempoPico = Ponto.Position.X;

                                this._Resultados.Add(Resultado);
                                Continuar = true;
                                break;
                            }
                        }
                        if (Continuar)
                        {
                            break;
                        }
                        // A new segment is scanned from its first point.
                        Indexador = 0;
                    }
                }
            }
            // Every result gets its own copies of all template levels, so Valores[x2] lines up
            // with _Valores[x2].
            for (int x = 0; x < this._Valores.Count; x++)
            {
                for (int x2 = 0; x2 < this._Resultados.Count; x2++)
                {
                    this._Resultados[x2].Valores.Add(this._Valores[x].Clone());
                }
            }
            for (int x=0;x<this._Resultados.Count;x++)
            {
                TrechoMemoriaX = this._pltReferencia.PlotagemExperimento.TrechoMemoria[this._Resultados[x].Trecho];
                Continuar = false;
                // Walks back from the peak to the last point still at or above the base level,
                // interpolating the crossing.
                for (int z= this._Resultados[x].Posicao;z>=0;z--)
                {
                    Valor0 = z;
                    Ponto = TrechoMemoriaX.RetornaPonto(z);
                    Ponto2 = TrechoMemoriaX.RetornaPonto(z + 1);

                    //Valores saidos do prnMemoria sao invertidos para visualizacao
                    if (Ponto.Position.Y < ValorX)
                    {//Menor que valor de referencia selecionado para calculo                        
                        // The crossing lies between z and z+1, so the first point at or above the
                        // base is z+1.
                        this._Resultados[x].IndexPontoBase = z+1;
                        this._Resultados[x].PontoBase = new VertexPositionColor[2];
                        
                        Entre = ValorX - Ponto.Position.Y;
                        // Linear interpolation on X: with points (10, 2) and (12, 6) and a base of
                        // 4, Entre = (4-2)*(12-10)/(6-2)+10 = 11.
                        Entre *= (Ponto2.Position.X - Ponto.Position.X) / (Ponto2.Position.Y - Ponto.Position.Y);
                        Entre += Ponto.Position.X;

                        this._Resultados[x].ValorBase[0] = new PointF(Entre, ValorX);
                        // Both ends start at the crossing; ValorBase[1].X is pushed right later by
                        // the rising levels.
                        this._Resultados[x].ValorBase[1] = this._Resultados[x].ValorBase[0];

                        Continuar = true;
                        break;
                    }
                    else if (Ponto.Position.Y == ValorX)
                    {//Igual
                        this._Resultados[x].IndexPontoBase = z;

                        this._Resultados[x].ValorBase[0] = new PointF(Ponto.Position.X, Ponto.Position.Y);
                        this._Resultados[x].ValorBase[1] = this._Resultados[x].ValorBase[0];
                        Continuar = true;
                        break;
                    }
                    else if (x > 0 && Ponto.Position.X == this._Resultados[x - 1].TempoPico)
                    {
                        break;
                    }
                }
                if (!Continuar)
                {
                    // Marked for removal below, since it has no base.
                    this._Resultados[x].Posicao = -1;
                }
                if (Continuar)
                {//Procurar os pontos de referencia e criar os valores
                    // Interno turns true once the forward scan passes the peak; from then on every
                    // level is searched on the fall.
                    Interno = false;
                    // Peak height above the base, the 100 % amplitude for the levels.
                    Entre = this._Resultados[x].ValorPico - this._Resultados[x].ValorBase[0].Y;
                    for (int x2 = 0; x2 < this._Resultados[x].Valores.Count; x2++)
                    {                        
                        Continuar = false;
                        // Each level starts scanning where the previous one stopped (Valor0), so
                        // levels must be listed rising first, in ascending percentage, then
                        // falling.
                        for (int z = Valor0; z < TrechoMemoriaX.TotalPontos; z++)
                        {
                            Valor0 = z;
                            Ponto = TrechoMemoriaX.RetornaPonto(z);

                            // Once on the fall, the scan stops at the next peak's time; the level
                            // is then left unset.
                            if (Interno && x < this._Resultados.Count - 1 && Ponto.Position.X == this._Resultados[x + 1].TempoPico)
                            { //Se chegar no comeco do proximo, passar para o outro
                                break;
                            }
                            if ((!Interno && this._Resultados[x].Valores[x2].Subida) || Interno)
                            {//Procura os valores na subida
                                Entre2 = this._Resultados[x].Valores[x2].Porcentagem;
                                if (Interno)
                                {
                                    // On the fall the percentage is a drop from the peak: 30 %
                                    // becomes 70 % of the height.
                                    Entre2 = 100-Entre2;
                                }
                                // With base 4 and peak 14, a 30 % rise gives 4+3*10/10 = 7, and a
                                // 30 % fall gives 4+7 = 11.
                                ValorY = (Entre2 * Entre / 100);
                                ValorY += this._Resultados[x].ValorBase[0].Y;

                                // Rising needs the first point above the target; falling needs the
                                // first point below it.
                                if ((ValorY < Ponto.Position.Y && Interno == false) || (ValorY > Ponto.Position.Y && Interno!=false))
                                {
                                    Ponto2 = TrechoMemoriaX.RetornaPonto(z);
                                    Ponto = TrechoMemoriaX.RetornaPonto(z - 1);

                                    ValorX2 = ValorY - Ponto.Position.Y;
                                    // Interpolates the time between points z-1 and z at the target
                                    // height.
                                    ValorX2 *= (Ponto2.Position.X - Ponto.Position.X) / (Ponto2.Position.Y - Ponto.Position.Y);
                                    ValorX2 += Ponto.Position.X;

                                    ValorY2 = ValorY;
                                    Continuar = true;
                                }
                                else if (ValorY == Ponto.Position.Y)
                                {
                                    ValorX2 = Ponto.Position.X;
                                    ValorY2 = Ponto.Position.Y;

                                    Continuar = true;
                                }
                                if (Continuar)
                                {
                                    // ValorReal is the height above the base, not the absolute
                                    // value.
                                    this.AdicionarValor(this._Resultados[x].Valores[x2],ValorX2 , ValorY2,ValorY2 - this._Resultados[x].ValorBase[0].Y);

                                    if (Interno)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // The base line ends under the latest rising level
                                        // reached.
                                        this._Resultados[x].ValorBase[1].X = ValorX2;
                                        break;
                                    }
                                }
                            }
                            else if (!Interno && !this._Resultados[x].Valores[x2].Subida)
                            {
                                // A falling level cannot be met before the peak, so the scan waits
                                // for the peak point.
                                if (Ponto.Position.X == this._Resultados[x].TempoPico) //Se chegou no pico, comecar a buscar recuo
                                {
                                    Interno = true;
                                    // Stepping back makes the loop test the peak point again, now
                                    // in fall mode.
                                    z--;
                                    continue;
                                }
                            }
                        }
                    }                    
                }
            }

            // Peaks whose base level was never reached are dropped.
            this._Resultados.RemoveAll(delegate(cl_Resultados r) { return r.Posicao < 0; });

            //Calculo das velocidades
            for (int x = 0; x < this._Resultados.Count; x++)
            {
                TrechoMemoriaX = this._pltReferencia.PlotagemExperimento.TrechoMemoria[this._Resultados[x].Trecho];

                float Maximo = this._Resultados[x].TempoPico - this._Resultados[x].ValorBase[0].X;
                Maximo = this._Resultados[x].ValorBase[0].X + 2 * Maximo;
                Continuar=true;
                // Walks from the first point at or above the base while the signal stays at or
                // above it, over the rise and the fall; it is not cut at the next peak.
                for (int z = this._Resultados[x].IndexPontoBase; z < TrechoMemoriaX.TotalPontos - 1 && TrechoMemoriaX.RetornaPonto(z).Position.Y >= this._Resultados[x].ValorBase[0].Y; z++)
                {
                    Ponto=TrechoMemoriaX.RetornaPonto(z);
                    Ponto2=TrechoMemoriaX.RetornaPonto(z+1);
                    
                    // Slope between consecutive points; equal X values would divide by zero.
                    ValorY2=(Ponto2.Position.Y-Ponto.Position.Y)/(Ponto2.Position.X-Ponto.Position.X);
                    // Continuar is true only for the first slope, so both extremes start from it
                    // and not from the 0 set in the constructor; slopes 3, -2, 5 give 5 and -2.
                    if (ValorY2 > this._Resultados[x].MaiorVelocidade || Continuar)
                    {
                        this._Resultados[x].MaiorVelocidade=ValorY2;                        
                    }
                    if (ValorY2 < this._Resultados[x].MenorVelocidade || Continuar)
                    {
                        this._Resultados[x].MenorVelocidade=ValorY2;
                    }
                    Continuar = false;
                }
            }
            // Queues a reset, with a second argument of false, so the new results get world
            // positions.
            this._ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new CALTETEC.Formularios.Experimento.frmExperimento.clResetar(this,false));
        }
        /// <summary>
        /// Stores a level's data-space result; the fresh Linha is given positions later by
        /// Resetando.
        /// </summary>
        private void AdicionarValor(cl_Valores Valores, float Tempo, float Valor, float ValorReal)
        {
            Valores.Tempo = Tempo;
            Valores.Valor = Valor;
            Valores.ValorReal = ValorReal;

     
            // A new array, so a result never shares vertices with the template it was cloned from.
            Valores.Linha = new VertexPositionColor[2];
        }        
        void _RefFaixa_FaixaSetada(object sender)
        {
            // Any change to the band queues a recalculation; the as-cast passes null if the
            // control is not an ICalculo.
            this._ControleBase.FormularioExperimento.AdicionarCalcular(_ControleBase as Interfaces.ICalculo);
        }
        internal override void Dispose()
        {
            ViewPort = null;
            _pltReferencia = null;
            if (_RefFaixa != null)
            {
                // Detaches from the band the same way SetLimiteInferior does before a band is
                // dropped.
                _RefFaixa.FaixaSetada -= _RefFaixa_FaixaSetada;
                _RefFaixa.DesvincularEventosMouse();
                _RefFaixa = null;
            }
            _Valores.Clear();
            _Valores = null;

            _CopiaFaixa.Dispose();
            _CopiaFaixa = null;
            base.Dispose();
        }

        /// <summary>
        /// One level: a percentage of peak height searched on the rise (Subida) or on the fall, and
        /// where it was found.
        /// </summary>
        public class cl_Valores
        {
            public float Valor;
            public float ValorReal;
            public float Tempo;
            public float Porcentagem;
            public bool Subida;
            /// <summary>
            /// Two vertices for the level's line, in world coordinates.
            /// </summary>
            public VertexPositionColor[] Linha;

            public int ColunaParaImpressao;

            public cl_Valores()
            {
                Linha = new VertexPositionColor[2];
            }
            public cl_Valores(float Porcentagem, bool Subida)
                : this()
            {
                this.Porcentagem = Porcentagem;
                this.Subida = Subida;
            }
            /// <summary>
            /// Copies fields into an existing instance; Linha is copied vertex by vertex so the
            /// target owns its array, and a null Linha leaves the target's array as it was.
            /// </summary>
            public void CopyTo(cl_Valores Valores)
            {
                Valores.Valor = this.Valor;
                Valores.Tempo = this.Tempo;
                Valores.Porcentagem = this.Porcentagem;
                Valores.Subida = this.Subida;

                if (Linha != null)
                {
                    Valores.Linha = new VertexPositionColor[this.Linha.Length];
                    for (int x = 0; x < this.Linha.Length; x++)
                    {
                        Valores.Linha[x].Position.X = this.Linha[x].Position.X;
                        Valores.Linha[x].Position.Y = this.Linha[x].Position.Y;
                        Valores.Linha[x].Position.Z = this.Linha[x].Position.Z;
                        Valores.Linha[x].Color = this.Linha[x].Color;
                    }
                }
                Valores.ColunaParaImpressao = this.ColunaParaImpressao;
                Valores.ValorReal = this.ValorReal;
            }
            /// <summary>
            /// A fresh instance filled by CopyTo.
            /// </summary>
            public cl_Valores Clone()
            {
                cl_Valores Retorno = new cl_Valores();
                this.CopyTo(Retorno);
                return Retorno;
            }
        }
        /// <summary>
        /// One peak: where it sits in the reference, its base crossing, its levels and the extreme
        /// slopes of its span.
        /// </summary>
        public class cl_Resultados
        {
            public List<cl_Valores> Valores;
            
            /// <summary>
            /// Index of the peak within segment Trecho; -1 marks a peak with no base crossing.
            /// </summary>
            public int Posicao;
            public int Trecho;
            /// <summary>
            /// First point at or above the base, where the slope scan starts.
            /// </summary>
            public int IndexPontoBase;

            public float TempoPico;
            public float ValorPico;

            public float MaiorVelocidade, MenorVelocidade;

            /// <summary>
            /// Start and end of the base line in data space; both Y values are the base level.
            /// </summary>
            public PointF[] ValorBase;//2 pontos
            public VertexPositionColor[] PontoBase;//2 pontos

            public cl_Resultados()
            {
                Valores = new List<cl_Valores>();

                ValorBase = new PointF[2];
                PontoBase = new VertexPositionColor[2];

                MaiorVelocidade = MenorVelocidade = 0;
            }
            /// <summary>
            /// Deep copy: levels are cloned and the point arrays are rebuilt, so nothing is shared
            /// with the source.
            /// </summary>
            public void CopyTo(cl_Resultados Resultados)
            {
                Resultados.Valores.Clear();
                for (int x=0;x<this.Valores.Count;x++)
                {
                    Resultados.Valores.Add(this.Valores[x].Clone());
                }
                Resultados.Posicao = this.Posicao;
                Resultados.Trecho = this.Trecho;
                Resultados.TempoPico = this.TempoPico;
                Resultados.ValorPico = this.ValorPico;

                Resultados.MaiorVelocidade = this.MaiorVelocidade;
                Resultados.MenorVelocidade = this.MenorVelocidade;

                Resultados.IndexPontoBase = this.IndexPontoBase;
                Resultados.ValorBase = new PointF[2];
                for (int x=0;x<this.ValorBase.Length;x++)
                {
                    Resultados.ValorBase[x] = new PointF(this.ValorBase[x].X, this.ValorBase[x].Y);
                }

                Resultados.PontoBase = new VertexPositionColor[2];
                for (int x=0;x<PontoBase.Length;x++)
                {
                    Resultados.PontoBase[x] = new VertexPositionColor(new Vector3(this.PontoBase[x].Position.X, this.PontoBase[x].Position.Y, this.PontoBase[x].Position.Z), this.PontoBase[x].Color);
                }
            }

            public cl_Resultados Clone()
            {
                cl_Resultados Retorno = new cl_Resultados();
                this.CopyTo(Retorno);
                return Retorno;
            }
        }
        public delegate void GeralHanlder();
    }
}

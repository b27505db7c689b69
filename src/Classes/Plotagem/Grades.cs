using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CALTETEC.Classes.Plotagem;
using CALTETEC.Controles.Grafico;

namespace CALTETEC
{
    /// <summary>
    /// Grade da plotagem. As linhas ficam paradas na tela (coordenadas em pixels), a cada
    /// _EspacoEntreLinhasVerticais / _EspacoEntreLinhasHorizontais pixels, dentro das bordas. Cada
    /// divisão vertical vale TempoDivisao e cada divisão horizontal vale ValorDivisao. Como a
    /// câmera é ortogonal com uma unidade do mundo por pixel, X do mundo = tempo *
    /// MultiplicadorDivisaoVerticalWorld e Y do mundo = valor * MultiplicadorDivisaoHorizontalWorld.
    /// </summary>
    internal class Grades
    {
        #region Eventos
        internal delegate void CalcularFatoresHandler();
        /// <summary>
        /// Disparado depois que as linhas são geradas e antes que os multiplicadores sejam calculados
        /// </summary>
        internal event CalcularFatoresHandler AntesCalcularFatores;
        /// <summary>
        /// Disparado depois que os multiplicadores são calculados
        /// </summary>
        internal event CalcularFatoresHandler DepoisCalcularFatores;

        private void InvokeAntesCalcularFatores()
        {
            try
            {
                if (AntesCalcularFatores != null)
                    AntesCalcularFatores();
            }
            catch { }
        }

        private void InvokeDepoisCalcularFatores()
        {
            try
            {
                if (DepoisCalcularFatores != null)
                    DepoisCalcularFatores();
            }
            catch { }
        }
        #endregion

        #region Tipos
        /// <summary>
        /// Borda de onde partem as linhas horizontais. A primeira linha (Vertices[0]) fica nela e as
        /// seguintes se afastam dela.
        /// </summary>
        internal enum e_ReferenciaLinhasHorizontais
        {
            BordaSuperior,
            BordaInferior
        }

        /// <summary>
        /// Linhas da grade: cada par de vértices (em pixels) é uma linha
        /// </summary>
        internal class LinhasGrade
        {
            internal List<Vector2> Vertices;

            internal LinhasGrade()
            {
                Vertices = new List<Vector2>();
            }

            internal void Add(Vector2 Inicio, Vector2 Fim)
            {
                Vertices.Add(Inicio);
                Vertices.Add(Fim);
            }
        }
        #endregion

        #region Variáveis
        internal float _EspacoEntreLinhasHorizontais = 50;
        internal float _EspacoEntreLinhasVerticais = 50;
        internal LinhasGrade _LinhasHorizontais;
        internal LinhasGrade _LinhasVerticais;

        private e_ReferenciaLinhasHorizontais _Referencia;
        private float _TempoDivisao;
        private float _ValorDivisao;
        private float _MultiplicadorDivisaoVerticalWorld;
        private float _MultiplicadorDivisaoHorizontalWorld;
        private bool _PlotarBordas = true;
        private bool _PlotarGradeHorizontal = true;
        private bool _PlotarGradeVertical = true;
        private Rectangle _Area;
        private GraphicsDevice _Device;
        private Texture2D _Textura;
        private Color _CorGrade = new Color(211, 211, 211);
        private Color _CorBorda = new Color(128, 128, 128);
        #endregion

        #region Construtores
        internal Grades()
            : this(e_ReferenciaLinhasHorizontais.BordaSuperior)
        {
        }

        internal Grades(e_ReferenciaLinhasHorizontais Referencia)
        {
            _Referencia = Referencia;
            TempoDivisao = 1000;
            ValorDivisao = 1;
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Tempo de cada divisão vertical da grade
        /// </summary>
        internal float TempoDivisao
        {
            get { return _TempoDivisao; }
            set
            {
                _TempoDivisao = value;
                AtualizarMultiplicadores();
            }
        }

        /// <summary>
        /// Valor de cada divisão horizontal da grade
        /// </summary>
        internal float ValorDivisao
        {
            get { return _ValorDivisao; }
            set
            {
                _ValorDivisao = value;
                AtualizarMultiplicadores();
            }
        }

        /// <summary>
        /// Unidades do mundo (pixels) por unidade de tempo, no eixo X
        /// </summary>
        internal float MultiplicadorDivisaoVerticalWorld
        {
            get { return _MultiplicadorDivisaoVerticalWorld; }
        }

        /// <summary>
        /// Unidades do mundo (pixels) por unidade de valor, no eixo Y
        /// </summary>
        internal float MultiplicadorDivisaoHorizontalWorld
        {
            get { return _MultiplicadorDivisaoHorizontalWorld; }
        }

        internal bool PlotarBordas
        {
            get { return _PlotarBordas; }
            set { _PlotarBordas = value; }
        }

        internal bool PlotarGradeHorizontal
        {
            get { return _PlotarGradeHorizontal; }
            set { _PlotarGradeHorizontal = value; }
        }

        internal bool PlotarGradeVertical
        {
            get { return _PlotarGradeVertical; }
            set { _PlotarGradeVertical = value; }
        }

        internal bool DeviceSetado
        {
            get { return _Device != null; }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Um valor nulo, negativo ou inválido mantém o multiplicador anterior.
        /// </summary>
        private void AtualizarMultiplicadores()
        {
            if (_TempoDivisao > 0 && !float.IsInfinity(_TempoDivisao))
                _MultiplicadorDivisaoVerticalWorld = _EspacoEntreLinhasVerticais / _TempoDivisao;
            if (_ValorDivisao > 0 && !float.IsInfinity(_ValorDivisao))
                _MultiplicadorDivisaoHorizontalWorld = _EspacoEntreLinhasHorizontais / _ValorDivisao;
        }

        private void CalcularFatores()
        {
            InvokeAntesCalcularFatores();
            AtualizarMultiplicadores();
            InvokeDepoisCalcularFatores();
        }

        internal void SetDevice(GraphicsDevice Device)
        {
            if (_Textura != null)
            {
                _Textura.Dispose();
                _Textura = null;
            }
            _Device = Device;
            if (_Device == null)
                return;

            _Textura = new Texture2D(_Device, 1, 1, 1, TextureUsage.None, SurfaceFormat.Color);
            _Textura.SetData(new Color[] { Color.White });
        }

        /// <summary>
        /// Gera as linhas dentro da área útil do viewport (sem as bordas) e recalcula os fatores
        /// </summary>
        internal void GerarGrade(ctrlXNAControl.Viewports ViewPort, ClasseBase.s_Bordas Bordas)
        {
            if (ViewPort == null)
                return;

            float l_Esquerda = ViewPort._Viewport.X + Bordas.Esquerda;
            float l_Direita = ViewPort._Viewport.X + ViewPort._Viewport.Width - Bordas.Direita;
            float l_Superior = ViewPort._Viewport.Y + Bordas.Superior;
            float l_Inferior = ViewPort._Viewport.Y + ViewPort._Viewport.Height - Bordas.Inferior;

            LinhasGrade l_Verticais = new LinhasGrade();
            LinhasGrade l_Horizontais = new LinhasGrade();

            if (_EspacoEntreLinhasVerticais > 0)
            {
                for (float x = l_Esquerda; x <= l_Direita; x += _EspacoEntreLinhasVerticais)
                {
                    l_Verticais.Add(new Vector2(x, l_Superior), new Vector2(x, l_Inferior));
                }
            }

            if (_EspacoEntreLinhasHorizontais > 0)
            {
                if (_Referencia == e_ReferenciaLinhasHorizontais.BordaInferior)
                {
                    for (float y = l_Inferior; y >= l_Superior; y -= _EspacoEntreLinhasHorizontais)
                    {
                        l_Horizontais.Add(new Vector2(l_Esquerda, y), new Vector2(l_Direita, y));
                    }
                }
                else
                {
                    for (float y = l_Superior; y <= l_Inferior; y += _EspacoEntreLinhasHorizontais)
                    {
                        l_Horizontais.Add(new Vector2(l_Esquerda, y), new Vector2(l_Direita, y));
                    }
                }
            }

            _Area = new Rectangle((int)l_Esquerda, (int)l_Superior, (int)Math.Max(l_Direita - l_Esquerda, 0), (int)Math.Max(l_Inferior - l_Superior, 0));
            _LinhasVerticais = l_Verticais;
            _LinhasHorizontais = l_Horizontais;

            CalcularFatores();
        }

        /// <summary>
        /// Nível 0 desenha as linhas da grade atrás do gráfico; nível 2 desenha o contorno da área
        /// útil por cima.
        /// </summary>
        internal void Render(SpriteBatch spriteBatch, byte Nivel)
        {
            if (spriteBatch == null || _Textura == null)
                return;

            if (Nivel == 0)
            {
                LinhasGrade l_Linhas = _LinhasVerticais;
                if (_PlotarGradeVertical && l_Linhas != null)
                {
                    for (int i = 0; i + 1 < l_Linhas.Vertices.Count; i += 2)
                    {
                        Vector2 l_Inicio = l_Linhas.Vertices[i];
                        Vector2 l_Fim = l_Linhas.Vertices[i + 1];
                        spriteBatch.Draw(_Textura, new Rectangle((int)l_Inicio.X, (int)l_Inicio.Y, 1, (int)(l_Fim.Y - l_Inicio.Y)), _CorGrade);
                    }
                }
                l_Linhas = _LinhasHorizontais;
                if (_PlotarGradeHorizontal && l_Linhas != null)
                {
                    for (int i = 0; i + 1 < l_Linhas.Vertices.Count; i += 2)
                    {
                        Vector2 l_Inicio = l_Linhas.Vertices[i];
                        Vector2 l_Fim = l_Linhas.Vertices[i + 1];
                        spriteBatch.Draw(_Textura, new Rectangle((int)l_Inicio.X, (int)l_Inicio.Y, (int)(l_Fim.X - l_Inicio.X), 1), _CorGrade);
                    }
                }
            }
            else if (Nivel == 2 && _PlotarBordas)
            {
                spriteBatch.Draw(_Textura, new Rectangle(_Area.X, _Area.Y, _Area.Width, 1), _CorBorda);
                spriteBatch.Draw(_Textura, new Rectangle(_Area.X, _Area.Y + _Area.Height, _Area.Width + 1, 1), _CorBorda);
                spriteBatch.Draw(_Textura, new Rectangle(_Area.X, _Area.Y, 1, _Area.Height), _CorBorda);
                spriteBatch.Draw(_Textura, new Rectangle(_Area.X + _Area.Width, _Area.Y, 1, _Area.Height), _CorBorda);
            }
        }

        internal void Dispose()
        {
            if (_Textura != null)
            {
                _Textura.Dispose();
                _Textura = null;
            }
            _Device = null;
            _LinhasHorizontais = null;
            _LinhasVerticais = null;
            AntesCalcularFatores = null;
            DepoisCalcularFatores = null;
        }
        #endregion
    }
}

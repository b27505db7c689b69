/*
 * Stores a signal as time/value vertices spread over several preallocated arrays, none longer than
 * the graphics hardware's maximum primitive count. The sized constructor allocates the arrays. Add
 * then fills them in order through a cursor made of an array index and a position, and records a
 * bridging vertex pair in _Juncao each time the cursor enters a new array. While loading, it
 * tracks the first and last time, the highest and lowest value and the point count. RetornaPonto
 * maps a flat index back to a stored vertex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CALTETEC.Classes.AbrirArquivos.Memoria
{
    class TrechoMemoria : IDisposable
    {
        /// <summary>
        /// Consecutive vertex arrays in which every array except the last holds exactly
        /// _MaximoPrimitivas entries; Add and RetornaPonto rely on that to turn a flat index into
        /// an array and a position.
        /// </summary>
        public List<VertexPositionColor[]> _Pontos;
        /// <summary>
        /// Two-vertex pairs, one per array boundary crossed while loading, each linking the last
        /// vertex of one array to the first vertex of the next.
        /// </summary>
        public List<VertexPositionColor[]> _Juncao;
        private float _TempoInicial;
        public float TempoFinal;
        public float Interval;
        public bool Calculado;
        public float MaiorY;
        public float MenorY;
        private long _TotalPontos = 0;
        private int _ArrayCorrenteCarregando = 0;
        private long _PosicaoCorrenteCarregando = 0;
        /// <summary>
        /// -1 means Add(float) has not produced a time yet, so its first call starts at
        /// _TempoInicial instead of adding Interval.
        /// </summary>
        private float _TempoCorrenteCarregando = -1;
        private int _MaximoPrimitivas;

        public TrechoMemoria()
        {
            _Pontos = new List<VertexPositionColor[]>();
            _Juncao = new List<VertexPositionColor[]>();
            _TempoInicial = 0;
            Calculado = false;
            IniciarCarregamento();

            _MaximoPrimitivas = GraphicsAdapter.DefaultAdapter.GetCapabilities(DeviceType.Hardware).MaxPrimitiveCount;
        }

        public TrechoMemoria(long Tamanho, bool Calculo) : this()
        {
            // Splits Tamanho into arrays of at most _MaximoPrimitivas; with a limit of 4 and
            // Tamanho 10, div is 2.5, Elementos is 3 and the arrays get 4, 4 and 2 slots. Tamanho
            // 0 allocates no array.
            double div = Tamanho / (double)_MaximoPrimitivas;
            int Elementos = (int)Math.Ceiling(div);
            long auxTamanho = Tamanho;
            int TamanhoProximoPrimitiva = 0;
            for (int i = 0; i < Elementos; i++)
            {
                // The last array takes whatever is left, which is a full array when Tamanho
                // divides evenly (8 with a limit of 4 gives 4 and 4).
                if (i == Elementos - 1)
                {
                    TamanhoProximoPrimitiva = (int)auxTamanho;
                }
                else
                {
                    TamanhoProximoPrimitiva = _MaximoPrimitivas;
                    auxTamanho -= _MaximoPrimitivas;
                }
                VertexPositionColor[] Pontos = new VertexPositionColor[TamanhoProximoPrimitiva];
                _Pontos.Add(Pontos);
            }
            this.Calculado = Calculo;
        }

        public long TotalPontos
        {
            get { return _TotalPontos; }
        }

        public float TempoInicial
        {
            get { return _TempoInicial; }
            set { _TempoInicial = value; }
        }

        public int TrechoCorrente
        {
            get { return _ArrayCorrenteCarregando; }
        }

        public long PosicaoPonto
        {
            get { return _PosicaoCorrenteCarregando; }
        }

        /// <summary>
        /// Resets the cursor, count and min/max so loading starts over, and empties both lists; Add
        /// stores nothing again until arrays are put back into _Pontos.
        /// </summary>
        public void IniciarCarregamento()
        {
            _TotalPontos = 0;
            _ArrayCorrenteCarregando = 0;
            _PosicaoCorrenteCarregando = 0;
            _TempoCorrenteCarregando = -1;
            MaiorY = MenorY = 0;
            TempoFinal = 0;
            _Pontos.Clear();
            _Juncao.Clear();
        }

        public void Add(float Valor)
        {
            // Generates evenly spaced times: with _TempoInicial 0 and Interval 0.5, successive
            // calls use 0, 0.5, 1.0.
            if (_TempoCorrenteCarregando == -1) { _TempoCorrenteCarregando = this._TempoInicial; }
            else { _TempoCorrenteCarregando += Interval; }

            this.Add(_TempoCorrenteCarregando, Valor);
        }

        public void Add(float Tempo, float Valor)
        {
            try
            {
                Vector3 v = new Vector3(Tempo, Valor, 0);
                // Writes into an existing slot; if the arrays are full or missing, this throws,
                // the empty catch drops the point, and no counter advances.
                _Pontos[_ArrayCorrenteCarregando][_PosicaoCorrenteCarregando] = new VertexPositionColor(v, Color.Black);

                // On the first point of any array after the first, pairs it with the last slot of
                // the previous array; that slot is index _MaximoPrimitivas - 1 because only the
                // last array can be shorter.
                if (_PosicaoCorrenteCarregando == 0 && _ArrayCorrenteCarregando > 0)
                {
                    VertexPositionColor[] nPonto = new VertexPositionColor[2];
                    nPonto[0] = _Pontos[_ArrayCorrenteCarregando - 1][_MaximoPrimitivas - 1];
                    nPonto[1] = _Pontos[_ArrayCorrenteCarregando][_PosicaoCorrenteCarregando];
                    _Juncao.Add(nPonto);
                }

                // The very first point seeds MaiorY, MenorY and _TempoInicial, so later points
                // only widen the range.
                if (_PosicaoCorrenteCarregando == 0 && _ArrayCorrenteCarregando == 0)
                {
                    this.MaiorY = Valor;
                    this.MenorY = Valor;
                    this._TempoInicial = Tempo;
                }
                else
                {
                    if (MaiorY < Valor)
                    {
                        MaiorY = Valor;
                    }
                    if (MenorY > Valor)
                    {
                        MenorY = Valor;
                    }
                }
                
                this.TempoFinal = Tempo;
                _TotalPontos++;
                _PosicaoCorrenteCarregando++;
                // When the position reaches the limit, the cursor moves to slot 0 of the next
                // array.
                if (_PosicaoCorrenteCarregando == _MaximoPrimitivas)
                {
                    _PosicaoCorrenteCarregando = 0;
                    _ArrayCorrenteCarregando++;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns an object with arrays of the same total size, the same Calculado, start time and
        /// interval, but no copied vertices and a fresh loading cursor.
        /// </summary>
        public TrechoMemoria Clone()
        {
            TrechoMemoria OriginalClone = new TrechoMemoria(this._TotalPontos, this.Calculado);

            OriginalClone._TempoInicial = this._TempoInicial;
            OriginalClone.Interval = this.Interval;

            return OriginalClone;
        }

        public VertexPositionColor RetornaPonto(int Index)
        {
            try
            {
                // With a limit of 4, Index 9 gives array 2, position 1.
                int Elemento = Index / _MaximoPrimitivas;
                int Posicao = Index % _MaximoPrimitivas;

                // Indexes past the data are clamped to the last slot of the last array (or of the
                // addressed array); an empty or disposed list or a negative index throws and falls
                // to the default vertex below.
                if (Elemento >= _Pontos.Count)
                {
                    Elemento = _Pontos.Count - 1;
                    Posicao = _Pontos[Elemento].Length - 1;
                }
                else if (Posicao >= _Pontos[Elemento].Length)
                {
                    Posicao = _Pontos[Elemento].Length - 1;
                }
                return _Pontos[Elemento][Posicao];
            }
            catch { }
            return new VertexPositionColor();
        }

        /// <summary>
        /// After this, both lists are null, so Add and RetornaPonto only reach their catch blocks.
        /// </summary>
        public void Dispose()
        {
            if (_Pontos != null)
            {
                _Pontos.Clear();
            }
            _Pontos = null;

            if (_Juncao != null)
            {
                _Juncao.Clear();
            }
            _Juncao = null;
        }
    }
}

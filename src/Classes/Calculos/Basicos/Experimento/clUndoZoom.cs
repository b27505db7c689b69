using System;

namespace CALTETEC
{
    /// <summary>
    /// Um passo de desfazer zoom: as escalas da grade e o centro da câmera
    /// </summary>
    internal class clUndoZoom
    {
        private float _EscalaHorizontal;
        private float _EscalaVertical;
        private float[] _CentroCamera;

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="EscalaHorizontal">Tempo por divisão</param>
        /// <param name="EscalaVertical">Valor por divisão</param>
        /// <param name="CentroCamera">Posição da câmera (X, Y, Z)</param>
        internal clUndoZoom(float EscalaHorizontal, float EscalaVertical, float[] CentroCamera)
        {
            _EscalaHorizontal = EscalaHorizontal;
            _EscalaVertical = EscalaVertical;
            _CentroCamera = CentroCamera;
        }

        /// <summary>
        /// Tempo por divisão
        /// </summary>
        internal float EscalaHorizontal
        {
            get { return _EscalaHorizontal; }
        }

        /// <summary>
        /// Valor por divisão
        /// </summary>
        internal float EscalaVertical
        {
            get { return _EscalaVertical; }
        }

        /// <summary>
        /// Posição da câmera (X, Y, Z)
        /// </summary>
        internal float[] CentroCamera
        {
            get { return _CentroCamera; }
        }
    }
}

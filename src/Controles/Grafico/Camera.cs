/*
 * Keeps the view and projection matrices for a 3D view and moves the camera in the XY plane. Each
 * call to Atualizar either jumps to the latest point queued by PosicionarProximaAtualizacao or
 * adds Velocidade to Position, clamps it to the limits and rebuilds the matrices. The queue is
 * locked, so points can be queued from another thread while the updates drain it. The camera only
 * ever moves in X and Y, and LookAt follows it, so the view stays pointed straight along Z.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using System.Drawing;

namespace CALTETEC.Controles.Grafico
{
    /// <summary>
    /// Classe responsável pela movimentação do campo de visão
    /// </summary>
    internal class Camera
    {
        internal Matrix ProjectionMatrix;
        internal Matrix ViewMatrix;
        /// <summary>
        /// Vector3.Backward is +Z in XNA, so the camera starts at (0, 0, 10) looking at the origin.
        /// </summary>
        internal Vector3 Position = Vector3.Backward * 10;
        internal Vector3 LookAt = new Vector3(0, 0, 0);
        internal float nearClip = 1.0f;
        internal float farClip = 100.0f;
        internal bool _Ortogonal;
        internal Vector3 Velocidade = Vector3.Zero;
        /// <summary>
        /// Atualizar reads the viewport size from this, so it must be set before a non-zero
        /// Velocidade is applied.
        /// </summary>
        internal ctrlXNAControl.Viewports _ViewPort;
        private Vector3 _PosicaoAnterior = Vector3.Backward * 10;
        /// <summary>
        /// Pending target points; only the last one queued before an update is used.
        /// </summary>
        private List<PointF> _PosicionarProximoPonto;


        #region
        /// <summary>
        /// Contém os pontos que definem os limites da câmera
        /// </summary>
        internal struct s_LimitesCameras
        {
            /// <summary>
            /// Sets the minimum X and the maximum Y. LimiteCameraDireita gives the maximum X and
            /// the minimum Y.
            /// </summary>
            internal PointF LimiteCameraEsquerda;
            internal PointF LimiteCameraDireita;
            /// <summary>
            /// Clamping on each axis happens only when its flag is set; otherwise that axis is
            /// unbounded.
            /// </summary>
            internal bool LimitarEixoX;
            internal bool LimitarEixoY;
        }
        private s_LimitesCameras _LimiteCamera = new s_LimitesCameras();
        #endregion

        internal Camera() : this(false)
        {
        }

        internal Camera(bool ProjecaoOrtogonal)
        {
            this._Ortogonal = ProjecaoOrtogonal;
            this._PosicionarProximoPonto = new List<PointF>();
        }

        internal void CreateProjectionMatrix(float Width, float Height)
        {
            // The orthographic view uses Width and Height as world units. The perspective view
            // uses a 45° field of view with the aspect ratio Width / Height.
            if (_Ortogonal)
            {
                ProjectionMatrix = Matrix.CreateOrthographic(Width, Height, nearClip, farClip);
            }
            else
            {
                ProjectionMatrix = Matrix.CreatePerspectiveFieldOfView(
                    (float)Math.PI / 4,
                    Width / Height,
                    nearClip, farClip);
            }
        }

        internal void CreateViewMatrix()
        {
            // Vector3.Up is the camera's up axis, so the view has no roll.
            ViewMatrix = Matrix.CreateLookAt(Position, LookAt, Vector3.Up);
        }

        internal void CreateViewMatrix(Vector3 Posicao, Vector3 LookAt)
        {
            Position = Posicao;
            this.LookAt = LookAt;
            CreateViewMatrix();
        }

        /// <summary>
        /// Define os limites da câmera
        /// </summary>
        internal void SetLimiteCamera(s_LimitesCameras LimiteCamera)
        {
            _LimiteCamera = LimiteCamera;
        }

        internal bool Atualizar()
        {
            bool Alterou = false;
            lock (_PosicionarProximoPonto)
            {
                if (_PosicionarProximoPonto.Count > 0)
                {
                    // Only the last queued point is applied, with limits enforced; earlier points
                    // are discarded by the Clear below.
                    PosicionarCamera(_PosicionarProximoPonto[_PosicionarProximoPonto.Count - 1].X, _PosicionarProximoPonto[_PosicionarProximoPonto.Count - 1].Y, true);
                    Alterou = true;
                    _PosicionarProximoPonto.Clear();
                }
            }

            // A queued jump takes the whole update, so Velocidade is not applied on this call.
            // Only the view matrix is rebuilt here, not the projection.
            if (Alterou)
            {
                return true;
            }
            // Returns false when nothing moved, so the caller can skip redrawing.
            if (Velocidade.X == 0 && Velocidade.Y == 0 && Velocidade.Z == 0)
            {
                return false;
            }

            // Velocidade is a per-update step. For example, with X limited to [-5, 5] and
            // Position.X at 4, a step of 3 gives 7, which is clamped to 5.
            Position += Velocidade;
            if (_LimiteCamera.LimitarEixoX)
            {
                if(Position.X < _LimiteCamera.LimiteCameraEsquerda.X)
                {
                    Position.X = _LimiteCamera.LimiteCameraEsquerda.X;
                }
                else if (Position.X > _LimiteCamera.LimiteCameraDireita.X)
                {
                    Position.X = _LimiteCamera.LimiteCameraDireita.X;
                }
            }

            if (_LimiteCamera.LimitarEixoY)
            {
                // In Y the "direita" point is the lower bound and the "esquerda" point is the
                // upper bound, the opposite of X.
                if (Position.Y < _LimiteCamera.LimiteCameraDireita.Y)
                {
                    Position.Y = _LimiteCamera.LimiteCameraDireita.Y;
                }
                else if (Position.Y > _LimiteCamera.LimiteCameraEsquerda.Y)
                {
                    Position.Y = _LimiteCamera.LimiteCameraEsquerda.Y;
                }
            }

            // LookAt copies X and Y but keeps its own Z, so the view direction stays parallel to
            // the Z axis.
            LookAt.X = Position.X;
            LookAt.Y = Position.Y;

            // Rebuilds the projection from the current viewport size, so a resized viewport takes
            // effect on the next move.
            CreateProjectionMatrix(_ViewPort._Viewport.Width, _ViewPort._Viewport.Height);
            CreateViewMatrix();
            return true;
            
        }

        /// <summary>
        /// Posiciona a câmera
        /// </summary>
        internal void PosicionarCamera(float x, float y)
        {
            PosicionarCamera(x, y, false);
        }

        internal void PosicionarCamera(float x, float y, bool ConsiderarLimite)
        {
            Position.X = x;
            Position.Y = y;

            // When called directly without ConsiderarLimite, the point is taken as given, even
            // outside the limits.
            if (ConsiderarLimite)
            {
                if (_LimiteCamera.LimitarEixoX)
                {
                    if (Position.X < _LimiteCamera.LimiteCameraEsquerda.X)
                    {
                        Position.X = _LimiteCamera.LimiteCameraEsquerda.X;
                    }
                    else if (Position.X > _LimiteCamera.LimiteCameraDireita.X)
                    {
                        Position.X = _LimiteCamera.LimiteCameraDireita.X;
                    }
                }

                if (_LimiteCamera.LimitarEixoY)
                {
                    if (Position.Y < _LimiteCamera.LimiteCameraDireita.Y)
                    {
                        Position.Y = _LimiteCamera.LimiteCameraDireita.Y;
                    }
                    else if (Position.Y > _LimiteCamera.LimiteCameraEsquerda.Y)
                    {
                        Position.Y = _LimiteCamera.LimiteCameraEsquerda.Y;
                    }
                }
            }

            LookAt.X = Position.X;
            LookAt.Y = Position.Y;

            CreateViewMatrix();
        }

        /// <summary>
        /// Posiciona a câmera na próxima atualização, caso contrário passará despercebido. 
        /// </summary>
        public void PosicionarProximaAtualizacao(float X, float Y)
        {
            // The same list is locked in Atualizar, so adding a point cannot interleave with
            // reading and clearing it.
            lock (_PosicionarProximoPonto)
            {
                _PosicionarProximoPonto.Add(new PointF(X, Y));
            }
        }
    }
}

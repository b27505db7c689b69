using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace CALTETEC.Controles.Grafico
{
    /// <summary>
    /// Controle que possui o dispositivo gráfico XNA onde as plotagens são desenhadas
    /// </summary>
    public class ctrlXNAControl : UserControl
    {
        #region Delegates e Eventos
        public delegate void GraphicsDeviceDelegate(GraphicsDevice pDevice);
        public delegate void EmptyEventHandler();

        /// <summary>
        /// Disparado depois que o dispositivo é criado ou recriado
        /// </summary>
        public event GraphicsDeviceDelegate DeviceReset;
        /// <summary>
        /// Disparado a cada quadro, para que os gráficos sejam desenhados
        /// </summary>
        public event GraphicsDeviceDelegate OnFrameRender;
        /// <summary>
        /// Disparado antes que o dispositivo seja recriado
        /// </summary>
        public event EmptyEventHandler DeviceResetting;
        #endregion

        #region Viewports
        /// <summary>
        /// Área de desenho com sua câmera e efeitos
        /// </summary>
        public class Viewports
        {
            internal Camera _Camera;
            public Viewport _Viewport;
            public BasicEffect _EfeitosBasicos;
            public VertexDeclaration _basicEffectVertexDeclaration;

            public Viewports()
            {
                // Projeção ortogonal do tamanho do viewport: uma unidade do mundo vale um pixel,
                // que é o que as grades usam para converter tempo e valor.
                _Camera = new Camera(true);
                _Camera._ViewPort = this;
                _Viewport = new Viewport();
                _Viewport.MinDepth = 0.0f;
                _Viewport.MaxDepth = 1.0f;
            }

            public void Dispose()
            {
                if (_EfeitosBasicos != null)
                {
                    _EfeitosBasicos.Dispose();
                    _EfeitosBasicos = null;
                }
                if (_basicEffectVertexDeclaration != null)
                {
                    _basicEffectVertexDeclaration.Dispose();
                    _basicEffectVertexDeclaration = null;
                }
            }
        }
        #endregion

        private GraphicsDevice _Device;
        private PresentationParameters _Parametros;
        private ServiceContainer _Servicos;
        internal ContentManager _ContentManager;

        public ctrlXNAControl()
        {
            _Servicos = new ServiceContainer();
        }

        /// <summary>
        /// Dispositivo gráfico deste controle
        /// </summary>
        public GraphicsDevice Device
        {
            get { return _Device; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!DesignMode)
            {
                CriarDevice();
            }
        }

        private void CriarDevice()
        {
            if (_Device != null)
                return;

            _Parametros = new PresentationParameters();
            _Parametros.BackBufferWidth = Math.Max(Width, 1);
            _Parametros.BackBufferHeight = Math.Max(Height, 1);
            _Parametros.BackBufferFormat = SurfaceFormat.Color;
            _Parametros.DeviceWindowHandle = Handle;
            _Parametros.IsFullScreen = false;

            _Device = new GraphicsDevice(GraphicsAdapter.DefaultAdapter, DeviceType.Hardware, Handle, _Parametros);
            _ContentManager = new ContentManager(_Servicos);

            RetornarViewPort();
            if (DeviceReset != null)
                DeviceReset(_Device);
        }

        /// <summary>
        /// Desenha um quadro: dispara OnFrameRender com o dispositivo e apresenta o resultado
        /// </summary>
        public void Render()
        {
            if (_Device == null)
                return;

            RetornarViewPort();
            if (OnFrameRender != null)
                OnFrameRender(_Device);
            _Device.Present();
        }

        /// <summary>
        /// Recria o back buffer e o viewport do dispositivo no tamanho atual do controle
        /// </summary>
        public void Resetar()
        {
            if (_Device == null)
            {
                CriarDevice();
                return;
            }
            if (Width <= 0 || Height <= 0)
                return;

            if (DeviceResetting != null)
                DeviceResetting();

            _Parametros.BackBufferWidth = Width;
            _Parametros.BackBufferHeight = Height;
            _Device.Reset(_Parametros);
            RetornarViewPort();

            if (DeviceReset != null)
                DeviceReset(_Device);
        }

        /// <summary>
        /// Devolve ao dispositivo o viewport que cobre o controle inteiro
        /// </summary>
        public void RetornarViewPort()
        {
            if (_Device == null)
                return;

            Viewport l_Viewport = new Viewport();
            l_Viewport.X = 0;
            l_Viewport.Y = 0;
            l_Viewport.Width = Math.Max(Width, 1);
            l_Viewport.Height = Math.Max(Height, 1);
            l_Viewport.MinDepth = 0.0f;
            l_Viewport.MaxDepth = 1.0f;
            _Device.Viewport = l_Viewport;
        }

        /// <summary>
        /// Posição no mundo (plano z = 0) do ponto da tela, pela câmera do viewport
        /// </summary>
        public Vector3 GetPickedPosition(Viewports ViewPort, Vector2 PosicaoTela)
        {
            Camera l_Camera = ViewPort._Camera;
            Vector3 l_Perto = ViewPort._Viewport.Unproject(new Vector3(PosicaoTela, 0f), l_Camera.ProjectionMatrix, l_Camera.ViewMatrix, Matrix.Identity);
            Vector3 l_Longe = ViewPort._Viewport.Unproject(new Vector3(PosicaoTela, 1f), l_Camera.ProjectionMatrix, l_Camera.ViewMatrix, Matrix.Identity);
            Vector3 l_Direcao = l_Longe - l_Perto;

            if (l_Direcao.Z == 0)
                return l_Perto;

            // O raio do ponto da tela é cortado no plano z = 0, onde os gráficos são desenhados.
            float l_Distancia = -l_Perto.Z / l_Direcao.Z;
            return l_Perto + l_Direcao * l_Distancia;
        }

        /// <summary>
        /// Posição na tela do ponto do mundo (no plano z = 0), pela câmera do viewport
        /// </summary>
        public Vector3 GetPickedPositionScreen(Viewports ViewPort, Vector2 PosicaoWorld)
        {
            Camera l_Camera = ViewPort._Camera;
            return ViewPort._Viewport.Project(new Vector3(PosicaoWorld, 0f), l_Camera.ProjectionMatrix, l_Camera.ViewMatrix, Matrix.Identity);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Com o dispositivo criado, quem pinta o controle é o XNA.
            if (_Device == null || DesignMode)
                base.OnPaintBackground(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ContentManager != null)
                {
                    _ContentManager.Dispose();
                    _ContentManager = null;
                }
                if (_Device != null)
                {
                    _Device.Dispose();
                    _Device = null;
                }
                if (_Servicos != null)
                {
                    _Servicos.Dispose();
                    _Servicos = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Abstract base for an object that draws itself into an XNA control. By default it owns a viewport
 * covering the whole control, with its own camera, BasicEffect and vertex declaration, but it can
 * be switched to an external viewport supplied from outside. Render, Resetar and CameraMoved each
 * follow the same pattern: apply this object's viewport to the device, run a virtual hook that
 * subclasses override (Rendering, Resetando, CameraMoving), then hand the viewport back through
 * RetornarViewPort. SetControleGrafico must run before ResetDevice, AlterarViewPort or
 * CarregarHDSL, because those read _ControleGrafico. The nested s_Bordas builds solid-colour
 * strips for the four borders.
 */
using System;
using System.Windows.Forms;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CALTETEC.Controles.Grafico;
using static CALTETEC.Controles.Grafico.Camera;
using CALTETEC.Classes.Calculos;

namespace CALTETEC.Classes.Plotagem
{
    /// <summary>
    /// Classe base para uso da plotagem
    /// </summary>
    internal abstract class ClasseBase
    {
        /// <summary>
        /// Força a indicação de que a camera se moveu na próxima atualização
        /// </summary>
        public bool ForcarCameraMoved;

        /// <summary>
        /// Value type holding the thickness, visibility, colour, textures and screen rectangles of
        /// four border strips. Because it is a struct, calling GerarTexturas on a copy, such as one
        /// returned by a property, updates only that copy.
        /// </summary>
        internal struct s_Bordas
        {
            /// <summary>
            /// All four borders start visible and white. Textures stay null and rectangles stay
            /// empty until GerarTexturas runs.
            /// </summary>
            internal s_Bordas(int Superior, int Inferior, int Esquerda, int Direita)
            {
                _Superior = Superior;
                _Inferior = Inferior;
                _Esquerda = Esquerda;
                _Direita = Direita;
                _TSuperior = null;
                _TInferior = null;
                _TEsquerda = null;
                _TDireita = null;

                _PosicaoInferior = new Rectangle();
                _PosicaoDireita = new Rectangle();
                _PosicaoSuperior = new Rectangle();
                _PosicaoEsquerda = new Rectangle();

                _PlotarBordaSuperior = _PlotarBordaDireita = _PlotarBordaInferior = _PlotarBordaEsquerda = true;
                _Cor = Color.White;

            }
            /// <summary>
            /// Chains to the four-argument constructor, then replaces the default white with the
            /// given colour.
            /// </summary>
            internal s_Bordas(int Superior, int Inferior, int Esquerda, int Direita, Color Cor)
                : this(Superior, Inferior, Esquerda, Direita)
            {
                _Cor = Cor;
            }

            private int _Superior;
            private int _Inferior;
            private int _Esquerda;
            private int _Direita;

            private Rectangle _PosicaoInferior;
            private Rectangle _PosicaoDireita;
            private Rectangle _PosicaoSuperior;
            private Rectangle _PosicaoEsquerda;

            private Texture2D _TSuperior;
            private Texture2D _TInferior;
            private Texture2D _TEsquerda;
            private Texture2D _TDireita;

            private bool _PlotarBordaSuperior;
            private bool _PlotarBordaDireita;
            private bool _PlotarBordaInferior;
            private bool _PlotarBordaEsquerda;

            private Color _Cor;

            public Texture2D TexturaSuperior
            {
                get { return _TSuperior; }
            }

            public Texture2D TexturaInferior
            {
                get { return _TInferior; }
            }

            public Texture2D TexturaEsquerda
            {
                get { return _TEsquerda; }
            }

            public Texture2D TexturaDireita
            {
                get { return _TDireita; }
            }

            /// <summary>
            /// A hidden border reports zero thickness, so rectangles built from these properties
            /// collapse it. For example, _Superior 20 with PlotarBordaSuperior false gives 0.
            /// </summary>
            public int Superior
            {
                get { return _PlotarBordaSuperior ? _Superior : 0; }
            }

            public int Inferior
            {
                get { return _PlotarBordaInferior ? _Inferior : 0; }
            }

            public int Esquerda
            {
                get { return _PlotarBordaEsquerda ? _Esquerda : 0; }
            }

            public int Direita
            {
                get { return _PlotarBordaDireita ? _Direita : 0; }
            }

            public bool PlotarBordaEsquerda
            {
                get { return _PlotarBordaEsquerda; }
                set { _PlotarBordaEsquerda = value; }
            }

            public bool PlotarBordaSuperior
            {
                get { return _PlotarBordaSuperior;  }
                set { _PlotarBordaSuperior = value;  }
            }

            public bool PlotarBordaDireita
            {
                get { return _PlotarBordaDireita; }
                set { _PlotarBordaDireita = value; }
            }

            public bool PlotarBordaInferior
            {
                get { return _PlotarBordaInferior; }
                set { _PlotarBordaInferior = value; }
            }

            public Color Cor
            {
                get { return _Cor; }
                set { _Cor = value; }
            }

            /// <summary>
            /// Returns without changes if either argument is null. The old textures are disposed
            /// before new ones are made, so repeated calls on resize do not keep stale GPU
            /// textures. Textures are sized from the raw fields, while rectangles use the
            /// visibility-aware properties.
            /// </summary>
            internal void GerarTexturas(ctrlXNAControl Controle, ctrlXNAControl.Viewports ViewPort)
            {
                if (ViewPort == null || Controle == null)
                    return;

                if (_TSuperior != null)
                    _TSuperior.Dispose();
                if (_TInferior != null)
                    _TInferior.Dispose();
                if (_TEsquerda != null)
                    _TEsquerda.Dispose();
                if (_TDireita != null)
                    _TDireita.Dispose();

                // Each texture is a single colour, and SpriteBatch scales it to the destination
                // rectangle, so its pixel size does not affect the result. Non-positive sizes are
                // raised to 10 inside Retangulo.
                _TSuperior = Retangulo(Controle.Device, ViewPort._Viewport.Width, _Superior, _Cor);
                _TInferior = Retangulo(Controle.Device, ViewPort._Viewport.Width, _Inferior - 1, _Cor);
                _TEsquerda = Retangulo(Controle.Device, _Esquerda - 1, ViewPort._Viewport.Height, _Cor);
                _TDireita = Retangulo(Controle.Device, _Direita - 1, ViewPort._Viewport.Height, _Cor);

              
                // Example with viewport X=0, Y=0, W=800, H=600 and every border 20: the bottom
                // strip is (0,580,800,20), the right strip (781,0,20,600), the top strip
                // (0,0,800,20) and the left strip (0,20,20,560).
                _PosicaoInferior = new Rectangle(ViewPort._Viewport.X, ViewPort._Viewport.Height - Inferior + +ViewPort._Viewport.Y, ViewPort._Viewport.Width, Inferior);
                _PosicaoDireita = new Rectangle(ViewPort._Viewport.Width - Direita + 1 + ViewPort._Viewport.X, ViewPort._Viewport.Y, Direita, ViewPort._Viewport.Height);
                _PosicaoSuperior = new Rectangle(ViewPort._Viewport.X, ViewPort._Viewport.Y, ViewPort._Viewport.Width, Superior);
                // The left strip starts below the top strip and its height excludes both top and
                // bottom thickness, so it fits between them. With H=600 and borders of 20 its
                // height is 560.
                _PosicaoEsquerda = new Rectangle(ViewPort._Viewport.X, ViewPort._Viewport.Y + Superior, Esquerda, ViewPort._Viewport.Height - Superior - Inferior);
              
            }

            /// <summary>
            /// A width or height of zero or less becomes 10, so the texture constructor always gets
            /// positive sizes. For example, _Inferior 0 gives height -1 and then 10. A width*height
            /// array is filled with the colour and uploaded with SetData. The caller owns the
            /// texture and disposes it, as GerarTexturas does on its next call.
            /// </summary>
            internal static Texture2D Retangulo(GraphicsDevice graphicsDevice, int width, int height, Color Cor)
            {
                if (width <= 0)
                    width = 10;
                if (height <= 0)
                    height = 10;
                Texture2D blank = new Texture2D(graphicsDevice, width, height, 1, TextureUsage.None, SurfaceFormat.Color);
                Color[] data = new Color[width * height];
                for (int pixel = 0; pixel < data.Length; pixel++)
                {
                    data[pixel] = Cor;
                }
                blank.SetData(data);
                return blank;
            }

            /// <summary>
            /// Tinting with Color.White shows the texture colour unchanged. Hidden borders are
            /// skipped. The caller must wrap this in SpriteBatch Begin/End.
            /// </summary>
            internal void Render(SpriteBatch spriteBatch)
            {
                if (_PlotarBordaSuperior)
                    spriteBatch.Draw(_TSuperior, _PosicaoSuperior, Color.White);
                if (_PlotarBordaEsquerda)
                    spriteBatch.Draw(_TEsquerda, _PosicaoEsquerda, Color.White);
                if (_PlotarBordaInferior)
                    spriteBatch.Draw(_TInferior, _PosicaoInferior, Color.White);
                if (_PlotarBordaDireita)
                    spriteBatch.Draw(_TDireita, _PosicaoDireita, Color.White);
                  
            }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="ControleBase"></param>
        /// <param name="Principal"></param>
        protected ClasseBase(clTreeNode ControleBase, bool Principal)
        {
            _ControleBase = ControleBase;
           
            _EventosMouseVinculados = false;

           
            _Cursor = Cursors.Default;

           
            // The default viewport starts without an effect or vertex declaration. ResetDevice
            // creates them, and until then Render's guard skips drawing in default mode.
            _ViewPortPadrao = new ctrlXNAControl.Viewports();
            


                     
            _UsarHDSL = false;
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="ControleBase"></param>
        protected ClasseBase(clTreeNode ControleBase)
            : this(ControleBase, false)
        {
        }

        /// <summary>
        /// Leaves ControleBase null. Switching to an external viewport then needs a node, because
        /// the queueing in UsarViewPortExterno and ViewPortExterno reads
        /// ControleBase.FormularioExperimento.
        /// </summary>
        protected ClasseBase()
            : this(null, false)
        {
        }

        /// <summary>
        /// Controle XNA para plotar os gráficos
        /// </summary>
        protected ctrlXNAControl _ControleGrafico;
        /// <summary>
        /// Limites para a camera de cada classe
        /// </summary>
        protected s_LimitesCameras _LimiteCamera;
        /// <summary>
        /// Handle do controle
        /// </summary>
        protected IntPtr _HandleControleGrafico;
        /// <summary>
        /// O que está vinculado com este nó
        /// </summary>
        protected clTreeNode _ControleBase;
        /// <summary>
        /// Cores de fundo
        /// </summary>
        protected Color _CorFundo = Color.White;
        /// <summary>
        /// Indica se os eventos estão vinculados
        /// </summary>
        protected bool _EventosMouseVinculados;
        /// <summary>
        /// Gerencia os eventos do mouse
        /// </summary>
        protected clGerenciaEventos _GerenciaEventos;

        /// <summary>
        /// Cursor ativado neste controle
        /// </summary>
        protected Cursor _Cursor;
        /// <summary>
        /// ViewPort que este controle está usando
        /// </summary>
        private ctrlXNAControl.Viewports _ViewPortPadrao;
        /// <summary>
        /// Usa ViewPort externo
        /// </summary>
        protected bool _UsarViewPortExterno = false;
        /// <summary>
        /// Indica se o viewPort está sendo carregado
        /// </summary>
        private bool _Carregando = false;
        /// <summary>
        /// ViewPort que este controle está usando. Caso seja externo
        /// </summary>
        private ctrlXNAControl.Viewports _ViewPortExterno;
        /// <summary>
        /// Indica se está configurando os gráficos
        /// </summary>
        protected bool _Configurando = false;
      
        /// <summary>
        /// Flag para indicar que é pra usar o HDSH
        /// </summary>
        protected bool _UsarHDSL = false;
        /// <summary>
        /// Efeito de shader usado
        /// </summary>
        protected Effect _HDSL;
        /// <summary>
        /// Efeito Parameter 
        /// </summary>
        protected EffectParameter _ParamWorldMatrix;
        /// <summary>
        /// Filled together with _ParamWorldMatrix by CarregarHDSL, and used by Render only when
        /// _UsarHDSL is true.
        /// </summary>
        protected EffectParameter _ParamViewMatrix;
        protected EffectParameter _ParamProjectionMatrix;


        /// <summary>
        /// Public entry that runs the ViewportAlterado hook, so subclasses recompute sprite
        /// positions.
        /// </summary>
        public void AtualizarPosicaoSprites()
        {
            ViewportAlterado();
        }

        #region Eventos

        public event Formularios.Experimento.frmExperimento.UsoGeralHandler Scrolled;
        /// <summary>
        /// Any exception thrown by a subscriber is swallowed, so a scroll notification never breaks
        /// the caller.
        /// </summary>
        protected void InvokeScrolled()
        {
            try
            {
                if (Scrolled != null)
                    Scrolled();
            }
            catch { }

        }
        #endregion

        #region Métodos da XNA

        /// <summary>
        /// Responsável por plotar a Classe
        /// </summary>
        /// <param name="Device"></param>
        /// <param name="Nivel"></param>
        internal virtual void Render(GraphicsDevice Device, byte Nivel)
        {
            // The guard lets drawing go ahead in default mode only after ResetDevice has created
            // the effect, and in external mode only when an external viewport is set. In external
            // mode this method sets no viewport, effect or declaration, so Rendering relies on
            // state set by the viewport's owner. The catch-all keeps one failed frame from
            // propagating, but it can skip the End calls below.
            try
            {
                if ((_ViewPortPadrao != null && _ViewPortPadrao._EfeitosBasicos != null) || _UsarViewPortExterno && _ViewPortExterno != null)
                    if (_ControleGrafico != null)
                    {
                        if (!_UsarViewPortExterno)
                        {
                            // The default viewport is applied so drawing is clipped to this
                            // object's region.
                            _ControleGrafico.Device.Viewport = _ViewPortPadrao._Viewport;

                            if (!_UsarHDSL)
                            {
                                // World is identity, so vertices are in world coordinates, and the
                                // camera supplies View and Projection.
                                _ViewPortPadrao._EfeitosBasicos.World = Matrix.Identity;
                                _ViewPortPadrao._EfeitosBasicos.View = _ViewPortPadrao._Camera.ViewMatrix;
                                _ViewPortPadrao._EfeitosBasicos.Projection = _ViewPortPadrao._Camera.ProjectionMatrix;

                                // CommitChanges pushes the new matrices before Begin.
                                _ViewPortPadrao._EfeitosBasicos.CommitChanges();
                                // When Begin throws, the effect or pass is ended and begun again.
                                // This restarts an effect left open after an earlier exception
                                // skipped the End calls.
                                try { _ViewPortPadrao._EfeitosBasicos.Begin(); }
                                catch { _ViewPortPadrao._EfeitosBasicos.End(); _ViewPortPadrao._EfeitosBasicos.Begin(); }
                                try { _ViewPortPadrao._EfeitosBasicos.Techniques[0].Passes[0].Begin(); }
                                catch { _ViewPortPadrao._EfeitosBasicos.Techniques[0].Passes[0].End(); _ViewPortPadrao._EfeitosBasicos.Techniques[0].Passes[0].Begin(); }
                            }
                            else
                            {
                                // ViewPort resolves to _ViewPortPadrao here, since external mode
                                // is off. The shader parameters must already have been loaded by
                                // CarregarHDSL. No Begin is issued for the shader here, so
                                // Rendering has to begin and end it.
                                _ParamProjectionMatrix.SetValue(ViewPort._Camera.ProjectionMatrix);
                                _ParamViewMatrix.SetValue(ViewPort._Camera.ViewMatrix);
                                _ParamWorldMatrix.SetValue(Matrix.Identity);
                            }
                            // The declaration built in ResetDevice matches VertexPositionColor,
                            // which is what the BasicEffect path expects.
                            Device.VertexDeclaration = _ViewPortPadrao._basicEffectVertexDeclaration;
                        }
                            // The subclass hook runs in both default and external mode.
                            Rendering(Device, Nivel);
                        if (!_UsarViewPortExterno)
                        {
                            // Ends the pass and then the effect, the reverse of the Begin order
                            // above. This is only needed on the BasicEffect path.
                            if (!_UsarHDSL)
                            {
                                _ViewPortPadrao._EfeitosBasicos.Techniques[0].Passes[0].End();
                                _ViewPortPadrao._EfeitosBasicos.End();
                            }
                            _ControleGrafico.RetornarViewPort();
                        }
                    }
            }
            catch(Exception){}
        }
        protected virtual void Rendering(GraphicsDevice Device, byte Nivel)
        {

        }

        /// <summary>
        /// Responsável por plotar a Classe
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="Nivel"></param>
        internal virtual void Render(SpriteBatch spriteBatch, byte Nivel)
        { }
        /// <summary>
        /// Método de reset do device. Serve para criar novos ViewPorts e etc...
        /// </summary>
        internal virtual void ResetDevice()
        {
            // Disposes and recreates the effect and vertex declaration on the control's current
            // device, then rebuilds the viewport and camera. It needs _ControleGrafico set, which
            // SetControleGrafico ensures before calling it. Only the default viewport is touched.
            if (_ViewPortPadrao == null)
                return;

            if (_ViewPortPadrao._EfeitosBasicos != null)
            {
                _ViewPortPadrao._EfeitosBasicos.Dispose();
                _ViewPortPadrao._EfeitosBasicos = null;
            }
            if (_ViewPortPadrao._basicEffectVertexDeclaration != null)
            {
                _ViewPortPadrao._basicEffectVertexDeclaration.Dispose();
                _ViewPortPadrao._basicEffectVertexDeclaration = null;
            }
            _ViewPortPadrao._basicEffectVertexDeclaration = new VertexDeclaration(_ControleGrafico.Device, VertexPositionColor.VertexElements);
            // Vertex colours are enabled so VertexPositionColor colours show instead of a single
            // diffuse colour.
            _ViewPortPadrao._EfeitosBasicos = new BasicEffect(_ControleGrafico.Device, null);
            _ViewPortPadrao._EfeitosBasicos.VertexColorEnabled = true;
            AlterarViewPort();

        }

        /// <summary>
        /// Para o caso de redimensionar o controle
        /// </summary>
        internal virtual void Resize()
        {
            AlterarViewPort();
        }

        /// <summary>
        /// Recria o Viewport se necessário
        /// </summary>
        internal virtual void AlterarViewPort()
        {
            // The default viewport always covers the whole control from (0,0) with depth 0 to 1.
            // For example, a 640x480 control gives 0,0,640,480. The camera is then rebuilt so its
            // projection matches the new size.
            if (_ViewPortPadrao != null)
            {
                _ViewPortPadrao._Viewport.X = 0;
                _ViewPortPadrao._Viewport.Y = 0;

                _ViewPortPadrao._Viewport.Width = _ControleGrafico.Width;
                _ViewPortPadrao._Viewport.Height = _ControleGrafico.Height;
                _ViewPortPadrao._Viewport.MaxDepth = 1.0f;
                _ViewPortPadrao._Viewport.MinDepth = 0.0f;

                RecriarCamera();
            }
        }

        /// <summary>
        /// Recria a camera para que ela mantenha o proporcional com o ViewPort.
        /// </summary>
        protected virtual void RecriarCamera()
        {
            if (_ViewPortPadrao != null)
            {
                // The camera is linked back to its viewport first. The projection comes from width
                // and height, then the view matrix is built.
                _ViewPortPadrao._Camera._ViewPort = _ViewPortPadrao;
                _ViewPortPadrao._Camera.CreateProjectionMatrix(_ViewPortPadrao._Viewport.Width, _ViewPortPadrao._Viewport.Height);
                _ViewPortPadrao._Camera.CreateViewMatrix();
            }

        }

        /// <summary>
        /// Recarrega as cores dos objetos e texturas caso seja necessário
        /// </summary>
        internal void Resetar()
        {
            // Does nothing without a control. In external mode StartResetar and EndResetar skip
            // the viewport work and only Resetando runs.
            if (_ControleGrafico == null)
                return;
            StartResetar();
            Resetando();
            EndResetar();
        }
        private void StartResetar()
        {
            if (!_UsarViewPortExterno && _ViewPortPadrao != null)
                _ControleGrafico.Device.Viewport = _ViewPortPadrao._Viewport;
        }
        protected virtual void Resetando() { }
        private void EndResetar()
        {
            if (!_UsarViewPortExterno)
                _ControleGrafico.RetornarViewPort();
        }

        /// <summary>
        /// Returns true if the camera reported movement or ForcarCameraMoved was set. The flag is
        /// cleared on every call, so forcing lasts one update. For example, a still camera with the
        /// flag set returns true, then false on the next call.
        /// </summary>
        internal virtual bool AtualizarCamera()
        {
            bool Moveu = false;
            if (ViewPort != null)
                Moveu = ViewPort._Camera.Atualizar();
            Moveu |= ForcarCameraMoved;
            ForcarCameraMoved = false;
            return Moveu;
        }

     
        /// <summary>
        /// Unlike Resetar, this applies whichever viewport the ViewPort property returns, including
        /// an external one, and EndCameraMove always returns the viewport.
        /// </summary>
        internal void CameraMoved()
        {
            if (_ControleGrafico == null)
                return;

            StartCameraMove();
            CameraMoving();
            EndCameraMove();
        }
        protected virtual void CameraMoving()
        {

        }
        private void StartCameraMove()
        {
            if (ViewPort != null)
                _ControleGrafico.Device.Viewport = ViewPort._Viewport;
        }

        private void EndCameraMove()
        {
            _ControleGrafico.RetornarViewPort();
        }
        #endregion

        /// <summary>
        /// Vincula o controle
        /// </summary>
        /// <param name="Controle"></param>
        internal virtual void SetControleGrafico(ctrlXNAControl Controle)
        {
            // The field is assigned before the null check, so passing null detaches the control.
            // The handle is cached, and ResetDevice builds the GPU resources for the new device.
            _ControleGrafico = Controle;
            if (_ControleGrafico == null)
                return;
            _HandleControleGrafico = Controle.Handle;
            ResetDevice();
        }

        #region Propriedades
        /// <summary>
        /// Retira o controle XNA
        /// </summary>
       
            public ctrlXNAControl ControleGrafico
            {
                // Assigning through this property does not call ResetDevice, unlike
                // SetControleGrafico.
                get { return _ControleGrafico; }
                set { _ControleGrafico = value; }
            }
        /// <summary>
        /// Limite para a camera
        /// </summary>
        public virtual s_LimitesCameras LimiteCamera
        {
            get { return _LimiteCamera; }
            set { _LimiteCamera = value; }
        }
        /// <summary>
        /// Retira o o nó de controle
        /// </summary>
        /// <returns></returns>
        public clTreeNode ControleBase
        {
            get { return _ControleBase; }
        }
        /// <summary>
        /// Indica se está escutando os eventos do mouse
        /// </summary>
        /// <returns></returns>
        public bool EventosVinculados
        {
            get { return _EventosMouseVinculados; }
        }
        /// <summary>
        /// Retina a classe gerenciadora de eventos
        /// </summary>
        /// <returns></returns>
        public clGerenciaEventos GerenciadorEventos
        {
            get { return _GerenciaEventos; }
        }

        /// <summary>
        /// Retira o cursor atual
        /// </summary>
        /// <returns></returns>
        public Cursor Cursor
        {
            get { return _Cursor; }
        }
        /// <summary>
        /// Propriedades de Viewport
        /// </summary>
        public ctrlXNAControl.Viewports ViewPort
        {
            // The getter picks the external viewport only in external mode. The setter always
            // replaces the default viewport, whatever the mode, then notifies subclasses.
            get { return _UsarViewPortExterno ? _ViewPortExterno : _ViewPortPadrao; }
            set
            {
                _ViewPortPadrao = value;
                ViewportAlterado();
            }
        }

       
        /// <summary>
        /// Usar Viewport externo ?
        /// </summary>
        public virtual bool UsarViewPortExterno
        {
            get { return _UsarViewPortExterno; }
            set
            {
                // Acts only on a real change. When external mode is turned on with an external
                // viewport already set and not Carregando, this object is queued for reset on the
                // experiment form. The hook runs on every change.
                if (_UsarViewPortExterno != value)
                {
                    _UsarViewPortExterno = value;
                    if (value && _ViewPortExterno != null && !Carregando)
                    {
                        ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new Formularios.Experimento.frmExperimento.clResetar(this));
                    }
                    ViewportAlterado();
                }

            }
        }

        /// <summary>
        /// Indica se o ViewPort está sendo carregado
        /// </summary>
        public virtual bool Carregando
        {
            get { return _Carregando; }
            set { _Carregando = value; }

        }
        /// <summary>
        /// ViewPort externo
        /// </summary>
        public ctrlXNAControl.Viewports ViewPortExterno
        {
            get { return _ViewPortExterno; }
            set
            {
                // Always stores the value and notifies subclasses. A reset is queued only in
                // external mode and outside Carregando, so assignments made while loading do not
                // queue resets.
                _ViewPortExterno = value;
                if (_UsarViewPortExterno && !Carregando)
                {
                    ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new Formularios.Experimento.frmExperimento.clResetar(this));
                }
                ViewportAlterado();
            }

        }
        /// <summary>
        /// Indica se está configurando o objeto
        /// </summary>
        public virtual bool Configurando
        {
            get { return _Configurando; }
            set { _Configurando = value; }
        }
        /// <summary>
        /// Cor de fundo daquele controle
        /// </summary>
        public virtual Color CorFundo
        {
            get { return _CorFundo; }
        }
        #endregion

        #region Eventos Mouse
        /// <summary>
        /// Responsável por adicionar os eventos do Mouse
        /// </summary>
        internal virtual void VincularEventosMouse()
        {
            // The base only records the state; subclasses register their handlers with
            // _GerenciaEventos.
            _EventosMouseVinculados = true;
        }

        /// <summary>
        /// Responsável por remover os eventos do mouse a partir do controle XNA já carregado
        /// </summary>
        internal virtual void DesvincularEventosMouse()
        {
            // Removes this object from all five mouse event lists. The flag is cleared even when
            // there is no manager.
            if (_GerenciaEventos != null)
            {
                _GerenciaEventos.RemoverMouseDown(this);
                _GerenciaEventos.RemoverMouseUP(this);
                _GerenciaEventos.RemoverMouseMove(this);
                _GerenciaEventos.RemoverMouseShaked(this);
                _GerenciaEventos.RemoverMouseWheel(this);
            }
            _EventosMouseVinculados = false;
        }
        #endregion
        #region Métodos de mudança de parâmetros
        /// <summary>
        /// Método de chamada para indicar que o viewPort foi alterado
        /// </summary>
        protected virtual void ViewportAlterado()
        { }
        /// <summary>
        /// Loads the effect through the control's content manager, so the control must be set. It
        /// caches the World, View and Projection parameters by name, and it must run before Render
        /// when _UsarHDSL is true.
        /// </summary>
        protected void CarregarHDSL(string Caminho)
        {
            _HDSL = _ControleGrafico._ContentManager.Load<Effect>(Caminho);
            _ParamWorldMatrix = _HDSL.Parameters["World"];
            _ParamViewMatrix = _HDSL.Parameters["View"];
            _ParamProjectionMatrix = _HDSL.Parameters["Projection"];
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Método de remoção do controle
        /// </summary>
        internal virtual void Dispose()
        {
            // Mouse events are unhooked first, while _GerenciaEventos is still set; nulling the
            // manager first would skip the removal. The default viewport is disposed, while the
            // external one is only dropped.
            DesvincularEventosMouse();
            _ControleBase = null;
            _ControleGrafico = null;
            _GerenciaEventos = null;

            _UsarViewPortExterno = false;
       
            if (_ViewPortPadrao != null)
            {
                _ViewPortPadrao.Dispose();
                _ViewPortPadrao = null;
            }

            _ViewPortExterno = null;
            if (_HDSL != null)
                _HDSL = null;
            _ParamWorldMatrix = null;
            _ParamViewMatrix = null;
            _ParamProjectionMatrix = null;
            Scrolled = null;
        }
        #endregion


      

   
        /// <summary>
        /// Covnfigura o Gerenciador de Eventos do controle XNA
        /// </summary>
        /// <param name="GerenciaEventos"></param>
        public virtual void SetGerenciaEventos(clGerenciaEventos GerenciaEventos)
        {
            // Only stores the manager. DesvincularEventosMouse uses it later to remove this
            // object's handlers.
            _GerenciaEventos = GerenciaEventos;
        }


        /// <summary>
        /// Copies the external camera's X and Y into the default camera. It is skipped when either
        /// viewport or camera is missing.
        /// </summary>
        protected void CopyCameraPositionViewPortExtToViewPortInt()
        {

            if (_ViewPortExterno != null && _ViewPortPadrao != null && _ViewPortPadrao._Camera != null && _ViewPortExterno._Camera != null)
            {
                _ViewPortPadrao._Camera.PosicionarCamera(_ViewPortExterno._Camera.Position.X, _ViewPortExterno._Camera.Position.Y);
            }
        }
    }
}

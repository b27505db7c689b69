/*
 * Draws a derivative node's view with two pltSinal traces, a reference taken from the source
 * signal and the computed result, both bound to this object's ViewPort. While Configurando is true
 * the reference is drawn as well, and the computed trace turns red. Otherwise only the computed
 * trace is drawn, and only when the owning node's status is OK. SetReferencia points the reference
 * trace at the source's memory segment and grid scales. Calcular then hands the reference and the
 * computed trace to clDerivada, queues a reset and asks the form to show the results. The mouse
 * handlers are registered, but each one returns false.
 */
using CALTETEC.Classes.Plotagem;
using CALTETEC.Constantes;
using CALTETEC.Controles.Grafico;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using Microsoft.Xna.Framework.Graphics;
using System.Drawing;
using System.Windows.Forms;

namespace CALTETEC.Classes.Calculos.Basicos.Area
{
    class pltArea : ClasseBase, IEventosMouse
    {
        /// <summary>
        /// Both trace fields are public. clArea reads _pltCalculado directly when it serves its
        /// computed trace as a signal.
        /// </summary>
        public CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal _pltReferencia;
        public CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal _pltCalculado;

        public delegate void GeralHanlder();
        public delegate void MediaTotalHandler(double MediaTotal);
        public event MediaTotalHandler MediaTotal;

        // Area, Derivada, integral
        private clArea.e_TipoArea _TipoArea;

        /// <summary>
        /// Exceptions thrown by MediaTotal handlers are caught and dropped, so they never reach the
        /// caller.
        /// </summary>
        private void InvokeMediaTotal(double Valor)
        {
            try
            {
                if (MediaTotal != null) { MediaTotal(Valor); }
            }
            catch
            {
            }
        }
        /// <summary>
        /// ViewPortExterno makes both traces draw through this plot's ViewPort, so one camera pans
        /// and zooms the reference and the result together.
        /// </summary>
        public pltArea(clTreeNode ControleBase):
            base(ControleBase, true)
        {
            _pltCalculado = new Experimento.pltSinal(ControleBase);
            _pltCalculado.PlotagemExperimento.CorTracado = Microsoft.Xna.Framework.Graphics.Color.Black;
            _pltCalculado.ViewPortExterno = ViewPort;
            _pltCalculado.UsarViewPortExterno = true;

            _pltReferencia = new Experimento.pltSinal(ControleBase);
            _pltReferencia.PlotagemExperimento.CorTracado = Microsoft.Xna.Framework.Graphics.Color.Black;
            _pltReferencia.ViewPortExterno = ViewPort;
            _pltReferencia.UsarViewPortExterno = true;
        }

        public IPlotagemExperimento Referencia
        {
            get { return _pltReferencia; }
        }

        /// <summary>
        /// Entering configuration turns the computed trace red, limits its camera updates to the
        /// segment and hides sprites. Leaving configuration turns it black, shows the sprites and
        /// repositions them.
        /// </summary>
        public override bool Configurando
        {
            get
            {
                return _Configurando;
            }
            set
            {
                _Configurando = value;

                if (value)
                {
                    _pltCalculado.PlotagemExperimento.CorTracado = Microsoft.Xna.Framework.Graphics.Color.Red;
                    _pltCalculado.CameraMovedApenasTrecho = true;
                    _pltCalculado.PlotarSprites = false;
                }
                else
                {
                    _pltCalculado.PlotagemExperimento.CorTracado = Microsoft.Xna.Framework.Graphics.Color.Black;
                    _pltCalculado.CameraMovedApenasTrecho = false;
                    _pltCalculado.PlotarSprites = true;
                    _pltCalculado.AtualizarPosicaoSprites();
                }
            }
        }

        internal override void AlterarViewPort()
        {
            
        }

        /// <summary>
        /// The reference is drawn only while configuring, and only after SetReferencia has given it
        /// a TrechoMemoria. The computed trace is drawn during configuration whatever the status,
        /// and otherwise only when the node status is OK.
        /// </summary>
        protected override void Rendering(GraphicsDevice Device, byte Nivel)
        {
            if (_Configurando)
            {
                if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null)
                {
                    _pltReferencia.Render(Device, Nivel);
                }
            }

            if (_pltCalculado != null)
            {
                if (_Configurando || _ControleBase.Estatus == Constantes.Enumeracoes.e_EstatusCalculo.OK)
                {
                    _pltCalculado.Render(Device, Nivel);
                }
            }
        }

        /// <summary>
        /// Unlike Rendering, this pass draws either the reference's layer or the computed trace,
        /// never both.
        /// </summary>
        internal override void Render(SpriteBatch spriteBatch, byte Nivel)
        {
            if (_Configurando)
            {
                if (_pltReferencia != null && _pltReferencia.PlotagemExperimento != null)
                {
                    _pltReferencia.PlotagemExperimento.Render(spriteBatch, Nivel);
                }
            }
            else
            {
                if (_pltCalculado != null)
                {
                    _pltCalculado.Render(spriteBatch, Nivel);
                }
            }
        }

        protected override void CameraMoving()
        {
            if (_Configurando)
            {
                if (_pltReferencia != null) { _pltReferencia.PlotagemExperimento.CameraMoved(); }
            }

            if (_pltCalculado != null)
            {
                _pltCalculado.CameraMoved();
            }
        }

        /// <summary>
        /// While configuring, the computed trace takes the reference's time and value divisions
        /// before both are reset, so the two share a scale.
        /// </summary>
        protected override void Resetando()
        {
            if (_pltCalculado != null && _pltCalculado.PlotagemExperimento != null)
            {
                if (_pltReferencia != null && _pltReferencia.PlotagemExperimento != null && _Configurando)
                {
                    _pltCalculado.Grades.TempoDivisao = _pltReferencia.PlotagemExperimento.Grades.TempoDivisao;
                    _pltCalculado.Grades.ValorDivisao = _pltReferencia.PlotagemExperimento.Grades.ValorDivisao;
                    _pltReferencia.PlotagemExperimento.Resetar();
                }

                _pltCalculado.Resetar();
                CameraMoved();
            }
            if (_Configurando && _pltReferencia != null)
            {
                _pltReferencia.PlotagemExperimento.Resetar();
            }
        }

        /// <summary>
        /// This queues the owning node, cast to ICalculo, on the experiment form's calculation
        /// list.
        /// </summary>
        public void IniciarCalculo()
        {
            if (_ControleBase != null)
            {
                _ControleBase.FormularioExperimento.AdicionarCalcular(_ControleBase as CALTETEC.Interfaces.ICalculo);
            }
        }

        public void IniciarCalculo(clArea.e_TipoArea TipoArea)
        {
            _TipoArea = TipoArea;
            IniciarCalculo();
        }

        /// <summary>
        /// A null reference turns plotting off on the node. Otherwise the reference takes the
        /// source's memory segment and file channel. A node that is already configured keeps the
        /// computed trace's grid divisions. An unconfigured node instead copies the source's camera
        /// position and divisions. The segment bounds are copied and the reference is reset only
        /// while configuring.
        /// </summary>
        public void SetReferencia(CALTETEC.Interfaces.IPlotagemExperimento Referencia)
        {
            if (Referencia == null)
            {
                _ControleBase.Plotar = false;
            }
            else
            {
                _ControleBase.Plotar = true;
                _pltReferencia.TrechoMemoria = Referencia.PlotagemExperimento.TrechoMemoria;
                _pltReferencia.CanalArquivo = Referencia.PlotagemExperimento.CanalArquivo;

                if (_Configurando || Carregando)
                {
                    if (_ControleBase.Configurado)
                    {
                        _pltReferencia.Grades.TempoDivisao = _pltCalculado.PlotagemExperimento.Grades.TempoDivisao;
                        _pltReferencia.Grades.ValorDivisao = _pltCalculado.PlotagemExperimento.Grades.ValorDivisao;
                    }
                    else
                    {
                        ViewPort._Camera.PosicionarCamera(Referencia.PlotagemExperimento.ViewPort._Camera.Position.X, Referencia.PlotagemExperimento.ViewPort._Camera.Position.Y);
                        _pltReferencia.Grades.TempoDivisao = Referencia.PlotagemExperimento.Grades.TempoDivisao;
                        _pltReferencia.Grades.ValorDivisao = Referencia.PlotagemExperimento.Grades.ValorDivisao;
                    }

                    if (_Configurando)
                    {
                        _pltReferencia.Resetar();

                        _pltReferencia.TrechoInicial = Referencia.PlotagemExperimento.TrechoInicial;
                        _pltReferencia.TrechoFinal = Referencia.PlotagemExperimento.TrechoFinal;
                    }
                }

                ForcarCameraMoved = true;
            }
        }

        /// <summary>
        /// Both traces are attached to the same graphics control before the base class is attached.
        /// </summary>
        internal override void SetControleGrafico(ctrlXNAControl Controle)
        {
            _pltCalculado.SetControleGrafico(Controle);
            _pltReferencia.SetControleGrafico(Controle);

            base.SetControleGrafico(Controle);
        }

        /// <summary>
        /// The reference's device is reset only while configuring, which matches when it is drawn.
        /// </summary>
        internal override void ResetDevice()
        {
            if (_Configurando)
            {
                if (_pltReferencia != null && _pltReferencia.PlotagemExperimento != null)
                {
                    _pltReferencia.PlotagemExperimento.ResetDevice();
                }
            }

            if (_pltCalculado != null)
            {
                _pltCalculado.ResetDevice();
            }

            base.ResetDevice();
        }

        /// <summary>
        /// The base resize runs first, then the traces are resized, with the reference included
        /// only while configuring.
        /// </summary>
        internal override void Resize()
        {
            base.Resize();
            
            if (_Configurando)
            {
                if (_pltReferencia != null && _pltReferencia.PlotagemExperimento != null)
                {
                    _pltReferencia.PlotagemExperimento.Resize();
                }
            }

            if (_pltCalculado != null)
            {
                _pltCalculado.Resize();
            }
        }

        private void LimparValores()
        {
        }

        /// <summary>
        /// _TipoArea holds the enum default, Area, until IniciarCalculo(TipoArea) assigns it, and
        /// only Derivada constructs a clDerivada. The derivative object is not kept; its
        /// constructor receives the reference's experiment plot and the computed trace. A reset is
        /// queued and the results are shown in every case.
        /// </summary>
        public void Calcular()
        {
            LimparValores();

            switch (_TipoArea)
            {
                case clArea.e_TipoArea.Derivada:
                    new Classes.Calculos.CalculosInternos.clDerivada(_pltReferencia.PlotagemExperimento, _pltCalculado);
                    break;
            }

            ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
            _ControleBase.FormularioExperimento.MostrarResultadoCalculos(_ControleBase.Text);
        }

        /// <summary>
        /// ViewPort is cleared before the base Dispose, and the reference trace is dropped after
        /// it.
        /// </summary>
        internal override void Dispose()
        {
            ViewPort = null;

            base.Dispose();

            _pltReferencia = null;

            LimparValores();
        }

        /// <summary>
        /// All five mouse kinds are registered, and the base binding runs, only when an event
        /// manager exists.
        /// </summary>
        internal override void VincularEventosMouse()
        {
            if (_GerenciaEventos != null)
            {
                _GerenciaEventos.AdicionarMouseDown(this);
                _GerenciaEventos.AdicionarMouseUP(this);
                _GerenciaEventos.AdicionarMouseMove(this);
                _GerenciaEventos.AdicionarMouseShaked(this);
                _GerenciaEventos.AdicionarMouseWheel(this);

                base.VincularEventosMouse();
            }
        }

        /// <summary>
        /// Each handler returns false without acting on the event.
        /// </summary>
        public bool MouseDown(object sender, MouseEventArgs e)
        {
            return false;
        }

        public bool MouseUp(object sender, MouseEventArgs e)
        {
            return false;
        }

        public bool MouseMove(object sender, MouseEventArgs e)
        {
            return false;
        }

        public bool MouseShaked(object sender)
        {
            return false;
        }

        public bool MouseWheel(object sender, MouseEventArgs e)
        {
            return false;
        }


    }
}

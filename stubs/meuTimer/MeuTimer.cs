// Stand-in for the outside meuTimer component: a System.Windows.Forms.Timer wrapper that ticks on the UI thread.
using System;
using System.ComponentModel;

namespace meuTimer
{
    /// <summary>
    /// Temporizador que dispara Ticked na thread da interface a cada Interval milissegundos,
    /// entre Iniciar e Parar.
    /// </summary>
    public class MeuTimer : Component
    {
        public delegate void TickHandler(object sender, EventoTicked e);

        /// <summary>
        /// Argumentos do Ticked.
        /// </summary>
        public class EventoTicked : EventArgs
        {
        }

        public event TickHandler Ticked;

        private System.Windows.Forms.Timer _Timer;

        public MeuTimer()
        {
            _Timer = new System.Windows.Forms.Timer();
            _Timer.Interval = 100;
            _Timer.Tick += new EventHandler(Timer_Tick);
        }

        public MeuTimer(IContainer container)
            : this()
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>
        /// Intervalo entre os ticks, em milissegundos (maior que zero).
        /// </summary>
        [DefaultValue(100)]
        public int Interval
        {
            get { return _Timer.Interval; }
            set { _Timer.Interval = value; }
        }

        [DefaultValue(false)]
        public bool ContarTempo { get; set; }

        public void Iniciar()
        {
            _Timer.Start();
        }

        public void Parar()
        {
            _Timer.Stop();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            TickHandler Manipulador = Ticked;
            if (Manipulador != null)
                Manipulador(this, new EventoTicked());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Timer.Stop();
                _Timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

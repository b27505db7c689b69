/*
 * Time entry control pairing a numeric box with a unit list and exposing the time in milliseconds.
 * The box shows the value in the chosen unit; _Valor mirrors it and _IndexUnidade records its
 * unit. FormatarValor converts milliseconds into the selected unit and CalcularMilisegundos
 * converts back. Two flags mute the control's own handlers during programmatic changes, so
 * ValueChanged fires only for edits typed in the box.
 */
using System;
using System.Windows.Forms;

using CALTETEC.Constantes.Idiomas;

using CALTETEC.Constantes;

namespace CALTETEC.Controles
{
    partial class ctrlTempo: UserControl
    {
        private ValueChangedHandler _ValueChanged;
        
        /// <summary>
        /// Valor carries the time in milliseconds, not the displayed value.
        /// </summary>
        internal class EventoValueChanged: EventArgs
        {
            private float _Valor;
            
            public EventoValueChanged(float Valor)
            {
                this._Valor = Valor;
            }
            
            public float Valor
            {
                get
                {
                    return _Valor;
                }
            }
        }
        
        public delegate void ValueChangedHandler(object sender, EventoValueChanged e);
        
        public event ValueChangedHandler ValueChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _ValueChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _ValueChanged -= value;
            }
        }
        
        /// <summary>
        /// Converts _Valor from the current unit to milliseconds before raising; exceptions thrown
        /// by handlers are caught and discarded.
        /// </summary>
        private void InvokeValueChanged()
        {
            try
            {
                if (_ValueChanged != null)
                {
                    _ValueChanged(this, new EventoValueChanged(CalcularMilisegundos(_Valor, _IndexUnidade)));
                }
            }
            catch
            {
            }
        }
        
        public ctrlTempo()
        {
            InitializeComponent();

            CarregarUnidades();
            nudValor.Maximum = decimal.MaxValue;
        }

        private bool _CarregandoUnidades = false;
        private bool _SetandoValor = false;
        /// <summary>
        /// Unit of _Valor; during a unit change it still holds the old index until the value has
        /// been converted.
        /// </summary>
        private int _IndexUnidade = 0;
        private float _Valor;

        /// <summary>
        /// In milliseconds both ways. Example: with minutes selected, setting 90000 shows 1.5 and
        /// reading returns 90000. Setting does not raise ValueChanged.
        /// </summary>
        public float Tempo
        {
            get
            {
                return CalcularMilisegundos((float)nudValor.Value, _IndexUnidade);
            }
            set
            {
                _SetandoValor = true;
                this._Valor = FormatarValor(value);
                nudValor.Value = (decimal)this._Valor;
                _SetandoValor = false;
            }
        }

        /// <summary>
        /// Item order is the index scheme of the conversions: 0 hours, 1 minutes, 2 seconds, 3
        /// milliseconds, which is selected by default. The flag stops the selection handler from
        /// running meanwhile.
        /// </summary>
        private void CarregarUnidades()
        {
            _CarregandoUnidades = true;
            
            cUnidade.Items.Add(Idiomas.RetornaMensagem("hora"    , typeof(Unidades)));
            cUnidade.Items.Add(Idiomas.RetornaMensagem("minuto"  , typeof(Unidades)));
            cUnidade.Items.Add(Idiomas.RetornaMensagem("segundo" , typeof(Unidades)));
            cUnidade.Items.Add(Idiomas.RetornaMensagem("ms"      , typeof(Unidades)));

            cUnidade.SelectedIndex = cUnidade.Items.Count - 1;
            this._IndexUnidade = cUnidade.SelectedIndex;

            _CarregandoUnidades = false;
        }

        private void cUnidade_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_CarregandoUnidades)
                return;

            _SetandoValor = true;
            // Converts with the old unit first, then FormatarValor applies the new selection: 1.5
            // minutes becomes 90000 ms, then 90 when seconds is chosen.
            _Valor = FormatarValor(CalcularMilisegundos(_Valor, _IndexUnidade));

            _IndexUnidade = cUnidade.SelectedIndex;
            nudValor.Value = (decimal)_Valor;

            _SetandoValor = false;
        }

        /// <summary>
        /// Also sets the box to 3 decimals for hours, minutes or seconds and to 0 for milliseconds
        /// or no selection.
        /// </summary>
        private float FormatarValor(float Tempo)
        {
            float TempoSec, TempoMin;
            float TempoHora = (Tempo / 3600000.0F);

            TempoMin = (Tempo / 60000.0F);
            TempoSec = (Tempo / 1000.0F);

            nudValor.DecimalPlaces = 3;
            switch (cUnidade.SelectedIndex)
            {
                case 0: return (TempoHora);
                case 1: return (TempoMin);
                case 2: return (TempoSec);
            }

            nudValor.DecimalPlaces = 0;
            return (Tempo);
        }
        
        /// <summary>
        /// Any index other than 0 to 2 returns the input unchanged.
        /// </summary>
        private float CalcularMilisegundos(float Tempo, int IndexUnidade)
        {
            switch (IndexUnidade)
            {
                case 0: return (Tempo * 3600000.0F);
                case 1: return (Tempo * 60000.0F);
                case 2: return (Tempo * 1000.0F);
            }

            return (Tempo);
        }

        private void nudValor_ValueChanged(object sender, EventArgs e)
        {
            if (_SetandoValor)
                return;

            this._Valor = (float)nudValor.Value;

            InvokeValueChanged();
        }
    }
}

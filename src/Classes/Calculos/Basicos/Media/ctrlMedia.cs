/*
 * Provides the settings panel for an average calculation over a reference signal. The user picks a
 * signal and one of its channels, then one of three side menus: Total; Segmented, by time, point
 * count or stretch; or Advanced, with an interval and a subinterval. Each change sets _TipoMedia
 * and calls Calcular, which passes the mode and up to two numbers to the pltMedia object of the
 * analysis item. The total average comes back through the plot's MediaTotal event into a read-only
 * box. While _Configurando is true, most handlers skip recalculation, so settings can be restored
 * without a run per change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Constantes;
using CALTETEC.Formularios;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Controles.MenuLateral;
using CALTETEC.Classes.Calculos.Basicos.Selecao;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes;
using CALTETEC.Controles;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Interfaces;

namespace CALTETEC.Classes.Calculos.Basicos.Media
{
    internal class ctrlMedia:ctrlBase
    {
        private System.ComponentModel.IContainer components = null;
        private ctrlMenuLateral mTotal;
        private ctrlMenuLateral mSegmentado;
        private ComboBox cReferencia;
        private Label label7;
        private ctrlMenuLateral mAvancado;
        private Label label1;
        private TextBox tMediaTotal;
        private ComboBox cSeguimentadoMetodos;
        private Label label3;
        private Label label4;
        private ComboBox cCanal;
        private Label label5;
        private ctrlTempo ctrlTempoSegmento;
        private ctrlTempo ctrlSubIntervaloAvancado;
        private ctrlTempo ctrlIntervaloAvancado;
        private Label label6;

        private Type[] _Tipos = { typeof(clExperimento), typeof(clSelecao) };
        /// <summary>
        /// Starts as Total, matching the menu checked in the constructor.
        /// </summary>
        private clMedia.e_TiposMedia _TipoMedia = clMedia.e_TiposMedia.Total;
        private pltMedia _Plotagem;
        /// <summary>
        /// While non-null, this control is subscribed to the signal's GraficoChanged event. The
        /// subscription is dropped when the reference changes and in Dispose.
        /// </summary>
        private ISinal _Referencia;
        /// <summary>
        /// Created in code rather than in InitializeComponent. It sits over ctrlTempoSegmento and
        /// takes its place when the segmented method is a point count.
        /// </summary>
        private NumericUpDown _NumericValor;
        /// <summary>
        /// When true, handlers and Calcular(false) return without recalculating, so values can be
        /// set programmatically.
        /// </summary>
        private bool _Configurando;

        protected override void Dispose(bool disposing)
        {
            // Detaching from the reference signal keeps it from calling back into a disposed
            // control.
            if (disposing && _Referencia != null)
            {
                _Referencia.GraficoChanged -= _Referencia_GraficoChanged;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mTotal = new ctrlMenuLateral();
            this.tMediaTotal = new TextBox();
            this.label1 = new Label();
            this.mSegmentado = new ctrlMenuLateral();
            this.label6 = new Label();
            this.ctrlTempoSegmento = new ctrlTempo();
            this.cSeguimentadoMetodos = new ComboBox();
            this.label7 = new Label();
            this.cReferencia = new ComboBox();
            this.mAvancado = new ctrlMenuLateral();
            this.ctrlSubIntervaloAvancado = new ctrlTempo();
            this.ctrlIntervaloAvancado = new ctrlTempo();
            this.label4 = new Label();
            this.label3 = new Label();
            this.cCanal = new ComboBox();
            this.label5 = new Label();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.mTotal.Painel.SuspendLayout();
            this.mTotal.SuspendLayout();
            this.mSegmentado.Painel.SuspendLayout();
            this.mSegmentado.SuspendLayout();
            this.mAvancado.Painel.SuspendLayout();
            this.mAvancado.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.mAvancado);
            this.panel2.Controls.Add(this.mSegmentado);
            this.panel2.Controls.Add(this.mTotal);
            this.panel2.Controls.SetChildIndex(this.mGeral, 0);
            this.panel2.Controls.SetChildIndex(this.mTotal, 0);
            this.panel2.Controls.SetChildIndex(this.mSegmentado, 0);
            this.panel2.Controls.SetChildIndex(this.mAvancado, 0);
            // 
            // mGeral
            // 
            this.mGeral.MaiorLargura = 91;
            this.mGeral.Painel.AutoScroll = false;
            this.mGeral.Painel.Controls.Add(this.cCanal);
            this.mGeral.Painel.Controls.Add(this.label5);
            this.mGeral.Painel.Controls.Add(this.cReferencia);
            this.mGeral.Painel.Controls.Add(this.label7);
            this.mGeral.Painel.Size = new System.Drawing.Size(202, 91);
            this.mGeral.Size = new System.Drawing.Size(202, 121);
            // 
            // mTotal
            // 
            this.mTotal.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mTotal.BackColor2 = System.Drawing.Color.White;
            this.mTotal.Checked = false;
            this.mTotal.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mTotal.CorBordaMouseCima = System.Drawing.Color.FromArgb(128, 128, 255);
            this.mTotal.CorDragOver = System.Drawing.Color.Khaki;
            this.mTotal.CorDragOver2 = System.Drawing.Color.White;
            this.mTotal.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mTotal.CorMouseCima2 = System.Drawing.Color.White;
            this.mTotal.Dock = DockStyle.Top;
            this.mTotal.Expandido = false;
            this.mTotal.Location = new System.Drawing.Point(0, 121);
            this.mTotal.MaiorLargura = 36;
            this.mTotal.MenorLargura = 27;
            this.mTotal.MostrarCheckBox = true;
            this.mTotal.MostrarSinal = true;
            this.mTotal.Name = "mTotal";
            this.mTotal.Painel.BorderStyle = BorderStyle.FixedSingle;
            this.mTotal.Painel.Controls.Add(this.tMediaTotal);
            this.mTotal.Painel.Controls.Add(this.label1);
            this.mTotal.Painel.Location = new System.Drawing.Point(0, 30);
            this.mTotal.Painel.Name = "panel1";
            this.mTotal.Painel.Size = new System.Drawing.Size(202, 36);
            this.mTotal.Painel.TabIndex = 0;
            this.mTotal.Painel.Visible = false;
            this.mTotal.SelecaoSimples = true;
            this.mTotal.Size = new System.Drawing.Size(202, 27);
            this.mTotal.TabIndex = 2;
            this.mTotal.Text = "Total";
            this.mTotal.TextAlign = HorizontalAlignment.Left;
            this.mTotal.CheckChanged += new ctrlMenuLateral.CheckChangedHandler(this.mTotal_CheckChanged);
            // 
            // tMediaTotal
            // 
            this.tMediaTotal.Location = new System.Drawing.Point(46, 6);
            this.tMediaTotal.Name = "tMediaTotal";
            this.tMediaTotal.ReadOnly = true;
            this.tMediaTotal.Size = new System.Drawing.Size(100, 20);
            this.tMediaTotal.TabIndex = 1;
            this.tMediaTotal.TextAlign = HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(2, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Média:";
            // 
            // mSegmentado
            // 
            this.mSegmentado.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mSegmentado.BackColor2 = System.Drawing.Color.White;
            this.mSegmentado.Checked = false;
            this.mSegmentado.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mSegmentado.CorBordaMouseCima = System.Drawing.Color.FromArgb(128, 128, 255);
            this.mSegmentado.CorDragOver = System.Drawing.Color.Khaki;
            this.mSegmentado.CorDragOver2 = System.Drawing.Color.White;
            this.mSegmentado.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mSegmentado.CorMouseCima2 = System.Drawing.Color.White;
            this.mSegmentado.Dock = DockStyle.Top;
            this.mSegmentado.Expandido = true;
            this.mSegmentado.Location = new System.Drawing.Point(0, 148);
            this.mSegmentado.MaiorLargura = 61;
            this.mSegmentado.MenorLargura = 27;
            this.mSegmentado.MostrarCheckBox = true;
            this.mSegmentado.MostrarSinal = true;
            this.mSegmentado.Name = "mSegmentado";
            this.mSegmentado.Painel.BorderStyle = BorderStyle.FixedSingle;
            this.mSegmentado.Painel.Controls.Add(this.label6);
            this.mSegmentado.Painel.Controls.Add(this.ctrlTempoSegmento);
            this.mSegmentado.Painel.Controls.Add(this.cSeguimentadoMetodos);
            this.mSegmentado.Painel.Location = new System.Drawing.Point(0, 30);
            this.mSegmentado.Painel.Name = "panel1";
            this.mSegmentado.Painel.Size = new System.Drawing.Size(202, 61);
            this.mSegmentado.Painel.TabIndex = 0;
            this.mSegmentado.Painel.Visible = false;
            this.mSegmentado.SelecaoSimples = true;
            this.mSegmentado.Size = new System.Drawing.Size(202, 91);
            this.mSegmentado.TabIndex = 3;
            this.mSegmentado.Text = "Segmentado";
            this.mSegmentado.TextAlign = HorizontalAlignment.Left;
            this.mSegmentado.CheckChanged += new ctrlMenuLateral.CheckChangedHandler(this.mSeguimentado_CheckChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label6.Location = new System.Drawing.Point(3, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(26, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Por:";
            // 
            // ctrlTempoSegmento
            // 
            this.ctrlTempoSegmento.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ctrlTempoSegmento.Location = new System.Drawing.Point(6, 31);
            this.ctrlTempoSegmento.Name = "ctrlTempoSegmento";
            this.ctrlTempoSegmento.Size = new System.Drawing.Size(190, 20);
            this.ctrlTempoSegmento.TabIndex = 1;
            this.ctrlTempoSegmento.Tempo = 0F;
            this.ctrlTempoSegmento.Text = "00:00:00:000";
            this.ctrlTempoSegmento.ValueChanged += new ctrlTempo.ValueChangedHandler(this.ctrlTempoSegmento_onTempoChanged);
            // 
            // cSeguimentadoMetodos
            // 
            this.cSeguimentadoMetodos.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cSeguimentadoMetodos.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cSeguimentadoMetodos.FormattingEnabled = true;
            this.cSeguimentadoMetodos.Location = new System.Drawing.Point(35, 4);
            this.cSeguimentadoMetodos.Name = "cSeguimentadoMetodos";
            this.cSeguimentadoMetodos.Size = new System.Drawing.Size(161, 21);
            this.cSeguimentadoMetodos.TabIndex = 0;
            this.cSeguimentadoMetodos.SelectedIndexChanged += new EventHandler(this.cSeguimentadoMetodos_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label7.Location = new System.Drawing.Point(2, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Referência:";
            // 
            // cReferencia
            // 
            this.cReferencia.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cReferencia.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cReferencia.FormattingEnabled = true;
            this.cReferencia.Location = new System.Drawing.Point(70, 34);
            this.cReferencia.Name = "cReferencia";
            this.cReferencia.Size = new System.Drawing.Size(126, 21);
            this.cReferencia.TabIndex = 5;
            this.cReferencia.SelectedIndexChanged += new EventHandler(this.cReferencia_SelectedIndexChanged);
            // 
            // mAvancado
            // 
            this.mAvancado.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mAvancado.BackColor2 = System.Drawing.Color.White;
            this.mAvancado.Checked = false;
            this.mAvancado.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mAvancado.CorBordaMouseCima = System.Drawing.Color.FromArgb(128, 128, 255);
            this.mAvancado.CorDragOver = System.Drawing.Color.Khaki;
            this.mAvancado.CorDragOver2 = System.Drawing.Color.White;
            this.mAvancado.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mAvancado.CorMouseCima2 = System.Drawing.Color.White;
            this.mAvancado.Dock = DockStyle.Top;
            this.mAvancado.Expandido = false;
            this.mAvancado.Location = new System.Drawing.Point(0, 239);
            this.mAvancado.MaiorLargura = 94;
            this.mAvancado.MenorLargura = 27;
            this.mAvancado.MostrarCheckBox = true;
            this.mAvancado.MostrarSinal = true;
            this.mAvancado.Name = "mAvancado";
            this.mAvancado.Painel.BorderStyle = BorderStyle.FixedSingle;
            this.mAvancado.Painel.Controls.Add(this.ctrlSubIntervaloAvancado);
            this.mAvancado.Painel.Controls.Add(this.ctrlIntervaloAvancado);
            this.mAvancado.Painel.Controls.Add(this.label4);
            this.mAvancado.Painel.Controls.Add(this.label3);
            this.mAvancado.Painel.Location = new System.Drawing.Point(0, 30);
            this.mAvancado.Painel.Name = "panel1";
            this.mAvancado.Painel.Size = new System.Drawing.Size(202, 94);
            this.mAvancado.Painel.TabIndex = 0;
            this.mAvancado.Painel.Visible = false;
            this.mAvancado.SelecaoSimples = true;
            this.mAvancado.Size = new System.Drawing.Size(202, 27);
            this.mAvancado.TabIndex = 4;
            this.mAvancado.Text = "Avançado";
            this.mAvancado.TextAlign = HorizontalAlignment.Left;
            this.mAvancado.CheckChanged += new ctrlMenuLateral.CheckChangedHandler(this.mAvancado_CheckChanged);
            // 
            // ctrlSubIntervaloAvancado
            // 
            this.ctrlSubIntervaloAvancado.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ctrlSubIntervaloAvancado.Location = new System.Drawing.Point(5, 64);
            this.ctrlSubIntervaloAvancado.Name = "ctrlSubIntervaloAvancado";
            this.ctrlSubIntervaloAvancado.Size = new System.Drawing.Size(191, 20);
            this.ctrlSubIntervaloAvancado.TabIndex = 1;
            this.ctrlSubIntervaloAvancado.Tempo = 0F;
            this.ctrlSubIntervaloAvancado.Text = "00:00:00:000";
            this.ctrlSubIntervaloAvancado.ValueChanged += new ctrlTempo.ValueChangedHandler(this.ctrlIntervaloAvancado_onTempoChanged);
            // 
            // ctrlIntervaloAvancado
            // 
            this.ctrlIntervaloAvancado.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ctrlIntervaloAvancado.Location = new System.Drawing.Point(5, 22);
            this.ctrlIntervaloAvancado.Name = "ctrlIntervaloAvancado";
            this.ctrlIntervaloAvancado.Size = new System.Drawing.Size(191, 20);
            this.ctrlIntervaloAvancado.TabIndex = 1;
            this.ctrlIntervaloAvancado.Tempo = 0F;
            this.ctrlIntervaloAvancado.Text = "00:00:00:000";
            this.ctrlIntervaloAvancado.ValueChanged += new ctrlTempo.ValueChangedHandler(this.ctrlIntervaloAvancado_onTempoChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label4.Location = new System.Drawing.Point(2, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Subintervalo:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label3.Location = new System.Drawing.Point(2, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Intervalo:";
            // 
            // cCanal
            // 
            this.cCanal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cCanal.FormattingEnabled = true;
            this.cCanal.Location = new System.Drawing.Point(70, 61);
            this.cCanal.Name = "cCanal";
            this.cCanal.Size = new System.Drawing.Size(126, 21);
            this.cCanal.TabIndex = 12;
            this.cCanal.SelectedIndexChanged += new EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label5.Location = new System.Drawing.Point(3, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Canal:";
            // 
            // ctrlMedia
            // 
            this.Name = "ctrlMedia";
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.mTotal.Painel.ResumeLayout(false);
            this.mTotal.Painel.PerformLayout();
            this.mTotal.ResumeLayout(false);
            this.mTotal.PerformLayout();
            this.mSegmentado.Painel.ResumeLayout(false);
            this.mSegmentado.Painel.PerformLayout();
            this.mSegmentado.ResumeLayout(false);
            this.mSegmentado.PerformLayout();
            this.mAvancado.Painel.ResumeLayout(false);
            this.mAvancado.Painel.PerformLayout();
            this.mAvancado.ResumeLayout(false);
            this.mAvancado.PerformLayout();
            this.ResumeLayout(false);
        }

        public ctrlMedia()
        {
            // CarregarComboMetodoSegmentado sets SelectedIndex before _NumericValor exists. The
            // combo's handler therefore returns at its null check instead of calling Calcular
            // while _Plotagem is still null.
            InitializeComponent();
            _Nome = "";
            tgNome.Text = "";
            CarregarComboMetodoSegmentado();

            _NumericValor = new NumericUpDown();
            _NumericValor.Width = ctrlTempoSegmento.Width;
            _NumericValor.Top = ctrlTempoSegmento.Top;
            _NumericValor.Left = ctrlTempoSegmento.Left;
            _NumericValor.Visible = false;
            _NumericValor.TextAlign = HorizontalAlignment.Right;
            // NumericUpDown keeps its default minimum of 0 and no decimal places, so the value is
            // a non-negative whole count with no practical upper limit.
            _NumericValor.Maximum = decimal.MaxValue;
            
            _NumericValor.ValueChanged += _NumericValor_ValueChanged;

            ctrlTempoSegmento.Parent.Controls.Add(_NumericValor);

            mSegmentado.Expandido = false;
            mAvancado.Expandido = false;
            // Checking Total here does not calculate, because mTotal_CheckChanged needs a non-null
            // _Referencia.
            mTotal.Checked = true;

            _Configurando = false;
        }

        public ctrlMedia(String Nome, frmPrincipal FormularioPrincipal)
            : this()
        {
            tgNome.Text = Nome;
            _Nome = Nome;
            _Formulario = FormularioPrincipal;
        }

        public ctrlMedia(String Nome, frmPrincipal FormularioPrincipal, clFaixa Faixa)
            : this(Nome, FormularioPrincipal)
        {
        }

        /// <summary>
        /// Setting the text on this drop-down list selects the matching item. That raises
        /// SelectedIndexChanged, which rebinds _Referencia and rebuilds the channel list.
        /// </summary>
        public String Referencia
        {
            get
            {
                return cReferencia.Text;
            }
            set
            {
                cReferencia.Text = value;
            }
        }

        public clMedia.e_TiposMedia TipoMedia
        {
            get
            {
                return _TipoMedia;
            }
            set
            {
                // The three menu checks below can fire their CheckChanged handlers. With
                // _Configurando false and a reference set, those handlers may recalculate.
                _TipoMedia = value;

                mTotal.Checked = (_TipoMedia == clMedia.e_TiposMedia.Total);
                // Segmented covers three modes: time, points and stretch.
                mSegmentado.Checked = (_TipoMedia == clMedia.e_TiposMedia.SeguimentoPontos || _TipoMedia == clMedia.e_TiposMedia.SeguimentoTempo || _TipoMedia == clMedia.e_TiposMedia.Trecho);
                mAvancado.Checked = (_TipoMedia == clMedia.e_TiposMedia.Avancado);

                // The text box is filled only when exactly one result is stored; otherwise it
                // keeps its current text.
                if (_TipoMedia == clMedia.e_TiposMedia.Total && _ItemAnalise != null && ((clMedia)_ItemAnalise).Resultados.Count == 1)
                {
                    tMediaTotal.Text = ((clMedia)_ItemAnalise).Resultados[0].ToString("#,##0.000");
                }

                if (_TipoMedia == clMedia.e_TiposMedia.SeguimentoPontos)
                {
                    // Changing the method text fires cSeguimentadoMetodos_SelectedIndexChanged,
                    // which resets the entered value to 0. Set Valor1 after TipoMedia, not before.
                    // The time method is left as the combo already has it.
                    cSeguimentadoMetodos.Text = Idiomas.RetornaMensagem("pontos", typeof(Gerais));
                }
                else if (_TipoMedia == clMedia.e_TiposMedia.Trecho)
                {
                    cSeguimentadoMetodos.Text = Idiomas.RetornaMensagem("trecho", typeof(Gerais));
                }
            }
        }

        public Boolean Configurando
        {
            get
            {
                return _Configurando;
            }
            set
            {
                _Configurando = value;
            }
        }
        
        /// <summary>
        /// Write-only. The value is routed to the input of the current mode, so TipoMedia must be
        /// set first. Total and Trecho ignore it.
        /// </summary>
        public Single Valor1
        {
            set
            {
                if (_TipoMedia == clMedia.e_TiposMedia.SeguimentoTempo)
                {
                    ctrlTempoSegmento.Tempo = value;
                }
                else if (_TipoMedia == clMedia.e_TiposMedia.SeguimentoPontos)
                {
                    _NumericValor.Value = System.Convert.ToDecimal(value);
                }
                else if (_TipoMedia == clMedia.e_TiposMedia.Avancado)
                {
                    ctrlIntervaloAvancado.Tempo = value;
                }
            }
        }

        /// <summary>
        /// Used only in Advanced mode, as the subinterval length.
        /// </summary>
        public Single Valor2
        {
            set
            {
                if (_TipoMedia == clMedia.e_TiposMedia.Avancado)
                {
                    ctrlSubIntervaloAvancado.Tempo = value;
                }
            }
        }

        public Int32 Canal
        {
            get
            {
                try
                {
                    // Entries have the form "<localized channel word> <number>". Removing the word
                    // and trimming leaves the number; for the word plus " 3" this returns 3.
                    String ValorCanal = cCanal.Text.Replace(Idiomas.RetornaMensagem("canal", typeof(Gerais)), "").Trim();
                    return Int32.Parse(ValorCanal);
                }
                catch
                {
                }
                // Any parse failure, including empty text, yields channel 0.
                return 0;
            }
            set
            {
                String ValorCanal = Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + value.ToString();
                cCanal.Text = ValorCanal;
            }
        }

        /// <summary>
        /// Runs when the analysis item is assigned. It hooks the total-average event and fills the
        /// reference combo with the names of compatible signals from the item's tree.
        /// </summary>
        protected override void ItemAnaliseSetado()
        {
            if (_ItemAnalise == null)
            {
                return;
            }

            TreeView Nos = _ItemAnalise.TreeView;

            _Plotagem = (pltMedia)_ItemAnalise._Plotagem;
            _Plotagem.MediaTotal += new pltMedia.MediaTotalHandler(ctrlMedia_MediaTotal);
            
            if (Nos != null)
            {
                String[] Fontes = new String[0];
                LocalizarCompativeisImplementaSinal(ref Fontes, Nos.Nodes);

                foreach (String Nome in Fontes)
                {
                    cReferencia.Items.Add(Nome);
                }

                if (Fontes.Length > 0)
                {
                    // Selecting the last name fires cReferencia_SelectedIndexChanged. That binds
                    // the signal, lists its channels and, through the channel handler, starts the
                    // first calculation.
                    cReferencia.SelectedIndex = cReferencia.Items.Count - 1;
                }
            }
        }

        private void ctrlMedia_MediaTotal(double MediaTotal)
        {
            tMediaTotal.Text = MediaTotal.ToString("#,##0.000");
        }

        /// <summary>
        /// Item order is a contract: 0 is time, 1 is points and 2 is stretch.
        /// cSeguimentadoMetodos_SelectedIndexChanged and VerificarTipoSegmentado match on these
        /// indexes.
        /// </summary>
        private void CarregarComboMetodoSegmentado()
        {
            cSeguimentadoMetodos.Items.Add(Idiomas.RetornaMensagem("tempo", typeof(Gerais)));
            cSeguimentadoMetodos.Items.Add(Idiomas.RetornaMensagem("pontos", typeof(Gerais)));
            cSeguimentadoMetodos.Items.Add(Idiomas.RetornaMensagem("trecho", typeof(Gerais)));
            cSeguimentadoMetodos.SelectedIndex = 0;
        }

        /// <summary>
        /// Only the menu that becomes checked acts; unchecking does nothing. Nothing is calculated
        /// until a reference signal is bound.
        /// </summary>
        private void mTotal_CheckChanged(ctrlMenuLateral MenuLateral, Boolean Checked)
        {
            if (_Configurando)
            {
                return;
            }

            if (_Referencia != null)
            {
                if (Checked)
                {
                    _TipoMedia = clMedia.e_TiposMedia.Total;
                    Calcular();
                }
            }
        }

        /// <summary>
        /// The exact segmented mode is read from the method combo, not from the menu.
        /// </summary>
        private void mSeguimentado_CheckChanged(ctrlMenuLateral MenuLateral, Boolean Checked)
        {
            if (_Configurando)
            {
                return;
            }

            if (_Referencia != null)
            {
                if (Checked)
                {
                    VerificarTipoSegmentado();
                    Calcular();
                }
            }
        }

        private void mAvancado_CheckChanged(ctrlMenuLateral MenuLateral, Boolean Checked)
        {
            if (_Configurando)
            {
                return;
            }

            if (_Referencia != null)
            {
                if (Checked)
                {
                    _TipoMedia = clMedia.e_TiposMedia.Avancado;
                    Calcular();
                }
            }
        }

        /// <summary>
        /// Rebinds in a fixed order: unhook the old signal, clear the channels, look up the node
        /// whose name matches the selected text, list its channels, then subscribe. If no node
        /// matches, _Referencia stays null and the channel list stays empty.
        /// </summary>
        private void cReferencia_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (_Referencia != null)
            {
                _Referencia.GraficoChanged -= _Referencia_GraficoChanged;
            }

            _Referencia = null;

            cCanal.Items.Clear();

            TreeView Nos = _ItemAnalise.TreeView;

            if (Nos != null)
            {
                Object Item = _ItemAnalise.SelecionarNode(Nos.Nodes, cReferencia.Text);
                if (Item != null)
                {
                    _Referencia = (ISinal)Item;
                }
            }

            if (_Referencia != null)
            {
                List<Int32> Canais = _Referencia.Canal;

                foreach (Int32 Canal in Canais)
                {
                    cCanal.Items.Add(Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + Convert.ToString(Canal));
                }

                if (cCanal.Items.Count > 0)
                {
                    // Selecting the first channel fires cCanal_SelectedIndexChanged. That hands
                    // the signal to the plot and recalculates.
                    cCanal.SelectedIndex = 0;
                }

                _Referencia.GraficoChanged += _Referencia_GraficoChanged;
            }
        }

        private void cSeguimentadoMetodos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null only while the constructor is still running, before the numeric box is created.
            if (_NumericValor == null)
            {
                return;
            }

            // Switching method resets the entered value to 0 and swaps which input is visible.
            // Stretch needs no value, so both inputs are hidden.
            if (cSeguimentadoMetodos.SelectedIndex == 0)
            {
                _TipoMedia = clMedia.e_TiposMedia.SeguimentoTempo;
                _NumericValor.Visible = false;
                ctrlTempoSegmento.Visible = true;
                ctrlTempoSegmento.Focus();
                ctrlTempoSegmento.Tempo = 0;
            }
            else if (cSeguimentadoMetodos.SelectedIndex == 1)
            {
                _TipoMedia = clMedia.e_TiposMedia.SeguimentoPontos;
                ctrlTempoSegmento.Visible = false;
                _NumericValor.Visible = true;
                _NumericValor.Focus();
                _NumericValor.Value = 0;
            }
            else if (cSeguimentadoMetodos.SelectedIndex == 2)
            {
                _TipoMedia = clMedia.e_TiposMedia.Trecho;
                ctrlTempoSegmento.Visible = false;
                _NumericValor.Visible = false;
            }            

            Calcular();
        }

        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ItemAnalise == null)
            {
                return;
            }

            // The selected channel index is passed both to RetornarSinal, which supplies the plot
            // data, and to SelecionarGrafico, which highlights it. Both assume the combo order
            // matches the order of _Referencia.Canal.
            _ItemAnalise.FormularioExperimento.SetarPrincipalTemp((clTreeNode)_Referencia);

            if (_Referencia != null)
            {
                pltMedia Tabela = (pltMedia)_ItemAnalise._Plotagem;

                Tabela.SetReferencia(_Referencia.RetornarSinal(cCanal.SelectedIndex));

                _Referencia.SelecionarGrafico(cCanal.SelectedIndex);

                if (Tabela != null)
                {
                    _ItemAnalise.Plotar = true;
                }
                else
                {
                    _ItemAnalise.Plotar = false;
                }

                // Calculates when not configuring. During configuration it still forces a run,
                // bypassing the flag, if the item is configured but its last status was an error.
                if (!_Configurando || (_ItemAnalise.Estatus == Constantes.Enumeracoes.e_EstatusCalculo.Erro && _ItemAnalise.Configurado))
                {
                    Calcular(true);
                }
            }
        }

        private void ctrlTempoSegmento_onTempoChanged(Object sender, ctrlTempo.EventoValueChanged e)
        {
            if (_Configurando)
            {
                return;
            }

            VerificarTipoSegmentado();
            Calcular();
        }

        /// <summary>
        /// Both the interval and the subinterval controls use this handler, and either one switches
        /// to Advanced mode.
        /// </summary>
        private void ctrlIntervaloAvancado_onTempoChanged(Object sender, ctrlTempo.EventoValueChanged e)
        {
            if (_Configurando)
            {
                return;
            }

            _TipoMedia = clMedia.e_TiposMedia.Avancado;
            Calcular();
        }

        private void _NumericValor_ValueChanged(Object sender, EventArgs e)
        {
            if (_Configurando)
            {
                return;
            }

            VerificarTipoSegmentado();
            Calcular();
        }

        public void Calcular()
        {
            Calcular(false);
        }

        /// <summary>
        /// Maps the mode to IniciarCalculo arguments. Total and Trecho pass (0, 0), points pass
        /// (count, 0), time passes (segment length, 0), and Advanced passes (interval,
        /// subinterval). For example, 100 entered in points mode gives
        /// IniciarCalculo(SeguimentoPontos, 100f, 0).
        /// </summary>
        private void Calcular(Boolean IgnorarConfigurando)
        {
            if (_Configurando && !IgnorarConfigurando)
            {
                return;
            }

            switch (_TipoMedia)
            {
                case clMedia.e_TiposMedia.Total:
                    _Plotagem.IniciarCalculo(_TipoMedia, 0, 0);
                    break;
                case clMedia.e_TiposMedia.SeguimentoPontos:
                    Single Valor1 = (Single)_NumericValor.Value;
                    _Plotagem.IniciarCalculo(_TipoMedia, Valor1, 0);
                    break;

                case clMedia.e_TiposMedia.SeguimentoTempo:
                    _Plotagem.IniciarCalculo(_TipoMedia, ctrlTempoSegmento.Tempo, 0);
                    break;

                case clMedia.e_TiposMedia.Trecho:
                    _Plotagem.IniciarCalculo(_TipoMedia, 0, 0);
                    break;

                case clMedia.e_TiposMedia.Avancado:
                    _Plotagem.IniciarCalculo(_TipoMedia, ctrlIntervaloAvancado.Tempo, ctrlSubIntervaloAvancado.Tempo);
                    break;
            }
        }

        /// <summary>
        /// Keeps the channel combo in step when the signal switches its graph elsewhere. The
        /// inequality check stops a loop: the channel handler calls SelecionarGrafico with the same
        /// index, which returns here with nothing to change.
        /// </summary>
        private void _Referencia_GraficoChanged(Int32 Index)
        {
            if (Index != cCanal.SelectedIndex)
            {
                cCanal.SelectedIndex = Index;
            }
        }

        /// <summary>
        /// Any index other than 0 or 1, including -1 when nothing is selected, is treated as
        /// Trecho.
        /// </summary>
        private void VerificarTipoSegmentado()
        {
            if (cSeguimentadoMetodos.SelectedIndex == 0)
            {
                _TipoMedia = clMedia.e_TiposMedia.SeguimentoTempo;
            }
            else if (cSeguimentadoMetodos.SelectedIndex == 1)
            {
                _TipoMedia = clMedia.e_TiposMedia.SeguimentoPontos;
            }
            else
            {
                _TipoMedia = clMedia.e_TiposMedia.Trecho;
            }
        }
    }
}

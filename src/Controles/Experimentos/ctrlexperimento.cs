/*
 * A WinForms row control for one file to be loaded: it draws a node path plus file name beside a
 * status icon, lets the user pick a file type from a drop-down list, and shows an acquisition-rate
 * box for types other than AQCAD. Setting Estatus switches the icon, the label text and which
 * child controls are visible through SetarImagem, which runs on the UI thread via Invoke. The
 * Progressao and AlterarEstiloProgressao delegates let a worker thread drive the progress bar;
 * each marshals itself to the UI thread. The constructors chain: the parameterless one fills the
 * combo and sets defaults, the next stores the file data, and the last normalises the node path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes.Idiomas;

using static CALTETEC.Classes.AbrirArquivos.Carregar.Suporte;

namespace CALTETEC.Controles.Experimentos
{
    internal class ctrlExperimento : UserControl
    {
        #region Constantes

        /// <summary>
        /// Retorna/Define o estado do controle
        /// </summary>
        public enum e_Estatus
        {            
            /// <summary>
            /// Aguardando and NotDefined share SetarImagem's default branch, which restores the
            /// file-type selection controls.
            /// </summary>
            Erro = 0,
            Processando = 1,
            OK = 2,
            Aguardando = 3,
            NotDefined = 4,
        }

        private delegate void AtualizarControlesHandler();

        #endregion

        #region Atributos

        /// <summary>
        /// File name only; the Text getter prepends _CaminhoNode to it.
        /// </summary>
        String _Text;
        e_Estatus _Estatus;

        e_TipoArquivos _TipoArquivo;
        string _FullPath;
        string _Extensao;

        ProgressaoHandler _ProgressaoAtualizar;
        EstiloProgressaoHanlder _AlterarEstilo;

        String _CaminhoNode;

        private IContainer components;
        private PictureBox pictureBox1;
        private ImageList imageList1;
        private ComboBox cTipoArquivo;
        private ProgressBar progressBar1;
        private Label label1;
        private NumericUpDown nupTaxa;

        #endregion

        public ctrlExperimento()
            : base()
        {
            InitializeComponent();
            _CaminhoNode = "";
            // InitializeComponent has already set Name to "Experimento", so that is the text drawn
            // until a constructor or the Text setter replaces it.
            _Text = this.Name;//Text da Node

            _Estatus = e_Estatus.Aguardando;

            _TipoArquivo = e_TipoArquivos.AQCAD;
            String[] Tipos = RetornarTipos();
            foreach (String Item in Tipos)
                cTipoArquivo.Items.Add(Item);

            // Selecting index 0 raises SelectedIndexChanged, which overwrites the AQCAD default
            // with the type parsed from the first item; an empty type list makes this throw.
            cTipoArquivo.SelectedIndex = 0;

            _FullPath = "";
            _Extensao = "";

            this.progressBar1.Visible = false;

            // Created once, so the Progressao and AlterarEstiloProgressao properties hand out the
            // same delegate instances every time.
            _ProgressaoAtualizar = new ProgressaoHandler(EscreverProgressao);
            _AlterarEstilo = new EstiloProgressaoHanlder(AlterarandoEstiloProgressao);
        }

        public ctrlExperimento(String FullPath, String Arquivo, String Extensao, e_TipoArquivos TipoArquivo)
            : this()
        {

            _FullPath = FullPath;
            _Text = Arquivo;
            _Extensao = Extensao;
            _TipoArquivo = TipoArquivo;
            // On a DropDownList combo, setting Text selects the matching item, which fires
            // SelectedIndexChanged and parses the type back; underscores become spaces here and
            // turn back into underscores there.
            cTipoArquivo.Text = _TipoArquivo.ToString().Replace("_", " ");

        }

        public ctrlExperimento(String FullPath, String Arquivo, String Extensao, e_TipoArquivos TipoArquivo, String CaminhoNode)
            : this(FullPath, Arquivo, Extensao, TipoArquivo)
        {
            _CaminhoNode = CaminhoNode;
            if (_CaminhoNode.Trim() != "")
            {
                // Appends a backslash only when the last character isn't one, e.g. "Pasta" becomes
                // "Pasta\" while "Pasta\" stays unchanged, so the drawn text reads as path plus
                // file name.
                if (_CaminhoNode.Substring(_CaminhoNode.Length - 1, 1) != "\\")
                {
                    _CaminhoNode = _CaminhoNode + "\\";
                }
            }
        }

        #region Eventos e Metodos

        private void Experimento_Paint(object sender, PaintEventArgs e)
        {
            SizeF Tamanho = e.Graphics.MeasureString(_CaminhoNode + _Text, this.Font);
            // Text starts 2 px right of the icon and is vertically centred, e.g. height 21 and
            // text height 13 give y = 10.5 - 6.5 = 4.
            PointF Local = new PointF((pictureBox1.Left + pictureBox1.Width) + 2, (this.Height / 2) - (Tamanho.Height / 2));

            e.Graphics.DrawString(_CaminhoNode + _Text, this.Font, new SolidBrush(this.ForeColor), Local);

        }

        private void Experimento_SizeChanged(object sender, EventArgs e)
        {
            // Integer division centres the icon: 21 / 2 - 13 / 2 = 10 - 6 = 4.
            pictureBox1.Top = (this.Height / 2) - (pictureBox1.Height / 2);
        }

        #endregion

        #region Gets e Sets

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Experimento")]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                return _CaminhoNode + _Text;
            }

            set
            {
                // Only the file-name part changes, so reading Text afterwards still returns it
                // with the _CaminhoNode prefix.
                _Text = value;
                this.Invalidate();
            }
        }

        [Category("Experimento")]
        [Description("Estatus do Controle")]
        public e_Estatus Estatus
        {
            get { return _Estatus; }
            set
            {
                _Estatus = value;
                // Invoke runs SetarImagem on the thread owning the control's handle, so a worker
                // may set the status; the handle must already exist.
                this.Invoke(new AtualizarControlesHandler(this.SetarImagem));
            }
        }

        [Description("Define a posição horizontal do Combobox")]
        [Category("Experimento")]
        public int ComboLeft 
        {
            get {   return this.cTipoArquivo.Left;  }
            set { this.cTipoArquivo.Left = value; }
        }

        /// <summary>
        /// Retorna o tipo do arquivo
        /// </summary>
        [Description("Retorna o tipo do arquivo")]
        [Browsable(false)]
        public e_TipoArquivos TipoArquivo
        {
            get { return _TipoArquivo; }
        }

        [Browsable(false)]
        public String Caminho
        {
            get { return _FullPath;}
        }

        [Browsable(false)]
        public ProgressBar BarraProgressao
        {
	        get {   return this.progressBar1;}
        }
        
        public ProgressaoHandler Progressao
        {
	        get {   return this._ProgressaoAtualizar;}
        }

        [Browsable(false)]
        public string CaminhoNode
        {
            get { return _CaminhoNode; }
            set { _CaminhoNode = value; }
        }

        public EstiloProgressaoHanlder AlterarEstiloProgressao
        {
            get { return _AlterarEstilo; }
        }

        #endregion

        void SetarImagem()
        {
            // Hiding the bar first leaves it visible only in the Processando case.
            this.progressBar1.Visible = false;
            switch (this._Estatus)
            {
                case e_Estatus.Processando:
                    this.pictureBox1.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("CALTETEC.Constantes.Imagens.Processando.png"), true);
                    this.cTipoArquivo.Visible = false;
                    this.label1.Visible = true;
                    this.label1.Text = Idiomas.RetornaMensagem("processando", typeof(Gerais));
                    this.nupTaxa.Visible = false;
                    this.progressBar1.Visible = true;
                    break;
                // Erro and OK leave the combo and rate box in whatever visibility the previous
                // status set.
                case e_Estatus.Erro:
                    this.pictureBox1.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("CALTETEC.Constantes.Imagens.Erro.png"), true);
                    this.label1.Text = Idiomas.RetornaMensagem("integridadecomprometida", typeof(Gerais));
                    this.label1.Visible = true;
                    break;
                case e_Estatus.OK:
                    this.pictureBox1.Image = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("CALTETEC.Constantes.Imagens.Adicionado.png"), true);
                    this.label1.Text = Idiomas.RetornaMensagem("completo", typeof(Gerais));
                    this.label1.Visible = true;
                    break;
                default:
                    this.pictureBox1.Image = null;
                    this.cTipoArquivo.Visible = true;
                    this.label1.Text = CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("taxaaquisicaohz", typeof(CALTETEC.Constantes.Gerais));
                    // Decides whether the rate label and box show, based on the current file type.
                    VerificarTipoArquivo();
                    break;
            }

            this.Refresh();
            this.Invalidate();
        }

        private void cTipoArquivo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the item text back to an enum name, e.g. "X Y" becomes "X_Y"; Enum.Parse throws
            // if no member has that name.
            _TipoArquivo = (e_TipoArquivos)Enum.Parse(_TipoArquivo.GetType(), cTipoArquivo.Text.Replace(" ", "_"));
            VerificarTipoArquivo();
        }

        private void VerificarTipoArquivo()
        {
            // The label and the rate box appear together, and only for types other than AQCAD.
            this.label1.Visible = this.nupTaxa.Visible = (this._TipoArquivo != e_TipoArquivos.AQCAD);
        }

        private void progressBar1_VisibleChanged(object sender, EventArgs e)
        {
            // Whenever the bar is shown or hidden it moves to the combo's current left edge,
            // taking its slot even after ComboLeft changes.
            this.progressBar1.Left = cTipoArquivo.Left;
        }

        private void EscreverProgressao(int Valor)
        {
            if (this.InvokeRequired == true)
            {
                // Re-enters on the UI thread with the same value and returns; Invoke blocks the
                // worker until the update is done.
                this.Invoke(new ProgressaoHandler(this.EscreverProgressao), Valor);
                return;
            }

            // Values outside Minimum..Maximum are ignored instead of being passed to Value, which
            // would throw; DoEvents lets the bar repaint while the caller keeps the UI thread
            // busy.
            if (Valor <= this.progressBar1.Maximum && Valor >= this.progressBar1.Minimum)
            {
                this.progressBar1.Value = Valor;
                Application.DoEvents();
            }             
        }

        private void AlterarandoEstiloProgressao(ProgressBarStyle Estilo)
        {
            if (this.InvokeRequired == true)
            {
                // Same marshalling pattern as EscreverProgressao, e.g. a worker switching to
                // Marquee when the total is unknown.
                this.Invoke(new EstiloProgressaoHanlder(this.AlterarandoEstiloProgressao), Estilo);
                return;
            }

            this.progressBar1.Style = Estilo;
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 21 px high row: icon at x 0, progress bar and combo around x 114 to 198, then
        /// the rate label and a box accepting 0 to 600000.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ctrlExperimento));
            this.pictureBox1 = new PictureBox();
            this.imageList1 = new ImageList(this.components);
            this.cTipoArquivo = new ComboBox();
            this.progressBar1 = new ProgressBar();
            this.label1 = new Label();
            this.nupTaxa = new NumericUpDown();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.nupTaxa)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(0, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(13, 13);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Close.ico");
            this.imageList1.Images.SetKeyName(1, "Forward.ico");
            this.imageList1.Images.SetKeyName(2, "Add.ico");
            // 
            // cTipoArquivo
            // 
            this.cTipoArquivo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cTipoArquivo.FormattingEnabled = true;
            this.cTipoArquivo.Location = new Point(198, 0);
            this.cTipoArquivo.Name = "cTipoArquivo";
            this.cTipoArquivo.Size = new Size(121, 21);
            this.cTipoArquivo.TabIndex = 1;
            this.cTipoArquivo.SelectedIndexChanged += new EventHandler(this.cTipoArquivo_SelectedIndexChanged);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(114, 0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(111, 21);
            this.progressBar1.TabIndex = 2;
            this.progressBar1.VisibleChanged += new EventHandler(this.progressBar1_VisibleChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(325, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(98, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Taxa aquisição Hz:";
            // 
            // nupTaxa
            // 
            this.nupTaxa.Location = new Point(429, 1);
            this.nupTaxa.Maximum = new decimal(new int[] { 600000, 0, 0, 0 });
            this.nupTaxa.Name = "nupTaxa";
            this.nupTaxa.Size = new Size(63, 20);
            this.nupTaxa.TabIndex = 4;
            this.nupTaxa.TextAlign = HorizontalAlignment.Right;
            // 
            // ctrlExperimento
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.nupTaxa);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.cTipoArquivo);
            this.Controls.Add(this.pictureBox1);
            this.MinimumSize = new Size(0, 21);
            this.Name = "Experimento";
            this.Size = new Size(502, 21);
            this.Paint += new PaintEventHandler(this.Experimento_Paint);
            this.SizeChanged += new EventHandler(this.Experimento_SizeChanged);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.nupTaxa)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

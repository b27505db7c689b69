/*
 * Edits researcher, advisor, start date and notes of a DadosProjetos, either one passed in or one
 * created here. The constructor copies the project into the controls; bSalvar_Click copies them
 * back and saves, asking for a destination when the project has no path. Only a successful save
 * raises ProjetoSalvo and closes with OK. FormClosed disposes a project created here that was
 * never saved and drops the event subscribers.
 */
using System;
using System.Windows.Forms;
using CALTETEC.Classes.Projeto;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;

namespace CALTETEC.Formularios
{
    /// <summary>
    /// Edita os dados de um projeto e o salva. Um projeto sem caminho (novo) pede o destino e
    /// ganha pasta própria; depois de salvo, ProjetoSalvo é disparado e a janela fecha.
    /// </summary>
    internal class frmProjeto : Form
    {
        /// <summary>
        /// The handler receives the same project object the form edited and saved.
        /// </summary>
        public delegate void ProjetoSalvoHandler(DadosProjetos DadosProjeto);
        public event ProjetoSalvoHandler ProjetoSalvo;

        private DadosProjetos _Projeto;
        /// <summary>
        /// True while the project was created by this form and not yet saved; it decides disposal
        /// in FormClosed.
        /// </summary>
        private bool _ProjetoNovo;

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox tPesquisador;
        private TextBox tOrientador;
        private DateTimePicker dtpDataInicio;
        private RichTextBox rtbInformacoes;
        private Button bSalvar;
        private Button bCancelar;

        /// <summary>
        /// Com Projeto null um projeto novo é criado; o formulário principal o recebe pelo evento
        /// ProjetoSalvo.
        /// </summary>
        public frmProjeto(DadosProjetos Projeto)
        {
            InitializeComponent();

            _ProjetoNovo = Projeto == null;
            _Projeto = _ProjetoNovo ? new DadosProjetos(null) : Projeto;

            tPesquisador.Text = _Projeto.Pesquisador;
            tOrientador.Text = _Projeto.Orientador;
            dtpDataInicio.Value = _Projeto.DataInicio;
            // Null notes are shown as empty text.
            string Informacoes = _Projeto.Informacoes == null ? "" : _Projeto.Informacoes;
            // Text starting with the RTF header loads as formatted text; anything else loads as
            // plain text.
            if (Informacoes.StartsWith(@"{\rtf"))
                rtbInformacoes.Rtf = Informacoes;
            else
                rtbInformacoes.Text = Informacoes;

            Text = Idiomas.RetornaMensagem("projeto", typeof(Gerais));
            // The title gets the project name only when it is not empty.
            if (_Projeto.NomeProjeto != "")
                Text += ": " + _Projeto.NomeProjeto;
            bSalvar.Text = Idiomas.RetornaMensagem("salvar", typeof(Gerais));
            bCancelar.Text = Idiomas.RetornaMensagem("cancelar", typeof(Gerais));
        }

        private void InvokeProjetoSalvo()
        {
            if (ProjetoSalvo != null)
                ProjetoSalvo(_Projeto);
        }

        private void bSalvar_Click(object sender, EventArgs e)
        {
            _Projeto.Pesquisador = tPesquisador.Text;
            _Projeto.Orientador = tOrientador.Text;
            _Projeto.DataInicio = dtpDataInicio.Value;
            // Notes are always stored as RTF, even when plain text was loaded.
            _Projeto.Informacoes = rtbInformacoes.Rtf;

            // DadosProjetos.Salvar(Caminho) writes the .prjanc and creates the project's folders;
            // DialogoSalvar(true) has already created the folder named after the file.
            if (_Projeto.CaminhoProjeto == "")
            {
                // A null path means the dialog was cancelled; the form stays open and nothing is
                // raised.
                string Caminho = _Projeto.DialogoSalvar(true);
                if (Caminho == null)
                    return;
                // When Salvar returns false the form stays open and ProjetoSalvo is not raised.
                if (!_Projeto.Salvar(Caminho))
                    return;
            }
            else if (!_Projeto.Salvar())
                return;

            // Raised before _ProjetoNovo is cleared; the handler keeps the object, and because the
            // flag is then false FormClosed does not dispose it.
            InvokeProjetoSalvo();
            _ProjetoNovo = false;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Runs after save, cancel and window close alike.
        /// </summary>
        private void frmProjeto_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A project created here and never saved belongs to nobody else.
            if (_ProjetoNovo && _Projeto != null)
                _Projeto.Dispose();
            // Clearing the reference and the subscribers keeps the closed form from holding the
            // project or the handlers.
            _Projeto = null;
            ProjetoSalvo = null;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tPesquisador = new System.Windows.Forms.TextBox();
            this.tOrientador = new System.Windows.Forms.TextBox();
            this.dtpDataInicio = new System.Windows.Forms.DateTimePicker();
            this.rtbInformacoes = new System.Windows.Forms.RichTextBox();
            this.bSalvar = new System.Windows.Forms.Button();
            this.bCancelar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Pesquisador:";
            // 
            // tPesquisador
            // 
            this.tPesquisador.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tPesquisador.Location = new System.Drawing.Point(100, 12);
            this.tPesquisador.Name = "tPesquisador";
            this.tPesquisador.Size = new System.Drawing.Size(292, 20);
            this.tPesquisador.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Orientador:";
            // 
            // tOrientador
            // 
            this.tOrientador.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tOrientador.Location = new System.Drawing.Point(100, 38);
            this.tOrientador.Name = "tOrientador";
            this.tOrientador.Size = new System.Drawing.Size(292, 20);
            this.tOrientador.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.TabIndex = 4;
            this.label3.Text = "Início:";
            // 
            // dtpDataInicio
            // 
            this.dtpDataInicio.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataInicio.Location = new System.Drawing.Point(100, 64);
            this.dtpDataInicio.Name = "dtpDataInicio";
            this.dtpDataInicio.Size = new System.Drawing.Size(110, 20);
            this.dtpDataInicio.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Name = "label4";
            this.label4.TabIndex = 6;
            this.label4.Text = "Informações:";
            // 
            // rtbInformacoes
            // 
            this.rtbInformacoes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbInformacoes.Location = new System.Drawing.Point(15, 111);
            this.rtbInformacoes.Name = "rtbInformacoes";
            this.rtbInformacoes.Size = new System.Drawing.Size(377, 160);
            this.rtbInformacoes.TabIndex = 7;
            this.rtbInformacoes.Text = "";
            // 
            // bSalvar
            // 
            this.bSalvar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSalvar.Location = new System.Drawing.Point(236, 280);
            this.bSalvar.Name = "bSalvar";
            this.bSalvar.Size = new System.Drawing.Size(75, 23);
            this.bSalvar.TabIndex = 8;
            this.bSalvar.Text = "Salvar";
            this.bSalvar.UseVisualStyleBackColor = true;
            this.bSalvar.Click += new System.EventHandler(this.bSalvar_Click);
            // 
            // bCancelar
            // 
            this.bCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancelar.Location = new System.Drawing.Point(317, 280);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 9;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // frmProjeto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancelar;
            this.ClientSize = new System.Drawing.Size(404, 312);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tPesquisador);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tOrientador);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dtpDataInicio);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.rtbInformacoes);
            this.Controls.Add(this.bSalvar);
            this.Controls.Add(this.bCancelar);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(320, 250);
            this.Name = "frmProjeto";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Projeto";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmProjeto_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

namespace CALTETEC.Classes.Calculos {
  partial class ctrlBase {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if(disposing) {
        DestruirEventos();
        _ItemAnalise = null;
      }
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.botaoRecuar = new CALTETEC.Controles.Botoes.ctrlBotaoCircular();
      this.botaoAceitar = new CALTETEC.Controles.Botoes.ctrlBotaoCircular();
      this.botaoAvancar = new CALTETEC.Controles.Botoes.ctrlBotaoCircular();
      this.botaoCancelar = new CALTETEC.Controles.Botoes.ctrlBotaoCircular();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.mGeral = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
      this.label2 = new System.Windows.Forms.Label();
      this.tgNome = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.mGeral.Painel.SuspendLayout();
      this.mGeral.SuspendLayout();
      this.SuspendLayout();
      // 
      // botaoRecuar
      // 
      this.botaoRecuar.BackColor1 = System.Drawing.Color.AliceBlue;
      this.botaoRecuar.BackColor2 = System.Drawing.Color.LightSkyBlue;
      this.botaoRecuar.BorderColor = System.Drawing.Color.RoyalBlue;
      this.botaoRecuar.Imagem = global::CALTETEC.Properties.Resources.SetaEsquerda;
      this.botaoRecuar.Location = new System.Drawing.Point(3, 3);
      this.botaoRecuar.Margin = new System.Windows.Forms.Padding(4);
      this.botaoRecuar.Name = "botaoRecuar";
      this.botaoRecuar.Size = new System.Drawing.Size(44, 44);
      this.botaoRecuar.TabIndex = 0;
      this.botaoRecuar.TamanhoCentro = 0.5F;
      this.toolTip1.SetToolTip(this.botaoRecuar, "Recuar");
      this.botaoRecuar.Click += new System.EventHandler(this.botaoRecuar_Click);
      // 
      // botaoAceitar
      // 
      this.botaoAceitar.BackColor1 = System.Drawing.Color.AliceBlue;
      this.botaoAceitar.BackColor2 = System.Drawing.Color.LightSkyBlue;
      this.botaoAceitar.BorderColor = System.Drawing.Color.RoyalBlue;
      this.botaoAceitar.Imagem = global::CALTETEC.Properties.Resources.Aceitar;
      this.botaoAceitar.Location = new System.Drawing.Point(153, 3);
      this.botaoAceitar.Margin = new System.Windows.Forms.Padding(4);
      this.botaoAceitar.Name = "botaoAceitar";
      this.botaoAceitar.Size = new System.Drawing.Size(44, 44);
      this.botaoAceitar.TabIndex = 0;
      this.botaoAceitar.TamanhoCentro = 0.5F;
      this.toolTip1.SetToolTip(this.botaoAceitar, "Aceitar");
      this.botaoAceitar.Click += new System.EventHandler(this.botaoAceitar_Click);
      // 
      // botaoAvancar
      // 
      this.botaoAvancar.BackColor1 = System.Drawing.Color.AliceBlue;
      this.botaoAvancar.BackColor2 = System.Drawing.Color.LightSkyBlue;
      this.botaoAvancar.BorderColor = System.Drawing.Color.RoyalBlue;
      this.botaoAvancar.Imagem = global::CALTETEC.Properties.Resources.SetaDireita;
      this.botaoAvancar.Location = new System.Drawing.Point(53, 3);
      this.botaoAvancar.Margin = new System.Windows.Forms.Padding(4);
      this.botaoAvancar.Name = "botaoAvancar";
      this.botaoAvancar.Size = new System.Drawing.Size(44, 44);
      this.botaoAvancar.TabIndex = 0;
      this.botaoAvancar.TamanhoCentro = 0.5F;
      this.toolTip1.SetToolTip(this.botaoAvancar, "Avançar");
      this.botaoAvancar.Click += new System.EventHandler(this.botaoAvancar_Click);
      // 
      // botaoCancelar
      // 
      this.botaoCancelar.BackColor1 = System.Drawing.Color.AliceBlue;
      this.botaoCancelar.BackColor2 = System.Drawing.Color.LightSkyBlue;
      this.botaoCancelar.BorderColor = System.Drawing.Color.RoyalBlue;
      this.botaoCancelar.Imagem = global::CALTETEC.Properties.Resources.Negar;
      this.botaoCancelar.Location = new System.Drawing.Point(103, 3);
      this.botaoCancelar.Margin = new System.Windows.Forms.Padding(4);
      this.botaoCancelar.Name = "botaoCancelar";
      this.botaoCancelar.Size = new System.Drawing.Size(44, 44);
      this.botaoCancelar.TabIndex = 0;
      this.botaoCancelar.TamanhoCentro = 0.5F;
      this.toolTip1.SetToolTip(this.botaoCancelar, "Cancelar");
      this.botaoCancelar.Click += new System.EventHandler(this.botaoCancelar_Click);
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.Transparent;
      this.panel1.Controls.Add(this.botaoRecuar);
      this.panel1.Controls.Add(this.botaoAvancar);
      this.panel1.Controls.Add(this.botaoCancelar);
      this.panel1.Controls.Add(this.botaoAceitar);
      this.panel1.Location = new System.Drawing.Point(0, 3);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(202, 51);
      this.panel1.TabIndex = 1;
      this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
      // 
      // panel2
      // 
      this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.panel2.BackColor = System.Drawing.Color.Transparent;
      this.panel2.Controls.Add(this.mGeral);
      this.panel2.Location = new System.Drawing.Point(0, 60);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(202, 566);
      this.panel2.TabIndex = 2;
      // 
      // mGeral
      // 
      this.mGeral.BackColor = System.Drawing.SystemColors.ControlDark;
      this.mGeral.BackColor2 = System.Drawing.Color.White;
      this.mGeral.Checked = false;
      this.mGeral.CorBordaDragOver = System.Drawing.Color.Gold;
      this.mGeral.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
      this.mGeral.CorDragOver = System.Drawing.Color.Khaki;
      this.mGeral.CorDragOver2 = System.Drawing.Color.White;
      this.mGeral.CorMouseCima = System.Drawing.Color.LightSteelBlue;
      this.mGeral.CorMouseCima2 = System.Drawing.Color.White;
      this.mGeral.Dock = System.Windows.Forms.DockStyle.Top;
      this.mGeral.Expandido = true;
      this.mGeral.Location = new System.Drawing.Point(0, 0);
      this.mGeral.MaiorLargura = 250;
      this.mGeral.Margin = new System.Windows.Forms.Padding(4);
      this.mGeral.MenorLargura = 27;
      this.mGeral.MostrarCheckBox = false;
      this.mGeral.MostrarSinal = true;
      this.mGeral.Name = "mGeral";
      // 
      // mGeral.Painel
      // 
      this.mGeral.Painel.AutoScroll = true;
      this.mGeral.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.mGeral.Painel.Controls.Add(this.label2);
      this.mGeral.Painel.Controls.Add(this.tgNome);
      this.mGeral.Painel.Location = new System.Drawing.Point(0, 30);
      this.mGeral.Painel.Margin = new System.Windows.Forms.Padding(4);
      this.mGeral.Painel.Name = "panel1";
      this.mGeral.Painel.Size = new System.Drawing.Size(202, 250);
      this.mGeral.Painel.TabIndex = 0;
      this.mGeral.Painel.Visible = false;
      this.mGeral.SelecaoSimples = false;
      this.mGeral.Size = new System.Drawing.Size(202, 280);
      this.mGeral.TabIndex = 1;
      this.mGeral.Text = "Geral";
      this.mGeral.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.ForeColor = System.Drawing.Color.LemonChiffon;
      this.label2.Location = new System.Drawing.Point(2, 11);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(49, 17);
      this.label2.TabIndex = 4;
      this.label2.Text = "Nome:";
      // 
      // tgNome
      // 
      this.tgNome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tgNome.Location = new System.Drawing.Point(52, 8);
      this.tgNome.Name = "tgNome";
      this.tgNome.Size = new System.Drawing.Size(144, 22);
      this.tgNome.TabIndex = 3;
      this.tgNome.TextChanged += new System.EventHandler(this.tgNome_TextChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(2, 11);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(38, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Nome:";
      // 
      // ctrlBase
      // 
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Name = "ctrlBase";
      this.Size = new System.Drawing.Size(202, 626);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.Base_Paint);
      this.Resize += new System.EventHandler(this.ctrlBase_Resize);
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.mGeral.Painel.ResumeLayout(false);
      this.mGeral.Painel.PerformLayout();
      this.mGeral.ResumeLayout(false);
      this.mGeral.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private CALTETEC.Controles.Botoes.ctrlBotaoCircular botaoRecuar;
    private CALTETEC.Controles.Botoes.ctrlBotaoCircular botaoAvancar;
    private CALTETEC.Controles.Botoes.ctrlBotaoCircular botaoCancelar;
    private CALTETEC.Controles.Botoes.ctrlBotaoCircular botaoAceitar;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Panel panel1;
    protected System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label label1;
    protected CALTETEC.Controles.MenuLateral.ctrlMenuLateral mGeral;
    private System.Windows.Forms.Label label2;
    protected System.Windows.Forms.TextBox tgNome;
  }
}

using CALTETEC.Controles;
using CALTETEC.Controles.MenuLateral;
namespace CALTETEC.Classes.Calculos.Ferramentas.Comparar
{
	partial class ctrlComparar
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mTracados = new global::CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
			this.bNovoTracado = new System.Windows.Forms.Button();
			this.panel2.SuspendLayout();
			this.mGeral.Painel.SuspendLayout();
			this.mGeral.SuspendLayout();
			this.mTracados.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.mTracados);
			this.panel2.SizeChanged += new System.EventHandler(this.panel2_SizeChanged);
			this.panel2.Controls.SetChildIndex(this.mGeral, 0);
			this.panel2.Controls.SetChildIndex(this.mTracados, 0);
			// 
			// mGeral
			// 
			this.mGeral.Expandido = true;
			this.mGeral.MaiorLargura = 66;
			this.mGeral.Painel.Controls.Add(this.bNovoTracado);
			this.mGeral.Painel.Size = new System.Drawing.Size(202, 66);
			this.mGeral.Size = new System.Drawing.Size(202, 96);
			// 
			// mTracados
			// 
			this.mTracados.BackColor = System.Drawing.SystemColors.ControlDark;
			this.mTracados.BackColor2 = System.Drawing.Color.White;
			this.mTracados.Checked = false;
			this.mTracados.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.mTracados.CorMouseCima = System.Drawing.Color.LightSteelBlue;
			this.mTracados.CorMouseCima2 = System.Drawing.Color.White;
			this.mTracados.Dock = System.Windows.Forms.DockStyle.Top;
			this.mTracados.Expandido = true;
			this.mTracados.Location = new System.Drawing.Point(0, 96);
			this.mTracados.MaiorLargura = 232;
			this.mTracados.MenorLargura = 27;
			this.mTracados.MostrarCheckBox = false;
			this.mTracados.MostrarSinal = true;
			this.mTracados.Name = "mTracados";
			this.mTracados.Painel.AutoScroll = true;
			this.mTracados.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mTracados.Painel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.mTracados.Painel.Location = new System.Drawing.Point(0, 30);
			this.mTracados.Painel.Name = "panel1";
			this.mTracados.Painel.Size = new System.Drawing.Size(202, 232);
			this.mTracados.Painel.TabIndex = 0;
			this.mTracados.Painel.Visible = false;
			this.mTracados.SelecaoSimples = false;
			this.mTracados.Size = new System.Drawing.Size(202, 262);
            this.mTracados.TabIndex = 2;
            this.mTracados.Text = "Traçados";
			this.mTracados.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// 
			// bNovoTracado
			// 
			this.bNovoTracado.Location = new System.Drawing.Point(5, 34);
			this.bNovoTracado.Name = "bNovoTracado";
            this.bNovoTracado.Size = new System.Drawing.Size(98, 23);
            this.bNovoTracado.TabIndex = 6;
            this.bNovoTracado.Text = "Novo traçado";
			this.bNovoTracado.UseVisualStyleBackColor = true;
			this.bNovoTracado.Click += new System.EventHandler(this.bNovoTracado_Click);
			// 
			// ctrlComparar
			// 
			this.Name = "ctrlComparar";
			this.panel2.ResumeLayout(false);
			this.mGeral.Painel.ResumeLayout(false);
			this.mGeral.Painel.PerformLayout();
			this.mGeral.ResumeLayout(false);
			this.mGeral.PerformLayout();
			this.mTracados.ResumeLayout(false);
			this.mTracados.PerformLayout();
			this.ResumeLayout(false);

		}

		private ctrlMenuLateral mTracados;
		private System.Windows.Forms.Button bNovoTracado;
	}
}

using System.Drawing;
using System;
using System.Drawing.Drawing2D;

namespace CALTETEC.Controles.Grafico
{
	class ctrlPlotagem : System.Windows.Forms.UserControl
	{
		private Color _CorFundo1;
		private bool _AtualizandoConfiguracoes;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ctrlPlotagem()
		{
			InitializeComponent();
			_CorFundo1 = Color.White;
		}
		public Color CorFundo1
		{
			get { return _CorFundo1; }
			set
			{
				_CorFundo1 = value;
				if (!_AtualizandoConfiguracoes) this.Invalidate();
			}
		}
		public void IniciarAtualizacao()
		{
			_AtualizandoConfiguracoes = true;
		}

		public void FinalizarAtualizacao()
		{
			_AtualizandoConfiguracoes = false;
			this.Invalidate();
		}

		private void Plotagem_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Bitmap Imagem;
			Graphics Desenho;

			Imagem = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
			Desenho = Graphics.FromImage(Imagem);

			//Ajusta o alisamento do desenho
			Desenho.SmoothingMode = SmoothingMode.HighSpeed;

			DesenharFundo(Desenho);

			e.Graphics.DrawImage(Imagem, 0, 0);
			Desenho.Dispose();
			Desenho = null;
			Imagem.Dispose();
			Imagem = null;
		}

		private void PintarContext(System.Windows.Forms.ToolStripMenuItem Menu, Color Cor)
		{
			Pen Caneta;
			Bitmap Cor0;
			Graphics Desenhar;

			Caneta = new Pen(Color.Black);
			Cor0 = new Bitmap(10, 10);
			Desenhar = Graphics.FromImage(Cor0);
			Desenhar.Clear(Cor);
			Desenhar.DrawRectangle(Caneta, 0, 0, 10, 10);
			Menu.Image = (Bitmap)Cor0.Clone();
			Cor0.Dispose();
			Cor0 = null;
			Desenhar.Dispose();
			Desenhar = null;

		}

		private void DesenharFundo(Graphics e)
		{
			e.FillRectangle(new SolidBrush(_CorFundo1), 0, 0, Width, Height);
		}

		//Click no menu de função fundo 1
		private void mcmCorFundo1_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.ColorDialog Cor;
			Cor = new System.Windows.Forms.ColorDialog();
			Cor.Color = _CorFundo1;
			if (Cor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				CorFundo1 = Cor.Color;
			}
			Cor.Dispose();
			Cor = null;

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "Plotagem";
			this.Size = new Size(633, 420);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Plotagem_Paint);
			this.ResumeLayout(false);
		}
	}
}

/*
 * Draws a round button as an ellipse filled with a gradient from a center colour to an outer
 * colour, with a border. Hover and selection fade these colours in or out: a 50 ms timer moves a
 * shared alpha by 80 per tick. _BorderColor2, _BackColor3 and _BackColor4 are the chosen colours
 * carrying that alpha, and painting uses only these three. Click is raised only when the last
 * mouse point lies inside the circle. The designer sets _Pintar so the button paints fully opaque
 * while it is being edited.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace CALTETEC.Controles.Botoes
{
	/// <summary>
	/// Botão customizado com várias opções de cores.
	/// </summary>
	[System.ComponentModel.DefaultEvent("Click"), 
	 System.ComponentModel.Designer(typeof(BotaoCircularDesign))] 
	class ctrlBotaoCircular : System.Windows.Forms.UserControl
	{
		//Fator que indica que o botão está ficando claro
		private const int _FatorAlpha = 80;
		private System.Drawing.Image _Imagem;
		/// <summary>
		/// _BorderColor2 is _BorderColor with the current animation alpha.
		/// </summary>
		private Color _BorderColor,_BorderColor2;
		/// <summary>
		/// _BackColor3 is _BackColor2 with the animation alpha, and _BackColor4 is _BackColor1 with
		/// it.
		/// </summary>
		private Color _BackColor1, _BackColor2, _BackColor3, _BackColor4;
		/// <summary>
		/// _Incremento is +80 while fading in and -80 while fading out. Going from 0 takes four
		/// ticks (80, 160, 240, then 320 clamped to 255).
		/// </summary>
		private int _Incremento;
		private int _Alpha;
		private bool _Selecionado;
		/// <summary>
		/// These hold the previous size, so SizeChanged can tell which dimension the user changed.
		/// </summary>
		private int _Width, _Height;
		private float _TamanhoCentro;
		/// <summary>
		/// This is the last pressed or moved mouse point, which OnClick tests against the circle.
		/// </summary>
		private Point _MousePointer;
		/// <summary>
		/// Indica se o botão deve ser redesenhado no Design Mode
		/// </summary>
		[System.ComponentModel.DesignOnly(true)]
		public bool _Pintar;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;

		/// <summary>
		/// Create a new instance of the UserControl class.
		/// </summary>
		public ctrlBotaoCircular()
		{
			InitializeComponent();
			_Imagem = null;
			this.BackColor = Color.Transparent;
			_BorderColor = Color.Black;
			// All three animated colours start at alpha 0, so the button shows nothing until it is
			// hovered or selected.
			_BorderColor2 = Color.FromArgb(0, _BorderColor);
			_Alpha = 0;
			_Selecionado = false;
			base.BackColor = Color.Transparent;
			_BackColor1 = Color.FromName("Control");
			_BackColor2 = Color.White;
			_BackColor3 = Color.FromArgb(0, _BackColor2);
			_BackColor4 = Color.FromArgb(0, _BackColor1);
			_TamanhoCentro = 0.8F;
			//Por padrão o botão não deve ser redesenhado no modo design
			_Pintar = false;
		}

		[System.ComponentModel.Browsable(false), 
		System.ComponentModel.DesignOnly(true)] 
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				base.BackColor = value;
			}
		}
		[System.ComponentModel.Category("Botão Circular"), 
		System.ComponentModel.Browsable(true), 
		System.ComponentModel.Description("Define a cor central do botão")]
		public Color BackColor1
		{
			get { return _BackColor1; }
			set
			{
				base.BackColor = Color.Transparent;
				_BackColor1 = value;
				// The colour changes but keeps the current animation alpha, so a fade in progress
				// continues.
				_BackColor4 = Color.FromArgb(_BackColor4.A, _BackColor1);
				Invalidate();
			}
		}
		[System.ComponentModel.Category("Botão Circular"), 
		System.ComponentModel.Browsable(true), 
		System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)] 
		public Image Imagem
		{
			get { return _Imagem; }
			set
			{
				_Imagem = value;
				Invalidate();
			}
		}
		[System.ComponentModel.Browsable(true), 
		System.ComponentModel.Category("Botão Circular")]
		public Color BorderColor
		{
			get { return _BorderColor; }
			set
			{
				_BorderColor = value;
				_BorderColor2 = Color.FromArgb(_BorderColor2.A, _BorderColor);
				Invalidate();
			}
		}
		[System.ComponentModel.Category("Botão Circular"), 
		System.ComponentModel.Browsable(true), 
		System.ComponentModel.Description("Define a cor externa do botão")]
		public Color BackColor2
		{
			get { return _BackColor2; }
			set
			{
				_BackColor2 = value;
				_BackColor3 = Color.FromArgb(_BackColor3.A, _BackColor2);
				Invalidate();
			}
		}
		/// <summary>
		/// Indica o tamanho do gradiente de preenchimento entre zero e um.
		/// </summary>
		public float TamanhoCentro
		{
			get { return _TamanhoCentro; }
			set
			{
				// Values outside 0 to 1 throw a plain Exception. FocusScales accepts only this
				// range.
				if (value < 0F || value > 1F)
					throw new Exception("Valor deve estar entre 0 e 1");
				_TamanhoCentro = value;
				Invalidate();
			}
		}
		[System.ComponentModel.Browsable(false), 
		System.ComponentModel.Category("Botão Circular")]
		public bool Selecionado
		{
			get { return _Selecionado; }
		}
		//Repintar o botão
		private void BotaoCircular_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (_Pintar)
			{
				// In design mode, alpha is forced to 255 so the button is visible. This overwrites
				// the animated colours until the next timer tick.
				_BackColor4 = Color.FromArgb(255, _BackColor4);
				_BackColor3 = Color.FromArgb(255, _BackColor3);
				_BorderColor2 = Color.FromArgb(255, _BorderColor2);
			}
			Bitmap Imagem;
			Graphics Pintor;
			GraphicsPath Circulo;
			Pen Caneta;
			PathGradientBrush Gradiente;
			float x, y;
			int ImgWidth, ImgHeight, Escala;
			Image Imagem2;
			// Painting goes to an offscreen bitmap, which is then copied to the screen. Both the
			// bitmap and its Graphics are disposed after the copy.
			Imagem = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
			Pintor = Graphics.FromImage(Imagem);
			//Alisa a imagem
			Pintor.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			Circulo = new GraphicsPath();
			Caneta = new Pen(_BorderColor2);
			// The ellipse is shrunk by the pen width so the border stays inside the client area.
			Circulo.AddEllipse(0.0F, 0.0F, this.Width - Caneta.Width, this.Height - Caneta.Width);
			Gradiente = new PathGradientBrush(Circulo);
			// While pressed, the center and outer colours swap, which inverts the gradient.
			if (!_Selecionado)
			{
				Gradiente.CenterColor = _BackColor4;
				Gradiente.SurroundColors = new Color[] { _BackColor3 };
			}
			else
			{
				Gradiente.CenterColor = _BackColor3;
				Gradiente.SurroundColors = new Color[] { _BackColor4 };
			}
			// With the default 0.8, the center colour fills 80% of the circle's size before it
			// blends outward.
			Gradiente.FocusScales = new PointF(_TamanhoCentro, _TamanhoCentro);
			Pintor.FillPath(Gradiente, Circulo);
			Pintor.DrawPath(Caneta, Circulo);
			//Desenha a imagem
			if (_Imagem != null)
			{
				try
				{
					//Encolhe a imagem
					ImgWidth = _Imagem.Width;
					ImgHeight = _Imagem.Height;
					// An image larger than the control is resized to 70% of one side. On a 40x40
					// control, a 100x60 image gives Escala 1 and a 28x28 drawing area.
					if (_Imagem.Width > this.Width || _Imagem.Height > this.Height)
					{
						if (_Imagem.Width > _Imagem.Height)
						{
							Escala = (this.Height / this.Width);
							ImgWidth = Convert.ToInt32(this.Width * 0.7F);
							ImgHeight = ImgWidth * Escala;
						}
						else
						{
							Escala = (this.Width / this.Height);
							ImgHeight = Convert.ToInt32(this.Height * 0.7F);
							ImgWidth = ImgHeight * Escala;
						}
					}
					// This centres the image. With the example above, x = y = 20 - 14 = 6.
					y = ((this.Height / 2F) - (ImgHeight / 2F));
					x = ((this.Width / 2F) - (ImgWidth / 2F));
					Imagem2 = _Imagem;
					// A disabled button draws a grayscale copy of the image.
					if (!this.Enabled)
						Imagem2 = ConvertToGrayscale(_Imagem);
					Pintor.DrawImage(Imagem2, new Rectangle((Int32)x, (Int32)y, ImgWidth, ImgHeight));
				}
				catch { }
			}
			e.Graphics.DrawImage(Imagem, 0, 0);
			Pintor.Dispose();
			Imagem.Dispose();
		}

		private void BotaoCircular_MouseLeave(object sender, System.EventArgs e)
		{
			// The fade-out is skipped while the button is pressed, so it stays lit.
			if (_Selecionado == false)
			{
				_Incremento = -_FatorAlpha;
				this.timer1.Enabled = true;
			}
		}

		private void BotaoCircular_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Inside the circle the colours fade in. Outside, they fade out unless the button is
			// selected with no mouse button held.
			if (DentroDoBotao(e.X, e.Y))
			{
				_Incremento = _FatorAlpha;
				this.timer1.Enabled = true;
			}
			else if (!_Selecionado | (e.Button != System.Windows.Forms.MouseButtons.None))
			{
				_Incremento = -_FatorAlpha;
				this.timer1.Enabled = true;
			}
			_MousePointer = new Point(e.X, e.Y);
		}

		//Mantém a largura igual a altura
		private void BotaoCircular_SizeChanged(object sender, System.EventArgs e)
		{
			// The changed dimension is copied to the other. Setting it raises SizeChanged again,
			// and that call finds both equal and only stores them. DentroDoBotao relies on the
			// control being square.
			if (this.Height != this.Width)
			{
				if (this.Width != _Width)
					this.Height = this.Width;
				else if (this.Height != _Height)
					this.Width = this.Height;
			}
			_Width = this.Width;
			_Height = this.Height;
		}

		private void BotaoCircular_EnabledChanged(object sender, System.EventArgs e)
		{
			this.Invalidate();
		}

		private void BotaoCircular_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The point is stored so OnClick can decide whether the release happened inside the
			// circle.
			_MousePointer = new Point(e.X, e.Y);
			_Selecionado = true;
			this.Invalidate();
		}

		private void BotaoCircular_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_Selecionado = false;
			this.Invalidate();
		}

		protected override void OnClick(EventArgs e)
		{
			// A click whose last point falls in a corner outside the circle is dropped.
			if (DentroDoBotao(_MousePointer))
			{
				base.OnClick(e);
			}
			if (DentroDoBotao(_MousePointer))
			{
				RemoverSelecao();
			}
		}

		private void timer1_Tick(System.Object sender, System.EventArgs e)
		{
			//Atualiza o alpha
			_Alpha += _Incremento;
			// Alpha is clamped to 0..255, because steps of 80 overshoot both ends.
			if (_Alpha > 255) _Alpha = 255;
			if (_Alpha < 0) _Alpha = 0;
			_BorderColor2 = Color.FromArgb(_Alpha, _BorderColor);
			_BackColor3 = Color.FromArgb(_Alpha, _BackColor2);
			_BackColor4 = Color.FromArgb(_Alpha, _BackColor1);

			//Caso o alpha tenha chegado no valor mínimo/máximo
			if (_Alpha == 255 | _Alpha == 0)
			{
				timer1.Enabled = false;
			}
			Invalidate();
		}

		//Indica que o botão está selecionado
		public void Selecionar()
		{
			// The fade-in restarts even when the button is already selected, as long as alpha is
			// not yet full.
			if ((_Selecionado == false | _Alpha != 255))
			{
				_Selecionado = true;
				_Incremento = _FatorAlpha;
				timer1.Enabled = true;
			}
		}

		public void RemoverSelecao()
		{
			// This is the mirror of Selecionar: it fades out until alpha reaches 0.
			if ((_Selecionado | _Alpha != 0))
			{
				_Selecionado = false;
				_Incremento = -_FatorAlpha;
				timer1.Enabled = true;
			}
		}
		//Verificar se o ponto está dentro do botão
		private bool DentroDoBotao(Point Ponto)
		{
			return DentroDoBotao(Ponto.X, Ponto.Y);
		}
		/// <summary>
		/// Width/2 serves as both the center coordinates and the radius. Example with Width 40:
		/// point (35,35) gives sqrt(450), truncated to 21, which is more than 20, so it is outside.
		/// Truncation admits points slightly past the edge.
		/// </summary>
		private bool DentroDoBotao(int x, int y)
		{
			int Raio;
			Raio = Width / 2;
			int distanciaX;
			int distanciaY;
			int distancia;
			distanciaX = x - Raio;
			distanciaY = y - Raio;
			distanciaX *= distanciaX;
			distanciaY *= distanciaY;
			distancia = (int)Math.Sqrt(distanciaX + distanciaY);
			return distancia <= Raio;
		}
		public Image ConvertToGrayscale(Image source)
		{
			// A Bitmap copy is made so that GetPixel is available.
			Bitmap bm = new Bitmap(source);
			return ConvertToGrayscale(bm);
		}
		public Bitmap ConvertToGrayscale(Bitmap source)
		{
			Bitmap bm = new Bitmap(source.Width, source.Height);
			for (int y = 0; y < bm.Height; y++)
			{
				for (int x = 0; x < bm.Width; x++)
				{
					Color c = source.GetPixel(x, y);

					int alpha = c.A;
					// Luma weights the red, green and blue values. Pure red (255,0,0) gives 76,
					// and the original alpha is kept.
					int luma = (int)(c.R * 0.3 + c.G * 0.59 + c.B * 0.11);

					bm.SetPixel(x, y, Color.FromArgb(alpha, luma, luma, luma));
				}
			}

			return bm;
		}

		protected override void Dispose(bool disposing)
		{
			// components owns timer1, so disposing it stops and releases the timer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The timer runs every 50 ms. Double buffering and the Paint handler together give
		/// flicker-free redraws.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			this.timer1.Interval = 50;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			this.DoubleBuffered = true;
			this.Name = "BotaoCircular";
			this.Size = new Size(40, 40);
			this.MouseLeave += new System.EventHandler(this.BotaoCircular_MouseLeave);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.BotaoCircular_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BotaoCircular_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BotaoCircular_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BotaoCircular_MouseUp);
			this.EnabledChanged += new System.EventHandler(this.BotaoCircular_EnabledChanged);
			this.SizeChanged += new System.EventHandler(this.BotaoCircular_SizeChanged);
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Classe que reimplementa os métodos do designer do controle.
	/// </summary>
	public class BotaoCircularDesign : System.Windows.Forms.Design.ControlDesigner
	{
		private ctrlBotaoCircular MyControl;

		public override void Initialize(System.ComponentModel.IComponent component)
		{
			//Chama o Initialize da classe básica
			base.Initialize(component);
			//Converte o componente para o meu tipo de controle personalizado
			MyControl = (ctrlBotaoCircular)component;
			// This turns on the full-opacity painting branch for controls shown in the designer.
			MyControl._Pintar = true;
		}
		protected override void Dispose(bool disposing)
		{
			// The flag is cleared when the designer releases the control.
			MyControl._Pintar = false;
			base.Dispose(disposing);
		}
	}
}

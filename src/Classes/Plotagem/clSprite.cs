using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Controles.Grafico;
using CALTETEC.Constantes;

namespace CALTETEC.Classes.Plotagem
{
	/// <summary>
	/// Uso geral
	/// </summary>
	/// <remarks>Clase que armazena a imagem gráfico associada ao objeto XNA</remarks>
	internal class clSprite : IDisposable
	{
		/// <summary>
		/// Armazena a imagem estática do gráfico
		/// </summary>
		private Texture2D _Imagem;
		/// <summary>
		/// Armazena a imagem com o mouse esvreveudo do gráfico
		/// </summary>
		private Texture2D _ImagemMouseSobre;
		/// <summary>
		/// Armazena a imagem com o mouse clicando do gráfico
		/// </summary>
		private Texture2D _ImagemMouseDown;
		/// <summary>
		/// Armazena a imagem com o estado desabilitado do gráfico
		/// </summary>
		private Texture2D _ImagemDisable;
		/// <summary>
		/// Armazena a posição do gráfico no Eixo X e Y
		/// </summary>
		private Vector2 _Posicao;
		/// <summary>
		/// Armazena a posição do gráfico no Eixo X e Y para plotagem (Posição + alinhamento)
		/// </summary>
		private Vector2 _PosicaoPlotagem;
		/// <summary>
		/// Armazena os efeitos na imagem. Horizontal, vertical ou os dois juntos
		/// </summary>
		private SpriteEffects _Efeito;
		/// <summary>
		/// Armazena a cor da imagem. Usada para gerar transparência junto com a variavel Alpha
		/// </summary>
		private Microsoft.Xna.Framework.Graphics.Color _Cor = new Microsoft.Xna.Framework.Graphics.Color(255, 255, 255, 255);
		/// <summary>
		/// Armazena o alinhamento da posição escolhida
		/// </summary>
		private e_Alinhamento _Alinhamento;
		/// <summary>
		/// Armazena o tipo de transparencia da imagem quando o mouse estiver em cima.
		/// </summary>
		private e_TransparenciaPlotagem _TransparenciaPlotagem;
		/// <summary>
		/// Armazena a opacidade natural da imagem
		/// </summary>
		private byte _Alpha = 100;
		/// <summary>
		/// Indica se o gráfico será plotado
		/// </summary>
		private bool _Plotar = true;
		/// <summary>
		/// Indica se o mouse estpa em cima do gráfico
		/// </summary>
		private bool _MouseSobre = false;
		/// <summary>
		/// Indica se o mouse estpa clicado em cima do gráfico
		/// </summary>
		private bool _MouseClicado = false;
		/// <summary>
		/// Armazena a escala do gráfico
		/// </summary>
		private Vector2 _Escala = new Vector2(1, 1);
		/// <summary>
		/// Indica se o gráfico esta habilitado
		/// </summary>
		private bool _Enabled = true;
	    
		/// <summary>
		/// Armazena o evento OnClicado
		/// </summary>
		public event ClicadoHandler onClicado;
	    
		/// <summary>
		/// Define o delegate para o evento OnClicado
		/// </summary>
		/// <param name="sender">Classe que invocou o evento</param>
		public delegate void ClicadoHandler(object sender);
		#region Invokes...
	    
		/// <summary>
		/// Invoca o evento OnClicado.
		/// </summary>
		private void InvokeOnClicado()
		{
			// Any exception thrown by a subscriber is swallowed here, so a failing onClicado
			// handler never reaches MouseUp or its caller.
			try
			{
				if (onClicado != null)
				{
					onClicado(this); // Invoca o evento
				}
			}
			catch
			{
			}
		}
		#endregion
	    
		/// <summary>
		/// Construtor da classe inicializando a imagem e posição do gráfco
		/// </summary>
		/// <param name="ControleGrafico">Controle gráfico a ser usado</param>
		/// <param name="Imagem">Nome da imagem a ser gerada</param>
		/// <param name="Posicao">Posição em X e Y do gráfico</param>
		public clSprite(ctrlXNAControl ControleGrafico, string Imagem, Vector2 Posicao)
			: this(ControleGrafico, Imagem, Posicao, e_TransparenciaPlotagem.SolidificarMouseSobre)
		{
		}
	    
		/// <summary>
		/// Construtor da classe inicializando a imagem e posição do gráfco
		/// </summary>
		/// <param name="ControleGrafico">Controle gráfico a ser usado</param>
		/// <param name="Imagem">Nome da imagem a ser gerada</param>
		/// <param name="Posicao">Posição em X e Y do gráfico</param>
		/// <param name="TipoPlotagem">Solidificar ou não a imagem quando o mouse estiver em cima</param>
		public clSprite(ctrlXNAControl ControleGrafico, string Imagem, Vector2 Posicao, e_TransparenciaPlotagem TipoPlotagem)
		{
			// A null or blank name skips loading. _Imagem then stays null, Width and Height return
			// 0, and the normal state draws nothing.
			if (Imagem != null && Imagem.Trim() != "")
			{
				_Imagem = ControleGrafico._ContentManager.Load<Texture2D>(Imagem);
			}
			_Posicao = Posicao; // Armazena a posição do gráfico
			// This alpha of 100 is provisional. AjustarCor below replaces _Cor according to
			// TipoPlotagem.
			_Cor = new Microsoft.Xna.Framework.Graphics.Color(255, 255, 255, _Alpha); // Cor da imagem of gráfico
			_TransparenciaPlotagem = TipoPlotagem; // Armazena o tipo de transparencia quando o mouse estiver em cima
			// _Alinhamento still holds its default, Esquerda (0), at this point, so this call
			// reads no image size and is safe when no image was loaded.
			AjustarPosicao(); // Ajusta a posição da imagem conforme o alinahmento
			// With the mouse not yet over the sprite, SolidificarMouseSobre and Transparente start
			// at alpha 100 and Solida starts at 255.
			AjustarCor(); // Ajusta a cor do gráfico
		}
	    
	    
#region Propriedades
	    
		/// <summary>
		/// Retorna a imagem do gráfico
		/// </summary>
		public Texture2D Imagem
		{
			get{return _Imagem;}
		}
	    
	    
		/// <summary>
		/// Escreve e retorna a posição do gráfico na área gráfica do usuário
		/// </summary>
		public Vector2 Posicao
		{
			get{return _Posicao;}
			set
			{
				_Posicao = value; // Armazena a posição do gráfico
				// Every position change recomputes _PosicaoPlotagem, so the drawn position and the
				// hit test stay in step with alignment.
				AjustarPosicao(); // Ajusta a posição de plotagem do gráfico
			}
		}
	    
		/// <summary>
		/// Escreve e retorna se o gráfico terá transparencia quando o mouse estiver em cima do mesmo
		/// </summary>
		public e_TransparenciaPlotagem TipoPlotagem
		{
			get{return _TransparenciaPlotagem;}
			set
			{
				_TransparenciaPlotagem = value; // Armazena o tipo de transparencia quando o mouse estiver em cima
				// The colour depends on the transparency type, so it is recomputed right away
				// rather than waiting for the next mouse move.
				AjustarCor(); // Ajusta a cor de plotagem do gráfico 
			}
		}
	    
		/// <summary>
		/// Escreve e retorna se o gráfico será ou não plotado
		/// </summary>
		public bool Plotar
		{
			get{return _Plotar;}
			set
			{
				_Plotar = value; // Armazena se o gráfico será ou não plotado
			}
		}
	    
		/// <summary>
		/// Escreve e retorna a escala do gráfico
		/// </summary>
		public Vector2 Escala
		{
			get{return _Escala;}
			set
			{
				_Escala = value; // Armazena a escala do gráfico
				// Scale changes the width used by Centro and Direita alignment, so the drawn
				// position has to be recomputed.
				AjustarPosicao(); // Ajusta a posição de plotagem do gráfico 
			}
		}
	    
		/// <summary>
		/// Escreve e retorna o efeito do gráfico
		/// </summary>
		public SpriteEffects Efeito
		{
			get{return _Efeito;}
			set
			{
				_Efeito = value; // Armazena os efeitos na imagem
				// The setter recomputes the drawn position the same way the other layout setters
				// do.
				AjustarPosicao(); // Ajusta a posição de plotagem do gráfico
			}
		}
	    
		/// <summary>
		/// Escreve e retorna o alinhamento do gráfico
		/// </summary>
		public e_Alinhamento Alinhamento
		{
			get{return _Alinhamento;}
			set
			{
				if (_Alinhamento != value)
				{
					// The position is recomputed only when the alignment actually changes.
					_Alinhamento = value; // Armazena o alinhamento do gráfico 
					AjustarPosicao(); // Ajusta a posição de plotagem do gráfico
				}
			}
		}
	    
		/// <summary>
		/// Escreve e retorna se o gráfico estpa habilitado
		/// </summary>
		public bool Enabled
		{
			get{return _Enabled;}
			set
			{
				_Enabled = value;
				// Clearing the press means a click started before the state change cannot finish
				// later. MouseUp only raises onClicado while _MouseClicado is true.
				_MouseClicado = false; // Redefine a variavel MouseClicado
			}
		}
	    
		/// <summary>
		/// Retorna se o mous está clicado no gráfico
		/// </summary>
		public bool MousePressionado
		{
			get{return _MouseClicado;}
		}
		/// <summary>
		/// Posição do mouse pressionado
		/// </summary>
		private Microsoft.Xna.Framework.Point _PosicaoMousePressionado = new Microsoft.Xna.Framework.Point();
		/// <summary>
		/// Posição do mouse pressionado
		/// </summary>
		public Microsoft.Xna.Framework.Point PosicaoMousePressionado
		{
			get{return _PosicaoMousePressionado;}
			set { _PosicaoMousePressionado = value; }
		}
	    
		/// <summary>
		/// Retorna a altura do gráfico
		/// </summary>
		public float Height
		{
			get
			{
				// Verifica se existe alguma imagem
				if (_Imagem != null)
				{
					// The height is scaled, for example a 32 px texture at scale 1.5 gives 48. It
					// is 0 when no image is loaded.
					return (_Imagem.Height * _Escala.Y); // Retorna o valor correto da altura
				}
				else
				{
					return 0; // Retorna altura como 0
				}
			}
		}
		/// <summary>
		/// Retorna a largura do gráfico
		/// </summary>
		public float Width
		{
			get
			{
				// Verifica se existe alguma imagem
				if (_Imagem != null)
				{
					// The width is scaled the same way, for example 40 px at scale 2 gives 80.
					return (_Imagem.Width * _Escala.X); // Retorna o valor correto da largura
				}
				else
				{
					return 0; // Retorna largura como 0
				}
			}
		}
#endregion
	    
		/// <summary>
		/// Ajusta a posição em X e Y de plotagem do gráfico
		/// </summary>
		public void AjustarPosicao()
		{
			// Alignment only moves the sprite horizontally. Posicao.Y is always the top edge.
			_PosicaoPlotagem.Y = _Posicao.Y; // Ajusta a posição vertical
	        
			// Seleciona o alinahmento escolhido
			switch (_Alinhamento)
			{
				// Alinhamento a esquerda
				case Plotagem.clSprite.e_Alinhamento.Esquerda:
					_PosicaoPlotagem.X = _Posicao.X; // Ajusta a posição horizontal dependendo do alinhamento escolhido
					break;
				// Alinhamento a centro
				case Plotagem.clSprite.e_Alinhamento.Centro:
					// Centro makes Posicao.X the middle: with X 100, width 40 and scale 1, drawing
					// starts at 80.
					_PosicaoPlotagem.X = (_Posicao.X - (Width / 2)); // Ajusta a posição horizontal dependendo do alinhamento escolhido
					break;
				// Alinhamento a direita
				case Plotagem.clSprite.e_Alinhamento.Direita:
					// Direita makes Posicao.X the right edge: with X 100 and width 40, drawing
					// starts at 60.
					_PosicaoPlotagem.X = (_Posicao.X - Width); // Ajusta a posição horizontal dependendo do alinhamento escolhido
					break;
			}
		}
	    
	    
		/// <summary>
		/// Importa a imagem do gráfico que será mostrado quando estiver desabilitado
		/// </summary>
		/// <param name="Imagem">Imagem a ser carregada</param>
		/// <param name="ControleGrafico">Controle gráfico a ser utilizado</param>
		public void LoadImagemDisable(string Imagem, ctrlXNAControl ControleGrafico)
		{
			// Verifica se a imagem foi carregada
			if (_ImagemDisable != null)
			{
				// The previous disabled texture is released before it is replaced; the
				// ContentManager owns and disposes it. With a null
				// control the field stays null, and Render then uses the normal states.
				_ImagemDisable = null; // Redefine a imagem
			}
			// verifica se existe controle grçafico
			if (ControleGrafico != null)
			{
				// The name goes straight to the ContentManager, so it must be a content asset
				// name.
				_ImagemDisable = ControleGrafico._ContentManager.Load<Texture2D>(Imagem); // Importa a imagem do gráfico habilitado que estiver sem o mouse em cima
			}
		}
		/// <summary>
		/// Importa a imagem do gráfico que será mostrado quando o mouse estiver em cima
		/// </summary>
		/// <param name="Imagem">Imagem a ser carregada</param>
		/// <param name="ControleGrafico">Controle gráfico a ser utilizado</param>
		public void LoadImagemMouseSobre(string Imagem, ctrlXNAControl ControleGrafico)
		{
			// Verifica se a imagem foi carregada
			if (_ImagemMouseSobre != null)
			{
				// The previous hover texture is released first, and a null control leaves no hover
				// image.
				_ImagemMouseSobre = null; // Redefine a imagem
			}
			// verifica se existe controle grçafico
			if (ControleGrafico != null)
			{
				_ImagemMouseSobre = ControleGrafico._ContentManager.Load<Texture2D>(Imagem); // Importa a imagem do gráfico com o mouse em cima
			}
		}
		/// <summary>
		/// Importa a imagem do gráfico que será mostrado quando o mouse estiver com o botão esquerdo pressionado em cima
		/// </summary>
		/// <param name="Imagem">Imagem a ser carregada</param>
		/// <param name="ControleGrafico">Controle gráfico a ser utilizado</param>
		public void LoadImagemMouseDown(string Imagem, ctrlXNAControl ControleGrafico)
		{
			// Verifica se a imagem foi carregada
			if (_ImagemMouseDown != null)
			{
				// The previous pressed texture is released first, and a null control leaves no
				// pressed image.
				_ImagemMouseDown = null; // Redefine a imagem
			}
			// verifica se existe controle grçafico
			if (ControleGrafico != null)
			{
				_ImagemMouseDown = ControleGrafico._ContentManager.Load<Texture2D>(Imagem); // Importa a imagem do gráfico com o mouse clicado em cima
			}
		}
		#region Render...
		/// <summary>
		/// Plota o gráfico na área gráfica do usuário
		/// </summary>
		/// <param name="spriteBatch">Controlador XNA</param>
		public void Render(SpriteBatch spriteBatch)
		{
			// The disabled image is drawn only when the sprite is disabled and such an image
			// exists. A disabled sprite without one keeps drawing its normal states.
			if (_Enabled || _ImagemDisable == null) // Verifica se a imagem está habilitada ou não existe a imagem desabilitada
			{
				// Imagem normal
				if (!_MouseClicado || _ImagemMouseDown == null) // Verifica se o gráfico esteja habilitado e sem o mouse no gráfico ou não existe imagem do mouse clicado
				{
					if (_Imagem != null && _Plotar) // Verifica se a imagem habilitada sem o mouse no gráfico foi importada e se o gráfico está habilitado para ser plotado
					{
						// The hover image replaces the base image. The two are never drawn on top
						// of each other.
						if (!_MouseSobre || _ImagemMouseSobre == null) // Verifica se o mouse está em cima do gráfico ou não foi definido uma imagem para o mouse em cima
						{
							spriteBatch.Draw(_Imagem, // plota o gráfico invocado
											 _PosicaoPlotagem,
											 null,
											 _Cor,
											 0f,
											 Vector2.Zero,
											 _Escala,
											 _Efeito,
											 0f);
						}
					}
					// Imagem do mouse em cima
					if (_MouseSobre && _ImagemMouseSobre != null) // Verifica se o mouse está em cima e existe imagem do mouse em cima
					{
						spriteBatch.Draw(_ImagemMouseSobre, // plota o gráfico invocado
										 _PosicaoPlotagem,
										 null,
										 _Cor,
										 0f,
										 Vector2.Zero,
										 _Escala,
										 _Efeito,
										 0f);
					}
				}
				else
				{
				    
					// Imagem com o botão esquerdo do mouse pressionado
					if (_MouseClicado && _ImagemMouseDown != null) // Verifica se o mouse esteja clicado e o botão esquerdo pressionado
					{
						// The pressed image uses the same position, colour, scale and effect as
						// the other states, so switching state does not shift the sprite.
						spriteBatch.Draw(_ImagemMouseDown, // plota o gráfico invocado
										 _PosicaoPlotagem,
										 null,
										 _Cor,
										 0f,
										 Vector2.Zero,
										 _Escala,
										 _Efeito,
										 0f);
					}
				}
			}
			else
			{
			    
				// Imagem desabilitada
				if (_ImagemDisable != null && _Plotar) // Verifica se a imagem desabilitada foi importada e está habilitado o gráfico
				{
					spriteBatch.Draw(_ImagemDisable, // plota o gráfico invocado
									 _PosicaoPlotagem,
									 null,
									 _Cor,
									 0f,
									 Vector2.Zero,
									 _Escala,
									 _Efeito,
									 0f);
				}
			}
		}
#endregion
	    
		/// <summary>
		/// Verifica se o mouse está em cima do gráfico
		/// </summary>
		/// <param name="e">Parametros do mouse</param>
		/// <returns>True se o mouse estiver em cima do gráfico</returns>
		private bool MouseSobre(MouseEventArgs e)
		{
			// The hit test uses _PosicaoPlotagem, so alignment is already included. The edges are
			// inclusive: X from 80 to 120 for a centred 40 px sprite at X 100.
			return (_Imagem != null &&
					e.X >= _PosicaoPlotagem.X && // Verifica se o mouse está em cima do gráfico no Eixo X, Y e Horizontal e Vertical
					e.X <= _PosicaoPlotagem.X + (_Imagem.Width * _Escala.X) &&
					e.Y >= _PosicaoPlotagem.Y &&
					e.Y <= _PosicaoPlotagem.Y + (_Imagem.Height * _Escala.Y));
		}
		#region Eventos Mouse...
		/// <summary>
		/// Chamda quando o mouse é movido no gráfico
		/// </summary>
		/// <param name="sender">Controle gráfico</param>
		/// <param name="e">Parametros do mouse</param>
		/// <returns>Retorna true se o mouse estiver em cima do gráfico</returns>
		public bool MouseMove(object sender, MouseEventArgs e)
		{
			// Verifica se o gráfico está habilitado
			if (_Plotar)
			{
				// Hover is re-evaluated on every move, and the colour follows it so
				// SolidificarMouseSobre turns opaque while the mouse is over the sprite.
				_MouseSobre = MouseSobre(e); // Armazena se o mouse está em cima do gráfico
				AjustarCor(); // Ajsuta a cor do gráfico 
			}
			else
			{
				// A sprite that is not plotted never reports hover, so MouseDown and MouseUp
				// ignore it.
				_MouseSobre = false; // Redefine a variavel
			}
			return _MouseSobre; // Retorna se o mouse está em cima do gráfico 
		}

		/// <summary>
		/// Chamada ao pressionar o botão do mouse no gráfico
		/// </summary>
		/// <param name="sender">Controle gráfico</param>
		/// <param name="e">Parametros do mouse</param>
		/// <returns>Retorna true se o mouse estiver em cima do gráfico</returns>
		public bool MouseDown(object sender, MouseEventArgs e)
		{
		    try
		    {
		    	// Verifica se o mouse esteja em cima do gráfico e de o botão pressionado seja o esquerdo e se o mouse está sobre o gráfico e também se o gráfico esteja habilitado
		    	if (_MouseSobre && _Plotar && e.Button == MouseButtons.Left && _MouseSobre && _Enabled)
		    	{
		    		// The press point is recorded so callers can compare it with later mouse
		    		// positions through PosicaoMousePressionado.
		    		_MouseClicado = true; // Informa que o mouse está pressionado
		    		_PosicaoMousePressionado.X = e.X;
		    		_PosicaoMousePressionado.Y = e.Y;
		    		return true;
		    	}
		    }
		    catch
		    {
		    }
			return false; //Retorna falso, pois não estão atendidas as condições
		}

		/// <summary>
		/// Chamada ao soltar o botão do mouse no gráfico
		/// </summary>
		/// <param name="sender">Controle gráfico</param>
		/// <param name="e">Parametros do mouse</param>
		/// <returns>Retorna true se o mouse estiver em cima do gráfico</returns>
		public bool MouseUp(object sender, MouseEventArgs e)
		{
		    try
		    {
		    	// Verifica se o mouse esteja dentro do gráfico e se esteja habilitado
		    	if (_MouseSobre && _Plotar)
		    	{
		    		// Verifica se o mouse esteja pressionado e se o botão foi o esquerdo e se o gráfico esteja habilitado
		    		if (e.Button == MouseButtons.Left && _MouseClicado && _Enabled)
		    		{
		    			// The press flag is cleared before the event is raised, so a handler
		    			// reading MousePressionado sees false.
		    			_MouseClicado = false;
		    			InvokeOnClicado(); // Invoca o evento OnClicado
		    			_MouseClicado = false; // Informa que o mouse foi solto 
		    			return true;
		    		}
		    	}
		    	else
		    	{
		    		// Releasing outside the sprite drops the press without raising onClicado, so
		    		// dragging off cancels the click.
		    		_MouseClicado = false; // Informa que o mouse foi solto 
		    	}
		    }
		    catch
		    {
		    }
			return false; //Retorna falso, pois não estão atendidas as condições
	    
		}
		#endregion
	    
		/// <summary>
		/// Ajusta a cor do gráfico
		/// </summary>
		private void AjustarCor()
		{
			// Verifica se o mouse está em cima do gráfico e o tipo de plotagem ao estar em cima deve ser solida ou o tipo de plotagem é solida
			if ((_MouseSobre && _TransparenciaPlotagem == e_TransparenciaPlotagem.SolidificarMouseSobre) || _TransparenciaPlotagem == e_TransparenciaPlotagem.Solida)
			{
				// Full opacity: solid type, or hovering with SolidificarMouseSobre.
				_Cor = new Microsoft.Xna.Framework.Graphics.Color(255, 255, 255, 255); // Altera a cor na plotagem
			}
			else
			{
				// An alpha of 100 out of 255 is about 39% opacity, used when the sprite is not
				// being emphasized.
				_Cor = new Microsoft.Xna.Framework.Graphics.Color(255, 255, 255, 100); // Altera a cor na plotagem
			}
		}
	    
		/// <summary>
		/// Liberar a memória do gráficos
		/// </summary>
		public void Dispose()
		{
			if (_Imagem != null) // Verifica se a imagem foi carregada
			{
				_Imagem = null; // Libera a memória
			}
			if (_ImagemMouseDown != null) // Verifica se a imagem com o mouse clicado foi carregada
			{
				_ImagemMouseDown = null; // Libera a memória
			}
			if (_ImagemMouseSobre != null) // Verifica se a imagem com o mouse em cima foi carregada
			{
				_ImagemMouseSobre = null; // Libera a memória
			}
			if (_ImagemDisable != null) // Verifica se a imagem desabilitada foi carregada
			{
				_ImagemDisable = null; // Libera a memória
			}
	    
		}
	    
	    
		/// <summary>
		/// Mostra os tipos de alinhamento possíveis
		/// </summary>
		public enum e_Alinhamento
		{
			Esquerda = 0,
			Centro = 1,
			Direita = 2,
		}
	    
		/// <summary>
		/// Mostra os tipos de plotagem em relação ao mouse ficar sobre o gráfico
		/// </summary>
		public enum e_TransparenciaPlotagem
		{
			Solida = 0,
			Transparente = 1,
			SolidificarMouseSobre = 2,
		}
	}
}

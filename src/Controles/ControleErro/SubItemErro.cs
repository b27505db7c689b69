/*
 * Holds one text cell of an error list row, wrapped to the width of the column at its index in the
 * parent collection's Colunas and painted line by line in a fixed Arial 10 font. SetParent and
 * SetIndex supply the parent and index from outside; wrapping reads both, so no lines exist until
 * they are set, and Draw wraps lazily when text exists but no lines are cached. Setting Text
 * rewraps at once and asks the parent to repaint and its item to recompute its height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos;

namespace CALTETEC.Controles.ControleErro
{
	/// <summary>
	/// Classe que representa um subitem do controle do controle de erro
	/// </summary>
	class SubItemErro
	{
		private string _Text;
		/// <summary>
		/// Texto do subitem
		/// </summary>
		public string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				// Equal text returns early, so no rewrap or repaint happens; null is stored as an
				// empty string.
				if (value == _Text)
				{
					return;
				}
				if (value == null)
				{
					value = "";
				}
				_Text = value;
				this.QuebrarLinhas();
				if (_Parent != null)
				{
					this._Parent.ParentInvalidate();
					if (this._Parent.ItemParent != null)
					{
						this._Parent.ItemParent.RecalcularAltura();
					}
				}
			}
		}


		private int _Largura;
		/// <summary>
		/// Despite its name, this is the sum of the wrapped lines' heights; zero triggers a wrap,
		/// so with no parent or columns it stays zero and wraps again on every read.
		/// </summary>
		public int Largura
		{
			get
			{
				if (_Largura == 0)
				{
					this.QuebrarLinhas();
				}
				return _Largura;
			}
		}
		
		private ColecaoSubItemsErro _Parent;
		/// <summary>
		/// Item colocacao parent
		/// </summary>
		/// <param name="Parent"></param>
		public void SetParent(ColecaoSubItemsErro Parent)
		{
			_Parent = Parent;
		}
		private int _Index = -1;
		/// <summary>
		/// Indice em coleção parent
		/// </summary>
		/// <param name="Index"></param>
		public void SetIndex(int Index)
		{
			_Index = Index;
		}

		/// <summary>
		/// Construtor
		/// </summary>
		public SubItemErro()
		{
			_Text = "";
			_Linhas = new string[] { };
			_Index = -1;
			_Largura = 0;
		}

		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="Text">Texto</param>
		public SubItemErro(string Text):this()
		{
			_Text = Text;
		}

		private Font _Fonte = new Font("Arial", 10.0f, FontStyle.Regular);
		private string[] _Linhas;
		/// <summary>
		/// Desenhar o se subitem
		/// </summary>
		/// <param name="e">Graficos</param>
		/// <param name="Y">Posição índice</param>
		public void Draw(Graphics e, int Y)
		{
			if (_Parent == null)
			{
				return;
			}
			ColecaoColunas v_Colecao = this._Parent.Colunas;
			if (v_Colecao == null)
			{
				return;
			}
			if (_Index >= v_Colecao.Count)
			{
				return;
			}
			DadosColuna v_Coluna = v_Colecao[_Index];
			if (_Text != null)
			{
				if (_Text.Length > 0 && _Linhas.Length == 0)
				{
					this.QuebrarLinhas();
				}
			}

			int v_Yatual = Y;
			for (int i = 0; i < _Linhas.Length; i++)
			{
				TextRenderer.DrawText(e, _Linhas[i], _Fonte,new Point( v_Coluna.Dimensoes.X, v_Yatual),Color.Black);
				v_Yatual += TextRenderer.MeasureText(_Linhas[i], _Fonte).Height;
			}
		}

		/// <summary>
		/// Alguma coisa foi alterada na coluna
		/// </summary>
		public void ColunasAlteradas()
		{
			this.QuebrarLinhas();
		}
		
		private void QuebrarLinhas()
		{
			_Linhas = new string[] { };
			if (this._Parent == null)
			{
				return;
			}
			ColecaoColunas v_Colecao = this._Parent.Colunas;
			if (v_Colecao == null)
			{
				return;
			}

			List<string> v_Linhas = new List<string>();
			string v_LinhaAtual = "";
			int v_IndiceAntesEspaco = 0;
			int v_IndiceAntes = 0;
			if (v_Colecao.Count <= _Index)
			{
				return;
			}


			Rectangle v_Dimensoes = this._Parent.Colunas[_Index].Dimensoes;
			_Largura = 0;
			for (int i = 0; i < _Text.Length; i++)
			{
				
				// Each character is measured appended to the current line; only overflow on a
				// non-empty line breaks it, so a single character wider than the column still gets
				// its own line.
				Size v_TamanhoLinha =TextRenderer.MeasureText(v_LinhaAtual + _Text[i], _Fonte);
				
				if (v_TamanhoLinha.Width > v_Dimensoes.Width && v_LinhaAtual.Length > 0)
				{
					// With no space seen, the whole line is cut and i goes back one, so the loop's
					// increment brings the overflowing character back as the start of the next
					// line. Otherwise the cut is at the last space and work resumes after it; e.g.
					// if "ab cd" overflows at 'd', the lines are "ab" and "cd".
					if (v_IndiceAntesEspaco == 0)
					{
						v_IndiceAntesEspaco = v_LinhaAtual.Length;
						v_IndiceAntes = i - 1;
					}
					v_Linhas.Add( v_LinhaAtual.Substring(0, v_IndiceAntesEspaco).Trim());
					_Largura += TextRenderer.MeasureText( v_Linhas[v_Linhas.Count - 1], _Fonte).Height;
					i = v_IndiceAntes;
					v_IndiceAntesEspaco = 0;
					v_LinhaAtual = "";

				}
				else
				{
					if (_Text.Substring(i, 1) == " ")
					{
						v_IndiceAntesEspaco = v_LinhaAtual.Length;
						v_IndiceAntes = i;

						v_LinhaAtual += " ";

					}
					else
					{
						v_LinhaAtual += _Text[i];

					}

				}


			}
			// The text left after the loop becomes the last line, and its height is added too.
			if (v_LinhaAtual != "")
			{
				v_Linhas.Add(v_LinhaAtual.Trim());
				_Largura += TextRenderer.MeasureText(v_Linhas[v_Linhas.Count - 1], _Fonte).Height;
			}
			_Linhas = v_Linhas.ToArray();
		}
	}
}

/*
 * A text box for numbers that fill in from the right. Digit keys append to the digit string
 * _Valor, and every key press is suppressed, so only Formatar writes Text. Formatar divides _Valor
 * by 10 for each decimal place shown by the format. With "n" and two decimals, typing 1,2,3,4
 * displays 12.34. Minus and plus set the sign, and Value reads the displayed number back.
 */
using System;
using System.Globalization;

namespace CALTETEC.Controles
{
	class MeuText : System.Windows.Forms.TextBox
	{
		private string _Format;
		/// <summary>
		/// _Valor holds digits only; the sign is kept separately in _SinalPositivo.
		/// </summary>
		private string _Valor = "0";
		private bool _SinalPositivo;

		public MeuText()
		{
			_Format = "n";
			TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			_Valor = "0";
			KeyDown += new System.Windows.Forms.KeyEventHandler(MeuText_KeyDown);
			MouseUp += new System.Windows.Forms.MouseEventHandler(MeuText_MouseUp);
			_SinalPositivo = true;
			Formatar();
		}
		private void MeuText_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The caret is kept at the end, because input always extends the number from the
			// right.
			this.SelectionStart = this.Text.Length;
		}

		private void MeuText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			string Texto;
			Texto = this.TestarNumPad(e.KeyCode);
			// Numeric-keypad digits are appended here. The top-row digits are caught by the key
			// codes 48 to 57 just below.
			if (Texto != "") { _Valor += Texto; Formatar(); }
			if (e.KeyValue >= 48 & e.KeyValue <= 57)
			{
				_Valor += Convert.ToChar(e.KeyValue);
				Formatar();
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Back)
			{
				// Removing the last digit leaves "0", so the string is never empty.
				if (_Valor.Length > 1)
				{
					_Valor = _Valor.Substring(0, _Valor.Length - 1);
				}
				else
				{
					_Valor = "0";
				}
				Formatar();
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				_Valor = "0";
				Formatar();
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.OemMinus | e.KeyCode == System.Windows.Forms.Keys.Subtract)
			{
				_SinalPositivo = false;
				Formatar();
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Add | e.KeyCode == System.Windows.Forms.Keys.Oemplus)
			{
				_SinalPositivo = true;
				Formatar();
			}

			// Suppressing every key stops the TextBox from inserting characters itself.
			e.SuppressKeyPress = true;
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this.SelectionStart = this.Text.Length;
		}

		[System.ComponentModel.Browsable(true)]
		public string Formato
		{
			get { return _Format; }
			set
			{
				_Format = value;
				Formatar();
			}
		}

		[System.ComponentModel.Browsable(false)]
		public double Value
		{
			get { return RetirarCaracteres(this.Text); }
		}
		public double RetirarCaracteres(string Texto)
		{
			int Contador;
			string Retorno;
			Retorno = "";
			// Only digits, comma, dot and signs are kept, so a currency symbol is dropped.
			// double.Parse reads the rest with the current culture, including group separators.
			for (Contador = 0; Contador < Texto.Length; Contador++)
			{
				if (this.ENumero(Texto.Substring(Contador, 1)) || Texto.Substring(Contador, 1) == "," || Texto.Substring(Contador, 1) == "." || Texto.Substring(Contador, 1) == "+" || Texto.Substring(Contador, 1) == "-")
				{
					Retorno += Texto.Substring(Contador, 1);
				}
			}
			if (Retorno == "") Retorno = "0";
			return double.Parse(Retorno);
		}

		private string TestarNumPad(System.Windows.Forms.Keys Tecla)
		{
			switch (Tecla)
			{
				case System.Windows.Forms.Keys.NumPad0:
					return "0";
				case System.Windows.Forms.Keys.NumPad1:
					return "1";
				case System.Windows.Forms.Keys.NumPad2:
					return "2";
				case System.Windows.Forms.Keys.NumPad3:
					return "3";
				case System.Windows.Forms.Keys.NumPad4:
					return "4";
				case System.Windows.Forms.Keys.NumPad5:
					return "5";
				case System.Windows.Forms.Keys.NumPad6:
					return "6";
				case System.Windows.Forms.Keys.NumPad7:
					return "7";
				case System.Windows.Forms.Keys.NumPad8:
					return "8";
				case System.Windows.Forms.Keys.NumPad9:
					return "9";
				default:
					return "";
			}
		}

		private void Formatar()
		{
			string Texto;
			double x;
			int Pontuacao;
			int Contador;
			// Inicia-se a variável de controle da conversão
			Texto = Convert.ToInt64("0").ToString(_Format);
			x = 1;

			// verifica-se a primeira ocorrência do símbolo separador da
			// parte decimal do número e busca-se a quantidade de casas
			// você amplia o valor inserido no campo por 10 para cada casa
			Pontuacao = Texto.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
			// Currency formats use the currency decimal separator instead of the number one.
			if (Texto.IndexOf(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol) >= 0) Pontuacao = Texto.IndexOf(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
			if (Pontuacao >= 0)
			{
				Pontuacao++;
				// The characters after the separator are counted. Two of them make x = 100.
				Pontuacao = Texto.Substring(Pontuacao, Texto.Length - Pontuacao).Length;
				for (Contador = 0; Contador < Pontuacao; Contador++)
				{
					x = x * 10;
				}
			}
			// Converte-se o valor digitado, este deve ser apenas os dígitos
			// do número
			Texto = _Valor;
			if (!_SinalPositivo) Texto = "-" + _Valor;
			// While the text exceeds MaxLength, the last digit is dropped and the text is
			// formatted again.
			while (true)
			{
				this.Text = (Convert.ToDouble(Texto) / x).ToString(_Format);
				if (this.Text.Length > this.MaxLength)
					Texto = Texto.Substring(0, Texto.Length - 1);
				else
					break;
			}
			// The digits that fit are stored back, without the minus sign.
			_Valor = _SinalPositivo ? Texto : Texto.Substring(1);
			this.SelectionStart = this.Text.Length;
		}
		private bool ENumero(string Caracter)
		{
			return Caracter == "0" | Caracter == "1" | Caracter == "2" | Caracter == "3" | Caracter == "4" | Caracter == "5" | Caracter == "6" | Caracter == "7" | Caracter == "8" | Caracter == "9";
		}

		public void SetarValor(string Valor)
		{
			string Value;
			int Contador;
			Value = "";
			// Only digits are kept, so "12,5" becomes "125", which displays as 1.25 when the
			// format has two decimals. The sign is left as it was.
			for (Contador = 0; Contador < Valor.Length; Contador++)
			{
				if (ENumero(Valor.Substring(Contador, 1)))
				{
					Value += Valor.Substring(Contador, 1);
				}
			}
			if (Value == "") Value = "0";
			_Valor = Value;
			Formatar();
		}
	}
}

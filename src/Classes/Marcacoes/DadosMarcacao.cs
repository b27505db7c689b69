using System;
using System.Collections.Generic;
using System.Data;
using CALTETEC.Classes.Calculos;

namespace CALTETEC.Classes.Marcacoes
{
	/// <summary>
	/// Contém os dados para identificar uma marcação
	/// </summary>
	internal class DadosMarcacao
	{
		private long _Numero;
		/// <summary>
		/// Numero da marcação
		/// </summary>
		public long Numero
		{
			get
			{
				return _Numero;
			}
			set
			{
				_Numero = value;
			}
		}
		private string _TextoOriginal;
		/// <summary>
		/// Texto original da marcação
		/// </summary>
		public string TextoOriginal
		{
			get
			{
				return _TextoOriginal;
			}
			set
			{
				_TextoOriginal = value;
			}
		}
		/// <summary>
		/// Texto para exibição
		/// </summary>
		public string Texto
		{
			get
			{
				// In Droga mode the text is split on '-' and the inner parts are joined with
				// spaces, but the last part is appended without one; e.g. "A-B-C" gives "AB C".
				if (!_Droga)
				{
					return _TextoOriginal;
				}
				else
				{
					// A null original text throws here; the constructors set it to an empty
					// string, but the setter and Carregar can change it.
					string[] v_Partes = _TextoOriginal.Split(new string[] { "-" }, StringSplitOptions.None);
					string Txt = "";
					for (int i = 0; i < v_Partes.Length; i++)
					{
						if (i > 0 && i < v_Partes.Length - 1)
						{
							Txt += " ";
						}
						Txt += v_Partes[i];
					}
					return Txt;
				}
			}
		}
		private float _Tempo;
		/// <summary>
		/// Tempo da marcação
		/// </summary>
		public float Tempo
		{
			get
			{
				return _Tempo;
			}
			set
			{
				_Tempo = value;
			}
		}
		private string _Observacao;
		/// <summary>
		/// Observação
		/// </summary>
		public string Observacao
		{
			get
			{
				return _Observacao;
			}
			set
			{
				_Observacao = value;
			}
		}
		private bool _Droga;
		/// <summary>
		/// Indica que a marcação é endovenosa
		/// </summary>
		public bool Droga
		{
			get
			{
				return _Droga;
			}
			set
			{
				_Droga = value;
			}
		}
        /// <summary>
        /// Construtor
        /// </summary>
        public DadosMarcacao()
		{
			_Numero = 0;
			_TextoOriginal = "";
			_Tempo = 0;
			_Observacao = "";
            _Droga = false;
		}

		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="Numero"></param>
		/// <param name="Letra"></param>
		/// <param name="Tempo"></param>
		public DadosMarcacao(long Numero, string Letra, float Tempo) :
			this()
		{
			_Numero = Numero;
			_TextoOriginal = Letra;
			_Tempo = Tempo;
			// The base constructor already sets these; Droga stays false from it.
			_Observacao = "";
		}
		/// <summary>
		/// Construtor
		/// </summary>
		/// <param name="Numero"></param>
		/// <param name="Letra"></param>
		/// <param name="Tempo"></param>
		/// <param name="Observacao"></param>
		public DadosMarcacao(long Numero, string Letra, float Tempo, string Observacao):this(Numero, Letra,Tempo)
		{
			_Observacao = Observacao;
		}
		/// <summary>
		/// Copia
		/// </summary>
		/// <param name="Marcacao"></param>
		public void CopyTo(DadosMarcacao Marcacao)
		{
			Marcacao.TextoOriginal = _TextoOriginal;
			Marcacao.Numero = _Numero;
			Marcacao.Observacao = _Observacao;
			Marcacao.Tempo = _Tempo;
            // Every field is copied, so Clone gives an independent copy with the same values.
            Marcacao.Droga = _Droga;
        }
		/// <summary>
		/// Clona
		/// </summary>
		/// <returns></returns>
		public DadosMarcacao Clone()
		{
			DadosMarcacao v_Retornar = new DadosMarcacao();
			this.CopyTo(v_Retornar);
			return v_Retornar;
		}

		/// <summary>
		/// Persiste em memória
		/// </summary>
		/// <param name="Rows"></param>
		public void Salvar(DataRowCollection Rows)
		{
			if (Rows != null)
			{

				// Time is stored as whole thousandths converted to text, e.g. 1.2345 becomes
				// "1234"; Carregar divides by 1000 to read it back.
				Rows.Add(new object[] { _Numero, _TextoOriginal, Convert.ToInt64((_Tempo * 1000.0f)).ToString(), _Observacao,_Droga });
			}
		}
		/// <summary>
		/// Carrega a persistência
		/// </summary>
		/// <param name="Row"></param>
		public void Carregar(DataRow Row)
		{
			object v_Retornar;
			// Each field is changed only when the row has a value for it, so missing columns keep
			// the current values.
			v_Retornar = clTreeNode.BuscarValor(Row, "numero");
			if (v_Retornar != null)
			{
				_Numero = Convert.ToInt64(v_Retornar);
			}
			v_Retornar = clTreeNode.BuscarValor(Row, "texto");
			if (v_Retornar != null)
			{
				_TextoOriginal = v_Retornar.ToString();
			}
			v_Retornar = clTreeNode.BuscarValor(Row, "tempo");
			if (v_Retornar != null)
			{
				_Tempo = Convert.ToSingle(v_Retornar) / 1000.0f;
			}
			v_Retornar = clTreeNode.BuscarValor(Row, "observacao");
			if (v_Retornar != null)
			{
				_Observacao = v_Retornar.ToString();
			}

            v_Retornar = clTreeNode.BuscarValor(Row, "droga");
            if (v_Retornar != null)
            {
                _Droga = Convert.ToBoolean(v_Retornar);
            }
        }

		public override string ToString()
		{
			string t = "Número: " + _Numero.ToString();
			t += "\r\nLetra: " + _TextoOriginal;
			t += "\r\nTempo: " + _Tempo.ToString();
			t += "\r\nObservações: " + _Observacao;
			// Droga is not included in this text.
			return t;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.IO;
using CALTETEC.Classes.Criptografia;

namespace CALTETEC.Classes.AbrirArquivos
{
	/// <summary>
	/// Classe que irá representar a coleção de informações de um trecho do experimento.
	/// </summary>
	public class ColecaoInfExperimento : System.Collections.CollectionBase
	{
		/// <summary>
		/// One experiment's segments: TotalPontosTrecho and TempoInicialTrechos are parallel arrays
		/// and must stay the same length for Salvar.
		/// </summary>
		public class Informacoes
		{
			/// <summary>
			/// Array de pontos de cada trecho do experimento.
			/// </summary>
			public Int64[] TotalPontosTrecho;
			/// <summary>
			/// Array de tempos iniciais de cada trecho do experimento.
			/// </summary>
			public float[] TempoInicialTrechos;
			/// <summary>
			/// Indica se este experimento é de cálculo ou não.
			/// </summary>
			public bool Calculo;
			/// <summary>
			/// Cria um objeto da classe Informações.
			/// </summary>
			public Informacoes()
			{
				TotalPontosTrecho = new Int64[0];
				TempoInicialTrechos = new float[0];
				Calculo = false;
			}

			/// <summary>
			/// Adiciona um array de pontos na variável TotalPontosTrechos.
			/// </summary>
			/// <param name="Pontos">Pontos do trecho do experimento</param>
			public void AdicionarArray(Int64 Pontos)
			{
				// Grows the array by one on each call, copying the whole array, so adding n
				// segments costs O(n²).
				Int64[] _TotalPontos;
				if (TotalPontosTrecho == null)
					_TotalPontos = new Int64[1];
				else
				{
					_TotalPontos = new Int64[TotalPontosTrecho.Length + 1];
					TotalPontosTrecho.CopyTo(_TotalPontos, 0);
				}
				_TotalPontos[_TotalPontos.Length - 1] = Pontos;

				TotalPontosTrecho = _TotalPontos;
			}
			/// <summary>
			/// Adiciona um array de tempo incial na variável TempoInicialTrechos.
			/// </summary>
			/// <param name="TempoInicial">Tempo inicial do trecho do experimento</param>
			public void AdicionarArray(float TempoInicial)
			{
				float[] _TempoInicialTrechos;
				if (TempoInicialTrechos == null)
					_TempoInicialTrechos = new float[1];
				else
				{
					_TempoInicialTrechos = new float[TempoInicialTrechos.Length + 1];
					TempoInicialTrechos.CopyTo(_TempoInicialTrechos, 0);
				}
				_TempoInicialTrechos[_TempoInicialTrechos.Length - 1] = TempoInicial;

				TempoInicialTrechos = _TempoInicialTrechos;
			}

			/// <summary>
			/// <para>Converte os dados para uma string xml criptografando-a.</para>
			/// </summary>
			internal string Salvar(string Senha)
			{
				string XML = "";
				DataSet DadosExperimento = new DataSet();
				DadosExperimento.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaInformacoesExperimento.xsd"));

				// Relies on TempoInicialTrechos being at least as long as TotalPontosTrecho, or
				// indexing throws.
				for (int Contador = 0; Contador < TotalPontosTrecho.Length; Contador++)
					DadosExperimento.Tables[0].Rows.Add(
						TotalPontosTrecho[Contador].ToString(),
						TempoInicialTrechos[Contador].ToString());

				XML += DadosExperimento.GetXml();
				DadosExperimento.Dispose();
				DadosExperimento = null;
				// Password is used both as key and as the second crypto argument.
				return Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.CriptografarParaByte(XML, Senha, Senha));
			}
			/// <summary>
			/// Descriptografa a string em XML e armazena os dados na classe.
			/// </summary>
			/// <param name="Dados">String criptografada</param>
			public void Carregar(string Dados, string Senha)
			{
				byte[] DadosB = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
				MemoryStream ms = new MemoryStream(Criptografia.Criptografia.DescriptografarParaBytes(DadosB, Senha, Senha));
				DataSet DadosExperimento = new DataSet();
				DadosExperimento.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaInformacoesExperimento.xsd"));
				DadosExperimento.ReadXml(ms);

				// Replaces both arrays entirely; Calculo and the stored total are not restored
				// here but by the caller.
				TotalPontosTrecho = new Int64[DadosExperimento.Tables[0].Rows.Count];
				TempoInicialTrechos = new float[TotalPontosTrecho.Length];

				for (int Contador = 0; Contador < DadosExperimento.Tables[0].Rows.Count; Contador++)
				{
					TotalPontosTrecho[Contador] = Convert.ToInt64(DadosExperimento.Tables[0].Rows[Contador]["totalpontostrechos"]);
					TempoInicialTrechos[Contador] = Convert.ToSingle(DadosExperimento.Tables[0].Rows[Contador]["tempoinicialtrechos"]);
				}
			}

			/// <summary>
			///  Variavel armazena o valor de TotalPontos.
			/// </summary>
			private Int64 _TotalPontos;
			/// <summary>
			/// Modifica o valor da variavel _TotalPontos.
			/// </summary>
			/// <param name="Total">Numero de Pontos</param>
			public void SetTotalPontos(Int64 Total)
			{				
					_TotalPontos = Total;
			}

			/// <summary>
			/// Retorna o total de pontos do experimento. <para>Retorna a soma dos pontos de cada trecho caso não seja experimento de cálculo!</para>
			/// </summary>
			public Int64 TotalPontos()
			{
				// Calculated experiments report the value from SetTotalPontos; others report the
				// segment sum, e.g. {100, 250} gives 350.
				if (Calculo)
					return _TotalPontos;
				else
				{
					Int64 _TotalPontos = 0;
					for (int Contador = 0; Contador < TotalPontosTrecho.Length; Contador++)
						_TotalPontos += TotalPontosTrecho[Contador];
					return _TotalPontos;
				}
			}
		}

		public Informacoes this[int index]
		{
			get
			{
				return (Informacoes)List[index];
			}
		}

		public Informacoes Add(Informacoes Dados)
		{
			List.Add(Dados);
			return Dados;
		}

		public override string ToString()
		{
			return base.ToString();
		}

		/// <summary>
		///<para>Converte os dados para uma string xml criptografando-a.</para>
		/// </summary>
		/// <returns>String xml criptografada.</returns>
		public string Salvar(string Senha)
		{
			// The outer document gets an explicit XML declaration before encryption, unlike the
			// inner per-experiment XML.
			string XML = "<?xml version=\"1.0\" standalone=\"yes\"?>\r\n";
			DataSet DadosExperimento = new DataSet();
			DadosExperimento.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaExperimento.xsd"));
			// Each row nests the experiment's own encrypted segment XML, so loading must decrypt
			// twice with the same password.
			foreach (Informacoes Experimento in List)
				DadosExperimento.Tables[0].Rows.Add(
					Experimento.Salvar(Senha),
					Experimento.Calculo.ToString(),
					Experimento.TotalPontos().ToString());

			XML += DadosExperimento.GetXml();
			DadosExperimento.Dispose();
			DadosExperimento = null;

			XML = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.CriptografarParaByte(XML, Senha, Senha));
			return XML;
		}

		private string RemoverNulos(string Linha)
		{
			// Steps back two characters at a time from the end and cuts the string two past the
			// first non-null character found, trimming trailing null padding.
			for (int cont = Linha.Length - 1; cont >= 0; cont -= 2)
			{
				if (Linha.Substring(cont, 1) != "\0")
				{
					if (cont + 2 >= Linha.Length)
						break;
					Linha = Linha.Substring(0, cont + 2);
					break;
				}
			}
			return Linha;
		}
		/// <summary>
		/// Descriptografa a string em XML e armazena os dados na classe.
		/// </summary>
		/// <param name="Dados">String criptografada</param>
		public void Carregar(string Dados, string Senha)
		{
			// Cleared first so a null or empty input leaves an empty collection rather than stale
			// entries.
			List.Clear();
			if (Dados == null || Dados == "")
				return;
			byte[] DadosB = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
			MemoryStream ms = new MemoryStream(Criptografia.Criptografia.DescriptografarParaBytes(DadosB, Senha, Senha));
			DataSet DadosExperimento = new DataSet();
			DadosExperimento.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaExperimento.xsd"));
			DadosExperimento.ReadXml(ms);

			for (int Contador = 0; Contador < DadosExperimento.Tables[0].Rows.Count; Contador++)
			{
				Informacoes Informacoes = new Informacoes();
				Informacoes.Carregar(DadosExperimento.Tables[0].Rows[Contador]["informacoes"].ToString(), Senha);
				Informacoes.Calculo = bool.Parse(DadosExperimento.Tables[0].Rows[Contador]["calculo"].ToString());
				// The saved total is always restored, but TotalPontos only returns it when Calculo
				// is true.
				Informacoes.SetTotalPontos(Int64.Parse(DadosExperimento.Tables[0].Rows[Contador]["totalpontos"].ToString()));
				Add(Informacoes);
			}
		}
	}
}

/*
 * Adds experiment information to a file entry. Every constructor creates an empty collection. It
 * is read from the "informacoesexperimento" column, using the password, and saved as the sixth
 * value of the row.
 */
using System.Data;

namespace CALTETEC.Classes.AbrirArquivos
{
	class DadosExperimento : DadosArquivo
	{
		private ColecaoInfExperimento _InformacoesExperimento;

		public DadosExperimento(string Nome)
			: base(Nome)
		{
			IniciarVariaveis();
		}
		public DadosExperimento(string Caminho, bool Arquivo)
			: base(Caminho, Arquivo)
		{
			IniciarVariaveis();
		}
		public DadosExperimento(string Caminho, bool CarregarNaMemoria, bool Arquivo)
			: base(Caminho, CarregarNaMemoria, Arquivo)
		{
			IniciarVariaveis();
		}
		private void IniciarVariaveis()
		{
			_InformacoesExperimento = new ColecaoInfExperimento();
		}

		public ColecaoInfExperimento InformacoesExperimento
		{
			get { return _InformacoesExperimento; }
		}

		public override void Carregar(DataRow Dados, string Senha)
		{
			// The base fields load first. The information column is then read only when it is
			// present.
			base.Carregar(Dados, Senha);
			if (ExisteColuna(Dados, "informacoesexperimento"))
				_InformacoesExperimento.Carregar(Dados["informacoesexperimento"].ToString(), Senha);

		}
		internal override void Salvar(DataSet Dataset, string Pasta, string Senha)
		{
			DataRowCollection Dados;
			Dados = Dataset.Tables[0].Rows;
			// This row matches the base row except that the sixth value holds the serialized
			// information.
			Dados.Add(new object[7] { _NomeArquivo, _CarregarNaMemoria.ToString(), _Arquivo.ToString(), _TipoArquivo.ToString(), _TotalCanais.ToString(), _InformacoesExperimento.Salvar(Senha), Caminho});
		}
	}
}

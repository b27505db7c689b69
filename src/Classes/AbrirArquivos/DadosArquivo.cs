/*
 * Holds the settings of one file entry: its name, folder, load-into-memory flag, file flag, type
 * and channel count. The two-argument constructor splits a backslash path into folder and name.
 * Carregar fills the fields from a DataRow and changes only those whose column is present. Salvar
 * appends the same fields as one seven-value row to the first table of a DataSet.
 */
using System;
using System.Data;

namespace CALTETEC.Classes.AbrirArquivos
{
	class DadosArquivo : IDisposable
	{
		protected bool _CarregarNaMemoria;
		protected string _NomeArquivo;
		protected bool _Arquivo;
		protected CALTETEC.Constantes.Enumeracoes.e_TipoArquivos _TipoArquivo;
		protected int _TotalCanais;
		protected string _Caminho;

		public DadosArquivo(string Nome)
		{
			_CarregarNaMemoria = false;
			_NomeArquivo = Nome;
			_Arquivo = true;
			_Caminho = "";
			_TotalCanais = 0;
		}
		public DadosArquivo(string Caminho, bool Arquivo)
		{
			string[] Pasta;
			int Contador;
			// Example: "C:\dados\ensaio.txt" gives Pasta {"C:", "dados", "ensaio.txt"}, so the
			// name is "ensaio.txt" and _Caminho is "C:\dados". A path with no backslash leaves
			// _Caminho "", and a trailing backslash leaves the name "".
			Pasta = Caminho.Split(new String[] { "\\" }, StringSplitOptions.None);
			_CarregarNaMemoria = false;
			_NomeArquivo = Pasta[Pasta.Length - 1];
			_Arquivo = Arquivo;
			_Caminho = "";
			for (Contador = 0; Contador < Pasta.Length - 1; Contador++)
			{
				// The separator goes between parts only, so the folder never ends with a
				// backslash.
				if (Contador > 0) _Caminho += "\\";
				_Caminho += Pasta[Contador];
			}
			_TotalCanais = 0;
		}
		public DadosArquivo(string Caminho, bool CarregarNaMemoria, bool Arquivo)
			: this(Caminho, Arquivo)
		{
			_CarregarNaMemoria = CarregarNaMemoria;
		}

		//Parametros de configuração do arquivo
		public bool CarregarNaMemoria
		{
			get { return _CarregarNaMemoria; }
			set { _CarregarNaMemoria = value; }
		}
		public string NomeArquivo
		{
			get { return _NomeArquivo; }
			set { _NomeArquivo = value; }
		}
		public bool Arquivo
		{
			get { return _Arquivo; }
			set { _Arquivo = value; }
		}
		public CALTETEC.Constantes.Enumeracoes.e_TipoArquivos TipoArquivo
		{
			get { return _TipoArquivo; }
			set { _TipoArquivo = value; }
		}
		public int TotalCanais
		{
			get { return _TotalCanais; }
			set { _TotalCanais = value; }
		}
		public string Caminho
		{
			get { return _Caminho; }
			set { _Caminho = value; }
		}

		public virtual void Carregar(DataRow Dados, string Senha)
		{
			// Missing columns keep their current values. bool.Parse, Enum.Parse and int.Parse
			// throw on text they cannot read.
			if (ExisteColuna(Dados, "nomearquivo"))
				_NomeArquivo = Dados["nomearquivo"].ToString();
			if (ExisteColuna(Dados, "carregarnamemoria"))
				_CarregarNaMemoria = bool.Parse(Dados["carregarnamemoria"].ToString());
			if (ExisteColuna(Dados, "arquivo"))
				_Arquivo = bool.Parse(Dados["arquivo"].ToString());
			if (ExisteColuna(Dados, "tipoarquivo"))
				_TipoArquivo = (CALTETEC.Constantes.Enumeracoes.e_TipoArquivos)Enum.Parse(typeof(CALTETEC.Constantes.Enumeracoes.e_TipoArquivos), Dados["tipoarquivo"].ToString());
			if (ExisteColuna(Dados, "totalcanais"))
				_TotalCanais = int.Parse(Dados["totalcanais"].ToString());
			if (ExisteColuna(Dados, "pasta"))
			{
				_Caminho = Dados["pasta"].ToString();
			}
		}
		protected bool ExisteColuna(DataRow Dados, string Coluna)
		{
			int Contador;
			// Column names are compared case-insensitively by lowercasing both sides.
			for (Contador = 0; Contador < Dados.Table.Columns.Count; Contador++)
			{
				if (Dados.Table.Columns[Contador].ColumnName.ToLower() == Coluna.ToLower())
					return true;
			}
			return false;
		}
		internal void Salvar(DataSet Dataset, string Senha)
		{
			Salvar(Dataset, "", Senha);
		}
		internal virtual void Salvar(DataSet Dataset, string Pasta,string Senha)
		{
			DataRowCollection Dados;
			Dados = Dataset.Tables[0].Rows;
			// The order must match the columns of table 0: name, memory flag, file flag, type,
			// channel count, experiment information (empty here) and folder.
			Dados.Add(new object[7] { _NomeArquivo, _CarregarNaMemoria.ToString(), _Arquivo.ToString(), _TipoArquivo.ToString(), _TotalCanais.ToString(), "", Caminho});
		}

		#region IDisposable Members

		public void Dispose()
		{

		}

		#endregion
	}
}

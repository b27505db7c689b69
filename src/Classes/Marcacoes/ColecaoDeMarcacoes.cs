using System;
using System.Collections;
using System.Data;
using System.IO;

namespace CALTETEC.Classes.Marcacoes
{
    /// <summary>
    /// Marcações de um canal, na ordem em que estão na lista. Salvar devolve o XML de uma tabela
    /// "marcacao" (uma linha por marcação, como DadosMarcacao.Salvar a escreve) e Carregar lê esse
    /// XML de volta.
    /// </summary>
    internal class ColecaoDeMarcacoes : CollectionBase, IDisposable
    {
        public DadosMarcacao this[int index]
        {
            get { return (DadosMarcacao)List[index]; }
            set { List[index] = value; }
        }

        public int Add(DadosMarcacao Marcacao)
        {
            return List.Add(Marcacao);
        }

        public void Insert(int index, DadosMarcacao Marcacao)
        {
            List.Insert(index, Marcacao);
        }

        /// <summary>
        /// A mesma estrutura para salvar e carregar; a ordem das colunas é a de
        /// DadosMarcacao.Salvar.
        /// </summary>
        private static DataSet CriarDataSet()
        {
            DataSet Dados = new DataSet("marcacoes");
            DataTable Tabela = Dados.Tables.Add("marcacao");
            Tabela.Columns.Add("numero", typeof(long));
            Tabela.Columns.Add("texto", typeof(string));
            Tabela.Columns.Add("tempo", typeof(string));
            Tabela.Columns.Add("observacao", typeof(string));
            Tabela.Columns.Add("droga", typeof(bool));
            return Dados;
        }

        /// <summary>
        /// Retorna as marcações como texto XML
        /// </summary>
        public object Salvar()
        {
            DataSet Dados = CriarDataSet();
            foreach (DadosMarcacao Marcacao in List)
            {
                Marcacao.Salvar(Dados.Tables[0].Rows);
            }
            string Texto = Dados.GetXml();
            Dados.Dispose();
            return Texto;
        }

        /// <summary>
        /// Troca as marcações pelas do texto gerado por Salvar. Texto vazio deixa a lista vazia.
        /// </summary>
        public void Carregar(string Texto)
        {
            Clear();
            if (Texto == null || Texto.Trim() == "")
                return;

            DataSet Dados = CriarDataSet();
            Dados.ReadXml(new StringReader(Texto), XmlReadMode.IgnoreSchema);
            foreach (DataRow Linha in Dados.Tables[0].Rows)
            {
                DadosMarcacao Marcacao = new DadosMarcacao();
                Marcacao.Carregar(Linha);
                List.Add(Marcacao);
            }
            Dados.Dispose();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}

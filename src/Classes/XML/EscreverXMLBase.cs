//
// Classe que Grava XML usando DataSet
//

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace CALTETEC.Classes.XML
{
    /// <summary>
    /// Holds one DataSet bound to a file path; a table is selected through Tabela and a single
    /// record cursor (_Registro, _EOF) moves over its rows.
    /// </summary>
    public class EscreverXMLBase
    {
        #region Eventos
        #region Criando Arquivo
        public delegate void CriarArquivoHandler(object Objeto, EventoCriarArquivo e);
        public class EventoCriarArquivo : EventArgs
        {
            string _Caminho;
            public EventoCriarArquivo(string Caminho)
            {
                _Caminho = Caminho;
            }
            public string Caminho
            {
                get
                {
                    return _Caminho;
                }
            }
        }
        public event CriarArquivoHandler CriarArquivo;
        /// <summary>
        /// Any exception thrown by a subscriber is swallowed, so a failing handler never stops the
        /// caller.
        /// </summary>
        protected void CriandoArquivo(object Objeto)
        {
            try
            {
                if (CriarArquivo != null)
                {
                    CriarArquivo.Invoke(Objeto, new EventoCriarArquivo(_Caminho));
                }
            }
            catch
            {
            }
        }
        #endregion
        #endregion

        #region Classe Colunas
        public class Colunas : System.Collections.CollectionBase
        {
            public class DadosColunas
            {
                string _Coluna;
                Type _Tipo;


                public DadosColunas(string Coluna)
                    : this(Coluna, Type.GetType("System.String"))
                {

                }
                public DadosColunas(string Coluna, Type Tipo)
                {
                    _Coluna = Coluna;
                    _Tipo = Tipo;
                }


                // Retorna o nome da coluna
                public string Coluna
                {
                    get
                    {
                        return _Coluna;
                    }
                    set
                    {
                        _Coluna = value;
                    }
                }
                // Retorna o tipo da coluna
                public Type Tipo
                {
                    get
                    {
                        return _Tipo;
                    }
                    set
                    {
                        _Tipo = value;
                    }
                }
            }

            public DadosColunas this[int index]
            {
                get
                {
                    return (DadosColunas)List[index];
                }
                set
                {
                    List[index] = value;
                }
            }

            public void Add(DadosColunas Dados)
            {
                List.Add(Dados);
            }
        }

        #endregion

        #region Variaveis Locais
        protected DataSet _dataSet;
        protected string _Caminho;
        protected string _Tabela;
        protected int _Registro;
        bool _EOF;
        #endregion


        // Extensao do arquivo criado, a tabela .xsd tem sempre o mesmo nome do arquivo que esta sendo criado
        private string _Extensao = ".xls";
        // Construtor 
        public EscreverXMLBase(string Caminho)
        {
            _Caminho = Caminho;
            _Registro = 0;
            _Tabela = null;
            try
            {
                _dataSet = new DataSet();
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        // Seta ou Retorna o nome da Tabela selecionada
        public string Tabela
        {
            get
            {
                return _Tabela;
            }
            set
            {
                // Selecting a table always resets the cursor to the first record and clears the
                // end flag.
                _Tabela = value;
                _Registro = 0;
                _EOF = false;
            }
        }
        // Seta ou retorna o numero do registro selecionado
        public int Registro
        {
            get
            {
                return _Registro;
            }
            set
            {
                // Negative values are clamped to 0; there is no upper bound check, so a value past
                // Count fails only when Retornar or Setar reads the row.
                _Registro = value;
                if (value < 0) _Registro = 0;
            }
        }
        // Retorna o numero de registros da tabela atual
        public int Count
        {
            // Throws if _Tabela names a table not present in the DataSet.
            get { if (_Tabela != null) return _dataSet.Tables[_Tabela].Rows.Count; return 0; }
        }

        // Extensao do arquivo criado devera ser passada antes de Carregar(); ou Salvar();
        public string Extensao
        {
            get
            {
                return _Extensao;
            }
            set
            {
                _Extensao = value;
            }
        }


        // Leitura do XML
        public virtual void Carregar()
        {
            Carregar(_Caminho);
        }
        public virtual void Carregar(string Caminho)
        {
            _dataSet.ReadXml(Caminho);
            // The schema path is derived by swapping the extension, e.g. "C:\Dados\Teste.xls"
            // becomes "C:\Dados\Teste.xsd".
            _dataSet.ReadXmlSchema(Path.ChangeExtension(Caminho, ".xsd"));
        }
        // Grava o XML
        public virtual void Salvar()
        {
            Salvar(_Caminho);
        }
        public virtual void Salvar(string Caminho)
        {
            try
            {
                _dataSet.WriteXml(Caminho);
            }

            catch (Exception e)
            {
                throw e;
            }
        }

        #region Funcoes de Itens do Arquivo XML


        // Primeiro Registro
        public virtual void PrimeiroRegistro()
        {
            _Registro = 0;
            _EOF = false;
        }
        // Ultimo Registro
        public virtual void UltimoRegistro()
        {
            // On an empty table the record stays where it was instead of becoming -1.
            if (Count > 0) _Registro = Count - 1;
            _EOF = false;
        }
        // Registro Anterior
        public virtual void RegistroAnterior()
        {
            if (_Registro > 0) _Registro--;
            _EOF = false;
        }
        // Proximo Registro
        public virtual void ProximoRegistro()
        {
            // Moving past the last row does not advance the index; it only raises the end flag, so
            // the cursor keeps pointing at the last valid row.
            if (_Registro < Count - 1) _Registro++;
            else _EOF = true;
        }
        // Posiciona-se no inicio do arquivo.
        public virtual bool Posicionar(string Valor)
        {
            return false;
        }
        // Retorna o campo coluna da tabela.
        public object Retornar(string Coluna)
        {
            try
            {
                // Throws when no table is selected, the table is empty or Coluna does not exist.
                return _dataSet.Tables[_Tabela].Rows[_Registro][Coluna];
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        // Seta o campo da coluna
        protected void Setar(string Coluna, Object valor)
        {
            try
            {
                _dataSet.Tables[_Tabela].Rows[_Registro][Coluna] = valor;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        // Cria Novas Tabelas, atraves de uma classe. "Columns" [Row1, Row2, Row3...]
        public void CriarTabela(string NomeTabela, float Versao, Colunas Colunas)
        {
            try
            {
                CriarTabela(_Caminho, NomeTabela, Versao, Colunas);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        // Cria Novas Tabelas, atraves de uma classe
        public void CriarTabela(string Caminho, string NomeTabela, float Versao, Colunas Colunas)
        {
            try
            {
                DataTable T = new DataTable(NomeTabela);
                // The version number is stored as the table namespace, formatted with the current
                // culture, so 1.5 may be written as "1,5".
                T.Namespace = Versao.ToString();
                for (int i = 0; i < Colunas.Count; i++)
                {
                    T.Columns.Add(CriarColuna(Colunas[i]));
                }
                // Writes the empty table and its schema, overwriting files that already exist at
                // these paths.
                T.WriteXml(Caminho);
                T.WriteXmlSchema(Path.ChangeExtension(Caminho, ".xsd"));

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        // Verifica se o arquivo existe
        public bool ArquivoExiste()
        {
            return File.Exists(_Caminho);
        }
        //Cria Novas Colunas
        private DataColumn CriarColuna(Colunas.DadosColunas Dados)
        {
            DataColumn Coluna = new DataColumn(Dados.Coluna);
            Coluna.DataType = Dados.Tipo;
            return Coluna;
        }

        // Funcoes que nao possuem nenhum codigo dentro da classe mas deverao funcionar durante o processo do programa.
        public virtual void AbrirTabela()
        {
            // Redefinir na classe derivada
        }

        public bool EOF()
        {
            try

            {
                // Also true for an empty table; any failure, such as no table being selected, is
                // reported as end of file.
                return _EOF | _dataSet.Tables[_Tabela].Rows.Count == 0;
            }
            catch
            {
                return true;
            }
        }
    }
}

/*
 * Writes project data into named tables of a dataset kept by the XML writer base, and creates the
 * file first when it does not exist yet. AbrirTabela must be called before Adicionar or
 * LimparDados, because both act on the table it selects and throw when none has been chosen.
 */
using System;
using CALTETEC.Classes.XML;
using CALTETEC.Constantes;
using System.Windows.Forms;

namespace CALTETEC.Classes.Projeto
{
    /// <summary>
    /// Classe que salva o projeto XML
    /// </summary>
    class Salvar : EscreverXMLBase
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        public Salvar(string Caminho)  : base( Caminho)
        {
            if( !this.ArquivoExiste() )
            {
                this.CriandoArquivo(this);
            }
        }

        public void Adicionar(params object[] Objetos)
        {
            if (_Tabela != null)
            {
                // The values fill the new row's columns in the order they are passed.
                _dataSet.Tables[this._Tabela].Rows.Add(Objetos);
            }
            else
            {
                throw new Exception("Nome da Tabela não definido");
            }
        }

        public void AbrirTabela(string Tabela)
        {
            _Tabela = Tabela;
        }

        public void LimparDados()
        {
            if (_Tabela != null)
            {
                _dataSet.Tables[this._Tabela].Rows.Clear();
            }
            else
            {
                throw new Exception("Nome da Tabela não definido");
            }
        }

    }
}

/*
 * Holds proxy settings (use flag, IP, port, user, password) and stores them in Proxy.xml inside
 * the program's documents folder. Both Salvar and Carregar build a DataSet from the embedded
 * schProxy.xsd schema, so the file's columns follow that schema. Salvar writes a single row.
 * Carregar reads back only the first row, taking each column only if it exists, and leaves fields
 * unchanged when the file is missing or a value cannot be read.
 */
using System;
using System.Data;
using System.IO;

using CALTETEC.Classes.Calculos;
using Reflexao = System.Reflection;

namespace CALTETEC.Classes.XML
{
    internal class xmlProxy
    { //
        #region Variáveis

        String _IP;
        int _Porta;
        bool _Usar;
        String _Usuario, _Senha;
        #endregion

        #region Construtor
        /// <summary>
        /// Defaults: empty strings, port 0 and proxy off; Carregar overwrites only the values it
        /// can read.
        /// </summary>
        public xmlProxy()
        {
            _IP = "";
            _Porta = 0;
            _Usar = false;
            _Usuario = _Senha = "";
        }//
        #endregion

        #region Propriedades
        public String IP
        {
            get { return _IP; }
            set { _IP = value; }
        }
        public int Porta
        {
            get { return _Porta; }
            set { _Porta = value; }
        }
        public bool Usar
        {
            get { return _Usar; }
            set { _Usar = value; }
        }
        /// <summary>
        /// A null assignment is ignored, so the user name is never null.
        /// </summary>
        public string Usuaio
        {
            get { return _Usuario; }
            set
            {
                if (value != null)
                {
                    _Usuario = value;
                }
            }
        }
        /// <summary>
        /// A null assignment is ignored, so the password is never null.
        /// </summary>
        public string Senha
        {
            get { return _Senha; }
            set
            {
                if (value != null)
                {
                    _Senha = value;
                }
            }
        }
        #endregion

        #region Funções
        public void Salvar()
        {
            DataSet XMLData = new DataSet();
            // The schema defines Tables[0], the table that the row below is added to.
            XMLData.ReadXmlSchema(Reflexao.Assembly.GetExecutingAssembly().
                GetManifestResourceStream("CALTETEC.Constantes.Schemas.schProxy.xsd"));
            // Values are passed by position as use flag, IP, port, all as strings; the user and
            // password fields are not written.
            XMLData.Tables[0].Rows.Add(new object[] { _Usar.ToString(), _IP, _Porta.ToString() });
            XMLData.WriteXml(UsoGeral.PastaDocumentosCALTETEC() + "Proxy.xml");
            XMLData.Dispose();
            XMLData = null;
        }//
        public void Carregar()
        {
            //verificar o arquivo se exisete
            if (!File.Exists(UsoGeral.PastaDocumentosCALTETEC() + "Proxy.xml"))
            {
                // With no file, every field keeps its current value.
                return;
            }
            try
            {
                object Coluna = null;
                DataSet XMDData = new DataSet();
                XMDData.ReadXmlSchema(Reflexao.Assembly.GetExecutingAssembly().
                    GetManifestResourceStream("CALTETEC.Constantes.Schemas.schProxy.xsd"));
                XMDData.ReadXml(UsoGeral.PastaDocumentosCALTETEC() + "Proxy.xml");
                // Only the first row is read; an empty table changes nothing.
                if (XMDData.Tables[0].Rows.Count > 0)
                {
                    // Each column is checked with ExisteColuna before it is read, so a file
                    // missing a column keeps that field's current value.
                    if (global::CALTETEC.Classes.Calculos.clTreeNode.ExisteColuna(XMDData, "ip"))
                    {
                        Coluna = XMDData.Tables[0].Rows[0]["ip"];
                        if (Coluna != null)
                        {
                            _IP = Coluna.ToString();
                        }
                    }
                    if (global::CALTETEC.Classes.Calculos.clTreeNode.ExisteColuna(XMDData, "porta"))
                    {
                        Coluna = XMDData.Tables[0].Rows[0]["porta"];
                        if (Coluna != null)
                        {
                            try
                            {
                                // A port that does not convert to an int leaves the previous port.
                                _Porta = Convert.ToInt32(Coluna);
                            }
                            catch { }
                        }
                    }
                    if (global::CALTETEC.Classes.Calculos.clTreeNode.ExisteColuna(XMDData, "usar"))
                    {
                        Coluna = XMDData.Tables[0].Rows[0]["usar"];
                        // Empty text is skipped before the conversion, so a blank "usar" cell
                        // leaves the flag as it was.
                        if (Coluna != null && Coluna.ToString() != "")
                        {
                            try
                            {
                                _Usar = Convert.ToBoolean(Coluna);
                            }
                            catch { }
                        }
                    }
                }
                XMDData.Dispose();
                XMDData = null;
            }
            catch { }
        }//
        #endregion
    }//
}

/*
 * Keeps a list of calculation nodes and saves them to or loads them from an XML file whose layout
 * comes from an embedded schema; each row holds one node's serialized properties string and its
 * integer type. Salvar writes the rows in list order, and SalvarExpress writes them sorted by each
 * node's Index. Carregar reads the rows and Carregando builds one node for each known type, then
 * opens a modal loading dialog. The dialog's Shown handler hands the batch to the experiment form,
 * and its FormClosing handler may open the first node's configuration. The batch reaches those
 * handlers through _DadosAdicionar, which is cleared on close.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using CALTETEC.Constantes.Erros;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Classes.Calculos;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Classes.Projeto;
using CALTETEC.Constantes;

namespace CALTETEC.Classes.Calculos
{
    internal class Analise
    {
        /// <summary>
        /// Carries a loaded batch, its target form and the express flag from Carregando to the
        /// dialog's event handlers, which take no extra arguments.
        /// </summary>
        private class clAdicionandoCalculos
        {
            public List<CALTETEC.Formularios.Experimento.frmExperimento.clNovoCalculo> Calculos;
            public frmExperimento FormularioExp;
            public bool Express;
        }

        /// <summary>
        /// Holds one row in memory while MudarCaminhosExperimentosArquivos rewrites a file. Rows
        /// are kept in read order so the rewritten file has the same sequence.
        /// </summary>
        private class c_clSalvar
        {
            public CALTETEC.Constantes.Enumeracoes.e_TipoCalculo Tipo;
            public string Propriedade;

            public c_clSalvar(CALTETEC.Constantes.Enumeracoes.e_TipoCalculo Tipo, string Propriedade)
            {
                this.Tipo = Tipo;
                this.Propriedade = Propriedade;
            }
        }

        /// <summary>
        /// Nodes written by Salvar and SalvarExpress. Carregar clears this list only when not in
        /// express mode. Carregando never adds to it, because its local list of the same name
        /// shadows this field.
        /// </summary>
        public List<clTreeNode> Calculos;
        /// <summary>
        /// Set by Carregando just before ShowDialog, read by the Shown and FormClosing handlers,
        /// and set to null on close, so a second close does nothing.
        /// </summary>
        private clAdicionandoCalculos _DadosAdicionar;

        public Analise()
        {
            Calculos = new System.Collections.Generic.List<clTreeNode>();
        }

        /// <summary>
        /// Builds an empty DataSet from the schema and adds one row per node in list order. It then
        /// creates missing folders and writes to the given path with ".xml" appended, so the path
        /// is expected to have no extension. Exceptions are not caught here, so they reach the
        /// caller.
        /// </summary>
        public void Salvar(DadosProjetos ProjetoAberto, string CaminhoCompletoAnalise)
        {
            DataSet Dados;
            DataRowCollection Rows;

            ProjetoAberto.FormularioPrincipal.EscreverEstatus(Idiomas.RetornaMensagem("salvandoanalise", typeof(Gerais)));

            Dados = new DataSet();
            Dados.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.schAnalise.xsd"));

            for (int i = 0; i < Calculos.Count; i++)
            {
                Rows = Dados.Tables[0].Rows;
                // Values are positional: properties string first, then the type as int, matching
                // the schema's column order.
                Rows.Add(new Object[] { Calculos[i].Salvar(), (int)Calculos[i].Tipo });
            }

            VerificarPastas(CaminhoCompletoAnalise);

            Dados.WriteXml(CaminhoCompletoAnalise + ".xml");
            if (Dados != null) { Dados.Dispose(); }
            Dados = null;

            ProjetoAberto.FormularioPrincipal.EscreverEstatus("");
            ProjetoAberto.FormularioPrincipal.AdicionarTextoComTempo(Idiomas.RetornaMensagem("analisesalva", typeof(Gerais)));
        }

        /// <summary>
        /// Returns the exception instead of throwing it, and null on success. Only the nodes are
        /// written here, through SalvarExpress rather than Salvar, into the express folder.
        /// </summary>
        public Exception SalvarExpress(string NomeArquivo)
        {
            Exception Erros = null;

            try
            {
                DataSet Dados;
                DataRowCollection Rows;

                Dados = new DataSet();
                Dados.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.schAnalise.xsd"));


                // Writes nodes by their Index rather than their list position. For each position i
                // the inner loop finds the first node whose Index equals i. Example: nodes with
                // Index 2, 0, 1 are written in the order 0, 1, 2. A node whose Index is
                // duplicated, negative or not below Count is never written.
                for (int i = 0; i < Calculos.Count; i++)
                {
                    for (int j = 0; j < Calculos.Count; j++)
                    {
                        if (Calculos[j].Index == i)
                        {
                            Rows = Dados.Tables[0].Rows;
                            Rows.Add(new Object[] { Calculos[j].SalvarExpress(), (int)Calculos[j].Tipo });
                            break;
                        }
                    }
                }

                // No folder is created on this path, unlike in Salvar.
                Dados.WriteXml(UsoGeral.PastaCalculosExpress() + NomeArquivo + ".xml");
                if (Dados != null) { Dados.Dispose(); }
                Dados = null;
            }
            catch (Exception ex)
            {
                Erros = ex;
            }
            
            return Erros;
        }

        /// <summary>
        /// Creates each missing ancestor folder of a backslash-separated path. Example:
        /// "C:\A\B\analise" checks "C:\A" and then "C:\A\B". The first segment (the drive) is never
        /// created, and the last segment is treated as the file name. Forward slashes are not
        /// split.
        /// </summary>
        private void VerificarPastas(string CaminhoCompletoAnalise)
        {
            string[] Partes = CaminhoCompletoAnalise.Split(new string[] { "\\" }, StringSplitOptions.None);
            string Pasta = "";

            for (int i = 0; i < Partes.Length - 1; i++)
            {
                if (i > 0) { Pasta += "\\"; }
                Pasta += Partes[i];

                if (i > 0 && !Directory.Exists(Pasta))
                {
                    Directory.CreateDirectory(Pasta);
                }

            }
        }

        /// <summary>
        /// Re-reads a saved analysis and, in each Experimento row whose stored node path equals
        /// CaminhoAntigo, replaces the properties with a version pointing at CaminhoNovo. The file
        /// is rewritten only if at least one row changed. Any exception while reading cancels the
        /// rewrite, so a partly built Clones list never overwrites the file.
        /// </summary>
        public void MudarCaminhosExperimentosArquivos(string CaminhoAntigo, string CaminhoNovo, string CaminhoCompletoAnalise)
        {
            DataSet Dados;
            bool FoiModificado = false;
            List<c_clSalvar> Clones = new List<c_clSalvar>();

            Dados = new DataSet();

            try
            {
                Dados.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.schAnalise.xsd"));
                Dados.ReadXml(CaminhoCompletoAnalise);

                System.Data.DataRowCollection Rows = Dados.Tables[0].Rows;
                clTreeNode Calculo = null;

                object Tipo2, PropriedadeNow2;
                for (int i = 0; i < Rows.Count; i++)
                {
                    Tipo2 = null; PropriedadeNow2 = null;

                    // Starts as an Experimento with empty properties and is overwritten only when
                    // both the type and the properties values are present.
                    c_clSalvar ItemClone = new c_clSalvar(CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Experimento, "");

                    if (clTreeNode.ExisteColuna(Dados, "tipo")) { Tipo2 = Dados.Tables[0].Rows[i]["tipo"]; }
                    if (clTreeNode.ExisteColuna(Dados, "propriedades")) { PropriedadeNow2 = Dados.Tables[0].Rows[i]["propriedades"]; }

                    // Rows missing either value are not added to Clones, so they are absent from a
                    // rewritten file.
                    if (Tipo2 != null && PropriedadeNow2 != null)
                    {
                        CALTETEC.Constantes.Enumeracoes.e_TipoCalculo Tipo = (CALTETEC.Constantes.Enumeracoes.e_TipoCalculo)Convert.ToInt32(Tipo2);
                        ItemClone.Tipo = Tipo;
                        ItemClone.Propriedade = PropriedadeNow2.ToString();

                        if ((int)Tipo == (int)CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Experimento)
                        {
                            // This node has no forms; it is used only to decode the properties and
                            // re-encode them with the new path.
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.Experimento.clExperimento("", null, null);

                            CALTETEC.Classes.Calculos.Basicos.Experimento.clExperimento.c_clDados DadosExperimento = ((CALTETEC.Classes.Calculos.Basicos.Experimento.clExperimento)Calculo).CarregandoDados(PropriedadeNow2.ToString());

                            if (DadosExperimento.CaminhoNode.ToString() == CaminhoAntigo)
                            {
                                ItemClone.Propriedade = ((CALTETEC.Classes.Calculos.Basicos.Experimento.clExperimento)Calculo).SalvarNovoCaminhoNode(CaminhoNovo, ItemClone.Propriedade);
                                FoiModificado = true;
                            }
                        }

                        Clones.Add(ItemClone);
                    }
                }
            }
            catch
            {
                // Ensures a failed or partial read never triggers the rewrite below.
                FoiModificado = false;
            }


            if (Dados != null) { Dados.Dispose(); }
            Dados = null;

            if (FoiModificado)
            {
                Dados = new DataSet();
                Dados.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.schAnalise.xsd"));
                VerificarPastas(CaminhoCompletoAnalise);


                for (int i = 0; i < Clones.Count; i++)
                {
                    Dados.Tables[0].Rows.Add(new object[] { Clones[i].Propriedade, (int)Clones[i].Tipo });
                }

                // The read used the path as given, while the write always ends in ".xml".
                if (!CaminhoCompletoAnalise.EndsWith(".xml")) { CaminhoCompletoAnalise += ".xml"; }
                Dados.WriteXml(CaminhoCompletoAnalise);
            }

            if (Dados != null) { Dados.Dispose(); }
            Dados = null;
        }

        /// <summary>
        /// Loads from a file path. In express mode the existing Calculos list is kept, otherwise it
        /// is cleared first. Any load or parse error is shown in a message box with the full
        /// exception text and is not rethrown.
        /// </summary>
        public void Carregar(DadosProjetos ProjetoAberto, frmExperimento FormularioExp, string CaminhoCompletoAnalise, bool Express)
        {
            DataSet Tabela;

            Tabela = new DataSet();

            if (!Express)
            {
                Calculos.Clear();
            }

            try
            {
                Tabela.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.schAnalise.xsd"));
                Tabela.ReadXml(CaminhoCompletoAnalise);

                Carregando(Tabela, ProjetoAberto, FormularioExp, Express);
            }
            catch (Exception ex)
            {
                string Title = Idiomas.RetornaMensagem("erro", typeof(Gerais));
                string Mensagem = Idiomas.RetornaMensagem("errocarregaranalise", typeof(Gerais));
                MessageBox.Show(Mensagem + "\r\n\r\n" + ex.ToString(), Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (Tabela != null) { Tabela.Dispose(); }
            Tabela = null;
        }

        /// <summary>
        /// Stream variant. The Express argument only decides whether Calculos is cleared.
        /// Carregando always receives true, so the close handler may open the first node's
        /// configuration.
        /// </summary>
        public void Carregar(DadosProjetos ProjetoAberto, frmExperimento FormularioExp, Stream Stream, bool Express)
        {
            DataSet Tabela;

            Tabela = new DataSet();

            if (!Express)
            {
                Calculos.Clear();
            }

            try
            {
                Tabela.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.schAnalise.xsd"));
                Tabela.ReadXml(Stream);

                Carregando(Tabela, ProjetoAberto, FormularioExp, true);
            }
            catch (Exception ex)
            {
                string Title = Idiomas.RetornaMensagem("erro", typeof(Gerais));
                string Mensagem = Idiomas.RetornaMensagem("errocarregaranalise", typeof(Gerais));
                MessageBox.Show(Mensagem + "\r\n\r\n" + ex.ToString(), Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (Tabela != null) { Tabela.Dispose(); }
            Tabela = null;
        }

        /// <summary>
        /// Turns each row into a pending calculation. The type defaults to Experimento when the
        /// schema has no "tipo" column, and a non-numeric value makes Int32.Parse throw into
        /// Carregar's catch. A row is used only when the "propriedades" column exists. A type
        /// missing from the switch leaves Calculo null, and that row is skipped.
        /// </summary>
        private void Carregando(DataSet Dataset, DadosProjetos ProjetoAberto, frmExperimento FormularioExp, bool Express)
        {
            int CountDados = Dataset.Tables[0].Rows.Count;

            frmDialogoCarregandoCalculos DialogoExperimento = new frmDialogoCarregandoCalculos();
            List<frmExperimento.clNovoCalculo> Calculos = new List<CALTETEC.Formularios.Experimento.frmExperimento.clNovoCalculo>();

            for (int i = 0; i < CountDados; i++)
            {
                clTreeNode Calculo = null;

                CALTETEC.Constantes.Enumeracoes.e_TipoCalculo Tipo = CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Experimento;
                if (clTreeNode.ExisteColuna(Dataset, "tipo"))
                {
                    Tipo = (CALTETEC.Constantes.Enumeracoes.e_TipoCalculo)Int32.Parse(Dataset.Tables[0].Rows[i]["tipo"].ToString());
                }

                if (clTreeNode.ExisteColuna(Dataset, "propriedades"))
                {
                    switch (Tipo)
                    {
                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Experimento:
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.Experimento.clExperimento("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Selecao:
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.Selecao.clSelecao("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Faixa:
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.Faixa.clFaixa("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.PicosVales:
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.PicosVales.clPicosVales("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Media:
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.Media.clMedia("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Filtro:
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.Filtros.clFiltros("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.TPTR:
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.TPTR.clTPTR("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Interpolar:
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.Interpolar.clInterpolar("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Contracao:
                            Calculo = new CALTETEC.Classes.Calculos.Forca.Contracao.clContracao("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        // Derivada rows are built as clArea nodes.
                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Derivada:
                            Calculo = new CALTETEC.Classes.Calculos.Basicos.Area.clArea("", ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;

                        // A comparison saves no properties, so its name is made here.
                        case CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Comparar:
                            Calculo = new CALTETEC.Classes.Calculos.Ferramentas.Comparar.clComparar(FormularioExp.RetornarNomeNaoRepetido(CALTETEC.Classes.Calculos.Ferramentas.Comparar.clComparar.NomePadrao()), ProjetoAberto.FormularioPrincipal, FormularioExp);
                            break;
                    }

                    if (Calculo != null)
                    {
                        // Each entry gets the row's properties and the dialog's Escrever as the
                        // handler for reporting progress.
                        Calculos.Add(new CALTETEC.Formularios.Experimento.frmExperimento.clNovoCalculo(Calculo, false, Dataset.Tables[0].Rows[i]["propriedades"].ToString(), new CALTETEC.Formularios.Experimento.frmExperimento.MostrarResultadoHandler(DialogoExperimento.Escrever)));
                    }
                }
            }

            // When nothing was built, no dialog opens and _DadosAdicionar keeps its previous
            // value.
            if (Calculos.Count > 0)
            {
                DialogoExperimento.TotalCalculos = Calculos.Count;
                _DadosAdicionar = new Analise.clAdicionandoCalculos();
                _DadosAdicionar.Calculos = Calculos;
                _DadosAdicionar.FormularioExp = FormularioExp;
                _DadosAdicionar.Express = Express;

                // Handlers are attached before ShowDialog, and ShowDialog blocks until the dialog
                // closes, so the whole add and the close step finish inside this call.
                DialogoExperimento.Shown += new EventHandler(xiDialogo_Shown);
                DialogoExperimento.FormClosing += new System.Windows.Forms.FormClosingEventHandler(xiDialogo_FormClosing);
                DialogoExperimento.ShowDialog();
            }
        }

        /// <summary>
        /// In express mode, if the tree has any node, opens the configuration of the first tree
        /// node, which may not be one of the loaded nodes. The state is then cleared.
        /// </summary>
        private void xiDialogo_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (_DadosAdicionar != null)
            {
                if (_DadosAdicionar.FormularioExp.tvCalculos.Nodes.Count > 0 && _DadosAdicionar.Express)
                {
                    _DadosAdicionar.FormularioExp.AdicionarMostrarConfiguracao((clTreeNode)_DadosAdicionar.FormularioExp.tvCalculos.Nodes[0]);
                }

                _DadosAdicionar = null;
            }
        }

        /// <summary>
        /// Refresh paints the dialog synchronously before AdicionarCalculo runs in this same
        /// handler.
        /// </summary>
        private void xiDialogo_Shown(object sender, EventArgs e)
        {
            ((Form)sender).Refresh();
            ((Form)sender).Invalidate();

            if (_DadosAdicionar != null)
            {
                _DadosAdicionar.FormularioExp.AdicionarCalculo(_DadosAdicionar.Calculos);
            }
        }
    }
}

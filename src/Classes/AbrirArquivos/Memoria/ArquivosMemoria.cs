/*
 * Keeps the experiment files a project has loaded into memory, each found by the full path of its
 * node in the experiments tree. Loading goes through a modal dialog built from the project's
 * experiment data, and only a file that the dialog returns is added. RetornarCanalArquivo serves
 * channel requests from the loaded list and loads on demand, marking the tree node as loaded.
 * MudarCaminhoArquivo keeps stored paths in step with renamed nodes, and DescarregarMemoria
 * removes and disposes one entry. All lookups compare paths by exact, case-sensitive string
 * equality.
 */
using System;
using System.Collections.Generic;
using CALTETEC.Classes.Projeto;
using System.Windows.Forms;
using CALTETEC.Formularios.AbrirArquivos.Experimentos;
using CALTETEC.Classes.ControleTreeNode;

namespace CALTETEC.Classes.AbrirArquivos.Memoria
{
    class ArquivosMemoria : System.Collections.CollectionBase, IDisposable
    {
        /// <summary>
        /// Project whose experiments, folder and main form are used here; while it is null, every
        /// load attempt returns false.
        /// </summary>
        DadosProjetos _Projeto;
        public ArquivosMemoria(DadosProjetos Projeto)
        {
            _Projeto = Projeto;
        }
        public Arquivo this[int index]
        {
            get
            {
                return (Arquivo)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        Arquivo Add(Arquivo Arquivo)
        {
            List.Add(Arquivo);
            return Arquivo;
        }
        /// <summary>
        /// Carrega o experimento informado na memória.
        /// </summary>
        /// <param name="Caminho">Caminho completo do node que será carregado na memória</param>
        public bool CarregarNaMemoria(string Caminho)
        {
            return CarregandoNaMemoria(Caminho, true);
        }

        /// <summary>
        /// Returns true only when the dialog hands back a loaded file. With AbrirJanela false
        /// nothing is added and the result is false; an experiment the project does not know shows
        /// an error with its path put in place of "&lt;experimento&gt;".
        /// </summary>
        bool CarregandoNaMemoria(string Caminho, bool AbrirJanela)
        {
            if (_Projeto == null)
                return false;

            DadosExperimento DadosExperimento = (DadosExperimento)_Projeto.Experimentos.RetornarDadosArquivo(Caminho);

            if (DadosExperimento != null)
            {
                if (AbrirJanela == true)
                {
                    // The dialog gets the file's disk path, built as project path + experiments
                    // folder + "\" + node path, plus the node path itself.
                    frmCarregarNaMemoria Dialogo = new frmCarregarNaMemoria(DadosExperimento, _Projeto.CaminhoProjeto + _Projeto.Experimentos.Pasta + @"\" + Caminho, Caminho);
                    Dialogo.ShowDialog();

                    if (Dialogo.ArquivoCarregado != null)
                    {
                        Add(Dialogo.ArquivoCarregado);
                        return true;
                    }
                }
            }
            else
                MessageBox.Show(CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("experimentonaoexiste", typeof(CALTETEC.Constantes.Gerais)).Replace("<experimento>", Caminho), CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("erro", typeof(CALTETEC.Constantes.Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Returns the requested channel of the first loaded file whose node path matches; if none
        /// matches, loads the experiment through the dialog and returns null when that load fails
        /// or is cancelled.
        /// </summary>
        internal CanaisArquivo RetornarCanalArquivo(string CaminhoNode, int Canal)
        {
            foreach (Arquivo Arquivo in List)
                if (Arquivo.CaminhoNode == CaminhoNode)
                    return Arquivo[Canal];

            if (CarregarNaMemoria(CaminhoNode))
            {
                TreeNode NodeExperimento = ManipulacaoBase.RetornarTreeNode(_Projeto.FormularioPrincipal.tvExperimentos.Nodes, CaminhoNode);

                if (NodeExperimento != null)
                    NodeExperimento.ImageIndex = NodeExperimento.SelectedImageIndex = Experimentos.c_ImagemCarregadoMemoria;

                // The recursive call ends in the loop above once the added file's CaminhoNode
                // equals CaminhoNode.
                return RetornarCanalArquivo(CaminhoNode, Canal);
            }

            return null;
        }

        internal void MudarCaminhoArquivo(string CaminhoAntigo, string CaminhoNovo)
        {
            foreach (Arquivo Arquivo in List)
            {
                // A path ending in ".aqd" (checked case-insensitively) names a single file: only
                // an exact match is renamed and the loop stops there. Any other path is treated as
                // a folder prefix and applied to every entry.
                if (CaminhoAntigo.ToLower().EndsWith(".aqd"))
                {
                    if (CaminhoAntigo == Arquivo.CaminhoNode)
                    {
                        Arquivo.CaminhoNode = CaminhoNovo;
                        break;
                    }
                    continue;
                }
                // Splitting on the old path leaves an empty first piece only when the path starts
                // with it, e.g. "A\B\x.aqd" with "A" gives "", "\B\x.aqd" and becomes new path +
                // "\B\x.aqd". The split stops at that first piece, so the old text further along,
                // as in "A\A\x.aqd", is kept.
                string[] NodesDivididos = Arquivo.CaminhoNode.Split(new string[] { CaminhoAntigo }, 2, StringSplitOptions.None);

                // Trim lets a leading piece made only of whitespace count as a match as well.
                if (NodesDivididos.Length > 1 && NodesDivididos[0].Trim() == "")
                    Arquivo.CaminhoNode = CaminhoNovo + NodesDivididos[1];
            }
        }

        public bool Existe(string FullPathNode)
        {
            string[] Nodes = FullPathNode.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (Arquivo Arquivo in List)
                if (Arquivo.CaminhoNode == FullPathNode)
                    return true;

            return false;
        }

        /// <summary>
        /// Descarrega um experimento da memória.
        /// </summary>
        /// <param name="FullPathNode">Caminho completo do experimento a ser descarregado</param>
        public void DescarregarMemoria(string FullPathNode)
        {
            // Only the first matching entry is removed and disposed; a full garbage collection is
            // forced afterwards whether or not a match was found.
            for (int Contador = 0; Contador < List.Count; Contador++)
            {
                Arquivo Arquivo = (Arquivo)List[Contador];

                if (Arquivo.CaminhoNode == FullPathNode)
                {
                    List.RemoveAt(Contador);
                    Arquivo.Dispose();
                    Arquivo = null;
                    break;
                }
            }
            GC.Collect();
        }

        public void Dispose()
        {
        }
    }
}

/*
 * Hosts an analysis: a tree of calculation nodes, a graphics control that draws their plots, and a
 * report combo and list for result nodes. Input handlers and outside callers add work to per-kind
 * queues (add node, reset plot, calculate, recalculate, rename, delete, show settings, queued
 * actions, camera moved, relink). Render, entered on each render tick, marshals to the UI thread,
 * drains all queues through VerificarAcoes in a fixed order, then draws a frame. The node in
 * _PrincipalTemp, or else _Principal, drives the background, camera and scroll bar, and drawing
 * walks from it down its siblings. Closing takes two passes: the first cancelled FormClosing sets
 * _Fechar, and a later Render calls Close again, which may ask to save.
 */
using CALTETEC.Classes.Calculos;
using CALTETEC.Classes.Calculos.Basicos.Area;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Filtros;
using CALTETEC.Classes.Calculos.Basicos.Interpolar;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Classes.Calculos.Basicos.PicosVales;
using CALTETEC.Classes.Calculos.Basicos.Selecao;
using CALTETEC.Classes.Calculos.Basicos.TPTR;
using CALTETEC.Classes.Calculos.Forca.Contracao;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Constantes.Idiomas.Formularios.Calculos;
using CALTETEC.Controles.Grafico;
using CALTETEC.Controles.Itens_Analise;
using CALTETEC.Interfaces;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Color = Microsoft.Xna.Framework.Graphics.Color;
using Monitor = System.Threading.Monitor;

namespace CALTETEC.Formularios.Experimento
{
    /// <summary>
    /// Formulário que serão mostrados todos os cálculos, e seus resultados.
    /// </summary>
    internal partial class frmExperimento : Form
    {
        /// <summary>
        /// A queued request to add a node. On add, MostrarConfiguracoes opens the node's settings,
        /// DadosParaCarregar is passed to the node's Carregar when it is neither null nor empty,
        /// and MostrarProgresso receives the text shown before and after the node is added.
        /// </summary>
        public class clNovoCalculo
        {
            public bool MostrarConfiguracoes;
            public clTreeNode Node;
            public string DadosParaCarregar;
            public MostrarResultadoHandler MostrarProgresso;

            /// <summary>
            /// With no progress handler, AdicionandoCalculo writes no progress messages for this
            /// entry and does not count it.
            /// </summary>
            public clNovoCalculo(clTreeNode Node, bool MostrarConfiguracoes, string DadosParaCarregar) {
                this.MostrarConfiguracoes = MostrarConfiguracoes;
                this.Node = Node;
                this.DadosParaCarregar = DadosParaCarregar;
                this.MostrarProgresso = null;
            }

            /// <summary>
            /// Chains to the three-argument constructor first, then stores the handler that it left
            /// null.
            /// </summary>
            public clNovoCalculo(clTreeNode Node, bool MostrarConfiguracoes, string DadosParaCarregar, MostrarResultadoHandler Progresso) : this(Node, MostrarConfiguracoes, DadosParaCarregar) {
                this.MostrarProgresso = Progresso;
            }
        }

        /// <summary>
        /// Pairs a reference name with a sub-reference; the one-argument constructor sets the
        /// sub-reference to an empty string.
        /// </summary>
        public class clRecalcular
        {
            public string Referencia;
            public string SubReferencia;

            public clRecalcular(string Referencia)
                : this(Referencia, "") { }

            public clRecalcular(string Referencia, string SubReferencia)
            {
                this.Referencia = Referencia;
                this.SubReferencia = SubReferencia;
            }
        }

        /// <summary>
        /// A queued plot reset; _ResetarReferenciados makes ResetarCalculos also queue every node
        /// that names this plot's node as a reference.
        /// </summary>
        public class clResetar
        {
            public ClasseBase _Plotagem;
            public bool _ResetarReferenciados;

            /// <summary>
            /// Defaults to also resetting the nodes that reference this plot.
            /// </summary>
            public clResetar(ClasseBase Plotagem)
                : this(Plotagem, true) { }

            public clResetar(ClasseBase Plotagem, bool ResetarReferenciados)
            {
                this._Plotagem = Plotagem;
                this._ResetarReferenciados = ResetarReferenciados;
            }
        }

        /// <summary>
        /// A queued delegate call with its arguments, run through DynamicInvoke by
        /// AcaoSincronaParametros, which disposes each entry after running it.
        /// </summary>
        public class clAcaoComParametros : IDisposable
        {
            public Delegate Metodo;
            public Object[] Parametros;

            public clAcaoComParametros(Delegate Metodo, Object[] Parametros)
            {
                this.Metodo = Metodo;
                this.Parametros = Parametros;
            }

            /// <summary>
            /// Drops both references so a finished queue entry holds on to neither the target
            /// object nor the arguments.
            /// </summary>
            public void Dispose()
            {
                this.Metodo = null;
                this.Parametros = null;
            }
        }

        public enum e_SelecionarPrincipalAnt
        {
            Encontrado
           ,NaoEncontrado
           ,CancelandoNaoEncontrado
        };

        /// <summary>
        /// ParametrosIntGeralHandler carries scroll values to Scrolling,
        /// ParametrosClTreeNodeHandler carries nodes to SetandoPrincipal, UsoGeralHandler wraps
        /// no-argument calls for Invoke and the action queue, and MostrarResultadoHandler carries
        /// progress text and result names.
        /// </summary>
        public delegate void ParametrosFloatGeralHandler(float Parametro);
        public delegate void ParametrosIntGeralHandler(int Parametro);
        public delegate void ParametrosUIntGeralHandler(uint Parametro);
        public delegate void ParametrosFloatFloatGeralHandler(float Parametro, float Parametro2);
        public delegate void ParametrosBoolGeralHandler(bool Valor);
        public delegate void ParametrosObjectGeralHandler(Object Valor);
        public delegate void UsoGeralHandler();
        public delegate void ParametrosTreeNode(TreeNode Node);
        public delegate void ParametrosClTreeNodeHandler(clTreeNode Node);
        public delegate void MostrarResultadoHandler(string Calculo);

        /// <summary>
        /// Master gate for Render: cleared while a tree drag runs and once closing starts, set when
        /// the form is shown, after a drop or drag leave, after a device reset and when a close is
        /// cancelled.
        /// </summary>
        private bool _Plotar;
        /// <summary>
        /// Node whose settings are open; OnFrameRender stops its walk after drawing this node, so
        /// nodes below it are not drawn while it is set.
        /// </summary>
        private clTreeNode _Configurando;
        /// <summary>
        /// Plots waiting for a reset; AdicionarPlotagemResetar keeps at most one entry per plot.
        /// </summary>
        private List<clResetar> _PlotagensResetar;
        /// <summary>
        /// Reference names waiting for Recalcular on every top-level calculation node; duplicates
        /// are skipped on insert.
        /// </summary>
        private List<string> _ReferenciasRecalcular;
        /// <summary>
        /// Renames waiting to be applied; each entry is a 1x2 array with the old name at [0,0] and
        /// the new name at [0,1].
        /// </summary>
        private List<String[,]> _MudarNomeReferencia;
        /// <summary>
        /// Nodes whose settings dialog should open on the next pass.
        /// </summary>
        private List<clTreeNode> _AbrirConfiguracoes;
        /// <summary>
        /// Nodes waiting for a confirmed delete; the same node is queued at most once.
        /// </summary>
        private List<clTreeNode> _ExcluirNode;
        /// <summary>
        /// Parameterless actions run in queue order on the UI thread.
        /// </summary>
        private List<UsoGeralHandler> _AcaoSincrona;
        /// <summary>
        /// Nodes whose camera moved, so their plot and the later plots that share their viewport
        /// are notified.
        /// </summary>
        private List<clTreeNode> _CameraMoved;
        /// <summary>
        /// Add requests, drained by AdicionandoCalculo on the next pass.
        /// </summary>
        private List<clNovoCalculo> _AdicionarNovoCalculo;
        /// <summary>
        /// Delegate calls with arguments run on the UI thread; scroll, principal and scroll-sync
        /// changes go through here.
        /// </summary>
        private List<clAcaoComParametros> _AcaoSincronaParametros;
        /// <summary>
        /// Nodes whose links every other top-level node must rebuild.
        /// </summary>
        private List<clTreeNode> _RecriarVinculos;
        /// <summary>
        /// Calculations waiting to run; each instance is queued at most once.
        /// </summary>
        private List<ICalculo> _Calcular;
        /// <summary>
        /// Owner of the saved calculation list; nodes are added to and removed from its
        /// Calculos.Calculos list in step with the tree.
        /// </summary>
        internal ctrlNode _Analise;
        /// <summary>
        /// Main window that supplies the calculation icon list and the mExpress menu item this form
        /// enables while open.
        /// </summary>
        private frmPrincipal _FormularioPrincipal;
        /// <summary>
        /// While true, Render returns at once, so no queue is drained and nothing is drawn.
        /// </summary>
        private bool _Carregando;
        /// <summary>
        /// Routes mouse events of the graphics control to the nodes and returns the cursor to show.
        /// </summary>
        private clGerenciaEventos _GerenciaEventos;
        /// <summary>
        /// Set by deletes and VerificarErros; the end of a VerificarAcoes pass clears it and asks
        /// each top-level node to check its errors.
        /// </summary>
        private bool _VerificarErros;

        /// <summary>
        /// Runs on the UI thread, invoked from Render before each frame is drawn. Resizing comes
        /// first so later steps use the new size, and adding comes before resets and calculations
        /// so new nodes take part in them. An exception from any step ends the whole pass silently;
        /// the steps after it wait for the next frame.
        /// </summary>
        private void VerificarAcoes() {
            try {
                // Flag set by the control's Resize handler; the control is reset first, then every
                // node's plot, children included, is resized to match.
                if (this._Resizing) {
                    this._Resizing = false;
                    this.ctrlXNAControl1.Resetar();
                    this.ResizeNodes(this.ctrlXNAControl1.Device, this.tvCalculos.Nodes);
                }

                    if (this._AdicionarNovoCalculo.Count > 0)
                        this.AdicionandoCalculo();
                
                if (this._PlotagensResetar.Count > 0)
                    this.ResetarCalculos();

                if (this._Calcular.Count > 0)
                        this.Calculando();

                if (this._ReferenciasRecalcular.Count > 0)
                    this.Recalcular();

                if (this._AcaoSincrona.Count > 0)
                    this.AcaoSincrona();
                
                if (this._CameraMoved.Count > 0)
                    this.CameraMoving();
                
                // Each rename is applied to every top-level node, and for result nodes the combo
                // entry with the old name gets the new name. After the first replacement no combo
                // item still has the old text, so later result nodes find nothing to change.
                while (this._MudarNomeReferencia.Count > 0)
                {
                    try {
                    for (int i = 0; i < this.tvCalculos.Nodes.Count; i++)
                    {
                        ((clTreeNode)this.tvCalculos.Nodes[i]).MudarNomeReferencia(this._MudarNomeReferencia[0][0, 0], this._MudarNomeReferencia[0][0, 1]);

                        if (this.tvCalculos.Nodes[i] is IResultado)
                        {
                            for (int j = 0; j < this.cbRelatorio.Items.Count; j++)
                            {
                                if (this.cbRelatorio.Items[j].ToString() == this._MudarNomeReferencia[0][0, 0])
                                {
                                    this.cbRelatorio.Items[j] = this._MudarNomeReferencia[0][0, 1];
                                    break;
                                }
                            }
                        }
                    }

                    }
                    finally {
                    // The entry is removed even if a node throws, so a bad rename cannot keep this
                    // loop running.
                    this._MudarNomeReferencia.RemoveAt(0);
                    }
                }

                if (this._ExcluirNode.Count > 0)
                        this.ExcluindoNode();
                
                if (this._AbrirConfiguracoes.Count > 0)
                    this.MostrandoConfiguracao();

                if (this._AcaoSincronaParametros.Count > 0)
                    this.AcaoSincronaParametros();
                
                if (this._RecriarVinculos.Count > 0)
                    this.RecriandoVinculos();

                // Runs last so the error check sees the tree after this pass's adds, deletes,
                // renames and relinks.
                if (this._VerificarErros) {
                    this._VerificarErros = false;
                    for (int I = 0; I < this.tvCalculos.Nodes.Count; I++)
                        ((clTreeNode)this.tvCalculos.Nodes[I]).VerificarErros();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Opens settings in queue order while holding the queue lock. There is no finally, so a
        /// node whose MostrarConfiguracoes throws stays at the head and is tried again on the next
        /// pass.
        /// </summary>
        private void MostrandoConfiguracao() {

            lock (this._AbrirConfiguracoes) {
                while (this._AbrirConfiguracoes.Count > 0) {
                    this._AbrirConfiguracoes[0].MostrarConfiguracoes();
                    this._AbrirConfiguracoes.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Resets each queued plot and, when asked, queues the top-level nodes whose PrecisaResetar
        /// accepts the reset node's text. Because the head is removed only after this and
        /// AdicionarPlotagemResetar skips plots already queued, a node that references itself is
        /// not queued again. Chains run in one call: if B references A and C references B,
        /// resetting A queues B, and resetting B queues C.
        /// </summary>
        private void ResetarCalculos() {
            try {
                lock (this._PlotagensResetar) {
                    while (this._PlotagensResetar.Count > 0) {
                        try {
                        this._PlotagensResetar[0]._Plotagem.Resetar();
                        if (this._PlotagensResetar[0]._ResetarReferenciados) {
                            try {
              
                                List<clTreeNode> ListNode = this.ListarNodeReferenciado(this._PlotagensResetar[0]._Plotagem.ControleBase.TreeView.Nodes, this._PlotagensResetar[0]._Plotagem.ControleBase.Text);

                                while (ListNode.Count > 0) {
                                    this.AdicionarPlotagemResetar(new clResetar(ListNode[0]._Plotagem));
                                    ListNode.RemoveAt(0);
                                }
                                ListNode = null;
                            }
                            catch { }
                        }
                        }
                        finally {
                        // The entry is removed even when the reset throws, so one failing plot
                        // does not stop the queue for good.
                        this._PlotagensResetar.RemoveAt(0);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs each queued calculation once; the finally removes it even when Calcular throws, and
        /// that exception then ends the VerificarAcoes pass.
        /// </summary>
        private void Calculando() {
            lock (this._Calcular) {
                while (this._Calcular.Count > 0) {
                    try {
                        this._Calcular[0].Calcular();
                    }
                    finally {
                        this._Calcular.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Sends each queued reference name to every top-level node that implements ICalculo, in
        /// queue order.
        /// </summary>
        private void Recalcular() {
            lock (this._ReferenciasRecalcular) {
                while (this._ReferenciasRecalcular.Count > 0) {
                    try {
                    for (int j = 0; j < this.tvCalculos.Nodes.Count; j++)
                        if (this.tvCalculos.Nodes[j] is ICalculo)
                            ((ICalculo)this.tvCalculos.Nodes[j]).Recalcular(this._ReferenciasRecalcular[0]);

                    }
                    finally {
                    this._ReferenciasRecalcular.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Nodes are matched by Text among top-level nodes, not by reference, and a request whose
        /// node is gone is dropped. After the user confirms, the node is removed from the combo,
        /// the tree and the analysis list, and the principal roles are handed on. Deleting a
        /// tool-type node does not mark the analysis as unsaved.
        /// </summary>
        private void ExcluindoNode() {
            bool _Principal = false;
            bool fIcone = false;
            clTreeNode _Node;

            lock (this._ExcluirNode) {
                while (this._ExcluirNode.Count > 0) {
                    _Principal = false;
                    _Node = null;
                    for (int k = 0; k < this.tvCalculos.Nodes.Count; k++) {
                        if (this.tvCalculos.Nodes[k].Text == this._ExcluirNode[0].Text) {
                            _Node = (clTreeNode)this.tvCalculos.Nodes[k];
                            break;
                        }
                    }

                    // The node was already removed by an earlier request, so only the request is
                    // dropped.
                    if (_Node == null) {
                        this._ExcluirNode.RemoveAt(0);
                        continue;
                    }

                    String sTemp = Idiomas.RetornaMensagem("excluir", typeof(CALTETEC.Constantes.Idiomas.Formularios.Calculos.Experimento));
                    String sTemp2 = Idiomas.RetornaMensagem("tituloexcluir", typeof(CALTETEC.Constantes.Idiomas.Formularios.Calculos.Experimento));

                    // Answering No drops the request and leaves the node in place.
                    if (MessageBox.Show(sTemp + _Node.Text, sTemp2, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        this._ExcluirNode.RemoveAt(0);
                        continue;
                    }

                    // Removes every combo item with the node's text; Index-- makes the loop look
                    // again at the item that moved into the freed slot. If the removed item was
                    // the one shown, the report list is cleared too.
                    if (_Node is IResultado) {
                        for (int Index = 0; Index < this.cbRelatorio.Items.Count; Index++)
                            if (this.cbRelatorio.Items[Index].ToString() == _Node.Text) {
                                if (this.cbRelatorio.Text == _Node.Text) {
                                    this.cbRelatorio.Text = "";
                                    this.listView1.Clear();
                                }

                                this.cbRelatorio.Items.RemoveAt(Index);
                                Index--;
                            }
                    }
                    // Tool-type nodes are not counted as an unsaved change when deleted.
                    fIcone = _Node.Tipo == Constantes.Enumeracoes.e_TipoCalculo.TipoFerramenta;

                    this._ExcluirNode.RemoveAt(0);
                    this.tvCalculos.Nodes.Remove(_Node);
                    this._Analise.Calculos.Calculos.Remove(_Node);

                    _Principal = _Node.Principal;
                    if (_Principal && this._Principal == _Node) {
                        this._Principal = null;   
                    }

                    // If the deleted node was the temporary principal and a principal remains,
                    // SetandoPrincipal(null) releases the deleted node and makes the principal
                    // plot and take mouse events again.
                    if (this._PrincipalTemp == _Node) {
                        if (this._Principal != null)
                            this.SetandoPrincipal(null);
                        this._PrincipalTemp = null;
                    }

                    _Node.Excluir();
                    _Node.Dispose();
                    _Node = null;

                    // With no principal left, the principal-flagged node nearest the bottom of the
                    // tree takes over: its mouse events are rebound, its plot reset is queued and
                    // it is drawn again.
                    if (this._Principal == null)
                        for (int I = this.tvCalculos.Nodes.Count - 1; I >= 0; I--) {
                            _Node = (clTreeNode)this.tvCalculos.Nodes[I];
                            if (_Node.Principal) {
                                this._Principal = _Node;
                                _Node.DesvincularEventosMouse();
                                _Node.VincularEventosMouse();
                                this.AdicionarPlotagemResetar(new clResetar(_Node._Plotagem));
                                this._Principal.Plotar = true;
                                break;
                            }
                        }

                    // The other nodes may have referenced the deleted one, so their errors are
                    // checked on the next pass.
                    this._VerificarErros = true;
                    if (!fIcone) {
                        this._Salvar = true;
                    }
                }
            }
        }

        /// <summary>
        /// Called through Render once _Fechar is set; Close then raises FormClosing again, which
        /// now asks to save if needed. Any exception from Close is ignored.
        /// </summary>
        private void Fechando() {
            try {
                this.Close();
            }
            catch { }
        }

        /// <summary>
        /// Runs actions in queue order under the lock. An action that throws stays at the head and
        /// runs again on the next pass.
        /// </summary>
        private void AcaoSincrona() {
            lock (this._AcaoSincrona) {
                while (this._AcaoSincrona.Count > 0) {
                    this._AcaoSincrona[0]();
                    this._AcaoSincrona.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// For each queued node, notifies its own plot and then every node after it in the same
        /// tree whose plot uses the same viewport; nodes above it are not notified. For example,
        /// with nodes A, B and C and B queued, B is notified, and C only if it shares B's viewport.
        /// </summary>
        private void CameraMoving() {
            bool Encontrado = false;
            while (this._CameraMoved.Count > 0) {
                clTreeNode Node = this._CameraMoved[0];
                if (Node._Plotagem != null)
                    Node._Plotagem.CameraMoved();

                Encontrado = false;
                for (int I = 0; I < Node.TreeView.Nodes.Count; I++) {
                    if (!Encontrado) {
                        if (Node == Node.TreeView.Nodes[I])
                            Encontrado = true;
                    }
                    else {
                        clTreeNode Seguinte = (clTreeNode)Node.TreeView.Nodes[I];
                        if (Seguinte._Plotagem.ViewPort == Node._Plotagem.ViewPort)
                            Seguinte._Plotagem.CameraMoved();
                    }
                }

                this._CameraMoved.RemoveAt(0);
            }
        }

        /// <summary>
        /// Adds queued nodes in order. Total is taken when the drain starts, and Atual counts only
        /// entries that have a progress handler, so three entries with handlers report 1 de 3, 2 de
        /// 3 and 3 de 3.
        /// </summary>
        private void AdicionandoCalculo() {
            int Total, Atual;
            string Mensagem;
            clTreeNode Node;

            lock (this._AdicionarNovoCalculo) {
                Total = this._AdicionarNovoCalculo.Count;
                Atual = 0;
                while (this._AdicionarNovoCalculo.Count > 0) {
                    // Progress text sent before the node is added, named with the node's default
                    // name.
                    if (this._AdicionarNovoCalculo[0].MostrarProgresso != null) {
                        Atual++;
                        Mensagem = Idiomas.RetornaMensagem("carregando", typeof(CALTETEC.Constantes.Gerais)) + " \"" + this._AdicionarNovoCalculo[0].Node.GetNomePadrao() + "\"";
                        Mensagem = Mensagem + "\r\n" + Atual.ToString() + " de " + Total.ToString();
                        this._AdicionarNovoCalculo[0].MostrarProgresso(Mensagem);
                    }

                    Node = this._AdicionarNovoCalculo[0].Node;
                    if (Node != null) {
                        if (Node._Plotagem != null)
                            Node._Plotagem.SetControleGrafico(this.ctrlXNAControl1);

                        this.PegarIcone(Node);

                        // SetarPrincipal runs before the node joins the tree, so its scan stops
                        // plotting the older principal-flagged nodes but not this one.
                        if (Node.Principal)
                            this.SetarPrincipal(Node);

                        // Once in the tree, the node gets the mouse event manager, joins the
                        // analysis list and resets its plot on the current device.
                        this.tvCalculos.Nodes.Add(Node);
                        Node.SetarClasseEventosMouse(this._GerenciaEventos);
                        this._Analise.Calculos.Calculos.Add(Node);
                        Node._Plotagem.ResetDevice();

                        // Saved data is loaded only after the node is in the tree and its device
                        // is set.
                        if (this._AdicionarNovoCalculo[0].DadosParaCarregar != "" && this._AdicionarNovoCalculo[0].DadosParaCarregar != null)
                            Node.Carregar(this._AdicionarNovoCalculo[0].DadosParaCarregar);

                        // Result nodes become choices in the report combo.
                        if (Node is IResultado)
                            this.AdicionarComboResultado(Node);

                        if (this._AdicionarNovoCalculo[0].MostrarConfiguracoes)
                            Node.MostrarConfiguracoes();
                    }

                    // Same counter as before, now reporting that this node has finished loading.
                    if (this._AdicionarNovoCalculo[0].MostrarProgresso != null) {
                        Mensagem = Idiomas.RetornaMensagem("carregado", typeof(CALTETEC.Constantes.Gerais)) + " \"" + this._AdicionarNovoCalculo[0].Node.GetNomePadrao() + "\"";
                        Mensagem = Mensagem + "\r\n" + Atual.ToString() + " de " + Total.ToString();
                        this._AdicionarNovoCalculo[0].MostrarProgresso(Mensagem);
                    }

                    this._AdicionarNovoCalculo.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Each delegate is called with its stored arguments. Errors are swallowed so every entry
        /// is always disposed and removed, even when its call fails.
        /// </summary>
        private void AcaoSincronaParametros() {
            lock (this._AcaoSincronaParametros) {
                while (this._AcaoSincronaParametros.Count > 0) {
                    try {
                        this._AcaoSincronaParametros[0].Metodo.DynamicInvoke(this._AcaoSincronaParametros[0].Parametros);
                    }
                    catch (Exception) { }

                    this._AcaoSincronaParametros[0].Dispose();
                    this._AcaoSincronaParametros.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// For each queued node, every other top-level node rebuilds its links to it. An exception
        /// ends the whole drain, and the entry it was on stays queued for the next pass.
        /// </summary>
        private void RecriandoVinculos() {
            try {
                lock (this._RecriarVinculos) {
                    while (this._RecriarVinculos.Count > 0) {
                        for (int I = 0; I < this.tvCalculos.Nodes.Count; I++) {
                            clTreeNode Node = (clTreeNode)this.tvCalculos.Nodes[I];
                            if (Node != this._RecriarVinculos[0])
                                Node.RecriarVinculos(this._RecriarVinculos[0]);
                        }

                        this._RecriarVinculos.RemoveAt(0);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Two-phase close flag: the first FormClosing sets it and cancels; Render then stops
        /// plotting and calls Close again.
        /// </summary>
        private bool _Fechar;
        /// <summary>
        /// Unsaved-changes flag: set by a new analysis, drops, non-tool deletes and
        /// MarcarParaSalvar, cleared by a successful Salvar; when set, closing asks whether to
        /// save.
        /// </summary>
        private bool _Salvar;
        /// <summary>
        /// Marks an analysis that was never saved; closing it with No removes it.
        /// </summary>
        private bool _Novo;
        /// <summary>
        /// Set by the graphics control's Resize handler and handled at the start of the next
        /// VerificarAcoes pass.
        /// </summary>
        private bool _Resizing;
        /// <summary>
        /// Node whose plot sets the background, camera and scroll bar and where drawing starts,
        /// unless _PrincipalTemp is set.
        /// </summary>
        private clTreeNode _Principal;
        /// <summary>
        /// Temporary override of _Principal chosen through SetarPrincipalTemp; while set, it drives
        /// the background, camera, scroll bar and drawing.
        /// </summary>
        private clTreeNode _PrincipalTemp;

        /// <summary>
        /// Sets the flags and only the parameterless action queue; the other queues are created
        /// only by the overload that takes the main form.
        /// </summary>
        public frmExperimento() {
            this.InitializeComponent();
            this._Carregando = false;
            this._Configurando = null;
            this._GerenciaEventos = new clGerenciaEventos();
            this._AcaoSincrona = new List<UsoGeralHandler>();
            this._VerificarErros = false;
            this._Fechar = false;
            this._Salvar = false;
            this._Novo = false;
            this._Plotar = false;
            this._Shake = new Classes.Shake();
            // The scroll bar stays disabled until a node reports its total number of points.
            this.hScrollBar1.Value = 0;
            this.hScrollBar1.Enabled = false;
        }

        /// <summary>
        /// Creates the remaining queues and hooks the mouse wheel, which InitializeComponent does
        /// not wire. The main form's mExpress item stays enabled while this form is open and is
        /// disabled when a close is not cancelled.
        /// </summary>
        public frmExperimento(frmPrincipal FormularioPrincipal)
            : this() {
            this._FormularioPrincipal = FormularioPrincipal;
            this._PlotagensResetar = new List<clResetar>();
            this._ReferenciasRecalcular = new List<string>();
            this._MudarNomeReferencia = new List<string[,]>();
            this._AbrirConfiguracoes = new List<clTreeNode>();
            this._ExcluirNode = new List<clTreeNode>();
            this._CameraMoved = new List<clTreeNode>();
            this._AdicionarNovoCalculo = new List<clNovoCalculo>();
            this._AcaoSincronaParametros = new List<clAcaoComParametros>();
            this._RecriarVinculos = new List<clTreeNode>();  
            this.ctrlXNAControl1.MouseWheel += new MouseEventHandler(ctrlXNAControl1_MouseWheel);
            this._Calcular = new List<ICalculo>();

            if (FormularioPrincipal != null)
                FormularioPrincipal.mExpress.Enabled = true;
        }

        /// <summary>
        /// A new analysis also starts as unsaved, so closing it without saving always asks first.
        /// </summary>
        public frmExperimento(frmPrincipal FormularioPrincial, bool Novo)
            : this(FormularioPrincial) {
            this._Salvar =
            this._Novo = Novo;
        }

        #region Eventos Publicos
        /// <summary>
        /// Queues the node with its settings opened after the add and with no data to load; like
        /// every overload, it only queues, and the add happens on the next pass.
        /// </summary>
        public void AdicionarCalculo(clTreeNode treeNode) {
            lock (this._AdicionarNovoCalculo)
                this._AdicionarNovoCalculo.Add(new clNovoCalculo(treeNode, true, ""));
        }

        public void AdicionarCalculo(clTreeNode treeNode, bool MostrarConfiguracoes, string DadosParaCarregar) {
            lock (this._AdicionarNovoCalculo)
                this._AdicionarNovoCalculo.Add(new clNovoCalculo(treeNode, MostrarConfiguracoes, DadosParaCarregar));
        }

        public void AdicionarCalculo(clTreeNode treeNode, bool MostrarConfiguracoes, string DadosParaCarregar, MostrarResultadoHandler Progresso) {
            lock (this._AdicionarNovoCalculo)
                this._AdicionarNovoCalculo.Add(new clNovoCalculo(treeNode, MostrarConfiguracoes, DadosParaCarregar, Progresso));
        }

        /// <summary>
        /// Queues a whole batch under one lock, so AdicionandoCalculo counts the batch in a single
        /// total for its progress messages.
        /// </summary>
        public void AdicionarCalculo(List<clNovoCalculo> Calculos) {
            lock (this._AdicionarNovoCalculo) {
                int Count = Calculos.Count;
                for (int i = 0; i < Count; i++) {
                    this._AdicionarNovoCalculo.Add(Calculos[i]);
                }
            }
        }

        /// <summary>
        /// Only result nodes are listed, under their current text, which renames and deletes later
        /// match exactly.
        /// </summary>
        public void AdicionarComboResultado(clTreeNode Treenode) {
            if (Treenode is IResultado) {
                this.cbRelatorio.Items.Add(Treenode.Text);
            }
        }

        /// <summary>
        /// Registers the node's icon in the main form's shared list under its default name and uses
        /// the returned index for both the normal and the selected image.
        /// </summary>
        private void PegarIcone(clTreeNode Node) {
            if (Node.GetIcone() != null) {
                Node.ImageIndex = (Node.SelectedImageIndex = this._FormularioPrincipal._ListaIconesCalculos.Add(Node.GetIcone(), Node.GetNomePadrao()));
            }
        }

        /// <summary>
        /// Skips plots already queued, compared by reference. It takes no lock, which lets
        /// ResetarCalculos call it while holding the queue.
        /// </summary>
        public void AdicionarPlotagemResetar(clResetar Classe) {
            bool Contem = false;
            for (int I = 0; I < this._PlotagensResetar.Count; I++) {
                if (this._PlotagensResetar[I]._Plotagem == Classe._Plotagem) {
                    Contem = true;
                    break;
                }
            }
            if (Contem == false) {
                this._PlotagensResetar.Add(Classe);
            }
        }

        /// <summary>
        /// Ignores duplicate names and does nothing once Dispose has nulled the queue.
        /// </summary>
        public void AdicionarRecalcular(string Referencia) {
            try {
                if (this._ReferenciasRecalcular != null)
                    if (!this._ReferenciasRecalcular.Contains(Referencia)) {
                        this._ReferenciasRecalcular.Add(Referencia);
                    }
            }
            catch {
            }
        }

        /// <summary>
        /// Queues each calculation instance at most once; errors are swallowed.
        /// </summary>
        public void AdicionarCalcular(ICalculo Calculo) {
            try {
                lock (this._Calcular) {
                    if (!this._Calcular.Contains(Calculo)) {
                        this._Calcular.Add(Calculo);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Renames are not deduplicated and keep their order, so A to B followed by B to C is
        /// applied as two steps.
        /// </summary>
        public void AdicionarMudarNomeReferencia(string NomeAntigo, string NomeNovo) {
            try {
                if (this._MudarNomeReferencia != null) {
                    String[,] Referencia = new String[1, 2];

                    Referencia[0, 0] = NomeAntigo;
                    Referencia[0, 1] = NomeNovo;

                    this._MudarNomeReferencia.Add(Referencia);
                }
            }
            catch {
            }
        }

        public void AdicionarAcaoSincrona(UsoGeralHandler Acao) {
            try {
                lock (this._AcaoSincrona) {
                    this._AcaoSincrona.Add(Acao);
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Takes no lock and does not deduplicate; CameraMoving drains it on the next pass.
        /// </summary>
        public void AdicionarCameraMoved(clTreeNode Node) {
            this._CameraMoved.Add(Node);
        }

        /// <summary>
        /// The same node, compared by reference, is queued only once.
        /// </summary>
        public void AdicionarExcluirNode(clTreeNode Node) {
            lock (this._ExcluirNode) {
                foreach (clTreeNode _Nod in this._ExcluirNode)
                    if (_Nod == Node)
                        return;

                this._ExcluirNode.Add(Node);
            }
        }

        /// <summary>
        /// The params array is stored as it is and passed to DynamicInvoke later, so arguments must
        /// match the delegate's signature.
        /// </summary>
        public void AdicionarAcaoSincronaParametros(Delegate Acao, params Object[] Parametros) {
            try {
                lock (this._AcaoSincronaParametros) {
                    this._AcaoSincronaParametros.Add(new clAcaoComParametros(Acao, Parametros));
                }
            }
            catch {
            }
        }

        public void AdicionarRecriarVinculos(clTreeNode TreeNode) {
            try {
                lock (this._RecriarVinculos) {
                    this._RecriarVinculos.Add(TreeNode);
                }
            }
            catch { }
        }

        public void AdicionarMostrarConfiguracao(clTreeNode Calculo) {
            lock (this._AbrirConfiguracoes) {
                this._AbrirConfiguracoes.Add(Calculo);
            }
        }

        /// <summary>
        /// Removes every queued reset for this plot; I-- makes the loop look again at the entry
        /// that moved into the freed slot.
        /// </summary>
        public void RemoverPlotagemResetar(ClasseBase Classe) {
            lock (this._PlotagensResetar) {
                for (int I = 0; I < this._PlotagensResetar.Count; I++) {
                    if (this._PlotagensResetar[I]._Plotagem == Classe) {
                        this._PlotagensResetar.RemoveAt(I);
                        I--;
                    }
                }
            }
        }
        #endregion

        #region TreeView Events
        /// <summary>
        /// Opening settings is deferred to the next pass; MouseDown has already selected the node
        /// under the cursor.
        /// </summary>
        private void tvCalculos_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            if (this.tvCalculos.SelectedNode != null)
                this._AbrirConfiguracoes.Add((clTreeNode)this.tvCalculos.SelectedNode);
        }

        /// <summary>
        /// Only queues the delete; the confirmation dialog appears during the next pass.
        /// </summary>
        private void tvCalculos_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                if (this.tvCalculos.SelectedNode != null) {
                    this.AdicionarExcluirNode((clTreeNode)this.tvCalculos.SelectedNode);
                }
            }
        }

        /// <summary>
        /// Allows a move only for a known calculation node from this tree; anything else leaves the
        /// effect unchanged.
        /// </summary>
        private void tvCalculos_DragEnter(object sender, DragEventArgs e) {
            TreeNode A = this.VerificarNode(e);
            if (A != null && A.TreeView == this.tvCalculos)
                e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Shows a grey placeholder with the dragged node's text and icon just above the hovered
        /// node. The early return covers no dragged node, no node under the cursor, or the
        /// placeholder itself, which has the dragged node's text but is another node. For example,
        /// dragging D over B in A, B, C, D gives A, placeholder, B, C, D.
        /// </summary>
        private void tvCalculos_DragOver(object sender, DragEventArgs e) {
            Point TargetPoint = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            TreeNode ChildNode;
            TreeNode n = this.VerificarNode(e);
            ChildNode = this.RetornoarItemTreeView(this.tvCalculos, TargetPoint.X, TargetPoint.Y);

            if (n == null || ChildNode == null || ChildNode.Text == n.Text && ChildNode != n) {
                return;
            }

            // Hovering the node right below the dragged one is refused, since dropping there would
            // not move anything.
            if (n.Index + 1 == ChildNode.Index)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (n != null) {
                if (this._NodeTemp != null) {
                    // The current placeholder stays only when it sits right above the dragged node
                    // and the hovered node sits right above it; otherwise it is removed and
                    // inserted again at the hovered node's index.
                    if (this._NodeTemp.Index != n.Index - 1 || this._NodeTemp.Index - 1 != ChildNode.Index) {
                        tvCalculos.Nodes.Remove(this._NodeTemp);
                    }
                    else {
                        return;
                    }
                }

                if (ChildNode != null && ChildNode != n) {

                    this._NodeTemp = new clTemp(n.Text);
                    this._NodeTemp.SelectedImageIndex = this._NodeTemp.ImageIndex = n.ImageIndex;
                    this._NodeTemp.ForeColor = System.Drawing.Color.LightGray;

                    tvCalculos.Nodes.Insert(ChildNode.Index, this._NodeTemp);
                    e.Effect = DragDropEffects.Move;
                }
                else if (ChildNode == n)
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// The drop target is the node right after the placeholder. The placeholder is removed, and
        /// the dragged node is reinserted at the target's index, just above it. For example,
        /// dropping D on A, placeholder, B, C, D takes B as the target, and the tree becomes A, D,
        /// B, C.
        /// </summary>
        private void tvCalculos_DragDrop(object sender, DragEventArgs e) {

            if (e.Effect == DragDropEffects.Move) {
                TreeNode n = this.VerificarNode(e);
                TreeNode ChildNode = null;

                if (n != null && this._NodeTemp != null) {
                    if (this._NodeTemp != null) {
                        ChildNode = this.tvCalculos.Nodes[this._NodeTemp.Index + 1];

                        this.tvCalculos.Nodes.Remove(this._NodeTemp);
                        this._NodeTemp.Dispose();
                        this._NodeTemp = null;
                    }

                    tvCalculos.Nodes.Remove(n);
                    tvCalculos.Nodes.Insert(ChildNode.Index, n);

                    // After the move, the principal-flagged node nearest the bottom becomes the
                    // principal if it is not already; its plot is reset with its dependents and
                    // its camera update is forced.
                    for (int I = this.tvCalculos.Nodes.Count - 1; I >= 0; I--) {
                        if (((clTreeNode)(this.tvCalculos.Nodes[I])).Principal) {
                            if (this.tvCalculos.Nodes[I] == this._Principal)
                                break;
                            this.SetarPrincipal((clTreeNode)tvCalculos.Nodes[I]);
                            this._Principal.VincularEventosMouse();
                            this._Principal.Plotar = true;
                            this.AdicionarPlotagemResetar(new clResetar(this._Principal._Plotagem, true));
                            this._Principal._Plotagem.ForcarCameraMoved = true;
                            break;
                        }
                    }

                    this._Salvar = true;
                }

                // Plotting resumes after any move drop, since MouseMove stopped it when the drag
                // began.
                this._Plotar = true;
            }

            // Cleared so the next drag starts with no effect.
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// A left-button drag starts only once the pointer leaves the vertical band of the selected
        /// node recorded in AfterSelect. Plotting stops until the drop or drag leave handlers turn
        /// it back on.
        /// </summary>
        private void tvCalculos_MouseMove(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left && this._NodeTemp == null) {
                if (this.tvCalculos.SelectedNode != null) {

                    if (e.Y < this._BordaItemCalculo.Y || e.Y > this._BordaItemCalculo.Y + this._BordaItemCalculo.Height) {
                        this._Plotar = false;
                        this.tvCalculos.DoDragDrop(this.tvCalculos.SelectedNode, DragDropEffects.Move);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the placeholder when the drag leaves the tree and lets Render draw again.
        /// </summary>
        private void tvCalculos_DragLeave(object sender, EventArgs e) {
            if (this._NodeTemp != null) {
                this.tvCalculos.Nodes.Remove(this._NodeTemp);
                this._NodeTemp.Dispose();
                this._NodeTemp = null;
            }

            this._Plotar = true;
        }

        /// <summary>
        /// Bounds of the selected node, used by MouseMove to tell a click from the start of a drag.
        /// </summary>
        private Rectangle _BordaItemCalculo;

        /// <summary>
        /// Copied as a new rectangle so later scrolling of the tree does not move the stored band.
        /// </summary>
        private void tvCalculos_AfterSelect(object sender, TreeViewEventArgs e) {
            if (e.Node != null) {
                this._BordaItemCalculo = new Rectangle(e.Node.Bounds.Location, e.Node.Bounds.Size);
            }
        }

        /// <summary>
        /// Selects the node under the cursor, or none over empty space, before drag, double-click
        /// or Delete read SelectedNode.
        /// </summary>
        private void tvCalculos_MouseDown(object sender, MouseEventArgs e) {
            this.SelecionarItemTreeView(this.tvCalculos, e.X, e.Y);
        }

        #endregion

        #region NovaTela Events

        /// <summary>
        /// A new sprite batch is created for the new device, and every node's plot, children
        /// included, resets on it before plotting resumes.
        /// </summary>
        private void ctrlXNAControl1_DeviceReset(GraphicsDevice pDevice) {
            this.spriteBatch = new SpriteBatch(pDevice);
            this.ResetarDeviceNodes(pDevice, this.tvCalculos.Nodes);
            this._Plotar = true;
        }

        /// <summary>
        /// Clears to the active node's background color, updates the camera, then draws in three
        /// passes numbered 0 to 2. Each pass walks from the active node down through NextNode, so
        /// nodes above it are never drawn, and the walk stops after the node in _Configurando. Each
        /// plot draws its sprite layer inside a Begin/End pair and then its device layer.
        /// </summary>
        private void ctrlXNAControl1_OnFrameRender(GraphicsDevice pDevice) {
            if (pDevice == null || this.spriteBatch == null)
                return;
            try {
                clTreeNode Tn;
                bool Vincular = false;
                Color CorFundo = Color.White;
                if (this._PrincipalTemp == null)
                    Tn = this._Principal;
                else
                    Tn = this._PrincipalTemp;

                if (Tn != null && Tn._Plotagem != null)
                    CorFundo = Tn._Plotagem.CorFundo;
                    
                pDevice.Clear(CorFundo);

                bool Movido = false;

                // The camera is updated only when a principal with a plot exists, even when a
                // temporary principal is the one being moved.
                if (this._Principal != null && this._Principal._Plotagem != null) {
                    if (this._PrincipalTemp == null)
                        Movido = this._Principal._Plotagem.AtualizarCamera();
                    else
                            Movido = this._PrincipalTemp._Plotagem.AtualizarCamera();
                }

                Tn = null;
                for (byte PrimList = 0; PrimList < 3; PrimList++) {
                    if (this.tvCalculos.Nodes.Count <= 0)
                        continue;

                    if (this._PrincipalTemp == null)
                        Tn = this._Principal;
                    else
                        Tn = this._PrincipalTemp;

                    // When the camera moved, the active node is asked to update the scroll bar
                    // through its AtualizarScroll event.
                    if (Movido && Tn != null)
                        Tn.InvokeAtualizarScroll();
                    while (Tn != null) {
                        // Checked before moving to the next node, so the walk ends right after the
                        // node being configured is drawn.
                        Vincular = Tn == this._Configurando;

                        if (Tn.Plotar) {
                            // CameraMoved runs only on the first pass so each moved plot is told
                            // once per frame.
                            if (PrimList == 0)
                                if (Movido)
                                    Tn._Plotagem.CameraMoved();

                            this.spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
                            if (Tn._Plotagem != null)
                                Tn._Plotagem.Render(this.spriteBatch, PrimList);
                            this.spriteBatch.End();

                            if (Tn._Plotagem != null)
                                Tn._Plotagem.Render(pDevice, PrimList);
                        }

                        Tn = (clTreeNode)Tn.NextNode;

                        if (Vincular)
                            break;
                    }
                }

                // Taken after all three passes so the back buffer holds the whole frame.
                if (this._ScreenShot) {
                    this._ScreenShot = false;
                    this.Invoke(new UsoGeralHandler(this.ScreenShot));
                }
            }
            catch (Exception E) {
                // Ending a batch left open by the failing Begin lets the next frame's Begin
                // succeed.
                if (E.Message.ToLower().StartsWith("begin cannot be called")) {
                    try {
                        this.spriteBatch.End();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Waits 50 ms, then releases the sprite batch; OnFrameRender draws nothing until
        /// DeviceReset creates a new one.
        /// </summary>
        private void ctrlXNAControl1_DeviceResetting()
        {
            Thread.Sleep(50);
            if (this.spriteBatch != null)
            {
                this.spriteBatch.Dispose();
                this.spriteBatch = null;
            }
        }

        /// <summary>
        /// Ignored while minimized or at zero width or height; otherwise the resize is done on the
        /// next VerificarAcoes pass.
        /// </summary>
        private void ctrlXNAControl1_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized || this.ctrlXNAControl1.Width == 0 || this.ctrlXNAControl1.Height == 0)
                return;

            this._Resizing = true;
        }

        /// <summary>
        /// The event manager picks the cursor, which is assigned only when it differs from the
        /// current one.
        /// </summary>
        private void ctrlXNAControl1_MouseDown(object sender, MouseEventArgs e) {
            System.Windows.Forms.Cursor Cursor = this._GerenciaEventos.DispararMouseDown(sender, e);
            if (this.ctrlXNAControl1.Cursor != Cursor)
                this.ctrlXNAControl1.Cursor = Cursor;
        }

        private void ctrlXNAControl1_MouseUp(object sender, MouseEventArgs e) {
            System.Windows.Forms.Cursor Cursor = this._GerenciaEventos.DispararMouseUp(sender, e);
            if (this.ctrlXNAControl1.Cursor != Cursor)
                this.ctrlXNAControl1.Cursor = Cursor;
        }

        /// <summary>
        /// When the shake tracker reports a shake from the latest positions, the shake event fires
        /// and the tracker starts over; then the move is dispatched as usual.
        /// </summary>
        private void ctrlXNAControl1_MouseMove(object sender, MouseEventArgs e) {
            if (this._Shake.AtualizarPosicao(e)) {
                this._GerenciaEventos.DispararMouseShaked(sender);
                this._Shake.ResetarShake();
            }

            System.Windows.Forms.Cursor Cursor = this._GerenciaEventos.DispararMouseMove(sender, e);
            if (this.ctrlXNAControl1.Cursor != Cursor)
                this.ctrlXNAControl1.Cursor = Cursor;
        }

        /// <summary>
        /// Wired in the constructor; the cursor is handled as for the other mouse events.
        /// </summary>
        private void ctrlXNAControl1_MouseWheel(object sender, MouseEventArgs e) {
            System.Windows.Forms.Cursor Cursor = this._GerenciaEventos.DispararMouseWheel(sender, e);
            if (this.ctrlXNAControl1.Cursor != Cursor)
                this.ctrlXNAControl1.Cursor = Cursor;
        }
        #endregion

        #region clTreeNode Events

        /// <summary>
        /// The scroll bar's range is an int, so larger point totals are scaled down by a whole
        /// factor. For 3,000,000,000 points the ratio to int.MaxValue is about 1.4, the factor is 2
        /// and Maximum is 1,500,000,000. Any total up to int.MaxValue gives factor 1, and zero
        /// disables the bar.
        /// </summary>
        private void _Principal_TotalDePontos(clTreeNode sender, uint Valor) {
            if (Valor > 0) {
                float Result = ((float)Valor / int.MaxValue);
                this._FatorMultiplicativoScroll = (byte)Math.Ceiling(Result);
                this.hScrollBar1.Maximum = (int)(Valor / this._FatorMultiplicativoScroll);
            }
            else
                this.hScrollBar1.Maximum = 0;

            this.hScrollBar1.Enabled = this.hScrollBar1.Maximum > 0;
        }

        /// <summary>
        /// Queued, so the bar is set during the next VerificarAcoes pass.
        /// </summary>
        private void _Principal_AtualizarScroll(clTreeNode sender) {
            this.AdicionarAcaoSincronaParametros(new clTreeNode.ValidadoHandler(this.AtualizandoScroll), sender);
        }

        /// <summary>
        /// Changes the bar only while it is enabled.
        /// </summary>
        private void AtualizandoScroll(clTreeNode Sender) {
            if (this.hScrollBar1.Enabled)
                this.hScrollBar1.Value = (int)Sender.RetornarIndexCamera();
        }

        #endregion

        /// <summary>
        /// Moves the point-total and scroll subscriptions from the old principal to the new node.
        /// Every principal-flagged node already in the tree loses its mouse binding and stops
        /// plotting. Callers that want the new principal drawn set its Plotar and mouse binding
        /// themselves, as the drop handler does.
        /// </summary>
        private void SetarPrincipal(clTreeNode NovoTreeNode) {
            if (this._Principal != null) {
                this._Principal.TotalDePontos -= this._Principal_TotalDePontos;
                this._Principal.AtualizarScroll -= this._Principal_AtualizarScroll;
            }
            for (int I = 0; I < this.tvCalculos.Nodes.Count; I++)
                if (((clTreeNode)(this.tvCalculos.Nodes[I])).Principal) {
                    ((clTreeNode)(this.tvCalculos.Nodes[I])).DesvincularEventosMouse();
                    ((clTreeNode)(this.tvCalculos.Nodes[I])).Plotar = false;
                }

            this._Principal = NovoTreeNode;
            this._Principal.TotalDePontos += this._Principal_TotalDePontos;
            this._Principal.AtualizarScroll += this._Principal_AtualizarScroll;
        }

        /// <summary>
        /// Ticks from other threads are sent to the UI thread, and _Plotando drops ticks that
        /// arrive while a frame is in progress. The shake counter advances on every accepted tick,
        /// even when nothing is drawn. Closing is checked before the queues are drained and the
        /// frame is drawn.
        /// </summary>
        internal void Render() {
            try {
                if (this._Plotando)
                    return;

                if (this.InvokeRequired) {
                    this.Invoke(new UsoGeralHandler(this.Render));
                    return;
                }

                this._Plotando = true;
                this._Shake.IncrementarEstouro();

                if (!this._Plotar || this._Carregando) {
                    this._Plotando = false;
                    return;
                }

                if (this._Fechar) {
                    this._Plotar = false;
                    this.Invoke(new UsoGeralHandler(this.Fechando));
                    this._Plotando = false;
                    return;
                }


                // Already on the UI thread here, so this Invoke runs VerificarAcoes in place
                // before drawing.
                this.Invoke(new UsoGeralHandler(this.VerificarAcoes));

                // Checked again because a queued action can have turned plotting off.
                if (this._Plotar)
                    this.ctrlXNAControl1.Render();

                this._Plotando = false;
            }
            catch { }
        }

        /// <summary>
        /// Null between DeviceResetting and DeviceReset; OnFrameRender draws nothing while it is
        /// null.
        /// </summary>
        private SpriteBatch spriteBatch;
        private bool _Plotando;
        /// <summary>
        /// Grey placeholder shown during a tree drag; at most one exists at a time.
        /// </summary>
        private clTemp _NodeTemp;
        private CALTETEC.Classes.Shake _Shake;
        /// <summary>
        /// Set by F12 and cleared when the next frame takes the screenshot.
        /// </summary>
        private bool _ScreenShot;

        /// <summary>
        /// Walks the whole tree, children included, and has each node's plot reset on the current
        /// device.
        /// </summary>
        private void ResetarDeviceNodes(GraphicsDevice pDevice, TreeNodeCollection Nodes)
        {
            foreach (TreeNode node in Nodes)
            {
                ((clTreeNode)node)._Plotagem.ResetDevice();

                if (node.Nodes.Count > 0)
                    this.ResetarDeviceNodes(pDevice, node.Nodes);
            }
        }

        /// <summary>
        /// Walks the whole tree, children included, and has each node's plot adapt to the new
        /// control size.
        /// </summary>
        private void ResizeNodes(GraphicsDevice pDevice, TreeNodeCollection Nodes)
        {
            foreach (TreeNode node in Nodes)
            {
                ((clTreeNode)node)._Plotagem.Resize();

                if (node.Nodes.Count > 0)
                    this.ResizeNodes(pDevice, node.Nodes);
            }
        }

        /// <summary>
        /// Scroll value times this factor gives the camera index; it is 1 until a total above
        /// int.MaxValue is reported.
        /// </summary>
        private byte _FatorMultiplicativoScroll = 1;

        #region Propriedades

        public bool Plotar
        {
            get { return this._Plotar; }
            set { this._Plotar = value; }
        }

        /// <summary>
        /// Setting this pauses all queue handling and drawing until it is cleared.
        /// </summary>
        public bool Carregando
        {
            get { return this._Carregando; }
            set { this._Carregando = value; }
        }

        public CALTETEC.Classes.Shake Shake 
        {
            get { return this._Shake; }
        }

        public bool PrecisaSalvar
        {
            get { return this._Salvar; }
            set { this._Salvar = value; }
        }

        public clTreeNode NodePrincipal
        {
            get { return this._Principal; }
        }

        public clTreeNode NodePrincipalTemp
        {
            get { return this._PrincipalTemp; }
        }

        /// <summary>
        /// Reads through _Analise, which Dispose sets to null.
        /// </summary>
        public Analise Calculos
        {
            get { return this._Analise.Calculos; }
        }

        /// <summary>
        /// Returns an empty string when no report is selected.
        /// </summary>
        public String ResultandoSelecionado
        {
            get {
                if (this.cbRelatorio.SelectedIndex >= 0)
                    return this.cbRelatorio.Text;
                return "";
            }
        }
        #endregion

        #region Internos
        /// <summary>
        /// Tries Texto 1, Texto 2 and so on, returning the first name not used anywhere in the
        /// tree, ignoring case and surrounding spaces. With Media 1 and media 2 present it returns
        /// Media 3; a number is always added.
        /// </summary>
        internal String RetornarNomeNaoRepetido(string Texto)
        {
            int COunt = 0;
            bool Continuar = false;
            while (!Continuar)
            {
                COunt++;
                Continuar = true;
                if (this.ExisteNode(this.tvCalculos.Nodes, Texto + " " + COunt.ToString()))
                {
                    Continuar = false;
                }
            }
            return Texto + " " + COunt.ToString();
        }

        /// <summary>
        /// Depth-first search over all levels, comparing lower-cased, trimmed text.
        /// </summary>
        private bool ExisteNode(TreeNodeCollection Nodes, String NomeNode)
        {
            bool Existe = false;
            foreach (TreeNode child in Nodes)
            {
                if (child.Text.ToLower().Trim() == NomeNode.ToLower().Trim())
                {
                    return true;
                }
                if (child.Nodes.Count > 0)
                {
                    Existe = this.ExisteNode(child.Nodes, NomeNode);
                    if (Existe)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Formulário

        /// <summary>
        /// Turns the main menu on, then disables, across all tree levels, the menu items of nodes
        /// that cannot be inserted more than once.
        /// </summary>
        private void frmExperimento_Activated(object sender, EventArgs e) {
            ((CALTETEC.Formularios.frmPrincipal)this.ParentForm).AtivarDesativarMenu(true);
            DesativarItems(this.tvCalculos.Nodes);
        }

        private void frmExperimento_Deactivate(object sender, EventArgs e) {
            // Mono raises Deactivate after a closed MDI child has left its parent.
            if (this.ParentForm != null) ((CALTETEC.Formularios.frmPrincipal)this.ParentForm).AtivarDesativarMenu(false);
        }

        /// <summary>
        /// The first call only sets _Fechar and cancels, so the next Render tick stops plotting
        /// before calling Close again. On that second call, unsaved changes bring a Yes/No/Cancel
        /// prompt.
        /// </summary>
        private void frmExperimento_FormClosing(object sender, FormClosingEventArgs e) {
            if (this._Fechar == false) {
                this._Fechar = true;
                e.Cancel = true;
            }
            else {

                if (this._Salvar) {
                    String sTemp = Idiomas.RetornaMensagem("salvar", typeof(CALTETEC.Constantes.Idiomas.Formularios.Calculos.Experimento));
                    String sTemp2 = Idiomas.RetornaMensagem("titulosalvar", typeof(CALTETEC.Constantes.Idiomas.Formularios.Calculos.Experimento));

                    switch (MessageBox.Show(sTemp, sTemp2, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)) {
                        case System.Windows.Forms.DialogResult.Yes:
                            this.Salvar();
                            // A save that failed keeps the window open, as Cancel does.
                            if (this._Salvar)
                                goto case System.Windows.Forms.DialogResult.Cancel;
                            break;
                        case System.Windows.Forms.DialogResult.No:
                            // A never-saved analysis that the user chooses not to keep is removed.
                            if (this._Novo && this._Analise != null) {
                                this._Analise.Remove();
                                this._Analise = null;
                            }
                            break;
                        // Cancel restarts the two-phase close and resumes plotting.
                        case System.Windows.Forms.DialogResult.Cancel:
                            this._Fechar = false;
                            this._Plotar = true;
                            e.Cancel = true;
                            break;
                    }
                }
            }

            // The main form's mExpress item is disabled only when the form really closes.
            if (!e.Cancel && this._FormularioPrincipal != null)
                this._FormularioPrincipal.mExpress.Enabled = false;
        }

        #endregion

        /// <summary>
        /// Nothing is drawn or drained until the form has been shown.
        /// </summary>
        private void frmExperimento_Shown(object sender, EventArgs e) {
            this._Plotar = true;
        }

        /// <summary>
        /// Recursive over all levels; only nodes that do not allow several insertions have their
        /// menu item turned off.
        /// </summary>
        private void DesativarItems(TreeNodeCollection Nodes) {
            for (int i = 0; i < Nodes.Count; i++) {
                clTreeNode No = (clTreeNode)Nodes[i];
                if (No.MultiplasInsercoes == false)
                    No.DesativarItemMenu();

                if (Nodes[i].Nodes.Count > 0)
                    this.DesativarItems(Nodes[i].Nodes);
            }
        }

        private void cbRelatorio_SelectedIndexChanged(object sender, EventArgs e) {
            this.MostrarResultadoCalculos(this.cbRelatorio.Text);
        }

        /// <summary>
        /// Checks only top-level nodes and returns an empty list for a null collection.
        /// </summary>
        internal List<clTreeNode> ListarNodeReferenciado(TreeNodeCollection TreeNodes, String Nome) {
            List<clTreeNode> Result = new List<clTreeNode>();
            if (TreeNodes != null) {
                foreach (clTreeNode T in TreeNodes) {
                    if (T.PrecisaResetar(Nome))
                        Result.Add(T);
                }
            }
            return Result;
        }

        /// <summary>
        /// Marshals to the UI thread. It does nothing when the combo is empty or when the name is
        /// not the current selection, so a call for a stale name has no effect. Otherwise the
        /// matching result node fills the report list.
        /// </summary>
        public void MostrarResultadoCalculos(string Calculo) {
            if (this.cbRelatorio.InvokeRequired) {
                this.Invoke(new MostrarResultadoHandler(this.MostrarResultadoCalculos), Calculo);
                return;
            }

            if (this.cbRelatorio.Items.Count == 0)
                return;

            if (this.cbRelatorio.Text != Calculo)
                return;

            TreeView Treeview = this.tvCalculos;
            if (Treeview != null) {
                Object Resultado = this.SelecionarNode(Treeview.Nodes, Calculo);
                if (Resultado is IResultado) {
                    ((IResultado)Resultado).BuscarResultados(this.listView1);
                    if (this.listView1 != null) {
                        this.listView1.Invalidate();
                    }
                }
            }

        }

        /// <summary>
        /// Returns the first top-level node whose text matches exactly, case included, or null.
        /// </summary>
        internal clTreeNode SelecionarNode(TreeNodeCollection TreeNodes, String Nome) {
            foreach (TreeNode T in TreeNodes) {
                if (T.Text == Nome)
                    return (clTreeNode)T;
            }
            return null;
        }

        /// <summary>
        /// Opens the export dialog modally for the type of the node behind the selected report.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            if (this.cbRelatorio.SelectedItem != null) {
                TreeView treeView = this.tvCalculos;
                if (treeView != null) {
                    clTreeNode selecionado = this.SelecionarNode(treeView.Nodes, this.cbRelatorio.SelectedItem.ToString());
                    if (selecionado != null) {
                        frmExportar exportar = new frmExportar(this, selecionado.Tipo);
                        exportar.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Rendering stops after this node; passing null lets every node below the active one be
        /// drawn again.
        /// </summary>
        public void SetarConfigurando(clTreeNode Node) {
            this._Configurando = Node;
        }

        public void Salvar() {
            try {
                frmPrincipal fpPrincipal = ((frmPrincipal)this.ParentForm);
                // The analysis is saved under the project's analysis folder plus the node's full
                // tree path. On failure the error is shown and the flags stay set, so the
                // user is prompted again on close.
                this._Analise.Calculos.Salvar(fpPrincipal._ProjetoAberto, fpPrincipal._ProjetoAberto.PastaAnalises + this._Analise.FullPath);                    
                // Both flags are cleared only after a successful save, so closing no longer asks
                // and No cannot remove the saved analysis.
                this._Novo =
                this._Salvar = false;
            }
            catch (Exception E) {
                MessageBox.Show(E.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns whatever Calculos.SalvarExpress returns, or the exception it throws, instead of
        /// throwing.
        /// </summary>
        public Exception SalvarExpress(String NomeArquivo) {
            Exception Result = null;
            try {
                Result = this._Analise.Calculos.SalvarExpress(NomeArquivo);
            }
            catch (Exception E) {
                Result = E;
            }
            return Result;
        }

        /// <summary>
        /// Always unsubscribes first, so handlers are never attached twice. When subscribing, it
        /// raises the total and scroll updates at once so the bar matches this node.
        /// </summary>
        public void CriarRemoverEventoTreeNode(clTreeNode Node, bool Criar) {
            if (Node == null)
                return;

            Node.TotalDePontos -= _Principal_TotalDePontos;
            Node.AtualizarScroll -= this._Principal_AtualizarScroll;

            if (Criar) {
                Node.TotalDePontos += _Principal_TotalDePontos;
                Node.AtualizarScroll += this._Principal_AtualizarScroll;
                Node.AtualizarTotalPontos();
                Node.InvokeAtualizarScroll();
            }
        }

        /// <summary>
        /// Marks the analysis as changed, so closing asks whether to save.
        /// </summary>
        internal void MarcarParaSalvar() {
            this._Salvar = true;
        }

        protected TreeNode RetornoarItemTreeView(TreeView Controle, int X, int Y)
        {
            return Controle.GetNodeAt(X, Y);
        }

        /// <summary>
        /// The selection becomes null when the click is over empty space. Focus moves to the tree
        /// so the Delete key reaches its KeyDown handler.
        /// </summary>
        protected TreeNode SelecionarItemTreeView(TreeView Controle, int X, int Y)
        {
            Controle.SelectedNode = Controle.GetNodeAt(X, Y);
            if (!Controle.Focused)
            {
                Controle.Focus();
            }
            return Controle.SelectedNode;
        }

        /// <summary>
        /// Drag data is stored under the node's concrete type, so each known calculation type is
        /// probed in turn; any other type returns null and the drag is ignored.
        /// </summary>
        private TreeNode VerificarNode(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(clExperimento)))
            {
                return (TreeNode)e.Data.GetData(typeof(clExperimento));
            }
            if (e.Data.GetDataPresent(typeof(clFaixa)))
            {
                return (TreeNode)e.Data.GetData(typeof(clFaixa));
            }
            if (e.Data.GetDataPresent(typeof(clPicosVales)))
            {
                return (TreeNode)e.Data.GetData(typeof(clPicosVales));
            }
            if (e.Data.GetDataPresent(typeof(clSelecao)))
            {
                return (TreeNode)e.Data.GetData(typeof(clSelecao));
            }
            if (e.Data.GetDataPresent(typeof(clMedia)))
            {
                return (TreeNode)e.Data.GetData(typeof(clMedia));
            }
            if (e.Data.GetDataPresent(typeof(clFiltros)))
            {
                return (TreeNode)e.Data.GetData(typeof(clFiltros));
            }
            if (e.Data.GetDataPresent(typeof(clInterpolar)))
            {
                return (TreeNode)e.Data.GetData(typeof(clInterpolar));
            }
            if (e.Data.GetDataPresent(typeof(clTPTR)))
            {
                return (TreeNode)e.Data.GetData(typeof(clTPTR));
            }
            if (e.Data.GetDataPresent(typeof(clContracao)))
            {
                return (TreeNode)e.Data.GetData(typeof(clContracao));
            }
            if (e.Data.GetDataPresent(typeof(clArea)))
            {
                return (TreeNode)e.Data.GetData(typeof(clArea));
            }
            return null;
        }

        /// <summary>
        /// Only sets the flag; the check runs at the end of the next VerificarAcoes pass.
        /// </summary>
        public void VerificarErros() {
            this._VerificarErros = true;
        }

        /// <summary>
        /// Checks top-level nodes whose type is exactly clExperimento, not subclasses, and compares
        /// their CaminhoNode to the given path.
        /// </summary>
        public bool EstaUtilizandoArquivoMemoria(String FullPathNode) {
            for (int i = 0; i < this.tvCalculos.Nodes.Count; i++) {
                if (this.tvCalculos.Nodes[i].GetType() == typeof(clExperimento))
                    if (((clExperimento)this.tvCalculos.Nodes[i]).CaminhoNode == FullPathNode)
                        return true;
            }

            return false;
        }

        #region _SelecionarPrincipal

        /// <summary>
        /// Queued so the switch happens on the UI thread between frames.
        /// </summary>
        public void SetarPrincipalTemp(clTreeNode Node) {
            this.AdicionarAcaoSincronaParametros(new ParametrosClTreeNodeHandler(this.SetandoPrincipal), Node);
        }

        /// <summary>
        /// Releases any current temporary principal first. A node other than the principal becomes
        /// the temporary one and is drawn instead; null or the principal itself brings the
        /// principal back. Scroll and point-total events then follow whichever is active. For
        /// example, with principal A, passing B draws B and hides A, and passing null or A restores
        /// A.
        /// </summary>
        public void SetandoPrincipal(clTreeNode Node) {
            if (this._PrincipalTemp != null) {
                this.CriarRemoverEventoTreeNode(this._PrincipalTemp, false);
                this._PrincipalTemp.DesvincularEventosMouse();
                this._PrincipalTemp.Plotar = false;
                this._PrincipalTemp = null;
            }

            if (this._Principal != Node && Node != null) {
                this._PrincipalTemp = Node;
                this._PrincipalTemp.Plotar = true;
                this._PrincipalTemp.VincularEventosMouse();
                this._Principal.DesvincularEventosMouse();
                this._Principal.Plotar = false;
            }
            else if (Node == null || this._PrincipalTemp == null) {
                this._Principal.DesvincularEventosMouse();
                this._Principal.VincularEventosMouse();
                this._Principal.Plotar = true;
            }

            if (this._PrincipalTemp == null) {
                this.CriarRemoverEventoTreeNode(this._Principal, true);
            }
            else {
                this.CriarRemoverEventoTreeNode(this._Principal, false);
                this.CriarRemoverEventoTreeNode(this._PrincipalTemp, true);
            }
        }

        #endregion

        private void bSalvarAnalise_Click(object sender, EventArgs e) {
            this.Salvar();
        }

        /// <summary>
        /// KeyPreview lets F12 work from any child control; pressing it with modifier keys does not
        /// match.
        /// </summary>
        private void frmExperimento_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyData == Keys.F12)
                this._ScreenShot = true;
        }

        /// <summary>
        /// Copies the back buffer into a texture of the same size and saves it as JPG to a file the
        /// user picks; cancelling the dialog saves nothing, and errors are ignored.
        /// </summary>
        private void ScreenShot() {
            try {

                this._ScreenShot = false;

                using (Microsoft.Xna.Framework.Graphics.ResolveTexture2D screenshot = 
                    new Microsoft.Xna.Framework.Graphics.ResolveTexture2D(
                        this.ctrlXNAControl1.Device, 
                        this.ctrlXNAControl1.Device.PresentationParameters.BackBufferWidth, 
                        this.ctrlXNAControl1.Device.PresentationParameters.BackBufferHeight, 
                        1, 
                        Microsoft.Xna.Framework.Graphics.SurfaceFormat.Color)) {

                    this.ctrlXNAControl1.Device.ResolveBackBuffer(screenshot);

                    SaveFileDialog SaveImagem = new SaveFileDialog();
                    SaveImagem.Filter = Constantes.Gerais.imagemjpg + " (*.jpg)|*.jpg";
                    if (SaveImagem.ShowDialog() == DialogResult.OK) {
                        screenshot.Save(SaveImagem.FileName, Microsoft.Xna.Framework.Graphics.ImageFileFormat.Jpg);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Queued so the camera moves on the next pass and not inside the scroll event.
        /// </summary>
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e) {
            this.AdicionarAcaoSincronaParametros(new ParametrosIntGeralHandler(this.Scrolling), e.NewValue);
        }

        /// <summary>
        /// Scales the bar value back to a point index; with factor 2, a value of 100 becomes 200.
        /// The temporary principal takes precedence.
        /// </summary>
        private void Scrolling(int Valor) {
            if (this._PrincipalTemp != null)
                this._PrincipalTemp.AtualizarPosicaoCamera((uint)(Valor * this._FatorMultiplicativoScroll));
            else if (this._Principal != null)
                this._Principal.AtualizarPosicaoCamera((uint)(Valor * this._FatorMultiplicativoScroll));
        }

        /// <summary>
        /// Fits the graphics control above the scroll bar with a 5-pixel gap; a panel 518 high with
        /// a 17-pixel bar gives 496, as InitializeComponent sets.
        /// </summary>
        private void splitContainer1_Panel2_Resize(object sender, EventArgs e) {
            this.ctrlXNAControl1.Width = this.splitContainer1.Panel2.Width;
            this.ctrlXNAControl1.Height = this.splitContainer1.Panel2.Height - this.hScrollBar1.Height - 5;
        }
    }
}

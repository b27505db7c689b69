/*
 * Defines the abstract tree node that calculation tools derive from. It holds the node's name (its
 * Text), type, status, error list and context menu, along with links to the main form, the
 * experiment form, the plot and the configuration control. MostrarConfiguracoes replaces the tree
 * view with the node's configuration control and subscribes to its accept, advance, back and
 * cancel events. Each handler passes its step to the experiment form, which later runs validation
 * and EsconderConfiguracoes. Advance and back then open the neighbouring node's configuration.
 * Status changes recolour the node text, and Dispose releases the plot, errors and menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes.Erros;
using CALTETEC.Formularios;
using CALTETEC.Classes.Plotagem;
using System.Drawing;
using System.Security.Cryptography;
using meuTimer;
using CALTETEC.Classes.Calculos.Basicos.Experimento;

namespace CALTETEC.Classes.Calculos
{
    /// <summary>
    /// classe base pras expansões de sinais, mostrar configuração
    /// carregar, salvar, excluir, etc
    /// </summary>
    abstract class clTreeNode : TreeNode, IDisposable
    {
        #region Enumeracoes
        /// <summary>
        /// Outcome of Validando: the base implementation returns only Validado or Cancelar, and
        /// callers hide the configuration for anything except Alterar.
        /// </summary>
        protected enum e_AcaoValidar { Validado, Cancelar, Alterar }
        #endregion

        #region Variaveis
        /// <summary>
        /// Header of the error text: the localized message for the key existemerros followed by a
        /// blank line. Validando resets _Erros to this before appending specific problems.
        /// </summary>
        protected string c_Erro = Idiomas.RetornaMensagem("existemerros", typeof(Gerais)) + "\r\n\r\n";
        /// <summary>
        /// XML declaration with ISO-8859-1 encoding, ending in CRLF.
        /// </summary>
        public const string c_CabecalhoXML = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n";
        #endregion

        #region Eventos
        internal delegate void ValidadoHandler(clTreeNode sender);
        internal delegate void d_Int(clTreeNode sender, uint Valor);

        internal event ValidadoHandler Validado;
        public event d_Int TotalDePontos;

        public event ValidadoHandler AtualizarScroll;

        /// <summary>
        /// Each Invoke helper raises its event only when it has subscribers and swallows any
        /// exception a handler throws. A throwing handler also stops the remaining handlers in the
        /// invocation list from running.
        /// </summary>
        protected void InvokeValidado()
        {
            try
            {
                if (Validado != null)
                {
                    Validado.Invoke(this);
                }
            }
            catch
            {
            }
        }
        
        public void InvokeTotalDePontos(uint Valor)
        {
            try
            {
                if (TotalDePontos != null)
                {
                    TotalDePontos.Invoke(this, Valor);
                }
            }
            catch
            {
            }
        }

        public void InvokeAtualizarScroll()
        {
            try
            {
                if (AtualizarScroll != null)
                {
                    AtualizarScroll.Invoke(this);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Variaveis
        protected string _Senha = "<SENHA>";
        #endregion

        #region Atributos
        /// <summary>
        /// Configuration control shown by MostrarConfiguracoes. EsconderConfiguracoes disposes it
        /// and sets it to null, so a subclass must assign a new one before the next display or
        /// MostrarConfiguracoes returns without doing anything.
        /// </summary>
        internal ctrlBase _Configuracoes;
        internal frmPrincipal _FormularioPrincipal;
        protected string _Erros;
        protected e_EstatusCalculo _Estatus;
        internal ClasseBase _Plotagem;
        protected bool _Principal;
        internal Formularios.Experimento.frmExperimento FormularioExperimento;
        protected e_TipoCalculo _Tipo;
        protected List<DadosErro> _DadosErros;
        protected bool _Configurado;
        private bool _Carregando;
        protected Controles.Grafico.clGerenciaEventos _GerenciadorEventos;
        protected bool _Plotar;
        protected ContextMenuStrip _Menu;
        protected string _NomeReferencia;
        protected int _CanalReferencia;
        /// <summary>
        /// Exposed through MultiplasInsercoes. The constructor sets it to true, and subclasses may
        /// change it after base construction.
        /// </summary>
        protected bool _MultiplasInsercoes;
        #endregion

        #region Propriedades
        internal string Nome
        {
            get
            {
                return Text;
            }
        }

        public bool MultiplasInsercoes
        {
            get
            {
                return _MultiplasInsercoes;
            }
        }
        
        public e_TipoCalculo Tipo
        {
            get
            {
                return _Tipo;
            }
        }

        /// <summary>
        /// Defini se é a ferramenta principal da arvore
        /// </summary>
        public bool Principal
        {
            get
            {
                return _Principal;
            }
        }

        /// <summary>
        /// Estatus da ferramenta
        /// </summary>
        public e_EstatusCalculo Estatus
        {
            get
            {
                return _Estatus;
            }
        }

        public bool Plotar
        {
            get
            {
                return _Plotar;
            }
            set
            {
                _Plotar = value;
            }
        }

        public bool Configurado
        {
            get
            {
                return _Configurado;
            }
        }

        protected bool Carregando
        {
            get
            {
                return _Carregando;
            }
            set
            {
                _Carregando = value;
                // The loading flag is mirrored onto the plot whenever one is attached, so both
                // objects report the same state.
                if (_Plotagem != null)
                {
                    _Plotagem.Carregando = value;
                }
            }
        }

        public string NomeReferencia
        {
            get
            {
                return _NomeReferencia;
            }
        }

        public int CanalReferencia
        {
            get
            {
                return _CanalReferencia;
            }
        }
        #endregion

        public clTreeNode(string Text, frmPrincipal FormularioPrincipal, CALTETEC.Formularios.Experimento.frmExperimento FormularioExperimento,
            e_TipoCalculo Tipo)
            : base(Text)
        {
            // Defaults: plotting is on, there is no configuration control or plot yet, the node is
            // not principal and not configured, and there is no reference node (empty name,
            // channel 0).
            _Plotar = true;
            _Configuracoes = null;
            _FormularioPrincipal = FormularioPrincipal;
            _Plotagem = null;
            _MultiplasInsercoes = true;

            this.FormularioExperimento = FormularioExperimento;
            _Tipo = Tipo;

            _Principal = false;
            _DadosErros = new List<DadosErro>();
            _Configurado = false;

            _Carregando = false;

            _Menu = new ContextMenuStrip();

            _NomeReferencia = "";
            _CanalReferencia = 0;

            // The node owns _Menu and installs it as its own context menu; Dispose clears and
            // disposes it.
            base.ContextMenuStrip = _Menu;
        }

        protected void SetNome(string Nome)
        {
            base.Text = Nome;
        }

        public abstract string GetNomePadrao();

        /// <summary>
        /// Exclui a ferramenta
        /// </summary>
        public abstract void Excluir();

        /// <summary>
        /// Verifica se já existe algun nó com o mesmo nome
        /// </summary>
        /// <param name="Nome">Nome a ser verificado</param>
        public bool ExisteMesmoNome(string Nome)
        {
            // A node that is not in a tree cannot clash with any name.
            if (base.TreeView == null)
            {
                return false;
            }
            return ExisteMesmoNome(base.TreeView.Nodes, Nome);
        }

        /// <summary>
        /// Depth-first search over the whole tree that ignores this node. Names are compared
        /// trimmed and case-insensitively, so " Filtro" and "filtro " count as the same.
        /// </summary>
        private bool ExisteMesmoNome(TreeNodeCollection Nodes, string Nome)
        {
            bool Existe = false;
            foreach (clTreeNode node in Nodes)
            {
                if ((node.Text.ToLower().Trim() == Nome.ToLower().Trim()) && (node != this))
                {
                    return true;
                }
                
                if (node.Nodes.Count > 0)
                {
                    Existe = ExisteMesmoNome(node.Nodes, Nome);
                    if (Existe)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The order of steps matters: the tree is hidden and the control docked into the tree's
        /// parent, then the event handlers are attached, the advance and back buttons are enabled
        /// only when a next or previous sibling exists, the status is reset to OK, the main menu is
        /// disabled, and finally the control is notified that it has loaded.
        /// </summary>
        internal virtual void MostrarConfiguracoes()
        {

            if (_Configuracoes == null)
            {
                return;
            }
            
            base.TreeView.Visible = false;

            base.TreeView.Parent.Controls.Add(_Configuracoes);
            
            _Configuracoes.Visible = true;
            _Configuracoes.Dock = DockStyle.Fill;

            _Configuracoes.onAceitar += new ctrlBase.EventoConfigHandler(_Configuracoes_onAceitar);
            _Configuracoes.onAvancar += new ctrlBase.EventoConfigHandler(_Configuracoes_onAvancar);
            _Configuracoes.onCancelar += new ctrlBase.EventoConfigHandler(_Configuracoes_onCancelar);
            _Configuracoes.onRecuar +=new ctrlBase.EventoConfigHandler(_Configuracoes_onRecuar);

            _Configuracoes.AvancarEnabled = ((this.NextNode == null) ? false : true);
            _Configuracoes.RecuarEnabled = ((this.PrevNode == null) ? false : true);

            // Tells the experiment form that this node is now being configured;
            // EsconderConfiguracoes clears this again by passing null.
            FormularioExperimento.SetarConfigurando(this);
            AtualizarEstatus(e_EstatusCalculo.OK);

            _FormularioPrincipal.AtivarDesativarMenu(false);

            _Configuracoes.OnCarregado();
        }

        /// <summary>
        /// Ação de verificar
        /// </summary>
        protected virtual e_AcaoValidar Validando()
        {
            // Any node type other than TipoFerramenta marks the experiment as needing to be saved,
            // even when validation then fails.
            if (_Tipo != e_TipoCalculo.TipoFerramenta)
            {
                FormularioExperimento.MarcarParaSalvar();
            }
            _Erros = c_Erro;
            string Nome = UsoGeral.ValidarString(_Configuracoes.Nome);
            // A name already used by another node anywhere in the tree cancels validation and
            // appends the localized duplicate-name message to _Erros. The node keeps its old name
            // in that case.
            if(ExisteMesmoNome(Nome))
            {
                _Erros += Idiomas.RetornaMensagem("calculocommesmonome", typeof(Gerais)) + "\r\n";
                return e_AcaoValidar.Cancelar;
            }
            // On rename, the experiment form receives both the old and the new name so it can
            // update nodes that refer to this one.
            if (Nome != Text)
            {
                string NomeAntigo = base.Text;
                SetNome(Nome);
                FormularioExperimento.AdicionarMudarNomeReferencia(NomeAntigo, Nome);
            }

            return e_AcaoValidar.Validado;
        }

        /// <summary>
        /// Ação de cancelar
        /// </summary>
        protected virtual void Cancelando()
        {
            // Cancelling a node that was never configured records an error for it and turns its
            // status to Erro. Cancelling an already configured node leaves it unchanged.
            if (!_Configurado)
            {
                _DadosErros.Add(new DadosErro(Text, "HxA00005"));
                AtualizarEstatus(e_EstatusCalculo.Erro);
            }
        }
        
        /// <summary>
        /// Evento de recuar
        /// </summary>
        protected virtual void _Configuracoes_onRecuar(ctrlBase Configuracao)
        {
            // Each configuration event handler passes the matching step to
            // FormularioExperimento.AdicionarAcaoSincrona instead of running it directly inside
            // the control's event.
            FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(Recuando));
        }

        /// <summary>
        /// Evento de cancelar
        /// </summary>
        protected virtual void _Configuracoes_onCancelar(ctrlBase Configuracao)
        {
            FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(onCancelando));
        }

        /// <summary>
        /// Evento de avançar
        /// </summary>
        protected virtual void _Configuracoes_onAvancar(ctrlBase Configuracao)
        {
            FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(Avancando));
        }

        /// <summary>
        /// Evento de aceitar
        /// </summary>
        protected virtual void _Configuracoes_onAceitar(ctrlBase Configuracao)
        {
            FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(Aceitando));
        }

        private void Aceitando()
        {
            // In the base class Validando never returns Alterar, so the panel closes even when
            // validation was cancelled.
            if (Validando() != e_AcaoValidar.Alterar)
            {
                EsconderConfiguracoes(false);
            }
        }

        private void Avancando()
        {
            if (Validando() != e_AcaoValidar.Alterar)
            {
                EsconderConfiguracoes(false);
                // After closing, the plot is handed over to be reset and the next sibling's
                // configuration is opened through the same action mechanism. NextNode must be a
                // clTreeNode for the cast to succeed.
                FormularioExperimento.AdicionarPlotagemResetar(new CALTETEC.Formularios.Experimento.frmExperimento.clResetar(_Plotagem));
                FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(((clTreeNode)NextNode).MostrarConfiguracoes));
            }
        }

        private void onCancelando()
        {
            // Cancelando runs before the panel is torn down, so it can still read the node state
            // while _Configuracoes exists.
            Cancelando();
            EsconderConfiguracoes(true);
        }

        private void Recuando()
        {
            if (Validando() != e_AcaoValidar.Alterar)
            {
                EsconderConfiguracoes(false);
                // Mirrors Avancando, but opens the previous sibling's configuration instead of the
                // next one.
                FormularioExperimento.AdicionarPlotagemResetar(new CALTETEC.Formularios.Experimento.frmExperimento.clResetar(_Plotagem));
                FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(((clTreeNode)PrevNode).MostrarConfiguracoes));
            }
        }


        protected void IniciarErro()
        {
        }

        /// <summary>
        /// Reverses MostrarConfiguracoes: removes the control, shows the tree again, clears the
        /// configuring node and re-enables the main menu.
        /// </summary>
        protected virtual void EsconderConfiguracoes(bool Cancelado)
        {
            TreeView.Parent.Controls.Remove(_Configuracoes);
            TreeView.Visible = true;

            FormularioExperimento.SetarConfigurando(null);

            // Removing handlers with new delegate instances works because delegates compare equal
            // when they have the same target and method.
            _Configuracoes.onAceitar -= new ctrlBase.EventoConfigHandler(_Configuracoes_onAceitar);
            _Configuracoes.onAvancar -= new ctrlBase.EventoConfigHandler(_Configuracoes_onAvancar);
            _Configuracoes.onCancelar -= new ctrlBase.EventoConfigHandler(_Configuracoes_onCancelar);
            _Configuracoes.onRecuar -= new ctrlBase.EventoConfigHandler(_Configuracoes_onRecuar);

            // The control is disposed and dropped here, so it cannot be shown again without being
            // recreated.
            _Configuracoes.Dispose();
            _Configuracoes = null;

            FormularioExperimento.SetarPrincipalTemp(null);

            _FormularioPrincipal.AtivarDesativarMenu(true);
        }

        internal virtual void VincularEventosMouse()
        {
            if (_Plotagem != null)
            {
                // The EventosVinculados check prevents subscribing the plot's mouse handlers
                // twice.
                if (!_Plotagem.EventosVinculados)
                    _Plotagem.VincularEventosMouse();
            }
        }

        internal virtual void DesvincularEventosMouse()
        {
            if (_Plotagem != null)
            {
                _Plotagem.DesvincularEventosMouse();
            }
        }

        /// <summary>
        /// Verifica os erros no nó selecionado
        /// </summary>
        /// <returns>
        /// true - se achou erro no nó
        /// false - se não achou erro algum
        /// </returns>
        public virtual bool VerificarErros()
        {
            // An unconfigured node counts as an error. Each call on such a node appends another
            // error entry, so repeated checks add duplicates.
            if (!_Configurado)
            {
                _DadosErros.Add(new DadosErro(Text, "HxA00005"));
                return true;
            }
            return false;
        }

        public virtual void SetarClasseEventosMouse(Controles.Grafico.clGerenciaEventos Gerenciador)
        {
            if (_Plotagem != null)
            {
                _Plotagem.SetGerenciaEventos(Gerenciador);
            }
            // The manager is stored even when there is no plot yet, so a subclass can apply it to
            // a plot created later.
            _GerenciadorEventos = Gerenciador;
        }

        /// <summary>
        /// Salvar a instance atual numa string de bytes
        /// </summary>
        internal virtual string Salvar()
        {
            // The base node saves nothing; subclasses override Salvar, SalvarExpress and Carregar
            // to serialize their own settings.
            return "";
        }

        internal virtual string SalvarExpress()
        {
            return "";
        }

        /// <summary>
        /// Carregar a instance atual numa string de bytes
        /// </summary>
        internal virtual void Carregar(string Dados)
        {

        }

        internal virtual void MudarNomeReferencia(string NomeAntigo, string NomeNovo)
        {

        }

        public virtual void DesativarItemMenu()
        {

        }

        public virtual void RecriarVinculos(clTreeNode Referencia)
        {

        }

        /// <summary>
        /// Climbs the parent chain until it reaches the experiment form, and returns null when the
        /// chain ends first.
        /// </summary>
        internal Form RetornarFormulario(object Controle)
        {
            if (Controle == null)
            {
                return null;
            }

            // An object whose type's grandparent is TreeNode, such as a class derived directly
            // from clTreeNode, continues from its TreeView. Any other object must be a Control,
            // and the search moves to its Parent.
            if (Controle.GetType().BaseType.BaseType == typeof(TreeNode))
            {
                return RetornarFormulario(((TreeNode)Controle).TreeView);
            }
            if (Controle.GetType() == typeof(CALTETEC.Formularios.Experimento.frmExperimento))
            {
                return (Form)Controle;
            }
            return RetornarFormulario(((Control)Controle).Parent);
        }

        /// <summary>
        /// Searches depth-first for a node whose Text equals Nome. The search stops with null as
        /// soon as it reaches a node whose text equals this node's own text, so only nodes visited
        /// before this one can be returned.
        /// </summary>
        internal clTreeNode SelecionarNode(TreeNodeCollection TreeNodes, string Nome)
        {
            foreach (TreeNode node in TreeNodes)
            {
                if (node.Text == Text)
                {
                    return null;
                }
                if (node.Text == Nome)
                {
                    return (clTreeNode)node;
                }
                if (node.Nodes.Count > 0)
                {
                    TreeNode x = SelecionarNode(node.Nodes, Nome);
                    if (x != null)
                    {
                        return (clTreeNode)x;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares column captions of the first table only, ignoring case; the dataset must
        /// contain at least one table.
        /// </summary>
        public static bool ExisteColuna(System.Data.DataSet dataset, string Coluna)
        {
            for (int x = 0; x < dataset.Tables[0].Columns.Count; x++)
            {
                if (dataset.Tables[0].Columns[x].Caption.ToLower() == Coluna.ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the value in the first column whose caption matches, ignoring case, or null when
        /// no column matches.
        /// </summary>
        public static object BuscarValor(System.Data.DataRow Linha, string Coluna)
        {
            for (int x = 0; x < Linha.Table.Columns.Count; x++)
            {
                if (Linha.Table.Columns[x].Caption.ToLower() == Coluna.ToLower())
                {
                    return Linha[x];
                }
            }
            return null;
        }

        protected void AtualizarEstatus(e_EstatusCalculo Estatus)
        {
            // Nothing happens when the status is unchanged. OK restores the default window text
            // colour, Erro paints the text with RGB (192,192,0), and any other status is only
            // stored.
            if (_Estatus != Estatus)
            {
                _Estatus = Estatus;

                switch (Estatus)
                {
                    case e_EstatusCalculo.OK:
                        this.ForeColor = System.Drawing.Color.FromKnownColor(KnownColor.WindowText);
                        break;
                    case e_EstatusCalculo.Erro:
                        this.ForeColor = Color.FromArgb(192,192,0);
                        break;
                }
            }
        }

        /// <summary>
        /// Appending an error always moves the node into the Erro status.
        /// </summary>
        public void AdicionarErro(DadosErro Erro)
        {
            _DadosErros.Add(Erro);
            AtualizarEstatus(e_EstatusCalculo.Erro);
        }

        public virtual bool PrecisaResetar(string NomeReferencia)
        {
            return false;
        }

        /// <summary>
        /// Follows the chain of reference names until it reaches a node of exact type
        /// clExperimento. For example, if C refers to B and B refers to A, where A is the
        /// experiment, the result is A. If any name along the chain is missing, the result is null.
        /// </summary>
        public clExperimento RetornarNodeExperimento()
        {
            object o = FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia);
            if (o != null)
            {
                if (o.GetType() != typeof(clExperimento))
                {
                    return ((clTreeNode)o).RetornarNodeExperimento();
                }
                return (clExperimento)o;
            }
            return null;
        }

        public virtual void AtualizarPosicaoCamera(uint Posicao)
        {
 
        }

        public virtual uint RetornarIndexCamera()
        {
            return 0;
        }

        /// <summary>
        /// The base implementation reports zero points to TotalDePontos subscribers.
        /// </summary>
        public virtual void AtualizarTotalPontos()
        {
            InvokeTotalDePontos(0);
        }

        #region IDisposable Members

        /// <summary>
        /// Mouse events are unbound before the plot is disposed, while the plot still exists. After
        /// Dispose the error list and menu are null, so the node must not be used again.
        /// </summary>
        public virtual void Dispose()
        {
            DesvincularEventosMouse();

            if (_Plotagem != null)
            {
                _Plotagem.Dispose();
            }
            _GerenciadorEventos = null;

            _Configuracoes = null;
            _FormularioPrincipal = null;
            _Plotagem = null;

            // Clears the error list one entry at a time from the front before releasing it.
            while (_DadosErros.Count > 0)
            {
                _DadosErros[0] = null;
                _DadosErros.RemoveAt(0);
            }
            _DadosErros = null;

            // Each menu item is removed from the menu before it is disposed, and then the menu
            // itself is disposed.
            while (_Menu.Items.Count > 0)
            {
                ToolStripItem item = _Menu.Items[0];
                _Menu.Items.RemoveAt(0);
                item.Dispose();
                item = null;
            }
            _Menu.Dispose();
            _Menu = null;
        }

        #endregion

        /// <summary>
        /// retorna a imagem da ferramenta
        /// </summary>
        public abstract Image GetIcone();
    }
}

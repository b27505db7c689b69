/*
 * Base user control for calculation setup panels: a row of four circular buttons (back, forward,
 * cancel, accept) whose clicks are raised as events carrying this control, plus a collapsible
 * "Geral" menu holding a name box. Typing a name stores it and enables accept only when it is
 * non-blank, and accepting passes the name through UsoGeral.ValidarString before onAceitar fires.
 * Subclasses react to ItemAnalise being set through ItemAnaliseSetado, and can walk a clTreeNode
 * tree to collect nodes of given kinds that come before the node named like this control. Dispose
 * clears the four event lists and the analysis item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using CALTETEC.Formularios;
using CALTETEC.Controles;
using CALTETEC.Controles.MenuLateral;

namespace CALTETEC.Classes.Calculos
{
    internal partial class ctrlBase : UserControl
    {
        /// <summary>
        /// Handlers receive the panel that raised the event, so one handler can serve several
        /// panels.
        /// </summary>
        public delegate void EventoConfigHandler(ctrlBase Configuracao);

        public event EventoConfigHandler onRecuar;
        public event EventoConfigHandler onAvancar;
        public event EventoConfigHandler onCancelar;
        public event EventoConfigHandler onAceitar;

        protected clTreeNode _ItemAnalise = null;
        protected string _Nome;
        protected frmPrincipal _Formulario;

        protected bool _Carregando = false;

        /// <summary>
        /// Any exception from a handler is swallowed here, so it never reaches the button click; a
        /// throwing handler still stops later handlers of the same event from running.
        /// </summary>
        protected void InvokeRecuar()
        {
            try
            {
                if (onRecuar != null)
                    onRecuar.Invoke(this);
            }
            catch { }
        }

        protected void InvokeAvancar()
        {
            try
            {
                if (onAvancar != null)
                    onAvancar.Invoke(this);
            }
            catch { }
        }

        protected void InvokeCancelar()
        {
            try
            {
                if (onCancelar != null)
                    onCancelar.Invoke(this);
            }
            catch { }
        }

        protected void InvokeAceitar()
        {
            try
            {
                if (onAceitar != null)
                    onAceitar.Invoke(this);
            }
            catch { }
        }

        public ctrlBase()
        {
            InitializeComponent();

            _Carregando = false;

            // Only controls whose exact type is ctrlMenuLateral are collapsed; subclasses of it do
            // not match.
            for (int i = 0; i < panel2.Controls.Count; i++)
                if (panel2.Controls[i].GetType().Equals(typeof(ctrlMenuLateral)))
                    ((ctrlMenuLateral)panel2.Controls[i]).Expandido = false;

            _Nome = "";

            // The loop above collapsed mGeral too; this pair leaves it expanded while the other
            // menus stay collapsed.
            mGeral.Expandido = false;
            mGeral.Expandido = true;
        }

        public ctrlBase(string Nome, frmPrincipal FormularioPrincipal)
            : this()
        {
            // Setting the text fires tgNome_TextChanged, so Validacao has already stored the name
            // and set the accept button before the next line.
            tgNome.Text = Nome;
            _Nome = Nome;
            _Formulario = FormularioPrincipal;
        }

        public bool RecuarEnabled
        {
            get { return botaoRecuar.Enabled; }
            set { botaoRecuar.Enabled = value; }
        }

        public bool AvancarEnabled
        {
            get { return botaoAvancar.Enabled; }
            set { botaoAvancar.Enabled = value; }
        }

        public bool CancelarEnabled
        {
            get { return botaoCancelar.Enabled; }
            set { botaoCancelar.Enabled = value; }
        }

        public bool AceitarEnabled
        {
            get { return botaoAceitar.Enabled; }
            set { botaoAceitar.Enabled = value; }
        }


        [Browsable(false)]
        public clTreeNode ItemAnalise
        {
            get { return _ItemAnalise; }
            // ItemAnaliseSetado runs on every assignment, including null or the same item.
            set
            {
                _ItemAnalise = value;
                ItemAnaliseSetado();
            }
        }

        internal string Nome
        {
            get { return _Nome; }
            set { _Nome = value; }
        }

        public bool Carregando
        {
            get { return _Carregando; }
            set { _Carregando = value; }
        }

        public bool RecuarVisible
        {
            get { return botaoRecuar.Visible; }
            set
            {
                // The repaint reruns panel1_Paint, which repositions the visible buttons.
                botaoRecuar.Visible = value;
                panel1.Invalidate();
            }
        }

        public bool AvancarVisible
        {
            get { return botaoAvancar.Visible; }
            set
            {
                botaoAvancar.Visible = value;
                panel1.Invalidate();
            }
        }

        public bool CancelarVisible
        {
            get { return botaoCancelar.Visible; }
            set
            {
                botaoCancelar.Visible = value;
                panel1.Invalidate();
            }
        }

        public bool AceitarVisible
        {
            get { return botaoAceitar.Visible; }
            set
            {
                botaoAceitar.Visible = value;
                panel1.Invalidate();
            }
        }

        private void Base_Paint(object sender, PaintEventArgs e)
        {
            // A zero-sized rectangle makes LinearGradientBrush throw, for example while minimized.
            if (Width <= 0 || Height <= 0)
                return;

            LinearGradientBrush b = new LinearGradientBrush(new Rectangle(0, 0, Width, Height),
                BackColor, Color.LightSkyBlue, LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(b, 0, 0, Width, Height);
            b.Dispose(); b = null;
        }

        private void ctrlBase_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void botaoRecuar_Click(object sender, EventArgs e)
        {
            InvokeRecuar();
        }

        private void botaoAvancar_Click(object sender, EventArgs e)
        {
            InvokeAvancar();
        }

        private void botaoCancelar_Click(object sender, EventArgs e)
        {
            InvokeCancelar();
        }

        private void botaoAceitar_Click(object sender, EventArgs e)
        {
            // The name is normalized before subscribers read it through Nome.
            _Nome = UsoGeral.ValidarString(_Nome);
            InvokeAceitar();
        }

        private void tgNome_TextChanged(object sender, EventArgs e)
        {
            Validacao();
        }

        protected virtual void ItemAnaliseSetado()
        { }

        public virtual void OnCarregado() { }

        private void DestruirEventos()
        {
            onRecuar = null;
            onAvancar = null;
            onCancelar = null;
            onAceitar = null;
        }

        private void Validacao()
        {
            _Nome = tgNome.Text;
            // Whitespace-only text such as "  " trims to empty and disables accept, but _Nome
            // keeps the untrimmed text.
            botaoAceitar.Enabled = _Nome.Trim() != "";
        }

        /// <summary>
        /// Depth-first pre-order walk that appends to Modulos the text of each node whose plot
        /// implements IPlotagemExperimento, returning true on reaching the node whose text equals
        /// _Nome. Example: A (experiment plot), B (other), C named like this panel gives Modulos
        /// {A} and true. If no node matches the name, it returns false with every qualifying node
        /// added. Every node must be a clTreeNode, or the cast throws.
        /// </summary>
        public bool LocalizarCompativeisImplementaSinal(ref string[] Modulos, TreeNodeCollection TreeNode)
        {
            foreach (TreeNode t in TreeNode)
            {
                // The name check comes first, so the matching node is never added itself.
                if (t.Text == _Nome)
                    return true;

                if (((clTreeNode)t)._Plotagem is Interfaces.IPlotagemExperimento)
                {
                    // The array grows by one copy per match and is handed back through ref.
                    string[] sModulos = new string[Modulos.Length + 1];
                    if (Modulos.Length > 0)
                        Modulos.CopyTo(sModulos, 0);
                    sModulos[sModulos.Length - 1] = t.Text;
                    Modulos = sModulos;
                    sModulos = null;
                }

                if (t.Nodes.Count > 0)
                    if (LocalizarCompativeisImplementaSinal(ref Modulos, t.Nodes))
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Same walk as LocalizarCompativeisImplementaSinal, but a node qualifies when its exact
        /// runtime type equals one of Tipos.
        /// </summary>
        public bool LocalizarCompativeis(ref string[] Modulos, TreeNodeCollection TreeNode, Type[] Tipos)
        {
            foreach (TreeNode t in TreeNode)
            {
                if (t.Text == _Nome)
                    return true;

                for (int i = 0; i < Tipos.Length; i++)
                {
                    if (t.GetType().Equals(Tipos[i]))
                    {
                        string[] sModulos = new string[Modulos.Length + 1];
                        if (Modulos.Length > 0)
                            Modulos.CopyTo(sModulos, 0);
                        sModulos[sModulos.Length - 1] = t.Text;
                        Modulos = sModulos;
                        sModulos = null;
                        // Stops at the first matching type so a node is added once even if Tipos
                        // lists its type twice.
                        break;
                    }
                }

                if (t.Nodes.Count > 0)
                    if (LocalizarCompativeis(ref Modulos, t.Nodes, Tipos))
                        return true;
            }

            return false;
        }

        protected bool LocalizarCompativeis(ref string[] Modulos, TreeNodeCollection TreeNode, Type Tipo)
        {
            return LocalizarCompativeis(ref Modulos, TreeNode, new Type[] { Tipo });
        }

        /// <summary>
        /// Spaces the buttons evenly across panel1 in their Controls order. Example: width 202 with
        /// four 44-wide buttons leaves 26, a gap of 6.5, so the buttons land at 6, 57, 107 and 158.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            float Total = 0, Espacado = 0;

            for (int i = 0; i < panel1.Controls.Count; i++)
                Total += panel1.Controls[i].Width;

            Total = panel1.Width - Total;
            // The gap divides by all controls, hidden ones included, so hiding a button leaves a
            // wider run at the right.
            Total /= panel1.Controls.Count;

            Espacado = Total;

            for (int i = 0; i < panel1.Controls.Count; i++)
                if (panel1.Controls[i].Visible)
                {
                    panel1.Controls[i].Left = (int)Espacado;
                    Espacado += panel1.Controls[i].Width + Total;
                }
        }
    }
}

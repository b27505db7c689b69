/*
 * Gives ctrlMenuLateral its design-time behaviour. On initialize, its inner panel gets a visible
 * single border and is enabled for design-mode editing under the name "panel1". Dispose sets the
 * border back to none. A single designer verb toggles the control's Expandido property.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace CALTETEC.Controles.MenuLateral
{
    public class MenuLateralDesigner : ControlDesigner
    {
        ctrlMenuLateral MyControl;
        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            MyControl = (ctrlMenuLateral)component;
            MyControl.Painel.BorderStyle = BorderStyle.FixedSingle;
            EnableDesignMode(this.MyControl.Painel, "panel1");
            MyControl.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            MyControl.Painel.BorderStyle = BorderStyle.None;
            base.Dispose(disposing);
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                // A new collection is built each time the verbs are read.
                DesignerVerbCollection Verbs = new DesignerVerbCollection();
                Verbs.Add(new DesignerVerb("&Expandir Recolher", new EventHandler(OnAddButton)));
                return Verbs;
            }
        }
        /// <summary>
        /// Each use of the verb flips Expandido once.
        /// </summary>
        private void OnAddButton(object sender, EventArgs e)
        {
            MyControl.Expandido = !MyControl.Expandido;
        }
    }
}

/*
 * Combo box whose empty drawing overrides skip the base calls that would raise DrawItem and Paint.
 */
using System.Windows.Forms;

namespace CALTETEC
{
    class MeuCombo : ComboBox
    {
       
        public MeuCombo () : base () 
        {

        }
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }
}

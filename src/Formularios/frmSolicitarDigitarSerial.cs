/*
 * Three-button dialog that only reports a choice: OK for the request button, Yes for the typing
 * button and Cancel for the cancel button.
 */
using System;
using System.Windows.Forms;

namespace CALTETEC.Formularios
{
    public partial class frmSolicitarDigitarSerial : Form
    {
        public frmSolicitarDigitarSerial()
        {
            InitializeComponent();
        }

        private void bCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void bSolicitarSerial_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// There is no Close call here: on a form shown with ShowDialog, setting DialogResult alone
        /// ends the dialog.
        /// </summary>
        private void bDigitarSerial_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Yes;
        }
    }
}

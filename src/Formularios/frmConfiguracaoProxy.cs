/*
 * Loads the stored proxy settings into the controls and enables the address and port fields only
 * while the checkbox is checked. On OK it copies the values back and saves them, while Cancel
 * closes without saving.
 */
using System;
using System.Windows.Forms;
using CALTETEC.Classes.XML;

namespace CALTETEC.Formularios
{
  public partial class frmConfiguracaoProxy : Form
  {
    xmlProxy _Proxy;

    public frmConfiguracaoProxy()
    {
      InitializeComponent();

      // Raising the maximum before Value is assigned lets any non-negative stored port load, since
      // the default maximum of 100 would reject higher ports.
      nudPorta.Maximum = decimal.MaxValue;

      _Proxy = new xmlProxy();
      _Proxy.Carregar();

      tbIP.Text = _Proxy.IP;
      nudPorta.Value = _Proxy.Porta;
      chkbUsarProxy.Checked = _Proxy.Usar;      
    }

    private void chkbUsarProxy_CheckedChanged(object sender, EventArgs e)
    {
      label1.Enabled =
      label2.Enabled = 
      tbIP.Enabled =
      nudPorta.Enabled = chkbUsarProxy.Checked;
    }

    private void bCancelar_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void bOK_Click(object sender, EventArgs e)
    {
      _Proxy.IP = tbIP.Text;
      _Proxy.Porta = (int)nudPorta.Value;
      _Proxy.Usar = chkbUsarProxy.Checked;

      _Proxy.Salvar();

      DialogResult = DialogResult.OK;
      Close();
    }

    private void frmConfiguracaoProxy_FormClosing(object sender, FormClosingEventArgs e)
    {
      _Proxy = null;      
    }
  }
}

/*
 * Edits one DadosMarcacao entry either as plain text or as a drug mark made of a name, a
 * concentration, a prefix and a unit. The constructor fills the prefix list from an embedded
 * resource and the unit list from Unidades.xml in the documents folder. Load then splits a stored
 * drug text on "-" to fill the fields. Each text or radio change runs Validar, which enables OK
 * only when the active mode has its required fields. On OK, a unit not already in the list is
 * added and the whole list is written back to the XML file before the entry's text is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Windows.Forms;
using CALTETEC.Classes.Marcacoes;
using System.IO;
using System.Reflection;

namespace CALTETEC.Classes.Calculos.Basicos.Experimento
{
    partial class frmDadosMarcacao : Form
    {
        /// <summary>
        /// The entry edited in place. It is null when the parameterless constructor is used, and
        /// then OK only saves units and closes.
        /// </summary>
        private DadosMarcacao _Marcacao;
        /// <summary>
        /// Units loaded from Unidades.xml and bound as the unit combo's data source. OK may append
        /// to it.
        /// </summary>
        private List<String> _Unidades;

        public frmDadosMarcacao()
        {
            InitializeComponent();

            // The default NumericUpDown maximum of 100 would make Load throw when it sets a larger
            // stored concentration.
            this.nudConcentracao.Maximum = Decimal.MaxValue;
            this.rdbSimples.Checked = true;
            this.AtivarDesativarControles();
            // Cancel is the default result, so closing the window any way other than OK reports
            // cancellation.
            this.DialogResult = DialogResult.Cancel;
            _Unidades = new List<string>();
            //carregar os prefixos            
            this.CarregarPrefixos();
            this.CarregarUnidades();

            this.cmbUnidades.DataSource = _Unidades;
            // Needs at least one prefix to have been loaded by CarregarPrefixos.
            this.cmbPrefixos.SelectedIndex = 0;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so every control is built before the entry is
        /// stored for Load to read.
        /// </summary>
        public frmDadosMarcacao(DadosMarcacao Marcacao)
            : this()
        {
            _Marcacao = Marcacao;
        }

        /// <summary>
        /// Only rdbDroga has this handler. Because the two radio buttons share a container,
        /// checking either one toggles rdbDroga and runs it.
        /// </summary>
        private void rdbDroga_CheckedChanged(object sender, EventArgs e)
        {
            this.AtivarDesativarControles();
            this.Validar();
        }

        private void bCancelar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            bool Existe = false;
            // The comparison is trimmed and case-insensitive, so "mL " matches a stored "ml" and
            // no duplicate is saved.
            for (int i = 0; i < _Unidades.Count; i++)
            {
                if (this.cmbUnidades.Text.Trim().ToLower() == _Unidades[i].Trim().ToLower())
                {
                    Existe = true;
                    break;
                }
            }

            if (!Existe)
            {
                _Unidades.Add(this.cmbUnidades.Text.Trim());
                this.SalvarUnidades();
            }

            if (_Marcacao != null)
            {
                _Marcacao.Droga = this.rdbDroga.Checked;
                if (this.rdbDroga.Checked)
                {
                    // The fields are joined in the order Load expects, for example X, 2.5, m, g
                    // becomes "X-2.5-m-g". A "-" inside any field gives more than four parts, so
                    // Load would reopen the entry as plain text.
                    _Marcacao.TextoOriginal = this.tbDroga.Text + "-" + this.nudConcentracao.Value + "-" + this.cmbPrefixos.Text + "-" + this.cmbUnidades.Text;
                }
                else
                {
                    _Marcacao.TextoOriginal = this.tbSimples.Text;
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Counts the resource entries first. Then, for i from 1 to that count, it scans for a key
        /// starting with "_" + i and adds the first match. Prefixes are therefore ordered by key
        /// number, not by resource order. StartsWith means "_1" also matches keys such as "_10".
        /// Any exception, including a missing resource, is swallowed and leaves whatever was added
        /// so far.
        /// </summary>
        private void CarregarPrefixos()
        {
            try
            {
                Stream iStream = this.GetType().Assembly.GetManifestResourceStream("CALTETEC.Constantes.Prefixos.resources");
                using (ResourceReader iReader = new ResourceReader(iStream))
                {
                    int Total = 0;
                    foreach (DictionaryEntry iEntrada in iReader)
                    {
                        Total = Total + 1;
                    }

                    for (int i = 1; i <= Total; i++)
                    {
                        foreach (DictionaryEntry iEntrada in iReader)
                        {
                            if (iEntrada.Key.ToString().StartsWith("_" + i.ToString()))
                            {
                                this.cmbPrefixos.Items.Add(iEntrada.Value.ToString());
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// If the file is absent the list stays empty. Otherwise the embedded schema defines the
        /// table, and each row's "valor" column is added.
        /// </summary>
        private void CarregarUnidades()
        {
            if (File.Exists(Classes.UsoGeral.PastaDocumentosCALTETEC() + "Unidades.xml"))
            {
                DataSet Unidades = new DataSet();
                Unidades.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaGeralValores.xsd"));
                Unidades.ReadXml(Classes.UsoGeral.PastaDocumentosCALTETEC() + "Unidades.xml");

                for (int i = 0; i < Unidades.Tables[0].Rows.Count; i++)
                {
                    _Unidades.Add(Unidades.Tables[0].Rows[i]["valor"].ToString());
                }

                Unidades.Dispose();
                Unidades = null;
            }
        }

        /// <summary>
        /// Builds a new dataset from the same schema with one row per unit, each value in the
        /// table's first column, and overwrites Unidades.xml with it.
        /// </summary>
        private void SalvarUnidades()
        {
            DataSet Unidades = new DataSet();
            Unidades.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaGeralValores.xsd"));

            for (int i = 0; i < _Unidades.Count; i++)
            {
                Unidades.Tables[0].Rows.Add(_Unidades[i]);
            }

            Unidades.WriteXml(Classes.UsoGeral.PastaDocumentosCALTETEC() + "Unidades.xml");

            Unidades.Dispose();
            Unidades = null;
        }

        /// <summary>
        /// tbDroga's state drives the other drug controls, and the plain-text box always takes the
        /// opposite state.
        /// </summary>
        private void AtivarDesativarControles()
        {
            this.tbDroga.Enabled = this.rdbDroga.Checked;
            this.lbConcentracao.Enabled = this.tbDroga.Enabled;
            this.cmbPrefixos.Enabled = this.tbDroga.Enabled;
            this.cmbUnidades.Enabled = this.tbDroga.Enabled;
            this.nudConcentracao.Enabled = this.tbDroga.Enabled;

            this.tbSimples.Enabled = !this.tbDroga.Enabled;
        }

        /// <summary>
        /// A plain entry fills from Texto. A drug entry splits TextoOriginal on "-" and drops empty
        /// parts. Exactly four parts fill the drug fields, so "X-2.5-m-g" gives X, 2.5, m, g. Any
        /// other count, or a failed number conversion, falls back to showing Texto in plain mode.
        /// </summary>
        private void frmDadosMarcacao_Load(object sender, EventArgs e)
        {
            if (_Marcacao != null)
            {
                if (_Marcacao.Droga == false)
                {
                    this.tbSimples.Text = _Marcacao.Texto;
                }
                else
                {
                    try
                    {
                        String Separado = _Marcacao.TextoOriginal;
                        String[] Campos = Separado.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries);
                        Byte Atual = 0;

                        if (Campos.Length == 4)
                        {
                            this.tbDroga.Text = Campos[Atual++];
                            this.nudConcentracao.Value = Convert.ToDecimal(Campos[Atual++]);
                            this.cmbPrefixos.Text = Campos[Atual++];
                            this.cmbUnidades.Text = Campos[Atual++];
                            // Checking rdbDroga fires rdbDroga_CheckedChanged, which enables the
                            // drug controls and revalidates.
                            this.rdbDroga.Checked = true;
                        }
                        else
                        {
                            this.tbSimples.Text = _Marcacao.Texto;
                        }
                    }
                    catch
                    {
                        this.tbSimples.Text = _Marcacao.Texto;
                    }
                }
            }
        }

        private void Validar()
        {
            if (this.rdbDroga.Checked)
            {
                // Only the drug name and the unit are required here. The concentration and prefix
                // are not checked.
                this.bOK.Enabled = this.tbDroga.Text.Trim() != "" && this.cmbUnidades.Text.Trim() != "";
            }
            else
            {
                this.bOK.Enabled = this.tbSimples.Text.Trim() != "";
            }
        }

        /// <summary>
        /// This handler and the two below revalidate on every edit, so OK follows the current text.
        /// </summary>
        private void tbDroga_TextChanged(object sender, EventArgs e)
        {
            this.Validar();
        }

        private void cmbUnidades_TextChanged(object sender, EventArgs e)
        {
            this.Validar();
        }

        private void tbSimples_TextChanged(object sender, EventArgs e)
        {
            this.Validar();
        }
    }//fim da classe
}//Fim do Namespace

/*
 * Fills a details list with one group per release, reading each release's optional date and its
 * numbered lines from that release's resource type through Idiomas.RetornaMensagem. The data loads
 * when the form is first shown, and the single column is rebuilt then and on every resize so it
 * follows the list's width. The context menu copies the text of the selected lines to the
 * clipboard.
 */
using System;
using System.Windows.Forms;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;

namespace CALTETEC.Formularios
{
    public partial class frmVersoes : Form
    {
        /// <summary>
        /// Groups are shown in the order they are added, so these calls, newest release first, set
        /// the order on screen.
        /// </summary>
        private void CarregarDados()
        {
            string TituloVersao = Idiomas.RetornaMensagem("versao", typeof(Gerais)) + " ";
            this.Carregando(TituloVersao + "2.0.0 RC 4", typeof(Constantes.Versoes.Versao200RC4));
            this.Carregando(TituloVersao + "2.0.0 RC 3", typeof(Constantes.Versoes.Versao200RC3));
            this.Carregando(TituloVersao + "2.0.0 RC 2", typeof(Constantes.Versoes.Versao200RC2));
            this.Carregando(TituloVersao + "2.0.0 RC 1", typeof(Constantes.Versoes.Versao200RC1));

            this.Carregando(TituloVersao + "2.0.0 Beta 3", typeof(Constantes.Versoes.Versao200B3));
            this.Carregando(TituloVersao + "2.0.0 Beta 2", typeof(Constantes.Versoes.Versao200B2));
            this.Carregando(TituloVersao + "2.0.0 Beta 1", typeof(Constantes.Versoes.Versao200B1));

            this.Carregando(TituloVersao + "2.0.0 Alfa 3", typeof(Constantes.Versoes.Versao200A3));
            this.Carregando(TituloVersao + "2.0.0 Alfa 2", typeof(Constantes.Versoes.Versao200A2));
            this.Carregando(TituloVersao + "2.0.0 Alfa 1", typeof(Constantes.Versoes.Versao200A1));
        }
        private void Carregando(string NomeGrupo, Type Tipo)
        {
            // The date is appended in parentheses only when the key returns non-blank text;
            // otherwise the group title is just the prefix and release name.
            string Data = Idiomas.RetornaMensagem("data", Tipo);
            if (Data != null)
                if (Data.Trim() != "")
                    NomeGrupo = NomeGrupo + " (" + Data + ")";

            ListViewGroup Group = new ListViewGroup(NomeGrupo);

            int x = 1;
            // Keys linha1, linha2, … are read until one returns null or blank text, so a blank
            // linha3 hides linha4 and every later line.
            while (true)
            {
                string Linha = Idiomas.RetornaMensagem("linha" + x.ToString(), Tipo);
                if (Linha != null)
                {
                    if (Linha.Trim() == "")
                        break;
                    else
                    {
                        ListViewItem LVI = new ListViewItem(Linha.Trim(), Group);
                        this.listView1.Items.Add(LVI);
                    }
                }
                else
                    break;
                x += 1;
            }

            // A release with no lines adds no group; otherwise an empty item is appended at the
            // group's end as a spacer.
            if (Group.Items.Count > 0)
            {
                ListViewItem LVI = new ListViewItem("");
                Group.Items.Add(LVI);
                this.listView1.Items.Add(LVI);
                this.listView1.Groups.Add(Group);
            }
            
        }

        public frmVersoes()
        {
            InitializeComponent();
        }

        private void Versoes_Shown(object sender, EventArgs e)
        {
            this.CarregarDados();
            this.CriarColuna();
        }

        private void bFechar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Versoes_SizeChanged(object sender, EventArgs e)
        {
            this.CriarColuna();
        }

        private void CriarColuna()
        {
            // The column is cleared first so each resize leaves exactly one column, sized to the
            // list width minus 30.
            this.listView1.Columns.Clear();
            this.listView1.Columns.Add("", this.listView1.Width - 30);
        }

        private void copiarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string Texto = "";
                // Selected texts are joined with CRLF between them, so two selected lines give
                // "a\r\nb".
                for (int x = 0; x < this.listView1.SelectedItems.Count; x++)
                {
                    if (this.listView1.SelectedItems[x] != null)
                        if (this.listView1.SelectedItems[x].Text != null)
                        {
                            if (Texto != "")
                                Texto += "\r\n";
                            Texto += this.listView1.SelectedItems[x].Text;
                        }
                }
                // With nothing selected, SetText rejects the empty string; the catch swallows
                // that, leaving the clipboard cleared.
                Clipboard.Clear();
                Clipboard.SetText(Texto);
            }
            catch
            {
            }
        }
    }
}

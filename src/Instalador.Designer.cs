namespace CALTETEC
{
    partial class Instalador
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.AfterUninstall += new System.Configuration.Install.InstallEventHandler(this.Installer1_AfterUninstall);
        }

        #endregion
    }
}

namespace WFDomain.HerancaWF
{
    partial class FrmDialog
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panBackground = new DevExpress.XtraEditors.PanelControl();
            this.panBottom = new DevExpress.XtraEditors.PanelControl();
            this.panBotoes = new DevExpress.XtraEditors.PanelControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.detalheBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.dxvError = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.dxvRequired = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.imgMenu = new System.Windows.Forms.ImageList(this.components);
            this.panBottom.SuspendLayout();
            this.panBotoes.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBackground
            // 
            this.panBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panBackground.Location = new System.Drawing.Point(3, 3);
            this.panBackground.Name = "panBackground";
            this.panBackground.Size = new System.Drawing.Size(372, 72);
            this.panBackground.TabIndex = 0;
            // 
            // panBottom
            // 
            this.panBottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panBottom.Controls.Add(this.panBotoes);
            this.panBottom.Location = new System.Drawing.Point(3, 78);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(372, 33);
            this.panBottom.TabIndex = 1;
            // 
            // panBotoes
            // 
            this.panBotoes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panBotoes.Controls.Add(this.btnOk);
            this.panBotoes.Location = new System.Drawing.Point(206, 2);
            this.panBotoes.Name = "panBotoes";
            this.panBotoes.Size = new System.Drawing.Size(164, 29);
            this.panBotoes.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(84, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            // 
            // imgMenu
            // 
            this.imgMenu.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgMenu.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // FrmDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 114);
            this.Controls.Add(this.panBackground);
            this.Controls.Add(this.panBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Titulo";
            this.panBottom.ResumeLayout(false);
            this.panBotoes.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected DevExpress.XtraEditors.PanelControl panBackground;
        protected DevExpress.XtraEditors.PanelControl panBottom;
        protected DevExpress.XtraEditors.PanelControl panBotoes;
        protected DevExpress.XtraEditors.SimpleButton btnOk;
        protected System.Windows.Forms.BindingSource detalheBindingSource;
        protected DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxvError;
        protected DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxvRequired;
        protected System.Windows.Forms.ImageList imgMenu;
    }
}

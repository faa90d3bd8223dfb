namespace RENVAVEX.Domain.Forms
{
    partial class FrmWaiting
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose ( bool disposing )
        {
            if( disposing && components != null ) {
                components.Dispose ();
            }
            base.Dispose ( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ( )
        {
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel ( );
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel ( );
            this.SuspendLayout ( );
            // 
            // progressPanel1
            // 
            this.progressPanel1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel1.Appearance.Options.UseBackColor = true;
            this.progressPanel1.AppearanceCaption.Font = new System.Drawing.Font ( "Tahoma" , 14F );
            this.progressPanel1.AppearanceCaption.Options.UseFont = true;
            this.progressPanel1.AppearanceDescription.Font = new System.Drawing.Font ( "Tahoma" , 10F );
            this.progressPanel1.AppearanceDescription.Options.UseFont = true;
            this.progressPanel1.BarAnimationElementThickness = 2;
            this.progressPanel1.Caption = "Por favor aguarde";
            this.progressPanel1.Description = "Os dados estao sendo processados..............................................................................................................";
            this.progressPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPanel1.Location = new System.Drawing.Point ( 0 , 0 );
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Padding = new System.Windows.Forms.Padding ( 20 , 0 , 0 , 0 );
            this.progressPanel1.Size = new System.Drawing.Size ( 724 , 134 );
            this.progressPanel1.TabIndex = 0;
            this.progressPanel1.Text = "progressPanel1";
            // 
            // FrmWaiting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF ( 6F , 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size ( 724 , 134 );
            this.Controls.Add ( this.progressPanel1 );
            this.MinimumSize = new System.Drawing.Size ( 514 , 115 );
            this.Name = "FrmWaiting";
            this.Opacity = 0.8D;
            this.Text = "Aguarde...";
            this.Load += new System.EventHandler ( this.FrmWaiting_Load );
            this.ResumeLayout ( false );

        }

        #endregion

        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
    }
}

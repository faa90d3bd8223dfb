/*
 * A semi-transparent wait form that passes its caption and description calls on to the inner
 * progress panel, while its size is set to a fixed 514 by 115.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using System;

namespace RENVAVEX.Domain.Forms
{
    public partial class FrmWaiting : WaitForm
    {

        public FrmWaiting()
        {
            InitializeComponent();
            // The same size is applied again when the form loads.
            this.progressPanel1.AutoSize = true;

            this.Width = 514;
            this.Height = 115;
        }

        #region Overrides

        /// <summary>
        /// Both the base form and the visible panel receive the new text.
        /// </summary>
        public override void SetCaption(string caption)
        {
            base.SetCaption(caption);
            this.progressPanel1.Caption = caption;
        }
        public override void SetDescription(string description)
        {
            base.SetDescription(description);
            this.progressPanel1.Description = description;
        }
        public override void ProcessCommand(Enum cmd, object arg)
        {
            base.ProcessCommand(cmd, arg);
        }

        #endregion

        private void FrmWaiting_Load(object sender, EventArgs e)
        {
            this.Width = 514;
            this.Height = 115;
        }

    }
}

/*
 * Asks for a password and closes with OK only once the typed text meets a minimum length; the
 * caller reads the accepted text from TextoDigitado. The text box enforces the maximum length, so
 * OK never checks it.
 */
using System.Windows.Forms;

namespace RENVAVEX.Domain.Forms
{
    public partial class FrmDigitaSenha : WFDomain.HerancaWF.FrmDialog
    {
        private readonly int TamanhoMinimoAceitavel;
        private readonly int TamanhoMaximoAceitavel;
        public string TextoDigitado { get; set; }

        public FrmDigitaSenha(string titulo, int minimoAceitavel, int maximoAceitavel = 100)
        {
            InitializeComponent();
            this.Text = (titulo ?? "Digite a Senha");
            TamanhoMinimoAceitavel = minimoAceitavel;
            TamanhoMaximoAceitavel = maximoAceitavel;
            txtTexto.Properties.MaxLength = maximoAceitavel;
            txtTexto.Text = string.Empty;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // A minimum of zero or less turns the check off, so even empty text is accepted; with
            // minimum 6, "abc" shows the message and keeps the dialog open.
            if (TamanhoMinimoAceitavel > 0 && txtTexto.Text.Length < TamanhoMinimoAceitavel)
            {
                MessageBox.Show(string.Format("A Senha deve ter no mínimo {0} caracteres.", TamanhoMinimoAceitavel));
                txtTexto.Focus();
            }
            else
            {
                // Stored before DialogResult is set, so the caller finds it filled once the dialog
                // returns OK.
                TextoDigitado = txtTexto.Text;
                DialogResult = DialogResult.OK;
            }
        }
    }
}

/*
 * Single-line text input dialog: the constructor sets the title, maximum length, minimum length
 * and initial text, and the OK handler checks the minimum before storing the text in TextoDigitado
 * and closing with OK.
 */
using System;
using System.Windows.Forms;
using WFDomain.HerancaWF;

namespace RENVAVEX.Domain.Forms
{
    // Tela da classe FrmAddTextoUmaLinha
    public partial class FrmAddTextoUmaLinha : FrmDialog
    {
        /// <summary>
        /// Zero or less turns off the minimum-length check in btnOk_Click.
        /// </summary>
        private readonly int TamanhoMinimoAceitavel;

        public FrmAddTextoUmaLinha(string TituloJanela,int TamanhoMinimo = 0, int TamanhoMaximo = 0, string TextoInicial = "")
        {
            InitializeComponent();

            this.Text = TituloJanela;

            txtTexto.Properties.MaxLength = TamanhoMaximo;
            TamanhoMinimoAceitavel = TamanhoMinimo;

            txtTexto.Text = TextoInicial;
        }

        private void FrmAddTextoUmaLinha_Load(object sender, EventArgs e)
        {
          
        }

        #region Eventos
        private void btnOk_Click(object sender, EventArgs e)
        {

           
            // With minimum 3, "ab" shows the warning and keeps the dialog open, because
            // DialogResult is left unset.
            if (TamanhoMinimoAceitavel > 0 && txtTexto.Text.Length < TamanhoMinimoAceitavel)
            {
                MessageBox.Show(string.Format("O Texto deve ter no mínimo {0} caracteres.", TamanhoMinimoAceitavel));
                txtTexto.Focus();
            }
            else
            {
                TextoDigitado = txtTexto.Text;
                this.DialogResult = DialogResult.OK;
            }
        }
        
        #endregion

    }
}

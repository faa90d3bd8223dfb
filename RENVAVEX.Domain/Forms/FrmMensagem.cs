using System.Drawing;
using System.Windows.Forms;
using WFDomain.HerancaWF;

namespace RENVAVEX.Domain.Forms
{
    // Tela de mensagem: mostra o título na janela e a mensagem no centro; o botão Ok fecha.
    public class FrmMensagem : FrmDialog
    {
        public FrmMensagem(string mensagem, string titulo)
        {
            // The label fills the dialog's panBackground and centres its text both ways, so the
            // message stays in the middle of the fixed 420x150 client area.
            var lblMensagem = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = mensagem
            };
            panBackground.Controls.Add(lblMensagem);

            this.Text = titulo;
            this.ClientSize = new Size(420, 150);
        }
    }
}

using DevExpress.XtraEditors;

namespace WFDomain.HerancaWF
{
    /// <summary>
    /// Tela base dos diálogos: área de conteúdo (panBackground) e, abaixo, a barra com o botão Ok.
    /// O botão Ok fecha o diálogo com DialogResult.OK, a menos que a tela filha troque esse comportamento.
    /// </summary>
    public partial class FrmDialog : XtraForm
    {
        public FrmDialog()
        {
            // Builds the content panel and the bottom bar with the Ok button, which is also the
            // form's AcceptButton, so Enter closes it with OK.
            InitializeComponent();
        }
    }
}

/*
 * Drives Windows Forms dialogs from inside their own modal loops. A one-shot timer queues actions
 * that run on the UI thread after ShowDialog has started, finds controls by name, and closes
 * message boxes after reading their text through reflection. The password and one-line text
 * dialogs are checked for their minimum-length message: they stay open after a short entry and
 * return OK with the typed text after a valid one. The message and waiting forms are checked for
 * the texts they show, and the print layout for how it reads an MTX file and what it shows when
 * reading fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraWaitForm;
using RENVAVEX.Domain.Enums;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.Forms;
using Xunit;

namespace RENVAVEX.Tests
{
    /// <summary>As janelas rodam sob Xvfb; um timer faz o papel do usuário enquanto a janela modal está aberta.</summary>
    public class FormulariosTests
    {
        /// <summary>
        /// Runs the action once, after the delay, on the thread running the message loop; stopping
        /// the timer before calling the action keeps a nested modal loop started by the action from
        /// firing it again.
        /// </summary>
        private static void Depois(int milissegundos, Action acao)
        {
            var timer = new Timer { Interval = milissegundos };
            timer.Tick += (s, e) => { timer.Stop(); acao(); };
            timer.Start();
        }

        private static T Controle<T>(Form form, string nome) where T : Control
        {
            // Find searches nested containers too, and Single makes the test fail if the name is
            // missing or repeated.
            return (T)form.Controls.Find(nome, true).Single();
        }

        /// <summary>Fecha a caixa de mensagem aberta sobre o formulário e devolve o texto que ela mostrava.</summary>
        private static string FechaCaixaDeMensagem(Form dono)
        {
            // The only open form besides the owner is taken to be the message box, so this must
            // run while no other window is open.
            var caixa = Application.OpenForms.Cast<Form>().Single(f => f != dono);
            // The box's text is read by reflection from a non-public instance field named
            // msgbox_text, so this depends on that field existing in the message box class in use.
            var texto = (string)caixa.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caixa);
            caixa.Close();
            return texto;
        }

        /// <summary>Digita um texto curto (a caixa de mensagem aparece e o diálogo segue aberto), depois um texto válido.</summary>
        private static string[] DigitaCurtoEDepoisValido(Form dialogo, string curto, string valido)
        {
            // Index 0 receives the message-box text and index 1 the dialog state right after the
            // rejected click, both written from inside the timer callbacks.
            var passos = new string[2];
            var texto = Controle<TextBox>(dialogo, "txtTexto");
            var ok = Controle<Button>(dialogo, "btnOk");
            // Everything in this callback runs after ShowDialog below has entered its modal loop.
            Depois(300, () =>
            {
                texto.Text = curto;
                // Scheduled before the click because PerformClick blocks while the message box is
                // modal; this inner timer fires inside that box's loop and closes it, letting the
                // click return.
                Depois(300, () => passos[0] = FechaCaixaDeMensagem(dialogo));
                ok.PerformClick();
                // Recorded after the rejected click: the dialog is expected to remain visible with
                // no DialogResult set.
                passos[1] = dialogo.Visible + " " + dialogo.DialogResult;
                texto.Text = valido;
                ok.PerformClick();
            });
            // ShowDialog blocks until the second, valid click closes the dialog with OK, and the
            // timer callbacks run while it waits.
            Assert.Equal(DialogResult.OK, dialogo.ShowDialog());
            return passos;
        }

        [Fact]
        public void DigitaSenhaComTamanhoMinimo()
        {
            var dialogo = new FrmDigitaSenha("Senha do gerente", 4, 8);
            var texto = Controle<TextBox>(dialogo, "txtTexto");
            // Input is masked with a bullet character, and the maximum length comes from the
            // constructor's third argument.
            Assert.Equal('●', texto.PasswordChar);
            Assert.Equal(8, texto.MaxLength);
            Assert.Equal("Senha do gerente", dialogo.Text);

            var passos = DigitaCurtoEDepoisValido(dialogo, "12", "1234");

            // The minimum from the constructor's second argument appears in the message, where the
            // password dialog names the field Senha.
            Assert.Equal("A Senha deve ter no mínimo 4 caracteres.", passos[0]);
            Assert.Equal("True None", passos[1]);
            Assert.Equal("1234", dialogo.TextoDigitado);
        }

        [Fact]
        public void DigitaUmaLinhaDeTexto()
        {
            var dialogo = new FrmAddTextoUmaLinha("Nome do layout", 3, 10, "Eti");
            // The fourth argument pre-fills the text box, and the third sets MaxLength.
            Assert.Equal("Eti", Controle<TextBox>(dialogo, "txtTexto").Text);
            Assert.Equal(10, Controle<TextBox>(dialogo, "txtTexto").MaxLength);

            var passos = DigitaCurtoEDepoisValido(dialogo, "ab", "Etiqueta");

            // The same rule in this dialog names the field Texto and quotes its minimum of 3.
            Assert.Equal("O Texto deve ter no mínimo 3 caracteres.", passos[0]);
            Assert.Equal("True None", passos[1]);
            Assert.Equal("Etiqueta", dialogo.TextoDigitado);
            // Built with only a title, the text box keeps 32767, the default TextBox MaxLength, so
            // no limit was applied.
            Assert.Equal(32767, Controle<TextBox>(new FrmAddTextoUmaLinha("Sem limite"), "txtTexto").MaxLength);
        }

        [Fact]
        public void MensagemEEsperaMostramSeusTextos()
        {
            var mensagem = new FrmMensagem("Layout salvo.", "Aviso");
            var lido = string.Empty;
            Depois(300, () =>
            {
                // The body text is read from the single Label inside the panel named
                // panBackground, with the form caption used as the title.
                lido = mensagem.Text + ": " + mensagem.Controls.Find("panBackground", true).Single().Controls.OfType<Label>().Single().Text;
                Controle<Button>(mensagem, "btnOk").PerformClick();
            });
            Assert.Equal(DialogResult.OK, mensagem.ShowDialog());
            Assert.Equal("Aviso: Layout salvo.", lido);

            // The waiting form is shown modelessly, so no timer is needed, and its caption and
            // description are expected on its single progress panel.
            using (var espera = new FrmWaiting())
            {
                espera.Show();
                espera.SetCaption("Imprimindo");
                espera.SetDescription("Enviando as etiquetas...");
                var painel = espera.Controls.OfType<ProgressPanel>().Single();
                Assert.Equal("Imprimindo", painel.Caption);
                Assert.Equal("Enviando as etiquetas...", painel.Description);
                Assert.True(painel.Visible);
            }
        }

        [Fact]
        public void LayoutMTXSemOsComandos()
        {
            // A real file is needed because the layout text is read from CaminhoPath when the
            // property is accessed.
            var arquivo = Path.GetTempFileName();
            // The bracketed marker lines are expected to be dropped and the rest rejoined with
            // Environment.NewLine, so these five lines become three.
            File.WriteAllLines(arquivo, new[] { "[INICIO]", "^XA", "^FO50,50^FD{Descricao}^FS", "[FIM]", "^XZ" });
            var layout = new LayoutImpressao { TipoLayoutImpressao = TipoLayoutImpressaoEnum.MTX, CaminhoPath = arquivo };

            Assert.Equal("^XA" + Environment.NewLine + "^FO50,50^FD{Descricao}^FS" + Environment.NewLine + "^XZ", layout.LayoutImpressaoMTX);
            // The description text tied to the MTX enum value.
            Assert.Equal("RENVAVEX MTX", layout.TipoLayoutImpressaoDescription);
            File.Delete(arquivo);
        }

        [Theory]
        [InlineData(TipoLayoutImpressaoEnum.FastReport, "Tentativa de ler um layout MTX sendo que o layout setado não é um layout MTX.")]
        [InlineData(TipoLayoutImpressaoEnum.MTX, "/nao/existe/layout.mtx")]
        public void LayoutQueNaoELidoMostraOErroEDaNulo(TipoLayoutImpressaoEnum tipo, string trechoDaMensagem)
        {
            // Both cases fail: the FastReport type is refused before the file is touched, and the
            // MTX type points at a path that does not exist, so its message includes that path.
            var layout = new LayoutImpressao { TipoLayoutImpressao = tipo, CaminhoPath = "/nao/existe/layout.mtx" };
            var mostrado = string.Empty;
            // Reading the property opens an FrmMensagem modally; this callback fires inside that
            // loop, captures the title and text, and closes the window so the getter can return.
            Depois(300, () =>
            {
                var janela = Application.OpenForms.OfType<FrmMensagem>().Single();
                mostrado = janela.Text + ": " + janela.Controls.Find("panBackground", true).Single().Controls.OfType<Label>().Single().Text;
                janela.Close();
            });

            // The getter runs here, after the timer was armed, and gives null once the error
            // window is closed.
            Assert.Null(layout.LayoutImpressaoMTX);
            // The window title is expected to be ERRO, which the join turns into the ERRO: prefix.
            Assert.StartsWith("ERRO: ", mostrado);
            Assert.Contains(trechoDaMensagem, mostrado);
        }
    }
}

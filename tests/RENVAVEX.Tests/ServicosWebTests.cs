/*
 * Tests the web-facing services against local servers that ServidorLocal starts from command-line
 * templates. It covers CEP lookups routed through a local proxy, a file download that reports
 * progress through a static event, and e-mail sent to a local SMTP server that writes each message
 * to a folder. It also covers time queries made through a SOAP client. Process-wide state, meaning
 * the default web proxy and the event subscription, is swapped in and restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.ServiceRENVAVEX;
using RENVAVEX.Domain.Utils;
using Xunit;

namespace RENVAVEX.Tests
{
    public class ServicosWebTests
    {
        [Fact]
        public void ConsultaCEPNosCorreiosDepoisNoGrepCEP()
        {
            using (var servidor = new ServidorLocal("{stubs}/servidor_cep.py {porta}"))
            {
                // Requests that use the default proxy now go to the local server, which answers
                // the CEP requests.
                var proxyAnterior = WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = new WebProxy(servidor.Endereco);
                try
                {
                    // Without a token, the lookup returns a single result with street, district,
                    // city, state code, state name and CEP.
                    var correios = ServicoCorreios.ConsultaCEP("30130010").Single();
                    Assert.Equal("Praça Sete de Setembro|Centro|Belo Horizonte|MG|Minas Gerais|30130010",
                        string.Join("|", correios.logradouro, correios.bairro, correios.cidade, correios.uf, correios.estado, correios.cep1));

                    // The overload with a token returns one result with street, city, state name
                    // and state code.
                    var grepCEP = ServicoCorreios.ConsultaCEP("20040020", "token").Single();
                    Assert.Equal("Rua da Assembleia|Rio de Janeiro|Rio de Janeiro|RJ",
                        string.Join("|", grepCEP.logradouro, grepCEP.cidade, grepCEP.estado, grepCEP.uf));

                    // A CEP the server does not know gives null rather than an empty list.
                    Assert.Null(ServicoCorreios.ConsultaCEP("99999999"));
                    // A seven-digit CEP also gives null.
                    Assert.Null(ServicoCorreios.ConsultaCEP("3013001"));
                    // The lookups called one by one also give null for these inputs.
                    Assert.Null(ServicoCorreios.ConsultaCEPGrepCEP("69005070", "token"));
                    Assert.Null(ServicoCorreios.ConsultaCEPViaCEP("30130010"));
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxyAnterior;
                }
            }
        }

        [Fact]
        public void ConverteEstadoEmSigla()
        {
            // Full state names map to their two-letter codes.
            Assert.Equal("SP", ServicoCorreios.ConverterEstadoEmSigla("São Paulo"));
            Assert.Equal("MS", ServicoCorreios.ConverterEstadoEmSigla("Mato Grosso do Sul"));
            // Input that is already a code is not recognised and gives an empty string.
            Assert.Equal(string.Empty, ServicoCorreios.ConverterEstadoEmSigla("MG"));
        }

        [Fact]
        public void BaixaArquivoComMensagensDeProgresso()
        {
            var origem = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            var destino = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            // 300,000 seeded random bytes make the download long enough for progress events and
            // give fixed content to compare.
            var conteudo = new byte[300000];
            new Random(7).NextBytes(conteudo);
            File.WriteAllBytes(Path.Combine(origem.FullName, "atualizacao.zip"), conteudo);

            var mensagens = new List<ServicoDownload.ServicoMensagensEventArgs>();
            var ocupadoNoProgresso = false;
            // Events may be raised from another thread, so the list is locked; the flag records
            // whether the busy flag was set during any progress event.
            EventHandler<ServicoDownload.ServicoMensagensEventArgs> ouvinte = (s, e) => { lock (mensagens) { mensagens.Add(e); ocupadoNoProgresso |= e.progressoDownloadBar != null && ServicoDownload.webClientOcupado; } };
            ServicoDownload.msgDisparadaServicoComunicacaoWeb += ouvinte;
            try
            {
                // Python's built-in http.server serves the source folder on the given port, and
                // disposing the server stops it before the file is checked.
                using (var servidor = new ServidorLocal("-m http.server {porta} --bind 127.0.0.1 --directory " + origem.FullName))
                    Assert.True(ServicoDownload.RealizaDownloadDeArquivo(servidor.Endereco + "/atualizacao.zip", destino.FullName + "/", "atualizacao.zip"));

                Assert.Equal(conteudo, File.ReadAllBytes(Path.Combine(destino.FullName, "atualizacao.zip")));
                // An empty message marks the end, and the wait lasts up to five seconds because
                // events can arrive after the call returns.
                SpinWait.SpinUntil(() => { lock (mensagens) return mensagens.Any(m => m.Mensagem == ""); }, 5000);
                lock (mensagens)
                {
                    // The first message is the start notice, with the file name appended directly
                    // after Arquivo.
                    Assert.Equal("Realizando download de Arquivoatualizacao.zip", mensagens.First().Mensagem);
                    // At least one progress message must report received bytes.
                    Assert.Contains(mensagens, m => m.Mensagem == "Fazendo download do arquivo atualizacao.zip" && m.progressoDownloadBar.BytesReceived > 0);
                    Assert.True(ocupadoNoProgresso);
                    // The busy flag is cleared once the download has finished.
                    Assert.False(ServicoDownload.webClientOcupado);
                    Assert.Contains(mensagens, m => m.Mensagem == ""); // sem a thread de uma tela, avisos de progresso podem chegar depois deste
                    mensagens.Clear();
                }

                // O servidor responde, mas o arquivo não existe (404): o download falhou.
                using (var servidor = new ServidorLocal("-m http.server {porta} --bind 127.0.0.1 --directory " + origem.FullName))
                    Assert.False(ServicoDownload.RealizaDownloadDeArquivo(servidor.Endereco + "/inexistente.zip", destino.FullName + "/", "inexistente.zip"));
                // The static erro field keeps the failure text, which includes the HTTP 404
                // status.
                Assert.Contains("404", ServicoDownload.erro);
                lock (mensagens) mensagens.Clear();

                // A host under .invalid never resolves, so the request fails without any server.
                Assert.False(ServicoDownload.RealizaDownloadDeArquivo("http://servidor-inexistente.invalid/atualizacao.zip", destino.FullName + "/", "outro.zip"));
                // Exactly one message is expected, joining the failure prefix, file name and
                // reason with no separators.
                Assert.Equal("Falha no Processo de Download do Arquivo outro.zipO link fornecido para download não está ativo.", mensagens.Single().Mensagem);
            }
            finally
            {
                ServicoDownload.msgDisparadaServicoComunicacaoWeb -= ouvinte;
            }
        }

        [Fact]
        public void EnviaEmailComCopiaCopiaOcultaEAnexo()
        {
            var caixa = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            using (var servidor = new ServidorLocal("{stubs}/servidor_smtp.py {porta} " + caixa.FullName))
            {
                // The port comes from the started server, so the test uses whatever port that
                // server was given.
                var configuracao = new ConfiguracaoDeEmail { EmailServidorSMTP = "127.0.0.1", EmailPorta = servidor.Porta, EmailEmail = "etiquetas@renvavex.example", EmailLogin = "etiquetas", EmailSenha = "segredo" };
                new ServicoEnvioEmail(configuracao).EnviarEmail(
                    new List<string> { "ana@cliente.example", "bia@cliente.example" }, new List<string> { "caio@cliente.example" }, new List<string> { "oculto@cliente.example" },
                    "Cobrança", "Segue o boleto\nObrigado", Encoding.UTF8.GetBytes("%PDF-1.4 boleto"), "boleto.pdf");
                // An empty recipient list is expected to send nothing.
                new ServicoEnvioEmail(configuracao).EnviarEmail(new List<string>(), "Nada", "não vai");
                configuracao.EmailEmail = "";
                // With the sender address cleared, this send is also expected to produce no
                // message, so the folder ends up with a single file.
                new ServicoEnvioEmail(configuracao).EnviarEmail("ana@cliente.example", "Nada", "não vai");
            }

            var email = File.ReadAllText(caixa.GetFiles().Single().FullName);
            // The envelope lists To, Cc and Bcc recipients alike, while the headers leave out Bcc.
            Assert.Contains("X-Envelope-To: <ana@cliente.example>, <bia@cliente.example>, <caio@cliente.example>, <oculto@cliente.example>", email);
            Assert.Contains("To: ana@cliente.example, bia@cliente.example", email);
            Assert.Contains("Cc: caio@cliente.example", email);
            Assert.DoesNotContain("Bcc:", email);
            // Newlines in the body are expected to become <br /> tags.
            Assert.Contains("Segue o boleto<br />Obrigado", email);
            // The attachment is typed application/pdf, and its bytes appear Base64 encoded.
            Assert.Contains("content-type: application/pdf; name=boleto.pdf", email);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("%PDF-1.4 boleto")), email);
        }

        [Fact]
        public void ConsultaAHoraNoServicoRENVAVEX()
        {
            using (var servidor = new ServidorLocal("{stubs}/servidor_hora.py {porta}"))
            {
                // The SOAP client is pointed at a path on the local server with a basic HTTP
                // binding.
                var cliente = new RENVAVEXClient(new BasicHttpBinding(), new EndpointAddress(servidor.Endereco + "/atualizador/servicoatualizacao.svc"));
                // Five seconds of tolerance covers the round trip and differences in reading the
                // clock.
                var precisao = TimeSpan.FromSeconds(5);

                Assert.InRange(cliente.DataHoraAtual(), DateTime.Now - precisao, DateTime.Now + precisao);
                Assert.InRange(cliente.DataHoraUtcAtual(), DateTime.UtcNow - precisao, DateTime.UtcNow + precisao);
                // Passing -3 is expected to return UTC shifted by minus three hours.
                Assert.InRange(cliente.DataHoraAtualComFusoHorario(-3), DateTime.UtcNow.AddHours(-3) - precisao, DateTime.UtcNow.AddHours(-3) + precisao);
            }
        }
    }
}

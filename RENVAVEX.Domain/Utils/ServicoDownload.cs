/*
 * Downloads one file through a single static WebClient and turns its asynchronous download into a
 * blocking call. It does this by spinning until the completion handler writes the erro field.
 * Status and progress text go out through the static msgDisparadaServicoComunicacaoWeb event,
 * always with null as sender. The client, erro and nomeArquivoAtual are static, so every caller
 * shares them; webClientOcupado shows whether the client is busy.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace RENVAVEX.Domain.Utils
{
    public static class ServicoDownload
    {
        #region Atributos
        private static readonly WebClient webClient = new WebClient();
        public static bool webClientOcupado => webClient.IsBusy;

        /// <summary>
        /// Holds three states: null while a download runs, empty on success, or the failure message
        /// otherwise. It is volatile so the spin loop sees the write made by the completion
        /// handler.
        /// </summary>
        public static volatile string erro = string.Empty;
        /// <summary>
        /// Read by ProgressoDownload to name the file in each progress message.
        /// </summary>
        public static string nomeArquivoAtual;

        /// <summary>
        /// Método para Realização do Download do Arquivo do Novo PDV
        /// </summary>
        /// <param name="caminhoParaDownload">Caminho Completo do Arquivo no Servidor</param>
        /// <param name="diretorioAplicacao"></param>
        /// <param name="nomeArquivo"></param>
        /// <returns>True caso o processo termine com sucesso e false caso contrario</returns>
        public static bool RealizaDownloadDeArquivo(string caminhoParaDownload, string diretorioAplicacao, string nomeArquivo)
        {
            bool retorno = false;
            try
            {
                // Joined with no separator, so diretorioAplicacao must end with one. For example,
                // "C:\App\" plus "pdv\novo.exe" gives "C:\App\pdv\novo.exe".
                string caminhoParaGravacao = string.Format("{0}{1}", diretorioAplicacao, nomeArquivo);
                string diretorioDestino = Path.GetDirectoryName(caminhoParaGravacao) + "\\";

                if (!Directory.Exists(diretorioDestino))
                    Directory.CreateDirectory(diretorioDestino);

                // Only checks that the host name resolves in DNS, not that the file exists. Any
                // exception other than SocketException goes to the outer catch.
                bool verificaSeExisteArquivoServidor = VerificaLinkAtivoHost(new Uri(caminhoParaDownload));

                if (verificaSeExisteArquivoServidor)
                {
                    disparaMensagemAtualizacao("Realizando download de Arquivo" + nomeArquivo);
                    nomeArquivoAtual = nomeArquivo;
                    // Removing the handlers before adding them keeps repeated calls from attaching
                    // them twice, which would fire every message twice.
                    webClient.DownloadFileCompleted -= DownloadCompleto;
                    webClient.DownloadProgressChanged -= ProgressoDownload;
                    webClient.DownloadFileCompleted += DownloadCompleto;
                    webClient.DownloadProgressChanged += ProgressoDownload;
                    // Reset before starting so the loop waits for this download's completion
                    // rather than an earlier result.
                    erro = null;
                    webClient.DownloadFileAsync(new Uri(caminhoParaDownload), caminhoParaGravacao);
                    // Spins without sleeping until the client is idle and DownloadCompleto has set
                    // erro. The call returns true only when erro is empty.
                    while (webClient.IsBusy || erro == null)
                    {
                    }
                    retorno = erro == string.Empty;
                }
                else
                {
                    disparaMensagemAtualizacao(string.Format("Falha no Processo de Download do Arquivo {0}" +
                                                                        "O link fornecido para download não está ativo.", nomeArquivo));
                }
            }
            catch (Exception)
            {
                disparaMensagemAtualizacao("Falha no Processo de Download do Arquivo ");
                retorno = false;
            }
            return retorno;
        }

        /// <summary>
        /// Metodo que verifica se existe a url informada
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private static bool VerificaLinkAtivoHost(Uri uri)
        {
            try
            {
                Dns.GetHostEntry(uri.Host);
                return true;
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Dispara Mensagem de Atualização de Processo
        /// </summary>
        /// <param name="mensagem">Mensagem Descritiva para Exibição</param>
        private static void disparaMensagemAtualizacao(string mensagem)
        {
            var msg = new ServicoMensagensEventArgs
            {
                Mensagem = mensagem
            };
            onMensagemRecebida(null, msg);
        }

        public static event EventHandler<ServicoMensagensEventArgs> msgDisparadaServicoComunicacaoWeb;
        /// <summary>
        /// Raises the event only when at least one subscriber is attached.
        /// </summary>
        private static void onMensagemRecebida(object sender, ServicoMensagensEventArgs args)
        {
            if (msgDisparadaServicoComunicacaoWeb != null)
            {
                msgDisparadaServicoComunicacaoWeb(sender, args);
            }
        }

        private static void ProgressoDownload(object sender, DownloadProgressChangedEventArgs e)
        {
            //Dispara Atualização para tela de Progresso
            var msg = new ServicoMensagensEventArgs { Mensagem = "Fazendo download do arquivo " + nomeArquivoAtual, progressoDownloadBar = e };
            onMensagemRecebida(null, msg);
        }

        /// <summary>
        /// Sends an empty message to clear the status first. It sets erro last, so the wait loop
        /// ends only after that message has gone out.
        /// </summary>
        private static void DownloadCompleto(object sender, AsyncCompletedEventArgs e)
        {
            //Dispara Atualização para tela de Progresso
            var msg = new ServicoMensagensEventArgs { Mensagem = "" };
            onMensagemRecebida(null, msg);
            erro = e.Error == null ? string.Empty : e.Error.Message;
        }

        /// <summary>
        /// Only Mensagem and progressoDownloadBar are filled by this class. The progress bar value
        /// is set only by ProgressoDownload.
        /// </summary>
        public class ServicoMensagensEventArgs : EventArgs
        {
            public object InformacoesAdicionais { get; set; }
            public string Mensagem { get; set; }
            public DownloadProgressChangedEventArgs progressoDownloadBar { get; set; }
            public AsyncCompletedEventArgs downloadAssincronoCompleto { get; set; }
        }
        #endregion
    }
}

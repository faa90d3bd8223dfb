/*
 * Sends HTML email over SMTP using the server, port, SSL and credential settings given at
 * construction. The two shorter overloads pass a list or a single address to the full overload
 * with no Cc or Bcc. Nothing is sent when there are no recipients or the sender address is blank.
 * MailAddress format errors and SMTP failures propagate to the caller.
 */
using RENVAVEX.Domain.EntidadesDTO;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Text;

namespace RENVAVEX.Domain.Utils
{
    public class ServicoEnvioEmail
    {
        private readonly ConfiguracaoDeEmail _configuracao;

        public ServicoEnvioEmail(ConfiguracaoDeEmail config)
        {
            _configuracao = config;
        }

        public void EnviarEmail(List<string> listaDeEmails, string titulo, string mensagem, byte[] Anexo = null, string nomeArquivo = "")
        {
            EnviarEmail(listaDeEmails, null, null, titulo, mensagem, Anexo, nomeArquivo);
        }

        public void EnviarEmail(string emailTo, string titulo, string mensagem, byte[] Anexo = null, string nomeArquivo = "")
        {
            var lista = new List<String> { emailTo };
            EnviarEmail(lista, null, null, titulo, mensagem, Anexo, nomeArquivo);
        }

        public void EnviarEmail(List<string> listaDeEmails, IList<String> listaDeEmailsCc, List<String> listaDeEmailsBcc, string titulo, string mensagem, byte[] Anexo = null, string nomeArquivo = "")
        {
            // Returns silently in either case. A null listaDeEmails throws instead.
            if (listaDeEmails.Count == 0 || string.IsNullOrWhiteSpace(_configuracao.EmailEmail)) return;

            var msg = new MailMessage();
            msg.From = new MailAddress(_configuracao.EmailEmail);
            msg.IsBodyHtml = true;

            foreach (var email in listaDeEmails)
            {
                msg.To.Add(new MailAddress(email));
            }

            if (listaDeEmailsCc != null)
            {
                foreach (var emailCc in listaDeEmailsCc)
                {
                    msg.CC.Add(new MailAddress(emailCc));
                }
            }
            if (listaDeEmailsBcc != null)
            {
                foreach (var emailBcc in listaDeEmailsBcc)
                {
                    msg.Bcc.Add(new MailAddress(emailBcc));
                }
            }

            msg.Subject = titulo;
            // The body is HTML, so plain newlines are turned into breaks. For example, "a\nb"
            // becomes "a<br />b".
            msg.Body = mensagem.Replace("\n", "<br />");
            if (Anexo != null)
            {
                // The extension check is case-sensitive, so ".PDF" gets the default content type.
                if (nomeArquivo.EndsWith(".pdf"))
                    msg.Attachments.Add(new Attachment(new MemoryStream(Anexo), nomeArquivo, "application/pdf")); //Arquivo pdf se não o anexo corrompe o sistema
                else
                    msg.Attachments.Add(new Attachment(new MemoryStream(Anexo), nomeArquivo));
            }

            msg.Priority = MailPriority.High;
            msg.SubjectEncoding = Encoding.GetEncoding("ISO-8859-1");
            msg.BodyEncoding = Encoding.GetEncoding("ISO-8859-1");

            var client = new SmtpClient(_configuracao.EmailServidorSMTP, _configuracao.EmailPorta);
            client.EnableSsl = _configuracao.EmailConexaoSegura;
            client.Credentials = new System.Net.NetworkCredential(_configuracao.EmailLogin, _configuracao.EmailSenha);
            client.DeliveryMethod = SmtpDeliveryMethod.Network;
            // Disposing the message also disposes its attachments and their MemoryStreams. The
            // client is disposed after the send.
            using (msg)
            using (client)
                client.Send(msg);
        }
    }
}

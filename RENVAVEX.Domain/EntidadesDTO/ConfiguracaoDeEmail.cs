using System;
using System.Net.Mail;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// Entidade para guardar as informações do XML de configurações de e-mail do programa.
    /// </summary>
    [Serializable()]
    public class ConfiguracaoDeEmail
    {
        public String EmailServidorSMTP { get; set; }
        public String EmailEmail { get; set; }
        public String EmailLogin { get; set; }
        public String EmailSenha { get; set; }
        /// <summary>
        /// Port and secure-connection flag are set independently and must both match what the SMTP
        /// server accepts.
        /// </summary>
        public Int32 EmailPorta { get; set; }
        public Boolean EmailConexaoSegura { get; set; }
    }
}

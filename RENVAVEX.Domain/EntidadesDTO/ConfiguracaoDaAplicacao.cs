using System;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// Entidade que contem as configurações do arquivo XML de configuração da aplicação.
    /// </summary>
    [Serializable()]
    public class ConfiguracaoDaAplicacao
    {
        /// <summary>
        /// The connection string and the separate server, catalog and credential fields are
        /// independent, and nothing here keeps them consistent.
        /// </summary>
        public String ConnectionString { get; set; }
        public String Servidor { get; set; }
        public String CatalogName { get; set; }
        public String Usuario { get; set; }
        public String Senha { get; set; }
    }
}

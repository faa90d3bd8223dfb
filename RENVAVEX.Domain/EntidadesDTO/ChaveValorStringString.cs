using System;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// Estrutura do padrão Chave|Valor com Strings. Usado em várias funcionalidades.
    /// </summary>
    [Serializable()]
    public class ChaveValorStringString
    {
        #region Propriedades
        /// <summary>
        /// Plain pair of strings; no uniqueness or format is enforced on Chave.
        /// </summary>
        public String Chave { get; set; }
        public String Valor { get; set; }
        #endregion
       

    }
}

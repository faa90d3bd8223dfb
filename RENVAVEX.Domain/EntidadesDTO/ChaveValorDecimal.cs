using System;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// Estrutura do padrão Chave|Valor com valor em Decimal. Usado em várias funcionalidades.
    /// </summary>
    [Serializable()]
    public class ChaveValorDecimal
    {
        #region Propriedades
        /// <summary>
        /// Plain pair; nothing here keeps Chave unique within a list.
        /// </summary>
        public String Chave { get; set; }
        public Decimal Valor { get; set; }
        #endregion
    }
}

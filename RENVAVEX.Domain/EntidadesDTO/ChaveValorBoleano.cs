using System;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// Estrutura do padrão Chave|Valor com valor em Booleano. Usado em várias funcionalidades.
    /// </summary>
    [Serializable()]
    public class ChaveValorBoleano
    {
        #region Propriedades
        /// <summary>
        /// Usuario compares Chave with ==, so key matching is exact and case-sensitive.
        /// </summary>
        public String Chave { get; set; }
        public Boolean Valor { get; set; }
        #endregion

    }
}

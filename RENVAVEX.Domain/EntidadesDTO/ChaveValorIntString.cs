using System;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// Estrutura do padrão Chave|Valor com valor em String e Chave em Int. Usado em várias funcionalidades.
    /// </summary>
    [Serializable()]
    public class ChaveValorIntString
    {
        #region Propriedades
        /// <summary>
        /// Integer key; nothing here keeps it unique across a list of pairs.
        /// </summary>
        public Int32 Chave { get; set; }
        public String Valor { get; set; }
        #endregion

    }
}

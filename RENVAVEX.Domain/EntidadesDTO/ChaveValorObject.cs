using System;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// Estrutura do padrão Chave|Valor. Em formato de objeto. Usado em várias funcionalidades.
    /// </summary>
    [Serializable()]
    public class ChaveValorObject
    {
        #region Propriedades
        public Int32 Chave { get; set; }
        /// <summary>
        /// Untyped value; readers must cast it back to the type that was stored.
        /// </summary>
        public Object Valor { get; set; }
        #endregion
       

    }
}

/*
 * Extends the entity base with an owning company, held both as a navigation reference and as a
 * numeric key.
 */
using System;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable]
    public abstract class BaseClassEmpresa : BaseClass
    {
        #region propriedades

        public virtual Empresa Empresa { get; set; }

        public int Empresa_ID { get; set; }

        #endregion
    }
}

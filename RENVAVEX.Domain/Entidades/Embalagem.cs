/*
 * Company-scoped packaging record with a description, a decimal quantity, a DUN14 code and a
 * blocked flag, shown as text by its description.
 */
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using System;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable()]
    public class Embalagem : BaseClassEmpresaInformacoesAdicionais
    {

        #region Construtores

        public Embalagem()
        {
        }

        #endregion

        #region Propriedades

        public virtual String Descricao { get; set; }

        public virtual decimal Quantidade { get; set; }

        public virtual String DUN14 { get; set; }

        public virtual Boolean IndicadorBloqueado { get; set; }

        public override string ToString()
        {
            // Returns Descricao unchanged, so a packaging with no description turns into a null
            // string.
            return this.Descricao;
        }
        #endregion

    }
}

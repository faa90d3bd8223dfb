/*
 * Company-scoped generic record that holds an entity name and a blocked flag, and turns into text
 * as the InformacoesAdicionaisJSON value it inherits from its base class.
 */
using RENVAVEX.Domain.EntidadesDTO;
using System;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable()]
    public class CadastroGenerico : BaseClassEmpresaInformacoesAdicionais
    {

        #region Construtores

        public CadastroGenerico()
        {
        }

        #endregion

        #region Propriedades

        public virtual String Entidade { get; set; }

        public virtual Boolean IndicadorBloqueado { get; set; }

        public override string ToString()
        {
            return InformacoesAdicionaisJSON;
        }
        #endregion

    }
}

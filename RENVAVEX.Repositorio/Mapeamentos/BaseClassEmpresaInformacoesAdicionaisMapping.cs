using RENVAVEX.Domain.Entidades;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    /// <summary>
    /// Classe abstrata utilizada para mapear todas as entidades acima da classe do framework EntityTypeConfiguration
    /// As operações comuns devem ser definidas nesta classe
    /// </summary>
    public abstract class BaseClassEmpresaInformacoesAdicionaisMapping<T> : BaseClassEmpresaMapping<T> where T : BaseClassEmpresaInformacoesAdicionais
    {

        #region Construtores

        /// <summary>
        /// The base constructor runs first and already maps the optional Empresa link on
        /// Empresa_ID. This constructor adds InformacoesAdicionaisJSON and declares that same link
        /// again.
        /// </summary>
        protected BaseClassEmpresaInformacoesAdicionaisMapping(bool disableIdentity)
            : base(disableIdentity)
        {
            //Propriedades
            Property(t => t.InformacoesAdicionaisJSON);

            //Propriedades de Relacionamento
            HasOptional(t => t.Empresa).WithMany().HasForeignKey(f => f.Empresa_ID);
        }
        #endregion
    }
}

using RENVAVEX.Domain.Entidades;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    /// <summary>
    /// Classe abstrata utilizada para mapear todas as entidades acima da classe do framework EntityTypeConfiguration
    /// As operações comuns devem ser definidas nesta classe
    /// </summary>
    public abstract class BaseClassEmpresaMapping<T> : BaseClassMapping<T> where T : BaseClassEmpresa
    {

        #region Construtores

        /// <summary>
        /// Empresa is optional, so Empresa_ID may be null. WithMany() has no navigation, so Empresa
        /// keeps no collection of these rows.
        /// </summary>
        protected BaseClassEmpresaMapping(bool disableIdentity) : base(disableIdentity)
        {
            //Propriedades de Relacionamento

            HasOptional(t => t.Empresa).WithMany().HasForeignKey(f => f.Empresa_ID);
        }

        #endregion
    }
}

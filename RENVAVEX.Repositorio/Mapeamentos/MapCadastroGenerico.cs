/*
 * Configures how CadastroGenerico entities map to the database: a required Entidade of up to 100
 * characters, a required blocked flag, and a mandatory link to one Empresa through Empresa_ID.
 */
using RENVAVEX.Domain.Entidades;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    public class MapCadastroGenerico : BaseClassEmpresaInformacoesAdicionaisMapping<CadastroGenerico>
    {
        public MapCadastroGenerico(bool disableIdentity = false) : base(disableIdentity)
        {
            this.Property(t => t.Entidade).HasMaxLength(100).IsRequired();
            this.Property(t => t.IndicadorBloqueado).IsRequired();
            this.Ignore (t => t.DataArquivado);

            //RELACIONAMENTOS
            this.HasRequired(t => t.Empresa).WithMany().HasForeignKey(f => f.Empresa_ID);
        }
    }
}

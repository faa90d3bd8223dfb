/*
 * Maps Usuario on top of BaseClassEmpresaMapping, with a required name, a required password column
 * of up to 40 characters, three required indicator flags and a mandatory Empresa link.
 */
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    public class MapUsuario : BaseClassEmpresaMapping<Usuario>
    {
        public MapUsuario(bool disableIdentity = false) : base(disableIdentity)
        {
            this.Property(t => t.NomeCompleto).IsRequired().HasMaxLength(100);
            this.Property(t => t.Senha).IsRequired().HasMaxLength(40);
            this.Property(t => t.IndicadorAdministrador).IsRequired();
            this.Property(t => t.IndicadorBloqueado).IsRequired();
            this.Property(t => t.IndicadorSuperUsuario).IsRequired();
            this.Property(t => t.NomeCompleto).HasMaxLength(80).IsRequired();
            this.Property(c => c.XMLPerfilDeAcesso);
            this.Property(c => c.XMLNavBarGroupEstado);
            this.Ignore(t => t.DataArquivado);
            // The permission and nav-bar state lists are not mapped. Only the XML columns above
            // are stored, so anything held only in these lists is not saved.
            this.Ignore(t => t.ListaDePermissoes);
            this.Ignore(t => t.ListaDeNavBarGroupEstado);

            //RELACIONAMENTOS
            this.HasRequired(t => t.Empresa).WithMany().HasForeignKey(f => f.Empresa_ID);
        }
    }
}

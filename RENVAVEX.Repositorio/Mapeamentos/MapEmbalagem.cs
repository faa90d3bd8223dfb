/*
 * Maps Embalagem entities with a required description and Quantidade, an optional DUN14 of up to
 * 14 characters and a required blocked flag, tied to one Empresa.
 */
using RENVAVEX.Domain.Entidades;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    public class MapEmbalagem : BaseClassEmpresaInformacoesAdicionaisMapping<Embalagem>
    {
        public MapEmbalagem(bool disableIdentity = false) : base(disableIdentity)
        {
            this.Property(t => t.Descricao).HasMaxLength(100).IsRequired();
            // Precision 10 and scale 3 leave seven digits before the point, so 1234567.125 fits.
            this.Property(t => t.Quantidade).HasPrecision(10, 3).IsRequired();
            this.Property(t => t.DUN14).HasMaxLength(14);
            this.Property(t => t.IndicadorBloqueado).IsRequired();
            this.Ignore(t => t.DataArquivado);
            
            //RELACIONAMENTOS
            this.HasRequired(t => t.Empresa).WithMany().HasForeignKey(f => f.Empresa_ID);
        }
    }
}

/*
 * Maps Cobranca on top of the shared base mapping, which sets the key and ignored fields; this
 * adds a length limit, required dates and total, and a required Pessoa link.
 */
using RENVAVEX.Domain.Entidades;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    public class MapCobranca : BaseClassMapping<Cobranca>
    {
        public MapCobranca(bool disableIdentity = false)
            : base(disableIdentity)
        {
            Property(t => t.CodigoExterno).HasMaxLength(20);
            Property(t => t.DataDaCompra).IsRequired();
            Property(t => t.DataDaEmissao).IsRequired();
            // Precision 10,2 allows up to 8 digits before the decimal point and 2 after.
            Property(t => t.ValorTotal).HasPrecision(10, 2).IsRequired();
            Property(t => t.Observacao);
            Ignore(t => t.DataArquivado);
            HasRequired(t => t.Pessoa).WithMany(p => p.ListaDeCobrancas).HasForeignKey(f => f.Pessoa_ID);
        }
    }
}

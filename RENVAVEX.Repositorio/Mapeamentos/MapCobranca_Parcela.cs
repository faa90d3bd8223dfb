/*
 * Maps Cobranca_Parcela rows: each installment needs a due date and an amount, may carry a paid
 * date, and belongs to exactly one Cobranca, appearing in that Cobranca's ListaDeParcelas
 * collection.
 */
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    public class MapCobranca_Parcela : BaseClassMapping<Cobranca_Parcela>
    {
        public MapCobranca_Parcela(bool disableIdentity = false) : base(disableIdentity)
        {
            this.Property(t => t.DataDeVencimento).IsRequired();
            this.Property(t => t.ValorAPagar).IsRequired();
            this.Property(t => t.DataPago);
            this.Ignore(t => t.DataArquivado);
            
            //RELACIONAMENTOS
            this.HasRequired(t => t.Cobranca).WithMany(p => p.ListaDeParcelas).HasForeignKey(f => f.Cobranca_ID);
        }
    }
}

/*
 * Maps Produto with required registration and last-change dates, a required description and
 * blocked flag, length-capped text attributes, decimal price and weight columns, and a mandatory
 * link to one Empresa through Empresa_ID.
 */
using RENVAVEX.Domain.Entidades;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    public class MapProduto : BaseClassEmpresaInformacoesAdicionaisMapping<Produto>
    {
        public MapProduto(bool disableIdentity = false) : base(disableIdentity)
        {
            this.Property(t => t.DataDoCadastro).IsRequired();
            this.Property(t => t.DataUltimaAlteracao).IsRequired();
            this.Property(t => t.Referencia).HasMaxLength(30);
            this.Property(t => t.Descricao).HasMaxLength(150).IsRequired();
            this.Property(t => t.DescricaoAdicional).HasMaxLength(1000);
            // Precision 10 and scale 2 allow at most eight digits before the point, so 99999999.99
            // is the largest price that fits, and amounts are stored to two decimals.
            this.Property(t => t.Preco).HasPrecision(10, 2);
            this.Property(t => t.Preco2).HasPrecision(10, 2);
            this.Property(t => t.CodigoDeBarras).HasMaxLength(14);
            this.Property(t => t.Categoria).HasMaxLength(50);
            this.Property(t => t.SubCategoria).HasMaxLength(50);
            this.Property(t => t.NomeCientifico).HasMaxLength(100);
            this.Property(t => t.Cor).HasMaxLength(50);
            this.Property(t => t.Tamanho).HasMaxLength(30);
            // The weights use scale 3 instead, for example 1234567.125, which leaves seven integer
            // digits.
            this.Property(t => t.Peso).HasPrecision(10, 3);
            this.Property(t => t.PesoBruto).HasPrecision(10, 3);
            this.Property(t => t.PesoEmbalagem).HasPrecision(10, 3);
            this.Property(t => t.Observacoes);
            this.Property(t => t.IndicadorBloqueado).IsRequired();
            this.Ignore(t => t.DataArquivado);

            //RELACIONAMENTOS
            this.HasRequired(t => t.Empresa).WithMany().HasForeignKey(f => f.Empresa_ID);
        }
    }
}

/*
 * Maps Dominio entries, identified by a required Chave of up to 80 characters, with an optional
 * description and several typed value columns; the class is internal to this assembly.
 */
using RENVAVEX.Domain.Entidades;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    class MapDominio : BaseClassMapping<Dominio>
    {
        public MapDominio(bool disableIdentity = false) : base(disableIdentity)
        {
            this.Property(t => t.Chave).HasMaxLength(80).IsRequired();
            this.Property(t => t.Descricao).HasMaxLength(500);
            // The value columns get no extra settings, so their column types and nullability come
            // from conventions and the property types.
            this.Property(t => t.ValorInteiro);
            this.Property(t => t.ValorString);
            this.Property(t => t.ValorBoleano);
            this.Property(t => t.ValorByteArray);
            this.Property(t => t.ValorDecimal);
            this.Ignore(t => t.DataArquivado);
        }
    }
}

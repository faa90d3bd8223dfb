/*
 * Maps Pessoa on top of BaseClassEmpresaMapping. CPFCNPJ is required and limited to 14 characters,
 * the name is required and limited to 100, and the address and contact fields are optional and
 * length-capped.
 */
using RENVAVEX.Domain.Entidades;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    public class MapPessoa : BaseClassEmpresaMapping<Pessoa>
    {
        public MapPessoa(bool disableIdentity = false) : base(disableIdentity)
        {
            this.Property(t => t.CPFCNPJ).HasMaxLength(14).IsRequired();
            this.Property(t => t.NomeCompletoRazaoSocial).HasMaxLength(100).IsRequired();
            this.Property(t => t.ApelidoNomeFantasia).HasMaxLength(100);
            this.Property(t => t.Endereco).HasMaxLength(100);
            this.Property(t => t.Complemento).HasMaxLength(50);
            this.Property(t => t.Bairro).HasMaxLength(50);
            this.Property(t => t.Cidade).HasMaxLength(50);
            this.Property(t => t.UF).HasMaxLength(2);
            this.Property(t => t.CEP).HasMaxLength(10);
            this.Property(t => t.Responsavel).HasMaxLength(100);
            // As in the other mappings, DataArquivado is excluded from the model and is never
            // persisted.
            this.Ignore(t => t.DataArquivado);
        }
    }
}

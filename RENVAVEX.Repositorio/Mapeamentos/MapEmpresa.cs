/*
 * Maps Empresa, the entity that the other mappings here reference through a required Empresa_ID
 * foreign key. Only the name, registration date and blocked flag are required. The other text
 * fields are optional but capped in length, so a longer value fails validation when the context
 * saves.
 */
using RENVAVEX.Domain.Entidades;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    public class MapEmpresa : BaseClassMapping<Empresa>
    {
        public MapEmpresa(bool disableIdentity = false) : base(disableIdentity)
        {
            this.Property(t => t.NomeCompletoRazaoSocial).HasMaxLength(150).IsRequired();
            this.Property(t => t.ApelidoFantasia).HasMaxLength(100);
            this.Property(t => t.CPFCNPJ).HasMaxLength(14);
            this.Property(t => t.RGIE).HasMaxLength(20);
            this.Property(t => t.InscMun).HasMaxLength(20);
            this.Property(t => t.Logradouro).HasMaxLength(150);
            this.Property(t => t.Numero).HasMaxLength(10);
            this.Property(t => t.Complemento).HasMaxLength(50);
            this.Property(t => t.Bairro).HasMaxLength(50);
            this.Property(t => t.Telefone01).HasMaxLength(15);
            this.Property(t => t.Telefone02).HasMaxLength(15);
            this.Property(t => t.Email).HasMaxLength(150);
            // DataCadastro must be present on every saved Empresa.
            this.Property(t => t.DataCadastro).IsRequired();
            this.Property(t => t.Cidade).HasMaxLength(50);
            this.Property(t => t.UF).HasMaxLength(2);
            this.Property(t => t.PessoaContato).HasMaxLength(50);
            this.Property(t => t.TelefonePessoaContato).HasMaxLength(15);
            this.Property(t => t.IndicadorBloqueado).IsRequired();
            // DataArquivado is left out of the model, so no column is created for it and its value
            // is neither saved nor loaded.
            this.Ignore(t => t.DataArquivado);
        }
    }
}

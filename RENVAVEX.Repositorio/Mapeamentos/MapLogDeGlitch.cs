/*
 * Maps LogDeGlitch records, where only DataHora is required. The other fields, Usuario_ID
 * included, are declared without length limits, and no relationship is configured for Usuario_ID
 * here; the class is internal to this assembly.
 */
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;

namespace RENVAVEX.Repositorio.Mapeamentos
{
    class MapLogDeGlitch : BaseClassMapping<LogDeGlitch>
    {
        public MapLogDeGlitch(bool disableIdentity = false) : base(disableIdentity)
        {
            this.Property(t => t.TipoLog);
            this.Property(t => t.DataHora).IsRequired();
            this.Property(t => t.Usuario_ID);
            this.Property(t => t.Descricao);
            this.Property(t => t.Detalhes);
            this.Property(t => t.Observacao);
            this.Property(t => t.StackTrace);
            this.Property(t => t.Source);
            this.Property(t => t.ErroCompleto);
            this.Ignore(t => t.DataArquivado);
        }
    }
}

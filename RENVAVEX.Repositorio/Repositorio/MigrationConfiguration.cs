using System.Data.Entity.Migrations;

namespace RENVAVEX.Repositorio.Repositorio
{
    /// <summary>
    /// Classe de configuração de migration.
    /// Quando o versionamento de banco de dados é automático, deve preencher o seed na versão 1.
    /// </summary>
    public sealed class MigrationConfiguration : DbMigrationsConfiguration<ContextoEF>
    {
        public MigrationConfiguration()
        {
            this.AutomaticMigrationsEnabled = true;
            // Automatic migrations refuse any schema change that would drop columns or their data.
            this.AutomaticMigrationDataLossAllowed = false;
        }

        public MigrationConfiguration(bool SetAllowLostData)
        {
            this.AutomaticMigrationsEnabled = true;
            // Passing true lets automatic migrations drop columns and their data when the model
            // removes them.
            this.AutomaticMigrationDataLossAllowed = SetAllowLostData;
        }

        /// <summary>
        /// Sem uso atual
        /// </summary>
        /// <param name="context"></param>
        protected override void Seed(ContextoEF context)
        {
        }
    }
}

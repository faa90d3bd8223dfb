using DevExpress.XtraSplashScreen;
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Repositorio.ServicosRepositorio;
using System;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;
using System.Linq.Expressions;

namespace RENVAVEX.Repositorio.Repositorio
{
    public static class Repositorio
    {
        /// <summary>
        /// Executa um select de teste em uma base de dados.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static bool TesteConexaoSQL(string connectionString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                // Only opens the connection and runs no query; any exception from Open is reported
                // as false.
                try
                {
                    connection.Open();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Cria um banco de dados caso o mesmo não existir
        /// Método obrigatório.
        /// Caso deseje atualizar (NÃO CRIANDO) a estrutura com o que contiver na versão atual das Classes de Mapeamento das entidades, use o SetMigration.AtualizarEstrutura();
        /// </summary>
        public static void CriaBanco(string connectionString = null)
        {
            // A null argument falls back to the global connection string; the context is disposed
            // right after the create.
            using (var contexto = new ContextoEF(connectionString ?? ParametrosGlobaisDomain.ConnectionString))
                contexto.Database.CreateIfNotExists();
        }

        /// <summary>
        /// Verifica se a estrutura está toda configurada para o Mapemento atual.
        /// Caso a estrutura não tiver alguma alteração como campo novo ou alterado, será alterada de forma automática.
        /// </summary>
        /// <param name="contextoAlternativo">Usar caso tem a intenção de usar outra connectionString que não é a padrão(BD base Dados RENVAVEX)</param>
        /// <param name="AtualizaComScriptIncialCasoNecessario">Serve para caso o banco de dados nunca foi inicializado com a primeira versão do sistema, atualizar apartir do script inicial</param>
        /// <returns></returns>
        public static bool CheckBancoIfNotExist(ContextoEF contextoAlternativo, bool AtualizaComScriptIncialCasoNecessario = true)
        {
            // Without an alternative context the shared singleton is used, and it is not disposed
            // here.
            var contexto = contextoAlternativo ?? ParametrosGlobaisService.ContextoSingleton;

            #region CRIANDO O BANCO DE DADOS CASO NÃO EXISTIR

            //Antes de qualquer coisa checa se o banco de dados existe, acontece as vezes do SQL Express apartir da instalação via MSI.
            try
            {
                //Se o banco de dados ainda não foi criado, retorna falso que o banco existe, para que o sistema possa criar o mesmo.
                if (contexto.Database.Exists() == false && contexto.Database.Connection.ConnectionString.Contains(".sdf;") == false)
                    return false;

                // A SQL Server Compact (.sdf) file is created on the spot, while a missing server
                // database makes the method return false so the caller creates it.
                if (contexto.Database.Connection.ConnectionString.Contains(".sdf;"))
                {
                    contexto.Database.CreateIfNotExists();
                }

            }
            catch (ProviderIncompatibleException)
            {
                //Siginifica que a conexão esta queimada e precisa ser recriada, isso acontece as vezes quando se instala o SQLEXPRESS via MSI e não roda o script no banco para a criação das tabelas. Que assim fica fora dos padroes do SQLEXPRESS.
                return false;
            }
            catch (Exception ex)
            {
                // The inner exception text is folded into the message because only a plain
                // Exception is rethrown.
                var mensagem = (ex.InnerException != null) ? String.Format("{0}\n{1}", ex.Message, ex.InnerException) : ex.Message;
                throw new Exception(mensagem);
            }

            #endregion            

            //Verificando se existe alguma alteração na estrutura e atualizando o mesmo antes de chegar no select!
            try
            {
                //Tentara fazer um select comum, se passar não faz nada..
                new ServicoDominio(contexto).GetTotal(p => p.Id > 0);
            }
            catch (InvalidOperationException ex)
            {
                //[System.InvalidOperationException] = "The model backing the 'ContextoEF' context has changed since the database was created. Consider using Code First Migrations to update the database (http://go.microsoft.com/fwlink/?LinkId=238269).
                //Se passar nesta linha acima é pq tem que usar o método Update do Migration.
                if (ex.Message.Contains("The model backing the 'ContextoEF'") || ex.Message.Contains("Update-Database"))
                {
                    try
                    {
                        // The splash screen is touched only when one is showing, so this path also
                        // runs without a UI.
                        if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                            SplashScreenManager.Default.SetWaitFormDescription("Atualizando a Estrutura do Banco de Dados, esta tarefa poderá levar alguns minutos, aguarde...");

                        DbMigrator migrator = new DbMigrator(new MigrationConfiguration());

                        migrator.Update();
                    }
                    catch (Exception)
                    {
                        //DEU erro no Migrations, tenta novamente permitindo perda de dados
                        //Essa parte so roda quando da um exception acima ao fazer a atualização com o Migrations Update padrão.

                        var scriptador = new MigratorScriptingDecorator(new DbMigrator(new MigrationConfiguration(true)));
                        // ScriptUpdate(null, null) builds the script from the current state to the
                        // latest migration; the returned text is discarded.
                        scriptador.ScriptUpdate(null, null);

                        DbMigrator migrator = new DbMigrator(new MigrationConfiguration(true));
                        try
                        {
                            migrator.Update();
                        }
                        catch (Exception ex2)
                        {
                            var exception = new ExceptionComInner(ex2);
                            throw new Exception(exception.MensagemCompleta());
                        }
                    }
                }
                else
                    //Alguma mensagem de exception diferente de migration tenho que parar...
                    throw;
            }

            if (contexto.Database.Connection.ConnectionString.Contains(".sdf;"))
            {
                if (SplashScreenManager.Default != null && SplashScreenManager.Default.IsSplashFormVisible)
                    SplashScreenManager.Default.SetWaitFormDescription("Ajustando a performace do banco...");

                // Shrink reclaims empty pages in the .sdf file and runs on every successful check,
                // not only after a migration.
                new SqlCeEngine(contexto.Database.Connection.ConnectionString).Shrink();
            }

            // True means the database exists and the model matched, or a migration brought it up
            // to date.
            return true;
        }
    }
}

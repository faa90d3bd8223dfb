using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Repositorio.Mapeamentos;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;
using System.Text;

namespace RENVAVEX.Repositorio.Repositorio
{
    /// <summary>
    /// Every constructor turns off lazy loading and proxies, so related entities load only through
    /// Include. SaveChanges validates the entities before anything is written.
    /// </summary>
    public class ContextoEF : DbContext
    {
        #region Construtores

        /// <summary>
        /// Método construtor padrão
        /// </summary>
        public ContextoEF() :
            base(ParametrosGlobaisDomain.ConnectionString)
        {
            // Um rastreamento de proxy é uma instância de uma classe derivada do tipo da entidade do objeto que dá suporte a habilidades adicionais, como o carregamento lento e a detecção de alterações automática.
            // Por isso nestes métodos, que usei o Disable como desabilitar o carregamento adiável e desabilitar rastreamento de proxy.
            // Por padrão, o carregamento lento e o rastreamento de proxy estão habilitados, e a detecção de alterações estão como ON, alteração automática de proxy.
            Configuration.LazyLoadingEnabled = false;
            // Without proxies, entities are plain instances of their own classes, so lazy loading
            // could not work here even if it were enabled.
            Configuration.ProxyCreationEnabled = false;
        }

        /// <summary>
        /// Método construtor que utiliza uma connectionString específica
        /// </summary>
        public ContextoEF(string connectionString) :
            base(connectionString)
        {
            // Um rastreamento de proxy é uma instância de uma classe derivada do tipo da entidade do objeto que dá suporte a habilidades adicionais, como o carregamento lento e a detecção de alterações automática.
            // Por isso nestes métodos, que usei o Disable como desabilitar o carregamento adiável e desabilitar rastreamento de proxy.
            // Por padrão, o carregamento lento e o rastreamento de proxy estão habilitados, e a detecção de alterações estão como ON, alteração automática de proxy.
            Configuration.LazyLoadingEnabled = false;
            Configuration.ProxyCreationEnabled = false;
        }

        /// <summary>
        /// Método construtor
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="contextOwnsConnection"></param>
        public ContextoEF(DbConnection connection, bool contextOwnsConnection) : base(connection, contextOwnsConnection)
        {
            // Desativa o carregamento lento e a criação de proxies
            Configuration.LazyLoadingEnabled = false;
            Configuration.ProxyCreationEnabled = false;
        }

        #endregion

        #region Objetos de Banco de Dados [DbSet<T>]

        public DbSet<CadastroGenerico> CadastrosGenerico { get; set; }

        public DbSet<Cobranca> Cobrancas { get; set; }

        public DbSet<Cobranca_Parcela> Cobranca_Parcelas { get; set; }

        public DbSet<Dominio> Dominios { get; set; }

        public DbSet<Embalagem> Embalagens { get; set; }

        public DbSet<Empresa> Empresas { get; set; }

        public DbSet<LogDeGlitch> LogDeGlitchs { get; set; }

        public DbSet<Pessoa> Pessoas { get; set; }

        public DbSet<Produto> Produtos { get; set; }

        public DbSet<Usuario> Usuarios { get; set; }

        #endregion

        #region Eventos do Contexto

        /// <summary>
        /// EF builds this model once per context type and caches it. A change here takes effect
        /// only in a new process.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            //Desabilitando pluralização no nome das tabelas
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

            //Esse removendo vai desabilitando o cascade 
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.OneToManyCascadeDeleteConvention>();
            // With both cascade conventions removed, deleting a parent fails while child rows
            // still reference it, unless a mapping turns cascade on explicitly.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.ManyToManyCascadeDeleteConvention>();

            // A new entity also needs its mapping added here. Without it, EF maps the entity by
            // convention only and ignores the settings in its Map class.
            modelBuilder.Configurations.Add(new MapCadastroGenerico(false));
            modelBuilder.Configurations.Add(new MapCobranca(false));
            modelBuilder.Configurations.Add(new MapCobranca_Parcela(false));
            modelBuilder.Configurations.Add(new MapDominio(false));
            modelBuilder.Configurations.Add(new MapEmbalagem(false));
            modelBuilder.Configurations.Add(new MapEmpresa(false));
            modelBuilder.Configurations.Add(new MapLogDeGlitch(false));
            modelBuilder.Configurations.Add(new MapPessoa(false));
            modelBuilder.Configurations.Add(new MapProduto(false));
            modelBuilder.Configurations.Add(new MapUsuario(false));

            // Configurações
            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Does nothing when there are no errors. Otherwise it throws ValidacaoContextoException.
        /// The message has one line per error, and ListaErros holds one Exception per error in the
        /// same order.
        /// </summary>
        public void ValidaContexto()
        {
            //Caso o contexto tiver algum erro de validação antes de chegar no banco de dados, lança esse erro com a propriedade
            if (GetValidationErrors().Any())
            {
                var error = new StringBuilder();
                error.AppendLine("Um ou mais campos não podem serem validados.");
                error.AppendLine("Erro(s):");

                //Fica printando as msgs de erros de validação
                foreach (DbEntityValidationResult item in GetValidationErrors())
                {
                    foreach (DbValidationError x in item.ValidationErrors)
                        error.AppendLine("- " + x.ErrorMessage);
                }

                //Adicionando a lista de erros na exception para que seja possível exibilos na tela
                var exception = new ValidacaoContextoException(error.ToString());
                foreach (DbEntityValidationResult item in GetValidationErrors())
                {
                    foreach (DbValidationError x in item.ValidationErrors)
                        exception.ListaErros.Add(new Exception(x.ErrorMessage));
                }

                throw exception;
            }
        }

        /// <summary>
        /// Override do contexto para valida-lo antes de salvar
        /// </summary>
        /// <returns></returns>
        public override int SaveChanges()
        {
            // Running this first means invalid entities raise ValidacaoContextoException instead
            // of EF's DbEntityValidationException, and nothing reaches the database.
            ValidaContexto();

            return base.SaveChanges();
        }

        #endregion
    }
}

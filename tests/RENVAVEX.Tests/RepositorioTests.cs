/*
 * Tests the data layer's validation against an unreachable SQL Server. A custom Entity Framework
 * configuration supplies the provider manifest token and turns off database initialization. Each
 * test instance points the domain's connection string at that server and clears the cached context
 * field, so the next context is built from that string. Service rules then fail with
 * field-validation messages, context validation fails with a list of errors, and anything that
 * reaches the server fails with a connection error. Logging is then looked for in files under the
 * temp folder.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.Enums;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Domain.Utils;
using RENVAVEX.Repositorio;
using RENVAVEX.Repositorio.Mapeamentos;
using RENVAVEX.Repositorio.Repositorio;
using RENVAVEX.Repositorio.ServicosRepositorio;
using Xunit;
using BancoDeDados = RENVAVEX.Repositorio.Repositorio.Repositorio;

namespace RENVAVEX.Tests
{
    /// <summary>
    /// A camada de dados aponta para um SQL Server em 127.0.0.1, onde nenhum escuta: as regras rodam,
    /// e o que vai ao banco falha como falharia com o servidor fora do ar.
    /// </summary>
    public class RepositorioTests : CulturaPtBR
    {
        /// <summary>
        /// A three-second connect timeout keeps each failing connection attempt short.
        /// </summary>
        private const string ConnectionString = "Data Source=127.0.0.1;Initial Catalog=RENVAVEX;User ID=sa;Password=teste;Connect Timeout=3";

        /// <summary>
        /// A versão do SQL Server é dada (2008) em vez de perguntada ao servidor, e o banco não é criado no primeiro uso do
        /// contexto: assim o modelo do EF e a validação do ContextoEF rodam sem servidor. Vale para o AppDomain inteiro,
        /// por isso os testes com o stand-in do SQL Server (BancoDeDadosTests) também passam por UsaBanco.
        /// </summary>
        private class SemPerguntarAoServidor : DbConfiguration, IManifestTokenResolver
        {
            /// <summary>
            /// Entity Framework accepts these Set calls only inside the constructor of a
            /// DbConfiguration subclass.
            /// </summary>
            public SemPerguntarAoServidor()
            {
                SetManifestTokenResolver(this);
                SetDatabaseInitializer<ContextoEF>(null);
            }

            /// <summary>
            /// Every connection gets the same token, whatever its connection string.
            /// </summary>
            public string ResolveManifestToken(DbConnection connection) => "2008";
        }

        static RepositorioTests()
        {
            // SetConfiguration must run before the first context is used in the AppDomain, and the
            // static constructor runs before any test in this class.
            DbConfiguration.SetConfiguration(new SemPerguntarAoServidor());
        }

        public RepositorioTests()
        {
            UsaBanco(ConnectionString);
        }

        /// <summary>
        /// Aponta a camada de dados para um banco, como o programa hospedeiro faz ao iniciar: a connection string do domínio
        /// e um contexto único novo (o de um teste anterior apontava para outro banco).
        /// </summary>
        internal static void UsaBanco(string connectionString)
        {
            ParametrosGlobaisDomain.ConnectionString = connectionString;
            // Clears the private static field by reflection so that ContextoSingleton builds a new
            // context from the connection string just set.
            typeof(ParametrosGlobaisService).GetField("_contextoSingleton", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Runs the action, requires a ValidacaoCampoException, and returns its message for
        /// comparison.
        /// </summary>
        internal static string Mensagem(Action acao) => Assert.Throws<ValidacaoCampoException>(acao).Message;

        [Fact]
        public void ContextoUnicoComAConnectionStringDoDominio()
        {
            // Two reads give the same instance, and that instance's connection carries the domain
            // string and is a SqlConnection.
            Assert.Same(ParametrosGlobaisService.ContextoSingleton, ParametrosGlobaisService.ContextoSingleton);
            Assert.Equal(ConnectionString, ParametrosGlobaisService.ContextoSingleton.Database.Connection.ConnectionString);
            Assert.IsType<SqlConnection>(ParametrosGlobaisService.ContextoSingleton.Database.Connection);
        }

        [Fact]
        public void BancoDeDadosForaDoAr()
        {
            // With nothing listening, the connection test reports false instead of throwing.
            Assert.False(BancoDeDados.TesteConexaoSQL(ConnectionString));
            Assert.False(BancoDeDados.CheckBancoIfNotExist(null));
            // Creating the database does reach the server, so the SqlClient connection failure
            // comes through as a SqlException.
            Assert.Throws<SqlException>(() => BancoDeDados.CriaBanco());
        }

        [Fact]
        public void RegrasDoUsuario()
        {
            // Nome Completo is checked before Senha, so a missing name is reported even with a
            // password given.
            Assert.Equal("O Campo Nome Completo é obrigatório.", Mensagem(() => new ServicoUsuario().Salvar(new Usuario { Senha = "123456" })));
            Assert.Equal("O Campo Senha é obrigatório.", Mensagem(() => new ServicoUsuario().Salvar(new Usuario { NomeCompleto = "Ana" })));
            // With name and password present, the six-character minimum is what fails for a
            // five-character password.
            Assert.Equal("O Campo Senha deve conter pelo menos 6 caracteres.", Mensagem(() => new ServicoUsuario().SalvarSemEncriptarSenha(new Usuario { NomeCompleto = "Ana", Senha = "12345" })));

            // A senha inalterada não passa pela regra do tamanho: segue para o banco, que não responde.
            var inalterado = new Usuario { Id = 3, NomeCompleto = "Ana", Senha = "-SENHA-INALTERADA-" };
            Assert.IsNotType<ValidacaoCampoException>(Record.Exception(() => new ServicoUsuario().Salvar(inalterado)));
            // Salvar is expected to leave the placeholder value as it was instead of replacing it
            // with a hash.
            Assert.Equal("-SENHA-INALTERADA-", inalterado.Senha);
        }

        [Fact]
        public void SenhaGravadaComoSHA1()
        {
            // The hash is returned as lowercase hexadecimal.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", ServicoCodificacao.GetSHA1Hash("abc"));
            // A SHA-1 digest is 20 bytes, so 40 hex characters for any input, including accented
            // text.
            Assert.Equal(40, ServicoCodificacao.GetSHA1Hash("senha-do-usuário").Length);
        }

        [Fact]
        public void RegrasDePessoaEmpresaEmbalagemECadastroGenerico()
        {
            // A CPF/CNPJ of only spaces counts as missing.
            Assert.Equal("O campo CPF / CNPJ é obrigatório.", Mensagem(() => new ServicoPessoa().Salvar(new Pessoa { CPFCNPJ = " ", NomeCompletoRazaoSocial = "Ana" })));
            // Ten digits fails the 11-or-14 length rule.
            Assert.Equal("O campo CPF / CNPJ deve conter 11 ou 14 caracteres.", Mensagem(() => new ServicoPessoa().Salvar(new Pessoa { CPFCNPJ = "5299822472", NomeCompletoRazaoSocial = "Ana" })));
            // A name of only spaces counts as missing.
            Assert.Equal("O campo Nome Completo/Razao Social é obrigatório.", Mensagem(() => new ServicoPessoa().Salvar(new Pessoa { CPFCNPJ = "52998224725", NomeCompletoRazaoSocial = "   " })));
            // Empresa words its messages differently from Pessoa, so each message is matched
            // exactly.
            Assert.Equal("O Campo NomeCompleto/Razão Social é obrigatório.", Mensagem(() => new ServicoEmpresa().Salvar(new Empresa { CPFCNPJ = "11222333000181" })));
            Assert.Equal("O Campo CFP/CNPJ é obrigatório.", Mensagem(() => new ServicoEmpresa().Salvar(new Empresa { NomeCompletoRazaoSocial = "ACME" })));
            Assert.Equal("O Campo Descrição é obrigatório.", Mensagem(() => new ServicoEmbalagem().Salvar(new Embalagem())));
            Assert.Equal("O Campo Entidade é obrigatório.", Mensagem(() => new ServicoCadastroGenerico().Salvar(new CadastroGenerico())));
        }

        [Fact]
        public void ContextoValidaOsCamposAntesDeIrAoBanco()
        {
            // A missing Chave is reported by context validation rather than as a field-rule
            // message, with a single error in the default English required-field wording.
            var erro = Assert.Throws<ValidacaoContextoException>(() => new ServicoDominio().Salvar(new Dominio { Descricao = "Licença" }));
            Assert.StartsWith("Um ou mais campos não podem serem validados.", erro.Message);
            Assert.Equal("The Chave field is required.", erro.ListaErros.Single().Message);

            // The description has 151 characters between surrounding spaces; the spaces are
            // trimmed, and the 151 characters left still exceed the allowed length, so one error
            // names Descricao.
            var produto = new Produto { Descricao = "  " + new string('x', 151) + "  ", Referencia = " REF-1 " };
            erro = Assert.Throws<ValidacaoContextoException>(() => new ServicoProduto().Salvar(produto));
            Assert.Contains("Descricao", erro.ListaErros.Single().Message);
            // Trimming happens before validation fails, so the entity keeps the trimmed reference.
            Assert.Equal("REF-1", produto.Referencia);
            // The registration date is filled with today's date in the same preparation.
            Assert.Equal(DateTime.Today, produto.DataDoCadastro.Date);
        }

        [Fact]
        public void MapeamentoSemIdentidadeQuandoPedido()
        {
            // Builds a model for just the company mapping, using the provider token directly, and
            // reads how the store generates the key.
            Func<bool, StoreGeneratedPattern> padraoDoId = semIdentidade =>
            {
                var construtor = new DbModelBuilder();
                construtor.Configurations.Add(new MapEmpresa(semIdentidade));
                return construtor.Build(new DbProviderInfo("System.Data.SqlClient", "2008")).StoreModel.EntityTypes.Single().KeyProperties.Single().StoreGeneratedPattern;
            };
            // false keeps the key as an identity column, while true maps it as a plain key that
            // the caller must fill.
            Assert.Equal(StoreGeneratedPattern.Identity, padraoDoId(false));
            Assert.Equal(StoreGeneratedPattern.None, padraoDoId(true));
        }

        [Fact]
        public void CobrancaComParcelas()
        {
            // A 21-character external code fails the length check in context validation.
            var erro = Assert.Throws<ValidacaoContextoException>(() => new ServicoCobranca().Salvar(new Cobranca { CodigoExterno = new string('9', 21), Pessoa_ID = 1 }));
            Assert.Contains("CodigoExterno", erro.ListaErros.Single().Message);

            // Sem código externo não há o que conferir antes: a cobrança vai ao banco, que não responde, e as parcelas ficam como estavam.
            ParametrosGlobaisDomain.EmpresaLogada = new EmpresaCombo { Id = 1 };
            try
            {
                var parcela = new Cobranca_Parcela { NumeroDaParcela = 1, ValorAPagar = 50m, DataDeVencimento = DateTime.Today };
                var cobranca = new Cobranca { Pessoa_ID = 1, ValorTotal = 50m, DataDaCompra = DateTime.Today, DataDaEmissao = DateTime.Today };
                Assert.IsNotType<ValidacaoCampoException>(Record.Exception(() => new ServicoCobranca().Salvar(cobranca, new List<Cobranca_Parcela> { parcela })));
                // After the failed save, the charge Id and the installment's Cobranca_ID are still
                // zero, as they were built.
                Assert.Equal(0, cobranca.Id);
                Assert.Equal(0, parcela.Cobranca_ID);
            }
            finally
            {
                ParametrosGlobaisDomain.EmpresaLogada = null;
            }
        }

        [Fact]
        public void LogDeGlitchVaiParaArquivoSemBanco()
        {
            // The log entry requires its date and time, so an empty entry fails that rule.
            Assert.Equal("O Campo Data/Hora do Log é obrigatório.", Mensagem(() => new ServicoLogDeGlitch().Salvar(new LogDeGlitch())));

            // A unique note lets the assertion find this run's file among older logs.
            var observacao = "teste " + Guid.NewGuid();
            var erro = new InvalidOperationException("Falha ao imprimir", new IOException("Impressora offline")).ToExceptionComInner();
            new ServicoLogDeGlitch().RegistraLog(erro, new Usuario { Id = 42 }, TipoLogEnum.Erro, observacao);

            var temporaria = Path.GetTempPath();
            // Looks for files named LogsRENVAVEX*.log directly in the temp folder and for .log
            // files inside a LogsRENVAVEX subfolder, and requires exactly one of them to contain
            // the note.
            var log = Directory.GetFiles(temporaria, "LogsRENVAVEX*.log")
                .Concat(Directory.GetFiles(Path.Combine(temporaria, "LogsRENVAVEX"), "*.log"))
                .Select(File.ReadAllText).Single(texto => texto.Contains(observacao));
            // The user Id is written on the line after the Usuario: label, and the inner exception
            // message follows the outer one on the next line.
            Assert.Contains("Usuario:" + Environment.NewLine + "42", log);
            Assert.Contains("Falha ao imprimir" + Environment.NewLine + "Impressora offline", log);
            // The file is also expected to hold a section labelled Erro do RegistraLog:.
            Assert.Contains("Erro do RegistraLog:", log);
        }
    }
}

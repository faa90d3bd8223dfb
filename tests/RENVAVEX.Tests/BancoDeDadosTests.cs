/*
 * Exercises the data layer end to end. Each test starts a local database server process on its own
 * port and folder, points the connection string at it, creates the schema through
 * Repositorio.CriaBanco, and then drives the Servico classes. The tests cover generic CRUD and
 * paging, batch saves and deletes with a caller's context, SHA1 passwords, uniqueness messages,
 * company-scoped grids, charges with installments, Dominio keys and the glitch log. Dispose clears
 * the static logged company, stops the server and removes its folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.Enums;
using RENVAVEX.Domain.Utils;
using RENVAVEX.Repositorio;
using RENVAVEX.Repositorio.Repositorio;
using RENVAVEX.Repositorio.ServicosRepositorio;
using Xunit;
using BancoDeDados = RENVAVEX.Repositorio.Repositorio.Repositorio;

namespace RENVAVEX.Tests
{
    /// <summary>
    /// A camada de dados contra o stand-in do SQL Server (stubs/servidor_sqlserver.py), cada teste com o seu servidor e o
    /// seu banco, criado como o programa hospedeiro o cria (Repositorio.CriaBanco).
    /// </summary>
    public class BancoDeDadosTests : CulturaPtBR, IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh Guid and its own
        /// folder, which Dispose deletes in full.
        /// </summary>
        private readonly string pasta = Path.Combine(Path.GetTempPath(), "RENVAVEX-banco-" + Guid.NewGuid());
        private readonly ServidorLocal servidor;

        public BancoDeDadosTests()
        {
            // The server keeps its files under pasta, which is where CriaOBancoQueNaoExistia looks
            // for RENVAVEX.db.
            servidor = new ServidorLocal("{stubs}/servidor_sqlserver.py {porta} " + pasta);
            // Enlist=false: o Mono não promove a TransactionScope a uma transação distribuída (ver o README).
            RepositorioTests.UsaBanco("Data Source=127.0.0.1," + servidor.Porta + ";Initial Catalog=RENVAVEX;User ID=sa;Password=teste;Pooling=false;Enlist=false;Connect Timeout=5");
        }

        public void Dispose()
        {
            // EmpresaLogada is static, so a value set by one test is cleared here before the next
            // test starts.
            ParametrosGlobaisDomain.EmpresaLogada = null;
            // The server is stopped before the folder is deleted, so the process no longer holds
            // its files.
            servidor.Dispose();
            Directory.Delete(pasta, true);
        }

        private static int NovaEmpresa()
        {
            // The schema has to exist before anything is saved. Salvar returns the new Id, which
            // callers use as Empresa_ID.
            BancoDeDados.CriaBanco();
            return new ServicoEmpresa().Salvar(new Empresa { NomeCompletoRazaoSocial = "ACME Etiquetas", CPFCNPJ = "11222333000181" });
        }

        [Fact]
        public void CriaOBancoQueNaoExistia()
        {
            // The catalog check is false before CriaBanco and true after it, and the database file
            // then appears in pasta.
            Assert.False(BancoDeDados.CheckBancoIfNotExist(null));

            BancoDeDados.CriaBanco();

            Assert.True(BancoDeDados.TesteConexaoSQL(ParametrosGlobaisDomain.ConnectionString));
            Assert.True(BancoDeDados.CheckBancoIfNotExist(null));
            Assert.True(File.Exists(Path.Combine(pasta, "RENVAVEX.db")));
        }

        [Fact]
        public void CrudGenericoDoServicoBase()
        {
            var servico = new ServicoEmpresa();
            var id = NovaEmpresa();
            var segunda = new Empresa { NomeCompletoRazaoSocial = "Beta Rótulos", CPFCNPJ = "11444777000161" };
            servico.Salvar(segunda);
            // Salvar on a new entity fills in its Id, so the two companies end up with different
            // Ids.
            Assert.NotEqual(id, segunda.Id);

            var alterada = servico.BuscaPorID(id);
            alterada.Cidade = "Vila Modelo";
            // Saving an entity that already has an Id updates the existing row and returns that
            // same Id.
            Assert.Equal(id, servico.Salvar(alterada));
            Assert.Equal("Vila Modelo", servico.BuscaPorID(id).Cidade);

            Assert.Equal(2, servico.GetTotal(p => p.Id > 0));
            // With both paging arguments at 1 and Id descending, the single row returned is the
            // newer company, while total still counts both matches.
            var pagina = servico.BuscaPaginado(p => p.Id > 0, p => p.Id, OrderByDirectonEnum.DESC, 1, 1, out var total);
            Assert.Equal(2, total);
            Assert.Equal(segunda.Id, pagina.Single().Id);

            servico.Excluir(segunda);
            // BuscaPorID returns null for a deleted Id instead of throwing.
            Assert.Null(servico.BuscaPorID(segunda.Id));
            Assert.Equal(1, servico.GetTotal(p => p.Id > 0));

            // Com o contexto do chamador, salvar (um e em lote) não o descarta.
            var lote = new List<Empresa> { new Empresa { NomeCompletoRazaoSocial = "Delta", CPFCNPJ = "33444555000100", DataCadastro = DateTime.Today } };
            var loteSemTransacao = new List<Empresa> { new Empresa { NomeCompletoRazaoSocial = "Épsilon", CPFCNPJ = "44555666000100", DataCadastro = DateTime.Today } };
            // The caller's context must stay open through all three saves. The count of 4 is ACME,
            // Gama, Delta and Épsilon, since Beta was deleted earlier.
            using (var contexto = new ContextoEF(ParametrosGlobaisDomain.ConnectionString))
            {
                new ServicoEmpresa(contexto).Salvar(new Empresa { NomeCompletoRazaoSocial = "Gama", CPFCNPJ = "22333444000100" });
                new ServicoEmpresa(contexto).SalvarEmLote(lote);
                new ServicoEmpresa(contexto).SalvarEmLoteSemTransaction(loteSemTransacao);
                Assert.Equal(4, contexto.Empresas.Count());
            }

            // Exclusões em lote: sem transação, e por Id (os que os lotes deram aos registros), que devolve a validação ao contexto único.
            servico.ExcluirEmLoteSemTransaction(servico.BuscarPorExpressao(p => p.NomeCompletoRazaoSocial == "Gama").ToList());
            // These Ids were filled in by the two batch saves above. After this delete, only the
            // first company remains.
            servico.ExcluirEmLote(new List<int> { lote[0].Id, loteSemTransacao[0].Id });
            Assert.Equal(new[] { id }, servico.BuscaTodos().Select(p => p.Id));
            Assert.True(ParametrosGlobaisService.ContextoSingleton.Configuration.ValidateOnSaveEnabled);
        }

        [Fact]
        public void UsuarioComSenhaSHA1()
        {
            var empresa = NovaEmpresa();
            var servico = new ServicoUsuario();
            var usuario = new Usuario { NomeCompleto = "Ana", Senha = "123456", Empresa_ID = empresa };
            servico.Salvar(usuario);
            // The stored password is the SHA1 hex of the plain text, not the text itself.
            Assert.Equal(ServicoCodificacao.GetSHA1Hash("123456"), servico.BuscaPorID(usuario.Id).Senha);

            // Sem trocar a senha, a gravada fica como estava.
            var semSenha = servico.BuscaPorIDSemSenha(usuario.Id);
            semSenha.NomeCompleto = "Ana Souza";
            // The user was loaded without a password, yet saving it keeps the stored hash, as the
            // lookup by name within the company shows.
            servico.Salvar(semSenha);
            Assert.Equal(ServicoCodificacao.GetSHA1Hash("123456"), servico.BuscaUsuarioPorNome(empresa, "Ana Souza").Senha);

            // A second user with the same full name is refused with exactly this message.
            Assert.Equal("Já existe um registro com este Nome Completo.", RepositorioTests.Mensagem(() => servico.Salvar(new Usuario { NomeCompleto = "Ana Souza", Senha = "654321", Empresa_ID = empresa })));
        }

        [Fact]
        public void PessoasEProdutosDaEmpresa()
        {
            var empresa = NovaEmpresa();
            var pessoa = new Pessoa { NomeCompletoRazaoSocial = " Maria da Silva ", CPFCNPJ = "52998224725", Empresa_ID = empresa };
            new ServicoPessoa().Salvar(pessoa);
            // The spaces around the name are gone after the save, and ToString appends the
            // formatted CPF in parentheses.
            Assert.Equal("Maria da Silva (529.982.247-25)", new ServicoPessoa().BuscaPorID(pessoa.Id).ToString());
            // A CPF that is already used in the company is refused with this message.
            Assert.Equal("Já existe um registro com este CPF / CNPJ.", RepositorioTests.Mensagem(() => new ServicoPessoa().Salvar(new Pessoa { NomeCompletoRazaoSocial = "Outra", CPFCNPJ = "52998224725", Empresa_ID = empresa })));

            new ServicoProduto().Salvar(new Produto { Descricao = "Vaso", Preco2 = 13.75m, IndicadorBloqueado = true, Empresa_ID = empresa });
            new ServicoProduto().Salvar(new Produto { Descricao = "Adubo", Preco2 = 7.10m, Empresa_ID = empresa });
            var grade = new ServicoProduto().BuscaTodosParaGrid(empresa);
            // The grid comes back ordered by description, Adubo before Vaso, and the prices and
            // blocked flags follow the same order.
            Assert.Equal(new[] { "Adubo", "Vaso" }, grade.Select(p => p.Descricao));
            Assert.Equal(new decimal?[] { 7.10m, 13.75m }, grade.Select(p => p.Preco2));
            Assert.Equal(new[] { false, true }, grade.Select(p => p.IndicadorBloqueado));
        }

        [Fact]
        public void CobrancaComParcelasNoBanco()
        {
            var empresa = NovaEmpresa();
            ParametrosGlobaisDomain.EmpresaLogada = new EmpresaCombo { Id = empresa };
            var pessoa = new Pessoa { NomeCompletoRazaoSocial = "Maria da Silva", CPFCNPJ = "52998224725", Empresa_ID = empresa };
            new ServicoPessoa().Salvar(pessoa);
            var vencimento = new DateTime(2027, 1, 10);
            // ValorTotal 1250.40 is the sum of the two installments of 625.20.
            var cobranca = new Cobranca { Pessoa_ID = pessoa.Id, CodigoExterno = "PED-1", ValorTotal = 1250.40m, DataDaCompra = vencimento, DataDaEmissao = vencimento };
            // Salvar takes the charge and its installments together and returns the Id of the
            // charge.
            var id = new ServicoCobranca().Salvar(cobranca, new List<Cobranca_Parcela>
            {
                new Cobranca_Parcela { NumeroDaParcela = 1, ValorAPagar = 625.20m, DataDeVencimento = vencimento.AddMonths(1) },
                new Cobranca_Parcela { NumeroDaParcela = 2, ValorAPagar = 625.20m, DataDeVencimento = vencimento.AddMonths(2) }
            });

            var lida = new ServicoCobranca().BuscaParaEdicao(id);
            Assert.Equal(1250.40m, lida.ValorTotal);
            // Ordered by due date, one and two months after vencimento, the installments come back
            // as 1 then 2.
            Assert.Equal(new[] { 1, 2 }, lida.ListaDeParcelas.OrderBy(p => p.DataDeVencimento).Select(p => p.NumeroDaParcela));
            Assert.Equal(vencimento.AddMonths(2), lida.ListaDeParcelas.Max(p => p.DataDeVencimento));
            // Deleting a person through the entity overload fails while that person has charges.
            Assert.Equal("Não é possível excluir pois existe(m) cobrança(s) associada(s).", RepositorioTests.Mensagem(() => new ServicoPessoa().Excluir(pessoa)));

            // Trocar as parcelas: a que ficou de fora sai do banco, a alterada e a nova ficam.
            var parcelas = lida.ListaDeParcelas.Where(p => p.NumeroDaParcela == 1).ToList();
            parcelas[0].ValorAPagar = 1000m;
            parcelas.Add(new Cobranca_Parcela { NumeroDaParcela = 2, ValorAPagar = 250.40m, DataDeVencimento = vencimento.AddMonths(3) });
            // The entity's own installment list is set to null, so the list passed as the second
            // argument is the one Salvar receives.
            lida.ListaDeParcelas = null;
            new ServicoCobranca().Salvar(lida, parcelas);
            var trocadas = new ServicoCobranca_Parcela().BuscaTodosDaCobranca(id);
            // Installment 1 keeps its Id with the new value of 1000. The old installment 2 is
            // removed, and a new one of 250.40 takes its place.
            Assert.Equal(new[] { 1000m, 250.40m }, trocadas.Select(p => p.ValorAPagar));
            Assert.Equal(parcelas[0].Id, trocadas[0].Id);

            // Excluir a pessoa pelo Id leva as suas cobranças; pedir de novo, já excluídas, não falha.
            new ServicoPessoa().Excluir(pessoa.Id);
            Assert.Null(new ServicoCobranca().BuscaPorID(id));
            // Repeating the delete by Id on rows that are already gone must not throw, for the
            // person and for the charge alike.
            new ServicoPessoa().Excluir(pessoa.Id);
            new ServicoCobranca().Excluir(id);
        }

        [Fact]
        public void DominioEALicencaGuardada()
        {
            BancoDeDados.CriaBanco();
            var servico = new ServicoDominio();
            // A single Dominio row can hold a string, an integer, a boolean and a decimal value
            // under one Chave.
            servico.Salvar(new Dominio { Chave = "ImpressoraPadrao", Descricao = "Impressora", ValorString = "RENVAVEX_Etiquetas", ValorInteiro = 2, ValorBoleano = true, ValorDecimal = 1.5m });
            servico.Salvar(new Dominio { Chave = "License", ValorString = "licença guardada" });

            var lido = servico.BuscaUnicaPorChave("ImpressoraPadrao");
            Assert.Equal(("RENVAVEX_Etiquetas", 2, true, 1.5m), (lido.ValorString, lido.ValorInteiro, lido.ValorBoleano, lido.ValorDecimal));
            // BuscaLicenca finds the row that was saved under the License key.
            Assert.Equal("licença guardada", servico.BuscaLicenca().ValorString);
        }

        [Fact]
        public void LogDeGlitchGravadoNoBanco()
        {
            BancoDeDados.CriaBanco();
            // The inner IOException's message has to reach ErroCompleto, placed after the outer
            // message.
            var erro = new InvalidOperationException("Falha ao imprimir", new IOException("Impressora offline")).ToExceptionComInner();
            // User 42 has no saved row; only its Id is written into the log.
            new ServicoLogDeGlitch().RegistraLog(erro, new Usuario { Id = 42 }, TipoLogEnum.AtualizacaoBancoDeDados, "etiqueta 7");

            var log = new ServicoLogDeGlitch().BuscaTodos().Single();
            Assert.Equal((42, (int)TipoLogEnum.AtualizacaoBancoDeDados, "etiqueta 7"), (log.Usuario_ID, log.TipoLog, log.Observacao));
            Assert.Equal("Falha ao imprimir" + Environment.NewLine + "Impressora offline", log.ErroCompleto);
        }
    }
}

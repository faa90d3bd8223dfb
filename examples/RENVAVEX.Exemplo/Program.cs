/*
 * Sets the thread culture and prints the current licence, then builds a person with a
 * two-installment charge in memory and prints its derived values (CPF check, installment count,
 * amounts in words). It then points the database at args[0], creates it, and saves the company,
 * person and charge in that order, each save using the Id of the object saved before it. Finally
 * it reads the charge back, and saves a user with an empty name to show the validation message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Repositorio.ServicosRepositorio;
using BancoDeDados = RENVAVEX.Repositorio.Repositorio.Repositorio;

namespace RENVAVEX.Exemplo
{
    // O que um programa hospedeiro faz ao iniciar, chamando as duas bibliotecas. O argumento é a connection string do banco.
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With pt-BR, {1:C} prints 1250.40m as "R$ 1.250,40", and the dates follow that
            // culture as well.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");

            var licenca = ParametrosGlobaisDomain.LicencaAtual;
            Console.WriteLine("Licença: {0} - {1} ({2}), válida até {3:dd/MM/yyyy}", licenca.NumeroDaLicenca, licenca.ClienteNome, licenca.Observacao, licenca.DataLimite);
            Console.WriteLine("Licença válida: {0}", licenca.ValidaLicenca());

            var pessoa = new Pessoa { NomeCompletoRazaoSocial = "Maria da Silva", CPFCNPJ = "52998224725" };
            var cobranca = new Cobranca { Pessoa = pessoa, ValorTotal = 1250.40m, DataDaCompra = DateTime.Today, DataDaEmissao = DateTime.Today };
            // The two installments of 625.20 add up to the 1250.40 total, and nothing here checks
            // that they do.
            cobranca.ListaDeParcelas.Add(new Cobranca_Parcela { NumeroDaParcela = 1, ValorAPagar = 625.20m, DataDeVencimento = DateTime.Today.AddMonths(1) });
            cobranca.ListaDeParcelas.Add(new Cobranca_Parcela { NumeroDaParcela = 2, ValorAPagar = 625.20m, DataDeVencimento = DateTime.Today.AddMonths(2) });

            Console.WriteLine("Pessoa: {0}", pessoa);
            Console.WriteLine("CPF válido: {0}", pessoa.CPFCNPJ.ValidaCPF());
            Console.WriteLine("Cobrança de {0}: {1:C} em {2} parcelas", cobranca.PessoaString, cobranca.ValorTotal, cobranca.TotalDeParcelas);
            Console.WriteLine("Por extenso: {0}", cobranca.ValorTotalPorExtenso);
            foreach (var parcela in cobranca.ListaDeParcelas)
                Console.WriteLine("  Parcela {0}: {1:C} ({2})", parcela.NumeroDaParcela, parcela.ValorAPagar, parcela.ValorParcelaPorExtenso);

            // O banco: criado se não existir; a empresa, a pessoa e a cobrança gravadas e lidas de volta.
            ParametrosGlobaisDomain.ConnectionString = args[0];
            BancoDeDados.CriaBanco();
            var empresa = new Empresa { NomeCompletoRazaoSocial = "BELVEDEX Etiquetas", CPFCNPJ = "11222333000181" };
            new ServicoEmpresa().Salvar(empresa);
            // Set only after the company is saved, so it carries the new Id, and before the person
            // and the charge are saved.
            ParametrosGlobaisDomain.EmpresaLogada = new EmpresaCombo { Id = empresa.Id };
            pessoa.Empresa_ID = empresa.Id;
            new ServicoPessoa().Salvar(pessoa);
            cobranca.Pessoa_ID = pessoa.Id;
            // The installments are passed as a new list copied from cobranca.ListaDeParcelas, and
            // the returned Id is the one read back below.
            var idCobranca = new ServicoCobranca().Salvar(cobranca, new List<Cobranca_Parcela>(cobranca.ListaDeParcelas));
            Console.WriteLine("Gravadas: empresa {0}, pessoa {1}, cobrança {2}", empresa.Id, pessoa.Id, idCobranca);
            var lida = new ServicoCobranca().BuscaParaEdicao(idCobranca);
            Console.WriteLine("Lida do banco: cobrança {0} de {1} ({2:C})", lida.Id, new ServicoPessoa().BuscaPorID(lida.Pessoa_ID), lida.ValorTotal);
            foreach (var parcela in lida.ListaDeParcelas)
                Console.WriteLine("  Parcela {0} (Id {1}): {2:C} vence em {3:dd/MM/yyyy}", parcela.NumeroDaParcela, parcela.Id, parcela.ValorAPagar, parcela.DataDeVencimento);

            try
            {
                // An empty NomeCompleto is expected to raise ValidacaoCampoException, whose
                // message is printed. Any other exception is not caught and ends the program.
                new ServicoUsuario().Salvar(new Usuario { NomeCompleto = "", Senha = "123456" });
            }
            catch (ValidacaoCampoException ex)
            {
                Console.WriteLine("Salvar usuário sem nome: {0}", ex.Message);
            }
        }
    }
}

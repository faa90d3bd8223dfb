using System;
using System.Globalization;
using System.Threading;
using RENVAVEX.Domain;
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Exceptions;
using RENVAVEX.Repositorio.ServicosRepositorio;

namespace RENVAVEX.Exemplo
{
    // O que um programa hospedeiro faz ao iniciar, chamando as duas bibliotecas.
    public static class Program
    {
        public static void Main()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");

            var licenca = ParametrosGlobaisDomain.LicencaAtual;
            Console.WriteLine("Licença: {0} - {1} ({2}), válida até {3:dd/MM/yyyy}", licenca.NumeroDaLicenca, licenca.ClienteNome, licenca.Observacao, licenca.DataLimite);
            Console.WriteLine("Licença válida: {0}", licenca.ValidaLicenca());

            var pessoa = new Pessoa { NomeCompletoRazaoSocial = "Maria da Silva", CPFCNPJ = "52998224725" };
            var cobranca = new Cobranca { Pessoa = pessoa, ValorTotal = 1250.40m };
            cobranca.ListaDeParcelas.Add(new Cobranca_Parcela { NumeroDaParcela = 1, ValorAPagar = 625.20m, DataDeVencimento = DateTime.Today.AddMonths(1) });
            cobranca.ListaDeParcelas.Add(new Cobranca_Parcela { NumeroDaParcela = 2, ValorAPagar = 625.20m, DataDeVencimento = DateTime.Today.AddMonths(2) });

            Console.WriteLine("Pessoa: {0}", pessoa);
            Console.WriteLine("CPF válido: {0}", pessoa.CPFCNPJ.ValidaCPF());
            Console.WriteLine("Cobrança de {0}: {1:C} em {2} parcelas", cobranca.PessoaString, cobranca.ValorTotal, cobranca.TotalDeParcelas);
            Console.WriteLine("Por extenso: {0}", cobranca.ValorTotalPorExtenso);
            foreach (var parcela in cobranca.ListaDeParcelas)
                Console.WriteLine("  Parcela {0}: {1:C} ({2})", parcela.NumeroDaParcela, parcela.ValorAPagar, parcela.ValorParcelaPorExtenso);

            ParametrosGlobaisDomain.ConnectionString = "Data Source=127.0.0.1;Initial Catalog=RENVAVEX;User ID=sa;Password=exemplo;Connect Timeout=3";
            try
            {
                new ServicoUsuario().Salvar(new Usuario { NomeCompleto = "", Senha = "123456" });
            }
            catch (ValidacaoCampoException ex)
            {
                Console.WriteLine("Salvar usuário sem nome: {0}", ex.Message);
            }
        }
    }
}

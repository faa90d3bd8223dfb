/*
 * Asserts the display strings that entities and combo DTOs build from their fields, under the
 * culture of the base class. These are a person's name with a punctuated CPF or CNPJ, an address
 * joined from street, number and complement, a domain value with its description, a charge's
 * installment count and person text, and a company combo's name text and digits-only document.
 */
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.EntidadesDTO;
using Xunit;

namespace RENVAVEX.Tests
{
    public class ExibicaoTests : CulturaPtBR
    {
        [Fact]
        public void TextosDeExibicaoDasEntidades()
        {
            var pessoa = new Pessoa { NomeCompletoRazaoSocial = "José Souza", CPFCNPJ = "11222333000181" };
            // The 14 digits come back masked as a CNPJ, while the 11 digits in the next check come
            // back masked as a CPF.
            Assert.Equal("José Souza (11.222.333/0001-81)", pessoa.ToString());
            Assert.Equal("Maria (529.982.247-25)", new PessoaCombo { NomeCompletoRazaoSocial = "Maria", CPFCNPJ = "52998224725" }.PessoaString);
            // Street and number are joined by a bare comma, and the complement follows after a
            // space.
            Assert.Equal("Rua A,10 Sala 2", new Empresa { Logradouro = "Rua A", Numero = "10", Complemento = "Sala 2" }.EnderecoCompleto);
            Assert.Equal("3 - Três", new Dominio { ValorInteiro = 3, Descricao = "Três" }.DescricaoValorInteiro);

            var cobranca = new Cobranca { Pessoa = pessoa };
            cobranca.ListaDeParcelas.Add(new Cobranca_Parcela());
            cobranca.ListaDeParcelas.Add(new Cobranca_Parcela());
            Assert.Equal(2, cobranca.TotalDeParcelas);
            Assert.Equal(pessoa.ToString(), cobranca.PessoaString);
            // With no Pessoa set, PessoaString is expected to be null, not an empty string.
            Assert.Null(new Cobranca().PessoaString);
        }

        [Fact]
        public void DocumentoERazaoFantasiaDaEmpresaCombo()
        {
            var comCNPJ = new EmpresaCombo { RazaoSocial = "ACME Ltda", Fantasia = "Acme", CNPJ = "11.222.333/0001-81" };
            // The trade name is appended in parentheses with no space between it and the company
            // name.
            Assert.Equal("ACME Ltda(Acme)", comCNPJ.RazaoFantasia);
            Assert.Equal("11222333000181", comCNPJ.Documento);
            // When both CPF and CNPJ are filled, Documento is expected to take the CPF, with its
            // punctuation removed.
            var comCPF = new EmpresaCombo { RazaoSocial = "João", CPF = "529.982.247-25", CNPJ = "11.222.333/0001-81" };
            // With no Fantasia, the name stands alone without empty parentheses.
            Assert.Equal("João", comCPF.RazaoFantasia);
            Assert.Equal("52998224725", comCPF.Documento);
            // An empty combo yields an empty string rather than null.
            Assert.Equal(string.Empty, new EmpresaCombo().Documento);
        }
    }
}

/*
 * Checks sorting a list by a property name given as text, with an optional ASC or DESC suffix in
 * any letter case. A null expression keeps the original order, and an unknown property throws once
 * the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVAVEX.Domain.EntidadesDTO;
using Xunit;

namespace RENVAVEX.Tests
{
    public class OrdenacaoTests
    {
        /// <summary>
        /// Keys and values are in opposite orders, so sorting by Valor gives c, b, a while sorting
        /// by Chave gives a, b, c.
        /// </summary>
        private readonly List<ChaveValorDecimal> lista = new List<ChaveValorDecimal>
        {
            new ChaveValorDecimal { Chave = "b", Valor = 2 },
            new ChaveValorDecimal { Chave = "a", Valor = 3 },
            new ChaveValorDecimal { Chave = "c", Valor = 1 }
        };

        private static string Chaves(IEnumerable<ChaveValorDecimal> l) => string.Concat(l.Select(p => p.Chave));

        [Fact]
        public void OrdenaPeloNomeDaPropriedade()
        {
            Assert.Equal("abc", Chaves(lista.OrderBy("Chave")));
            Assert.Equal("cba", Chaves(lista.OrderBy("Chave DESC")));
            // The lowercase asc is accepted, and ascending Valor (1, 2, 3) gives c, b, a.
            Assert.Equal("cba", Chaves(lista.OrderBy("Valor asc")));
        }

        [Fact]
        public void SemExpressaoMantemOrdemEPropriedadeInexistenteFalha()
        {
            Assert.Equal("bac", Chaves(lista.OrderBy((string)null)));
            // ToList forces enumeration, so the failure for the missing Preco property surfaces
            // inside the lambda.
            var erro = Assert.Throws<Exception>(() => lista.OrderBy("Preco").ToList());
            Assert.Contains("Preco", erro.Message);
        }
    }
}

/*
 * Checks the exception wrapper. Converting a three-level exception chain gives a full message that
 * joins the outer, middle and inner messages with newlines, while Message keeps only the outer
 * one. A null exception converts to null. A wrapper that is thrown with one message reports only
 * that message.
 */
using System;
using RENVAVEX.Domain.Exceptions;
using Xunit;

namespace RENVAVEX.Tests
{
    public class ExcecoesTests
    {
        [Fact]
        public void MensagemCompletaJuntaAsInternas()
        {
            var erro = new Exception("fora", new InvalidOperationException("meio", new ArgumentException("dentro")));
            var comInner = erro.ToExceptionComInner();

            Assert.Equal("fora" + Environment.NewLine + "meio" + Environment.NewLine + "dentro", comInner.MensagemCompleta());
            Assert.Equal("fora", comInner.Message);
            Assert.Null(((Exception)null).ToExceptionComInner());
        }

        [Fact]
        public void ExcecaoCriadaComMensagem()
        {
            try
            {
                throw new ExceptionComInner("simples");
            }
            catch (ExceptionComInner ex)
            {
                ex.Source = "RENVAVEX";
                Assert.Equal("simples", ex.MensagemCompleta());
                Assert.Equal("RENVAVEX", ex.Source);
                // StackTrace is filled only once the exception is thrown, so throwing inside the
                // try is what lets it name this test method.
                Assert.Contains(nameof(ExcecaoCriadaComMensagem), ex.StackTrace);
            }
        }
    }
}

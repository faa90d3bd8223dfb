/*
 * Signals a failed validation and can name the field at fault in Campo, so callers can point to
 * that field.
 */
using System;

namespace RENVAVEX.Domain.Exceptions
{
    [Serializable]
    public class ValidacaoCampoException : Exception
    {
        public string Campo { get; set; }

        public ValidacaoCampoException ( string Mensagem ) : base ( Mensagem )
        {
        }

        public ValidacaoCampoException ( string Mensagem , string campo ) : base ( Mensagem )
        {
            this.Campo = campo;
        }

    }
}

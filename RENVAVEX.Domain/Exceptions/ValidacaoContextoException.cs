/*
 * Signals a failed validation for a whole context and carries a list of the individual errors,
 * which starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace RENVAVEX.Domain.Exceptions
{
    [Serializable]
    public class ValidacaoContextoException : Exception
    {
        private List<Exception> listaErros = new List<Exception>();

        public ValidacaoContextoException(string Mensagem) : base(Mensagem)
        {
        }

        public List<Exception> ListaErros { get => listaErros; set => listaErros = value; }

    }
}

/*
 * Wraps another exception, or stands alone with a message, and reports the message, source and
 * stack trace of whichever one it holds. A helper joins the messages of the whole inner chain.
 */
using System;

namespace RENVAVEX.Domain.Exceptions
{

    [Serializable]
    public class ExceptionComInner : Exception
    {
        private readonly Exception ex = null;

        public ExceptionComInner ( string Mensagem ) : base ( Mensagem )
        {
            // Pointing at itself makes the overrides below fall back to the base values.
            ex = this;
        }

        public ExceptionComInner ( Exception ex )
        {
            this.ex = ex;
        }

        public string MensagemCompleta ( )
        {
            return this.RetornaMensagem ( ex );
        }

        /// <summary>
        /// Appends each inner message on a new line, recursing to the end of the chain, so A
        /// wrapping B gives "A", a newline, then "B".
        /// </summary>
        private string RetornaMensagem ( Exception ex )
        {
            string mensagem = ex.Message;
            if ( ex.InnerException != null )
                mensagem += Environment.NewLine + this.RetornaMensagem ( ex.InnerException );
            return mensagem;
        }

        public override string Message => ex == this ? base.Message : ex.Message;
        public override string Source { get => ex == this ? base.Source : ex.Source; set { if (ex == this) base.Source = value; else ex.Source = value; } }
        public override string StackTrace => ex == this ? base.StackTrace : ex.StackTrace;
    }
}

/*
 * Stored error entry with an optional type code and user id, a timestamp, and text fields for
 * description, details, note, stack trace, source and the full error text.
 */
using RENVAVEX.Domain.Enums;
using RENVAVEX.Domain.Utils;
using System;
using System.Diagnostics;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable()]
    public class LogDeGlitch : BaseClass
    {
        /// <summary>
        /// Kept as a plain nullable integer rather than an enum, so any number can be stored.
        /// </summary>
        public virtual Nullable<Int32> TipoLog { get; set; }
        public virtual DateTime DataHora { get; set; }
        public virtual Nullable<Int32> Usuario_ID { get; set; }
        public virtual String Descricao { get; set; }
        public virtual String Detalhes { get; set; }
        public virtual String Observacao { get; set; }
        public virtual String StackTrace { get; set; }
        public virtual String Source { get; set; }
        public virtual String ErroCompleto { get; set; }
    }
}

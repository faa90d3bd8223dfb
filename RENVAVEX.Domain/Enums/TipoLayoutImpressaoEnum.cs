/*
 * Print layout engine choices, each paired through its Description attribute with a branded
 * display name.
 */
using System;
using System.ComponentModel;

namespace RENVAVEX.Domain.Enums
{
    [Serializable]
    public enum TipoLayoutImpressaoEnum
    {
        [Description("RENVAVEX Fast")]
        FastReport,
        [Description("RENVAVEX Express")]
        DevExpress,
        [Description("RENVAVEX MTX")]
        MTX
    }
}

/*
 * Kinds of permission, Simples or CRUD, serializable and with Description labels.
 */
using System;
using System.ComponentModel;

namespace RENVAVEX.Domain.Enums
{
    [Serializable]
    public enum TipoPermissaoEnum
    {
        [Description("Simples")]
        Simples,
        [Description("CRUD")]
        CRUD
    }
}

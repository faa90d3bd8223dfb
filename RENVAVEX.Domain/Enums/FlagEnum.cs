/*
 * Action flag for a record (none, new, edit, remove); None is zero, the enum's default.
 */
using System;
using System.ComponentModel;

namespace RENVAVEX.Domain.Enums
{
    [Serializable]
    public enum FlagEnum
    {
        [Description("Nenhum")]
        None,
        [Description("Novo")]
        Novo,
        [Description("Editar")]
        Editar,
        [Description("Remover")]
        Remover
    }
}

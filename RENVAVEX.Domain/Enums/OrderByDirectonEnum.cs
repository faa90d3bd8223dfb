/*
 * Sort direction for paged queries; Description attributes supply display text.
 */
using System.ComponentModel;

namespace RENVAVEX.Domain.Enums
{
    public enum OrderByDirectonEnum
    {
        [Description("Ascendente")]
        ASC,
        [Description("Descendente")]
        DESC
    }
}

/*
 * Gives records an Id, MD5 string, FlagEnum state and serialization hook.
 */
using RENVAVEX.Domain.Enums;

namespace RENVAVEX.Domain.Interfaces
{
    public interface IBaseClass
    {
        int Id { get; set; }
        string MD5 { get; set; }
        FlagEnum Flag { get; set; }

        object ToSerializeMD5();

    }
}

/*
 * Permission descriptor that pairs a TipoPermissaoEnum with a display description and the
 * NomeFuncionalidade it applies to.
 */
using RENVAVEX.Domain.Enums;
using System;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// EntidadeDTO para estrutura das permissões.
    /// </summary>
    [Serializable()]
    public class TipoPermissao
    {
        public TipoPermissaoEnum TipoDePermissao { get; set; }
        public string Descricao { get; set; }
        public string NomeFuncionalidade { get; set; }
    }
}

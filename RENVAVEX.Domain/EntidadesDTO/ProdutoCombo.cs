/*
 * Minimal product item for combo boxes with id, reference, description and barcode; it has no
 * ToString override, so its text form is the type name.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// EntidadeDTO usada no combo de Produtos.
    /// </summary>
    [Serializable()]
    public class ProdutoCombo
    {
        public Int32 Id { get; set; }
        public virtual String Referencia { get; set; }
        public virtual String Descricao { get; set; }
        public virtual String CodigoDeBarras { get; set; }
    }
}

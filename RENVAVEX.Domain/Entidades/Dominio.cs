/*
 * Key and description row that can carry a value in any of several nullable typed columns:
 * integer, string, boolean, bytes and decimal; bare MaxLength leaves the text and byte columns
 * without a length limit, and the bytes map to an image column.
 */
using RENVAVEX.Domain.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable()]
    public class Dominio : BaseClass
    {
        #region Propriedades
        [MaxLength]
        public virtual string Chave { get; set; }
        [MaxLength]
        public virtual string Descricao { get; set; }
        public virtual Int32? ValorInteiro { get; set; }
        [MaxLength]
        public virtual string ValorString { get; set; }
        public virtual Boolean? ValorBoleano { get; set; }
        [MaxLength, Column(TypeName = "image")]
        public virtual Byte[] ValorByteArray { get; set; }
        public virtual Decimal? ValorDecimal { get; set; }

        public string DescricaoValorInteiro
        {
            get 
            {
                // Joined as integer, " - ", description: 3 with "Ativo" gives "3 - Ativo", and a
                // null ValorInteiro adds nothing, giving " - Ativo".
                return ValorInteiro + " - " + Descricao;
            }
        }
        #endregion

    }
}

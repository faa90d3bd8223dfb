/*
 * Flat row for the charges listing grid: id, external code, purchase and issue dates, the person
 * as text, total, paid and owed amounts, and the installments.
 */
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Utils;
using System;
using System.Collections.Generic;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// EntidadeDTO usada no grid de listagem de cobranças.
    /// </summary>
    [Serializable()]
    public class CobrancaGrid
    {
        public Int32 Id { get; set; }
        public String CodigoExterno { get; set; }
        public DateTime DataDaCompra { get; set; }
        public DateTime DataDaEmissao { get; set; }
        public String PessoaString { get; set; }
        /// <summary>
        /// Total, paid and owed are separate settable values, and nothing here keeps owed equal to
        /// total minus paid, so the code that fills the row sets each one.
        /// </summary>
        public Decimal ValorTotal { get; set; }
        public Decimal ValorPago { get; set; }
        public Decimal ValorDevendo { get; set; }
        public List<Cobranca_Parcela> ListaDeParcelas { get; set; }
    }
}

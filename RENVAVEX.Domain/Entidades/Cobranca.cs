/*
 * Models a charge against a person, with purchase and issue dates, a total value, a note, an
 * external code and a list of installments. Read-only values derived from these are exposed for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable]
    public class Cobranca : BaseClass
    {
        #region Construtores

        public Cobranca()
        {
            // The list starts empty so that TotalDeParcelas counts zero instead of failing on a
            // new charge.
            this.ListaDeParcelas = new List<Cobranca_Parcela>();
        }

        #endregion

        #region Propriedades

        public virtual string CodigoExterno { get; set; }

        public virtual DateTime DataDaCompra { get; set; }

        public virtual DateTime DataDaEmissao { get; set; }

        public virtual int Pessoa_ID { get; set; }

        public virtual Pessoa Pessoa { get; set; }

        public virtual Decimal ValorTotal { get; set; }

        public virtual string Observacao { get; set; }

        public virtual List<Cobranca_Parcela> ListaDeParcelas { get; set; }

        /// <summary>
        /// Yields null when no person is loaded.
        /// </summary>
        public virtual string PessoaString { get { return this.Pessoa?.ToString(); } }

        public virtual string ValorTotalPorExtenso { get { return ValorTotal.ToValorPorExtenso(); } }
        public virtual int TotalDeParcelas { get { return ListaDeParcelas.Count(); } }

        #endregion
    }
}

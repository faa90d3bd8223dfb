/*
 * Installment of a Cobranca, with a due date, amount to pay, optional payment date and a sequence
 * number, linked to its parent both by Cobranca_ID and by the Cobranca reference.
 */
using System;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable()]
    public class Cobranca_Parcela : BaseClass
    {
        #region Construtores

        public Cobranca_Parcela()
        {
        }

        #endregion
        #region Propriedades

        public virtual DateTime DataDeVencimento { get; set; }
        public virtual decimal ValorAPagar { get; set; }

        /// <summary>
        /// Nullable, so an installment can exist without any payment date recorded.
        /// </summary>
        public virtual DateTime? DataPago { get; set; }

        public virtual int Cobranca_ID { get; set; }

        #region Referencias
        public virtual Cobranca Cobranca { get; set; }

        #endregion

        public virtual string ValorParcelaPorExtenso
        {
            get
            {
                // Computed on each read from ValorAPagar through ToValorPorExtenso, so it follows
                // any later change to the amount.
                return ValorAPagar.ToValorPorExtenso();
            }
        }

        public virtual Int32 NumeroDaParcela { get; set; }

        #endregion

    }
}

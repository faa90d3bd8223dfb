/*
 * Company-scoped product record with registration and last-change dates, identifying texts such as
 * reference, description and barcode, two optional prices, classification and physical attributes,
 * three optional weights, notes with no length limit and a blocked flag. It turns into text as its
 * description.
 */
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Utils;
using System;
using System.ComponentModel.DataAnnotations;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable()]
    public class Produto : BaseClassEmpresaInformacoesAdicionais
    {
        #region Construtores

        public Produto()
        {
        }
        #endregion

        #region Propriedades

        public virtual DateTime DataDoCadastro { get; set; }

        public virtual DateTime DataUltimaAlteracao { get; set; }

        #region Detalhes
        public virtual String Referencia { get; set; }
        public virtual String Descricao { get; set; }
        public virtual String DescricaoAdicional { get; set; }
        public virtual String CodigoDeBarras { get; set; }

        /// <summary>
        /// Both prices are nullable, so a product may carry no price, one price or two.
        /// </summary>
        public virtual Decimal? Preco { get; set; }
        public virtual Decimal? Preco2 { get; set; }

        public virtual String Categoria { get; set; }
        public virtual String SubCategoria { get; set; }
        public virtual String NomeCientifico { get; set; }
        public virtual String Cor { get; set; }
        public virtual String Tamanho { get; set; }
        /// <summary>
        /// The three weights are stored independently, and nothing here derives PesoBruto from Peso
        /// and PesoEmbalagem.
        /// </summary>
        public virtual Decimal? Peso { get; set; }
        public virtual Decimal? PesoEmbalagem { get; set; }
        public virtual Decimal? PesoBruto { get; set; }

        /// <summary>
        /// Bare MaxLength maps the notes without a length limit.
        /// </summary>
        [MaxLength]
        public virtual String Observacoes { get; set; }
        #endregion
        #region Controle
        public virtual Boolean IndicadorBloqueado { get; set; } 
        #endregion
        #endregion
        #region Métodos
        public override string ToString()
        {
            return this.Descricao;
        }
        #endregion

    }

}

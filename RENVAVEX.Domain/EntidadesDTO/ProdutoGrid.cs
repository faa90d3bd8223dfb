/*
 * Product row for grids that repeats most Produto fields, namely dates, texts, prices,
 * classification, Peso and the blocked flag, but leaves out the packaging and gross weights and
 * the notes. It adds IndicadorSelecionado for marking rows.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// EntidadeDTO usada nas grids de Produtos.
    /// </summary>
    [Serializable()]
    public class ProdutoGrid
    {
        public Int32 Id { get; set; }
        public virtual DateTime DataDoCadastro { get; set; }
        public virtual DateTime DataUltimaAlteracao { get; set; }
        public virtual String Referencia { get; set; }
        public virtual String Descricao { get; set; }
        public virtual String DescricaoAdicional { get; set; }
        public virtual String CodigoDeBarras { get; set; }
        public virtual Decimal? Preco { get; set; }
        public virtual Decimal? Preco2 { get; set; }
        public virtual String Categoria { get; set; }
        public virtual String SubCategoria { get; set; }
        public virtual String NomeCientifico { get; set; }
        public virtual String Cor { get; set; }
        public virtual String Tamanho { get; set; }
        public virtual Decimal? Peso { get; set; }
        public virtual Boolean IndicadorBloqueado { get; set; }
        /// <summary>
        /// Unlike the other properties this one is not virtual and has no Produto counterpart, so
        /// it holds only the row's selection state.
        /// </summary>
        public Boolean IndicadorSelecionado { get; set; }
        
    }
}

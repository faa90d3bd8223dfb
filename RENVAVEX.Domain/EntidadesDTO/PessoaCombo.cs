/*
 * Light person item for combos with id, names and raw CPFCNPJ. Documento formats the document, and
 * both ToString and PessoaString return "name (document)".
 */
using RENVAVEX.Domain.Utils;
using System;
using System.ComponentModel.DataAnnotations;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// EntidadeDTO usada no combo de pessoas de diversos lugares.
    /// </summary>
    [Serializable()]
    public class PessoaCombo
    {
        #region Atributos
        public Int32 Id { get; set; }
        public virtual String NomeCompletoRazaoSocial { get; set; }
        public virtual String ApelidoNomeFantasia { get; set; }
        public virtual String CPFCNPJ { get; set; }
        #endregion
        #region Métodos
        public virtual String Documento
        {
            get
            {
                // Formatted on each read from the raw CPFCNPJ through ToCPFCNPJFormatado.
                return this.CPFCNPJ.ToCPFCNPJFormatado();
            }
        }

        public override string ToString()
        {
            return this.NomeCompletoRazaoSocial + " (" + this.Documento + ")";
        }

        public String PessoaString
        {
            get {
                // Exposes the ToString text as a property, for places that read a property rather
                // than call a method.
                return ToString();
            }
        } 
        #endregion
    }
}

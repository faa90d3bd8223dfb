/*
 * Company item for combo boxes that exposes a document number without masks and a label joining
 * the legal and trade names.
 */
using System;

namespace RENVAVEX.Domain.EntidadesDTO
{
    /// <summary>
    /// EntidadeDTO usada nos combos de empresa.
    /// </summary>
    [Serializable()]
    public class EmpresaCombo
    {
        public Int32 Id { get; set; }
        public String RazaoSocial { get; set; }
        public String Fantasia { get; set; }
        public String CNPJ { get; set; }
        public String CPF { get; set; }
        public Boolean IndicadorBloqueado { get; set; }
        public String Documento
        {
            get 
            {
                // CPF wins when both are filled, and masks are stripped from whichever is used;
                // with neither filled the result is an empty string, never null.
                if (!String.IsNullOrWhiteSpace(CPF))
                    return CPF.RemoveMascaras();
                else if(!String.IsNullOrWhiteSpace(CNPJ))
                    return CNPJ.RemoveMascaras();
                else
                    return String.Empty;
            }
        }
        public String RazaoFantasia
        {
            get
            {

                // No space before the parenthesis: "Acme Ltda" with fantasia "Acme" gives "Acme
                // Ltda(Acme)", and a blank fantasia gives the legal name alone.
                return this.RazaoSocial + (!String.IsNullOrWhiteSpace(this.Fantasia) ? "(" + this.Fantasia + ")" : String.Empty);
            }
        }
    }
}

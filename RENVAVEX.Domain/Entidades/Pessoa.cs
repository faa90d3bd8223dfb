/*
 * Company-scoped record for a person or company, with document, names, address and responsible
 * person, and a list of Cobranca. Documento formats the raw CPFCNPJ on each read, and ToString
 * joins the full name with that formatted document.
 */
using RENVAVEX.Domain.EntidadesDTO;
using System;
using System.Collections.Generic;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable()]
    public class Pessoa : BaseClassEmpresaInformacoesAdicionais
    {
        #region Construtores

        public Pessoa()
        {
            // Starts the list empty so charges can be added to a new Pessoa without a null check.
            this.ListaDeCobrancas = new List<Cobranca>();
        }
        #endregion

        #region Propriedades

        public virtual String CPFCNPJ { get; set; }
        public virtual String NomeCompletoRazaoSocial { get; set; }
        public virtual String ApelidoNomeFantasia { get; set; }

        public virtual String Endereco { get; set; }
        public virtual String Complemento { get; set; }
        public virtual String Bairro { get; set; }
        public virtual String Cidade { get; set; }
        public virtual String UF { get; set; }
        public virtual String CEP { get; set; }
        public virtual String Responsavel { get; set; }

        public virtual List<Cobranca> ListaDeCobrancas { get; set; }

        public virtual String Documento
        {
            get
            {
                // Formatted on each read from the raw CPFCNPJ through ToCPFCNPJFormatado, so
                // nothing formatted is stored.
                return this.CPFCNPJ.ToCPFCNPJFormatado();
            }
        } 
        #endregion
        public override string ToString()
        {
            // Produces "name (formatted document)", the same shape that PessoaCombo uses.
            return this.NomeCompletoRazaoSocial + " (" + this.Documento + ")";
        }

    }
}

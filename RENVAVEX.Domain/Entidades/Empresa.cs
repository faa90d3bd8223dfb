/*
 * Company record holding registration numbers, address, phones, e-mail, contact person and a
 * blocked flag. ToString shows the legal name, and EnderecoCompleto joins street, number and
 * complement into one display line.
 */
using RENVAVEX.Domain.Entidades;
using RENVAVEX.Domain.Utils;
using System;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable()]
    public class Empresa : BaseClass
    {
        #region Construtores

        public Empresa()
        {

        }
        #endregion

        #region Propriedades

        public virtual DateTime DataCadastro { get; set; }

        public virtual String NomeCompletoRazaoSocial { get; set; }
        public virtual String ApelidoFantasia { get; set; }

        public virtual String CPFCNPJ { get; set; }
        public virtual String RGIE { get; set; }
        public virtual String InscMun { get; set; }

        public virtual String Logradouro { get; set; }
        public virtual String Numero { get; set; }
        public virtual String Complemento { get; set; }
        public virtual String Bairro { get; set; }
        public virtual String CEP { get; set; }
        public virtual String Cidade { get; set; }
        public virtual String UF { get; set; }

        public virtual String Telefone01 { get; set; }
        public virtual String Telefone02 { get; set; }
        public virtual String Email { get; set; }

        public virtual String PessoaContato { get; set; }
        public virtual String TelefonePessoaContato { get; set; }

        public virtual Boolean IndicadorBloqueado { get; set; }

        public override string ToString()
        {
            return this.NomeCompletoRazaoSocial;
        }
        public string EnderecoCompleto
        {
            get
            {
                // Format is street, comma, number, space, complement: "Rua A", "10", "Sala 2"
                // gives "Rua A,10 Sala 2"; null parts become empty, so an empty complement leaves
                // a trailing space.
                return this.Logradouro + "," + this.Numero + " " + this.Complemento;
            }
        }

        #endregion

    }
}

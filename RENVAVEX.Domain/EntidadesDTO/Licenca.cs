/*
 * License data: flags for lifetime, demo and unrestricted use, a limit date and a last-use date,
 * customer details and branding images, enabled modules, and lists of allowed PC and mobile
 * identifiers. ValidaLicenca combines the flags and dates and falls back to ValidaEstaMaquina,
 * which looks up this computer's first MAC address in the allowed PC list.
 */
using RENVAVEX.Domain.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENVAVEX.Domain.EntidadesDTO
{
    [Serializable()]
    public class Licenca
    {
        public Licenca()
        {
            // Both machine lists start empty, so ValidaPC and ValidaMovel return false until
            // identifiers are added; ListaDeModulos starts null.
            ListaDePcsLiberadosParaUso = new List<string>();
            ListaDeMoveisLiberadosParaUso = new List<string>();
            // Both dates start at the same fixed early value with the time cleared, so on a fresh
            // instance DataLimite >= DataUltimoUso holds.
            this.DataLimite = new DateTime(1753, 1, 1).ToDateTimeComTime000000();
            this.DataUltimoUso = new DateTime(1753, 1, 1).ToDateTimeComTime000000();
        }

        public Boolean IndicadorLifeTime { get; set; }
        public Boolean IndicadorDemo { get; set; }
        public Boolean IndicadorPermissaoDeUsoPcsLiberado { get; set; }
        public Boolean IndicadorPermissaoDeUsoRedeLiberado { get; set; }
        public Boolean IndicadorPermissaoDeUsoMovelLiberado { get; set; }
        public DateTime DataLimite { get; set; }
        public DateTime DataUltimoUso { get; set; }
        public String NomeDoSistema { get; set; }
        public String NumeroDaLicenca { get; set; }
        public Int32? NumeroDeEmpresasAtivas { get; set; }

        #region Informações do cliente
        public String ClienteNome { get; set; }
        public String ClienteDocumento { get; set; }
        public String ClienteLogradouro { get; set; }
        public String ClienteNumero { get; set; }
        public String ClienteBairro { get; set; }
        public String ClienteComplemento { get; set; }
        public String ClienteCidade { get; set; }
        public String ClienteUF { get; set; }
        public String ClienteTelefone1 { get; set; }
        public String ClienteTelefone2 { get; set; }
        public String ClientePessoaDeContato { get; set; }
        public Byte[] LogomarcaLogin { get; set; }
        public Byte[] LogomarcaPrincipal { get; set; }
        public Byte[] LogomarcaSecundario { get; set; }
        public Byte[] LogomarcaRelatorio { get; set; }
        public Byte[] Background { get; set; }
        public String Observacao { get; set; }
        public String TermosDeUso { get; set; }
        public String PoliticaDePrivacidade { get; set; }
        public Boolean IndicadorUsarImagemLoginNaLogomarcaPrincipal { get; set; }
        public Boolean IndicadorUsarImagemLoginNoRelatorio { get; set; }
        public Boolean IndicadorUsarImagemBackgroundPadrao { get; set; } 
        #endregion

        public List<ChaveValorBoleano> ListaDeModulos { get; set; }

        public List<String> ListaDePcsLiberadosParaUso { get; set; }

        public List<String> ListaDeMoveisLiberadosParaUso { get; set; }


        public Boolean ValidaLicenca()
        {
            // A lifetime license with PC use unrestricted passes with no date or machine check.
            if (this.IndicadorLifeTime && this.IndicadorPermissaoDeUsoPcsLiberado)
                return true;

            // A lifetime license without that flag depends only on this machine being in the
            // allowed PC list, and the dates are ignored.
            if (this.IndicadorLifeTime) {
                if (ValidaEstaMaquina())
                    return true;
                return false;
            }

            // Fails when the recorded last use is more than three hours past the HoraCerta time:
            // with a current time of 14:00, a last use at 18:00 fails and one at 16:00 continues.
            if (this.DataUltimoUso > Domain.Utils.HoraCerta.DataHoraAtual().AddHours(3))
                return false;

            // The limit is compared with the last recorded use, not with the current time, and
            // equal values pass.
            if (this.DataLimite >= this.DataUltimoUso)
            {
                if (IndicadorPermissaoDeUsoPcsLiberado)
                    return true;

                if (ValidaEstaMaquina())
                    return true;
            }

            // Reached when the limit is before the last use, or when the machine is not in the
            // list and PC use is not unrestricted.
            return false;
        }

        public Boolean ValidaPC(String idenficacao)
        {
            // Uses List.Contains with default string equality, so the match is exact and
            // case-sensitive.
            return this.ListaDePcsLiberadosParaUso.Contains(idenficacao);
        }

        public Boolean ValidaMovel(String idenficacao)
        {
            return this.ListaDeMoveisLiberadosParaUso.Contains(idenficacao);
        }

        public Boolean ValidaEstaMaquina()
        {
            // Only the first MAC from Hardware is checked, formatted by ToMACFormatado, so list
            // entries must be stored in that same format.
            return ValidaPC(Hardware.GetPrimeiroMACs().ToMACFormatado());
        }

    }
}

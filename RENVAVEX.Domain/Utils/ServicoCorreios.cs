/*
 * Looks up a Brazilian postal code (CEP) address through three HTTP sources and puts the results
 * into the shared cep and obterEnderecoCepResponse types. ConsultaCEP tries the Correios HTML page
 * first, then the GrepCEP XML service, then ViaCEP JSON, moving on whenever a source gives null or
 * no entries. Each source method catches every exception and returns null, so network, parse and
 * not-found outcomes look the same to the caller. The state name and two-letter code converters
 * fill uf for GrepCEP results and estado for Correios results.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace RENVAVEX.Domain.Utils
{
    public static class ServicoCorreios
    {
        /// <summary>
        /// Only an 8-character input is sent. A null cep throws on Length inside the try, so it
        /// also ends as null. For example, "01001000" builds the address .../ws/01001000/json/.
        /// </summary>
        public static obterEnderecoCepResponse ConsultaCEPViaCEP(string cep)
        {
            try
            {
                if (cep.Length != 8)
                {
                    return null;
                }
                string url = string.Format("https://viacep.com.br/ws/{0}/json/", cep);
                string retornoServico;
                using (var client = new WebClient { Encoding = Encoding.GetEncoding("UTF-8") })
                    retornoServico = client.DownloadString(url);

                dynamic objeto = JsonConvert.DeserializeObject(retornoServico);

                // Wraps the single result in the same Items[0].cep nesting that the GrepCEP XML
                // produces, so ConsultaCEP can read every source the same way. The JSON field
                // localidade maps to cidade, and estado is left unset here.
                obterEnderecoCepResponseReturn obterEnderecoCepResponseReturn = new obterEnderecoCepResponseReturn
                {
                    cep = new cep[]
                    {
                        new cep
                        {
                              bairro = objeto.bairro,
                              cep1 = objeto.cep,
                              cidade = objeto.localidade,
                              logradouro = objeto.logradouro,
                              uf = objeto.uf
                        }
                    }
                };

                return new obterEnderecoCepResponse { Items = new object[] { obterEnderecoCepResponseReturn } };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Token and cep go into the query string unencoded. The style=xml response is deserialized
        /// straight into obterEnderecoCepResponse by ConvertFromXml.
        /// </summary>
        public static obterEnderecoCepResponse ConsultaCEPGrepCEP(string cep, string Token)
        {
            try
            {
                if (cep.Length != 8)
                {
                    return null;
                }
                string url = string.Format("http://grepcep.com/callws.do?token={0}&cep={1}&style=xml", Token, cep);
                string retornoServico;
                using (var client = new WebClient { Encoding = Encoding.GetEncoding("UTF-8") })
                    retornoServico = client.DownloadString(url);

                obterEnderecoCepResponse retorno = ConvertFromXml<obterEnderecoCepResponse>(retornoServico);

                // If Items is empty, the index throws and the catch returns null. A first item of
                // another type, or a responseCode of "-1", is treated as not found.
                var resultado = retorno.Items[0] as obterEnderecoCepResponseReturn;
                if (resultado == null || resultado.responseCode == "-1") return null;

                // GrepCEP gives the full state name, so uf is derived from it. A name that does
                // not match exactly gives an empty uf.
                foreach (var endereco in retorno.Items)
                    foreach (var enderecoCep in (endereco as obterEnderecoCepResponseReturn).cep)
                        enderecoCep.uf = ConverterEstadoEmSigla(enderecoCep.estado);

                return retorno;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Scrapes the Correios HTML result page. There is no length check, and cep is appended
        /// raw. If no rows match, the result has an empty cep array rather than null.
        /// </summary>
        public static obterEnderecoCepResponseReturn ConsultaCEPCorreios(string cep)
        {
            try
            {
                var retorno = new List<cep>();

                string url = @"http://www.buscacep.correios.com.br/servicos/dnec/consultaEnderecoAction.do?cfm=1&Metodo=listaLogradouro&TipoConsulta=relaxation&StartRow=1&EndRow=10&semelhante=N&TipoCep=ALL&relaxation=" + cep;
                string html;
                using (var client = new WebClient())
                    html = client.DownloadString(url);

                // Result rows are found by their background colour attribute. Each row's td cells
                // are then read in the loop.
                var matches = Regex.Matches(html, @"<tr bgcolor=""#ECF3F6""[^>]*>.*?<td[^>]*>.*?</tr>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

                foreach (Match match in matches)
                {
                    var cepA = new cep();
                    var innerMatches = Regex.Matches(match.Value, "<td[^>]*>(.*?)</td>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

                    // Expects at least five cells in the fixed order logradouro, bairro, cidade,
                    // uf, cep. Fewer cells throw, and the whole lookup returns null. Only the
                    // exact opening tag text is stripped, so a cell whose attributes differ keeps
                    // its markup.
                    cepA.logradouro = innerMatches[0].Value.Replace("<td width=\"268\" style=\"padding: 2px\">", "").Replace("</td>", "");
                    cepA.bairro = innerMatches[1].Value.Replace("<td width=\"140\" style=\"padding: 2px\">", "").Replace("</td>", "");
                    cepA.cidade = innerMatches[2].Value.Replace("<td width=\"140\" style=\"padding: 2px\">", "").Replace("</td>", "");
                    cepA.uf = innerMatches[3].Value.Replace("<td width=\"25\" style=\"padding: 2px\">", "").Replace("</td>", "");
                    cepA.cep1 = innerMatches[4].Value.Replace("<td width=\"65\" style=\"padding: 2px\">", "").Replace("</td>", "");
                    // The full state name is derived from the code. For example, "SP" gives "São
                    // Paulo", and an unknown code gives an empty string.
                    cepA.estado = ConverterSiglaEmEstado(cepA.uf);

                    retorno.Add(cepA);
                }
                var response = new obterEnderecoCepResponseReturn();
                response.cep = retorno.ToArray();
                return response;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first non-empty list from Correios, then GrepCEP, then ViaCEP, or null when
        /// all three fail. GrepCEP is still called when TokenGrep is left as the empty default.
        /// </summary>
        public static List<cep> ConsultaCEP(string cep, string TokenGrep = "")
        {
            obterEnderecoCepResponseReturn retornoCorreios = ConsultaCEPCorreios(cep);
            if (retornoCorreios == null || !retornoCorreios.cep.Any())
            {
                obterEnderecoCepResponse retornoGrepCEP = ConsultaCEPGrepCEP(cep, TokenGrep);
                if (retornoGrepCEP == null || !retornoGrepCEP.Items.Any() || !(retornoGrepCEP.Items[0] as obterEnderecoCepResponseReturn).cep.Any())
                {
                    obterEnderecoCepResponse retornoViaCEP = ConsultaCEPViaCEP(cep);
                    if (retornoViaCEP == null || !retornoViaCEP.Items.Any() || !(retornoViaCEP.Items[0] as obterEnderecoCepResponseReturn).cep.Any())
                    {
                        return null;
                    }
                    return (retornoViaCEP.Items[0] as obterEnderecoCepResponseReturn).cep.ToList();
                }
                return (retornoGrepCEP.Items[0] as obterEnderecoCepResponseReturn).cep.ToList();
            }
            return retornoCorreios.cep.ToList();
        }

        /// <summary>
        /// XmlSerializer errors are not caught here. They reach the catch in ConsultaCEPGrepCEP,
        /// which returns null.
        /// </summary>
        private static T ConvertFromXml<T>(string xml)
        {
            XmlSerializer xmlS = new XmlSerializer(typeof(T));
            StringReader leitor = new StringReader(xml);
            return (T)xmlS.Deserialize(leitor);
        }

        /// <summary>
        /// Matching is exact and case-sensitive, accents included. "Sao Paulo" without the accent,
        /// or null, falls to the default and gives an empty string.
        /// </summary>
        public static string ConverterEstadoEmSigla(string Estado)
        {
            switch (Estado)
            {
                case "Acre":
                    return "AC";

                case "Alagoas":
                    return "AL";

                case "Amapá":
                    return "AP";

                case "Amazonas":
                    return "AM";

                case "Bahia":
                    return "BA";

                case "Ceará":
                    return "CE";

                case "Distrito Federal":
                    return "DF";

                case "Espírito Santo":
                    return "ES";

                case "Goiás":
                    return "GO";

                case "Maranhão":
                    return "MA";

                case "Mato Grosso":
                    return "MT";

                case "Mato Grosso do Sul":
                    return "MS";

                case "Minas Gerais":
                    return "MG";

                case "Pará":
                    return "PA";

                case "Paraíba":
                    return "PB";

                case "Paraná":
                    return "PR";

                case "Pernambuco":
                    return "PE";

                case "Piauí":
                    return "PI";

                case "Rio de Janeiro":
                    return "RJ";

                case "Rio Grande do Norte":
                    return "RN";

                case "Rio Grande do Sul":
                    return "RS";

                case "Rondônia":
                    return "RO";

                case "Roraima":
                    return "RR";

                case "Santa Catarina":
                    return "SC";

                case "São Paulo":
                    return "SP";

                case "Sergipe":
                    return "SE";

                case "Tocantins":
                    return "TO";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Reverse lookup that scans the 27 names and keeps the first whose code from
        /// ConverterEstadoEmSigla equals Sigla. Matching is exact, so "sp" or an unknown code gives
        /// an empty string.
        /// </summary>
        private static string ConverterSiglaEmEstado(string Sigla)
        {
            var estados = new[] { "Acre", "Alagoas", "Amapá", "Amazonas", "Bahia", "Ceará", "Distrito Federal", "Espírito Santo", "Goiás", "Maranhão", "Mato Grosso", "Mato Grosso do Sul", "Minas Gerais", "Pará",
                                  "Paraíba", "Paraná", "Pernambuco", "Piauí", "Rio de Janeiro", "Rio Grande do Norte", "Rio Grande do Sul", "Rondônia", "Roraima", "Santa Catarina", "São Paulo", "Sergipe", "Tocantins" };
            return estados.FirstOrDefault(estado => ConverterEstadoEmSigla(estado) == Sigla) ?? string.Empty;
        }
    }
}

/*
 * Keeps free-form extra data as JSON text made of named groups, each holding named properties, and
 * reads or writes one property by group and name. Both methods parse the text again on every call
 * and treat null as an empty object. The setter writes the whole document back as text.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;

namespace RENVAVEX.Domain.Entidades
{
    [Serializable]
    public abstract class BaseClassEmpresaInformacoesAdicionais : BaseClassEmpresa
    {
        [MaxLength]
        public virtual string InformacoesAdicionaisJSON { get; set; }

        /// <summary>
        /// Looks up the path group.property, so with {"Fiscal":{"Aliquota":5}} the call for Fiscal
        /// and Aliquota returns 5. Any exception during parsing or lookup yields null instead.
        /// </summary>
        public object GetValue(string GrupoJson, string propriedade)
        {
            try
            {
                JObject geral = this.InformacoesAdicionaisJSON != null ?
                        JObject.Parse(this.InformacoesAdicionaisJSON) : new JObject();

                JToken resultado = geral.SelectToken(GrupoJson + "." + propriedade);

                return resultado.Value<object>();
            }
            catch (Exception) { return null; }
        }

        public void SetValue(string GrupoJson, string propriedade, object valor)
        {
            try
            {
                JObject geral = this.InformacoesAdicionaisJSON != null ?
                        JObject.Parse(this.InformacoesAdicionaisJSON) : new JObject();

                //Check if there is no properties
                if (geral.Count == 0)
                {
                    // An empty object gets a new one-group document built through ExpandoObject
                    // dictionaries, so a null text plus Fiscal, Aliquota, 5 becomes
                    // {"Fiscal":{"Aliquota":5}}.
                    dynamic objPropriedade = new ExpandoObject();
                    var dicPropriedade = (IDictionary<String, Object>)objPropriedade;
                    dicPropriedade.Add(propriedade, valor);
                    dynamic objGrupo = new ExpandoObject();
                    var dicGrupo = (IDictionary<String, Object>)objGrupo;
                    dicGrupo.Add(GrupoJson, objPropriedade);

                    geral = JObject.FromObject(objGrupo);
                }
                //Check if has the property of json
                else if (geral.SelectToken(GrupoJson ?? "") == null)
                {
                    dynamic objPropriedade = new ExpandoObject();
                    var dicPropriedade = (IDictionary<String, Object>)objPropriedade;
                    dicPropriedade.Add(propriedade, valor);
                    dynamic objGrupo = new ExpandoObject();
                    var dicGrupo = (IDictionary<String, Object>)objGrupo;
                    dicGrupo.Add(GrupoJson, objPropriedade);

                    // The group is absent here, so the same one-group shape is merged in beside
                    // the existing groups.
                    geral.Merge(JObject.FromObject(objGrupo));
                }
                //Check if has the property of property json
                else if (geral.SelectToken(GrupoJson + "." + propriedade) == null)
                {
                    // The group exists here. The indexer adds or overwrites the property, and the
                    // dynamic cast lets the runtime choose the JToken conversion for the value's
                    // type.
                    geral.SelectToken(GrupoJson ?? "")[propriedade] = (dynamic)valor;
                }
                else
                {
                    geral.SelectToken(GrupoJson ?? "")[propriedade] = (dynamic)valor;
                }
                

                // Serializing only at the end means a failure in any branch leaves the stored text
                // unchanged.
                this.InformacoesAdicionaisJSON = geral.ToString();

            
            }
            catch (Exception e)
            {
                // The error is printed and rethrown, whereas GetValue swallows it.
                Console.WriteLine(e);
                throw;
            }
        }
    }    
}

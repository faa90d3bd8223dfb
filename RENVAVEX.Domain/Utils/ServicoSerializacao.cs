using System.IO;
using System.Xml.Serialization;

namespace RENVAVEX.Domain.Utils
{
    /// <summary>
    /// Serialização de objetos em XML (permissões do usuário, estado da NavBar, licença).
    /// </summary>
    public static class ServicoSerializacao
    {
        public static string SerializaObjetoParaXml<T>(T objeto)
        {
            using (var escritor = new StringWriter())
            {
                // Because the writer is a StringWriter, the XML header declares utf-16.
                new XmlSerializer(typeof(T)).Serialize(escritor, objeto);
                return escritor.ToString();
            }
        }

        /// <summary>
        /// Texto nulo ou vazio retorna o valor padrão do tipo (null para classes).
        /// </summary>
        public static T DeserializaXmlParaObjeto<T>(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return default(T);

            using (var leitor = new StringReader(xml))
            {
                // Malformed XML or an unexpected root element throws InvalidOperationException.
                return (T)new XmlSerializer(typeof(T)).Deserialize(leitor);
            }
        }
    }
}

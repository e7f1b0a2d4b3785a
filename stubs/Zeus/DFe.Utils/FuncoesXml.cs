// Stand-in for the DFe.Utils assembly of the Zeus NF-e library (not served by NuGet).
// XML helpers as the program calls them, built on System.Xml.Serialization.
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace DFe.Utils
{
    public static class FuncoesXml
    {
        private static readonly Dictionary<Type, XmlSerializer> Serializadores = new Dictionary<Type, XmlSerializer>();

        private static XmlSerializer Serializador(Type tipo)
        {
            lock (Serializadores)
            {
                // Every class of a layout lies in the namespace that the root class names.
                if (!Serializadores.TryGetValue(tipo, out var serializador))
                    Serializadores[tipo] = serializador = new XmlSerializer(tipo, tipo.GetCustomAttribute<XmlRootAttribute>()?.Namespace);
                return serializador;
            }
        }

        /// <summary>Deserializes an XML string into T; the second argument (strict element order) is not needed by XmlSerializer.</summary>
        public static T XmlStringParaClasse<T>(string input, bool ignorarOrdenacaoElementos = false) where T : class
        {
            using (var leitor = new StringReader(input))
                return (T)Serializador(typeof(T)).Deserialize(leitor);
        }

        /// <summary>Returns the outer XML of the first element named <paramref name="nomeDoNode"/>, or null.</summary>
        public static string ObterNodeDeStringXml(string nomeDoNode, string stringXml)
        {
            var documento = new XmlDocument();
            documento.LoadXml(stringXml);
            var nodes = documento.GetElementsByTagName(nomeDoNode);
            return nodes.Count == 0 ? null : nodes[0].OuterXml;
        }
    }

    public static class ExtEnum
    {
        /// <summary>The code an enum value has in the XML (its XmlEnum name).</summary>
        public static string XmlDescricao(this Enum valor)
        {
            var campo = valor.GetType().GetField(valor.ToString());
            var atributo = campo?.GetCustomAttribute<XmlEnumAttribute>();
            return atributo?.Name ?? valor.ToString();
        }
    }
}

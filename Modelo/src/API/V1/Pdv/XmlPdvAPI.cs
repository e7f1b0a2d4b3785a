/*
 * Carries PDV metadata together with an XML document held as Base64 text, and converts that XML
 * between a plain UTF-8 string and Base64 in either direction.
 */
using System;
using System.Text;

namespace Modelo.API.V1.Pdv
{
    public class XmlPdvAPI
    {
        public string OperadorCodigo { get; set; } = "";
        public string VendedorCodigo { get; set; } = "";
        public string CondicaoPagamentoCodigo { get; set; } = "";
        public string IdDoc { get; set; } = "";
        public string XMLBase64 { get; set; } = "";

        public XmlPdvAPI() { }

        public string ConverteXmlBase64ParaXmlString()
        {
            // Null or empty Base64 yields an empty string. Malformed Base64 makes FromBase64String
            // throw FormatException.
            if (string.IsNullOrEmpty(XMLBase64)) return "";

            byte[] data = Convert.FromBase64String(XMLBase64);
            return Encoding.UTF8.GetString(data);
        }

        public void AdicionaXmlStringConverteParaBase64(string xmlString)
        {
            // Null or empty input leaves the existing XMLBase64 unchanged rather than clearing it.
            if (string.IsNullOrEmpty(xmlString)) return;

            byte[] data = Encoding.UTF8.GetBytes(xmlString);
            XMLBase64 = Convert.ToBase64String(data);
        }
    }
}

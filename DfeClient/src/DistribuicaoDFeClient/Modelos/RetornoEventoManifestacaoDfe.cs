/*
 * Describes the outcome of one manifestation event on a note: the key, body, CNPJ, event time and
 * type, sequence and version, plus result, error text and status code. Every constructor sets
 * CStat to an empty string, so it starts non-null.
 */
using DfeClient;
using Modelo.Fiscal.Enums;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace DfeClient.DistribuicaoDFeClient.Modelos
{
    public class RetornoEventoManifestacaoDfe
    {
        public string chNFe { get; set; }
        public int cOrgao { get; set; }
        public string CNPJ { get; set; }
        public DateTime dhEvento { get; set; }
        public TipoEventoNFe tpEvento { get; set; }
        public string CodigoEventoSEFAZ 
        { 
            get 
            {                
                // Looks up the enum member named by tpEvento and returns its Description attribute
                // text. If there is no such attribute, or the value matches no named member, the
                // plain ToString text is returned. In the second case ToString yields digits and
                // GetMember finds nothing.
                var memInfo = ((TipoEventoNFe)tpEvento).GetType().GetMember(tpEvento.ToString());
                return memInfo.FirstOrDefault()?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? tpEvento.ToString();
            }
        }
        public int nSeqEvento { get; set; }
        public string versaoEvento { get; set; }
        public DfeResult Resultado { get; set; }
        public string Erro { get; set; }
        public string CStat { get; set; }        

        public RetornoEventoManifestacaoDfe()
        {
            Resultado = DfeResult.Indefinido;
            Erro = "";
            CStat = "";
        }
        public RetornoEventoManifestacaoDfe(Exception ex)
        {
            Resultado = DfeResult.Falha;
            Erro = ex.Message;
            CStat = "";
        }

        public RetornoEventoManifestacaoDfe(string mensagemErro, DfeResult result = DfeResult.Falha)
        {
            Resultado = result;
            Erro = mensagemErro;
            CStat = "";
        }
    }
}

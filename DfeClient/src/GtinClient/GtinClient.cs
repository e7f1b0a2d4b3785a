/*
 * Queries the GTIN lookup route of the API for one emitter and product code and returns the
 * deserialized RespGtin. When no base URL is passed, the shared configured address is used, and
 * the body is parsed with System.Text.Json whatever the HTTP status.
 */
using System;
using System.Net.Http;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Modelo._Util;
using Util = Modelo._Util.Util;

namespace DfeClient.GtinClient
{

    public class GtinClient : DfeClient
    {

        public GtinClient(string urlBase = "")
        {
            UrlBase = Util.StringVaziaNulaEmBranco(urlBase) ? Modelo.Cadastro.Comum.UrlApiDFE : urlBase;
        }

        public async Task<RespGtin> ConsultarGtin(string cnpjEmitente, string gtin)
        {
            //Remove os espaços do início e do fim do texto
            cnpjEmitente = cnpjEmitente.Trim();
            // Trimming runs before the checks, so a whitespace-only value counts as empty; a null
            // argument throws at Trim before it reaches them.
            gtin = gtin.Trim();

            //Validação do uso dos parâmetros
            if(string.IsNullOrEmpty(cnpjEmitente))            
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
            
            // An 11-character id is left-padded with three zeros to the 14-character width of a
            // CNPJ.
            if(cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;
            
            if(string.IsNullOrEmpty(gtin))
                throw new ArgumentException("O GTIN não foi informado.");

            string queryUrl = $"{UrlBase}api/gtin/Consulta/{cnpjEmitente}/{gtin}";
            // This placeholder is replaced by the deserialized value before it is returned.
            RespGtin retorno = new RespGtin(new RetornoGtin(),new RetornoDfe());           
    
            HttpResponseMessage response = await Client.GetAsync(queryUrl);

            var content = await response.Content.ReadAsStreamAsync();

            try
            {
                retorno = await JsonSerializer.DeserializeAsync<RespGtin>(content);               
                return retorno;
            }
            finally
            {
                content?.Dispose();
            }            
        }
    }
}

/*
 * Wraps the HTTP API behind the api/mdfe routes. Each public method checks its arguments, builds a
 * URL from UrlBase, the route and the emitter id, and sends a GET or a JSON POST through the
 * inherited Client. The response then goes to ConsisteRetornoConsulta, which turns it into a
 * RetornoDfe. Request bodies are written with Newtonsoft.Json, while responses are read with
 * System.Text.Json. ObterPdf and ObterXml differ: on a success status they save the raw body to a
 * file in the temp folder and return its path instead of parsing JSON.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

using Newtonsoft.Json;

using System.Text;
using DfeClient.NfeClient;
using Modelo._Util;
using Util = Modelo._Util.Util;

namespace DfeClient.MdfeClient
{    

    public class MdfeClient : DfeClient
    {
        public MdfeClient(string urlBase = "")
        {
            // A null, empty or blank urlBase falls back to the shared configured address; routes
            // are appended directly, so the base must end with a slash.
            UrlBase = Util.StringVaziaNulaEmBranco(urlBase) ? Modelo.Cadastro.Comum.UrlApiDFE : urlBase;
        }        

        public async Task<RetornoDfe> StatusServico(string cnpjEmitente)
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

            // An 11-character id is padded to 14 with leading zeros; the same step repeats in
            // every method that takes cnpjEmitente.
            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            string path = UrlBase + "api/mdfe/Estatus/" + cnpjEmitente;

            HttpResponseMessage response = await Client.GetAsync(path);

            RetornoDfe retorno = await ConsisteRetornoConsulta(response);

            return retorno;
        }

        public async Task<RetornoDfe> Enviar(string cnpjEmitente, string arqIni)
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            string path = UrlBase + "api/mdfe/" + cnpjEmitente;            

            // The ini text is sent as ASCII bytes in Base64 inside a JSON object whose tipoArq is
            // "ini"; PdfPreview, XmlPreview and AtualizaProtocolo build the same body for their
            // own routes.
            byte[] fileContent = Encoding.ASCII.GetBytes(arqIni);
            var jsonContent = new { tipoArq = "ini", arquivo = Convert.ToBase64String(fileContent) };
            HttpResponseMessage response = await Client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(jsonContent), Encoding.UTF8, "application/json"));

            RetornoDfe retorno = await ConsisteRetornoConsulta(response);

            return retorno;

        }

        // pesquisa MDFe
        public async Task<RetornoDfe> Consultar(string chaveMdfe)
        {            
            // Only the length is checked; a null key throws NullReferenceException here instead of
            // ArgumentException.
            if (chaveMdfe.Length != 44)
                throw new ArgumentException("A chave da NFe deve ter 44 caracteres.");

            // The emitter CNPJ is cut from the key itself: 14 characters starting at index 6, that
            // is characters 7 to 20 of the 44. The result is always 14 long, so no padding step is
            // needed.
            string cnpjEmitente = chaveMdfe.Substring(6, 14);
            string path = UrlBase + "api/mdfe/Consulta/" + cnpjEmitente;

            HttpResponseMessage response = await Client.GetAsync(path + "/" + chaveMdfe);

            RetornoDfe retorno = await ConsisteRetornoConsulta(response);

            return retorno;

        }

        // Cancela MDFe        
        public async Task<RetornoDfe> Cancelar(string cnpjEmitente, string chaveMdfe, string justificativa)
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            // Checks run in this order: emitter, a justificativa of at least 15 characters, then a
            // 44-character key. A null justificativa or key throws NullReferenceException at
            // .Length.
            if (justificativa.Length < 15)
                throw new ArgumentException("A justificativa deve ter no mínimo 15 caracteres.");

            if (chaveMdfe.Length != 44)
                throw new ArgumentException("O tamanho da chave da Mdfe está inválido. Deve ser 44.");

            string path = UrlBase + "api/mdfe/Cancela/" + cnpjEmitente;

            // ReqCancelar's ChaveNfe property carries chaveMdfe here.
            var dadosCanc = new ReqCancelar()
            {
                ChaveNfe = chaveMdfe,
                Justificativa = justificativa
            };

            HttpResponseMessage response = await Client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(dadosCanc), Encoding.UTF8, "application/json"));

            RetornoDfe retorno = await ConsisteRetornoConsulta(response);

            return retorno;

        }

        // Encerra MDFe        
        public async Task<RetornoDfe> Encerrar(string cnpjEmitente, string chaveMdfe, string codMunicipio, string protocolo = "")
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            // codMunicipio only needs to be non-empty; its format is not checked here.
            if (string.IsNullOrEmpty(codMunicipio))
                throw new ArgumentException("O codigo do município está inválido.");

            if (chaveMdfe.Length != 44)
                throw new ArgumentException("O tamanho da chave da Mdfe está inválido. Deve ser 44.");

            string path = UrlBase + "api/mdfe/Encerra/" + cnpjEmitente;

            // protocolo defaults to an empty string and is sent as it is when not supplied.
            var dadosEncerra = new ReqEncerrar()
            {
                Chave = chaveMdfe,
                CodMunicipio = codMunicipio,
                Protocolo = protocolo
            };

            HttpResponseMessage response = await Client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(dadosEncerra), Encoding.UTF8, "application/json"));

            RetornoDfe retorno = await ConsisteRetornoConsulta(response);

            return retorno;

        }

        // Gera a pré-visualização do PDF a partir de um Ini
        public async Task<RetornoDfe> PdfPreview(string cnpjEmitente, string arqIni)
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            // Same ini payload as Enviar, posted to the PdfPreview route; the reply is read by
            // ConsisteRetornoConsulta like any JSON answer.
            string path = UrlBase + "api/mdfe/PdfPreview/" + cnpjEmitente;

            byte[] fileContent = Encoding.ASCII.GetBytes(arqIni);
            var jsonContent = new { tipoArq = "ini", arquivo = Convert.ToBase64String(fileContent) };
            HttpResponseMessage response = await Client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(jsonContent), Encoding.UTF8, "application/json"));

            RetornoDfe retorno = await ConsisteRetornoConsulta(response);

            return retorno;

        }

        // Gera a pré-visualização do XML a partir de um Ini
        public async Task<RetornoDfe> XmlPreview(string cnpjEmitente, string arqIni)
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            // Differs from PdfPreview only in the route.
            string path = UrlBase + "api/mdfe/XmlPreview/" + cnpjEmitente;

            byte[] fileContent = Encoding.ASCII.GetBytes(arqIni);
            var jsonContent = new { tipoArq = "ini", arquivo = Convert.ToBase64String(fileContent) };
            HttpResponseMessage response = await Client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(jsonContent), Encoding.UTF8, "application/json"));

            RetornoDfe retorno = await ConsisteRetornoConsulta(response);

            return retorno;

        }

        public async Task<RetornoDfe> Imprimir(string cnpjEmitente, string chave)
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            // The key is checked only for being non-empty and is appended as an extra path segment
            // of the GET.
            if (string.IsNullOrEmpty(chave))
                throw new ArgumentException("A chave da NFe ou NFCe não foi informada.");

            string path = UrlBase + "api/mdfe/Imprime/" + cnpjEmitente + "/" + chave;

            HttpResponseMessage response = await Client.GetAsync(path);

            RetornoDfe retorno = await ConsisteRetornoConsulta(response);

            return retorno;
        }                

        public async Task<RetornoDfe> ObterPdf(string cnpjEmitente, string chaveOuXml)
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            string path = UrlBase + "api/mdfe/ObterPdf/" + cnpjEmitente;

            // The bytes come from the untrimmed input, while the type test below trims it.
            byte[] fileContent = Encoding.ASCII.GetBytes(chaveOuXml);
            string tipoArq = "xml";
            // A value of exactly 44 characters after trimming is taken as an access key and sent
            // as "str"; anything else is sent as "xml". Example: a 44-digit key gives "str", and a
            // full XML document gives "xml".
            if (chaveOuXml.Trim().Length == 44)
                tipoArq = "str";
            var jsonContent = new { tipoArq, arquivo = Convert.ToBase64String(fileContent) };
            HttpResponseMessage response = await Client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(jsonContent), Encoding.UTF8, "application/json"));

            RetornoDfe retorno = new RetornoDfe();

            if (response.IsSuccessStatusCode)
            {
                // On success the body is the PDF itself, not JSON, so it is stored as bytes rather
                // than parsed.
                byte[] retPdf = await response.Content.ReadAsByteArrayAsync();

                // A fresh Guid names the temp file, so separate calls do not collide. The file is
                // not deleted here; the caller owns it through retorno.Pdf.
                Guid codigo = Guid.NewGuid();
                string pathTemp = System.IO.Path.GetTempPath();
                string nomeArquivo = pathTemp + codigo.ToString() + ".pdf";


                try
                {
                    System.IO.File.WriteAllBytes(nomeArquivo, retPdf);
                    retorno.Pdf = nomeArquivo;
                    retorno.Resultado = DfeResult.Ok;
                }
                catch (Exception ex)
                {
                    // A write failure is reported as Falha with the exception message in XMotivo,
                    // not thrown.
                    retorno.Resultado = DfeResult.Falha;
                    retorno.XMotivo = ex.Message;
                }
            }
            else
            {
                // On an error status the body is expected to be a JSON RetornoDfe and is parsed as
                // one.
                retorno = await ConsisteRetornoConsulta(response);
            }

            return retorno;
        }

        public async Task<RetornoDfe> ObterXml(string cnpjEmitente, string chave)
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            string path = UrlBase + "api/mdfe/ObterXml/" + cnpjEmitente;

            byte[] fileContent = Encoding.ASCII.GetBytes(chave);
            // Unlike ObterPdf, the argument is always sent as a key ("str"); no XML form is
            // detected.
            string tipoArq = "str";
            var jsonContent = new { tipoArq, arquivo = Convert.ToBase64String(fileContent) };
            HttpResponseMessage response = await Client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(jsonContent), Encoding.UTF8, "application/json"));

            RetornoDfe retorno = new RetornoDfe();

            if (response.IsSuccessStatusCode)
            {
                byte[] retXml = await response.Content.ReadAsByteArrayAsync();                
                string pathTemp = System.IO.Path.GetTempPath();
                // The file name is built from the key, so a later call for the same key overwrites
                // the earlier file, since File.WriteAllBytes replaces existing files.
                string nomeArquivo = pathTemp + chave + "-nfe.xml";

                try
                {
                    System.IO.File.WriteAllBytes(nomeArquivo, retXml);
                    retorno.Xml = nomeArquivo;
                    retorno.Resultado = DfeResult.Ok;
                }
                catch (Exception ex)
                {
                    retorno.Resultado = DfeResult.Falha;
                    retorno.XMotivo = ex.Message;
                }
            }
            else
                retorno = await ConsisteRetornoConsulta(response);

            return retorno;
        }

        public async Task<RetornoDfe> AtualizaProtocolo(string cnpjEmitente, string arqIni)
        {
            if (string.IsNullOrEmpty(cnpjEmitente))
                throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
            
            if (cnpjEmitente.Length == 11)
                cnpjEmitente = "000" + cnpjEmitente;

            // Posts the ini payload to the AtualizaProtocolo route; the reply is parsed like every
            // other JSON answer.
            string path = UrlBase + "api/mdfe/AtualizaProtocolo/" + cnpjEmitente;          

            byte[] fileContent = Encoding.ASCII.GetBytes(arqIni);
            var jsonContent = new { tipoArq = "ini", arquivo = Convert.ToBase64String(fileContent) };
            HttpResponseMessage response = await Client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(jsonContent), Encoding.UTF8, "application/json"));

            RetornoDfe retorno = await ConsisteRetornoConsulta(response);

            return retorno;
        }

        /// <summary>
        /// Turns any response into a RetornoDfe. The body is parsed as JSON regardless of status
        /// code, and any failure while reading or parsing is returned as RetornoDfe(ex) rather than
        /// thrown.
        /// </summary>
        public async Task<RetornoDfe> ConsisteRetornoConsulta(HttpResponseMessage response)
        {
            try
            {
                // The using block disposes the stream once deserialization finishes or fails.
                using (System.IO.Stream content = await response.Content.ReadAsStreamAsync())
                {
                    RetornoDfe retorno = await System.Text.Json.JsonSerializer.DeserializeAsync<RetornoDfe>(content);
                    return retorno;
                }
            }
            catch (Exception ex)
            {
                return new RetornoDfe(ex);
            }
        }

    }

}

/*
 * Uploads a certificate to the DFE API, sending it as base64 text together with its encrypted
 * password, file name and expiry date. The constructor picks UrlBase, falling back to
 * Modelo.Cadastro.Comum.UrlApiDFE. Both methods build their JSON body with Newtonsoft.Json but
 * read the replies with System.Text.Json. Cadastrar sends a RespCertificado to a route that
 * carries the CNPJ, while CadastrarAPIBanco sends a RespCertificadoAPIBanco that adds bank and API
 * credential fields. In either method, an exception becomes a RespCertificado with Resultado Falha
 * and the exception message.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Modelo.Cadastro;
using DfeClient.CertificadoClient;

namespace DfeClient.Certificado
{
    public class CertificadoClient : DfeClient
    {
        public CertificadoClient(string urlBase = "")
        {
            UrlBase = (Modelo._Util.Util.StringVaziaNulaEmBranco(urlBase) ? Modelo.Cadastro.Comum.UrlApiDFE : urlBase);
        }

        /// <summary>
        /// On a non-success status, the failure result holds the numeric status followed by the
        /// body text, for example "400 " plus the server's message. On success, the reply is read
        /// as a JSON string and a new default RespCertificado is returned.
        /// </summary>
        public async Task<RespCertificado> Cadastrar(string cnpj, string certificadoBase64, string senhaCriptografada, string nomeArquivoCertificado, DateTime dataValidadeCertificado)
        {
            try
            {
                // Unlike DistribuicaoDFeClient, this method neither validates the CNPJ nor pads it
                // before placing it in the route.
                string path = UrlBase + "api/Certificado/Cadastra/" + cnpj;
                RespCertificado certificado = new RespCertificado();
                certificado.Conteudo = certificadoBase64;
                certificado.Senha = senhaCriptografada;
                certificado.NomeArquivoCertificado = nomeArquivoCertificado;
                certificado.DataValidade = dataValidadeCertificado;

                var json = JsonConvert.SerializeObject(certificado);
                StringContent strCont = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await Client.PostAsync(path, strCont);
                if (!response.IsSuccessStatusCode)
                {
                    RespCertificado falha = new RespCertificado();
                    falha.Resultado = DfeResult.Falha;
                    falha.Erro = ((int)response.StatusCode) + " " + await response.Content.ReadAsStringAsync();
                    return falha;
                }
                using var content = await response.Content.ReadAsStreamAsync();

                // If the reply body is not a JSON string, this line throws, and the catch below
                // reports the error.
                var retorno = await System.Text.Json.JsonSerializer.DeserializeAsync<string>(content);

                RespCertificado resposta = new RespCertificado();
                return resposta;
            }
            catch (Exception erro)
            {
                RespCertificado resposta = new RespCertificado();
                resposta.Resultado = DfeResult.Falha;
                resposta.Erro = erro.Message;

                return resposta;
            }
        }

        /// <summary>
        /// Unlike Cadastrar, this method does not check the HTTP status. The body is parsed as
        /// RespCertificado whatever the status, and a body that does not match throws into the
        /// catch.
        /// </summary>
        public async Task<RespCertificado> CadastrarAPIBanco(string cnpj, string certificadoBase64, string senhaCriptografada, string nomeArquivoCertificado, DateTime dataValidadeCertificado, string bancoCodigo, string agencia, string convenio, string cliendID, string clientSecret, string keyUser)
        {
            try
            {
                // The CNPJ is sent in the body as FilialCNPJ instead of in the route.
                string path = UrlBase + "api/Certificado/CadastraBanco";
                RespCertificadoAPIBanco respCertificado = new RespCertificadoAPIBanco();
                respCertificado.Conteudo = certificadoBase64;
                respCertificado.Senha = senhaCriptografada;
                respCertificado.NomeArquivoCertificado = nomeArquivoCertificado;
                respCertificado.DataValidade = dataValidadeCertificado;
                respCertificado.FilialCNPJ = cnpj;
                respCertificado.BancoCodigo = bancoCodigo;
                respCertificado.BancoAgencia = agencia;
                respCertificado.BancoConvenio = convenio;
                respCertificado.ClientID = cliendID;
                respCertificado.ClientSecret = clientSecret;
                respCertificado.KeyUser = keyUser;
               
                var json = JsonConvert.SerializeObject(respCertificado);
                StringContent strCont = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await Client.PostAsync(path, strCont);
                var json2 = await response.Content.ReadAsStringAsync();
                using var content = await response.Content.ReadAsStreamAsync();

                // Default System.Text.Json options are used here, so property names must match the
                // reply's names exactly, including case.
                var retorno = await System.Text.Json.JsonSerializer.DeserializeAsync<RespCertificado>(content);
                return retorno;
            }
            catch (Exception erro)
            {
                RespCertificado resposta = new RespCertificado();
                resposta.Resultado = DfeResult.Falha;
                resposta.Erro = erro.Message;

                return resposta;
            }
        }

    }

}

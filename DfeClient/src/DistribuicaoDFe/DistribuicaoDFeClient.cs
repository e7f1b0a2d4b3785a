/*
 * Calls the DFE distribution and manifestation API for NF-e and CT-e documents on behalf of a
 * CNPJ. Every method follows the same path: check the arguments and collect every message, pad an
 * 11-character CNPJ, build a route under UrlBase, send a GET, and deserialize the body with
 * default System.Text.Json options. The four query methods return RetornoDistribuicaoDFE and the
 * four event methods return RetornoEventoManifestacaoDfe. Both validation failures and exceptions
 * are reported through those types instead of being thrown. UrlBase falls back to
 * Modelo.Cadastro.Comum.UrlApiManifestacao when no base URL is given.
 */
using DfeClient.DistribuicaoDFeClient.Modelos;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace DfeClient.DistribuicaoDFe
{
    public class DistribuicaoDFeClient : DfeClient
    {
        public DistribuicaoDFeClient(string urlBase = "")
        { 
            UrlBase = (Modelo._Util.Util.StringVaziaNulaEmBranco(urlBase) ? Modelo.Cadastro.Comum.UrlApiManifestacao : urlBase);
        }

        /// <summary>
        /// All problems are gathered before the method returns, so one call can report a missing
        /// CNPJ, a bad UF code and a missing NSU together, joined by line breaks.
        /// </summary>
        public async Task<RetornoDistribuicaoDFE> ConsultaPorUltimoNSUAsync(string cnpj, int codigoUF, string ultimoNSU)
        {
            List<string> listaErros = new List<string>();
            if (string.IsNullOrEmpty(cnpj))                       listaErros.Add("CNPJ não pode ser nulo ou em branco.");
            // An 11-character value gets three leading zeros so it reaches 14 characters; for
            // example, "12345678901" becomes "00012345678901". Values of any other length pass
            // through unchanged. The null-conditional operator stops a null cnpj from throwing
            // here, since that case was already recorded as an error.
            if (cnpj?.Length == 11)                                 cnpj = "000" + cnpj;
            // Only the sign is checked, so any positive number is accepted as a UF code.
            if (codigoUF <= 0)                                    listaErros.Add("Código UF (ex.: 31 para Minas Gerais) não pode ser igual ou menor do que zero.");
            // Only emptiness is checked, so a non-numeric NSU is passed on to the server as it is.
            if (string.IsNullOrEmpty(ultimoNSU))                  listaErros.Add("Ultimo NSU não pode ser nulo ou em branco. Deve ser um valor numero entre igual ou maior do que zero.");
            if (listaErros.Count > 0) return (new RetornoDistribuicaoDFE(string.Join(Environment.NewLine, listaErros), DfeResult.Falha));

            try
            {
                // Values are inserted without URL encoding. For example, cnpj "00012345678901", UF
                // 31 and NSU "0" give the route
                // api/nfe/Manifestacao/ConsultaPorUltimoNSU/00012345678901/31/0.
                string path = $"{UrlBase}api/nfe/Manifestacao/ConsultaPorUltimoNSU/{cnpj}/{codigoUF.ToString()}/{ultimoNSU.ToString()}";
                var response = await Client.GetAsync(path);

                // The status code is not inspected, so an error body is parsed as
                // RetornoDistribuicaoDFE too. A body that does not fit that type throws into the
                // catch.
                using var content = await response.Content.ReadAsStreamAsync();
                // Default options mean property names are matched case-sensitively, unlike the
                // camel-case, case-insensitive options in CEPClient.
                RetornoDistribuicaoDFE? retorno = await JsonSerializer.DeserializeAsync<RetornoDistribuicaoDFE>(content);

                return retorno;
            }
            catch (Exception e)
            {
                // Exceptions from the request, the network or parsing are returned through
                // RetornoDistribuicaoDFE's exception constructor.
                return new RetornoDistribuicaoDFE(e);
            }
        }

        /// <summary>
        /// Uses the same validation and parsing as ConsultaPorUltimoNSUAsync. The only difference
        /// is the api/cte route, which sits outside the nfe/Manifestacao prefix.
        /// </summary>
        public async Task<RetornoDistribuicaoDFE> ConsultaCTEsPorUltimoNSUAsync(string cnpj, int codigoUF, string ultimoNSU)
        {
            List<string> listaErros = new List<string>();
            if (string.IsNullOrEmpty(cnpj))                       listaErros.Add("CNPJ não pode ser nulo ou em branco.");
            if (cnpj?.Length == 11)                                 cnpj = "000" + cnpj;
            if (codigoUF <= 0)                                    listaErros.Add("Código UF (ex.: 31 para Minas Gerais) não pode ser igual ou menor do que zero.");
            if (string.IsNullOrEmpty(ultimoNSU))                  listaErros.Add("Ultimo NSU não pode ser nulo ou em branco. Deve ser um valor numero entre igual ou maior do que zero.");
            if (listaErros.Count > 0) return (new RetornoDistribuicaoDFE(string.Join(Environment.NewLine, listaErros), DfeResult.Falha));

            try
            {
                string path = $"{UrlBase}api/cte/ConsultaPorUltimoNSU/{cnpj}/{codigoUF.ToString()}/{ultimoNSU.ToString()}";
                var response = await Client.GetAsync(path);

                using var content = await response.Content.ReadAsStreamAsync();
                RetornoDistribuicaoDFE? retorno = await JsonSerializer.DeserializeAsync<RetornoDistribuicaoDFE>(content);

                return retorno;
            }
            catch (Exception e)
            {
                return new RetornoDistribuicaoDFE(e);
            }
        }

        /// <summary>
        /// Fetches one specific NSU rather than everything after the last one. Validation mirrors
        /// ConsultaPorUltimoNSUAsync but uses its own NSU message.
        /// </summary>
        public async Task<RetornoDistribuicaoDFE> ConsultaPorNSUAsync(string cnpj, int codigoUF, string NSU)
        {
            List<string> listaErros = new List<string>();
            if (string.IsNullOrEmpty(cnpj))                       listaErros.Add("CNPJ não pode ser nulo ou em branco.");
            if (cnpj?.Length == 11)                                 cnpj = "000" + cnpj;
            if (codigoUF <= 0)                                    listaErros.Add("Código UF (ex.: 31 para Minas Gerais) não pode ser igual ou menor do que zero.");
            if (string.IsNullOrEmpty(NSU))                        listaErros.Add("NSU não pode ser nulo ou em branco. Deve ser um valor numero igual ou maior do que zero.");
            if (listaErros.Count > 0) return (new RetornoDistribuicaoDFE(string.Join(Environment.NewLine, listaErros), DfeResult.Falha));

            try
            {
                string path = $"{UrlBase}api/nfe/Manifestacao/ConsultaPorNSU/{cnpj}/{codigoUF.ToString()}/{NSU.ToString()}";
                var response = await Client.GetAsync(path);

                using var content = await response.Content.ReadAsStreamAsync();
                RetornoDistribuicaoDFE? retorno = await JsonSerializer.DeserializeAsync<RetornoDistribuicaoDFE>(content);

                return retorno;
            }
            catch (Exception e)
            {
                return new RetornoDistribuicaoDFE(e);
            }
        }

        /// <summary>
        /// Looks up a single document by its key. The key is only checked for emptiness, not for
        /// its length or its digits.
        /// </summary>
        public async Task<RetornoDistribuicaoDFE> ConsultaPorChaveDfeAsync(string cnpj, int codigoUF, string chaveDfe)
        {
            List<string> listaErros = new List<string>();
            if (string.IsNullOrEmpty(cnpj))                       listaErros.Add("CNPJ não pode ser nulo ou em branco.");
            if (cnpj?.Length == 11)                                 cnpj = "000" + cnpj;
            if (codigoUF <= 0)                                    listaErros.Add("Código UF (ex.: 31 para Minas Gerais) não pode ser igual ou menor do que zero.");
            if (string.IsNullOrEmpty(chaveDfe))                   listaErros.Add("Chave Dfe não pode ser nulo ou em branco.");
            if (listaErros.Count > 0) return (new RetornoDistribuicaoDFE(string.Join(Environment.NewLine, listaErros), DfeResult.Falha));

            try
            {
                string path = $"{UrlBase}api/nfe/Manifestacao/ConsultaPorChaveDfe/{cnpj}/{codigoUF.ToString()}/{chaveDfe.ToString()}";
                var response = await Client.GetAsync(path);

                using var content = await response.Content.ReadAsStreamAsync();
                RetornoDistribuicaoDFE? retorno = await JsonSerializer.DeserializeAsync<RetornoDistribuicaoDFE>(content);

                return retorno;
            }
            catch (Exception e)
            {
                return new RetornoDistribuicaoDFE(e);
            }
        }

        /// <summary>
        /// Sends the confirmation event for an NF-e key. No UF code is involved, so only the CNPJ
        /// and the key are checked and placed in the route.
        /// </summary>
        public async Task<RetornoEventoManifestacaoDfe> ConfirmaDFEAsync(string cnpj, string chaveNFE)
        {
            List<string> listaErros = new List<string>();
            if (string.IsNullOrEmpty(cnpj))                      listaErros.Add("CNPJ não pode ser nulo ou em branco.");
            if (cnpj?.Length == 11)                                cnpj = "000" + cnpj;
            if (string.IsNullOrEmpty(chaveNFE))                   listaErros.Add("chaveNFE não pode ser nulo ou em branco.");
            if (listaErros.Count > 0) return (new RetornoEventoManifestacaoDfe(string.Join(Environment.NewLine, listaErros), DfeResult.Falha));

            try
            {
                string path = $"{UrlBase}api/nfe/Manifestacao/ConfirmaDFE/{cnpj}/{chaveNFE.ToString()}";
                HttpResponseMessage? response = await Client.GetAsync(path);

                using var content = await response.Content.ReadAsStreamAsync();
                // The status code is not inspected, so the outcome depends entirely on what the
                // body holds once parsed as RetornoEventoManifestacaoDfe.
                RetornoEventoManifestacaoDfe? retorno = await JsonSerializer.DeserializeAsync<RetornoEventoManifestacaoDfe>(content);

                return retorno;
            }
            catch (Exception e)
            {
                // Exceptions become a RetornoEventoManifestacaoDfe through its exception
                // constructor.
                return new RetornoEventoManifestacaoDfe(e);
            }
        }

        /// <summary>
        /// Follows the same flow as ConfirmaDFEAsync, but targets the CienciaDFE route.
        /// </summary>
        public async Task<RetornoEventoManifestacaoDfe> CienciaDFEAsync(string cnpj, string chaveNFE)
        {
            List<string> listaErros = new List<string>();
            if (string.IsNullOrEmpty(cnpj))                      listaErros.Add("CNPJ não pode ser nulo ou em branco.");
            if (cnpj?.Length == 11)                                cnpj = "000" + cnpj;
            if (string.IsNullOrEmpty(chaveNFE))                   listaErros.Add("chaveNFE não pode ser nulo ou em branco.");
            if (listaErros.Count > 0) return (new RetornoEventoManifestacaoDfe(string.Join(Environment.NewLine, listaErros), DfeResult.Falha));

            try
            {
                string path = $"{UrlBase}api/nfe/Manifestacao/CienciaDFE/{cnpj}/{chaveNFE.ToString()}";
                var response = await Client.GetAsync(path);

                using var content = await response.Content.ReadAsStreamAsync();
                RetornoEventoManifestacaoDfe? retorno = await JsonSerializer.DeserializeAsync<RetornoEventoManifestacaoDfe>(content);

                return retorno;
            }
            catch (Exception e)
            {
                return new RetornoEventoManifestacaoDfe(e);
            }
        }

        /// <summary>
        /// Follows the same flow as ConfirmaDFEAsync, but targets the DesconhecimentoDFE route.
        /// </summary>
        public async Task<RetornoEventoManifestacaoDfe> DesconhecimentoDFEAsync(string cnpj, string chaveNFE)
        {
            List<string> listaErros = new List<string>();
            if (string.IsNullOrEmpty(cnpj))                      listaErros.Add("CNPJ não pode ser nulo ou em branco.");
            if (cnpj?.Length == 11)                                cnpj = "000" + cnpj;
            if (string.IsNullOrEmpty(chaveNFE))                   listaErros.Add("chaveNFE não pode ser nulo ou em branco.");
            if (listaErros.Count > 0) return (new RetornoEventoManifestacaoDfe(string.Join(Environment.NewLine, listaErros), DfeResult.Falha));

            try
            {
                string path = $"{UrlBase}api/nfe/Manifestacao/DesconhecimentoDFE/{cnpj}/{chaveNFE.ToString()}";
                var response = await Client.GetAsync(path);

                using var content = await response.Content.ReadAsStreamAsync();
                RetornoEventoManifestacaoDfe? retorno = await JsonSerializer.DeserializeAsync<RetornoEventoManifestacaoDfe>(content);

                return retorno;
            }
            catch (Exception e)
            {
                return new RetornoEventoManifestacaoDfe(e);
            }
        }

        /// <summary>
        /// Follows the same flow as ConfirmaDFEAsync, but targets the OperacaoNaoRealizadaDFE
        /// route.
        /// </summary>
        public async Task<RetornoEventoManifestacaoDfe> OperacaoNaoRealizadaDFEAsync(string cnpj, string chaveNFE)
        {
            List<string> listaErros = new List<string>();
            if (string.IsNullOrEmpty(cnpj))                      listaErros.Add("CNPJ não pode ser nulo ou em branco.");
            if (cnpj?.Length == 11)                                cnpj = "000" + cnpj;
            if (string.IsNullOrEmpty(chaveNFE))                   listaErros.Add("chaveNFE não pode ser nulo ou em branco.");
            if (listaErros.Count > 0) return (new RetornoEventoManifestacaoDfe(string.Join(Environment.NewLine, listaErros), DfeResult.Falha));

            try
            {
                string path = $"{UrlBase}api/nfe/Manifestacao/OperacaoNaoRealizadaDFE/{cnpj}/{chaveNFE.ToString()}";
                var response = await Client.GetAsync(path);

                using var content = await response.Content.ReadAsStreamAsync();
                RetornoEventoManifestacaoDfe? retorno = await JsonSerializer.DeserializeAsync<RetornoEventoManifestacaoDfe>(content);

                return retorno;
            }
            catch (Exception e)
            {
                return new RetornoEventoManifestacaoDfe(e);
            }
        }

    }

}

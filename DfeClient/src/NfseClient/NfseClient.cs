/*
 * Sends NFS-e requests to a DFE API over HTTP and turns each reply into a RetornoDfe. The
 * "api/nfse" routes take INI text, encoded to Base64 and wrapped in a JSON object {"ini": ...}.
 * The "api/nfseOld" routes take ReqRps or ReqCancelarNfse serialized with Newtonsoft, or values
 * placed in the URL path. Arguments are checked first and ArgumentException is thrown before any
 * request. An HTTP error status is not thrown; its body goes through ConsisteRetornoConsulta like
 * a success. ObterPdf is the only method that reads raw bytes and saves them to a file.
 */
using Modelo.Cadastro;
using Modelo._Util;
using Newtonsoft.Json;

namespace DfeClient.NfseClient;

public class NfseClient : DfeClient
{
    public NfseClient(string urlBase = "")
    {
        // A null, empty or whitespace urlBase falls back to Comum.UrlApiDFE. Paths are built by
        // plain concatenation such as UrlBase + "api/nfse/", so the base must end with a slash.
        UrlBase = Util.StringVaziaNulaEmBranco(urlBase) ? Comum.UrlApiDFE : urlBase;
    }
    public async Task<RetornoDfe> Enviar(string cnpjEmitente, string iniNfse)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        if (string.IsNullOrEmpty(iniNfse))
            throw new ArgumentException("Arquivo Ini Nfse está vazio");
        
        // The CNPJ becomes the last path segment of the send route.
        string path = UrlBase + "api/nfse/" + cnpjEmitente;
        // ASCII encoding turns any character above 127 into '?' before Base64. For example, the
        // text "AB" becomes the bytes 65 and 66 and then "QUI=".
        byte[] fileContent = System.Text.Encoding.ASCII.GetBytes(iniNfse);
        var jsonContent = new { ini = System.Convert.ToBase64String(fileContent) };
        var response = await Client.PostAsync(path,
            new StringContent(JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));
        // The reply body is parsed the same way whatever the status code.
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }
    public async Task<RetornoDfe> ConsultarPorDps(string cnpjEmitente, string chaveDps)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        if (string.IsNullOrEmpty(chaveDps))
            throw new ArgumentException("Arquivo Ini Nfse está vazio");

        var path = UrlBase + "api/nfse/ConsultaPorDps/" + cnpjEmitente;
        // The key is added as a further segment:
        // UrlBase/api/nfse/ConsultaPorDps/{cnpj}/{chaveDps}.
        var response = await Client.GetAsync(path + "/" + chaveDps);

        RetornoDfe retorno = await ConsisteRetornoConsulta(response);
        return retorno;
    }
    public async Task<RetornoDfe> Cancelar(string cnpjEmitente, string iniCancelamento)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        if (string.IsNullOrEmpty(iniCancelamento))
            throw new ArgumentException("Conteúdo ini de cancelamento está inválido. ");
        
        string path = UrlBase + "api/nfse/Cancela/" + cnpjEmitente;
        // Same ASCII-then-Base64 wrapping as Enviar, sent to the Cancela route.
        byte[] fileContent = System.Text.Encoding.ASCII.GetBytes(iniCancelamento);
        var jsonContent = new { ini = System.Convert.ToBase64String(fileContent) };
        var response = await Client.PostAsync(path,
            new StringContent(JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }

    /// <summary>
    /// Posts the same {"ini": ...} body as Enviar, but to XmlPreview.
    /// </summary>
    public async Task<RetornoDfe> XmlPreview(string cnpjEmitente, string iniNfse)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        if (string.IsNullOrEmpty(iniNfse))
            throw new ArgumentException("Arquivo Ini Nfse está vazio");
        string path = UrlBase + "api/nfse/XmlPreview/" + cnpjEmitente;
        byte[] fileContent = System.Text.Encoding.ASCII.GetBytes(iniNfse);
        var jsonContent = new { ini = System.Convert.ToBase64String(fileContent) };
        var response = await Client.PostAsync(path,
            new StringContent(JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);
        return retorno;
    }

    public async Task<RetornoDfe> ObterXml(string cnpjEmitente, string chaveNfse)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        if (string.IsNullOrEmpty(chaveNfse))
            throw new ArgumentException("Arquivo Ini Nfse está vazio");
        // chaveNfse is already part of this path.
        string path = UrlBase + "api/nfse/ObterXml/" + cnpjEmitente + "/" + chaveNfse;
        // Any status goes to ConsisteRetornoConsulta, which returns the parsed result or an error
        // result.
        var response = await Client.GetAsync(path);
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);
        return retorno;
    }

    /// <summary>
    /// Sends the whole ReqRps as JSON to the nfseOld route. rps itself is not checked, so a null is
    /// serialized as the JSON literal null.
    /// </summary>
    public async Task<RetornoDfe> EnviarRps(string cnpjEmitente, ReqRps rps)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        string path = UrlBase + "api/nfseOld/" + cnpjEmitente;
        var content = new StringContent(JsonConvert.SerializeObject(rps),
            System.Text.Encoding.UTF8, "application/json");
        var response = await Client.PostAsync(path,content);
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }
    public async Task<RetornoDfe> ConsultarPorRps(string cnpjEmitente, string serieRps, string numeroRps)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        // A whitespace-only numeroRps is rejected here. A null numeroRps fails at Trim with a
        // NullReferenceException. serieRps is not checked.
        if (numeroRps.Trim() == "")
            throw new ArgumentException("O número do Rps não foi informado.");
        String path = UrlBase + "api/nfseOld/ConsultaPorRps/" + cnpjEmitente;
        // For series "1" and number "25" the request goes to .../ConsultaPorRps/{cnpj}/1/25.
        var response = await Client.GetAsync(path + "/" + serieRps + "/" + numeroRps);

        RetornoDfe retorno = await ConsisteRetornoConsulta(response);
        return retorno;
    }
    public async Task<RetornoDfe> CancelarPrefeitura(string cnpjEmitente, string codCancelamento, string serieNfse, string numeroNfse,string motivo)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        // Only numeroNfse is checked; codCancelamento, serieNfse and motivo go into the body as
        // given.
        if (numeroNfse.Trim() == "")
            throw new ArgumentException("O Numero da NFse está inválido. ");
        var reqCanc = new ReqCancelarNfse()
        {
            CodCancelamento = codCancelamento,
            SerieNfse = serieNfse,
            NumeroNfse = numeroNfse,
            Justificativa = motivo
        };
        string path = UrlBase + "api/nfseOld/Cancela/" + cnpjEmitente;
        var response = await Client.PostAsync(path,
            new StringContent(JsonConvert.SerializeObject(reqCanc), System.Text.Encoding.UTF8, "application/json"));
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }
    /// <summary>
    /// Posts the same ReqRps body as EnviarRps, but to PdfPreview. The reply is still parsed as a
    /// RetornoDfe.
    /// </summary>
    public async Task<RetornoDfe> PdfPreview(string cnpjEmitente, ReqRps rps)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        string path = UrlBase + "api/nfseOld/PdfPreview/" + cnpjEmitente;
        var content = new StringContent(JsonConvert.SerializeObject(rps),
            System.Text.Encoding.UTF8, "application/json");
        var response = await Client.PostAsync(path,content);
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }
    /// <summary>
    /// Overload of the INI XmlPreview; this one posts the ReqRps JSON to the nfseOld route.
    /// </summary>
    public async Task<RetornoDfe> XmlPreview(string cnpjEmitente, ReqRps rps)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        string path = UrlBase + "api/nfseOld/XmlPreview/" + cnpjEmitente;
        var content = new StringContent(JsonConvert.SerializeObject(rps),
            System.Text.Encoding.UTF8, "application/json");
        var response = await Client.PostAsync(path,content);
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);

        return retorno;

    }
    public async Task<RetornoDfe> Imprimir(string cnpjEmitente, string serieNfse, string numeroNfse)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        if (string.IsNullOrEmpty(numeroNfse))
            throw new ArgumentException("O numero da NFS-e não foi informado.");
        // CNPJ, series and number are three path segments; an empty serieNfse gives an empty
        // segment between two slashes.
        string path = UrlBase + "api/nfseOld/Imprime/" + cnpjEmitente + "/" + serieNfse + "/" + numeroNfse;

        var response = await Client.GetAsync(path);
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }
    public async Task<RetornoDfe> ObterPdf(string cnpjEmitente, string serieNfse, string numeroNfse)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        string path = UrlBase + "api/nfseOld/ObterPdf/" + cnpjEmitente + "/" + serieNfse + "/" + numeroNfse;
        var response = await Client.GetAsync(path);

        var retorno = new RetornoDfe();
        // Only a success status is read as raw PDF bytes; any other status is parsed as a JSON
        // RetornoDfe.
        if (response.IsSuccessStatusCode)
        {
            byte[] retPdf = await response.Content.ReadAsByteArrayAsync();
            Guid codigo = Guid.NewGuid();
            string pathTemp = System.IO.Path.GetTempPath();
            // The file goes in the system temp folder, named from number then series; for number
            // "123" and series "A" it is <temp>123A-nfse.pdf. WriteAllBytes overwrites any
            // existing file of that name.
            string nomeArquivo = pathTemp + numeroNfse + serieNfse + "-nfse.pdf";
            try
            {
                File.WriteAllBytes(nomeArquivo, retPdf);
                retorno.Pdf = nomeArquivo;
                retorno.Resultado = DfeResult.Ok;
            }
            catch (Exception ex)
            {
                // A failed write is reported as Falha with the exception message, not thrown.
                retorno.Resultado = DfeResult.Falha;
                retorno.XMotivo = ex.Message;
            }
        }
        else
            retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }
    public async Task<RetornoDfe> ObterXml(string cnpjEmitente, string numeroNfse, string codVerificacao, DateTime data)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        // The date is written as year-month-day with dashes, independent of the time part, and
        // forms the last path segment.
        string path = UrlBase + "api/nfseOld/ObterXml/" + cnpjEmitente + "/" + 
                      numeroNfse + "/" +codVerificacao + "/" + data.ToString("yyyy-MM-dd");

        var response = await Client.GetAsync(path);
        RetornoDfe retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }

    /// <summary>
    /// Deserializes the body with System.Text.Json default options, so property names must match
    /// RetornoDfe's case exactly. A JSON null body returns null despite the null-forgiving
    /// operator. Invalid or empty JSON, or a failed read, becomes new RetornoDfe(ex) and is never
    /// thrown. The using disposes the content stream once parsing ends.
    /// </summary>
    public async Task<RetornoDfe> ConsisteRetornoConsulta(HttpResponseMessage response)
    {

        try
        {
            using var content = await response.Content.ReadAsStreamAsync();
            var retorno = await System.Text.Json.JsonSerializer.DeserializeAsync<RetornoDfe>(content);
            return retorno!;
        }
        catch (Exception ex)
        {
            return new RetornoDfe(ex);
        }
        
    }
}

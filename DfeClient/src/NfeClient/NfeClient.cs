/*
 * Wraps a remote NF-e HTTP service. Each public method checks its arguments and turns an
 * 11-character emitter document into 14 characters by prefixing "000". It then appends an
 * operation segment and that document to UrlBase and calls the inherited Client with GET or POST.
 * POST bodies are JSON written by Newtonsoft, usually an object whose Conteudo holds INI, XML or
 * key text in Base64 and whose TipoArq names its kind. Most replies go through
 * ConsisteRetornoConsulta into a RetornoDfe. ObterPdf and ObterXml save a successful body to a
 * temp file, while Teste and ConsultarCad decode their own types with System.Text.Json.
 */
using System.Text.Json;
using Modelo._Util;
using Modelo.Cadastro;

namespace DfeClient.NfeClient;

public class NfeClient : DfeClient
{
    /// <summary>
    /// An empty, null or blank urlBase falls back to Comum.UrlApiDFE. Every method appends
    /// "api/..." straight onto UrlBase, so a supplied base must end with "/" for the paths to form
    /// correctly.
    /// </summary>
    public NfeClient(string urlBase = "")
    {
        UrlBase = Util.StringVaziaNulaEmBranco(urlBase) ? Comum.UrlApiDFE : urlBase;
    }

    /// <summary>
    /// Checks service status for one emitter with a GET. The reply goes through
    /// ConsisteRetornoConsulta, so an unreadable body comes back as a RetornoDfe built from the
    /// exception rather than being thrown.
    /// </summary>
    public async Task<RetornoDfe> StatusServico(string cnpjEmitente)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        // An 11-character value (a CPF) is padded to the 14 characters of a CNPJ, e.g.
        // "12345678901" becomes "00012345678901"; any other length is sent unchanged. Most methods
        // below repeat this step before building their URL.
        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;
        var path = UrlBase + "api/nfe/Status/" + cnpjEmitente;
        var response = await Client.GetAsync(path);
        var retorno = await ConsisteRetornoConsulta(response);
        return retorno;
    }

    /// <summary>
    /// Unlike most calls, this decodes the body straight into RetornoTesteAPIBradatro with
    /// System.Text.Json and has no catch. A malformed body therefore throws to the caller, and a
    /// body that is JSON null yields null.
    /// </summary>
    public async Task<Modelo.API.RetornoTesteAPIBradatro> Teste(string cnpjEmitente)
    {
      
        if(string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;

        var path = UrlBase + "api/nfe/teste/" + cnpjEmitente;
        var response = await Client.GetAsync(path);
        var retorno = new Modelo.API.RetornoTesteAPIBradatro();

        var json = await response.Content.ReadAsStringAsync();
        using (var content = await response.Content.ReadAsStreamAsync())
        {
            retorno = await JsonSerializer.DeserializeAsync<Modelo.API.RetornoTesteAPIBradatro>(content);
        }
        
        return retorno;
    }
    
    /// <summary>
    /// The XML is encoded as UTF-8 before Base64, so accented characters reach the service intact,
    /// unlike the INI methods below that use ASCII.
    /// </summary>
    public async Task<RetornoDfe> ValidaXML(string cnpjEmitente, string xmlString)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (string.IsNullOrEmpty(xmlString))
            throw new ArgumentException("O conteúdo do XML não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;

        var xmlBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(xmlString));
        var path = UrlBase + "api/nfe/ValidaXML/" + cnpjEmitente;
        // TipoArq "xmlbase64" marks Conteudo as Base64 of XML text.
        var jsonContent = new { TipoArq = "xmlbase64", Conteudo = xmlBase64 };
        var response = await Client.PostAsync(path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));

        var retorno = await ConsisteRetornoConsulta(response);
        return retorno;
    }

    /// <summary>
    /// Sends an INI document for emission. A non-empty impressora becomes an extra path segment
    /// after the emitter, e.g. "api/nfe/00012345678901/PDF1"; an empty one leaves the path ending
    /// at the emitter.
    /// </summary>
    public async Task<RetornoDfe> Enviar(string cnpjEmitente, string impressora, string arqIni)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;


        var path = UrlBase + "api/nfe/" + cnpjEmitente;
        if (impressora != "")
            path = path + "/" + impressora;

        // Encoding.ASCII replaces every character above 127 with "?", so the INI text must be
        // plain ASCII for its content to reach the service unchanged.
        var fileContent = System.Text.Encoding.ASCII.GetBytes(arqIni);
        var jsonContent = new
        {
            TipoArq = "ini",
            Conteudo = Convert.ToBase64String(fileContent)
        };

        var response = await Client.PostAsync(path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));

        var retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }

    /// <summary>
    /// Takes no emitter argument: the emitter CNPJ is read from the 44-character access key itself.
    /// </summary>
    public async Task<RetornoDfe> Consultar(string chaveNfe)
    {
        if (chaveNfe.Length != 44)
            throw new ArgumentException("A chave da NFe deve ter 44 caracteres.");

        // In the NF-e key layout, 2 digits of state and 4 of year and month come first, so indexes
        // 6 to 19 hold the 14-digit emitter CNPJ. The full key then follows as a further path
        // segment.
        var cnpjEmitente = chaveNfe.Substring(6, 14);

        var path = UrlBase + "api/nfe/Consulta/" + cnpjEmitente;
        var response = await Client.GetAsync(path + "/" + chaveNfe);

        var retorno = await ConsisteRetornoConsulta(response);
        return retorno;
    }

    /// <summary>
    /// Checks run in this order: emitter, justification of at least 15 characters, then key of
    /// exactly 44, so the first failing rule decides the message. The key and justification travel
    /// in a ReqCancelar JSON body rather than in the URL.
    /// </summary>
    public async Task<RetornoDfe> Cancelar(string cnpjEmitente, string chaveNfe, string justificativa)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;

        if (justificativa.Length < 15)
            throw new ArgumentException("A justificativa deve ter no mínimo 15 caracteres.");

        if (chaveNfe.Length != 44)
            throw new ArgumentException("O tamanho da chave da NFe está inválido. Deve ser 44.");

        var path = UrlBase + "api/nfe/Cancela/" + cnpjEmitente;
        var dadosCanc = new ReqCancelar
        {
            ChaveNfe = chaveNfe,
            Justificativa = justificativa
        };

        var response = await Client.PostAsync(path,
            new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(dadosCanc), System.Text.Encoding.UTF8, "application/json"));

        var retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }

    /// <summary>
    /// Asks the service to void a range of numbers for a year, model and series. Only the emitter
    /// and the 15-character minimum of the justification are checked here; the numbers go as given
    /// in a ReqInutilizar body.
    /// </summary>
    public async Task<RetornoDfe> Inutilizar(string cnpjEmitente, string justificativa, int ano, int modelo, int serie, int numeroInicial,
        int numeroFinal)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;

        if (justificativa.Length < 15)
            throw new ArgumentException("A justificativa deve ter no mínimo 15 caracteres.");

        var path = UrlBase + "api/nfe/Inutiliza/" + cnpjEmitente;
        var dadosInut = new ReqInutilizar()
        {
            Justificativa = justificativa,
            Ano = ano,
            Modelo = modelo,
            Serie = serie,
            NumeroInicial = numeroInicial,
            NumeroFinal = numeroFinal
        };

        var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(dadosInut),
            System.Text.Encoding.UTF8, "application/json");

        var response = await Client.PostAsync(path, content);

        var retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }

    /// <summary>
    /// Sends an INI describing a correction letter. It is packed the same way as in Enviar but has
    /// no printer segment, and the ASCII rule for arqIni applies here too.
    /// </summary>
    public async Task<RetornoDfe> Cce(string cnpjEmitente, string arqIni)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");
        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;


        var path = UrlBase + "api/nfe/Cce/" + cnpjEmitente;

        var fileContent = System.Text.Encoding.ASCII.GetBytes(arqIni);
        var jsonContent = new
        {
            TipoArq = "ini",
            Conteudo = Convert.ToBase64String(fileContent)
        };

        var response = await Client.PostAsync(path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));

        var retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }

    /// <summary>
    /// Posts the two file paths themselves, not their contents, as ArquivosImpressaoCCe JSON, so
    /// the paths must make sense where the service reads them. cnpjEmitente is neither checked nor
    /// padded here and goes into the URL as given.
    /// </summary>
    public async Task<RetornoDfe> ImprimirCce(string cnpjEmitente, string caminhoArquivoXmlNFe, string caminhoArquivoXmlCartaCorrecao)
    {
        if (string.IsNullOrEmpty(caminhoArquivoXmlNFe) || String.IsNullOrEmpty(caminhoArquivoXmlCartaCorrecao))
            throw new ArgumentException("Parametros arquivo nfe ou arquivo cce não informado(s).");

        var arquivos = new ArquivosImpressaoCCe()
        {
            CaminhoXmlCCe = caminhoArquivoXmlCartaCorrecao,
            CaminhoXmlNfe = caminhoArquivoXmlNFe
        };

        var path = UrlBase + "api/nfe/Cce/Imprimir/" + cnpjEmitente;

        var response = await Client.PostAsync(path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(arquivos), System.Text.Encoding.UTF8, "application/json"));

        var retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }

    /// <summary>
    /// Queries a taxpayer registry entry. All four inputs are trimmed before checking, so
    /// whitespace-only values count as empty and a CPF with surrounding spaces still gets its "000"
    /// prefix.
    /// </summary>
    public async Task<RespCadastro?> ConsultarCad(string cnpjEmitente, string uf, string documento, string tipoDoc)
    {
        cnpjEmitente = cnpjEmitente.Trim();
        uf = uf.Trim();
        documento = documento.Trim();
        tipoDoc = tipoDoc.Trim();

        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;

        if (string.IsNullOrEmpty(uf))
            throw new ArgumentException("A UF não não foi informada.");

        if (string.IsNullOrEmpty(documento))
            throw new ArgumentException("O documento não foi informado.");

        // The comparison is ordinal, so only upper-case "CPF", "CNPJ" or "IE" pass.
        if (tipoDoc != "CPF" && tipoDoc != "CNPJ" && tipoDoc != "IE")
            throw new ArgumentException("Tipo de documento inválido. Deve ser (CNPJ/CPF/IE)");

        var path = UrlBase + "api/nfe/ConsultaCad/" + cnpjEmitente;
        // Every query value is a path segment, e.g.
        // ".../ConsultaCad/00012345678901/SP/123456789/IE".
        var queryUrl = path + "/" + uf + "/" + documento + "/" + tipoDoc;
        var response = await Client.GetAsync(queryUrl);
        var retorno = new RespCadastro(new RetornoCad(), new RetornoDfe());
        // The reply is read with System.Text.Json and no catch. A malformed body throws, and a
        // JSON null body returns null, matching the nullable return type.
        using var content = await response.Content.ReadAsStreamAsync();
        retorno = await JsonSerializer.DeserializeAsync<RespCadastro>(content);
        return retorno;
    }
    
    /// <summary>
    /// Uses the same request shape as Enviar, posted to the PdfPreview route. The optional printer
    /// segment and the ASCII encoding of arqIni behave the same way.
    /// </summary>
    public async Task<RetornoDfe> PdfPreview(string cnpjEmitente, string impressora, string arqIni)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;

        var path = UrlBase + "api/nfe/PdfPreview/" + cnpjEmitente;
        if (impressora != "")
            path = path + "/" + impressora;

        var fileContent = System.Text.Encoding.ASCII.GetBytes(arqIni);
        var jsonContent = new
        {
            TipoArq = "ini",
            Conteudo = Convert.ToBase64String(fileContent)
        };

        var response = await Client.PostAsync(path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));

        var retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }

    /// <summary>
    /// Uses the same INI packing as Cce, posted to the XmlPreview route with no printer segment.
    /// </summary>
    public async Task<RetornoDfe> XmlPreview(string cnpjEmitente, string arqIni)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;

        var path = UrlBase + "api/nfe/XmlPreview/" + cnpjEmitente;

        var fileContent = System.Text.Encoding.ASCII.GetBytes(arqIni);
        var jsonContent = new
        {
            TipoArq = "ini",
            Conteudo = Convert.ToBase64String(fileContent)
        };

        var response = await Client.PostAsync(path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));

        var retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }
    
    /// <summary>
    /// Sends the key and optional printer only in the URL of a GET. The key is checked for presence
    /// but not for length.
    /// </summary>
    public async Task<RetornoDfe> Imprimir(string cnpjEmitente, string chave, string impressora = "")
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

		if (cnpjEmitente.Length == 11)
			cnpjEmitente = "000" + cnpjEmitente;

		if (String.IsNullOrEmpty(chave))
            throw new ArgumentException("A chave da NFe ou NFCe não foi informada.");

        var path = UrlBase + "api/nfe/Imprime/" + cnpjEmitente + "/" + chave;
       
        if (impressora != "")
            path = path + "/" + impressora;
        
        var response = await Client.GetAsync(path);

        var retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }

    /// <summary>
    /// Fetches a PDF either by access key or from supplied XML. On success the reply is taken as
    /// raw PDF bytes, not JSON, and the result carries the path of a temp file instead of the
    /// content.
    /// </summary>
    public async Task<RetornoDfe> ObterPdf(string cnpjEmitente, string chaveOuXml)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;
        
        var path = UrlBase + "api/nfe/ObterPdf/" + cnpjEmitente;
        
        var fileContent = System.Text.Encoding.UTF8.GetBytes(chaveOuXml);
        var tipoArq = "xml";
        // A trimmed length of exactly 44 is taken as an access key and sent as TipoArq "str";
        // anything else goes as "xml". The Base64 is made from the untrimmed text, so surrounding
        // spaces are still sent.
        if (chaveOuXml.Trim().Length == 44)
            tipoArq = "str";
        var jsonContent = new
        {
            TipoArq = tipoArq,
            Conteudo = Convert.ToBase64String(fileContent)
        };

        var response = await Client.PostAsync(path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));

        var retorno = new RetornoDfe();
        
        if (response.IsSuccessStatusCode)
        {
            var retPdf = await response.Content.ReadAsByteArrayAsync();
            // A new GUID name keeps separate calls from writing over each other's files in the
            // shared temp folder. The files are not removed here, so the caller owns cleanup.
            var codigo = Guid.NewGuid();
            string pathTemp = Path.GetTempPath();   
            string nomeArquivo = pathTemp + codigo.ToString() + ".pdf";
            try
            {
                File.WriteAllBytes(nomeArquivo, retPdf);
                retorno.Pdf = nomeArquivo;
                retorno.Resultado = DfeResult.Ok;
            }
            catch (Exception ex)
            {
                // A write failure is reported in the result instead of being thrown, with the
                // exception message in XMotivo.
                retorno.Resultado = DfeResult.Falha;
                retorno.XMotivo = ex.Message;
            }
        }
        else
        {
            // On an error status the body is decoded as a JSON RetornoDfe by the shared helper.
            retorno = await ConsisteRetornoConsulta(response);   
        }
        return retorno;
    }

    /// <summary>
    /// Works like ObterPdf, but always sends the key as "str" and saves the bytes as XML.
    /// </summary>
    public async Task<RetornoDfe> ObterXml(string cnpjEmitente, string chave)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;
        
        var path = UrlBase + "api/nfe/ObterXml/" + cnpjEmitente;
        
        var fileContent = System.Text.Encoding.ASCII.GetBytes(chave);
        var tipoArq = "str";
        var jsonContent = new
        {
            TipoArq = tipoArq,
            Conteudo = Convert.ToBase64String(fileContent)
        };

        var response = await Client.PostAsync(path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));

        var retorno = new RetornoDfe();
        
        if (response.IsSuccessStatusCode)
        {
            var retXml = await response.Content.ReadAsByteArrayAsync();
            string pathTemp = Path.GetTempPath();
            // The file name is the key plus "-nfe.xml" in the temp folder, so a repeated call for
            // the same key overwrites the earlier file rather than creating a new one.
            string nomeArquivo = pathTemp + chave + "-nfe.xml";
            try
            {
                File.WriteAllBytes(nomeArquivo, retXml);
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
        {
            retorno = await ConsisteRetornoConsulta(response);   
        }
        return retorno;
    }
    
    /// <summary>
    /// Posts an INI to the AtualizaProtocolo route, packed like Cce. The reply goes through
    /// ConsisteRetornoConsulta.
    /// </summary>
    public async Task<RetornoDfe> AtualizaProtocolo(string cnpjEmitente, string arqIni)
    {
        if (string.IsNullOrEmpty(cnpjEmitente))
            throw new ArgumentException("O CNPJ/Identificação do emitente não foi informado.");

        if (cnpjEmitente.Length == 11)
            cnpjEmitente = "000" + cnpjEmitente;

        var path = UrlBase + "api/nfe/AtualizaProtocolo/" + cnpjEmitente;
      
        var fileContent = System.Text.Encoding.ASCII.GetBytes(arqIni);
        var jsonContent = new
        {
            TipoArq = "ini",
            Conteudo = Convert.ToBase64String(fileContent)
        };

        var response = await Client.PostAsync(path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(jsonContent), System.Text.Encoding.UTF8, "application/json"));

        var retorno = await ConsisteRetornoConsulta(response);

        return retorno;
    }
    
    /// <summary>
    /// Shared decoder for most calls. It reads the body as JSON into RetornoDfe whatever the HTTP
    /// status, so the service's error replies must use that shape too. Any failure while reading or
    /// parsing, such as a non-JSON error page, is caught and returned as RetornoDfe(ex), so callers
    /// get a result object instead of an exception.
    /// </summary>
    public async Task<RetornoDfe> ConsisteRetornoConsulta(HttpResponseMessage response)
    {
        try
        {
            using (var content = await response.Content.ReadAsStreamAsync())
            {
                var retorno = await JsonSerializer.DeserializeAsync<RetornoDfe>(content);
                return retorno;
            }
        }
        catch (Exception ex)
        {
            return new RetornoDfe(ex);
        }
    }
}

/*
 * Holds the fields of one RPS that EnviarRps, PdfPreview and the ReqRps XmlPreview post as JSON.
 * Newtonsoft writes each property under its own name with default settings. Strings that are never
 * set go out as null, and numbers and the DateTime as their defaults. No field is checked on the
 * client side.
 */
namespace DfeClient.NfseClient;

public class ReqRps
{
    /// <summary>
    /// NumeroRps and TomadorEndNumero are ints, while SerieRps and the other codes are strings, so
    /// leading zeros survive only in the string fields.
    /// </summary>
    public int NumeroRps { get; set; }
    public string SerieRps { get; set; }
    public string TipoRps { get; set; }
    public DateTime DataEmissaoRps { get; set; }
    public int NaturezaOperacao { get; set; }
    public string RegimeEspecialTributacao { get; set; }
    public string OptanteSimplesNacional { get; set; }
    public string IncentivadorCultural { get; set; }
    public string ItemListaServico { get; set; }
    public string CodigoCnae { get; set; }
    public string CodigoTributacaoMunicipio { get; set; }
    public string Discriminacao { get; set; }
    public string CodigoMunicipio { get; set; }
    /// <summary>
    /// The monetary fields are decimals and go out as JSON numbers, with no rounding here.
    /// </summary>
    public decimal ValorServicos { get; set; }
    public decimal ValorPis { get; set; }
    public decimal ValorCofins { get; set; }
    public decimal ValorInss { get; set; }
    public decimal ValorIr { get; set; }
    public decimal ValorCsll { get; set; }
    public decimal ValorOutrasRetencoes { get; set; }
    public string IssRetido { get; set; }
    public decimal ValorIss { get; set; }
    public decimal BaseCalculo { get; set; }
    public decimal Aliquota { get; set; }
    public decimal ValorLiquidoNfse { get; set; }
    public decimal ValorIssRetido { get; set; }
    public decimal DescontoCondicionado { get; set; }
    public decimal DescontoIncondicionado { get; set; }
    public string TomadorCpfCnpj { get; set; }
    public string TomadorInscricaoMunicipal { get; set; }
    public string TomadorRazaoSocial { get; set; }
    public string TomadorLogradouro { get; set; }
    public int TomadorEndNumero { get; set; }
    public string TomadorComplemento { get; set; }
    public string TomadorBairro { get; set; }
    public string TomadorCodigoMunicipio { get; set; }
    public string TomadorNomeMunicipio { get; set; }
    public string TomadorUF { get; set; }
    public string TomadorCep { get; set; }
    public string TomadorTelefone { get; set; }
    public string TomadorEmail { get; set; }
}

/// <summary>
/// Pairs a series and a number as strings, both null until set.
/// </summary>
public class ReqSerieNumero
{
    public string Serie { get; set; }
    public string Numero { get; set; }
}

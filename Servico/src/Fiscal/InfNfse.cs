/*
 * Plain data classes forming one tree under InfNfse. The invoice holds the RPS identification, the
 * service with its values, the provider, the taker and the generating body. The provider and the
 * taker each hold an address and a contact. Every nested reference property starts as a new empty
 * instance, so code filling a fresh InfNfse can write straight into deep members such as
 * Servico.Valores.BaseCalculo without creating the parents first. The classes hold no logic: unset
 * strings stay null, numbers stay zero and dates stay DateTime.MinValue.
 */
namespace TortaVio._Util
{
    /// <summary>
    /// Service invoice (NFS-e) data read from its XML tags, for the service-note conversion and
    /// the NFS-e report. It lives here because both the service layer and the program fill it.
    /// </summary>
    public class InfNfse
    {
        /// <summary>
        /// The invoice number is a long, while the RPS number in IdentificacaoRpsNfse.Numero is an
        /// int.
        /// </summary>
        public long Numero { get; set; }
        public string CodigoVerificacao { get; set; }
        /// <summary>
        /// Dates that are never assigned keep the struct default, DateTime.MinValue.
        /// </summary>
        public DateTime DataEmissao { get; set; }
        public IdentificacaoRpsNfse IdentificacaoRps { get; set; } = new IdentificacaoRpsNfse();
        public DateTime DataEmissaoRps { get; set; }
        public int NaturezaOperacao { get; set; }
        public int OptanteSimplesNacional { get; set; }
        public int IncentivadorCultural { get; set; }
        public DateTime Competencia { get; set; }
        public string OutrasInformacoes { get; set; }
        public ServicoNfse Servico { get; set; } = new ServicoNfse();
        public PrestadorServicoNfse PrestadorServico { get; set; } = new PrestadorServicoNfse();
        public TomadorServicoNfse TomadorServico { get; set; } = new TomadorServicoNfse();
        public OrgaoGeradorNfse OrgaoGerador { get; set; } = new OrgaoGeradorNfse();
    }

    public class IdentificacaoRpsNfse
    {
        public int Numero { get; set; }
        public string Serie { get; set; }
        public int Tipo { get; set; }
    }

    public class ServicoNfse
    {
        /// <summary>
        /// A new ServicoNfse starts with its own empty ValoresNfse, so its amounts can be set
        /// without a null check.
        /// </summary>
        public ValoresNfse Valores { get; set; } = new ValoresNfse();
        public string ItemListaServico { get; set; }
        public string DescricaoListaServico { get; set; }
        public string CodigoTributacaoMunicipio { get; set; }
        public string DescricaoTributacaoMunicipio { get; set; }
        public string CodigoNBS { get; set; }
        public string DescricaoNBS { get; set; }
        public string Discriminacao { get; set; }
        public string CodigoMunicipio { get; set; }
        public string NomeMunicipio { get; set; }
    }

    public class ValoresNfse
    {
        /// <summary>
        /// Amounts and the rate are double, so each decimal value is stored as the nearest binary
        /// fraction.
        /// </summary>
        public double ValorServicos { get; set; }
        public double ValorDeducoes { get; set; }
        public double ValorPis { get; set; }
        public double ValorCofins { get; set; }
        public double ValorInss { get; set; }
        public double ValorIr { get; set; }
        public double ValorCsll { get; set; }
        /// <summary>
        /// IssRetido is an integer code, unlike the amounts around it; the withheld amount itself
        /// is ValorIssRetido.
        /// </summary>
        public int IssRetido { get; set; }
        public double ValorIss { get; set; }
        public double ValorIssRetido { get; set; }
        public double ValorOutrasRetencoes { get; set; }
        public double BaseCalculo { get; set; }
        public double Aliquota { get; set; }
        public double ValorLiquidoNfse { get; set; }
        public double DescontoIncondicionado { get; set; }
        public double DescontoCondicionado { get; set; }
    }

    public class EnderecoNfse
    {
        public string Logradouro { get; set; }
        public int Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string CodigoMunicipio { get; set; }
        public string NomeMunicipio { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
    }

    public class ContatoNfse
    {
        public string Telefone { get; set; }
        public string Email { get; set; }
    }

    public class PrestadorServicoNfse
    {
        public IdentificacaoPrestadorNfse IdentificacaoPrestador { get; set; } = new IdentificacaoPrestadorNfse();
        public string RazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        /// <summary>
        /// The provider and the taker each create their own EnderecoNfse and ContatoNfse, so the
        /// two start with separate address and contact objects.
        /// </summary>
        public EnderecoNfse Endereco { get; set; } = new EnderecoNfse();
        public ContatoNfse Contato { get; set; } = new ContatoNfse();
    }

    public class IdentificacaoPrestadorNfse
    {
        public string Cnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }

    public class TomadorServicoNfse
    {
        public IdentificacaoTomadorNfse IdentificacaoTomador { get; set; } = new IdentificacaoTomadorNfse();
        public string RazaoSocial { get; set; }
        public EnderecoNfse Endereco { get; set; } = new EnderecoNfse();
        public ContatoNfse Contato { get; set; } = new ContatoNfse();
    }

    public class IdentificacaoTomadorNfse
    {
        public string CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
    }

    public class OrgaoGeradorNfse
    {
        /// <summary>
        /// Municipality codes are strings here, as in the service and address classes, so any
        /// leading zeros in a code are kept.
        /// </summary>
        public string CodigoMunicipio { get; set; }
        public string Uf { get; set; }
    }
}

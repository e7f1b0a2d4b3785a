/*
 * Models a branch with its registration, fiscal, accounting and mail settings, plus fixed option
 * lists for filling and checking those settings. Both constructors apply the same defaults, many
 * read from Generico, and differ only in where Codigo comes from. The explicit conversion from
 * PessoaAPI builds on the parameterless one. Most option lists come as a display list plus a
 * matching array of accepted codes.
 */
using Modelo.API.V1;
using Modelo._Util;

namespace Modelo.Cadastro
{
  public class Filial
  {
    //Cadastro
    public string Codigo { get; set; }
    /// <summary>
    /// The default code is the first entry of Cores.
    /// </summary>
    public string Cor { get; set; } = "PR";
    public string Nome { get; set; }
    public string NomeFantasia { get; set; }
    public string Status { get; set; }
    public string StatusNome { get; set; }
    public string CodTerritorio { get; set; }
    public string CodGrupoImposto { get; set; }
    public string CodGrupoPreco { get; set; }
    public Endereco Endereco { get; set; } = new();
    public string Estado { get; set; }
    public string CNPJ { get; set; }
    public string InscricaoEstadual { get; set; }
    public string CNAE { get; set; }
    public string NIRE { get; set; }
    public decimal XComissao { get; set; }
    public string RegimeTributario { get; set; }
    public string TipoContribuinte { get; set; }
    public string CodPerfil { get; set; }
    public string TipoNome { get; set; }
    //Financeiro
    public string CodCatCredito { get; set; }
    //Contábil
    public string CodigoContabil { get; set; }
    public CliforEndereco Variante { get; set; }
    //Fiscal
    public string CodPlanoOficial { get; set; }
    public string RazaoFiscal { get; set; }
    public string InscMunicipal { get; set; }
    public string CodigoMunicipio { get; set; }
    public string NomeResponsavel { get; set; }
    public string CodigoResponsavel { get; set; }
    public string CPFResponsavel { get; set; }
    public string CPFContador { get; set; }
    public string NomeContador { get; set; }
    public string EMailFiscal { get; set; }
    public string ControleLote { get; set; } = "S";
    // Complemento
    public decimal XCustoVenda { get; set; }
    public decimal PercSimples { get; set; }
    public DateTime DataValidadePercSimples { get; set; }
    public DateTime DataConstituicao { get; set; }
    public string ContribuinteIPI { get; set; }
    public string ContribuinteST { get; set; }
    public string RegimeTribMunicipal { get; set; }
    public string IncentivadorCultural { get; set; }
    public string Logomarca { get; set; }
    public int CodLogomarca { get; set; } = 0;
    /// <summary>
    /// A public field rather than a property, which both constructors start as an empty list.
    /// </summary>
    public List<FilialEstado> Inscricoes;
    //Email
    public string SMTP { get; set; }
    public string Senha { get; set; }
    public string Porta { get; set; }
    public bool TLS { get; set; }
    public bool SSL { get; set; }
    public string Host { get; set; }
    public string Usuário { get; set; }
    /// <summary>
    /// Builds a branch with the given code. The body repeats the parameterless constructor's, so a
    /// default changed in one must also be changed in the other.
    /// </summary>
    public Filial(string codigoFilial)
    {
      Codigo = codigoFilial;
      Nome = "";
      CNPJ = "";
      InscricaoEstadual = "ISENTO";
      Status = "A";
      StatusNome = "Ativo";

      RazaoFiscal = "";
      CNAE = "";
      InscMunicipal = "";
      CodigoMunicipio = "";
      NomeResponsavel = "";
      CodigoResponsavel = "";
      CPFResponsavel = "";
      CPFContador = "";
      NomeContador = "";
      EMailFiscal = "";
      NIRE = "";

      XCustoVenda = 1m;
      XComissao = 1m;
      PercSimples = 0m;
      // The validity of PercSimples starts 30 years after today's date.
      DataValidadePercSimples = DateTime.Now.AddYears(30).Date;
      DataConstituicao = DateTime.Now.Date;

      // The defaults RegimeTributario "3" and TipoContribuinte "1" are entries of
      // RegimesTributariosValidos and TiposContribuintesValidos.
      RegimeTributario = "3";
      ContribuinteIPI = "N";
      ContribuinteST = "N";
      RegimeTribMunicipal = "";
      IncentivadorCultural = "N";
      Logomarca = "";
      Inscricoes = new List<FilialEstado>();

      NomeFantasia = "";
      // These codes are copied from Generico when the object is built. A later reassignment in
      // Generico does not reach existing branches.
      CodTerritorio = Generico.Territorio;
      CodGrupoImposto = Generico.GrupoImpostos;
      CodGrupoPreco = Generico.GrupoPrecos;
      Estado = "MG";
      // CNPJ, InscricaoEstadual, CNAE, NIRE, XComissao and RegimeTributario were already set
      // above. These later assignments are the ones that take effect, so change both when editing
      // a default.
      CNPJ = "";
      InscricaoEstadual = "ISENTO";
      CNAE = "";
      NIRE = "";
      XComissao = 1m;
      RegimeTributario = "3";
      TipoContribuinte = "1";
      CodPerfil = "1";
      CodCatCredito = Generico.CatCredito;
      CodigoContabil = "";
      Variante = new();
    }

    /// <summary>
    /// Takes Codigo from Comum.CodFilial and otherwise sets the same defaults as the other
    /// constructor.
    /// </summary>
    public Filial()
    {
      Codigo = Comum.CodFilial;
      Nome = "";
      CNPJ = "";
      InscricaoEstadual = "ISENTO";
      Status = "A";
      StatusNome = "Ativo";

      RazaoFiscal = "";
      CNAE = "";
      InscMunicipal = "";
      CodigoMunicipio = "";
      NomeResponsavel = "";
      CodigoResponsavel = "";
      CPFResponsavel = "";
      CPFContador = "";
      NomeContador = "";
      EMailFiscal = "";
      NIRE = "";

      XCustoVenda = 1m;
      XComissao = 1m;
      PercSimples = 0m;
      DataValidadePercSimples = DateTime.Now.AddYears(30).Date;
      DataConstituicao = DateTime.Now.Date;

      RegimeTributario = "3";
      ContribuinteIPI = "N";
      ContribuinteST = "N";
      RegimeTribMunicipal = "";
      IncentivadorCultural = "N";
      Logomarca = "";
      Inscricoes = new List<FilialEstado>();

      NomeFantasia = "";
      CodTerritorio = Generico.Territorio;
      CodGrupoImposto = Generico.GrupoImpostos;
      CodGrupoPreco = Generico.GrupoPrecos;
      Estado = "MG";
      CNPJ = "";
      InscricaoEstadual = "ISENTO";
      CNAE = "";
      NIRE = "";
      XComissao = 1m;
      RegimeTributario = "3";
      TipoContribuinte = "1";
      CodPerfil = "1";
      CodCatCredito = Generico.CatCredito;
      CodigoContabil = "";
      Variante = new();
    }

    /// <summary>
    /// Starts from the parameterless defaults and overwrites only Codigo, Nome and CNPJ, each
    /// trimmed, with a null source value becoming "". A null PessoaAPI throws
    /// NullReferenceException when its members are read.
    /// </summary>
    public static explicit operator Filial(PessoaAPI converter)
    {
      var novo = new Filial();
      novo.Codigo = converter.Codigo?.Trim() ?? "";
      novo.Nome = converter.Nome?.Trim() ?? "";
      novo.CNPJ = converter.CPFCNPJ?.Trim() ?? "";
      return novo;
    }

    /// <summary>
    /// Typed as object but holds (display text, code) tuples. ContribuintesIPIValidos lists the
    /// same codes, so the two must change together.
    /// </summary>
    public static object ContribuintesIPI = new (string, string)[]
      {
        new("Sim", "S"),
        new("Não", "N")
      };
    public static string[] ContribuintesIPIValidos = ["S", "N"];

    public static object ContribuintesST = new (string, string)[]
      {
        new("Sim", "S"),
        new("Não", "N")
      };
    public static string[] ContribuintesSTValidos = ["S", "N"];

    /// <summary>
    /// The constructor defaults, Status "A" with StatusNome "Ativo", match the first pair here.
    /// </summary>
    public static object Statuss = new (string, string)[]
      {
        new("Ativo", "A"),
        new("Inativo", "I")
      };
    public static string[] StatussValidos = ["A", "I"];

    public static object TiposContribuintes = new (string, string)[]
      {
        new("Contribuinte - 1", "1"),
        new("Isento - 2", "2"),
        new("Não Contribuinte - 9", "9")
      };
    public static string[] TiposContribuintesValidos = ["1", "2", "9"];

    public static object RegimesTributarios = new (string, string)[]
      {
        new("Simples - 1", "1"),
        new("Simples Excesso - 2", "2"),
        new("Normal - 3", "3")
      };
    public static string[] RegimesTributariosValidos = ["1", "2", "3"];

    /// <summary>
    /// The empty string is a valid code, labelled Não Informado, and matches the
    /// RegimeTribMunicipal default.
    /// </summary>
    public static object RegimesTribMunicipais = new (string, string)[]
      {
        new("Não Informado", ""),
        new("Microempresa Municipal 1", "1"),
        new("Estimativa 2", "2"),
        new("Sociedade de Profissionais 3", "3"),
        new("Cooperativa 4", "4"),
        new("MEI Simples Nacional 5", "5"),
        new("ME EPP Simples Nacional 6", "6")
      };
    public static string[] RegimesTribMunicipaisValidos = ["", "1", "2", "3", "4", "5", "6"];

    public static object Incentivadores = new (string, string)[]
      {
        new("Sim", "S"),
        new("Não", "N")
      };
    public static string[] IncentivadoresValidos = ["S", "N"];
    /// <summary>
    /// The ControleLote default "S" is one of ControlesLoteValidos.
    /// </summary>
    public static object ControlesLote = new (string, string)[]
      {
        new("Sim", "S"),
        new("Não", "N")
      };
    public static string[] ControlesLoteValidos = ["S", "N"];

    /// <summary>
    /// These Tupla entries put the code first and the label second, the reverse of the tuple lists
    /// above.
    /// </summary>
    public static Tupla[] Cores = [
      new Tupla("PR", "Padrão"),
      new Tupla("AZ", "Azul"),
      new Tupla("CH", "Chocolate"),
      new Tupla("AM", "Amarelo"),
      new Tupla("LA", "Laranja")
    ];
  }
}

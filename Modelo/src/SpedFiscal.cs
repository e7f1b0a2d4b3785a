/*
 * Holds the settings and working state for one SPED Fiscal output: the branch, current note and
 * item, period, header and profile choices, sub-apuração settings, nominal and effective rates,
 * inventory options, accountant data and per-tax values. The constructor sets the branch, note,
 * item, escriturated item and most strings and flags. Imposto, every tax entry and the
 * sub-apuração codes and description stay null, and the six rates stay zero. Each option list
 * pairs an object-typed array of anonymous description-and-code items with a string array holding
 * the same codes.
 */
using System;

namespace Modelo
{
  namespace Fiscal
  {
    public class SpedFiscal
    {
      #region Propriedades
      public Cadastro.Filial Filial { get; set; }
      public Cadastro.MV Nota { get; set; }
      public Cadastro.MVItem Item { get; set; }
      public string Modelo { get; set; }

      public EscrituracaoItem ItemEscriturado { get; set; }

      /// <summary>
      /// Not set by the constructor, unlike the tax entries in SpedContribuicao; this and the tax
      /// entries below stay null until assigned.
      /// </summary>
      public Configuracao.Imposto Imposto { get; set; }
      public Cadastro.MVImposto IPI { get; set; }
      public Cadastro.MVImposto ICMS { get; set; }
      public Cadastro.MVImposto ICMR { get; set; }
      public Cadastro.MVImposto ISS { get; set; }
      public Cadastro.MVImposto PIS { get; set; }
      public Cadastro.MVImposto COFINS { get; set; }
      public Cadastro.MVImposto II { get; set; }
      public Cadastro.MVImposto FCP { get; set; }
      public Cadastro.MVImposto DIFAL { get; set; }
      public Cadastro.MVImposto SIMPLES { get; set; }

      public DateTime DataInicial { get; set; }
      public DateTime DataFinal { get; set; }

      public string Versao { get; set; }
      public string Finalidade { get; set; }
      public string PerfilApresentacao { get; set; }
      public bool SubstitutoTributario { get; set; }
      public bool RegimeEspecial { get; set; }
      /// <summary>
      /// A string, not a bool like the other Gera flags; the constructor sets it to "N".
      /// </summary>
      public string GeraBlocoK { get; set; }
      public bool Gera1600 { get; set; }
      public bool GeraCIAP { get; set; }
      public string Atividade { get; set; }
      public string IndicadorIPI { get; set; }
      public string InscricaoSuframa { get; set; }

      /// <summary>
      /// Only this flag gets a constructor value; the two codes and the description below start
      /// null.
      /// </summary>
      public bool GeraSubApuracaoRet { get; set; }
      public string CodAjusteCreditoRet { get; set; }
      public string CodAjusteEstornoRet { get; set; }
      public string DescricaoComplRet { get; set; }

      /// <summary>
      /// All six rates start at zero, since the constructor leaves them alone.
      /// </summary>
      public decimal AliquotaNominal1 { get; set; }
      public decimal AliquotaNominal2 { get; set; }
      public decimal AliquotaNominal3 { get; set; }
      public decimal AliquotaEfetiva1 { get; set; }
      public decimal AliquotaEfetiva2 { get; set; }
      public decimal AliquotaEfetiva3 { get; set; }

      public bool GeraInventario { get; set; }
      public DateTime DataSaldo { get; set; }
      public string ContaAnalitica { get; set; }

      /// <summary>
      /// Object-typed, so Descricao and Codigo are reachable only through reflection, dynamic or
      /// binding. TiposApuracaoValidos lists the same three codes in another order (C, M, V against
      /// C, V, M); the sets match.
      /// </summary>
      public static object TiposApuracao = new[] {
        new { Descricao = "Custo", Codigo = "C" },
        new { Descricao = "Preço Venda 1", Codigo = "V" },
        new { Descricao = "Custo Médio", Codigo = "M" }
      };
      public static string[] TiposApuracaoValidos = { "C", "M", "V" };

      public static object Perfis = new[] {
        new { Descricao = "A", Codigo = "A" },
        new { Descricao = "B", Codigo = "B" },
        new { Descricao = "C", Codigo = "C" }
      };
      public static string[] PerfisValidos = { "A", "B", "C" };


      public static object Finalidades = new[] {
        new { Descricao = "Original", Codigo = "0" },
        new { Descricao = "Substituição", Codigo = "1" }
      };
      public static string[] FinalidadesValidas = { "0", "1" };

      /// <summary>
      /// No property of this class takes its default from this list or from TiposApuracao.
      /// </summary>
      public static object Terceiros = new[] {
        new { Descricao = "Não Apurar", Codigo = "N" },
        new { Descricao = "Tudo", Codigo = "T" },
        new { Descricao = "Só Próprio", Codigo = "P" }
      };
      public static string[] TerceirosValidos = { "N", "T", "P" };

      /// <summary>
      /// Codes are "M" and "D", while SpedContribuicao uses "0" and "1" for the same two entries;
      /// the default IndicadorIPI is "M".
      /// </summary>
      public static object IndicadoresIPI = new[] {
        new { Descricao = "Mensal", Codigo = "M" },
        new { Descricao = "Decendial", Codigo = "D" }
      };
      public static string[] IndicadoresIPIValidos = { "M", "D" };

      /// <summary>
      /// Each description starts with its own two-digit code; the default Atividade "09" picks the
      /// last entry.
      /// </summary>
      public static object Atividades = new[] {
        new { Descricao = "00 Ind Transformação", Codigo = "00" },
        new { Descricao = "01 Ind Beneficiamento", Codigo = "01" },
        new { Descricao = "02 Ind Montagem", Codigo = "02" },
        new { Descricao = "03 Ind Acondic/Recondic", Codigo = "03" },
        new { Descricao = "04 Ind Renov/Recondic", Codigo = "04" },
        new { Descricao = "05 Equip Ind por Opção", Codigo = "05" },
        new { Descricao = "06 Equip Ind Import Direta", Codigo = "06" },
        new { Descricao = "07 Equip Ind Lei Especif", Codigo = "07" },
        new { Descricao = "08 Equip Ind Outros Motivos", Codigo = "08" },
        new { Descricao = "09 Outros", Codigo = "09" }
      };
      public static string[] AtividadesValidas = { "00", "01", "02", "03", "04", "05", "06", "07", "08", "09" };

      /// <summary>
      /// ContadorCNPJ exists here but not in SpedContribuicao; every accountant field starts empty.
      /// </summary>
      public string ContadorNome { get; set; }
      public string ContadorCPF { get; set; }
      public string ContadorCNPJ { get; set; }
      public string ContadorCRC { get; set; }
      public string ContadorCEP { get; set; }
      public string ContadorEndereco { get; set; }
      public string ContadorNumero { get; set; }
      public string ContadorComplemento { get; set; }
      public string ContadorBairro { get; set; }
      public string ContadorTelefone { get; set; }
      public string ContadorCodMunicipio { get; set; }
      public string ContadorEMail { get; set; }

      public decimal VrOperacaoICMS { get; set; }
      #endregion

      #region Construtor
      public SpedFiscal()
      {
        Filial = new Cadastro.Filial();
        Nota = new Cadastro.MV();
        Item = new Cadastro.MVItem();

        ItemEscriturado = new EscrituracaoItem();
        Modelo = "";
        DataInicial = DateTime.Now.Date;
        DataFinal = DateTime.Now.Date;

        // Versao "003", Finalidade "0" (original) and PerfilApresentacao "A" each sit in their
        // valid array where one exists.
        Versao = "003";
        Finalidade = "0";
        PerfilApresentacao = "A";
        SubstitutoTributario = false;
        RegimeEspecial = false;
        GeraBlocoK = "N";
        Gera1600 = false;
        GeraCIAP = false;
        Atividade = "09";

        GeraSubApuracaoRet = false;

        GeraInventario = false;
        // GeraInventario starts false, while DataSaldo still takes the current date without its
        // time part.
        DataSaldo = DateTime.Now.Date;
        ContaAnalitica = "";
        IndicadorIPI = "M";
        InscricaoSuframa = "";

        ContadorNome = "";
        ContadorCPF = "";
        ContadorCNPJ = "";
        ContadorCRC = "";
        ContadorCEP = "";
        ContadorEndereco = "";
        ContadorNumero = "";
        ContadorComplemento = "";
        ContadorBairro = "";
        ContadorTelefone = "";
        ContadorCodMunicipio = "";
        ContadorEMail = "";

        // Explicit zero, the same value a decimal property already starts with.
        VrOperacaoICMS = 0;
      }
      #endregion
    }
  }
}

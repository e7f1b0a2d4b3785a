/*
 * Holds the settings and working state for one SPED Contribuições output: the branch or branch
 * list, the current note and item, the period, header indicators, accountant data, account codes
 * and per-tax values. The constructor gives most strings a starting value and creates every tax
 * entry and the escriturated item, so those are non-null on a fresh instance. MetodoApropriacao,
 * IndicadorIncidencia, IndicadorTipoContribuicao, ListaCST and FiliaisListaObj are left null. Each
 * option list pairs an object-typed array of anonymous description-and-code items with a string
 * array of the same codes.
 */
using System;
using System.Collections.Generic;

namespace Modelo
{
  namespace Fiscal
  {
    public class SpedContribuicao
    {
      #region Propriedades
      public Cadastro.Filial Filial { get; set; }
      /// <summary>
      /// Defaults to "*" in the constructor; FiliaisListaObj below starts null, so reading it needs
      /// a null check until it is assigned.
      /// </summary>
      public string FiliaisLista { get; set; }
      public List<Cadastro.Filial> FiliaisListaObj { get; set; }
      public Cadastro.MV Nota { get; set; }
      public Cadastro.MVItem Item { get; set; }

      public string Modelo { get; set; }

      public DateTime DataInicial { get; set; }
      public DateTime DataFinal { get; set; }

      public string Versao { get; set; }
      public string Finalidade { get; set; }
      public string ReciboEntrega { get; set; }
      public string IndicadorNaturezaPessoa { get; set; }
      public string MetodoApropriacao { get; set; }
      public string TipoAtividade { get; set; }
      public string IndicadorIncidencia { get; set; }
      public string IndicadorTipoContribuicao { get; set; }
      public string IndicadorIPI { get; set; }
      public bool SoNotasGeramCredito { get; set; }
      public bool GeraBlocoP { get; set; }
      public bool GeraBlocoF { get; set; }
      public string SerieBlocoF { get; set; }

      /// <summary>
      /// Exposed as object, so Descricao and Codigo are reachable only through reflection, dynamic
      /// or data binding; the matching Validas array must list the same codes, here "0" and "1".
      /// </summary>
      public static object Finalidades = new[] {
        new { Descricao = "Original", Codigo = "0" },
        new { Descricao = "Retificadora", Codigo = "1" }
      };
      public static string[] FinalidadesValidas = { "0", "1" };

      /// <summary>
      /// Codes here are "0" and "1", unlike the "M" and "D" SpedFiscal uses for the same two
      /// entries, so a value from one class would not match the other's valid array.
      /// </summary>
      public static object IndicadoresIPI = new[] {
        new { Descricao = "Mensal", Codigo = "0" },
        new { Descricao = "Decendial", Codigo = "1" }
      };
      public static string[] IndicadoresIPIValidos = { "0", "1" };

      public static object MetodosCredito = new[] {
        new { Descricao = "Apropriação Direta", Codigo = "1" },
        new { Descricao = "Rateio Proporcional", Codigo = "2" }
      };
      public static string[] MetodosCreditoValidos = { "1", "2" };

      /// <summary>
      /// Codes are two characters wide; the constructor default "00" matches the first entry.
      /// </summary>
      public static object IndicadoresTipoPessoa = new[] {
        new { Descricao = "Sociedade Empresarial Geral", Codigo = "00" },
        new { Descricao = "Sociedade Cooperativa", Codigo = "01" }
      };
      public static string[] IndicadoresTipoPessoaValidos = { "00", "01" };

      public static object IndicadoresIncindencia = new[] {
        new { Descricao = "Incidência no Regime Não Cumulativo", Codigo = "1" },
        new { Descricao = "Incidência no Regime Cumulativo", Codigo = "2" },
        new { Descricao = "Incidência no Regime Cumulativo e Não Cumulativo", Codigo = "3" }
      };
      public static string[] IndicadoresIncidenciaValidos = { "1", "2", "3" };

      /// <summary>
      /// Codes jump from "4" to "9"; AtividadesValidas lists the same six, and the default
      /// TipoAtividade "0" is the industrial entry.
      /// </summary>
      public static object Atividades = new[] {
        new { Descricao = "Industrial ou Equiparado a Industrial", Codigo = "0" },
        new { Descricao = "Prestador de Serviço", Codigo = "1" },
        new { Descricao = "Atividade de Comércio", Codigo = "2" },
        new { Descricao = "Atividade Financeira", Codigo = "3" },
        new { Descricao = "Atividade Imobiliária", Codigo = "4" },
        new { Descricao = "Outros", Codigo = "9" }
      };
      public static string[] AtividadesValidas = { "0", "1", "2", "3", "4", "9" };

      public string ContadorNome { get; set; }
      public string ContadorCPF { get; set; }
      public string ContadorCRC { get; set; }
      public string ContadorCEP { get; set; }
      public string ContadorEndereco { get; set; }
      public string ContadorNumero { get; set; }
      public string ContadorComplemento { get; set; }
      public string ContadorBairro { get; set; }
      public string ContadorTelefone { get; set; }
      public string ContadorCodMunicipio { get; set; }
      public string ContadorEMail { get; set; }

      public string ContaReceitas { get; set; }
      public string ContaCreditos { get; set; }

      /// <summary>
      /// Not set by the constructor, so it is null on a new instance.
      /// </summary>
      public string ListaCST  { get; set; }

      public string InscricaoSuframa { get; set; }
      public decimal VrOperacaoPIS { get; set; }

      /// <summary>
      /// Created in the constructor along with every tax entry below, so a fresh instance never has
      /// these null.
      /// </summary>
      public EscrituracaoItem ItemEscriturado { get; set; }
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
      #endregion

      #region Construtor
      public SpedContribuicao()
      {
        Filial = new Cadastro.Filial();
        FiliaisLista = "*";
        Nota = new Cadastro.MV();
        Item = new Cadastro.MVItem();

        Modelo = "";
        DataInicial = DateTime.Now.Date;
        DataFinal = DateTime.Now.Date;

        // Versao and the codes below start at values found in their valid arrays: Finalidade "0"
        // is the original filing and TipoAtividade "0" the industrial activity.
        Versao = "003";
        Finalidade = "0";
        ReciboEntrega = "";
        TipoAtividade = "0";

        ContaReceitas = "";
        ContaCreditos = "";

        IndicadorNaturezaPessoa = "00";
        // Starts true while both block flags start false; SerieBlocoF stays empty until set.
        SoNotasGeramCredito = true;
        GeraBlocoP = false;
        GeraBlocoF = false;
        SerieBlocoF = "";
        // Default "0" is the monthly entry in IndicadoresIPI.
        IndicadorIPI = "0";
        InscricaoSuframa = "";

        ContadorNome = "";
        ContadorCPF = "";
        ContadorCRC = "";
        ContadorCEP = "";
        ContadorEndereco = "";
        ContadorNumero = "";
        ContadorComplemento = "";
        ContadorBairro = "";
        ContadorTelefone = "";
        ContadorCodMunicipio = "";
        ContadorEMail = "";

        ItemEscriturado = new EscrituracaoItem();
        IPI = new Cadastro.MVImposto();
        ICMS = new Cadastro.MVImposto();
        ICMR = new Cadastro.MVImposto();
        ISS = new Cadastro.MVImposto();
        PIS = new Cadastro.MVImposto();
        COFINS = new Cadastro.MVImposto();
        II = new Cadastro.MVImposto();
        FCP = new Cadastro.MVImposto();
        DIFAL = new Cadastro.MVImposto();
        SIMPLES = new Cadastro.MVImposto();

        // Explicit, though a decimal property already starts at zero.
        VrOperacaoPIS = 0;
      }
      #endregion
    }
  }
}

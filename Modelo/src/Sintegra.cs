/*
 * Gathers the parameters of one Sintegra file run: the branch, the current note and item, per-tax
 * values, the period, the layout choices and which optional record types to emit. The constructor
 * fills the branch, note, item, dates and choices. Imposto and every tax entry stay null until a
 * caller assigns them. Each choice list is an array of anonymous description-and-code objects
 * typed as object, paired with a string array holding the same codes for checking.
 */
using System;

namespace Modelo
{
  namespace Fiscal
  {
    public class Sintegra
    {
      #region Propriedades
      public Cadastro.Filial Filial { get; set; }
      public Cadastro.MV Nota { get; set; }
      public Cadastro.MVItem Item { get; set; }
      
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
      public string Padrao { get; set; }
      public string Finalidade { get; set; }
      public bool GeraTipo55 { get; set; }
      public bool GeraTipo57 { get; set; }
      public bool GeraTipo60I { get; set; }
      public bool GeraTipo74 { get; set; }

      public DateTime DataSaldo { get; set; }

      public string Modelo { get; set; }

      public decimal VrOperacaoICMS { get; set; }


      /// <summary>
      /// Typed as object, so Descricao and Codigo are reachable only through reflection, dynamic or
      /// data binding; keep TiposPadraoValidos in step when adding an entry.
      /// </summary>
      public static object TiposPadrao = new[] {
        new { Descricao = "Operações Interestaduais - Somente com Substituição Tributária", Codigo = "1" },
        new { Descricao = "Operações Interestaduais com ou sem Substituição Tributária", Codigo = "2" },
        new { Descricao = "Totalidade das Operações", Codigo = "3" }
      };
      public static string[] TiposPadraoValidos = { "1", "2", "3" };

      public static object TiposFinalidade = new[] {
        new { Descricao = "Normal", Codigo = "1" },
        new { Descricao = "Retificação Total: Subs. Total de Inf. prestadas pelo Contribuinte ref. a este período", Codigo = "2" },
        new { Descricao = "Desfazimento: Informações refententes a Operações/Prestações não Efetivadas", Codigo = "3" }
      };
      public static string[] TiposFinalidadesValidos = { "1", "2", "3" };

      #endregion

      #region Construtor
      public Sintegra()
      {
        Filial = new Cadastro.Filial();
        Nota = new Cadastro.MV();
        Item = new Cadastro.MVItem();

        DataInicial = DateTime.Now.Date;
        DataFinal = DateTime.Now.Date;
        // "3" picks the whole set of operations and "1" the normal purpose; both appear in their
        // valid-code arrays.
        Padrao = "3";
        Finalidade = "1";
        GeraTipo55 = false;
        GeraTipo57 = false;
        GeraTipo60I = false;
        GeraTipo74 = false;

        DataSaldo = DateTime.Now.Date;
        Modelo = "01";
      }
      #endregion
    }
  }

}

/*
 * Carries the data of one tax payment slip: branch, tax type, obligation codes, state, reference
 * month, due date, revenue code, process details, free text and amount. Every string starts empty,
 * and both dates start at the day the instance was built, with no time part. A shared table lists
 * the obligation codes with their labels.
 */
using System;

namespace Modelo
{
  namespace Fiscal
  {
    public class LFGuiaImposto
    {
      #region Propriedades

      public string Filial { get; set; } = "";

      public string TipoImposto { get; set; } = "";
      public string CodObrigacoes { get; set; } = "";

      /// <summary>
      /// Shared by every instance; each label repeats its code at the front, so code "005" reads as
      /// "005 - Antecipação tributária".
      /// </summary>
      public static Cadastro.Tupla[] CodigoObrigacao = {
        new Cadastro.Tupla("000", "000 - ICMS a recolher"),
        new Cadastro.Tupla("001", "001 - ICMS da substituição tributária pelas entradas"),
        new Cadastro.Tupla("002", "002 - ICMS da substituição tributária pelas saídas para o Estado"),
        new Cadastro.Tupla("003", "003 - Antecipação do diferencial de alíquotas do ICMS"),
        new Cadastro.Tupla("004", "004 - Antecipação do ICMS da importação"),
        new Cadastro.Tupla("005", "005 - Antecipação tributária"),
        new Cadastro.Tupla("006", "006 - ICMS resultante da alíquota adicional dos itens incluídos no Fundo de Combate à Pobreza"),
        new Cadastro.Tupla("090", "090 - Outras obrigações do ICMS"),
        new Cadastro.Tupla("999", "999 - ICMS da substituição tributária pelas saídas para outro Estado"),
      };

      public string UF { get; set; } = "";
      /// <summary>
      /// DateTime.Now.Date is read on each construction, so instances made on different days get
      /// different defaults.
      /// </summary>
      public DateTime MesRef { get; set; } = DateTime.Now.Date;
      public DateTime DataVencto { get; set; } = DateTime.Now.Date;
      public string CodReceita { get; set; } = "";
      public string NumProcesso { get; set; } = "";
      public string IndProcesso { get; set; } = "";
      public string DescProcesso { get; set; } = "";
      public string TxtComplementar { get; set; } = "";
      decimal valorObrig;
      public decimal ValorObrig { get { return valorObrig; } set { valorObrig = value; } }

      #endregion
    }
  }

}

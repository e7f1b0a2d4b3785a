/*
 * Holds one row of a tabulated report: identifiers, a date, totals and percentages, two sets of
 * value, weight and average price, goal fields, a per-day breakdown and a 40-slot value array.
 * Every member is plain storage with a zero or empty default. Nothing here computes PercValor,
 * Acumulado or the evolution fields, and nothing links Dia01 to Dia31 with Valores, so the code
 * that fills a row must set them consistently.
 */
using System;

namespace Modelo.Subclasses
{
   public class CurvaABC
   {
      public string Id { get; set; } = "";
      public string Nome { get; set; } = "";
      /// <summary>
      /// Defaults to midnight of the local date when the row is created, so two rows built either
      /// side of midnight get different dates.
      /// </summary>
      public DateTime Data { get; set; } = DateTime.Now.Date;
      /// <summary>
      /// Each decimal property below wraps an explicit backing field set to 0. To callers this
      /// behaves the same as an auto-property.
      /// </summary>
      private decimal valor = 0;
      public decimal Valor { get {return valor;} set {valor = value;} }
      private decimal percValor = 0;
      public decimal PercValor { get {return percValor;} set {percValor = value;} }
      private decimal acumulado = 0;
      public decimal Acumulado { get {return acumulado;} set {acumulado = value;} }
      private decimal percAcumulado = 0;
      public decimal PercAcumulado { get {return percAcumulado;} set {percAcumulado = value;} }
      private decimal outroValor = 0;
      public decimal OutroValor { get {return outroValor;} set {outroValor = value;} }
      /// <summary>
      /// The suffixes 1 and 2 group value, weight and average price into two sets. PrecoMedio1 is
      /// stored, not computed from Valor1 and Peso1, so a zero Peso1 causes no division here.
      /// </summary>
      private decimal valor1 = 0;
      public decimal Valor1 { get {return valor1;} set {valor1 = value;} }
      private decimal peso1 = 0;
      public decimal Peso1 { get {return peso1;} set {peso1 = value;} }
      private decimal precoMedio1 = 0;
      public decimal PrecoMedio1 { get {return precoMedio1;} set {precoMedio1 = value;} }
      private decimal valor2 = 0;
      public decimal Valor2 { get {return valor2;} set {valor2 = value;} }
      private decimal peso2 = 0;
      public decimal Peso2 { get {return peso2;} set {peso2 = value;} }
      private decimal precoMedio2 = 0;
      public decimal PrecoMedio2 { get {return precoMedio2;} set {precoMedio2 = value;} }
      /// <summary>
      /// Stored as given; no change between the two sets is calculated in this class.
      /// </summary>
      private decimal evolucaoValor = 0;
      public decimal EvolucaoValor { get {return evolucaoValor;} set {evolucaoValor = value;} }
      private decimal evolucaoPeso = 0;
      public decimal EvolucaoPeso { get {return evolucaoPeso;} set {evolucaoPeso = value;} }
      /// <summary>
      /// Meta and MetaPercentual are independent, and changing one leaves the other as it was.
      /// </summary>
      private decimal meta = 0;
      public decimal Meta { get {return meta;} set {meta = value;} }
      private decimal metaPercentual = 0;
      public decimal MetaPercentual { get {return metaPercentual;} set {metaPercentual = value;} }
      /// <summary>
      /// Defaults to 0, so rows not given an explicit Ordem all tie when sorted by it.
      /// </summary>
      public int Ordem { get; set; } = 0;
      /// <summary>
      /// Empty by default; no value is checked or interpreted here.
      /// </summary>
      public string Totalizador { get; set; } = "";
      /// <summary>
      /// A public field rather than a property, created with 40 zero elements per row. Valid
      /// indexes are 0 to 39, and any other index throws IndexOutOfRangeException. The field can be
      /// reassigned, so its length is 40 only until a caller replaces the array.
      /// </summary>
      public decimal[] Valores = new decimal[40];
      /// <summary>
      /// Dia01 to Dia31 are thirty-one separate properties with no array behind them and no link to
      /// Valores. Reaching one by day number needs a switch or a lookup by property name.
      /// </summary>
      private decimal dia01 = 0;
      public decimal Dia01 { get {return dia01;} set {dia01 = value;} }
      private decimal dia02 = 0;
      public decimal Dia02 { get {return dia02;} set {dia02 = value;} }
      private decimal dia03 = 0;
      public decimal Dia03 { get {return dia03;} set {dia03 = value;} }
      private decimal dia04 = 0;
      public decimal Dia04 { get {return dia04;} set {dia04 = value;} }
      private decimal dia05 = 0;
      public decimal Dia05 { get {return dia05;} set {dia05 = value;} }
      private decimal dia06 = 0;
      public decimal Dia06 { get {return dia06;} set {dia06 = value;} }
      private decimal dia07 = 0;
      public decimal Dia07 { get {return dia07;} set {dia07 = value;} }
      private decimal dia08 = 0;
      public decimal Dia08 { get {return dia08;} set {dia08 = value;} }
      private decimal dia09 = 0;
      public decimal Dia09 { get {return dia09;} set {dia09 = value;} }
      private decimal dia10 = 0;
      public decimal Dia10 { get {return dia10;} set {dia10 = value;} }
      private decimal dia11 = 0;
      public decimal Dia11 { get {return dia11;} set {dia11 = value;} }
      private decimal dia12 = 0;
      public decimal Dia12 { get {return dia12;} set {dia12 = value;} }
      private decimal dia13 = 0;
      public decimal Dia13 { get {return dia13;} set {dia13 = value;} }
      private decimal dia14 = 0;
      public decimal Dia14 { get {return dia14;} set {dia14 = value;} }
      private decimal dia15 = 0;
      public decimal Dia15 { get {return dia15;} set {dia15 = value;} }
      private decimal dia16 = 0;
      public decimal Dia16 { get {return dia16;} set {dia16 = value;} }
      private decimal dia17 = 0;
      public decimal Dia17 { get {return dia17;} set {dia17 = value;} }
      private decimal dia18 = 0;
      public decimal Dia18 { get {return dia18;} set {dia18 = value;} }
      private decimal dia19 = 0;
      public decimal Dia19 { get {return dia19;} set {dia19 = value;} }
      private decimal dia20 = 0;
      public decimal Dia20 { get {return dia20;} set {dia20 = value;} }
      private decimal dia21 = 0;
      public decimal Dia21 { get {return dia21;} set {dia21 = value;} }
      private decimal dia22 = 0;
      public decimal Dia22 { get {return dia22;} set {dia22 = value;} }
      private decimal dia23 = 0;
      public decimal Dia23 { get {return dia23;} set {dia23 = value;} }
      private decimal dia24 = 0;
      public decimal Dia24 { get {return dia24;} set {dia24 = value;} }
      private decimal dia25 = 0;
      public decimal Dia25 { get {return dia25;} set {dia25 = value;} }
      private decimal dia26 = 0;
      public decimal Dia26 { get {return dia26;} set {dia26 = value;} }
      private decimal dia27 = 0;
      public decimal Dia27 { get {return dia27;} set {dia27 = value;} }
      private decimal dia28 = 0;
      public decimal Dia28 { get {return dia28;} set {dia28 = value;} }
      private decimal dia29 = 0;
      public decimal Dia29 { get {return dia29;} set {dia29 = value;} }
      private decimal dia30 = 0;
      public decimal Dia30 { get {return dia30;} set {dia30 = value;} }
      private decimal dia31 = 0;
      public decimal Dia31 { get {return dia31;} set {dia31 = value;} }
   }
}

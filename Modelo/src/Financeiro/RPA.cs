/*
 * A record tied to a supplier, with its dates, authorization, total value, service value and
 * advance. It also holds the bases, percentages, rates and amounts for IR, INSS, SEST, AP and ISS.
 * Every figure is stored as set; nothing here derives one value from another.
 */
using System;

namespace Modelo.Financeiro
{
	public class RPA
	{
		public int Numero { get; set; }
		public string CodFornecedor { get; set; }
		public string NomeFornecedor { get; set; }
		public int NumLanCaixa { get; set; }
		public string Situacao { get; set; }
		public string SituacaoNome { get; set; }
		public DateTime Data { get; set; }
		public DateTime DataCompetencia { get; set; }
		public DateTime DataPrevista { get; set; }
		public string Autorizacao { get; set; }
		public decimal Valor { get; set; }
		public decimal VrServico { get; set; }
		public decimal Adiantamento { get; set; }
		public decimal BaseIR { get; set; }
		public decimal PercBaseIR { get; set; }
		public decimal VrIR { get; set; }
		public decimal VrINSS { get; set; }
		public decimal PercBaseINSS { get; set; }
		public decimal Dependentes { get; set; }
		public decimal VrDedDep { get; set; }
		public decimal AliqINSS { get; set; }
		public decimal PercBaseSEST { get; set; }
		public decimal AliqSEST { get; set; }
		public decimal VrSEST { get; set; }
		public decimal BaseAP { get; set; }
		public decimal VrAP { get; set; }
		public decimal AliqAP { get; set; }
		public decimal PercBaseAP { get; set; }
		public decimal PercBaseISS { get; set; }
		public decimal AliqISS { get; set; }
		public decimal VrISS { get; set; }

		/// <summary>
		/// Sets every member except SituacaoNome and AliqAP; SituacaoNome stays null, and AliqAP
		/// keeps decimal's default of zero.
		/// </summary>
		public RPA()
		{
			Numero = 0;
			CodFornecedor = "";
			NomeFornecedor = "";
			NumLanCaixa = 0;
			Situacao = "A";
			// These three dates take DateTime.Now with its time of day, not just the date.
			Data = DateTime.Now;
			DataCompetencia = DateTime.Now;
			DataPrevista = DateTime.Now;
			Autorizacao = "";
			Valor = decimal.Zero;
			VrServico = decimal.Zero;
			Adiantamento = decimal.Zero;
			BaseIR = decimal.Zero;
			PercBaseIR = decimal.Zero;
			VrIR = decimal.Zero;
			VrINSS = decimal.Zero;
			PercBaseINSS = decimal.Zero;
			// Dependentes is a decimal like the money fields and starts at zero.
			Dependentes = decimal.Zero;
			VrDedDep = decimal.Zero;
			AliqINSS = decimal.Zero;
			PercBaseSEST = decimal.Zero;
			AliqSEST = decimal.Zero;
			VrSEST = decimal.Zero;
			BaseAP = decimal.Zero;
			VrAP = decimal.Zero;

			PercBaseAP = decimal.Zero;
			PercBaseISS = decimal.Zero;
			AliqISS = decimal.Zero;
			VrISS = decimal.Zero;
		}

	}
}

/*
 * A flat row describing a financial account for a panel view, with each code next to its display
 * name. Converte copies the row field by field into a new Conta. On the way it moves flat values
 * into Conta's nested Clifor, Especie and Natureza objects and renames a few fields.
 */
using System;
using Modelo.Cadastro;

namespace Modelo.Financeiro
{
	public class ContaPainel
	{
		public int Numero { get; set; } = 0;
		public string NumeroExterno { get; set; } = "";
		public string CliforCodigo { get; set; } = "";
		public string CliforNome { get; set; } = "";
		public string FilialNome { get; set; } = "";
		private decimal _Valor = decimal.Zero;
		public decimal Valor { get { return _Valor; } set { _Valor = value; } }

		/// <summary>
		/// Initializers run for each new instance, so each date here starts at the day the object
		/// was built, with the time of day cut off.
		/// </summary>
		public DateTime DataVencimento { get; set; } = DateTime.Now.Date;
		public DateTime DataEmissao
		{
			get; set;
		} = DateTime.Now.Date;
		public int Atraso { get; set; } = 0;
		/// <summary>
		/// LiberacaoNome starts with the same "S" as the code, and both Motivo and MotivoNome start
		/// as "Aberta".
		/// </summary>
		public string Liberacao { get; set; } = "S";
		public string LiberacaoNome { get; set; } = "S";
		public string Situacao { get; set; } = "A";
		public string SituacaoNome { get; set; } = "Aberta";
		public string MotivoNome { get; set; } = "Aberta";
		public string Motivo { get; set; } = "Aberta";
		public string Posicao { get; set; } = "A";
		public string PosicaoNome { get; set; } = "Carteira";
		public string CarteiraNome { get; set; } = "";
		public string Carteira { get; set; } = Generico.Carteira;
		public string Nota { get; set; } = "";
		public string EspecieNome { get; set; } = "";
		public string Especie { get; set; } = "";
		public int Prazo { get; set; } = 0;
		public string NaturezaNome { get; set; } = "";
		public string Natureza { get; set; } = "";
		public DateTime DataPagamento { get; set; } = DateTime.Now.Date;
		/// <summary>
		/// This nullable date starts at today's date, while the two other nullable dates below
		/// start as null.
		/// </summary>
		public DateTime? DataPagamentoNull { get; set; } = DateTime.Now.Date;
		private decimal _VrCorrigido = decimal.Zero;
		public decimal VrCorrigido { get => _VrCorrigido; set => _VrCorrigido = value; }

		private decimal _VrPago = decimal.Zero;
		public decimal VrPago { get => _VrPago; set => _VrPago = value; }
		public int Parcela { get; set; } = 1;
		public DateTime DataUltimaCobranca { get; set; } = DateTime.Now.Date;
		private DateTime? _DataUltimaCobrancaNull = null;
		public DateTime? DataUltimaCobrancaNull { get => _DataUltimaCobrancaNull; set => _DataUltimaCobrancaNull = value; }

		public DateTime DataUltimaCartaCobranca { get; set; } = DateTime.Now.Date;
		private DateTime? _DataUltimaCartaCobrancaNull = null;
		public DateTime? DataUltimaCartaCobrancaNull { get => _DataUltimaCartaCobrancaNull; set => _DataUltimaCartaCobrancaNull = value; }
		public string FlagEmitido { get; set; } = "N";
		public string Texto { get; set; } = "";
		public string Marcada { get; set; } = "N";

		/// <summary>
		/// base() here is the object constructor, so all state comes from the initializers.
		/// </summary>
		public ContaPainel() : base() { }

		/// <summary>
		/// Builds a new Conta on each call and only reads the source; FilialNome,
		/// DataUltimaCobrancaNull and DataUltimaCartaCobrancaNull are never read, so their values
		/// do not reach the result.
		/// </summary>
		public static Conta Converte(ContaPainel contaPainel)
		{
			Conta conta = new Conta();

			conta.Numero = contaPainel.Numero;
			conta.NumExterno = contaPainel.NumeroExterno;
			// Writes into members of the new Conta's Clifor object, so that object comes from
			// Conta's own construction.
			conta.Clifor.Codigo = contaPainel.CliforCodigo;
			conta.Clifor.Nome = contaPainel.CliforNome;
			conta.Valor = contaPainel.Valor;
			conta.DataVencimento = contaPainel.DataVencimento;
			conta.DataEmissao = contaPainel.DataEmissao;
			conta.Atraso = contaPainel.Atraso;
			conta.Liberacao = contaPainel.Liberacao;
			conta.LiberacaoNome = contaPainel.LiberacaoNome;
			conta.Situacao = contaPainel.Situacao;
			conta.SituacaoNome = contaPainel.SituacaoNome;
			conta.MotivoNome = contaPainel.MotivoNome;
			conta.Motivo = contaPainel.Motivo;
			conta.Posicao = contaPainel.Posicao;
			conta.PosicaoNome = contaPainel.PosicaoNome;
			conta.CarteiraNome = contaPainel.CarteiraNome;
			// Several names change between the two types: NumeroExterno becomes NumExterno,
			// Carteira becomes CodCarteira, Especie becomes Especie.Codigo and Natureza becomes
			// Natureza.Id.
			conta.CodCarteira = contaPainel.Carteira;
			conta.Nota = contaPainel.Nota;
			conta.Especie.Nome = contaPainel.EspecieNome;
			conta.Especie.Codigo = contaPainel.Especie;
			conta.Prazo = contaPainel.Prazo;
			conta.Natureza.Nome = contaPainel.NaturezaNome;
			conta.Natureza.Id = contaPainel.Natureza;
			conta.DataPagamento = contaPainel.DataPagamento;
			// Both the plain and the nullable payment dates are copied, so a null value here stays
			// null in the Conta.
			conta.DataPagamentoNull = contaPainel.DataPagamentoNull;
			conta.VrPago = contaPainel.VrPago;
			// The corrected amount is kept in its own field, apart from VrPago.
			conta.VrCorrigido = contaPainel.VrCorrigido;
			conta.Parcela = contaPainel.Parcela;
			conta.DataUltimaCobranca =contaPainel.DataUltimaCobranca;
			conta.DataUltimaCartaCobranca = contaPainel.DataUltimaCartaCobranca;
			conta.FlagEmitido= contaPainel.FlagEmitido;
			conta.Texto = contaPainel.Texto;
			conta.Marcada = contaPainel.Marcada;



			return conta;
		}
	}
}

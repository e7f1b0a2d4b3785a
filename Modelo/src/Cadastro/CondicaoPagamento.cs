/*
 * Payment terms and their installments. CondicaoPagamento holds the header rates, amounts and
 * status, with its rows in Parcelas. Each CondicaoPagamentoParcela holds its counting rule, days,
 * rates, carteira, especie and amounts. Codes and display names are separate properties, and the
 * static Tupla arrays list the allowed code/label pairs, so changing a code should also update the
 * matching name.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Cadastro
{
    public class CondicaoPagamento
    {
        /// <summary>
        /// Codigo starts from Generico.CPG, not an empty string.
        /// </summary>
        public string Codigo { get; set; } = Generico.CPG;
        public string Nome { get; set; } = "";
        public string Tipo { get; set; } = "P";
        public string TipoNome { get; set; } = "Parcelada";
        public decimal PercNegociacao { get; set; } = 0;
        public decimal PercEntrada { get; set; } = 0;
        public decimal VrEntrada { get; set; } = 0;
        public Int32 NumPrestacoes { get; set; } = 0;
        public Int32 DiaVencimento { get; set; } = 1;
        public decimal TaxaCredito { get; set; } = 0;
        /// <summary>
        /// XComissao defaults to 1, not 0, here and on each installment.
        /// </summary>
        public decimal XComissao { get; set; } = 1;
        public decimal ValorMinimo { get; set; } = 0;
        public String Status { get; set; } = "A";
        public String StatusNome { get; set; } = "Ativa";
        public static Tupla[] Statuss = [new Tupla("A", "Ativo"), new Tupla("I", "Inativo")];
        public static Tupla[] Tipos = [new Tupla("P", "Parcelada"), new Tupla("F", "Financiamento"), new Tupla("L", "Livre de Débito"), new Tupla("E", "Expressa")];
        /// <summary>
        /// Starts as a one-element array holding 0.
        /// </summary>
        public Int32[] CondicaoExpressa { get; set; } = new Int32[1];
        public decimal ValorDebito { get; set; } = 0;
        public decimal Adiantamentos { get; set; } = 0;
        public decimal ValorDespesaFinanceira { get; set; } = 0;
        public decimal PercDespesaFinanceira { get; set; } = 0;
        public decimal CustoBoleto { get; set; } = 0;
        public decimal TaxaAdministrativa { get; set; } = 0;
        public Int32 DiasRepasse { get; set; } = 0;
        /// <summary>
        /// DateTime.Now.Date is read when each object is created, so objects built on different
        /// days get different default dates.
        /// </summary>
        public DateTime DataBase { get; set; } = DateTime.Now.Date;
        /// <summary>
        /// Parcelas is a public field rather than a property, so serializers or binders that handle
        /// only properties skip it. It starts empty, not null.
        /// </summary>
        public List<CondicaoPagamentoParcela> Parcelas = [];
        
        public CondicaoPagamento()
        {
        }
    }
    public class CondicaoPagamentoParcela
    {
        /// <summary>
        /// CodCPG, Parcela and ParcelaInt are independent; this class derives none of them from
        /// another.
        /// </summary>
        public string CodCPG { get; set; } = "";
        public string Parcela { get; set; } = "";
        public int ParcelaInt { get; set; } = 0;
        public string FormaContagem { get; set; } = "EM";
        public string FormaContagemNome { get; set; } = "Dias da Emissão";
        public static Tupla[] FormasContagens = new Tupla[]
        {
            new Tupla("EM", "Dias da Data de Emissão"),
            new Tupla("FM", "Dias Fora o Mês"),
            new Tupla("FQ", "Dias Fora a Qinzena")
        };
        public Int32 Dias { get; set; } = 0;
        public decimal Taxa { get; set; } = 0;
        public decimal Variacao { get; set; } = 0;
        public DateTime DataFixa { get; set; } = DateTime.Now.Date;
        public string FlagPaga { get; set; } = "N";
        public string FlagPagaNome { get; set; } = "Não";
        public static Tupla[] FlagPagas = new Tupla[]
        {
            new Tupla("N", "Gerada Aberta"),
            new Tupla("S", "Gerada Quitada")
        };

        /// <summary>
        /// Declared nullable but initialized, so a fresh installment has a Carteira and an Especie.
        /// </summary>
        public Carteira? Carteira { get; set; } = new Carteira();
        public Especie? Especie { get; set; } = new Especie();
        public decimal XComissao { get; set; } = 1;
        public decimal DescIncondicional { get; set; } = 0;
        public Int32 DiasPermanencia { get; set; } = 0;
        public decimal PercJuros { get; set; } = 0;
        public decimal TaxaAdminist { get; set; } = 0;
        public decimal PercMulta { get; set; } = 0;
        public string Indice { get; set; } = "";
        public string FormaReajuste { get; set; } = "NN";
        public string FormaReajusteNome { get; set; } = "Não Indexada";
        public static Tupla[] FormasReajustes = new Tupla[]
        {
            new Tupla("NN", "Não Indexad"),
            new Tupla("SF", "Indexada no Faturamento"),
            new Tupla("SP", "Indexada no Pagamento")
        };

        public DateTime Data { get; set; } = DateTime.Now.Date;
        /// <summary>
        /// Valor, ValorBruto and ValorComissao are stored values; this class computes none of them.
        /// </summary>
        public decimal Valor { get; set; } = 0;
        public decimal ValorBruto { get; set; } = 0;
        public decimal ValorComissao { get; set; } = 0;
        public string Bandeira { get; set; } = "";
        public CondicaoPagamentoParcela()
        {
        }
    }
}

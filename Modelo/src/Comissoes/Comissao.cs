/*
 * Flat record of commission figures whose properties only store values: no setter computes, checks
 * or links anything, so totals and percentages stay as the caller sets them. It gathers the item
 * values (Quantidade, Desconto, Acrescimo, VrUnitario), account, installment and order ids,
 * customer and payment text, and, for each of Frete, Bonus, Meta and Desafio, an amount, a
 * percentage and a commission value. Fields start at zero or empty, and Vendedor and Categoria
 * start as fresh objects.
 */
using System;
using Modelo.Cadastro;

namespace Modelo.Comissoes
{
    public class Comissao
    {
        public bool Existe { get; set; } = false;
        public long Id { get; set; } = 0;
        /// <summary>
        /// Unlike Balanco.Data, this default keeps the time of day from DateTime.Now, taken when
        /// the object is constructed.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.Now;
        public string CodFilial { get; set; } = "";
        public string NomeFilial { get; set; } = "";
        /// <summary>
        /// Kept as plain strings apart from the Vendedor object below; nothing here keeps the two
        /// in step.
        /// </summary>
        public string CodVendedor { get; set; } = "";
        public string NomeVendedor { get; set; } = "";
        public string EmailVendedor { get; set; } = "";
        public long IdMVItem { get; set; } = 0;
        public string CodProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        /// <summary>
        /// Decimal backing fields hold exact base-ten values, so sums of money do not pick up
        /// binary rounding error.
        /// </summary>
        private decimal quantidade = decimal.Zero;
        public decimal Quantidade { get { return quantidade; } set { quantidade = value; } }
        private decimal desconto = decimal.Zero;
        public decimal Desconto { get { return desconto; } set { desconto = value; } }
        private decimal acrescimo = decimal.Zero;
        public decimal Acrescimo { get { return acrescimo; } set { acrescimo = value; } }
        private decimal vrUnitario = decimal.Zero;
        public decimal VrUnitario { get { return vrUnitario; } set { vrUnitario = value; } }
        /// <summary>
        /// Like the other ids, these default to zero, which this class cannot tell apart from an
        /// assigned zero.
        /// </summary>
        public long IdConta { get; set; } = 0;
        public int ParcelaConta { get; set; } = 0;
        public long IdPedido { get; set; } = 0;
        private decimal vrBase = decimal.Zero;
        public decimal VrBase { get { return vrBase; } set { vrBase = value; } }
        private decimal vrPedido = decimal.Zero;
        public decimal VrPedido { get { return vrPedido; } set { vrPedido = value; } }
        /// <summary>
        /// No scale is fixed for Percentual or the other percentage fields; whether 5 means five
        /// percent or five hundred percent is up to the code that fills them.
        /// </summary>
        private decimal percentual = decimal.Zero;
        public decimal Percentual { get { return percentual; } set { percentual = value; } }
        public string CodRegra { get; set; } = "";
        public string Nota { get; set; } = "";
        public string CodigoCliente { get; set; } = "";
        public string RazaoSocialCliente { get; set; } = "";
        public string NomeFantasiaCliente { get; set; } = "";
        public string CondicaoPagamento { get; set; } = "";
        public string TipoProduto { get; set; } = "";
        /// <summary>
        /// VrComissao is not derived from VrBase and Percentual; for example, VrBase 200 and
        /// Percentual 5 leave it at 0 until it is set.
        /// </summary>
        private decimal vrComissao = decimal.Zero;
        public decimal VrComissao { get { return vrComissao; } set { vrComissao = value; } }
        public Vendedor Vendedor { get; set; } = new Vendedor();
        public ProdutoCategoria Categoria { get; set; } = new ProdutoCategoria();
        private decimal venda = decimal.Zero;
        public decimal Venda { get { return venda; } set { venda = value; } }
        private decimal devolucao = decimal.Zero;
        public decimal Devolucao { get { return devolucao; } set { devolucao = value; } }
        private decimal comissaoVenda = decimal.Zero;
        public decimal ComissaoVenda { get { return comissaoVenda; } set { comissaoVenda = value; } }
        /// <summary>
        /// Frete, Bonus, Meta and Desafio each follow the same trio of amount, percentage and
        /// commission value, all independent stored decimals.
        /// </summary>
        private decimal frete = decimal.Zero;
        public decimal Frete { get { return frete; } set { frete = value; } }
        private decimal percentualFrete = decimal.Zero;
        public decimal PercentualFrete { get { return percentualFrete; } set { percentualFrete = value; } }
        private decimal comissaoFrete = decimal.Zero;
        public decimal ComissaoFrete { get { return comissaoFrete; } set { comissaoFrete = value; } }
        private decimal bonus = decimal.Zero;
        public decimal Bonus { get { return bonus; } set { bonus = value; } }
        private decimal percentualBonus = decimal.Zero;
        public decimal PercentualBonus { get { return percentualBonus; } set { percentualBonus = value; } }
        private decimal comissaoBonus = decimal.Zero;
        public decimal ComissaoBonus { get { return comissaoBonus; } set { comissaoBonus = value; } }
        private decimal meta = decimal.Zero;
        public decimal Meta { get { return meta; } set { meta = value; } }
        private decimal percentualMeta = decimal.Zero;
        public decimal PercentualMeta { get { return percentualMeta; } set { percentualMeta = value; } }
        private decimal comissaoMeta = decimal.Zero;
        public decimal ComissaoMeta { get { return comissaoMeta; } set { comissaoMeta = value; } }
        /// <summary>
        /// Redutor has no matching percentage or commission field and is not applied to any other
        /// value here.
        /// </summary>
        private decimal redutor = decimal.Zero;
        public decimal Redutor { get { return redutor; } set { redutor = value; } }
        private decimal desafio = decimal.Zero;
        public decimal Desafio { get { return desafio; } set { desafio = value; } }
        private decimal percentualDesafio = decimal.Zero;
        public decimal PercentualDesafio { get { return percentualDesafio; } set { percentualDesafio = value; } }
        private decimal comissaoDesafio = decimal.Zero;
        public decimal ComissaoDesafio { get { return comissaoDesafio; } set { comissaoDesafio = value; } }
        private decimal recebimento = decimal.Zero;
        public decimal Recebimento { get { return recebimento; } set { recebimento = value; } }
        private decimal aberto = decimal.Zero;
        public decimal Aberto { get { return aberto; } set { aberto = value; } }
        /// <summary>
        /// TotalComissao is not kept as the sum of ComissaoVenda, ComissaoFrete, ComissaoBonus,
        /// ComissaoMeta and ComissaoDesafio; it holds whatever was last assigned.
        /// </summary>
        private decimal totalComissao = decimal.Zero;
        public decimal TotalComissao { get { return totalComissao; } set { totalComissao = value; } }
        public int Cotados { get; set; } = 0;
        public int Vendidos { get; set; } = 0;
        private decimal percentualLiquido = decimal.Zero;
        public decimal PercentualLiquido { get { return percentualLiquido; } set { percentualLiquido = value; } }
    }
}

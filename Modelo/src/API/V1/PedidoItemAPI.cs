/*
 * Maps order items from four source shapes onto one flat PedidoItemAPI: an explicit cast from
 * PedidoItem and three Converte overloads, which C# picks by the argument's compile-time type.
 * Each conversion first calls the parameterless constructor, then overwrites the fields its source
 * can supply. The defaults cover the rest. No call order or shared state links the conversions.
 * They differ mainly in where codes, weights and series come from. The cast keeps shipped,
 * invoiced and cancelled quantities, while the Converte overloads treat the item as newly ordered.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo._Util;
using Modelo.Cadastro.Enums;
using Modelo.API.V1.Cadastro;

namespace Modelo.API.V1
{
    public class PedidoItemAPI
    {
        public int Id { get; set; }
        public int Ordem { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string NomeExtra { get; set; }
        public string Categoria { get; set; }
        public string Unidade { get; set; }
        public decimal QPedida { get; set; }
        public decimal QExpedida { get; set; }
        public decimal QFaturada { get; set; }
        public decimal QCancelada { get; set; }
        public decimal QDisponivel { get; set; }
        public decimal VrUnit { get; set; }
        public decimal VrUnitTabela { get; set; }
        public decimal DescontoPerc { get; set; }
        public decimal Valor { get; set; }
        public decimal Desconto { get; set; }
        public decimal PesoBrutoTotal { get; set; }
        public decimal PesoLiquidoTotal { get; set; }
        public decimal Volumes { get; set; }
        public string DadosAdicionais { get; set; }
        public List<string> ListaSeries { get; set; }

        /// <summary>
        /// Sets the strings to "" and the numbers to 0, so a converter that skips a field returns
        /// "" or 0 rather than null. ListaSeries is not assigned and stays null, and DescontoPerc
        /// keeps decimal's default of zero.
        /// </summary>
        public PedidoItemAPI()
        {
            this.Id = 0;
            this.Ordem = 0;
            this.Ordem = 0;
            this.Codigo = "";
            this.Nome = "";
            this.NomeExtra = "";
            this.Categoria = "";
            this.Unidade = "";
            this.QPedida = 0;
            this.QExpedida = 0;
            this.QFaturada = 0;
            this.QCancelada = 0;
            this.QDisponivel = 0;
            this.VrUnit = 0;
            this.VrUnitTabela = 0;
            this.Valor = 0;
            this.Desconto = 0;
            this.PesoBrutoTotal = 0;
            this.PesoLiquidoTotal = 0;
            this.Volumes = 0;
            this.DadosAdicionais = "";
        }

        public static explicit operator PedidoItemAPI(PedidoItem itemConverter)
        {
            PedidoItemAPI itemRetorno = new PedidoItemAPI();

            // The cast always sets Id to 0, so items built from a PedidoItem carry no identifier.
            itemRetorno.Id = 0;
            itemRetorno.Ordem = Util.ConverteParaInteiro(itemConverter.Ordem);
            // Codigo comes from CodAlternativo, not from the product's own code. Each trimmed
            // string falls back to "" when the source is null.
            itemRetorno.Codigo = itemConverter.CodAlternativo?.Trim() ?? "";
            itemRetorno.Nome = itemConverter.Nome?.Trim() ?? "";
            // Produto and Produto.Categoria are dereferenced with no null-conditional, so a null
            // Produto or Categoria makes the cast throw NullReferenceException.
            itemRetorno.NomeExtra = itemConverter.Produto.NomeExtra?.Trim() ?? "";
            itemRetorno.Categoria = itemConverter.Produto.Categoria.Id;
            itemRetorno.Unidade = itemConverter.Unidade?.Trim() ?? "";
            itemRetorno.QPedida = itemConverter.QPedida;
            itemRetorno.QExpedida = itemConverter.QExpedida;
            itemRetorno.QFaturada = itemConverter.QFaturada;
            itemRetorno.QCancelada = itemConverter.QCancelada;
            itemRetorno.QDisponivel = itemConverter.QDisponivel;
            itemRetorno.VrUnit = itemConverter.VrUnit;
            itemRetorno.VrUnitTabela = itemConverter.PrecoUnitTabela;
            itemRetorno.DescontoPerc = itemConverter.DescontoPartePerc;
            itemRetorno.Valor = itemConverter.Valor;
            itemRetorno.Desconto = itemConverter.Desconto;
            // The weight totals are taken from the product's PesoBruto and Peso (its net weight).
            itemRetorno.PesoBrutoTotal = itemConverter.Produto.PesoBruto;
            itemRetorno.PesoLiquidoTotal = itemConverter.Produto.Peso;
            itemRetorno.Volumes = itemConverter.Produto.Volume;
            // Only this path fills DadosAdicionais, from the product's Texto. It sets no
            // ListaSeries, so items from the cast keep a null series list.
            itemRetorno.DadosAdicionais = itemConverter.Produto.Texto?.Trim() ?? "";

            return itemRetorno;
        }
        /// <summary>
        /// Recebe um mvItemAPI para converter para o item de um pedido
        /// </summary>
        /// <param name="mvItemAPI"></param>
        /// <returns></returns>
        public static PedidoItemAPI Converte(MvItemAPI mvItemAPI)
        {
            // Copies an MvItemAPI field by field without trimming, so null strings in the source
            // pass through as null rather than "".
            PedidoItemAPI itemRetorno = new PedidoItemAPI();

            itemRetorno.Id = mvItemAPI.Id;
            itemRetorno.Ordem = mvItemAPI.Ordem;
            itemRetorno.Codigo = mvItemAPI.Codigo;
            itemRetorno.Nome = mvItemAPI.Nome;
            itemRetorno.NomeExtra = mvItemAPI.NomeExtra;
            itemRetorno.Categoria = mvItemAPI.Categoria;
            itemRetorno.Unidade = mvItemAPI.Unidade;
            // Quantities are reset as for a fresh order: the whole Quantidade is both ordered and
            // available, with nothing shipped, invoiced or cancelled. For example, Quantidade 5
            // gives QPedida 5, QDisponivel 5 and zero for the other three.
            itemRetorno.QPedida = mvItemAPI.Quantidade;
            itemRetorno.QExpedida = 0;
            itemRetorno.QFaturada = 0;
            itemRetorno.QCancelada = 0;
            itemRetorno.QDisponivel = mvItemAPI.Quantidade;
            itemRetorno.VrUnit = mvItemAPI.VrUnit;
            itemRetorno.VrUnitTabela = mvItemAPI.VrUnitTabela;
            itemRetorno.DescontoPerc = mvItemAPI.DescontoPerc;
            itemRetorno.Valor = mvItemAPI.Valor;
            itemRetorno.Desconto = mvItemAPI.Desconto;
            itemRetorno.PesoBrutoTotal = mvItemAPI.PesoBrutoTotal;
            itemRetorno.PesoLiquidoTotal = mvItemAPI.PesoLiquidoTotal;
            itemRetorno.Volumes = mvItemAPI.Volumes;
            itemRetorno.Volumes = mvItemAPI.Volumes;
            // Only the list reference is assigned, so adding to ListaSeries on either object shows
            // up on both.
            itemRetorno.ListaSeries = mvItemAPI.ListaSeries;

            return itemRetorno;
        }
        /// <summary>
        /// Recebe um mvItem para o generico gerar novamente o itemAPI
        /// </summary>
        /// <param name="mvItem"></param>
        /// <returns></returns>
        public static PedidoItemAPI Converte(MVItem mvItem)
        {
            // Rebuilds an item from an MVItem. Id comes from Seq, and Codigo comes from the
            // product's Codigo rather than an alternate code. Produto and its Categoria must be
            // non-null.
            PedidoItemAPI itemRetorno = new PedidoItemAPI();

            itemRetorno.Id = mvItem.Seq;
            itemRetorno.Ordem = mvItem.Ordem;
            itemRetorno.Codigo = mvItem.Produto.Codigo;
            itemRetorno.Nome = mvItem.Nome;
            itemRetorno.NomeExtra = mvItem.NomeExtra;
            itemRetorno.Categoria = mvItem.Produto.Categoria.Id;
            itemRetorno.Unidade = mvItem.Unidade;
            // The quantities follow the same fresh-order rule as the MvItemAPI overload: QPedida
            // and QDisponivel both equal Quantidade.
            itemRetorno.QPedida = mvItem.Quantidade;
            itemRetorno.QExpedida = 0;
            itemRetorno.QFaturada = 0;
            itemRetorno.QCancelada = 0;
            itemRetorno.QDisponivel = mvItem.Quantidade;
            itemRetorno.VrUnit = mvItem.VrUnit;
            itemRetorno.VrUnitTabela = mvItem.PrecoUnitTabela;
            itemRetorno.DescontoPerc = mvItem.DescontoPartePerc;
            itemRetorno.Valor = mvItem.Valor;
            itemRetorno.Desconto = mvItem.Desconto;
            // Like the explicit cast, this path keeps gross and net weights apart.
            itemRetorno.PesoBrutoTotal = mvItem.PesoBruto;
            itemRetorno.PesoLiquidoTotal = mvItem.PesoLiquido;
            itemRetorno.Volumes = mvItem.Volume;
            itemRetorno.ListaSeries = mvItem.Series;

            return itemRetorno;
        }

        // mvInternaItem
        public static PedidoItemAPI Converte(MVInternaItemAPI mvInternaItemAPI)
        {
            // Builds an item from a source that carries a cost instead of a price. Id is 0 and
            // NomeExtra repeats Nome. Categoria and Unidade are empty, and weights, volumes and
            // discounts are zero.
            PedidoItemAPI itemRetorno = new PedidoItemAPI();

            itemRetorno.Id = 0;
            // A null Ordem becomes 0.
            itemRetorno.Ordem = mvInternaItemAPI.Ordem.GetValueOrDefault();
            itemRetorno.Codigo = mvInternaItemAPI.Codigo;
            itemRetorno.Nome = mvInternaItemAPI.Nome;
            itemRetorno.NomeExtra = mvInternaItemAPI.Nome;
            itemRetorno.Categoria = "";
            itemRetorno.Unidade = "";
                // Uses Custo as the unit price, replacing null, zero or negative values with 1 so
                // the item is never priced at zero. For example, Custo null or -3 gives 1, while
                // 12.5 stays 12.5. The trailing "?? 1" is only reached when Custo is positive, so
                // it never applies.
                var wCusto = (mvInternaItemAPI.Custo ?? 0) <= 0 ? 1 : mvInternaItemAPI.Custo ?? 1;
            itemRetorno.QPedida = mvInternaItemAPI.Quantidade;
            itemRetorno.QExpedida = 0;
            itemRetorno.QFaturada = 0;
            itemRetorno.QCancelada = 0;
            itemRetorno.QDisponivel = mvInternaItemAPI.Quantidade;
            itemRetorno.VrUnit = wCusto;
            itemRetorno.VrUnitTabela = wCusto;
            itemRetorno.DescontoPerc = 0;
            // Valor is unit cost times quantity. For example, 12.5 × 4 = 50. With the fallback, a
            // 4-unit item with no cost is worth 4.
            itemRetorno.Valor = wCusto * mvInternaItemAPI.Quantidade;
            itemRetorno.Desconto = 0;
            itemRetorno.PesoBrutoTotal = 0;
            itemRetorno.PesoLiquidoTotal = 0;
            itemRetorno.Volumes = 0;
            itemRetorno.ListaSeries = mvInternaItemAPI.ListaSeries;

            return itemRetorno;
        }

    }
}

/*
 * Holds one flat row of text, number and date fields describing a note, its product line, seller,
 * cost centre, client and supplier, plus three grouping fields. The only method is the
 * constructor, which fills most fields with neutral defaults. Most strings become "" and most
 * numbers 0, but Razao and ProdutoProporcao default to 1 and both dates take the value returned by
 * _Util.Util.PadraoDataApenasEmBrancoInf().
 */
namespace Modelo.Cadastro
{
    using Modelo;
    using System;

    public class MVListagemEstatisticaImpressao
    {
        /// <summary>
        /// The only string property declared non-nullable; the constructor sets it to "" so it
        /// never starts as null.
        /// </summary>
        public string Agrupamento { get; set; }

        /// <summary>
        /// The constructor leaves AgrupamentoCabecalho and AgrupamentoValor unset, so they start
        /// null, unlike Agrupamento.
        /// </summary>
        public string? AgrupamentoCabecalho { get; set; }

        public string? AgrupamentoValor { get; set; }

        public string? Filial { get; set; }

        /// <summary>
        /// Seq is a string here, while Numero is an int; callers must supply each in that type.
        /// </summary>
        public string? Seq { get; set; }

        public int Numero { get; set; }

        public string? Serie { get; set; }

        public decimal Valor { get; set; }

        public decimal VrMercadoria { get; set; }

        public decimal VrServico { get; set; }

        public string? Tiponota { get; set; }

        public string? Operacao { get; set; }

        public string? Fato { get; set; }

        public string? Natureza { get; set; }

        /// <summary>
        /// DateOnly, so it holds no time part; both DataEmissao and DataEntSai start from the same
        /// helper value.
        /// </summary>
        public DateOnly DataEmissao { get; set; }

        public DateOnly DataEntSai { get; set; }

        /// <summary>
        /// Starts at 1 in the constructor rather than 0.
        /// </summary>
        public decimal Razao { get; set; }

        public bool Servico { get; set; }

        public string? ProdutoCodigo { get; set; }

        public string? ProdutoNome { get; set; }

        public decimal ProdutoQuantidade { get; set; }

        public decimal ProdutoProporcao { get; set; }

        public string? ProdutoUnidade { get; set; }

        public decimal ProdutoPeso { get; set; }

        public string? ProdutoNCM { get; set; }

        public string? ProdutoTipo { get; set; }

        /// <summary>
        /// The constructor does not set this, ProdutoTipo, ClienteTerritorio or Centralizadora, so
        /// those four start null instead of "".
        /// </summary>
        public string? CategoriaPrincipalProduto { get; set; }

        public string? ProdutoCategoriaCodigo { get; set; }

        public string? ProdutoCategoriaNome { get; set; }

        public decimal ProdutoValorTotal { get; set; }

        public decimal ProdutoDesconto { get; set; }

        public decimal ProdutoValorUnitario { get; set; }

        public string? ProdutoBonificado { get; set; }

        public string? VendedorCodigo { get; set; }

        public string? VendedorNome { get; set; }

        public string? VendedorEquipeCodigo { get; set; }

        public string? VendedorEquipeNome { get; set; }

        public string? CentroCustoCodigo { get; set; }

        public string? CentroCustoNome { get; set; }

        public string? ClienteNome { get; set; }

        public string? ClienteCodigo { get; set; }

        public string? ClienteBairro { get; set; }

        public string? ClienteCidade { get; set; }

        public string? ClienteUF { get; set; }

        public string? ClienteTerritorio { get; set; }

        public string? Centralizadora { get; set; }

        public string? FornecedorCodigo { get; set; }

        public string? FornecedorNome { get; set; }

        /// <summary>
        /// Gives every field a non-null default except the six nullable strings it skips, so
        /// readers of the others need no null handling on a fresh instance.
        /// </summary>
        public MVListagemEstatisticaImpressao()
        {
            this.Agrupamento = "";
            this.Filial = "";
            this.Seq = "";
            this.Numero = 0;
            this.Serie = "";
            this.Valor = 0M;
            this.VrMercadoria = 0M;
            this.VrServico = 0M;
            this.Tiponota = "";
            this.Operacao = "";
            this.Fato = "";
            this.Natureza = "";
            // Both date fields take whatever PadraoDataApenasEmBrancoInf() returns at construction
            // time, so the helper, not this class, decides the default date.
            this.DataEmissao = _Util.Util.PadraoDataApenasEmBrancoInf();
            this.DataEntSai = _Util.Util.PadraoDataApenasEmBrancoInf();
            this.Razao = 1M;
            this.Servico = false;
            this.ProdutoCodigo = "";
            this.ProdutoNome = "";
            this.ProdutoQuantidade = 0M;
            this.ProdutoUnidade = "";
            // ProdutoProporcao defaults to 1, as Razao does, while ProdutoQuantidade and the
            // product values default to 0.
            this.ProdutoProporcao = 1M;
            this.ProdutoPeso = 0M;
            this.ProdutoNCM = "";
            this.ProdutoCategoriaCodigo = "";
            this.ProdutoCategoriaNome = "";
            this.ProdutoValorTotal = 0M;
            this.ProdutoDesconto = 0M;
            this.ProdutoValorUnitario = 0M;
            this.ProdutoBonificado = "";
            this.VendedorCodigo = "";
            this.VendedorNome = "";
            this.VendedorEquipeCodigo = "";
            this.VendedorEquipeNome = "";
            this.CentroCustoCodigo = "";
            this.CentroCustoNome = "";
            this.ClienteNome = "";
            this.ClienteCodigo = "";
            this.ClienteCidade = "";
            this.ClienteBairro = "";
            this.ClienteUF = "";
            this.FornecedorCodigo = "";
            this.FornecedorNome = "";
        }
    }
}

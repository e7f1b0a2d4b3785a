/*
 * Builds stock views of a product for the API. One form lists every branch with its code, CNPJ and
 * balance; the other gives a single balance for one branch and leaves Estoques null.
 */
using Modelo.Cadastro;
using Modelo.Pesquisa;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Modelo.API.V1
{
    public class ProdutoEstoqueAPI
    {
        public string CodigoProduto { get; set; }
        public decimal Saldo { get; set; }
        public List<ProdutoEstoqueFilialAPI> Estoques { get; set; }

        public ProdutoEstoqueAPI()
        {
            CodigoProduto = "";
            Estoques = new List<ProdutoEstoqueFilialAPI>();
        }
        /// <summary>
        /// Keeps the given list reference as is, and Saldo stays 0.
        /// </summary>
        public ProdutoEstoqueAPI(string codigoProduto, List<ProdutoEstoqueFilialAPI> estoques)
        {
            CodigoProduto = codigoProduto;
            Estoques = estoques;
        }

        /// <summary>
        /// Branch codes are matched exactly, without trimming. When no branch matches, a new
        /// ProdutoFilial supplies the balance. Estoques is set to null, so only Saldo carries the
        /// stock.
        /// </summary>
        public static ProdutoEstoqueAPI RetornaEstoqueAPIFilial(Produto produto, string codigoFilial)
        {
            ProdutoEstoqueAPI produtoEstoqueAPI = new();
            ProdutoFilial produtoFilial = produto.ProdutosFiliais.FirstOrDefault(x => x.CodFilial == codigoFilial) ?? new();

            produtoEstoqueAPI.CodigoProduto = produto.Codigo?.Trim();
            produtoEstoqueAPI.Saldo = produtoFilial.Saldo;
            produtoEstoqueAPI.Estoques = null;

            return produtoEstoqueAPI;
        }
        /// <summary>
        /// Adds one ProdutoEstoqueFilialAPI for each ProdutosFiliais entry, in list order. The
        /// top-level Saldo is left at 0, and CodigoProduto stays null when the product code is
        /// null.
        /// </summary>
        public static explicit operator ProdutoEstoqueAPI(Produto p)
        {
            ProdutoEstoqueAPI produtoEstoqueAPI = new ProdutoEstoqueAPI();
            produtoEstoqueAPI.CodigoProduto = p.Codigo?.Trim();

            for (int i = 0; i < p.ProdutosFiliais.Count; i++)
            {
                ProdutoFilial produtoFilial = p.ProdutosFiliais[i];
                ProdutoEstoqueFilialAPI estoqueFilialAPI = new ProdutoEstoqueFilialAPI(produtoFilial.Saldo, produtoFilial.CodFilial, produtoFilial.FilialCNPJ);

                produtoEstoqueAPI.Estoques.Add(estoqueFilialAPI);
            }

            return produtoEstoqueAPI;
        }
        /// <summary>
        /// Wraps a single branch record: its product code and balance, with Estoques null.
        /// </summary>
        public static explicit operator ProdutoEstoqueAPI(ProdutoFilial v)
        {
            return new ProdutoEstoqueAPI
            {
                CodigoProduto = v.CodProduto?.Trim() ?? "",
                Saldo = v.Saldo,
                Estoques = null
            };
        }
    }

    public class ProdutoEstoqueFilialAPI
    {
        public string CodigoFilial { get; set; }
        public string CNPJFilial { get; set; }
        public decimal Saldo { get; set; }

        /// <summary>
        /// Leaves CodigoFilial and CNPJFilial null, whereas the other constructor trims them and
        /// turns null into an empty string.
        /// </summary>
        public ProdutoEstoqueFilialAPI()
        {

        }

        public ProdutoEstoqueFilialAPI(decimal saldo, string codigoFilial, string cnpjFilial)
        {
            Saldo = saldo;
            CodigoFilial = codigoFilial?.Trim() ?? "";
            CNPJFilial = cnpjFilial?.Trim() ?? "";
        }
    }
}

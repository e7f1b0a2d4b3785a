/*
 * Holds price-table search filters on top of ParametrosPesquisaBase. Every property has a private
 * setter, so values change only through the Filtro methods. The text filters store an empty string
 * when Util.StringVaziaNulaEmBranco accepts the value, and otherwise the text itself. Status and
 * package type are lists of short codes rebuilt from two booleans on every call.
 */
using System;
using System.Collections.Generic;
using Modelo._Util.Enums;
using Modelo._Util;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaTabelaPrecos : ParametrosPesquisaBase
    {
        public string CodigoTabelaPreco { get; private set; } = "";
        public string CodigoCliente { get; private set; } = "";
        public string CodigoProduto { get; private set; } = "";
        public string CategoriaProduto { get; private set; } = "";
        public string TipoProduto { get; private set; } = "";
        /// <summary>
        /// DateTime.Now is read when the instance is created. An unchanged filter therefore holds
        /// the time of construction, not the time of the search.
        /// </summary>
        public DateTime ValidadeTabelaProduto { get; private set; } = DateTime.Now;
        public List<string> StatusProduto { get; private set; } = new List<string>();
        public List<string> TipoEmbalagemProduto { get; private set; } = new List<string>();
        public bool PesquisaExataDataInicio { get; private set; } = false;

        public void FiltroTabelasPrecos(string valor)
        {
            // The text is trimmed only after the check, so a null value never reaches Trim.
            this.CodigoTabelaPreco = Util.StringVaziaNulaEmBranco(valor) ? "" : valor.Trim();
        }

        public void FiltroClientes(string valor)
        {
            // Unlike the other text filters, this one stores the value without trimming.
            this.CodigoCliente = Util.StringVaziaNulaEmBranco(valor) ? "" : valor;
        }

        public void FiltroProdutos(string valor)
        {
            this.CodigoProduto = Util.StringVaziaNulaEmBranco(valor) ? "" : valor.Trim();
        }

        public void FiltroCategorias(string valor)
        {
            this.CategoriaProduto = Util.StringVaziaNulaEmBranco(valor) ? "" : valor.Trim();
        }

        public void FiltroTipos(string valor)
        {
            this.TipoProduto = Util.StringVaziaNulaEmBranco(valor) ? "" : valor.Trim();
        }

        public void FiltroValidadeTabelaProduto(DateTime valor)
        {
            this.ValidadeTabelaProduto = valor;
        }

        public void FiltroStatusProduto(bool exibirAtivos, bool exibirInativos)
        {
            // A new list is made on every call, so repeated calls do not accumulate codes. Passing
            // false for both leaves the list empty.
            this.StatusProduto = new List<string>();

            if (exibirAtivos) this.StatusProduto.Add("A"); 
            if (exibirInativos) this.StatusProduto.Add("I");
        }

        public void FiltroTipoEmbalagemProduto(bool exibirPrincipais, bool exibirEmbalagens)
        {
            this.TipoEmbalagemProduto = new List<string>();

            // Follows the same pattern: true and true give "PRC" then "EMB", in that order.
            if (exibirPrincipais) this.TipoEmbalagemProduto.Add("PRC");
            if (exibirEmbalagens) this.TipoEmbalagemProduto.Add("EMB");
        }

        public void FiltroPesquisaExataDataInicio(bool pesquisaExataDataInicio)
        {
            this.PesquisaExataDataInicio = pesquisaExataDataInicio;
        }
    }
}

/*
 * Entrega gathers a DataInf/DataSup pair, a CliFor, a Pedido, lists of EntregaNota and
 * EntregaItem, and a set of string Id codes that all start empty. Notas and Itens are IList fields
 * backed by new empty lists, so callers can add to them without a null check. EntregaNota pairs an
 * MV with an MVItem, and EntregaItem keeps a price, a table price and a quantity.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Comercial
{
    public class Entrega
    {
        public int Id { get; set; } = 0;
        public DateTime DataInf { get; set; } = DateTime.Now.Date;
        public DateTime DataSup { get; set; } = DateTime.Now.Date;
        public Cadastro.CliFor Clifor { get; set; } = new Cadastro.CliFor();
        public Cadastro.Pedido Pedido { get; set; } = new Cadastro.Pedido();
        public IList<EntregaNota> Notas = new List<EntregaNota>();
        public IList<EntregaItem> Itens = new List<EntregaItem>();

        public string IdFilial { get; set; } = "";
        public string IdCCusto { get; set; } = "";
        public string IdVendedor { get; set; } = "";
        public string IdNatureza { get; set; } = "";
        public string IdCFOP { get; set; } = "";
        public string IdOperacao { get; set; } = "";
        public string IdCPG { get; set; } = "";
        public string Texto { get; set; } = "";
        public string TextoFiscal { get; set; } = "";
    }

    public class EntregaNota
    {
        public int Id { get; set; } = 0;
        public Cadastro.MV MV { get; set; } = new Cadastro.MV();
        public Cadastro.MVItem MVItem { get; set; } = new Cadastro.MVItem();
    }

    public class EntregaItem
    {
        public int Id { get; set; } = 0;
        public string Numeracao { get; set; } = "";
        public Cadastro.Produto Produto { get; set; } = new Cadastro.Produto();
        /// <summary>
        /// IdProduto and NomeProduto are independent of the Produto object above, so setting one
        /// does not update the other.
        /// </summary>
        public string IdProduto { get; set; } = "";
        public string NomeProduto { get; set; } = "";
        decimal wd = 0M;
        public decimal Preco
        {
            get { return wd; } set { wd = value; }
        }

        decimal we = 0M;
        public decimal PrecoTabela
        {
            get { return we; } set { we = value; }
        }

        decimal wf = 0M;
        public decimal Quantidade
        {
            get { return wf; }
            set { wf = value; }
        }
        /// <summary>
        /// Original and PrecoDiferente are free strings. No code here compares Preco with
        /// PrecoTabela to fill them.
        /// </summary>
        public string Original { get; set; } = "";
        public string PrecoDiferente { get; set; } = "";
    }

}

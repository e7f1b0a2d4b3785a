/*
 * Holds the inventory balance and costs of one product at one branch on a date, with list and
 * filter fields preset by the constructor.
 */
using System;

namespace Modelo.Fiscal
{
    public class InventarioProdutos
    {
        public string CodProduto { get; set; }
        public string Filial { get; set; }
        public DateTime Data { get; set; }
        public decimal Saldo { get; set; }
        public decimal Custo { get; set; }
        public decimal CustoMedio { get; set; }
        public string CategoriaLista { get; set; }
        public string TipoProdutoLista { get; set; }
        public string TipoApuracao { get; set; }
        public string FlagTerceiro { get; set; }

        public InventarioProdutos()
        {
            CodProduto = "";
            Filial = "";
            Saldo = decimal.Zero;
            Custo = decimal.Zero;
            CustoMedio = decimal.Zero;
            CategoriaLista = "*";
            // TipoProdutoLista holds several codes separated by commas in one string.
            TipoProdutoLista = "REV,MAP,PAC";
            TipoApuracao = "M";
            FlagTerceiro = "N";
            // Data comes from the local clock when the object is built, with the time part
            // dropped.
            Data = System.DateTime.Now.Date;
        }
    }
}

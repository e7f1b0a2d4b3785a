/*
 * Holds the inventory balance and costs of one product at one branch on a date. Unlike
 * InventarioProdutos, the constructor does not set Data, so it stays at default(DateTime), which
 * is DateTime.MinValue.
 */
using System;

namespace Modelo.Fiscal
{
    public class InventarioProdutosTerceiros
    {
        public string CodProduto { get; set; }
        public string Filial { get; set; }
        public DateTime Data { get; set; }
        public decimal Saldo { get; set; }
        public decimal Custo { get; set; }
        public decimal CustoMedio { get; set; }

        public InventarioProdutosTerceiros()
        {
            CodProduto = "";
            Filial = "";
            Saldo = decimal.Zero;
            Custo = decimal.Zero;
            CustoMedio = decimal.Zero;
        }
    }
}

/*
 * Holds one invoice line for a contributor, identified by agent, series, number and item number,
 * with the product, CFOP, quantity and value. It carries the tax amounts as issued alongside
 * recalculated ones. It also has the same stock balance fields as P1Kardex, plus SaldoInventario.
 */
using System;


namespace Modelo.Calnelio
{
    public class P1NotaItem
    {
        public int Id { get; set; }
        public string Contribuinte { get; set; }
        public string Agente { get; set; }
        public string Serie { get; set; }
        public int Numero { get; set; }
        public int NumItem { get; set; }
        /// <summary>
        /// IdMVItem and IdSpedItem are plain integers starting at 0, and no link to other records
        /// is enforced here.
        /// </summary>
        public int IdMVItem { get; set; }
        public int IdSpedItem { get; set; }
        public DateTime Data { get; set; }
        public string Fato { get; set; }
        public string Unidade { get; set; }
        public decimal Valor { get; set; }
        public decimal Quantidade { get; set; }
        public string Produto { get; set; }
        public string ProdutoNome { get; set; }
        public string CFOP { get; set; }
        // valores da nfce
        public decimal VrICMS { get; set; }
        public decimal VrST { get; set; }
        public decimal VrSimples { get; set; }
        // valores recalculados
        public decimal VrICMSRecalc { get; set; }
        public decimal VrSTRecalc { get; set; }
        public decimal VrSimplesRecalc { get; set; }
        public string Tipo { get; set; }
        public decimal SaldoAnterior { get; set; }
        public decimal Entrada { get; set; }
        public decimal Saida { get; set; }
        public decimal SaldoAtual { get; set; }
        
        public decimal SaldoInventario { get; set; }

        /// <summary>
        /// Every property except Unidade and Tipo is set here, so those two start as null.
        /// </summary>
        public P1NotaItem()
        {
            Id = 0;
            Contribuinte = "";
            Agente = "";
            Serie = "";
            Numero = 0;
            NumItem = 0;
            IdMVItem = 0;
            IdSpedItem = 0;
            Data = DateTime.Now.Date;
            Fato = "";
            Valor = 0;
            Quantidade = 0;
            Produto = "";
            ProdutoNome = "";
            CFOP = "";
            VrICMS = 0;
            VrST = 0;
            VrSimples = 0;
            VrICMSRecalc = 0;
            VrSTRecalc = 0;
            VrSimplesRecalc = 0;
            SaldoAnterior = 0;
            Entrada = 0;
            Saida = 0;
            SaldoAtual = 0;
            SaldoInventario = 0;
        }
    }
}

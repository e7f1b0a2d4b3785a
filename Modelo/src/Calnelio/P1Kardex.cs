/*
 * Represents one stock-ledger row: a product code for a contributor on a date, tied to a document
 * by IdDoc, with the previous balance, inflow, outflow and resulting balance.
 */
using System;


namespace Modelo.Calnelio
{
    public class P1Kardex
    {
        public int Id { get; set; }
        public string Contribuinte { get; set; }
        public string Codigo { get; set; }
        public DateTime Data { get; set; }
        public int IdDoc { get; set; }
        /// <summary>
        /// Nothing here computes SaldoAtual from the other three amounts, so whoever fills the row
        /// must keep them consistent.
        /// </summary>
        public decimal SaldoAnterior { get; set; }
        public decimal Entrada { get; set; }
        public decimal Saida { get; set; }
        public decimal SaldoAtual { get; set; }
        public string Unidade { get; set; }

        public P1Kardex()
        {
            Id = 0;
            Contribuinte = "";
            Codigo = "";
            Data = DateTime.Now.Date;
            IdDoc = 0;
            SaldoAnterior = 0;
            Entrada = 0;
            Saida = 0;
            SaldoAtual = 0;
            Unidade = "";
        }
    }
}

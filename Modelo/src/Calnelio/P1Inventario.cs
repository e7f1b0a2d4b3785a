/*
 * Holds one inventory quantity of a product, with its unit, for a contributor on a given date. The
 * constructor sets empty strings, zero quantity and today's date without the time.
 */
using System;


namespace Modelo.Calnelio
{
    public class P1Inventario
    {
        public string Contribuinte { get; set; }
        public string Produto { get; set; }
        public DateTime Data { get; set; }
        public decimal Quantidade { get; set; }
        public string Unidade { get; set; }

        public P1Inventario()
        {
            this.Contribuinte = "";
            this.Produto = "";
            this.Data = DateTime.Now.Date;
            this.Quantidade = 0;
            this.Unidade = "";
        }
    }
}

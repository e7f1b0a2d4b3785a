/*
 * Holds one dated Valor for an item and parcela, with Essencia defaulting to "P". EssenciasValidas
 * lists "R" and "P", but nothing in the class checks Essencia against it.
 */
using System;

namespace Modelo.Comercial
{
    public class ContratoVerbas
    {

        public int Item { get; set; } = 0;
        public int Parcela { get; set; } = 0;

        public DateTime Data { get; set; } = DateTime.Now.Date;

        decimal vs = 0M;
        public decimal Valor
        {
            get { return vs; }
            set { vs = value; }
        }

        public string Essencia { get; set; } = "P";

        public static String[] EssenciasValidas = new String[] { "R", "P" };

        public ContratoVerbas() { }
    }


}

/*
 * Holds one lot record: its code, manufacture and expiry dates, item sequence, quantity and a
 * flag. Defaults are an empty code, today's date at midnight, zeros, and "S" for the flag.
 */
namespace Modelo.Cadastro
{
    using System;

    public class MVLote
    {
        public string CodLote { get; set; }

        public DateTime DataFabricacao { get; set; } = DateTime.Now.Date;

        public DateTime DataValidade { get; set; } = DateTime.Now.Date;
        
        public int SeqItem { get; set; }

        public decimal Quantidade { get; set; }

        public string VaiParaNFe { get; set; }

        public MVLote()
        {
            this.CodLote = "";
            this.SeqItem = 0;
            this.Quantidade = 0M;
            this.VaiParaNFe = "S";
        }
    }
}

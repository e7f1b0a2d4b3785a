/*
 * Holds one fiscal detail row as plain settable properties with no logic: the invoice and
 * customer, one item with its product data, one tax entry as recorded, and a parallel set of
 * recalculated tax values. Nothing here validates or links the fields.
 */
using System;
using Modelo.Cadastro;

namespace TortaVio.Fiscal
{
    public class Detalhe
    {
        public Detalhe() { }
        public int Id { get; set; }
        public string Filial { get; set; }
        public string Fato { get; set; }
        public string Nota { get; set; }
        public string Cliente { get; set; }
        public string TipoContribuinte { get; set; }
        public string UF { get; set; }
        public DateTime Data { get; set; }
        public int Item { get; set; }
        public string Produto { get; set; }
        public string Nome { get; set; }
        public string TipoProduto { get; set; }
        public string Ncm { get; set; }
        public string CodTributacao { get; set; }
        public decimal VrItem { get; set; }
        public string Cfop { get; set; }
        public string RegraImp { get; set; }
        public string Imposto { get; set; }
        public string Cst { get; set; }
        public decimal Base { get; set; }
        public decimal Aliquota { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// Each Recalc property matches a recorded tax field above (rule, base, rate, value, CST),
        /// so both sets of figures sit on the same row.
        /// </summary>
        public string RegraImpRecalc { get; set; }
        public decimal BaseRecalc { get; set; }
        public decimal AliqRecalc { get; set; }
        public decimal ValorRecalc { get; set; }
        /// <summary>
        /// This starts as an empty string, while the other string properties start as null. String
        /// calls on it therefore do not throw before it is assigned.
        /// </summary>
        public string CstRecalc { get; set; } = "";
        public long SeqMvImpostos { get; set; }
        public MVImposto ImpostoCalc { get; set;}
    }
}

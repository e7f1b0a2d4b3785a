/*
 * Deduction entry: a type code, a revenue code, whether it subtracts from the note or is only
 * financial, and its base, rate and value.
 */
namespace Modelo.Cadastro
{
    public class Deducao
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        /// <summary>
        /// Defaults to "-", the first code in Operacoes; "N" is the other listed value.
        /// </summary>
        public string Operacao { get; set; } = "-";
        public static Tupla[] Tipos =
        [
            new Tupla("PREV", "Previdência"),
            new Tupla("CSLL", "Contrib Social Lucro"),
            new Tupla("IR", "Imposto de Renda"),
            new Tupla("ISS", "Imposto Serviço"),
            new Tupla("APESPS", "Aposentadoria Especial"),
            new Tupla("SESI", "SESI"),
            new Tupla("COFINS", "COFINS"),
            new Tupla("OUTROS", "Outras Deduções"),
            new Tupla("PIS", "PIS"),
            new Tupla("PCC", "PCC (PIS + COFINS + CSLL"),
            new Tupla("INC", "INC")
        ];
        public static Tupla[] TiposReceitas =
        [
            new Tupla("1", "Padrão"),
            new Tupla("1708", "Retençãp PJ Geral"),
            new Tupla("3280", "Retenção PJ Coop"),
            new Tupla("5952", "Retenção PCC"),
            new Tupla("8045", "Retenção PJ Comissão"),
            new Tupla("CSRF", "CS retido Fonte"),
            new Tupla("INSS", "INSS"),
            new Tupla("IRRF", "IR Retido Fonte"),
            new Tupla("ISSQN", "Imposto sobre Servço")
        ];
        public static Tupla[] Operacoes =
        [
            new Tupla("-", "Subtrai da nota"),
            new Tupla("N", "Só Finaceira")
        ];
        /// <summary>
        /// Defaults to "1", the first code in TiposReceitas.
        /// </summary>
        public string TipoReceita { get; set; } = "1";
        /// <summary>
        /// Base, Aliquota and Valor are stored independently; Valor is not computed from the other
        /// two here.
        /// </summary>
        public decimal Base { get; set; } = 0;
        public decimal Aliquota { get; set; } = 0;
        public decimal Valor { get; set; } = 0;
    }
}

namespace Modelo.Cadastro
{
    /// <summary>
    /// One deduction or tax line of a note. Valor is stored, not derived from VrBase and Aliquota
    /// here.
    /// </summary>
    public class MVDeducao
    {
        public decimal VrBase { get; set; } = 0;

        public decimal Aliquota  { get; set; } = 0;
        public string Tipo { get; set; } = "IR";//IR, IRF, ISS,  IN, INS, PIS, COF, CSLL, FUNRURAL, INSS, IPI, ICMS, ICMSST, FCP, COMI, Q, Outra
        public decimal Valor { get; set; } = 0;
        
        /// <summary>
        /// "-" means subtract and "N" means do not, per Operacoess. The default does not subtract.
        /// </summary>
        public string Operacao { get; set; } = "N";//Subtrai = "-", 
        public string OperacaoNome { get; set; } = "Não subtrai";//Subtrai = "-",    
        
        public string TipoReceita { get; set; } = "";
        
        public decimal VrDedutivel { get; set; } = 0;
        public string FormaCalculo { get; set; } = "M"; // Normal - N, Material Aplicado - M, CPRB - C
       
        
        /// <summary>
        /// Tuples are (code, label), the reverse of most option lists in MV.
        /// </summary>
        public static Tupla[] Operacoess = 
        {
        new Tupla("-", "Subtrai"),
        new Tupla("N", "Não Subtrai"),
        };

    }

}

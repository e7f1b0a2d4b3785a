namespace Modelo.Fiscal
{
    /// <summary>
    /// Informações de Escrituração por itens de Nfe/Cte
    /// </summary>
    public class EscrituracaoItem
    {
        /// <summary>
        /// Sequencia do item na Nota
        /// </summary>
        public int SeqItem { get; set; }
        /// <summary>
        /// Valor contabil do item
        /// </summary>
        public decimal Valor { get; set; }
        /// <summary>
        /// Desconto do item
        /// </summary>
        public decimal VrDesconto { get; set; }
        /// <summary>
        /// Natureza da operação do item/serviço (vide NrOperacao tabela CFOP)
        /// </summary>
        public string Natureza { get; set; }
        /// <summary>
        /// Etiqueta do CFOP do item/serviço
        /// </summary>
        public string CFOP { get; set; }
        /// <summary>
        /// Informações do ICMS do item/serviço
        /// </summary>
        public ICMS ICMS { get; set; }
        /// <summary>
        /// Informações do SIMPLES (quando o emitente da nota for de regime SIMPLES)
        /// </summary>
        public ICMS SIMPLES { get; set; }
        /// <summary>
        /// Informações do IPI do item
        /// </summary>
        public IPI IPI { get; set; }
        /// <summary>
        /// Informações do ICMR (Substituição Tributária) do item
        /// </summary>
        public ICMR ICMR { get; set; }
        /// <summary>
        /// Informações do PIS do item/serviço
        /// </summary>
        public PIS PIS { get; set; }
        /// <summary>
        /// Informações da COFINS do item/serviço
        /// </summary>
        public COFINS COFINS { get; set; }
        /// <summary>
        /// Informações do ISS do serviço
        /// </summary>
        public ISS ISS { get; set; }
        /// <summary>
        /// Informações do DIFAL (na UF origem caso seja ICMDA e na UF destino caso seja ICMPI)
        /// </summary>
        public ICMDAPI ICMDAPI { get; set; }
        /// <summary>
        /// Valor da Operação (utilizado p/ os índices econômicos)
        /// </summary>
        public decimal VrOperacao { get; set; }

        /// <summary>
        /// All tax blocks are created here, so callers can read ICMS, IPI and the others without
        /// null checks. SIMPLES reuses the ICMS shape.
        /// </summary>
        public EscrituracaoItem()
        {
            SeqItem = 0;
            Valor = decimal.Zero;
            VrDesconto = decimal.Zero;
            Natureza = "";
            CFOP = "";
            ICMS = new ICMS();
            SIMPLES = new ICMS();
            IPI = new IPI();
            ICMR = new ICMR();
            PIS = new PIS();
            COFINS = new COFINS();
            ISS = new ISS();
            ICMDAPI = new ICMDAPI();
            VrOperacao = decimal.Zero;
        }
    }
}

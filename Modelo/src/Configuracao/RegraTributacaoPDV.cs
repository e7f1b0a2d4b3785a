namespace Modelo.Configuracao
{
    /// <summary>
    /// PDV tax rule (table RegrasTributacoesPDV): the ICMS, PIS and COFINS settings that apply to
    /// the branches in FiliaisLista and the tax codes in CodTributacaoLista ('*' matches any).
    /// </summary>
    public class RegraTributacaoPDV
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
        public string CodTributacaoLista { get; set; } = "";
        public string FiliaisLista { get; set; } = "";

        public bool TributadoICMS { get; set; }
        public decimal AliquotaICMS { get; set; }
        public decimal ReducaoICMS { get; set; }
        public string CSTICMS { get; set; } = "";

        public bool TributadoPIS { get; set; }
        public decimal AliquotaPIS { get; set; }
        public string CSTPIS { get; set; } = "";

        public bool TributadoCOFINS { get; set; }
        public decimal AliquotaCOFINS { get; set; }
        public string CSTCOFINS { get; set; } = "";
    }
}

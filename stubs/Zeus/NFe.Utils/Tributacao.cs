// Stand-in for the NFe.Utils assembly of the Zeus NF-e library (not served by NuGet).
// Flat views of the tax groups: each takes whichever layout variant the XML carried and exposes
// its fields under one set of names (a field the variant lacks reads as zero or null).
using System.Reflection;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual.Tipos;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Federal;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Federal.Tipos;

namespace NFe.Utils.Tributacao
{
    internal static class CopiaCampos
    {
        /// <summary>Copies every property of <paramref name="origem"/> to the same-named property of <paramref name="destino"/>.</summary>
        public static void Copia(object origem, object destino)
        {
            if (origem == null) return;
            foreach (var campo in origem.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var alvo = destino.GetType().GetProperty(campo.Name);
                var valor = campo.GetValue(origem, null);
                if (alvo == null || !alvo.CanWrite || valor == null) continue;
                var tipo = Nullable.GetUnderlyingType(alvo.PropertyType) ?? alvo.PropertyType;
                alvo.SetValue(destino, tipo.IsInstanceOfType(valor) ? valor : Convert.ChangeType(valor, tipo), null);
            }
        }
    }
}

namespace NFe.Utils.Tributacao.Estadual
{
    public class ICMSGeral
    {
        public ICMSGeral(ICMSBasico icms) { CopiaCampos.Copia(icms, this); }

        public OrigemMercadoria orig { get; set; }
        public Csticms CST { get; set; }
        public Csosnicms CSOSN { get; set; }
        public int modBC { get; set; }
        public decimal vBC { get; set; }
        public decimal pRedBC { get; set; }
        public decimal pICMS { get; set; }
        public decimal vICMS { get; set; }
        public int modBCST { get; set; }
        public decimal? pMVAST { get; set; }
        public decimal? pRedBCST { get; set; }
        public decimal vBCST { get; set; }
        public decimal pICMSST { get; set; }
        public decimal vICMSST { get; set; }
    }
}

namespace NFe.Utils.Tributacao.Federal
{
    public class IPIGeral
    {
        public IPIGeral(IPIBasico ipi) { CopiaCampos.Copia(ipi, this); }

        public CSTIPI CST { get; set; }
        public decimal? vBC { get; set; }
        public decimal? pIPI { get; set; }
        public decimal? vIPI { get; set; }
    }

    public class PISGeral
    {
        public PISGeral(PISBasico pis) { CopiaCampos.Copia(pis, this); }

        public CSTPIS CST { get; set; }
        public decimal? vBC { get; set; }
        public decimal? pPIS { get; set; }
        public decimal? vPIS { get; set; }
    }

    public class COFINSGeral
    {
        public COFINSGeral(COFINSBasico cofins) { CopiaCampos.Copia(cofins, this); }

        public CSTCOFINS CST { get; set; }
        public decimal? vBC { get; set; }
        public decimal? pCOFINS { get; set; }
        public decimal? vCOFINS { get; set; }
    }
}

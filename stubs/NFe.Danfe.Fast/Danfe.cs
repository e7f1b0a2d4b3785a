// Stand-in for the NF-e and NFC-e DANFE renderers built on FastReport (not served here; a
// renderer, not rebuilt): each loads the given .frx layout into the FastReport stand-in with
// the document and its settings, and prints, exports or shows it as that stand-in does.
using System.ComponentModel;
using FastReport;
using FastReport.Export.Pdf;

namespace NFe.Danfe.Base
{
    /// <summary>
    /// Both DANFE renderers share DanfeReport, whose constructor loads the layout, data and
    /// settings once. Imprimir, ExportarPdf and Visualizar then prepare that same report and print,
    /// export or show it.
    /// </summary>
    public enum NfceDetalheVendaNormal { Resumida_Agrupada }
    public enum NfceDetalheVendaContigencia { Resumida_Agrupada }

    /// <summary>The report a DANFE renderer prepares: the document and its settings.</summary>
    public abstract class DanfeReport
    {
        protected DanfeReport(object documento, object configuracao, string arquivoRelatorio)
        {
            Relatorio = new Report();
            Relatorio.Load(arquivoRelatorio);
            Relatorio.RegisterData(new[] { documento }, "Documento");
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(configuracao))
            {
                var value = p.GetValue(configuracao);
                if (!(value is byte[])) Relatorio.SetParameterValue(p.Name, value);
            }
        }

        public Report Relatorio { get; }

        /// <summary>
        /// The impressora argument is unused in this stub, while the library's DANFE gives it to
        /// the print settings as the printer to use.
        /// </summary>
        public void Imprimir(bool exibirDialogo, string impressora)
        {
            Relatorio.Prepare();
            Relatorio.PrintSettings.ShowDialog = exibirDialogo;
            Relatorio.PrintPrepared();
        }

        public void ExportarPdf(string arquivo)
        {
            Relatorio.Prepare();
            Relatorio.Export(new PDFExport(), arquivo);
        }

        /// <summary>
        /// The modal flag is ignored here, while the library passes it on to FastReport's Show.
        /// </summary>
        public void Visualizar(bool modal)
        {
            Relatorio.Show();
        }
    }
}

namespace NFe.Danfe.Base.NFe
{
    public enum ImprimirUnidQtdeValor { Comercial }

    public class ConfiguracaoDanfeNfe
    {
        public byte[] Logomarca { get; set; }
        public bool DuasLinhas { get; set; }
        public bool DocumentoCancelado { get; set; }
        public bool QuebrarLinhasObservacao { get; set; }
        public bool ExibirResumoCanhoto { get; set; }
        public string ResumoCanhoto { get; set; }
        public string ChaveContingencia { get; set; }
        public bool ExibeCampoFatura { get; set; }
        public bool ImprimirISSQN { get; set; }
        public bool ImprimirDescPorc { get; set; }
        public bool ImprimirTotalLiquido { get; set; }
        public ImprimirUnidQtdeValor ImprimirUnidQtdeValor { get; set; }
        public bool ExibirTotalTributos { get; set; }
        public int DecimaisQuantidadeItem { get; set; }
        public int DecimaisValorUnitario { get; set; }
    }
}

namespace NFe.Danfe.Base.NFCe
{
    public class ConfiguracaoDanfeNfce
    {
        public global::NFe.Utils.VersaoQrCode VersaoQrCode { get; set; }
        public float MargemEsquerda { get; set; }
        public float MargemDireita { get; set; }
        public bool DocumentoCancelado { get; set; }
        public NfceDetalheVendaContigencia DetalheVendaContigencia { get; set; }
        public NfceDetalheVendaNormal DetalheVendaNormal { get; set; }
    }
}

namespace NFe.Danfe.Fast.NFe
{
    using global::NFe.Danfe.Base;
    using global::NFe.Danfe.Base.NFe;

    public class DanfeFrNfe : DanfeReport
    {
        /// <param name="proc">The authorised NF-e (its nfeProc).</param>
        public DanfeFrNfe(object proc, ConfiguracaoDanfeNfe configuracao, string desenvolvedor, string arquivoRelatorio)
            : base(proc, configuracao, arquivoRelatorio)
        {
            Relatorio.SetParameterValue("Desenvolvedor", desenvolvedor);
        }
    }
}

namespace NFe.Danfe.Fast.NFCe
{
    using global::NFe.Danfe.Base;
    using global::NFe.Danfe.Base.NFCe;

    public class DanfeFrNfce : DanfeReport
    {
        /// <param name="proc">The authorised NFC-e (its nfeProc).</param>
        public DanfeFrNfce(object proc, ConfiguracaoDanfeNfce configuracao, string idToken, string csc, string arquivoRelatorio, string desenvolvedor)
            : base(proc, configuracao, arquivoRelatorio)
        {
            Relatorio.SetParameterValue("Desenvolvedor", desenvolvedor);
        }
    }
}

namespace NFe.Utils
{
    public enum VersaoQrCode { V2 }
}

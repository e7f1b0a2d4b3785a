// Stand-in for the MDF-e DAMDFE renderer built on FastReport (not served here; a renderer, not
// rebuilt): it loads the given .frx layout into the FastReport stand-in with the document and
// its settings, and exports or shows it as that stand-in does.
using System.ComponentModel;
using FastReport;
using FastReport.Export.Pdf;

namespace MDFe.Damdfe.Base
{
    public class ConfiguracaoDamdfe
    {
        public byte[] Logomarca { get; set; }
        public bool DocumentoEncerrado { get; set; }
        public bool DocumentoCancelado { get; set; }
        public string Desenvolvedor { get; set; }
        public bool QuebrarLinhasObservacao { get; set; }
    }
}

namespace MDFe.Damdfe.Fast
{
    using MDFe.Damdfe.Base;

    public class DamdfeFrMDFe
    {
        readonly Report relatorio = new Report();

        /// <param name="proc">The authorised MDF-e (its MDFeProcMDFe).</param>
        public DamdfeFrMDFe(object proc, ConfiguracaoDamdfe configuracao, string arquivoRelatorio)
        {
            relatorio.Load(arquivoRelatorio);
            relatorio.RegisterData(new[] { proc }, "Documento");
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(configuracao))
            {
                var value = p.GetValue(configuracao);
                if (!(value is byte[])) relatorio.SetParameterValue(p.Name, value);
            }
        }

        public void ExportarPdf(string arquivo)
        {
            relatorio.Prepare();
            relatorio.Export(new PDFExport(), arquivo);
        }

        public void Visualizar(bool modal)
        {
            relatorio.Show();
        }
    }
}

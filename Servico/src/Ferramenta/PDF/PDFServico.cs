/*
 * Declares PDFServico, a ServicoBase subclass whose constructor only forwards the tela label,
 * which defaults to "PDF Servico".
 */
using Servico.Base;

namespace Servico.Ferramenta.PDF 
{
    public class PDFServico : ServicoBase
    {
        public PDFServico(string tela = "PDF Servico") : base(tela) 
        {
        }
    }
}

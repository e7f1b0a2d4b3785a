// Stand-in for the CTe.Utils assembly of the Zeus CT-e library (not served by NuGet).
// Loading of an authorized CT-e (cteProc) from XML text.
using DFe.Utils;
using CTe.Classes;

namespace CTe.Utils.CTe
{
    public static class ExtCteProc
    {
        public static cteProc CarregarDeXmlString(this cteProc cteProc, string xmlString)
        {
            return FuncoesXml.XmlStringParaClasse<cteProc>(xmlString);
        }
    }
}

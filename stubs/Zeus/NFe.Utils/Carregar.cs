// Stand-in for the NFe.Utils assembly of the Zeus NF-e library (not served by NuGet).
// Loading of an NF-e (or of an authorized nfeProc) from XML text or from a file.
using DFe.Utils;
using NFe.Classes;

namespace NFe.Utils.NFe
{
    public static class ExtNFe
    {
        /// <summary>Loads an NF-e from XML; the XML may be the bare NFe or an nfeProc holding it.</summary>
        public static Classes.NFe CarregarDeXmlString(this Classes.NFe nfe, string xmlString, bool ignorarOrdenacaoElementos = false)
        {
            var xmlNfe = FuncoesXml.ObterNodeDeStringXml(nameof(Classes.NFe), xmlString);
            if (xmlNfe == null)
                throw new InvalidOperationException("Nenhum objeto NFe encontrado no xml!");
            return FuncoesXml.XmlStringParaClasse<Classes.NFe>(xmlNfe, ignorarOrdenacaoElementos);
        }

        public static Classes.NFe CarregarDeArquivoXml(this Classes.NFe nfe, string arquivoXml, bool ignorarOrdenacaoElementos)
        {
            if (!File.Exists(arquivoXml))
                throw new FileNotFoundException("Arquivo " + arquivoXml + " não encontrado!");
            return nfe.CarregarDeXmlString(File.ReadAllText(arquivoXml), ignorarOrdenacaoElementos);
        }
    }
}

/// <summary>Loading of an authorized NF-e (nfeProc).</summary>
public static class ExtNfeProc
{
    public static nfeProc CarregarDeXmlString(this nfeProc nfeProc, string xmlString)
    {
        return FuncoesXml.XmlStringParaClasse<nfeProc>(xmlString);
    }
}

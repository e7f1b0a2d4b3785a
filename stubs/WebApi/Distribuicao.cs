// Stand-in for the distribution of received documents behind the DF-e API (the calls of
// MVXMLServico through DistribuicaoDFeClient): the NF-e XML files put in the folder recebidas/ are
// the documents the tax authority holds for their recipients.
// GET api/nfe/Manifestacao/ConsultaPorChaveDfe/{cnpj}/{cUF}/{chave} gives the note (schema 2, the
// whole XML) to its recipient as RetornoDistribuicaoDFE; GET .../CienciaDFE/{cnpj}/{chave} and
// .../ConfirmaDFE/{cnpj}/{chave} register the recipient's event as RetornoEventoManifestacaoDfe
// (cStat 135; the same event again, 573), kept in eventos/.
using System.Globalization;
using System.Xml.Linq;

namespace WebApi
{
    sealed class Distribuicao
    {
        static readonly XNamespace Ns = "http://www.portalfiscal.inf.br/nfe";
        readonly string recebidas, eventos;

        public Distribuicao(string pasta)
        {
            recebidas = Directory.CreateDirectory(Path.Combine(pasta, "recebidas")).FullName;
            eventos = Directory.CreateDirectory(Path.Combine(pasta, "eventos")).FullName;
        }

        /// <summary>The note of that key in recebidas/ (its NSU is its place among the files by name)
        /// when it is addressed to the CNPJ (as recipient or authorised to its XML), else null.</summary>
        (string arquivo, XElement raiz, int nsu) Nota(string cnpj, string chave)
        {
            var arquivos = Directory.GetFiles(recebidas, "*.xml").OrderBy(a => a, StringComparer.Ordinal).ToList();
            for (int i = 0; i < arquivos.Count; i++)
            {
                XElement raiz;
                try { raiz = XDocument.Load(arquivos[i]).Root; } catch (Exception) { continue; }
                var infNFe = raiz.DescendantsAndSelf(Ns + "infNFe").FirstOrDefault();
                if (((string)infNFe?.Attribute("Id"))?.Replace("NFe", "") != chave) continue;
                var interessados = infNFe.Elements(Ns + "dest").Concat(infNFe.Elements(Ns + "autXML"))
                    .SelectMany(e => e.Elements(Ns + "CNPJ").Concat(e.Elements(Ns + "CPF"))).Select(d => ((string)d).PadLeft(14, '0'));
                return interessados.Contains(cnpj) ? (arquivos[i], raiz, i + 1) : default;
            }
            return default;
        }

        static string Texto(XElement raiz, string grupo, string tag) =>
            (string)raiz.Descendants(Ns + grupo).FirstOrDefault()?.Element(Ns + tag) ?? "";

        public (int, object) ConsultaPorChave(string cnpj, string cUF, string chave)
        {
            if (Servidor.CnpjDaRota(cnpj) == null || cUF.Length != 2 || !cUF.All(char.IsDigit))
                return (400, new { Resultado = 1, Erro = $"CNPJ {cnpj} ou código da UF {cUF} inválido.", ResDFeResposta = new object[0] });
            var (arquivo, raiz, nsu) = Nota(cnpj, chave);
            if (arquivo == null)
                return (404, new { Resultado = 1, Erro = $"Nenhum documento da chave {chave} destinado a {cnpj}.", ResDFeResposta = new object[0] });
            string numeroNsu = nsu.ToString("D15");
            var resumo = new
            {
                CNPJCPF = Texto(raiz, "emit", "CNPJ") + Texto(raiz, "emit", "CPF"),
                xNome = Texto(raiz, "emit", "xNome"),
                IE = Texto(raiz, "emit", "IE"),
                dhEmi = Texto(raiz, "ide", "dhEmi"),
                tpNF = Texto(raiz, "ide", "tpNF") == "1" ? 1 : 0,
                vNF = decimal.Parse(Texto(raiz, "ICMSTot", "vNF"), CultureInfo.InvariantCulture),
                digVal = Texto(raiz, "infProt", "digVal"),
                dhRecbto = Texto(raiz, "infProt", "dhRecbto"),
                cSitNFe = 1,
                nProt = Texto(raiz, "infProt", "nProt"),
                NSU = numeroNsu,
                XML = File.ReadAllText(arquivo),
                Arquivo = Path.GetFileName(arquivo),
                schema = 2,
                chDFe = chave,
                IdXml = nsu,
                tipoXML = raiz.Name.LocalName
            };
            return (200, new { Resultado = 0, Erro = "", CUF = int.Parse(cUF), dhResp = Servidor.Agora(), ultNSU = numeroNsu, maxNSU = numeroNsu, ResDFeResposta = new[] { resumo } });
        }

        /// <summary>The recipient's event (210210 ciência, 210200 confirmação) on a note addressed to it.</summary>
        public (int, object) Manifesta(int tpEvento, string cnpj, string chave)
        {
            if (Servidor.CnpjDaRota(cnpj) == null)
                return (400, new { Resultado = 1, Erro = $"CNPJ {cnpj} inválido.", CStat = "" });
            if (Nota(cnpj, chave).arquivo == null)
                return (404, new { Resultado = 1, Erro = $"Nenhum documento da chave {chave} destinado a {cnpj}.", CStat = "" });
            string registro = Path.Combine(eventos, $"{chave}-{tpEvento}.txt");
            bool repetido;
            lock (this)
            {
                repetido = File.Exists(registro);
                if (!repetido) File.WriteAllText(registro, Servidor.Agora());
            }
            return (200, new
            {
                chNFe = chave, cOrgao = 91, CNPJ = cnpj, dhEvento = File.ReadAllText(registro), tpEvento, nSeqEvento = 1, versaoEvento = "1.00",
                Resultado = repetido ? 2 : 0, Erro = repetido ? "Rejeição: Duplicidade de evento" : "", CStat = repetido ? "573" : "135"
            });
        }
    }
}

// Stand-in for the national NFS-e service behind the DF-e API, in its test environment (tpAmb 2):
// POST api/nfse/{cnpj} (NfseClient.Enviar) carries the INI of the DPS that MVXMLDAL.GeraIniNfse
// writes, base64 in {"ini": ...}. The DPS's required fields are checked, and the service note is
// rejected naming what is missing (cStat 225, as the NF-e stand-in answers, with the DPS's id as the
// key the program stores) or generated (cStat 100): its number, the emitter's next one, in NProt, its
// 50-digit access key computed from the INI (the verification code) in ChNFe, and the NFSe XML, kept
// in nfse/. A DPS id already received is refused as the NF-e stand-in refuses a duplicate (cStat
// 204), with the key of the NFS-e it gave. GET api/nfseOld/Imprime/{cnpj}/{serie}/{numero}
// (NfseClient.Imprimir) prints an NFS-e it generated, found by the emitter, its number and its DPS's
// series, as text into danfse/.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

namespace WebApi
{
    sealed class Nfse
    {
        static readonly XNamespace Ns = "http://www.sped.fazenda.gov.br/nfse";
        readonly string geradas;

        /// <summary>The fields of the DPS the INI must carry (by its section and key names).</summary>
        static readonly (string secao, string[] chaves)[] Obrigatorios =
        {
            ("IdentificacaoRps", new[] { "Numero", "Serie", "DataEmissao", "Competencia" }),
            ("Prestador", new[] { "CNPJ", "CodigoMunicipio" }),
            ("Servico", new[] { "ItemListaServico", "Discriminacao", "CodigoMunicipio" }),
            ("Valores", new[] { "ValorServicos" }),
            ("tribMun", new[] { "tribISSQN", "tpRetISSQN" }),
        };

        readonly string danfse;

        public Nfse(string pasta)
        {
            geradas = Directory.CreateDirectory(Path.Combine(pasta, "nfse")).FullName;
            danfse = Directory.CreateDirectory(Path.Combine(pasta, "danfse")).FullName;
        }

        public (int, object) Envia(string cnpj, string corpo)
        {
            Ini dps;
            try
            {
                using var json = JsonDocument.Parse(corpo);
                dps = Ini.Le(Encoding.ASCII.GetString(Convert.FromBase64String(json.RootElement.GetProperty("ini").GetString())));
            }
            catch (Exception)
            {
                return (400, Servidor.Falha("Corpo inválido: esperado {\"ini\": INI em base64}."));
            }
            if (Servidor.CnpjDaRota(cnpj) == null)
                return (400, Servidor.Falha($"CNPJ do emitente inválido: {cnpj}."));

            var faltam = Obrigatorios.SelectMany(o => o.chaves.Where(c => dps[o.secao, c] == "").Select(c => $"[{o.secao}] {c}")).ToList();
            string motivo = faltam.Count > 0 ? "campo obrigatório ausente: " + string.Join(", ", faltam)
                : dps["Prestador", "CNPJ"].PadLeft(14, '0') != cnpj ? $"valor inválido: [Prestador] CNPJ={dps["Prestador", "CNPJ"]} (certificado {cnpj})" : null;
            if (motivo != null)
                return (400, new { Resultado = 2, CStat = "225", XMotivo = "Rejeição: " + motivo, ChNFe = IdDps(dps) });

            string dhProc = Servidor.Agora(), chave, xml;
            long numero;
            lock (this)
            {
                // a DPS id already received is refused as a duplicate (cStat 204), whatever the rest of the DPS, with the NFS-e it gave
                string id = IdDps(dps), gerada = id == null ? null : Directory.GetFiles(geradas).FirstOrDefault(f => File.ReadAllText(f).Contains($"Id=\"{id}\""));
                if (gerada != null)
                    return (400, new { Resultado = 2, CStat = "204", XMotivo = $"Rejeição: DPS já recebida [nNFSe:{XDocument.Load(gerada).Root.Descendants(Ns + "nNFSe").First().Value}]", ChNFe = Path.GetFileName(gerada).Split('-')[0] });
                numero = Directory.GetFiles(geradas).Count(f => Path.GetFileName(f).Substring(9, 14) == cnpj) + 1;
                chave = Chave(dps, cnpj, numero);
                xml = Xml(dps, chave, numero, dhProc);
                File.WriteAllText(Path.Combine(geradas, chave + "-NFSe.xml"), xml, new UTF8Encoding(false));
            }
            return (200, new { Resultado = 0, CStat = "100", XMotivo = "NFS-e gerada", NProt = numero.ToString(), ChNFe = chave, DhRegEvento = dhProc, Xml = xml });
        }

        public (int, object) Imprime(string cnpj, string serie, string numero)
        {
            if (Servidor.CnpjDaRota(cnpj) == null)
                return (400, Servidor.Falha($"CNPJ do emitente inválido: {cnpj}."));
            // the key holds the emitter's CNPJ and the NFS-e number (see Chave)
            string arquivo = numero.All(char.IsDigit) && numero.Length is > 0 and <= 13 ? Directory.GetFiles(geradas)
                .FirstOrDefault(f => Path.GetFileName(f).Substring(9, 27) == cnpj + long.Parse(numero).ToString("D13")) : null;
            var nfse = arquivo == null ? null : XDocument.Load(arquivo).Root;
            string T(string tag, string grupo = "infNFSe") => (string)nfse.Descendants(Ns + grupo).Descendants(Ns + tag).FirstOrDefault() ?? "";
            if (nfse == null || T("serie") != serie)
                return (404, Servidor.Falha($"NFS-e {numero} série {serie} não gerada para o emitente {cnpj}."));
            string chave = Path.GetFileName(arquivo).Substring(0, 50), impresso = Path.Combine(danfse, chave + ".txt");
            File.WriteAllText(impresso, string.Join(Environment.NewLine, "DANFSe - Documento Auxiliar da NFS-e",
                $"Nº {T("nNFSe")}   DPS {T("nDPS")} série {T("serie")}   Emissão {T("dhEmi")}   Processamento {T("dhProc")}", "Chave de acesso: " + chave,
                $"PRESTADOR: CNPJ {T("CNPJ", "emit")}   IM {T("IM", "emit")}", $"TOMADOR: {T("xNome", "toma")}   CNPJ/CPF {T("CNPJ", "toma")}{T("CPF", "toma")}",
                $"SERVIÇO: {T("cTribNac")} / {T("cTribMun")} - {T("xDescServ")}   Local {T("cLocPrestacao")}", $"VALOR DO SERVIÇO: {T("vServ")}   LÍQUIDO: {T("vLiq")}",
                "Emitida em ambiente de homologação - sem valor fiscal", ""), new UTF8Encoding(false));
            return (200, new { Resultado = 0, ChNFe = chave, NProt = T("nNFSe"), XMotivo = "DANFSe impresso em " + impresso });
        }

        /// <summary>The DPS's id: "DPS", municipality of the emitter (7), kind of register (2 CNPJ), CNPJ
        /// (14), series (5) and number (15) of the DPS; null when one of them is not there.</summary>
        static string IdDps(Ini dps)
        {
            string[] campos = { dps["Prestador", "CodigoMunicipio"], dps["Prestador", "CNPJ"], dps["IdentificacaoRps", "Serie"], dps["IdentificacaoRps", "Numero"] };
            if (campos.Any(c => c == "" || !c.All(char.IsDigit)))
                return null;
            return "DPS" + campos[0].PadLeft(7, '0') + "2" + campos[1].PadLeft(14, '0') + campos[2].PadLeft(5, '0') + campos[3].PadLeft(15, '0');
        }

        /// <summary>The access key as the national layout defines it: municipality of the emitter (7),
        /// generating environment (1), kind of register (1, 2 CNPJ), CNPJ (14), NFS-e number (13), year
        /// and month of the DPS (4), a numeric code (9, here from a hash of the INI) and the check digit.</summary>
        static string Chave(Ini dps, string cnpj, long numero)
        {
            var emissao = DateTime.ParseExact(dps["IdentificacaoRps", "DataEmissao"], "dd/MM/yyyy", CultureInfo.InvariantCulture);
            byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(string.Join("\n", Obrigatorios.SelectMany(o => o.chaves.Select(c => dps[o.secao, c])))));
            string codigo = (BitConverter.ToUInt32(hash, 0) % 1000000000).ToString("D9");
            string chave = dps["Prestador", "CodigoMunicipio"].PadLeft(7, '0') + "2" + "2" + cnpj + numero.ToString("D13") + emissao.ToString("yyMM") + codigo;
            return chave + Servidor.Modulo11(chave);
        }

        /// <summary>The generated NFS-e: infNFSe with its number and the DPS it was made from.</summary>
        static string Xml(Ini dps, string chave, long numero, string dhProc)
        {
            XElement El(string tag, string valor) => valor == "" ? null : new XElement(Ns + tag, valor);
            var dpsXml = new XElement(Ns + "DPS", new XElement(Ns + "infDPS", IdDps(dps) is string id ? new XAttribute("Id", id) : null, El("tpAmb", "2"), El("dhEmi", dps["IdentificacaoRps", "DataEmissao"]),
                El("serie", dps["IdentificacaoRps", "Serie"]), El("nDPS", dps["IdentificacaoRps", "Numero"]), El("dCompet", dps["IdentificacaoRps", "Competencia"]),
                El("tpEmit", "1"), El("cLocEmi", dps["Prestador", "CodigoMunicipio"]),
                new XElement(Ns + "prest", El("CNPJ", dps["Prestador", "CNPJ"]), El("IM", dps["Prestador", "InscricaoMunicipal"])),
                new XElement(Ns + "toma", El(dps["Tomador", "CNPJCPF"].Length == 11 ? "CPF" : "CNPJ", dps["Tomador", "CNPJCPF"]), El("xNome", dps["Tomador", "RazaoSocial"])),
                new XElement(Ns + "serv", new XElement(Ns + "locPrest", El("cLocPrestacao", dps["Servico", "CodigoMunicipio"])),
                    new XElement(Ns + "cServ", El("cTribNac", dps["Servico", "ItemListaServico"]), El("cTribMun", dps["Servico", "CodigoTributacaoMunicipio"]),
                        El("xDescServ", dps["Servico", "Discriminacao"]))),
                new XElement(Ns + "valores", new XElement(Ns + "vServPrest", El("vServ", dps["Valores", "ValorServicos"])),
                    new XElement(Ns + "trib", new XElement(Ns + "tribMun", El("tribISSQN", dps["tribMun", "tribISSQN"]), El("tpRetISSQN", dps["tribMun", "tpRetISSQN"]))))));
            var nfse = new XElement(Ns + "NFSe", new XAttribute("versao", "1.00"), new XElement(Ns + "infNFSe", new XAttribute("Id", "NFS" + chave),
                El("cLocIncid", dps["Servico", "CodigoMunicipio"]), El("nNFSe", numero.ToString()), El("ambGer", "2"), El("tpEmis", "1"),
                El("cStat", "100"), El("dhProc", dhProc),
                new XElement(Ns + "emit", El("CNPJ", dps["Prestador", "CNPJ"]), El("IM", dps["Prestador", "InscricaoMunicipal"])),
                new XElement(Ns + "valores", El("vLiq", dps["Valores", "ValorServicos"])), dpsXml));
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + nfse.ToString(SaveOptions.DisableFormatting);
        }
    }
}

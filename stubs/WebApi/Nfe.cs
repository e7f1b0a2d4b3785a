// Stand-in for the tax authority's side of NF-e emission behind the DF-e API, in its test
// environment (tpAmb 2): POST api/nfe/{cnpj}[/{impressora}] (NfeClient.Enviar) carries the INI that
// MVXMLDAL.GeraIniNfe writes, base64 in {TipoArq "ini", Conteudo}. The INI's required fields are
// checked, the access key is computed as the NF-e layout defines it, and the note is authorised
// (RetornoDfe: cStat 100, protocol, key and the nfeProc XML built from the INI) or rejected naming
// what is missing; a key already authorised is rejected as a duplicate (cStat 204, with its key).
// GET api/nfe/Imprime/{cnpj}/{chave}[/{impressora}] (NfeClient.Imprimir) prints the DANFE of a
// note it authorised as text into danfe/{impressora}/ and answers Resultado Ok.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace WebApi
{
    sealed class Nfe
    {
        static readonly XNamespace Ns = "http://www.portalfiscal.inf.br/nfe";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly string autorizadas, danfe;

        /// <summary>The fields of the layout the INI must carry (by its section and key names).</summary>
        static readonly (string secao, string[] chaves)[] Obrigatorios =
        {
            ("Identificacao", new[] { "cNF", "natOp", "mod", "serie", "numero", "dhEmi", "tpNF", "idDest", "tpImp", "TpEmis", "finNFe", "indFinal", "indPres" }),
            ("Emitente", new[] { "CNPJCPF", "xNome", "IE", "CRT", "xLgr", "nro", "xBairro", "cMun", "xMun", "UF", "cUF" }),
            ("Total", new[] { "vProd", "vNF" }),
            ("Transportador", new[] { "modFrete" }),
        };
        static readonly string[] DestinatarioNFe = { "xNome", "indIEDest", "xLgr", "nro", "xBairro", "cMun", "xMun", "UF" };
        static readonly string[] Produto = { "cProd", "xProd", "NCM", "CFOP", "uCom", "qCom", "vUnCom", "vProd", "uTrib", "qTrib", "vUnTrib" };

        public Nfe(string pasta)
        {
            autorizadas = Directory.CreateDirectory(Path.Combine(pasta, "autorizadas")).FullName;
            danfe = Directory.CreateDirectory(Path.Combine(pasta, "danfe")).FullName;
        }

        public (int, object) Envia(string cnpj, string corpo)
        {
            Ini nota;
            try
            {
                using var json = JsonDocument.Parse(corpo);
                if (json.RootElement.GetProperty("TipoArq").GetString() != "ini") throw new FormatException();
                nota = Ini.Le(Encoding.ASCII.GetString(Convert.FromBase64String(json.RootElement.GetProperty("Conteudo").GetString())));
            }
            catch (Exception)
            {
                return (400, Servidor.Falha("Corpo inválido: esperado {\"TipoArq\": \"ini\", \"Conteudo\": INI em base64}."));
            }
            if (Servidor.CnpjDaRota(cnpj) == null)
                return (400, Servidor.Falha($"CNPJ do emitente inválido: {cnpj}."));

            // a note refused with a well-formed key is answered with its key, as the program stores it
            var invalidos = CamposDaChave(nota);
            string chave = invalidos.Count == 0 ? Chave(nota) : null;
            string motivo = Consiste(nota, cnpj, invalidos);
            // Every refusal here, whether a field is missing, a key field is malformed or the
            // emitter differs, gets cStat 225 with one combined XMotivo. The authority answers
            // these cases with distinct rejection codes. No signature or schema check is made,
            // because only the INI's fields are looked at.
            if (motivo != null)
                return (400, new { Resultado = 2, CStat = "225", XMotivo = "Rejeição: " + motivo, ChNFe = chave });

            string dhRecbto = Servidor.Agora();
            string xml, nProt;
            lock (this)
            {
                // a key already authorised is refused (cStat 204), whatever the rest of the note, naming the protocol it has
                string arquivo = Path.Combine(autorizadas, chave + "-procNFe.xml");
                if (File.Exists(arquivo))
                    return (400, new { Resultado = 2, CStat = "204", XMotivo = $"Rejeição: Duplicidade de NF-e [nProt:{Texto(XDocument.Load(arquivo).Root, "infProt", "nProt")}]", ChNFe = chave });
                // cUF, year and a sequence of the notes authorised here: 15 digits
                nProt = "1" + nota["Emitente", "cUF"] + dhRecbto.Substring(2, 2) + (Directory.GetFiles(autorizadas).Length + 1).ToString("D10");
                xml = Xml(nota, chave, nProt, dhRecbto);
                File.WriteAllText(arquivo, xml, new UTF8Encoding(false));
            }
            return (200, new { Resultado = 0, CStat = "100", XMotivo = "Autorizado o uso da NF-e", NProt = nProt, ChNFe = chave, DhRegEvento = dhRecbto, Xml = xml });
        }

        /// <summary>What makes the tax authority refuse the note, or null: a required field missing, a
        /// field of the key malformed, or another emitter than the certificate's (the route's CNPJ).</summary>
        static string Consiste(Ini nota, string cnpj, List<string> invalidos)
        {
            var faltam = new List<string>();
            void Exige(string secao, IEnumerable<string> chaves) =>
                faltam.AddRange(chaves.Where(c => nota[secao, c] == "").Select(c => $"[{secao}] {c}"));

            foreach (var (secao, chaves) in Obrigatorios) Exige(secao, chaves);
            string mod = nota["Identificacao", "mod"];
            if ((mod == "55" || nota.Tem("Destinatario")) && nota["Destinatario", "CNPJCPF"] == "" && nota["Destinatario", "idEstrangeiro"] == "")
                faltam.Add("[Destinatario] CNPJCPF");
            if (mod == "55") Exige("Destinatario", DestinatarioNFe);
            if (!nota.Tem("Produto001")) faltam.Add("[Produto001]");
            for (int i = 1; nota.Tem($"Produto{i:D3}"); i++)
            {
                Exige($"Produto{i:D3}", Produto);
                Exige($"ICMS{i:D3}", new[] { "orig" });
                if (nota[$"ICMS{i:D3}", "CST"] == "" && nota[$"ICMS{i:D3}", "CSOSN"] == "") faltam.Add($"[ICMS{i:D3}] CST");
            }
            if (faltam.Count > 0) return "campo obrigatório ausente: " + string.Join(", ", faltam);

            string emitente = nota["Emitente", "CNPJCPF"];
            // The emitter's whole CNPJ, padded to 14 digits, must equal the route's. The authority
            // compares only the 8-digit CNPJ base with the certificate's, so a note from another
            // branch of the same company is refused here but accepted there.
            if (invalidos.Count == 0 && emitente.PadLeft(14, '0') != cnpj)
                invalidos.Add($"[Emitente] CNPJCPF={emitente} (certificado {cnpj})");
            return invalidos.Count > 0 ? "valor inválido: " + string.Join(", ", invalidos) : null;
        }

        /// <summary>The fields of the access key that are not there or not well formed.</summary>
        static List<string> CamposDaChave(Ini nota)
        {
            var invalidos = new List<string>();
            void Numero(string secao, string chave, int min, int max)
            {
                string v = nota[secao, chave];
                if (v.Length < min || v.Length > max || !v.All(char.IsDigit)) invalidos.Add($"[{secao}] {chave}={v}");
            }
            string mod = nota["Identificacao", "mod"];
            if (mod != "55" && mod != "65") invalidos.Add($"[Identificacao] mod={mod}");
            Numero("Emitente", "cUF", 2, 2);
            string emitente = nota["Emitente", "CNPJCPF"];
            if ((emitente.Length != 11 && emitente.Length != 14) || !emitente.All(char.IsDigit)) invalidos.Add($"[Emitente] CNPJCPF={emitente}");
            Numero("Identificacao", "serie", 1, 3);
            Numero("Identificacao", "numero", 1, 9);
            Numero("Identificacao", "TpEmis", 1, 1);
            Numero("Identificacao", "cNF", 1, 8);
            if (!DateTime.TryParseExact(nota["Identificacao", "dhEmi"], "dd/MM/yyyy HH:mm:ss", Inv, DateTimeStyles.None, out _))
                invalidos.Add($"[Identificacao] dhEmi={nota["Identificacao", "dhEmi"]}");
            return invalidos;
        }

        /// <summary>
        /// The 44-digit access key: cUF, AAMM of the emission, CNPJ, mod, serie, nNF, tpEmis, cNF and
        /// the check digit cDV (modulo 11 of the 43 before it).
        /// </summary>
        static string Chave(Ini nota)
        {
            var dhEmi = DateTime.ParseExact(nota["Identificacao", "dhEmi"], "dd/MM/yyyy HH:mm:ss", Inv);
            string chave = nota["Emitente", "cUF"] + dhEmi.ToString("yyMM") + nota["Emitente", "CNPJCPF"].PadLeft(14, '0')
                + nota["Identificacao", "mod"] + nota["Identificacao", "serie"].PadLeft(3, '0') + nota["Identificacao", "numero"].PadLeft(9, '0')
                + nota["Identificacao", "TpEmis"] + nota["Identificacao", "cNF"].PadLeft(8, '0');
            return chave + Servidor.Modulo11(chave);
        }

        /// <summary>The authorised note: nfeProc with the NFe built from the INI and its protocol.</summary>
        static string Xml(Ini nota, string chave, string nProt, string dhRecbto)
        {
            XElement El(string tag, string valor) => valor == "" ? null : new XElement(Ns + tag, Formata(tag, valor));
            IEnumerable<XElement> Campos(string secao, params string[] tags) => tags.Select(t =>
            {
                string[] par = t.Split('=');
                return El(par[0], nota[secao, par.Length > 1 ? par[1] : par[0]]);
            });
            IEnumerable<XElement> Todos(string secao) => nota.Chaves(secao).Select(c => El(c.chave, c.valor));
            XElement Documento(string secao, string tag = "CNPJCPF")
            {
                string doc = nota[secao, tag];
                return El(doc.Length == 11 ? "CPF" : "CNPJ", doc);
            }
            IEnumerable<string> Numeradas(string prefixo) => Enumerable.Range(1, 999).Select(i => $"{prefixo}{i:D3}").TakeWhile(nota.Tem);
            IEnumerable<XElement> Endereco(string secao) => Campos(secao, "xLgr", "nro", "xCpl", "xBairro", "cMun", "xMun", "UF", "CEP", "cPais", "xPais=Pais", "fone=Fone");

            var ide = new XElement(Ns + "ide", El("cUF", nota["Emitente", "cUF"]), El("cNF", nota["Identificacao", "cNF"].PadLeft(8, '0')),
                Campos("Identificacao", "natOp", "mod", "serie", "nNF=numero", "dhEmi", "dhSaiEnt", "tpNF", "idDest"), El("cMunFG", nota["Emitente", "cMun"]),
                Campos("Identificacao", "tpImp", "tpEmis=TpEmis"), El("cDV", chave.Substring(43)), El("tpAmb", "2"),
                Campos("Identificacao", "finNFe", "indFinal", "indPres", "procEmi", "verProc", "dhCont", "xJust"),
                Numeradas("NFRef").Select(s => new XElement(Ns + "NFref", El("refNFe", nota[s, "refNFe"]))));
            var emit = new XElement(Ns + "emit", Documento("Emitente"), Campos("Emitente", "xNome", "xFant"),
                new XElement(Ns + "enderEmit", Endereco("Emitente")), Campos("Emitente", "IE", "IM", "CNAE", "CRT"));
            var dest = !nota.Tem("Destinatario") ? null : new XElement(Ns + "dest", Documento("Destinatario"), Campos("Destinatario", "idEstrangeiro", "xNome"),
                new XElement(Ns + "enderDest", Endereco("Destinatario")), Campos("Destinatario", "indIEDest", "IE", "email=Email"));
            var entrega = !nota.Tem("Entrega") ? null : new XElement(Ns + "entrega", Documento("Entrega"), Campos("Entrega", "xNome", "xLgr", "nro", "xCpl",
                "xBairro", "cMun", "xMun", "UF", "CEP", "fone=Fone", "email=Email"));
            var autXml = Numeradas("autXML").Where(s => nota[s, "CNPJCPF"] != "").Select(s => new XElement(Ns + "autXML", Documento(s)));

            var det = Numeradas("Produto").Select((s, i) =>
            {
                string n = s.Substring(7);
                var prod = new XElement(Ns + "prod", Campos(s, "cProd"), El("cEAN", nota[s, "cEAN"] == "" ? "SEM GTIN" : nota[s, "cEAN"]),
                    Campos(s, "xProd", "NCM", "CEST", "EXTIPI", "CFOP", "uCom", "qCom", "vUnCom", "vProd"),
                    El("cEANTrib", nota[s, "cEANTrib"] == "" ? "SEM GTIN" : nota[s, "cEANTrib"]), Campos(s, "uTrib", "qTrib", "vUnTrib"),
                    new[] { "vFrete", "vSeg", "vDesc", "vOutro" }.Where(t => Valor(nota[s, t]) != 0).Select(t => El(t, nota[s, t])),
                    El("indTot", nota[s, "indTot"] == "" ? "1" : nota[s, "indTot"]),
                    Numeradas("rastro" + n).Select(r => new XElement(Ns + "rastro", Campos(r, "nLote", "qLote", "dFab", "dVal"))));
                string cst = nota["ICMS" + n, "CST"], csosn = nota["ICMS" + n, "CSOSN"];
                var icms = new XElement(Ns + "ICMS", new XElement(Ns + (csosn != "" && cst == "" ? "ICMSSN" + GrupoCsosn(csosn) : "ICMS" + GrupoCst(cst)), Todos("ICMS" + n)));
                var imposto = new XElement(Ns + "imposto", Campos(s, "vTotTrib"), icms,
                    !nota.Tem("IPI" + n) ? null : new XElement(Ns + "IPI", Campos("IPI" + n, "cEnq"),
                        new XElement(Ns + (nota["IPI" + n, "CST"] is "00" or "49" or "50" or "99" ? "IPITrib" : "IPINT"), Campos("IPI" + n, "CST", "vBC", "pIPI", "vIPI"))),
                    !nota.Tem("II" + n) ? null : new XElement(Ns + "II", Campos("II" + n, "vBC", "vDespAdu", "vII", "vIOF")),
                    Contribuicao("PIS", n), Contribuicao("COFINS", n),
                    !nota.Tem("ICMSUFDEST" + n) ? null : new XElement(Ns + "ICMSUFDest", Todos("ICMSUFDEST" + n)));
                return new XElement(Ns + "det", new XAttribute("nItem", i + 1), prod, imposto, Campos(s, "infAdProd"));
            });
            XElement Contribuicao(string tributo, string n)
            {
                string cst = nota[tributo + n, "CST"];
                if (!nota.Tem(tributo + n)) return null;
                string grupo = cst == "01" || cst == "02" ? "Aliq" : cst == "03" ? "Qtde" : string.CompareOrdinal(cst, "04") >= 0 && string.CompareOrdinal(cst, "09") <= 0 ? "NT" : "Outr";
                return new XElement(Ns + tributo, new XElement(Ns + tributo + grupo, Todos(tributo + n)));
            }

            var total = new XElement(Ns + "total", new XElement(Ns + "ICMSTot", new[] { "vBC", "vICMS", "vICMSDeson", "vFCPUFDest", "vICMSUFDest", "vFCP", "vBCST",
                "vST", "vFCPST", "vProd", "vFrete", "vSeg", "vDesc", "vII", "vIPI", "vIPIDevol", "vPIS", "vCOFINS", "vOutro", "vNF", "vTotTrib" }
                .Select(t => El(t, nota["Total", t] == "" ? "0" : nota["Total", t]))));
            var transp = new XElement(Ns + "transp", Campos("Transportador", "modFrete"),
                nota["Transportador", "CNPJCPF"] == "" && nota["Transportador", "xNome"] == "" ? null
                    : new XElement(Ns + "transporta", Documento("Transportador"), Campos("Transportador", "xNome", "IE", "xEnder", "xMun", "UF")),
                Numeradas("Volume").Where(s => Valor(nota[s, "qVol"]) != 0).Select(s => new XElement(Ns + "vol", Campos(s, "qVol", "esp", "marca=Marca", "nVol", "pesoL", "pesoB"))));
            var cobr = !nota.Tem("Fatura") ? null : new XElement(Ns + "cobr", new XElement(Ns + "fat", Campos("Fatura", "nFat", "vOrig", "vDesc", "vLiq")),
                Numeradas("Duplicata").Select(s => new XElement(Ns + "dup", Campos(s, "nDup", "dVenc", "vDup"))));
            var pag = new XElement(Ns + "pag", Numeradas("pag").Select(s => new XElement(Ns + "detPag", Campos(s, "indPag", "tPag=tpag", "xPag=xpag"),
                El("vPag", nota[s, "vPag"] == "" ? "0" : nota[s, "vPag"]))));
            var infAdic = new XElement(Ns + "infAdic", Campos("DadosAdicionais", "infAdFisco", "infCpl"));

            var nfe = new XElement(Ns + "NFe", new XElement(Ns + "infNFe", new XAttribute("versao", "4.00"), new XAttribute("Id", "NFe" + chave),
                ide, emit, dest, entrega, autXml, det, total, transp, cobr, pag, infAdic));
            // digVal here is the SHA-1 of the whole unsigned NFe element as serialized. In the
            // authority's protocol it is the DigestValue of the note's XML signature, taken over
            // the canonicalized infNFe, so the two values never match.
            string digVal = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(nfe.ToString(SaveOptions.DisableFormatting))));
            var prot = new XElement(Ns + "protNFe", new XAttribute("versao", "4.00"), new XElement(Ns + "infProt", new XAttribute("Id", "ID" + nProt),
                El("tpAmb", "2"), El("verAplic", "WebApi-stand-in"), El("chNFe", chave), El("dhRecbto", dhRecbto), El("nProt", nProt),
                El("digVal", digVal), El("cStat", "100"), El("xMotivo", "Autorizado o uso da NF-e")));
            var proc = new XElement(Ns + "nfeProc", new XAttribute("versao", "4.00"), nfe, prot);
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + proc.ToString(SaveOptions.DisableFormatting);
        }

        static string GrupoCst(string cst) => cst == "41" || cst == "50" ? "40" : cst;

        static string GrupoCsosn(string csosn) => csosn == "103" || csosn == "300" || csosn == "400" ? "102" : csosn == "203" ? "202" : csosn;

        static decimal Valor(string v) => decimal.TryParse(v.Replace(',', '.'), NumberStyles.Number, Inv, out decimal d) ? d : 0;

        /// <summary>
        /// The INI's values as the layout writes them: decimals (written by the program in its own
        /// culture) with a point, quantities with 4 places, values with 2, unit values with 2 to 10,
        /// rates with 2 to 4, weights (pesoL, pesoB) with 3; dates and times as AAAA-MM-DD and
        /// AAAA-MM-DDThh:mm:ss-03:00.
        /// </summary>
        static string Formata(string tag, string valor)
        {
            if (DateTime.TryParseExact(valor, "dd/MM/yyyy HH:mm:ss", Inv, DateTimeStyles.None, out DateTime dh))
                return dh.ToString("yyyy-MM-ddTHH:mm:ss", Inv) + "-03:00";
            if (DateTime.TryParseExact(valor, "dd/MM/yyyy", Inv, DateTimeStyles.None, out DateTime d))
                return d.ToString("yyyy-MM-dd", Inv);
            bool peso = tag == "pesoL" || tag == "pesoB";
            if (tag.Length < 2 || "vqp".IndexOf(tag[0]) < 0 || (!char.IsUpper(tag[1]) && !peso) || !Regex.IsMatch(valor, @"^-?\d+([.,]\d+)?$") || tag == "qVol")
                return valor;
            string formato = peso ? "0.000" : tag[0] == 'q' ? "0.0000" : tag[0] == 'p' ? "0.00##" : tag.StartsWith("vUn") ? "0.00########" : "0.00";
            return Valor(valor).ToString(formato, Inv);
        }

        public (int, object) Imprime(string cnpj, string chave, string impressora)
        {
            if (Servidor.CnpjDaRota(cnpj) == null)
                return (400, Servidor.Falha($"CNPJ do emitente inválido: {cnpj}."));
            string arquivo = Path.Combine(autorizadas, chave + "-procNFe.xml");
            if (chave.Length != 44 || !chave.All(char.IsDigit) || chave.Substring(6, 14) != cnpj || !File.Exists(arquivo))
                return (404, Servidor.Falha($"NF-e {chave} não autorizada para o emitente {cnpj}."));
            var proc = XDocument.Load(arquivo).Root;
            string pasta = Directory.CreateDirectory(Path.Combine(danfe, impressora == "" ? "padrao" : string.Concat(impressora.Split(Path.GetInvalidFileNameChars())))).FullName;
            string impresso = Path.Combine(pasta, chave + ".txt");
            File.WriteAllText(impresso, Danfe(proc), new UTF8Encoding(false));
            return (200, new { Resultado = 0, ChNFe = chave, NProt = Texto(proc, "infProt", "nProt"), XMotivo = "DANFE impresso em " + impresso });
        }

        static string Texto(XElement raiz, string grupo, string tag) =>
            (string)raiz.Descendants(Ns + grupo).FirstOrDefault()?.Element(Ns + tag) ?? "";

        /// <summary>The DANFE's blocks as text: identification, key and protocol, parties, items, totals.</summary>
        static string Danfe(XElement proc)
        {
            var t = new StringBuilder();
            string chave = Texto(proc, "infProt", "chNFe");
            t.AppendLine("DANFE - Documento Auxiliar da Nota Fiscal Eletrônica");
            t.AppendLine($"{(Texto(proc, "ide", "tpNF") == "1" ? "1 - Saída" : "0 - Entrada")}   Nº {Texto(proc, "ide", "nNF")}   Série {Texto(proc, "ide", "serie")}   Emissão {Texto(proc, "ide", "dhEmi")}");
            t.AppendLine("Chave de acesso: " + Regex.Replace(chave, ".{4}(?!$)", "$0 "));
            t.AppendLine($"Protocolo de autorização: {Texto(proc, "infProt", "nProt")} {Texto(proc, "infProt", "dhRecbto")}");
            t.AppendLine("Natureza da operação: " + Texto(proc, "ide", "natOp"));
            foreach (var (titulo, grupo, endereco) in new[] { ("EMITENTE", "emit", "enderEmit"), ("DESTINATÁRIO", "dest", "enderDest") })
            {
                string doc = Texto(proc, grupo, "CNPJ") + Texto(proc, grupo, "CPF");
                t.AppendLine($"{titulo}: {Texto(proc, grupo, "xNome")}   CNPJ/CPF {doc}   IE {Texto(proc, grupo, "IE")}");
                t.AppendLine($"  {Texto(proc, endereco, "xLgr")}, {Texto(proc, endereco, "nro")} - {Texto(proc, endereco, "xBairro")} - {Texto(proc, endereco, "xMun")}/{Texto(proc, endereco, "UF")} CEP {Texto(proc, endereco, "CEP")}");
            }
            t.AppendLine("PRODUTOS: código | descrição | NCM | CFOP | un | quantidade | valor unitário | valor total");
            foreach (var prod in proc.Descendants(Ns + "prod"))
                t.AppendLine("  " + string.Join(" | ", new[] { "cProd", "xProd", "NCM", "CFOP", "uCom", "qCom", "vUnCom", "vProd" }.Select(c => (string)prod.Element(Ns + c))));
            t.AppendLine($"TOTAIS: base ICMS {Texto(proc, "ICMSTot", "vBC")}   ICMS {Texto(proc, "ICMSTot", "vICMS")}   produtos {Texto(proc, "ICMSTot", "vProd")}   frete {Texto(proc, "ICMSTot", "vFrete")}   desconto {Texto(proc, "ICMSTot", "vDesc")}   TOTAL DA NOTA {Texto(proc, "ICMSTot", "vNF")}");
            t.AppendLine("Informações complementares: " + Texto(proc, "infAdic", "infCpl"));
            t.AppendLine("Emitida em ambiente de homologação - sem valor fiscal");
            return t.ToString();
        }
    }

    /// <summary>The INI as MVXMLDAL writes it: [Secao] blocks of Chave=valor lines; names ignore case.</summary>
    sealed class Ini
    {
        readonly List<(string secao, List<(string chave, string valor)> chaves)> secoes = new List<(string, List<(string, string)>)>();

        public static Ini Le(string texto)
        {
            var ini = new Ini();
            List<(string, string)> atual = null;
            foreach (string linha in texto.Split('\n').Select(l => l.Trim()))
            {
                if (linha.StartsWith("[") && linha.EndsWith("]"))
                    ini.secoes.Add((linha.Substring(1, linha.Length - 2), atual = new List<(string, string)>()));
                else if (atual != null && linha.IndexOf('=') > 0)
                    atual.Add((linha.Substring(0, linha.IndexOf('=')).Trim(), linha.Substring(linha.IndexOf('=') + 1).Trim()));
            }
            return ini;
        }

        public bool Tem(string secao) => secoes.Any(s => string.Equals(s.secao, secao, StringComparison.OrdinalIgnoreCase));

        /// <summary>The section's keys with a value, in the INI's order.</summary>
        public IEnumerable<(string chave, string valor)> Chaves(string secao) =>
            secoes.Where(s => string.Equals(s.secao, secao, StringComparison.OrdinalIgnoreCase)).SelectMany(s => s.chaves).Where(c => c.valor != "");

        /// <summary>The value, "" when the section or key is missing.</summary>
        public string this[string secao, string chave] =>
            Chaves(secao).FirstOrDefault(c => string.Equals(c.chave, chave, StringComparison.OrdinalIgnoreCase)).valor ?? "";
    }
}

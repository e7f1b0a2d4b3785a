// Stand-in for the remote web APIs that DfeClient calls, which can't be had here: the DF-e API
// (Comum.UrlApiDFE and UrlApiManifestacao, port 9000: NF-e and NFS-e emission and print, the tax
// register and GTIN lookups, distribution of received documents), the bank slip API
// (UrlApiBoleto, 9100) and the postal code API (UrlApiCEP, 9200). It answers only the routes the
// program's screens and MVXMLServico call, in the shapes those clients send and read, from the
// request and the data files in dados/ (CEP base, tax register, GTIN) and the folder it keeps.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace WebApi
{
    /// <summary>
    /// One HttpListener on the three localhost ports; a request is routed by the port it came in on.
    /// The folder holds recebidas/ (the NF-e XML files served by distribution), and what the
    /// stand-in writes: autorizadas/ (the notes it authorised), nfse/ (the NFS-e it generated), danfe/, danfse/,
    /// eventos/.
    /// </summary>
    public sealed class Servidor : IDisposable
    {
        static readonly JsonSerializerOptions Opcoes = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly HttpListener ouvinte = new HttpListener();
        readonly int portaDfe, portaBoleto, portaCep;
        readonly Nfe nfe;
        readonly Nfse nfse;
        readonly Consultas consultas;
        readonly Distribuicao distribuicao;

        public Servidor(string pasta, int portaDfe = 9000, int portaBoleto = 9100, int portaCep = 9200)
        {
            this.portaDfe = portaDfe;
            this.portaBoleto = portaBoleto;
            this.portaCep = portaCep;
            string dados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dados");
            nfe = new Nfe(pasta);
            nfse = new Nfse(pasta);
            consultas = new Consultas(dados);
            distribuicao = new Distribuicao(pasta);
            foreach (int porta in new[] { portaDfe, portaBoleto, portaCep })
                ouvinte.Prefixes.Add($"http://localhost:{porta}/");
        }

        public void Inicia()
        {
            ouvinte.Start();
            Task.Run(async () =>
            {
                while (ouvinte.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = await ouvinte.GetContextAsync(); } catch { return; }
                    _ = Task.Run(() => Atende(ctx));
                }
            });
        }

        void Atende(HttpListenerContext ctx)
        {
            int status;
            object corpo;
            try
            {
                string recebido = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string[] rota = ctx.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
                int porta = ctx.Request.LocalEndPoint.Port;
                (status, corpo) = porta == portaCep ? RotaCep(ctx.Request.HttpMethod, rota)
                    : porta == portaBoleto ? RotaBoleto(ctx.Request.HttpMethod, rota, recebido)
                    : RotaDfe(ctx.Request.HttpMethod, rota, recebido);
            }
            catch (Exception ex)
            {
                (status, corpo) = (500, Falha("Erro no stand-in: " + ex.Message));
            }
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} {ctx.Request.HttpMethod} {ctx.Request.Url} -> {status}");
            byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(corpo, Opcoes));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static bool E(string[] rota, int i, string nome) => rota.Length > i && string.Equals(rota[i], nome, StringComparison.OrdinalIgnoreCase);

        (int, object) RotaCep(string verbo, string[] rota)
        {
            if (verbo == "GET" && rota.Length == 4 && E(rota, 0, "api") && E(rota, 1, "consulta") && E(rota, 2, "cep"))
                return consultas.Cep(rota[3]);
            return NaoAtendida(verbo, rota);
        }

        (int, object) RotaBoleto(string verbo, string[] rota, string recebido)
        {
            if (verbo == "POST" && rota.Length == 3 && E(rota, 0, "api") && E(rota, 1, "boleto") && E(rota, 2, "GeraBoleto"))
                return Boleto.Gera(recebido);
            return NaoAtendida(verbo, rota);
        }

        (int, object) RotaDfe(string verbo, string[] rota, string recebido)
        {
            if (verbo == "GET" && rota.Length == 5 && E(rota, 0, "api") && E(rota, 1, "gtin") && E(rota, 2, "Consulta"))
                return consultas.Gtin(rota[3], rota[4]);
            if (verbo == "POST" && rota.Length == 3 && E(rota, 0, "api") && E(rota, 1, "nfse"))
                return nfse.Envia(rota[2], recebido);
            if (verbo == "GET" && rota.Length == 6 && E(rota, 0, "api") && E(rota, 1, "nfseOld") && E(rota, 2, "Imprime"))
                return nfse.Imprime(rota[3], rota[4], rota[5]);
            if (!E(rota, 0, "api") || !E(rota, 1, "nfe"))
                return NaoAtendida(verbo, rota);
            if (verbo == "GET" && rota.Length == 7 && E(rota, 2, "ConsultaCad"))
                return consultas.Cadastro(rota[3], rota[4], rota[5], rota[6]);
            if (verbo == "GET" && (rota.Length == 5 || rota.Length == 6) && E(rota, 2, "Imprime"))
                return nfe.Imprime(rota[3], rota[4], rota.Length == 6 ? rota[5] : "");
            if (verbo == "GET" && rota.Length == 7 && E(rota, 2, "Manifestacao") && E(rota, 3, "ConsultaPorChaveDfe"))
                return distribuicao.ConsultaPorChave(rota[4], rota[5], rota[6]);
            if (verbo == "GET" && rota.Length == 6 && E(rota, 2, "Manifestacao") && (E(rota, 3, "CienciaDFE") || E(rota, 3, "ConfirmaDFE")))
                return distribuicao.Manifesta(E(rota, 3, "CienciaDFE") ? 210210 : 210200, rota[4], rota[5]);
            if (verbo == "POST" && (rota.Length == 3 || rota.Length == 4) && rota[2].All(char.IsDigit))
                return nfe.Envia(rota[2], recebido);
            return NaoAtendida(verbo, rota);
        }

        static (int, object) NaoAtendida(string verbo, string[] rota) =>
            (404, Falha($"Rota não atendida pelo stand-in: {verbo} /{string.Join("/", rota)}"));

        /// <summary>The clients' failure shape (RetornoDfe, RetornoBoleto): Resultado Falha (1) and the message.</summary>
        internal static Dictionary<string, object> Falha(string erro) => new Dictionary<string, object> { ["Resultado"] = 1, ["Erro"] = erro };

        internal static string Digitos(string s) => new string((s ?? "").Where(char.IsDigit).ToArray());

        /// <summary>The CNPJ of the route (a CPF is sent padded to 14), as the DF-e clients send it; null when it is not 14 digits.</summary>
        internal static string CnpjDaRota(string cnpj) => cnpj.Length == 14 && cnpj.All(char.IsDigit) ? cnpj : null;

        /// <summary>Modulo 11 check digit, weights 2 up to pesoMaximo from the right and again from 2; a
        /// remainder below 2 gives 0.</summary>
        internal static int Modulo11(string numero, int pesoMaximo = 9)
        {
            int soma = 0;
            for (int i = numero.Length - 1, peso = 2; i >= 0; i--, peso = peso == pesoMaximo ? 2 : peso + 1)
                soma += (numero[i] - '0') * peso;
            int resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }

        /// <summary>The time now, written as the program writes its notes' times: the machine's clock
        /// read as Brasília time.</summary>
        internal static string Agora() => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "-03:00";

        /// <summary>Lines of a data file, fields split on ';', blank and '#' lines left out.</summary>
        internal static List<string[]> LeDados(string arquivo) =>
            File.ReadAllLines(arquivo, Encoding.UTF8).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split(';')).ToList();

        public void Dispose() => ouvinte.Close();

        /// <summary>WebApi.exe [--pasta DIR] [--dfe 9000] [--boleto 9100] [--cep 9200]</summary>
        static void Main(string[] args)
        {
            string pasta = Path.Combine(Path.GetTempPath(), "tortavio-api");
            int dfe = 9000, boleto = 9100, cep = 9200;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--pasta") pasta = args[i + 1];
                else if (args[i] == "--dfe") dfe = int.Parse(args[i + 1]);
                else if (args[i] == "--boleto") boleto = int.Parse(args[i + 1]);
                else if (args[i] == "--cep") cep = int.Parse(args[i + 1]);
            }
            var servidor = new Servidor(pasta, dfe, boleto, cep);
            servidor.Inicia();
            Console.WriteLine($"WebApi: DF-e http://localhost:{dfe}/, boletos http://localhost:{boleto}/, CEP http://localhost:{cep}/; pasta {pasta}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

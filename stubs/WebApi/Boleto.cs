// Stand-in for the bank slip API (UrlApiBoleto): POST api/boleto/GeraBoleto (BoletoClient.
// GeraBoletoAsync, from FmCarregandoBoleto) carries the ACBRBoleto (Cedente and ListaBoletos) as
// JSON. Each slip gets its bar code and typeable line as the FEBRABAN layout composes them (bank,
// currency 9, check digit, due factor, value and a 25-digit free field, here agência, carteira,
// nosso número and conta); the slips come back as one text file in base64 (RetornoBoleto).
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace WebApi
{
    static class Boleto
    {
        public static (int, object) Gera(string corpo)
        {
            JsonElement raiz;
            try { raiz = JsonDocument.Parse(corpo).RootElement; }
            catch (Exception) { return (400, Servidor.Falha("Corpo inválido: esperado o boleto (Cedente, ListaBoletos) em JSON.")); }

            var cedente = raiz.GetProperty("Cedente");
            var titulos = raiz.GetProperty("ListaBoletos").EnumerateArray().ToList();
            var faltam = new[] { "BancoCodigo", "Agencia", "Conta", "Nome", "CNPJ" }.Where(c => Texto(cedente, c) == "").Select(c => "Cedente." + c).ToList();
            if (Servidor.Digitos(Texto(cedente, "BancoCodigo")).Length != 3 && Texto(cedente, "BancoCodigo") != "") faltam.Add("Cedente.BancoCodigo");
            if (titulos.Count == 0) faltam.Add("ListaBoletos");
            for (int i = 0; i < titulos.Count; i++)
            {
                faltam.AddRange(new[] { "NossoNumero", "Carteira", "SacadoNome", "SacadoCNPJ" }.Where(c => Texto(titulos[i], c) == "").Select(c => $"ListaBoletos[{i}].{c}"));
                if (Vencimento(titulos[i]) == null) faltam.Add($"ListaBoletos[{i}].DataVencimento");
                if (titulos[i].GetProperty("ValorDocumento").GetDecimal() <= 0) faltam.Add($"ListaBoletos[{i}].ValorDocumento");
            }
            if (faltam.Count > 0)
                return (400, Servidor.Falha("Boleto recusado. Campo obrigatório ausente ou inválido: " + string.Join(", ", faltam)));

            var texto = new StringBuilder();
            var retornos = new List<object>();
            foreach (var titulo in titulos)
            {
                DateTime vencimento = Vencimento(titulo).Value;
                decimal valor = titulo.GetProperty("ValorDocumento").GetDecimal();
                string livre = Campo(Texto(cedente, "Agencia"), 4) + Campo(Texto(titulo, "Carteira"), 2) + Campo(Texto(titulo, "NossoNumero"), 11) + Campo(Texto(cedente, "Conta"), 7) + "0";
                string semDv = Texto(cedente, "BancoCodigo") + "9" + Fator(vencimento) + ((long)Math.Round(valor * 100)).ToString("D10") + livre;
                int dv = Servidor.Modulo11(semDv);
                string barras = semDv.Substring(0, 4) + (dv == 0 ? 1 : dv) + semDv.Substring(4);
                string linha = Bloco(barras.Substring(0, 4) + livre.Substring(0, 5)) + " " + Bloco(livre.Substring(5, 10)) + " " + Bloco(livre.Substring(15, 10))
                    + " " + barras[4] + " " + barras.Substring(5, 14);
                texto.AppendLine($"Beneficiário: {Texto(cedente, "Nome")}  CNPJ {Texto(cedente, "CNPJ")}  Agência/Conta {Texto(cedente, "Agencia")}/{Texto(cedente, "Conta")}");
                texto.AppendLine($"Pagador: {Texto(titulo, "SacadoNome")}  CNPJ/CPF {Texto(titulo, "SacadoCNPJ")}");
                texto.AppendLine($"Documento {Texto(titulo, "NumeroDocumento")}  Nosso número {Texto(titulo, "NossoNumero")}  Vencimento {vencimento:dd/MM/yyyy}  Valor {valor.ToString("N2", new CultureInfo("pt-BR"))}");
                texto.AppendLine("Linha digitável: " + linha);
                texto.AppendLine("Código de barras: " + barras);
                texto.AppendLine();
                retornos.Add(new { ContaNumero = Texto(titulo, "SeuNumero"), NossoNumeroBanco = Texto(titulo, "NossoNumero"), CNPJCliente = Texto(titulo, "SacadoCNPJ"), LinhaDigitavel = linha, CodigoBarras = barras });
            }
            return (200, new
            {
                Resultado = 0, Erro = "", Base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(texto.ToString())), NomeArquivoGerado = "boletos.txt",
                ListaRetornosPorConta = retornos, DataInicioTransferencia = DateTime.Now
            });
        }

        static string Texto(JsonElement e, string nome) =>
            e.TryGetProperty(nome, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString().Trim() : "";

        /// <summary>The due date, sent as {Year, Month, Day} (DateOnly) or as text.</summary>
        static DateTime? Vencimento(JsonElement titulo)
        {
            if (!titulo.TryGetProperty("DataVencimento", out var d)) return null;
            if (d.ValueKind == JsonValueKind.Object && d.GetProperty("Year").GetInt32() > 1)
                return new DateTime(d.GetProperty("Year").GetInt32(), d.GetProperty("Month").GetInt32(), d.GetProperty("Day").GetInt32());
            return d.ValueKind == JsonValueKind.String && DateTime.TryParse(d.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var v) ? v : null;
        }

        /// <summary>Days from 07/10/1997 to the due date; from 10000 on the count starts again at 1000.</summary>
        static string Fator(DateTime vencimento)
        {
            int dias = (vencimento.Date - new DateTime(1997, 10, 7)).Days;
            return (dias < 10000 ? dias : (dias - 10000) % 9000 + 1000).ToString("D4");
        }

        /// <summary>The digits of a field, right-aligned in n places.</summary>
        static string Campo(string valor, int n)
        {
            string d = Servidor.Digitos(valor).PadLeft(n, '0');
            return d.Substring(d.Length - n);
        }

        /// <summary>A field of the typeable line with its modulo 10 digit (weights 2 and 1 from the right), split after 5.</summary>
        static string Bloco(string campo)
        {
            int soma = 0;
            for (int i = campo.Length - 1, peso = 2; i >= 0; i--, peso = 3 - peso)
            {
                int p = (campo[i] - '0') * peso;
                soma += p / 10 + p % 10;
            }
            string com = campo + (10 - soma % 10) % 10;
            return com.Substring(0, 5) + "." + com.Substring(5);
        }
    }
}

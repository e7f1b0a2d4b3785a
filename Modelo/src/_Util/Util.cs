using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Modelo._Util
{
    /// <summary>
    /// Shared helpers of every layer: text tests and clean-up, conversions of database and screen
    /// values, the Consistir* field checks (they return "" when the value is valid and a message
    /// otherwise), rounding, dates, SQL filter text and document numbers.
    /// </summary>
    public static partial class Util
    {
        #region Texto

        /// <summary>
        /// True when the text is null, empty or only blanks. Also written valor.StringVaziaNulaEmBranco()
        /// by files that only have `using static Util`, so it stays an extension here.
        /// </summary>
        public static bool StringVaziaNulaEmBranco(this string valor)
        {
            return string.IsNullOrWhiteSpace(valor);
        }

        /// <summary>
        /// True when any of the values is null, a database null, or text that is empty or only
        /// blanks (a number or a flag is never blank). With no value, false.
        /// </summary>
        public static bool StringVaziaNulaEmBranco(params object[] valores)
        {
            return valores != null && valores.Any(v => v == null || v == DBNull.Value || string.IsNullOrWhiteSpace(v.ToString()));
        }

        /// <summary>
        /// Trims the text and removes control characters (line breaks, tabs) and the quote and pipe
        /// characters that would break SQL text or the pipe-separated files. Null gives "".
        /// </summary>
        public static string LimparCaracteres(string valor)
        {
            if (valor == null) return "";
            var sb = new StringBuilder(valor.Length);
            foreach (char c in valor)
            {
                if (char.IsControl(c) || c == '\'' || c == '"' || c == '|') continue;
                sb.Append(c);
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Cuts the text to at most tamanho characters. Null gives ""; a tamanho of 0 or less
        /// leaves the text whole.
        /// </summary>
        public static string Truncar(string valor, int tamanho)
        {
            if (valor == null) return "";
            if (tamanho <= 0 || valor.Length <= tamanho) return valor;
            return valor.Substring(0, tamanho);
        }

        /// <summary>
        /// Part of the text from inicio with at most tamanho characters; never throws on short text.
        /// </summary>
        public static string Truncar(string valor, int inicio, int tamanho)
        {
            if (valor == null || inicio >= valor.Length) return "";
            if (inicio < 0) inicio = 0;
            return valor.Substring(inicio, Math.Min(tamanho, valor.Length - inicio));
        }

        /// <summary>
        /// Only the digits of the text ("(11) 4321-0000" gives "1143210000"). Null gives "".
        /// </summary>
        public static string RetornaNumeros(string valor)
        {
            if (valor == null) return "";
            return new string(valor.Where(char.IsDigit).ToArray());
        }

        public static string ExtrairNumeros(string valor)
        {
            return RetornaNumeros(valor);
        }

        /// <summary>
        /// True when the text is not blank and holds digits only.
        /// </summary>
        public static bool StringSomenteNumeros(string valor)
        {
            return !StringVaziaNulaEmBranco(valor) && valor.Trim().All(char.IsDigit);
        }

        /// <summary>
        /// First element of a list typed in one field ("a@x.com; b@x.com" gives "a@x.com"),
        /// split on ';', ',' or '/'. Null gives "".
        /// </summary>
        public static string ObtemPrimeiroElemento(string valor)
        {
            if (StringVaziaNulaEmBranco(valor)) return "";
            return valor.Split(new[] { ';', ',', '/' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Trim())
                        .FirstOrDefault(x => x != "") ?? "";
        }

        public static string SubstituiNaString(string valor, string procurar, string substituir, RegexOptions opcoes)
        {
            if (valor == null) return null;
            return Regex.Replace(valor, Regex.Escape(procurar), substituir ?? "", opcoes);
        }

        public static string RemoveAcentos(string valor)
        {
            if (valor == null) return null;
            string decomposto = valor.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder(decomposto.Length);
            foreach (char c in decomposto)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) sb.Append(c);
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Removes accents and keeps only letters, digits and blanks. Null gives "".
        /// </summary>
        public static string RemoveAcentosECaracteresEspeciais(string valor)
        {
            if (valor == null) return "";
            string semAcentos = RemoveAcentos(valor);
            return new string(semAcentos.Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
        }

        /// <summary>
        /// Lower-case, accent-free identifier of letters and digits joined by '-', cut to
        /// tamanho characters: "Loja São João" gives "loja-sao-joao".
        /// </summary>
        public static string GeraSlug(string valor, int tamanho)
        {
            if (StringVaziaNulaEmBranco(valor)) return "";
            string texto = RemoveAcentos(valor).ToLowerInvariant();
            texto = Regex.Replace(texto, "[^a-z0-9]+", "-").Trim('-');
            return Truncar(texto, tamanho).Trim('-');
        }

        public static bool ValidaEmail(string email)
        {
            if (StringVaziaNulaEmBranco(email)) return false;
            return Regex.IsMatch(email.Trim(), @"^[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+$");
        }

        #endregion

        #region Conversões

        private static bool Nulo(object valor)
        {
            return valor == null || valor == DBNull.Value;
        }

        /// <summary>
        /// Text of the value, trimmed; null and database null give "".
        /// </summary>
        public static string ConverteParaString(object valor)
        {
            if (Nulo(valor)) return "";
            return valor.ToString().Trim();
        }

        private static bool TentaDecimal(object valor, IFormatProvider cultura, out decimal resultado)
        {
            resultado = 0;
            if (Nulo(valor)) return false;
            switch (valor)
            {
                case decimal d: resultado = d; return true;
                case bool b: resultado = b ? 1 : 0; return true;
                case IConvertible c when !(valor is string) && !(valor is char) && !(valor is DateTime):
                    resultado = Convert.ToDecimal(c, CultureInfo.InvariantCulture); return true;
            }
            string texto = valor.ToString().Trim();
            if (texto == "") return false;
            // Plain numbers first, in the culture and then with '.' for decimals ("12,5" and "12.5"
            // in pt-BR); thousand marks only as the last reading ("1.234,56").
            IFormatProvider formato = cultura ?? CultureInfo.CurrentCulture;
            return decimal.TryParse(texto, NumberStyles.Float, formato, out resultado)
                || decimal.TryParse(texto, NumberStyles.Float, CultureInfo.InvariantCulture, out resultado)
                || decimal.TryParse(texto, NumberStyles.Number, formato, out resultado);
        }

        /// <summary>
        /// Number of a database, text or numeric value; null, blank or unreadable text gives 0.
        /// Text is read in the given culture (the current one when null). With casas of 0 or more
        /// the result is rounded to that many decimals.
        /// </summary>
        public static decimal ConverteParaDecimal(object valor, int casas = -1, IFormatProvider cultura = null)
        {
            if (!TentaDecimal(valor, cultura, out decimal resultado)) return 0;
            return casas >= 0 ? Math.Round(resultado, Math.Min(casas, 28), MidpointRounding.AwayFromZero) : resultado;
        }

        /// <summary>
        /// Number of a text written with '.' as the decimal separator, whatever the culture.
        /// </summary>
        public static decimal ConverteParaDecimalInter(string valor)
        {
            return ConverteParaDecimal(valor, -1, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whole number of the value, its fraction dropped ("12,9" gives 12); null, blank or
        /// unreadable text gives 0.
        /// </summary>
        public static int ConverteParaInteiro(object valor)
        {
            if (!TentaDecimal(valor, null, out decimal resultado)) return 0;
            return (int)decimal.Truncate(resultado);
        }

        public static long ConverteParaInteiro64(object valor)
        {
            if (!TentaDecimal(valor, null, out decimal resultado)) return 0;
            return (long)decimal.Truncate(resultado);
        }

        /// <summary>
        /// True for a true bool, a non-zero number and the texts "S", "SIM", "TRUE", "T", "Y",
        /// "YES" (any case); anything else is false.
        /// </summary>
        public static bool ConverteParaBool(object valor)
        {
            if (Nulo(valor)) return false;
            if (valor is bool b) return b;
            string texto = valor.ToString().Trim().ToUpperInvariant();
            if (texto == "S" || texto == "SIM" || texto == "TRUE" || texto == "T" || texto == "Y" || texto == "YES") return true;
            return decimal.TryParse(texto, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal n) && n != 0;
        }

        /// <summary>
        /// Date of a database or text value; null, blank or unreadable text gives the blank date
        /// (PadraoDataEmBrancoInf).
        /// </summary>
        public static DateTime ConverteParaData(object valor)
        {
            if (Nulo(valor)) return PadraoDataEmBrancoInf();
            if (valor is DateTime d) return d;
            if (valor is DateOnly dataOnly) return dataOnly.ToDateTime(TimeOnly.MinValue);
            if (valor is DateTimeOffset dto) return dto.DateTime;
            string texto = valor.ToString().Trim();
            if (DateTime.TryParse(texto, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime r)) return r;
            if (DateTime.TryParse(texto, CultureInfo.InvariantCulture, DateTimeStyles.None, out r)) return r;
            return PadraoDataEmBrancoInf();
        }

        public static DateOnly ConverteParaDateOnly(object valor)
        {
            return DateOnly.FromDateTime(ConverteParaData(valor));
        }

        /// <summary>
        /// Parses the text with the exact format, or in the current culture when no format is
        /// given; throws FormatException when it does not match.
        /// </summary>
        public static DateTime ConverteStringParaData(string valor, string formato = null)
        {
            if (formato == null) return DateTime.Parse(valor.Trim(), CultureInfo.CurrentCulture);
            return DateTime.ParseExact(valor.Trim(), formato, CultureInfo.InvariantCulture);
        }

        public static DateTime ConverteTimestampUnixParaData(long segundos)
        {
            return DateTimeOffset.FromUnixTimeSeconds(segundos).LocalDateTime;
        }

        /// <summary>
        /// Date and time as "dd/MM/yyyy HH:mm:ss", the form the configuration readers parse back.
        /// </summary>
        public static string ConverteDataParaStringEdicao(DateTime data)
        {
            return data.ToString(FormatoDataHoraBr(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Enum member named by the text, ignoring case; throws when no member has that name.
        /// </summary>
        public static T ConverteStringParaEnum<T>(string valor) where T : struct
        {
            return (T)Enum.Parse(typeof(T), valor?.Trim() ?? "", true);
        }

        /// <summary>
        /// The Description attribute of the enum member, or the member name when it has none.
        /// </summary>
        public static string PegaDescricaoENum(Enum valor)
        {
            if (valor == null) return "";
            FieldInfo campo = valor.GetType().GetField(valor.ToString());
            var descricao = campo?.GetCustomAttribute<DescriptionAttribute>();
            return descricao?.Description ?? valor.ToString();
        }

        /// <summary>
        /// Table with one column per public property of T and one row per item.
        /// </summary>
        public static DataTable ConverteListaParaTable<T>(IEnumerable<T> lista)
        {
            var tabela = new DataTable(typeof(T).Name);
            var propriedades = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToArray();
            foreach (var p in propriedades)
            {
                Type tipo = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                tabela.Columns.Add(p.Name, tipo.IsEnum ? typeof(string) : tipo);
            }
            if (lista == null) return tabela;
            foreach (T item in lista)
            {
                var linha = tabela.NewRow();
                foreach (var p in propriedades)
                {
                    object v = p.GetValue(item);
                    linha[p.Name] = v == null ? DBNull.Value : (v is Enum ? v.ToString() : v);
                }
                tabela.Rows.Add(linha);
            }
            return tabela;
        }

        /// <summary>
        /// Value in words, in reais and centavos: 1250.5 gives
        /// "mil duzentos e cinquenta reais e cinquenta centavos".
        /// </summary>
        public static string ConverteMoedaParaExtenso(decimal valor)
        {
            valor = Math.Round(Math.Abs(valor), 2);
            long inteiro = (long)decimal.Truncate(valor);
            int centavos = (int)((valor - inteiro) * 100);
            var partes = new List<string>();
            if (inteiro > 0)
            {
                bool deReais = inteiro >= 1000000 && inteiro % 1000000 == 0;
                partes.Add(Extenso(inteiro) + (deReais ? " de" : "") + (inteiro == 1 ? " real" : " reais"));
            }
            if (centavos > 0)
                partes.Add(Extenso(centavos) + (centavos == 1 ? " centavo" : " centavos"));
            return partes.Count == 0 ? "zero reais" : string.Join(" e ", partes);
        }

        private static readonly string[] Unidades = { "", "um", "dois", "três", "quatro", "cinco", "seis", "sete", "oito", "nove", "dez", "onze", "doze", "treze", "quatorze", "quinze", "dezesseis", "dezessete", "dezoito", "dezenove" };
        private static readonly string[] Dezenas = { "", "", "vinte", "trinta", "quarenta", "cinquenta", "sessenta", "setenta", "oitenta", "noventa" };
        private static readonly string[] Centenas = { "", "cento", "duzentos", "trezentos", "quatrocentos", "quinhentos", "seiscentos", "setecentos", "oitocentos", "novecentos" };

        private static string ExtensoAte999(int n)
        {
            if (n == 100) return "cem";
            var partes = new List<string>();
            if (n >= 100) { partes.Add(Centenas[n / 100]); n %= 100; }
            if (n >= 20) { partes.Add(Dezenas[n / 10]); n %= 10; }
            if (n > 0) partes.Add(Unidades[n]);
            return string.Join(" e ", partes);
        }

        private static string Extenso(long n)
        {
            string[] singular = { "", "mil", "milhão", "bilhão", "trilhão" };
            string[] plural = { "", "mil", "milhões", "bilhões", "trilhões" };
            var grupos = new List<int>();
            while (n > 0) { grupos.Add((int)(n % 1000)); n /= 1000; }
            var partes = new List<string>();
            for (int i = grupos.Count - 1; i >= 0; i--)
            {
                int g = grupos[i];
                if (g == 0) continue;
                string texto = (i == 1 && g == 1) ? "mil" : ExtensoAte999(g) + (i == 0 ? "" : " " + (g == 1 ? singular[i] : plural[i]));
                partes.Add(texto);
            }
            // The last group joins with "e" when it is below 100 or a round hundred.
            if (partes.Count > 1 && grupos[0] > 0 && (grupos[0] < 100 || grupos[0] % 100 == 0))
            {
                string ultimo = partes[partes.Count - 1];
                partes.RemoveAt(partes.Count - 1);
                return string.Join(" ", partes) + " e " + ultimo;
            }
            return string.Join(" ", partes);
        }

        /// <summary>
        /// Money text with two decimals and thousand marks in the current culture.
        /// </summary>
        public static string FormataDecimal(decimal valor)
        {
            return valor.ToString("N2");
        }

        #endregion

        #region Números

        /// <summary>
        /// Cuts the value to casas decimals without rounding (1.239 with 2 gives 1.23); with no
        /// casas, to a whole number.
        /// </summary>
        public static decimal Truncar(decimal valor, decimal casas = 0)
        {
            int n = (int)Math.Max(0, Math.Min(28, casas));
            decimal fator = 1;
            for (int i = 0; i < n; i++) fator *= 10;
            return decimal.Truncate(valor * fator) / fator;
        }

        /// <summary>
        /// Rounds the value to casas decimals, halves away from zero (1.235 with 2 gives 1.24).
        /// </summary>
        public static decimal Arredondar(decimal valor, decimal casas)
        {
            int n = (int)Math.Max(0, Math.Min(28, casas));
            return Math.Round(valor, n, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Percentual of the value: valor * percentual / 100.
        /// </summary>
        public static decimal CalculaPorcentagem(decimal valor, decimal percentual)
        {
            return valor * percentual / 100;
        }

        /// <summary>
        /// Next code after the given one: the last run of digits goes up by one, keeping its width
        /// ("000123" gives "000124", "1.01.00009" gives "1.01.00010", "A99" gives "A100"). A text
        /// with no digit gets "1" appended; a blank code gives "1".
        /// </summary>
        public static string Aproximar(string codigo)
        {
            codigo = codigo?.Trim() ?? "";
            if (codigo == "") return "1";
            Match m = Regex.Match(codigo, @"(\d+)(\D*)$");
            if (!m.Success) return codigo + "1";
            string digitos = m.Groups[1].Value;
            char[] c = digitos.ToCharArray();
            int i = c.Length - 1;
            while (i >= 0)
            {
                if (c[i] == '9') { c[i] = '0'; i--; }
                else { c[i]++; break; }
            }
            string novo = new string(c);
            if (i < 0) novo = "1" + novo;
            return codigo.Substring(0, m.Groups[1].Index) + novo + codigo.Substring(m.Groups[1].Index + digitos.Length);
        }

        #endregion

        #region Consistências

        /// <summary>
        /// "" when the text is a number with at most decimais decimals that matter (trailing zeros
        /// do not count) between minimo and maximo; otherwise a message. The text is read in the
        /// current culture as decimal.ToString and the "N" formats write it, thousands separators
        /// in their places: "0,0000" and "9.999.999,0000" pass with 0 decimals, "12.5" does not.
        /// </summary>
        public static string ConsistirNum(string x, int decimais = 0, decimal minimo = decimal.MinValue, decimal maximo = decimal.MaxValue)
        {
            if (StringVaziaNulaEmBranco(x)) return "Número não informado. " + Environment.NewLine;
            string texto = x.Trim();
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            var estilo = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;
            if (!decimal.TryParse(texto, estilo, nfi, out decimal valor))
                return "Número inválido. " + x + Environment.NewLine;
            int posicao = texto.LastIndexOf(nfi.NumberDecimalSeparator, StringComparison.Ordinal);
            string inteira = posicao < 0 ? texto : texto.Substring(0, posicao);
            if (inteira.Contains(nfi.NumberGroupSeparator) && inteira != decimal.Truncate(valor).ToString("N0", nfi))
                return "Número inválido. " + x + Environment.NewLine;
            if (decimal.Round(valor, decimais) != valor)
                return "Número com mais de " + decimais + " casas decimais. " + x + Environment.NewLine;
            if (valor < minimo || valor > maximo)
                return "Número fora da faixa de " + minimo + " a " + maximo + ". " + x + Environment.NewLine;
            return "";
        }

        /// <summary>
        /// "" when the text is filled and has at most tamanho characters; otherwise a message.
        /// </summary>
        public static string ConsistirAlfa(string x, int tamanho)
        {
            if (StringVaziaNulaEmBranco(x)) return "Campo obrigatório não informado. " + Environment.NewLine;
            if (x.Length > tamanho) return "Texto com mais de " + tamanho + " caracteres. " + x + Environment.NewLine;
            return "";
        }

        /// <summary>
        /// Like ConsistirAlfa, but a blank or null text is accepted.
        /// </summary>
        public static string ConsistirAlfaBranco(string x, int tamanho)
        {
            if (x == null) return "";
            if (x.Length > tamanho) return "Texto com mais de " + tamanho + " caracteres. " + x + Environment.NewLine;
            return "";
        }

        /// <summary>
        /// "" when x is exactly one of the allowed codes; otherwise a message. The allowed codes
        /// come as "A|B|C", a list of texts, the keys of a dictionary, Tupla items (C1), items with
        /// a Codigo property or (nome, codigo) pairs. The comparison is exact (case and blanks).
        /// </summary>
        public static string ConsistirFaixa(string x, object faixa)
        {
            if (x != null && CodigosFaixa(faixa).Contains(x)) return "";
            return "Valor fora da faixa permitida. " + x + Environment.NewLine;
        }

        private static IEnumerable<string> CodigosFaixa(object faixa)
        {
            switch (faixa)
            {
                case null: yield break;
                case string s:
                    foreach (string c in s.Split('|')) yield return c;
                    yield break;
                case IDictionary dicionario:
                    foreach (object chave in dicionario.Keys) yield return chave?.ToString();
                    yield break;
                case IEnumerable itens:
                    foreach (object item in itens)
                    {
                        if (item == null) continue;
                        if (item is string texto) { yield return texto; continue; }
                        if (item is Cadastro.Tupla tupla) { yield return tupla.C1; continue; }
                        Type tipo = item.GetType();
                        PropertyInfo codigo = tipo.GetProperty("Codigo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (codigo != null) { yield return codigo.GetValue(item)?.ToString(); continue; }
                        // (nome, codigo) pairs carry the code in the second item.
                        FieldInfo item2 = tipo.GetField("Item2");
                        if (item2 != null) { yield return item2.GetValue(item)?.ToString(); continue; }
                        PropertyInfo chave = tipo.GetProperty("Key");
                        if (chave != null) { yield return chave.GetValue(item)?.ToString(); continue; }
                        yield return item.ToString();
                    }
                    yield break;
                default:
                    yield return faixa.ToString();
                    yield break;
            }
        }

        /// <summary>
        /// "" when the text is a date (in the current culture) or blank; otherwise a message.
        /// </summary>
        public static string ConsistirData(string x)
        {
            if (StringVaziaNulaEmBranco(x)) return "";
            if (!DateTime.TryParse(x.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out _))
                return "Data inválida. " + x + Environment.NewLine;
            return "";
        }

        /// <summary>
        /// As ConsistirData, and the date must lie from dias days before today up to diasFuturos
        /// days after today.
        /// </summary>
        public static string ConsistirData(string x, int dias, int diasFuturos)
        {
            if (StringVaziaNulaEmBranco(x)) return "";
            if (!DateTime.TryParse(x.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime data))
                return "Data inválida. " + x + Environment.NewLine;
            DateTime hoje = DateTime.Today;
            if (data.Date < hoje.AddDays(-dias) || data.Date > hoje.AddDays(diasFuturos))
                return "Data fora do intervalo permitido. " + x + Environment.NewLine;
            return "";
        }

        /// <summary>
        /// "" unless the date was never set (DateTime.MinValue).
        /// </summary>
        public static string ConsistirData(DateTime data, string campo)
        {
            if (data == DateTime.MinValue) return $"{NomeCampo(campo, "Data")} não informada.{Environment.NewLine}";
            return "";
        }

        private static string NomeCampo(string campo, string padrao)
        {
            return StringVaziaNulaEmBranco(campo) ? padrao : campo.Trim();
        }

        public static string ConsistirSN(string valor)
        {
            return valor == "S" || valor == "N" ? "" : "Valor deve ser S ou N. " + valor + Environment.NewLine;
        }

        public static string ConsistirNSU(long nsu)
        {
            return nsu < 0 ? "NSU inválido. " + nsu + Environment.NewLine : "";
        }

        /// <summary>
        /// "" for a key of 44 digits; otherwise a message.
        /// </summary>
        public static string ConsistirChaveDfe(string chave, string campo)
        {
            string numeros = chave?.Trim() ?? "";
            if (numeros.Length != 44 || !numeros.All(char.IsDigit))
                return $"{NomeCampo(campo, "Chave")} inválida. {chave}{Environment.NewLine}";
            return "";
        }

        public static string ConsistirCNPJ(string cnpj, string campo)
        {
            return IsCnpj(cnpj) ? "" : $"{NomeCampo(campo, "CNPJ")} inválido. {cnpj}{Environment.NewLine}";
        }

        /// <summary>
        /// A blank IE is accepted (not every issuer has one); otherwise "ISENTO" or digits only,
        /// up to 14.
        /// </summary>
        public static string ConsistirIE(string ie)
        {
            if (StringVaziaNulaEmBranco(ie)) return "";
            string texto = ie.Trim().ToUpperInvariant();
            if (texto == "ISENTO") return "";
            string numeros = RetornaNumeros(texto);
            if (numeros.Length == 0 || numeros.Length > 14 || texto.Any(c => !char.IsDigit(c) && c != '.' && c != '-' && c != '/'))
                return "Inscrição estadual inválida. " + ie + Environment.NewLine;
            return "";
        }

        public static string ConsistirRazaoSocial(string razaoSocial, string campo)
        {
            if (StringVaziaNulaEmBranco(razaoSocial)) return $"{NomeCampo(campo, "Razão social")} não informada.{Environment.NewLine}";
            if (razaoSocial.Trim().Length > 60) return $"{NomeCampo(campo, "Razão social")} com mais de 60 caracteres.{Environment.NewLine}";
            return "";
        }

        public static string ConsistirValor(decimal valor, string campo)
        {
            return valor < 0 ? $"{NomeCampo(campo, "Valor")} negativo. {valor}{Environment.NewLine}" : "";
        }

        #endregion

        #region Documentos

        private static readonly string[] Estados = { "AC", "AL", "AM", "AP", "BA", "CE", "DF", "ES", "GO", "MA", "MG", "MS", "MT", "PA", "PB", "PE", "PI", "PR", "RJ", "RN", "RO", "RR", "RS", "SC", "SE", "SP", "TO", "EX" };

        /// <summary>
        /// True for a Brazilian state abbreviation (upper case) or "EX" for abroad.
        /// </summary>
        public static bool IsEstado(string uf)
        {
            return uf != null && Estados.Contains(uf.Trim());
        }

        private static int DigitoModulo11(string numeros, int[] pesos)
        {
            int soma = 0;
            for (int i = 0; i < pesos.Length; i++) soma += (numeros[i] - '0') * pesos[i];
            int resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }

        /// <summary>
        /// True when the CNPJ (with or without punctuation) has 14 digits, not all equal, and both
        /// check digits match.
        /// </summary>
        public static bool IsCnpj(string cnpj)
        {
            string n = RetornaNumeros(cnpj);
            if (n.Length != 14 || n.Distinct().Count() == 1) return false;
            int d1 = DigitoModulo11(n, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
            int d2 = DigitoModulo11(n, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
            return n[12] - '0' == d1 && n[13] - '0' == d2;
        }

        /// <summary>
        /// True when the CPF (with or without punctuation) has 11 digits, not all equal, and both
        /// check digits match.
        /// </summary>
        public static bool IsCpf(string cpf)
        {
            string n = RetornaNumeros(cpf);
            if (n.Length != 11 || n.Distinct().Count() == 1) return false;
            int d1 = DigitoModulo11(n, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 });
            int d2 = DigitoModulo11(n, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 });
            return n[9] - '0' == d1 && n[10] - '0' == d2;
        }

        /// <summary>
        /// True for "ISENTO", for any registration abroad ("EX"), and for a state registration of
        /// the state's length whose check digit matches (mod 11 on the leading digits for the
        /// states with that rule; length only for the others).
        /// </summary>
        public static bool IsInscricao(string inscricao, string estado)
        {
            if (inscricao == null) return false;
            string texto = inscricao.Trim().ToUpperInvariant();
            if (texto == "ISENTO") return true;
            string uf = estado?.Trim().ToUpperInvariant() ?? "";
            if (uf == "EX") return true;
            if (!IsEstado(uf)) return false;
            if (texto.Any(c => !char.IsDigit(c) && c != '.' && c != '-' && c != '/' && c != 'P')) return false;
            string n = RetornaNumeros(texto);
            switch (uf)
            {
                case "SP":
                    if (texto.StartsWith("P")) return n.Length == 12;
                    if (n.Length != 12) return false;
                    {
                        int[] p1 = { 1, 3, 4, 5, 6, 7, 8, 10 };
                        int s = 0;
                        for (int i = 0; i < 8; i++) s += (n[i] - '0') * p1[i];
                        if ((s % 11) % 10 != n[8] - '0') return false;
                        int[] p2 = { 3, 2, 10, 9, 8, 7, 6, 5, 4, 3, 2 };
                        s = 0;
                        for (int i = 0; i < 11; i++) s += (n[i] - '0') * p2[i];
                        return (s % 11) % 10 == n[11] - '0';
                    }
                case "MG":
                    return n.Length == 13;
                case "BA":
                    return n.Length == 8 || n.Length == 9;
                case "RS":
                    return n.Length == 10 && DigitoModulo11(n, new[] { 2, 9, 8, 7, 6, 5, 4, 3, 2 }) == n[9] - '0';
                case "PR":
                    return n.Length == 10
                        && DigitoModulo11(n, new[] { 3, 2, 7, 6, 5, 4, 3, 2 }) == n[8] - '0'
                        && DigitoModulo11(n, new[] { 4, 3, 2, 7, 6, 5, 4, 3, 2 }) == n[9] - '0';
                case "SC":
                case "ES":
                case "PB":
                case "PI":
                case "MS":
                case "MA":
                case "CE":
                case "SE":
                case "AM":
                    return n.Length == 9 && DigitoModulo11(n, new[] { 9, 8, 7, 6, 5, 4, 3, 2 }) == n[8] - '0';
                case "RJ":
                    return n.Length == 8 && DigitoModulo11(n, new[] { 2, 7, 6, 5, 4, 3, 2 }) == n[7] - '0';
                case "DF":
                case "AC":
                    return n.Length == 13;
                case "PE":
                    return n.Length == 9 || n.Length == 14;
                case "RO":
                    return n.Length == 9 || n.Length == 14;
                case "GO":
                case "PA":
                case "AL":
                case "AP":
                case "RN":
                case "RR":
                case "MT":
                case "TO":
                    return n.Length >= 9 && n.Length <= 11;
            }
            return false;
        }

        #endregion

        #region Objetos

        /// <summary>
        /// Deep copy through JSON, so the copy shares no reference with the original.
        /// </summary>
        public static T DuplicaObjeto<T>(T objeto)
        {
            if (objeto == null) return default;
            string json = JsonConvert.SerializeObject(objeto);
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializaObjeto(object objeto)
        {
            return JsonConvert.SerializeObject(objeto);
        }

        /// <summary>
        /// Value of the named property (or field) of any object as text; null when the object is
        /// null or has no such member.
        /// </summary>
        public static string RetornaValorObjetoAnonimo(object objeto, string propriedade)
        {
            return RetornaValorPropriedadeObjeto(objeto, propriedade)?.ToString();
        }

        public static string PegaValorPropriedadeObjetoGenerico(object objeto, string propriedade)
        {
            return RetornaValorObjetoAnonimo(objeto, propriedade);
        }

        /// <summary>
        /// Value of the named property or field; a dotted name ("Cliente.Nome") walks the path.
        /// Null when any step is missing or null.
        /// </summary>
        public static object RetornaValorPropriedadeObjeto(object objeto, string propriedade)
        {
            if (objeto == null || StringVaziaNulaEmBranco(propriedade)) return null;
            object atual = objeto;
            foreach (string nome in propriedade.Trim().Split('.'))
            {
                if (atual == null) return null;
                Type tipo = atual.GetType();
                PropertyInfo p = tipo.GetProperty(nome, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p != null && p.GetIndexParameters().Length == 0) { atual = p.GetValue(atual); continue; }
                FieldInfo f = tipo.GetField(nome, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (f != null) { atual = f.GetValue(atual); continue; }
                return null;
            }
            return atual;
        }

        /// <summary>
        /// Sets the named property, converting the value to its type; does nothing when the object
        /// has no writable property of that name.
        /// </summary>
        public static void AlteraValorPropriedadeObjeto(object objeto, string propriedade, object valor)
        {
            if (objeto == null) return;
            PropertyInfo p = objeto.GetType().GetProperty(propriedade, BindingFlags.Public | BindingFlags.Instance);
            if (p == null || !p.CanWrite) return;
            Type tipo = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            object convertido = valor == null || tipo.IsInstanceOfType(valor) ? valor : Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
            p.SetValue(objeto, convertido);
        }

        /// <summary>
        /// The value for a SQL parameter, or DBNull for an absent one: null, a blank text, 0 and
        /// a date never set or at the blank date (PadraoDataEmBrancoInf) or earlier.
        /// </summary>
        public static object GetDBNull<T>(T valor)
        {
            object v = valor;
            switch (v)
            {
                case null: return DBNull.Value;
                case string s: return StringVaziaNulaEmBranco(s) ? DBNull.Value : (object)s;
                case DateTime d: return d <= PadraoDataEmBrancoInf() ? DBNull.Value : (object)d;
                case int i: return i == 0 ? DBNull.Value : v;
                case long l: return l == 0 ? DBNull.Value : v;
                case short sh: return sh == 0 ? DBNull.Value : v;
                case decimal dc: return dc == 0 ? DBNull.Value : v;
            }
            return v;
        }

        /// <summary>
        /// "Type.Method" of the first method on the call stack outside Util and outside the class
        /// that asked, so a notification names where it came from.
        /// </summary>
        public static string IdentificaChamadas()
        {
            var pilha = new System.Diagnostics.StackTrace(1, false).GetFrames() ?? new System.Diagnostics.StackFrame[0];
            Type solicitante = pilha.Length > 0 ? pilha[0].GetMethod()?.DeclaringType : null;
            foreach (var quadro in pilha)
            {
                MethodBase metodo = quadro.GetMethod();
                Type tipo = metodo?.DeclaringType;
                if (tipo == null || tipo == solicitante || tipo == typeof(Util)) continue;
                // Compiler-made types (lambdas, async) stand for the method around them.
                while (tipo.DeclaringType != null && tipo.Name.StartsWith("<")) tipo = tipo.DeclaringType;
                if (tipo == solicitante) continue;
                return tipo.Name + "." + metodo.Name;
            }
            return solicitante != null ? solicitante.Name : "";
        }

        #endregion

        #region SQL

        /// <summary>
        /// Filter text for a list typed in a field, starting with its own " and ". Items are split
        /// on ',' or ';'; an item "a - b" is a range. "*" or a blank list gives "" (no filter).
        /// Example: GetWhere("MV.Filial", "01, 03 - 05") gives
        /// " and (MV.Filial in ('01') or MV.Filial between '03' and '05') ".
        /// </summary>
        public static string GetWhere(string campo, string lista)
        {
            if (StringVaziaNulaEmBranco(lista) || lista.Trim() == "*") return "";
            var valores = new List<string>();
            var faixas = new List<string>();
            foreach (string parte in lista.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string item = parte.Trim();
                if (item == "") continue;
                int traco = item.IndexOf('-');
                if (traco > 0 && traco < item.Length - 1)
                {
                    string inicio = item.Substring(0, traco).Trim();
                    string fim = item.Substring(traco + 1).Trim();
                    faixas.Add($"{campo} between '{inicio.Replace("'", "''")}' and '{fim.Replace("'", "''")}'");
                }
                else
                {
                    valores.Add("'" + item.Trim('-').Trim().Replace("'", "''") + "'");
                }
            }
            var condicoes = new List<string>();
            if (valores.Count > 0) condicoes.Add($"{campo} in ({string.Join(", ", valores)})");
            condicoes.AddRange(faixas);
            if (condicoes.Count == 0) return "";
            return " and (" + string.Join(" or ", condicoes) + ") ";
        }

        #endregion
    }
}

/*
 * Holds one filter condition (an operator, a list of values kept as text, and a column name) and
 * renders it as a SQL fragment. Constructors and the Define/Adiciona methods normalise input
 * before it is rendered. They convert values to text, sort lists, turn single-value In/NotIn into
 * Equals/NotEquals, and map blank input or "*" to an empty list. GeraQueryCampo then writes each
 * value in single quotes with quotes doubled and inserts the column name as given. An empty value
 * list renders as "", so an unused filter adds nothing. The static GeraVerificaCampo methods do
 * both steps in one call.
 */
using Modelo._Util;
using Modelo._Util.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Modelo.Pesquisa
{
    public class ValorClausulaSQL
    {
        /// <summary>
        /// The converter writes Clausula as the enum member's name, not its number, so renaming a
        /// member changes the JSON form.
        /// </summary>
        [JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter))]
        public EnumSQLClausulaOperador Clausula { get; set; }
        /// <summary>
        /// Values are stored already formatted as text, and GeraQueryCampo quotes every one, so
        /// numbers also render as quoted literals such as '5'.
        /// </summary>
        public List<string> Valores { get; set; }
        public string ColunaReferencia { get; set; }

        /// <summary>
        /// With no values set, GeraQueryCampo returns "" until a Define method fills Valores.
        /// </summary>
        public ValorClausulaSQL()
        {
            Valores = new List<string>();
            Clausula = EnumSQLClausulaOperador.Equals;
            ColunaReferencia = "";
        }

        public ValorClausulaSQL(List<string> valores, EnumSQLClausulaOperador clausula, string coluna = "")
        {
            DefineValores(valores, clausula, coluna);
        }

        public ValorClausulaSQL(List<int> valores, EnumSQLClausulaOperador clausula, string coluna = "")
        {
            DefineValores(valores, clausula, coluna);
        }

        public ValorClausulaSQL(List<DateTime> valores, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Between, string coluna = "", string formatoData = "")
        {
            DefineValores(valores, clausula, coluna, formatoData);
        }

        public ValorClausulaSQL(List<DateOnly> valores, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Between, string coluna = "")
        {
            DefineValores(valores, clausula, coluna);
        }

        public ValorClausulaSQL(string valor, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals, string coluna = "")
        {
            DefineValor(valor, clausula, coluna);
        }

        public ValorClausulaSQL(int valor, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals, string coluna = "")
        {
            DefineValor(valor, clausula, coluna);
        }

        public ValorClausulaSQL(DateTime valor, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals, string coluna = "", string formatoData = "")
        {
            DefineValor(valor, clausula, coluna, formatoData);
        }

        /// <summary>
        /// A call with exactly a string and an operator binds here rather than to the (valor,
        /// clausula, coluna) constructor, because C# prefers the overload that needs no default
        /// arguments. So two arguments go through separator handling, while adding a column stores
        /// the text as a single value.
        /// </summary>
        public ValorClausulaSQL(string valoresComSeparacao, EnumSQLClausulaOperador clausula)
        {
            DefineValores(valoresComSeparacao, clausula);
        }

        public void DefineValores(List<string> valores, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.In, string coluna = "")
        {
            // A null list or a pair of blank strings (an empty from/to pair) becomes an empty
            // list, which renders as no condition.
            if (valores == null || (valores.Count == 2 && Util.StringVaziaNulaEmBranco(valores[0]) && Util.StringVaziaNulaEmBranco(valores[1])))
                valores = new List<string>();

            // With one value, In becomes Equals and NotIn becomes NotEquals; other operators stay
            // as given. For example, ["7"] with In renders " (col = '7') ".
            if (valores.Count == 1)
            {
                if (EnumSQLClausulaOperador.NotIn == clausula)
                    clausula = EnumSQLClausulaOperador.NotEquals;
                else if (EnumSQLClausulaOperador.In == clausula)
                    clausula = EnumSQLClausulaOperador.Equals;
            }

            // OrderBy builds a new list, so the caller's list is not stored. Between rendering
            // relies on the first and last entries being the extremes.
            Valores = valores.OrderBy(x => x).ToList();
            Clausula = clausula;
            ColunaReferencia = coluna;
        }

        public void DefineValores(List<int> valores, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.In, string coluna = "")
        {
            if (valores.Count == 1)
            {
                if (EnumSQLClausulaOperador.NotIn == clausula)
                    clausula = EnumSQLClausulaOperador.NotEquals;
                else if (EnumSQLClausulaOperador.In == clausula)
                    clausula = EnumSQLClausulaOperador.Equals;

                Valores = new List<string> { valores[0].ToString() };
            }
            else
            {
                // The values are sorted as numbers before conversion: [10, 9] becomes "9","10",
                // where sorting the text would give "10","9". An empty list ends with no values
                // and keeps the given operator.
                valores = valores.OrderBy(x => x).ToList();
                Valores = valores.Select(x => x.ToString()).ToList();
            }

            Clausula = clausula;
            ColunaReferencia = coluna;
        }

        public void DefineValores(List<DateTime> valores, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Between, string coluna = "", string formatoData = "")
        {
            // In the blank case, only Valores is replaced; Clausula and ColunaReferencia keep
            // whatever they held before.
            if (valores == null || valores.Count == 0 || valores[0] == Util.PadraoDataEmBrancoInf() && valores[1] == Util.PadraoDataEmBrancoSup())
            {
                Valores = new List<string>();
            }
            else
            {
                formatoData = Util.StringVaziaNulaEmBranco(formatoData) ? Util.FormatoCurtoDataInternacionalSemTraco() : formatoData;
                // The dates are sorted first so that only the earliest goes through
                // Util.DataInicioDia and only the latest through Util.DataFimDia. For three dates,
                // the middle one is formatted unchanged.
                valores = valores.OrderBy(x => x).ToList();
                valores[0] = Util.DataInicioDia(valores[0]);
                valores[valores.Count - 1] = Util.DataFimDia(valores[valores.Count - 1]);
                Valores = valores.Select(x => x.ToString(formatoData)).ToList();
                Clausula = clausula;
                ColunaReferencia = coluna;
            }
        }

        /// <summary>
        /// The DateOnly variant makes no day adjustment and always uses the Util short format;
        /// callers cannot pass a format.
        /// </summary>
        public void DefineValores(List<DateOnly> valores, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Between, string coluna = "")
        {
            if (valores.Count == 0 || valores[0] == Util.PadraoDataOnlyEmBrancoInf() && valores[1] == Util.PadraoDataOnlyEmBrancoSup())
            {
                Valores = new List<string>();
            }
            else
            {
                valores = valores.OrderBy(x => x).ToList();
                valores[0] = valores[0];
                valores[valores.Count - 1] = valores[valores.Count - 1];
                string formatoData = Util.FormatoCurtoDataInternacionalSemTraco();
                Valores = valores.Select(x => x.ToString(formatoData)).ToList();
                Clausula = clausula;
                ColunaReferencia = coluna;
            }
        }

        /// <summary>
        /// A single DateTime is formatted as it is, with no start-of-day or end-of-day adjustment,
        /// using the given format or the Util default.
        /// </summary>
        public void DefineValor(DateTime valor, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals, string coluna = "", string formatoData = "")
        {
            formatoData = Util.StringVaziaNulaEmBranco(formatoData) ? Util.FormatoCurtoDataInternacionalSemTraco() : formatoData;
            Valores = new List<string> { valor.ToString(formatoData) };
            Clausula = clausula;
            ColunaReferencia = coluna;
        }

        /// <summary>
        /// Blank text gives an empty list. Only the two Verifica operators parse the text; any
        /// other operator keeps the whole text as one value. Both non-parsing paths clear the
        /// column.
        /// </summary>
        public void DefineValores(string valoresComOuSemSeparacao, EnumSQLClausulaOperador clausula)
        {
            if (Util.StringVaziaNulaEmBranco(valoresComOuSemSeparacao))
            {
                Valores = new List<string> { };
                Clausula = clausula;
                ColunaReferencia = "";
                return;
            }

            switch (clausula)
            {
                case EnumSQLClausulaOperador.VerificaClausulaSeparadorValores:
                case EnumSQLClausulaOperador.VerificaClausulaSeparadorValoresLike:
                    // This path leaves ColunaReferencia untouched, and GeraVerificaCampo relies on
                    // that.
                    TrataValoresComSeparacaoEClausula(valoresComOuSemSeparacao, clausula);
                    return;
                default:
                    Valores = new List<string> { valoresComOuSemSeparacao };
                    Clausula = clausula;
                    ColunaReferencia = "";
                    return;
            }
        }

        /// <summary>
        /// A null array changes nothing. Otherwise the dates become a Between range and the column
        /// is cleared, so GeraQueryCampo must then be given a column.
        /// </summary>
        public void DefineValores(string formatoData, params DateTime[] valorAdicionar)
        {
            if (valorAdicionar == null) return;

            List<DateTime> valores = valorAdicionar.ToList();
            DefineValores(valores, EnumSQLClausulaOperador.Between, "", formatoData);
        }

        public void DefineValor(int valor, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals, string coluna = "")
        {
            Valores = new List<string> { valor.ToString() };
            Clausula = clausula;
            ColunaReferencia = coluna;
        }

        public void DefineValor(string valor, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals, string coluna = "")
        {
            // "*" is treated like blank input: the list becomes empty, so the condition disappears
            // when rendered.
            Valores = Util.StringVaziaNulaEmBranco(valor) || "*" == valor ? new List<string> { } : new List<string> { valor };
            Clausula = clausula;
            ColunaReferencia = coluna;
        }

        /// <summary>
        /// The value is appended without sorting and without changing the operator. Under Between,
        /// it takes effect only if it ends up in the first or last position.
        /// </summary>
        public void AdicionaValor(string valorAdicionar)
        {
            if (Util.StringVaziaNulaEmBranco(valorAdicionar)) return;
            if (Valores == null)
                Valores = new List<string> { valorAdicionar };
            else
                Valores.Add(valorAdicionar);

            Clausula = Clausula;
            ColunaReferencia = ColunaReferencia == null ? "" : ColunaReferencia;
        }

        public void AdicionaValor(int valorAdicionar)
        {
            if (Util.StringVaziaNulaEmBranco(valorAdicionar)) return;
            if (Valores == null)
                Valores = new List<string> { valorAdicionar.ToString() };
            else
                Valores.Add(valorAdicionar.ToString());

            Clausula = Clausula;
            ColunaReferencia = ColunaReferencia == null ? "" : ColunaReferencia;
        }

        /// <summary>
        /// If values already exist, each stored text is converted back to a date, the new date is
        /// added, and the list is redefined as Between. That re-sorts the list, re-applies the day
        /// bounds, clears the column and replaces the previous operator. If Valores is null, the
        /// date is stored alone and the operator stays as it was.
        /// </summary>
        public void AdicionaValor(DateTime valorAdicionar, string formatoData = "")
        {
            formatoData = Util.StringVaziaNulaEmBranco(formatoData) ? Util.FormatoCurtoDataInternacionalSemTraco() : formatoData;
            if (Valores == null)
                Valores = new List<string> { valorAdicionar.ToString(formatoData) };
            else
            {
                List<DateTime> datas = new List<DateTime>();
                for (int i = 0; i < Valores.Count; i++)
                {
                    DateTime data = Util.ConverteParaData(Valores[i]);
                    datas.Add(data);
                }
                datas.Add(valorAdicionar);
                DefineValores(datas, EnumSQLClausulaOperador.Between, "", formatoData);
            }
        }

        public void DefineSQLClausula(EnumSQLClausulaOperador clausula)
        {
            Clausula = clausula;
        }

        /// <summary>
        /// Uses the stored column, "and" before the fragment and "or" between values, so the result
        /// can be appended to an existing WHERE clause.
        /// </summary>
        public string GeraQueryCampo()
        {
            return GeraQueryCampo(ColunaReferencia, "and", "", "or");
        }

        public string GeraQueryCampo(string colunaReferencia, string operadorInicial = "", string operadorFinal = "", string operadorSeparadorValores = "or")
        {
            // An empty list or a blank column returns "" with no operators, so callers can
            // concatenate the result without checking it.
            if (Valores.Count == 0 || Util.StringVaziaNulaEmBranco(colunaReferencia)) return "";

            string valoresClausula = "";

            // The column passed in replaces the stored one as a side effect.
            ColunaReferencia = colunaReferencia;
            switch (Clausula)
            {
                case EnumSQLClausulaOperador.In:
                    valoresClausula = $" {ColunaReferencia} in ({string.Join(", ", Valores.Select(x => $"'{EscapaValor(x)}'").ToList())}) ";
                    break;
                case EnumSQLClausulaOperador.NotIn:
                    valoresClausula = $" {ColunaReferencia} not in ({string.Join(", ", Valores.Select(x => $"'{EscapaValor(x)}'").ToList())}) ";
                    break;
                case EnumSQLClausulaOperador.Between:
                    // Between uses only the first and last values (the minimum and maximum after
                    // the Define methods sort them); middle values are ignored.
                    valoresClausula = $" {ColunaReferencia} between {string.Join(" and ", new[] { Valores.First(), Valores.Last() }.Select(x => $"'{EscapaValor(x)}'").ToList())} ";
                    break;
                case EnumSQLClausulaOperador.NotBetween:
                    // NotBetween takes the first two values in list order.
                    valoresClausula = $" {ColunaReferencia} not between {string.Join(" and ", Valores.Select(x => $"'{EscapaValor(x)}'").Take(2).ToList())} ";
                    break;
                case EnumSQLClausulaOperador.Equals:
                    // Example: column c.nome with values ["ab","o'k"] gives " (c.nome = 'ab' or
                    // c.nome = 'o''k') ".
                    valoresClausula = " (" + string.Join(" " + operadorSeparadorValores + " ", Valores.Select(x => ColunaReferencia + " = '" + EscapaValor(x) + "'").ToList()) + ") ";
                    break;
                case EnumSQLClausulaOperador.Like:
                    valoresClausula = " (" + string.Join(" " + operadorSeparadorValores + " ", Valores.Select(x => ColunaReferencia + " like '%" + EscapaValor(x) + "%'").ToList()) + ") ";
                    break;
                // Inicia__ is a prefix match ('x%'), while Like matches anywhere ('%x%').
                case EnumSQLClausulaOperador.Inicia__:
                    valoresClausula = " " + string.Join(" " + operadorSeparadorValores + " ", Valores.Select(x => ColunaReferencia + " like '" + EscapaValor(x) + "%'").ToList()) + " ";
                    break;
                case EnumSQLClausulaOperador.NotLike:
                    valoresClausula = " " + string.Join(" " + operadorSeparadorValores + " ", Valores.Select(x => ColunaReferencia + " not like '%" + EscapaValor(x) + "%'").ToList()) + " ";
                    break;
                case EnumSQLClausulaOperador.NotEquals:
                    // NotEquals always joins with "and" and ignores operadorSeparadorValores:
                    // ["a","b"] gives col <> 'a' and col <> 'b'.
                    valoresClausula = " " + string.Join(" and ", Valores.Select(x => ColunaReferencia + " <> '" + EscapaValor(x) + "'").ToList()) + " ";
                    break;
                case EnumSQLClausulaOperador.GreaterThan:
                    valoresClausula = " " + string.Join(" " + operadorSeparadorValores + " ", Valores.Select(x => ColunaReferencia + " > '" + EscapaValor(x) + "'").ToList()) + " ";
                    break;
                case EnumSQLClausulaOperador.LessThan:
                    valoresClausula = " " + string.Join(" " + operadorSeparadorValores + " ", Valores.Select(x => ColunaReferencia + " < '" + EscapaValor(x) + "'").ToList()) + " ";
                    break;
                case EnumSQLClausulaOperador.GreaterThanOrEqual:
                    valoresClausula = " " + string.Join(" " + operadorSeparadorValores + " ", Valores.Select(x => ColunaReferencia + " >= '" + EscapaValor(x) + "'").ToList()) + " ";
                    break;
                case EnumSQLClausulaOperador.LessThanOrEqual:
                    valoresClausula = " " + string.Join(" " + operadorSeparadorValores + " ", Valores.Select(x => ColunaReferencia + " <= '" + EscapaValor(x) + "'").ToList()) + " ";
                    break;
                default:
                    break;
            }

            // The opening and closing operators surround the fragment with spaces between them,
            // for example "and  (c.nome = 'ab')  ".
            return $"{operadorInicial} {valoresClausula} {operadorFinal}";
        }

        private static string EscapaValor(string valor)
        {
            // Doubles single quotes, so o'k becomes o''k; a null value passes through as null.
            return valor?.Replace("'", "''");
        }

        private void TrataValoresComSeparacaoEClausula(string valoresComSeparacao, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.VerificaClausulaSeparadorValores)
        {
            if (Util.StringVaziaNulaEmBranco(valoresComSeparacao)) return;
            valoresComSeparacao = valoresComSeparacao.Trim();
            // The separator is chosen in priority order ";", then ",", then "-". For example,
            // "1,2;3" splits only on ";" into "1,2" and "3".
            string separador = valoresComSeparacao.Contains(";") ? ";" : valoresComSeparacao.Contains(",") ? "," : valoresComSeparacao.Contains("-") ? "-" : "";

            switch (clausula)
            {
                case EnumSQLClausulaOperador.VerificaClausulaSeparadorValores:
                    // No separator gives Equals, ";" or "," gives In, and "-" gives Between; for
                    // example, "10-20" becomes Between with "10" and "20".
                    Clausula = Util.StringVaziaNulaEmBranco(separador) ? EnumSQLClausulaOperador.Equals : (separador.Contains(";") || separador.Contains(",")) ? EnumSQLClausulaOperador.In : EnumSQLClausulaOperador.Between;
                    break;
                case EnumSQLClausulaOperador.VerificaClausulaSeparadorValoresLike:
                    // The Like variant always uses Like; each split value becomes its own '%x%'
                    // term, joined with "or".
                    Clausula = EnumSQLClausulaOperador.Like;
                    break;
                default:
                    Clausula = clausula;
                    break;

            }

            // The check runs on the trimmed text, so " * " also gives an empty list.
            Valores = Util.StringVaziaNulaEmBranco(valoresComSeparacao) || "*" == valoresComSeparacao ? new List<string> { } : valoresComSeparacao.Split(separador).Select(x => x.Trim()).ToList();
        }

        public static string GeraVerificaCampo(string coluna, string valoresComSeparacao, EnumSQLClausulaOperador clausula)
        {
            // With three arguments, this constructor call stores the text as one value and keeps
            // the column. For the Verifica operators, the text is then re-parsed, and the column
            // survives because the parsing path leaves it untouched.
            ValorClausulaSQL valor = new ValorClausulaSQL(valoresComSeparacao, clausula, coluna);
            if (clausula == EnumSQLClausulaOperador.VerificaClausulaSeparadorValores || clausula == EnumSQLClausulaOperador.VerificaClausulaSeparadorValoresLike)
                valor.DefineValores(valoresComSeparacao, clausula);
            return valor.GeraQueryCampo();
        }

        public static string GeraVerificaCampo(string coluna, List<string> valores, EnumSQLClausulaOperador clausula)
        {
            // Going through the list constructor, a single-element In or NotIn turns into Equals
            // or NotEquals.
            return new ValorClausulaSQL(valores, clausula, coluna).GeraQueryCampo();
        }

        public static string GeraVerificaCampo(string coluna, List<DateTime> valores, EnumSQLClausulaOperador clausula, bool aceitaValorNulo = false)
        {
            string valorNulo = aceitaValorNulo ? " or " + coluna + " is null" : "";
            string query = new ValorClausulaSQL(valores, clausula, coluna, "").GeraQueryCampo();
            // An empty query returns "" even when nulls are accepted. Otherwise, the generated
            // text and " or coluna is null" are wrapped together in parentheses.
            return Util.StringVaziaNulaEmBranco(query) ? "" : Util.StringVaziaNulaEmBranco(valorNulo) ? query : $"({query} {valorNulo})";
        }
    }


}

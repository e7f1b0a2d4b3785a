using Microsoft.Data.SqlClient;
using Modelo._Util.Enums;
using Modelo.Pesquisa;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace Persistencia._Util
{
    /// <summary>
    /// Helpers the data-access classes share to build filters, paging and lookups on a command.
    /// </summary>
    public static class UtilPersistencia
    {
        #region FiltraQuery

        /// <summary>
        /// Appends " operadorInicial condition operadorFinal " to command.CommandText, with each value
        /// sent as a parameter of the command. A filter with no values appends nothing.
        /// </summary>
        public static SqlCommand FiltraQuery(string coluna, ValorClausulaSQL valor, SqlCommand command, string operadorInicial = "and", string operadorFinal = "", string pColuna = "")
        {
            if (valor == null || valor.Valores == null)
                return command;

            return FiltraQuery(coluna, valor.Valores, valor.Clausula, command, operadorInicial, operadorFinal);
        }

        public static SqlCommand FiltraQuery(string coluna, string valor, EnumSQLClausulaOperador clausula, SqlCommand command, string operadorInicial = "and", string operadorFinal = "")
        {
            if (string.IsNullOrWhiteSpace(valor) || valor == "*")
                return command;

            return FiltraQuery(coluna, new List<string> { valor }, clausula, command, operadorInicial, operadorFinal);
        }

        public static SqlCommand FiltraQuery(string coluna, List<string> valores, EnumSQLClausulaOperador clausula, SqlCommand command, string operadorInicial = "and", string operadorFinal = "")
        {
            if (valores == null)
                return command;

            valores = valores.Where(x => x != null).ToList();
            if (valores.Count == 0)
                return command;

            List<string> nomes = new List<string>();
            foreach (string v in valores)
            {
                string nome = "@FQ" + command.Parameters.Count;
                bool parecido = clausula == EnumSQLClausulaOperador.Like || clausula == EnumSQLClausulaOperador.NotLike;
                command.Parameters.Add(new SqlParameter(nome, parecido ? "%" + v + "%" : clausula == EnumSQLClausulaOperador.Inicia__ ? v + "%" : v));
                nomes.Add(nome);
            }

            string condicao;
            switch (clausula)
            {
                case EnumSQLClausulaOperador.NotIn:
                    condicao = $"{coluna} not in ({string.Join(", ", nomes)})";
                    break;
                case EnumSQLClausulaOperador.Between:
                    condicao = nomes.Count > 1 ? $"{coluna} between {nomes[0]} and {nomes[nomes.Count - 1]}" : $"{coluna} = {nomes[0]}";
                    break;
                case EnumSQLClausulaOperador.NotBetween:
                    condicao = nomes.Count > 1 ? $"{coluna} not between {nomes[0]} and {nomes[nomes.Count - 1]}" : $"{coluna} <> {nomes[0]}";
                    break;
                case EnumSQLClausulaOperador.Like:
                case EnumSQLClausulaOperador.Inicia__:
                    condicao = "(" + string.Join(" or ", nomes.Select(n => $"{coluna} like {n}")) + ")";
                    break;
                case EnumSQLClausulaOperador.NotLike:
                    condicao = "(" + string.Join(" and ", nomes.Select(n => $"{coluna} not like {n}")) + ")";
                    break;
                case EnumSQLClausulaOperador.NotEquals:
                    condicao = nomes.Count > 1 ? $"{coluna} not in ({string.Join(", ", nomes)})" : $"{coluna} <> {nomes[0]}";
                    break;
                case EnumSQLClausulaOperador.GreaterThan:
                    condicao = "(" + string.Join(" or ", nomes.Select(n => $"{coluna} > {n}")) + ")";
                    break;
                case EnumSQLClausulaOperador.LessThan:
                    condicao = "(" + string.Join(" or ", nomes.Select(n => $"{coluna} < {n}")) + ")";
                    break;
                case EnumSQLClausulaOperador.GreaterThanOrEqual:
                    condicao = "(" + string.Join(" or ", nomes.Select(n => $"{coluna} >= {n}")) + ")";
                    break;
                case EnumSQLClausulaOperador.LessThanOrEqual:
                    condicao = "(" + string.Join(" or ", nomes.Select(n => $"{coluna} <= {n}")) + ")";
                    break;
                default:
                    // In, Equals and any other operator: one value is compared for equality,
                    // several form an in list.
                    condicao = nomes.Count > 1 ? $"{coluna} in ({string.Join(", ", nomes)})" : $"{coluna} = {nomes[0]}";
                    break;
            }

            command.CommandText += $" {operadorInicial} {condicao} {operadorFinal} ";
            return command;
        }

        #endregion

        #region GetWhere

        /// <summary>
        /// " and coluna in (...)" for a list such as "01,02"; blank or "*" gives no condition.
        /// </summary>
        public static string GetWhere(string coluna, string lista)
        {
            return Modelo._Util.Util.GetWhere(coluna, lista);
        }

        /// <summary>
        /// "Coluna1 = @Coluna1 and Coluna2 = @Coluna2" from the parameters' names, so the same
        /// parameters can be attached to the command. No parameters give an empty text.
        /// </summary>
        public static string GetWhere(params SqlParameter[] filtros)
        {
            if (filtros == null)
                return "";

            return string.Join(" and ", filtros
                .Where(p => p != null && !string.IsNullOrWhiteSpace(p.ParameterName))
                .Select(p => p.ParameterName.TrimStart('@') + " = " + (p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName)));
        }

        #endregion

        #region InserePaginacaoQuery

        /// <summary>
        /// Returns the text, which must end in its order by, with the rows of the given page only.
        /// Pages start at 1; a page or page size below 1 leaves the text as it is.
        /// </summary>
        public static string InserePaginacaoQuery(string query, int paginaAtual, int itensPorPagina)
        {
            if (paginaAtual < 1 || itensPorPagina < 1)
                return query;

            long pular = (long)(paginaAtual - 1) * itensPorPagina;
            return query + $" offset {pular} rows fetch next {itensPorPagina} rows only ";
        }

        #endregion

        #region Exclusao

        /// <summary>
        /// True when no other table refers to the code through a foreign key to the table.
        /// </summary>
        public static bool PodeExcluir(string tabela, string codigo, string[] colunasFKVerificar = null)
        {
            return AvaliaExclusaoLista(tabela, codigo, colunasFKVerificar).Count == 0;
        }

        /// <summary>
        /// Names the tables whose rows refer to the code through a foreign key to the table. With
        /// colunasFKVerificar, only those referencing columns are checked.
        /// </summary>
        public static List<string> AvaliaExclusaoLista(string tabela, string codigo, string[] colunasFKVerificar = null)
        {
            List<string> tabelasEmUso = new List<string>();
            List<Tuple<string, string>> referencias = new List<Tuple<string, string>>();

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                using (SqlCommand command = conexao.CreateCommand())
                {
                    command.CommandText = @"select kcu.TABLE_NAME, kcu.COLUMN_NAME
  from INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc
  join INFORMATION_SCHEMA.KEY_COLUMN_USAGE kcu on kcu.CONSTRAINT_NAME = rc.CONSTRAINT_NAME
  join INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc on tc.CONSTRAINT_NAME = rc.UNIQUE_CONSTRAINT_NAME
 where lower(tc.TABLE_NAME) = lower(@Tabela) ";
                    command.Parameters.Add(new SqlParameter("@Tabela", tabela));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            referencias.Add(Tuple.Create(reader[0].ToString(), reader[1].ToString()));
                    }

                    foreach (var referencia in referencias)
                    {
                        if (colunasFKVerificar != null && colunasFKVerificar.Length > 0
                            && !colunasFKVerificar.Any(c => string.Equals(c, referencia.Item2, StringComparison.OrdinalIgnoreCase)))
                            continue;

                        command.Parameters.Clear();
                        command.CommandText = $"select count(*) from {referencia.Item1} where {referencia.Item2} = @Codigo";
                        command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                        if (Convert.ToInt64(command.ExecuteScalar()) > 0 && !tabelasEmUso.Contains(referencia.Item1))
                            tabelasEmUso.Add(referencia.Item1);
                    }
                }
            }

            return tabelasEmUso;
        }

        #endregion

        #region DataTable

        /// <summary>
        /// Puts a blank row first in the table, text columns empty, so a combo can show no choice.
        /// </summary>
        public static DataTable InsereValorEmBrancoDS(DataTable tabela)
        {
            DataRow linha = tabela.NewRow();
            foreach (DataColumn coluna in tabela.Columns)
            {
                if (coluna.DataType == typeof(string))
                    linha[coluna] = "";
            }
            tabela.Rows.InsertAt(linha, 0);
            return tabela;
        }

        /// <summary>
        /// One column per public property of T and one row per item.
        /// </summary>
        public static DataTable ConverteListaParaTable<T>(List<T> lista)
        {
            return Modelo._Util.Util.ConverteListaParaTable(lista);
        }

        #endregion

        #region Texto

        /// <summary>
        /// Same text with accents removed and every other character outside plain ASCII turned
        /// into a space, so a fixed-width record keeps its length.
        /// </summary>
        public static string ObterStringSemAcentosECaracteresEspeciais(string texto)
        {
            if (string.IsNullOrEmpty(texto))
                return texto;

            StringBuilder resultado = new StringBuilder(texto.Length);
            foreach (char c in texto)
            {
                string decomposto = c.ToString().Normalize(NormalizationForm.FormD);
                char basico = decomposto[0];
                if ((basico < 128 && !char.IsControl(basico)) || c == '\r' || c == '\n')
                    resultado.Append(basico);
                else
                    resultado.Append(' ');
            }
            return resultado.ToString();
        }

        #endregion
    }
}

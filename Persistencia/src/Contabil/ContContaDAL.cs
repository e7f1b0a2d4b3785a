/*
 * Reads, checks and inserts chart-of-accounts rows. Incluir first runs the Consistir checks and an
 * existence test for every account; when any fail, it returns all collected messages without
 * touching the table. Only then does it insert the whole list in a single transaction and, after
 * the commit, write one INCL log entry per account. Ler and Existe each open their own connection
 * and query by trimmed plan and code. The Consistir* and GetCodigoSuperior helpers are public and
 * touch no database, so callers can validate fields before saving.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Modelo.Contabil;
using Persistencia.Cadastro;
using Util = Modelo._Util.Util;

namespace Persistencia.Contabil
{
    /// <summary>
    /// Data access for the chart of accounts (table ContContas), keyed by Plano and Codigo. A code
    /// is a dotted path such as "1.01.002", whose parent is the code before the last dot.
    /// </summary>
    public class ContContaDAL
    {
        /// <summary>
        /// Fills conta from the row with its plan and code and returns "", or a message naming the
        /// account when no row matches.
        /// </summary>
        public static string Ler(ContConta conta)
        {
            // Stays "" when the row is found. A missing account is reported by a message, not an
            // exception, while database errors are thrown.
            string retorno = "";
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                try
                {
                    command.CommandText = @"select top 1
      Plano,
      Codigo,
      Nome,
      Essencia,
      Tipo,
      ContaSuperior,
      Grau,
      Natureza,
      DataImplantacao
 from ContContas
where Plano = @Plano
  and Codigo = @Codigo ";
                    command.Parameters.Add(new SqlParameter("@Plano", (conta.CodPlano ?? "").Trim()));
                    command.Parameters.Add(new SqlParameter("@Codigo", (conta.Codigo ?? "").Trim()));
                    // top 1 gives at most one row. achou tells a missing row apart from a found
                    // one, because conta is changed only when a row is read.
                    bool achou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            achou = true;
                            conta.CodPlano = Util.ConverteParaString(reader["Plano"]);
                            conta.Codigo = Util.ConverteParaString(reader["Codigo"]);
                            conta.Nome = Util.ConverteParaString(reader["Nome"]);
                            conta.Essencia = Util.ConverteParaString(reader["Essencia"]);
                            // Any value other than "C", including blank, is labelled "Devedora".
                            conta.EssenciaNome = conta.Essencia == "C" ? "Credora" : "Devedora";
                            conta.Tipo = Util.ConverteParaString(reader["Tipo"]);
                            conta.CodContaSuperior = Util.ConverteParaString(reader["ContaSuperior"]);
                            // A null level reads as 0.
                            conta.Grau = reader["Grau"] is DBNull ? 0 : Convert.ToInt32(reader["Grau"]);
                            conta.Natureza = Util.ConverteParaString(reader["Natureza"]);
                            // A null date leaves conta.DataImplantacao at whatever it held before
                            // the call.
                            if (reader["DataImplantacao"] is DateTime implantacao)
                                conta.DataImplantacao = implantacao;
                        }
                    }
                    if (!achou)
                        retorno = "Não existe a conta. " + conta.CodPlano + " " + conta.Codigo;
                }
                catch (Exception erro)
                {
                    throw new Exception("ContContaDAL - Falha na leitura de conta. \n" + erro.Message);
                }
            }
            return retorno;
        }

        public static bool Existe(string plano, string codigo)
        {
            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                try
                {
                    command.CommandText = "select count(*) from ContContas where Plano = @Plano and Codigo = @Codigo ";
                    command.Parameters.Add(new SqlParameter("@Plano", (plano ?? "").Trim()));
                    command.Parameters.Add(new SqlParameter("@Codigo", (codigo ?? "").Trim()));
                    return Convert.ToInt32(command.ExecuteScalar()) > 0;
                }
                catch (Exception erro)
                {
                    throw new Exception("ContContaDAL - Falha em ver se existe conta. \n" + erro.Message);
                }
            }
        }

        /// <summary>
        /// Inserts one account after checking it; returns "" on success, otherwise the problems
        /// found.
        /// </summary>
        public static string Incluir(ContConta conta)
        {
            return Incluir(new List<ContConta> { conta });
        }

        /// <summary>
        /// Inserts every account in one transaction, after checking each; nothing is saved when one
        /// of them fails. Returns "" on success, otherwise the problems found.
        /// </summary>
        public static string Incluir(List<ContConta> contas)
        {
            // Messages from all accounts accumulate, so the caller sees every problem at once
            // rather than only the first. Existe checks the table only, so two entries in contas
            // with the same plan and code both pass this loop.
            string mensagem = "";
            foreach (ContConta conta in contas)
            {
                mensagem += Consistir(conta);
                if (Existe(conta.CodPlano, conta.Codigo))
                    mensagem += "Conta já existe. " + conta.Codigo + Environment.NewLine;
            }
            // No connection is opened for inserts unless every account passed.
            if (mensagem != "")
                return mensagem;

            using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlTransaction transacao = conexao.BeginTransaction();
                SqlCommand command = conexao.CreateCommand();
                command.Transaction = transacao;
                try
                {
                    // One command is reused for every row, and Parameters.Clear is required each
                    // time; without it the same parameter names would be added again.
                    foreach (ContConta conta in contas)
                    {
                        command.CommandText = @"insert into ContContas (
  Plano, Codigo, Nome, Essencia, Tipo, ContaSuperior, Grau, Natureza, DataImplantacao
) values (
  @Plano, @Codigo, @Nome, @Essencia, @Tipo, @ContaSuperior, @Grau, @Natureza, @DataImplantacao
) ";
                        command.Parameters.Clear();
                        // CodPlano, Codigo and Nome are trimmed without null checks. Any exception
                        // here, or from a failed insert, rolls back every row inserted so far.
                        command.Parameters.Add(new SqlParameter("@Plano", conta.CodPlano.Trim()));
                        command.Parameters.Add(new SqlParameter("@Codigo", conta.Codigo.Trim()));
                        command.Parameters.Add(new SqlParameter("@Nome", conta.Nome.Trim()));
                        command.Parameters.Add(new SqlParameter("@Essencia", conta.Essencia));
                        command.Parameters.Add(new SqlParameter("@Tipo", conta.Tipo));
                        command.Parameters.Add(new SqlParameter("@ContaSuperior", (conta.CodContaSuperior ?? "").Trim()));
                        command.Parameters.Add(new SqlParameter("@Grau", conta.Grau));
                        command.Parameters.Add(new SqlParameter("@Natureza", conta.Natureza));
                        // Essencia, Tipo and Natureza are passed as they are, without trimming.
                        command.Parameters.Add(new SqlParameter("@DataImplantacao", conta.DataImplantacao));
                        command.ExecuteNonQuery();
                    }
                    transacao.Commit();
                }
                catch (Exception erro)
                {
                    transacao.Rollback();
                    // Only the inner message is kept in the rethrown exception.
                    throw new Exception("ContContaDAL - Falha na inclusão de conta. \n" + erro.Message);
                }
            }

            // Logging runs only after the commit and outside the transaction, with one entry per
            // account passing its code and plan.
            foreach (ContConta conta in contas)
                LoggDAL.Incluir("ContConta", conta.Codigo, "INCL", conta.CodPlano);
            return "";
        }

        private static string Consistir(ContConta conta)
        {
            // Concatenates the code, name, essence and type messages; "" means all four passed.
            return ConsistirCodigo(conta.Codigo)
                 + ConsistirNome(conta.Nome)
                 + ConsistirDC(conta.Essencia)
                 + ConsistirTipo(conta.Tipo);
        }

        /// <summary>
        /// A code is one or more groups of digits joined by dots, up to 30 characters.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            // Example: "1.01.002" passes, while "1..2", ".1", "1.", "1,01" and a 31-character code
            // fail. Leading and trailing blanks are trimmed before the test, but the message
            // quotes the value as given.
            string x = (codigo ?? "").Trim();
            if (x.Length == 0 || x.Length > 30 || !Regex.IsMatch(x, @"^[0-9]+(\.[0-9]+)*$"))
                return "Código de conta inválido. " + codigo + Environment.NewLine;
            return "";
        }

        public static string ConsistirNome(string nome)
        {
            // Delegates to Util.ConsistirAlfa with a 60-character limit. Any non-empty result from
            // it is replaced by this fixed message.
            if (Util.ConsistirAlfa(nome, 60) != "")
                return "Nome de conta inválido. " + nome + Environment.NewLine;
            return "";
        }

        /// <summary>
        /// "D" (devedora) or "C" (credora).
        /// </summary>
        public static string ConsistirDC(string essencia)
        {
            // Exact, case-sensitive comparison without trimming: "d", "D " and null all fail.
            if (essencia != "D" && essencia != "C")
                return "Essência inválida (D/C). " + essencia + Environment.NewLine;
            return "";
        }

        /// <summary>
        /// "A" (analítica) or "S" (sintética).
        /// </summary>
        public static string ConsistirTipo(string tipo)
        {
            // Same exact test as ConsistirDC: "a", "A " and null fail.
            if (tipo != "A" && tipo != "S")
                return "Tipo de conta inválido (A/S). " + tipo + Environment.NewLine;
            return "";
        }

        /// <summary>
        /// The parent code: the code before its last dot, or "" for a top-level code.
        /// Example: "1.01.002" gives "1.01".
        /// </summary>
        public static string GetCodigoSuperior(string codigo)
        {
            // Only the last segment is removed and the code is not validated: "1" gives "", "1.01"
            // gives "1", and null gives "".
            string x = (codigo ?? "").Trim();
            int ponto = x.LastIndexOf('.');
            return ponto < 0 ? "" : x.Substring(0, ponto);
        }
    }
}

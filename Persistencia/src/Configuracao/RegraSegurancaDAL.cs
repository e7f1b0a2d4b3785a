/*
 * Reads, validates and writes the security rules in the RegrasSeguranca table through ADO.NET
 * commands on SQL Server. Each public method opens its own connection from the shared connection
 * string in RegraNegocio.Conexao. Incluir and Alterar first run Consistir, which gathers messages
 * from the per-field checks, then VerSeExiste, and only then write inside a transaction and record
 * a log entry. Excluir removes the rule's rows in Permissoes before the rule itself, in one
 * transaction. Failures are rethrown as a plain Exception whose message starts with the class name
 * and carries the inner message.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Persistencia.Configuracao
{
	 public class RegraSegurancaDAL
	 {
		  /// <summary>
		  /// Fills the passed rule in place from the row matching its trimmed Codigo. It returns ""
		  /// when the rule is found and a message when it is not, so a missing rule does not throw;
		  /// only database failures do.
		  /// </summary>
		  public static string Ler(Modelo.Configuracao.RegraSeguranca regra)
		  {
				string retorno = "";
				using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					 conexao.Open();
					 SqlCommand command = conexao.CreateCommand();
					 command.Connection = conexao;
					 try
					 {
						  string sql = "";
						  sql = sql + " select top 1  ";
						  sql = sql + " Codigo, ";
						  sql = sql + " Nome, ";
						  sql = sql + " Liberacao, ";
						  sql = sql + " Conexao, ";
						  sql = sql + " Menu ";
						  sql = sql + " from RegrasSeguranca ";
						  sql = sql + " where Codigo = @Codigo ";
						  command.CommandText = sql;
						  command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo.Trim()));
						  // Liberacao is preset before the query, so a missing rule leaves this
						  // value on the object while its other fields keep what the caller passed
						  // in.
						  regra.Liberacao = "B";

						  bool achou = false;
						  // The query uses top 1, so the loop runs at most once, and achou records
						  // whether that row existed.
						  using (SqlDataReader reader = command.ExecuteReader())
						  {
								while (reader.Read())
								{
									 achou = true;
									 regra.Codigo = reader["Codigo"].ToString();
									 regra.Nome = reader["Nome"].ToString();
									 regra.Liberacao = reader["Liberacao"].ToString();
									 regra.Conexao = reader["Conexao"].ToString();
									 regra.CodMenu = reader["Menu"].ToString();
								}
						  }
						  if (!achou)
						  {
									retorno = "Não existe a regra de segurança. ";
						  }
						  if (achou)
						  {
							   // Permissions are loaded only for an existing rule, through
							   // PermissaoDAL, using the object just refreshed from the row.
							   regra.Permissoes = Persistencia.Cadastro.PermissaoDAL.GetTable(regra);
						  }
					 }
					 catch (Exception e)
					 {
						  // Only e.Message is kept, so the original exception type and stack trace
						  // do not reach the caller.
						  throw new Exception("RegraSegurancaDAL - Falha na leitura de regra de segurança. \n" + e.Message);
					 }
					 return retorno;
				}
		  }

		  /// <summary>
		  /// Reports whether any row has this code by counting matches. The code is used as given,
		  /// without trimming or case change.
		  /// </summary>
		  public static bool VerSeExiste(string codigo)
		  {
				bool existe = true;
				using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					 conexao.Open();
					 SqlCommand command = conexao.CreateCommand();
					 command.Connection = conexao;
					 try
					 {
						  command.CommandText = "select count(*) from RegrasSeguranca where Codigo = @Codigo ";
						  command.Parameters.Clear();
						  command.Parameters.Add(new SqlParameter("@Codigo", codigo));
						  // count(*) comes back from SQL Server as an int, so the direct cast
						  // holds, and any count above zero means the rule exists.
						  int casos = (int)command.ExecuteScalar();
						  if (casos == 0)
						  {
								existe = false;
						  }
					 }
					 catch (Exception e)
					 {
						  throw new Exception("RegraSegurancaDAL - Falha em ver se existe de regra de segurança. \n" + e.Message);
					 }
					 return existe;
				}
		  }

		  /// <summary>
		  /// Validation and the existence check each run on their own connection before the
		  /// insert's transaction opens. The method returns "" on success, and every problem
		  /// surfaces as an exception.
		  /// </summary>
		  public static string Incluir(Modelo.Configuracao.RegraSeguranca regra)
		  {
				string erros = Consistir(regra);
				if (!erros.Equals(""))
				{
					 throw new Exception("RegraSegurancaDAL - Erros detectados. \n" + erros);
				}

				if (VerSeExiste(regra.Codigo))
				{
					 throw new Exception("RegraSegurancaDAL - Já existe a regra.");
				}

				using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					 conexao.Open();
					 {
						  // Disposing the transaction without Commit rolls it back, so an
						  // exception in the insert or the permissions step leaves no row behind.
						  using var transaction = conexao.BeginTransaction();
						  {
								using (SqlCommand command = conexao.CreateCommand())
								{
									 command.Transaction = transaction;
									 try
									 {
										  string sql = "";
										  sql = sql + " insert into RegrasSeguranca ( ";
										  sql = sql + " Codigo, ";
										  sql = sql + " Nome, ";
										  sql = sql + " Liberacao,  ";
										  sql = sql + " Conexao, ";
										  sql = sql + " Menu ";
										  sql = sql + " ) values ( ";
										  sql = sql + " @Codigo, ";
										  sql = sql + " @Nome, ";
										  sql = sql + " @Liberacao, ";
										  sql = sql + " @Conexao, ";
										  sql = sql + " @Menu ";
										  sql = sql + " ) ";
										  command.CommandText = sql;

										  command.Parameters.Clear();
										  // The code is stored trimmed and upper-cased, so " ADM1
										  // " is saved as "ADM1".
										  command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo.Trim().ToUpper()));
										  command.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
										  command.Parameters.Add(new SqlParameter("@Liberacao", regra.Liberacao));
										  command.Parameters.Add(new SqlParameter("@Conexao", regra.Conexao));
										  command.Parameters.Add(new SqlParameter("@Menu", regra.CodMenu));

										  command.ExecuteNonQuery();
										  // Receives the same command, so any statement it runs
										  // shares this transaction, and it runs before Commit.
										  AtualizarPermissoes(regra, command);
										  transaction.Commit();

										  // The log entry is written after Commit, outside the
										  // transaction, so it cannot undo the saved rule. A
										  // failure here is still reported as a failed insertion.
										  Persistencia.Cadastro.LoggDAL.Incluir("RegraSeguranca", regra.Codigo, "INCL", "");
									 }
									 catch (Exception e)
									 {
										  throw new Exception("RegraSegurancaDAL - Falha na inclusão de regra de segurança. \n" + e.Message);
									 }
								}
								return "";
						  }
					 }
				}
		  }

		  /// <summary>
		  /// Follows the same steps as Incluir, but Codigo is only the key in the where clause and
		  /// is passed without trimming or upper-casing.
		  /// </summary>
		  public static string Alterar(Modelo.Configuracao.RegraSeguranca regra)
		  {
				string erros = Consistir(regra);
				if (!erros.Equals(""))
				{
					 throw new Exception("RegraSegurancaDAL - Erros detectados. \n" + erros);
				}

				if (!VerSeExiste(regra.Codigo))
				{
					 throw new Exception("RegraSegurancaDAL - Não existe a regra.");
				}

				using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					 conexao.Open();
					 {
						  using var transaction = conexao.BeginTransaction();
						  {
								using (SqlCommand command = conexao.CreateCommand())
								{
									 command.Transaction = transaction;
									 try
									 {
										  string sql = "";
										  sql = sql + " update RegrasSeguranca set ";
										  sql = sql + " Nome = @Nome, ";
										  sql = sql + " Liberacao = @Liberacao, ";
										  sql = sql + " Conexao = @Conexao, ";
										  sql = sql + " Menu = @Menu ";
										  sql = sql + " where Codigo = @Codigo ";
										  command.CommandText = sql;
										  command.Connection = conexao;
										  command.Parameters.Clear();
										  command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
										  command.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
										  command.Parameters.Add(new SqlParameter("@Liberacao", regra.Liberacao));
										  command.Parameters.Add(new SqlParameter("@Conexao", regra.Conexao));
										  command.Parameters.Add(new SqlParameter("@Menu", regra.CodMenu));

										  command.ExecuteNonQuery();
										  AtualizarPermissoes(regra, command);
										  transaction.Commit();

										  Persistencia.Cadastro.LoggDAL.Incluir("RegraSeguranca", regra.Codigo, "ALTE", "");
									 }
									 catch (Exception e)
									 {
										  throw new Exception("RegraSegurancaDAL - Falha na alteração de regra de segurança. \n" + e.Message);
									 }
								}
								// erros is always "" here, because any validation message has
								// already caused a throw above.
								return erros;
						  }
					 }
				}
		  }

		  /// <summary>
		  /// Only existence is checked before deleting; the field validations in Consistir are not
		  /// run.
		  /// </summary>
		  public static string Excluir(Modelo.Configuracao.RegraSeguranca regra)
		  {
				string retorno = "";
				if (!VerSeExiste(regra.Codigo))
				{
					 throw new Exception("RegraSegurancaDAL - Não existe a regra.");
				}

				using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					 conexao.Open();
					 {
						  using var transaction = conexao.BeginTransaction();

						  using (SqlCommand command = conexao.CreateCommand())
						  {
								command.Transaction = transaction;
								try
								{
									 // Permissoes rows that reference the rule through Grupo go
									 // first, in the same transaction, so both deletes commit or
									 // neither does.
									 command.CommandText = " delete from Permissoes where Grupo = @Codigo ";
									 command.Parameters.Clear();
									 command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
									 command.ExecuteNonQuery();

									 command.CommandText = " delete from RegrasSeguranca where Codigo = @Codigo ";
									 command.Parameters.Clear();
									 command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
									 command.ExecuteNonQuery();

									 transaction.Commit();

									 Persistencia.Cadastro.LoggDAL.Incluir("RegraSeguranca", regra.Codigo, "EXCL", "");
								}
								catch (Exception e)
								{
									 throw new Exception("RegraSegurancaDAL - Falha na exclusão de regra de segurança. \n" + e.Message);
								}
								return retorno;
						  }
					 }
				}
		  }

		  public static string AtualizarPermissoes(Modelo.Configuracao.RegraSeguranca regra, SqlCommand command)
		  {
				string erros = "";
				try
				{
				}
				catch (Exception e)
				{
					 throw new Exception("RegraSegurancaDAL - Falha na atualização de permissoes de regras de segurança. \n" + e.Message);
				}
				return erros;
		  }

		  /// <summary>
		  /// Appends each field check's message, and every message ends with a newline. The result
		  /// is empty only when all five checks pass; otherwise it lists every failure, not just
		  /// the first.
		  /// </summary>
		  public static string Consistir(Modelo.Configuracao.RegraSeguranca regra)
		  {
				string erros = "";
				erros += ConsistirCodigo(regra.Codigo);
				erros += ConsistirNome(regra.Nome);
				erros += ConsistirLiberacao(regra.Liberacao);
				erros += ConsistirConexao(regra.Conexao);
				erros += ConsistirMenu(regra.CodMenu);
				return erros;
		  }

		  public static string ConsistirCodigo(string codigo)
		  {
				string x = "";
				// After trimming, the code must be 1 to 8 characters, digits or A-Z only. "ADM01"
				// passes, while "adm01", the ten-character "ADMINISTRA" and an empty string fail.
				// A null code throws at Trim.
				if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,8}$)"))
				{
					 x = "Código inválido. " + codigo + Environment.NewLine;
				}
				return x;
		  }

		  public static string ConsistirNome(string N)
		  {
				string retorno = "";
				// Any non-empty result from the shared check counts as a failure, and the
				// offending value is appended straight after the label.
				if (!Modelo._Util.Util.ConsistirAlfa(N, 40).Equals("")) retorno = "Nome inválido" + N + Environment.NewLine;
				return retorno;
		  }

		  public static string ConsistirLiberacao(string Liberacao)
		  {
				string retorno = "";
				// The allowed values come from the LiberacoesValidas member on the model class
				// rather than from this file.
				if (!Modelo._Util.Util.ConsistirFaixa(Liberacao, Modelo.Configuracao.RegraSeguranca.LiberacoesValidas).Equals("")) retorno = "Liberação inválida. " + Liberacao + Environment.NewLine;
				return retorno;
		  }

		  public static string ConsistirConexao(string Conexao)
		  {
				string retorno = "";
				// Failure follows the same rule as for Nome: any non-empty result from the shared
				// check is rejected.
				if (!Modelo._Util.Util.ConsistirAlfaBranco(Conexao, 120).Equals("")) retorno = "Conexão inválida" + Conexao + Environment.NewLine;
				return retorno;
		  }

		  public static string ConsistirMenu(string CodMenu)
		  {
				string retorno = "";
				// Checking the menu calls MenuDAL.Existe, so validation itself makes a database
				// call before any write starts.
				if (!Persistencia.Configuracao.MenuDAL.Existe(CodMenu)) retorno = "Menu inválido" + CodMenu + Environment.NewLine;
				return retorno;
		  }

		  /// <summary>
		  /// Returns every rule ordered by Codigo, building a new object per row. Unlike Ler, it
		  /// does not load Permissoes.
		  /// </summary>
		  public static IList<Modelo.Configuracao.RegraSeguranca> GetTable()
		  {
				IList<Modelo.Configuracao.RegraSeguranca> lista = new List<Modelo.Configuracao.RegraSeguranca>();
				using (SqlConnection conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					 conexao.Open();
					 SqlCommand command = conexao.CreateCommand();
					 command.Connection = conexao;
					 try
					 {
						  string sql = "";
						  sql = sql + " select  ";
						  sql = sql + " Codigo,  ";
						  sql = sql + " Nome,  ";
						  sql = sql + " Liberacao,  ";
						  sql = sql + " Conexao,  ";
						  sql = sql + " Menu ";
						  sql = sql + " from RegrasSeguranca ";
						  sql = sql + " order by Codigo ";
						  command.CommandText = sql;
						  using (SqlDataReader reader = command.ExecuteReader())
						  {
								while (reader.Read())
								{
									 Modelo.Configuracao.RegraSeguranca regra = new Modelo.Configuracao.RegraSeguranca();
									 regra.Codigo = reader["Codigo"].ToString();
									 regra.Nome = reader["Nome"].ToString();
									 regra.Liberacao = reader["Liberacao"].ToString();
									 regra.Conexao = reader["Conexao"].ToString();
									 regra.CodMenu = reader["Menu"].ToString();

									 lista.Add(regra);
								}
						  }
					 }
					 catch (Exception e)
					 {
						  throw new Exception("RegraSegurancaDAL - Falha na coleta de regras de segurança. \n" + e.Message);
					 }
					 return lista;
				}
		  }

		  public static DataSet GetCombo()
		  {
				DataSet tabela = new DataSet();
				// The DataSet is filled by PesquisaDAL.Pesquisar, with null passed as its third
				// argument.
				Persistencia.Cadastro.PesquisaDAL.Pesquisar(" select " +
						"   Nome as Nome, " +
						"   Codigo as Codigo " +
						" from RegrasSeguranca " +
						" order by Codigo ", tabela, null);
				return tabela;
		  }

		  public static DataSet GetComboTotal()
		  {
				DataSet tabela = new DataSet();
				// The union adds one row with an empty Codigo. order by 2 sorts by Codigo, so that
				// empty code comes first in SQL Server's string order, and union also drops
				// duplicate rows.
				Persistencia.Cadastro.PesquisaDAL.Pesquisar(" select " +
						"   Nome as Nome, " +
						"   Codigo as Codigo " +
						" from RegrasSeguranca " +
						" union " +
						" select " +
						"   'Todos os Grupos' , " +
						"   '' as Codigo " +
						" order by 2 ", tabela, null);
				return tabela;
		  }

		  public static DataSet GetComboNenhum()
		  {
				DataSet tabela = new DataSet();
				// Works like GetComboTotal, but the extra row labelled 'Nenhum' carries the empty
				// Codigo and sorts first.
				Persistencia.Cadastro.PesquisaDAL.Pesquisar(" select " +
						"   Nome as Nome, " +
						"   Codigo as Codigo " +
						" from RegrasSeguranca " +
						" union " +
						" select " +
						"   'Nenhum' , " +
						"   '' as Codigo " +
						" order by 2 ", tabela, null);
				return tabela;
		  }
	 }
}

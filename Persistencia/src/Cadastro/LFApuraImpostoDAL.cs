/*
 * Reads, lists, inserts, updates and deletes rows of the LFApuraImpostos table. Each row is keyed
 * by Filial, TipoImposto, UF and month, and holds a carried credit balance and extra debits. Every
 * single-row method first moves the record's Data to the first day of its month, so whatever day
 * the caller supplies matches that month's row. Incluir and Alterar validate through Consistir and
 * its ConsistirX helpers; Incluir, Alterar and Excluir check presence through VerSeExiste and log
 * each successful write through LoggDAL. Database errors are rewrapped as plain exceptions
 * carrying the original message, while absent rows and validation failures come back as returned
 * text.
 */
using Modelo;
using Modelo._Util;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo.Fiscal;

namespace Persistencia.Cadastro
{
	public class LFApuraImpostoDAL
	{
		/// <summary>
		/// Fills the passed object from the matching row and returns an empty string, or a "Não
		/// existe" message when nothing matches. The caller's Data is rewritten to the first of its
		/// month before the query, so day 17 becomes day 1 and stays so on return. Because the
		/// query selects top 1, the loop assigns at most once.
		/// </summary>
		public static string Ler(LFApuraImposto local)
		{
			string ret = "";
			local.Data = new DateTime(local.Data.Year, local.Data.Month, 1);
			using SqlConnection conn = new(RegraNegocio.Conexao);
			conn.Open();
			SqlCommand command = conn.CreateCommand();
			command.Connection = conn;
			try
			{
				string t = "";
				t += "Select top 1 ";
				t += " Filial, ";
				t += " TipoImposto, ";
				t += " UF,";
				t += " Data, ";
				t += " SaldoCredorAnt, ";
				t += " DebitosExtraPur ";
				t += "From LFApuraImpostos ";
				t += "Where Filial = @Filial";
				t += " and  TipoImposto = @TipoImposto";
				t += " and  UF = @UF";
				t += " and  Data = @Data";
				command.CommandText = t;
				command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
				command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
				command.Parameters.Add(new SqlParameter("@UF", local.UF));
				command.Parameters.Add(new SqlParameter("@Data", local.Data));
				bool achou = false;
				SqlDataReader reader;
				using (reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						achou = true;
						local.Filial = reader["Filial"].ToString();
						local.TipoImposto = reader["TipoImposto"].ToString();
						local.UF = reader["UF"].ToString();
						// Values are read back through their string forms, so DateTime.Parse and
						// decimal.Parse depend on the current culture matching what ToString
						// produced. A NULL column becomes an empty string, the parse throws, and
						// the catch below rewraps the error.
						local.Data = DateTime.Parse(reader["Data"].ToString());
						local.SaldoCredorAnt = decimal.Parse(reader["SaldoCredorAnt"].ToString());
						local.DebitosExtraApuracao = decimal.Parse(reader["DebitosExtraPur"].ToString());
					}
				}
				if (achou == false)
				{
					ret = "Não existe Saldo de Imposto:" + local.Filial + "/" + local.TipoImposto + "//" + local.UF + "/" + local.Data.ToString();
				}
			}
			catch (Exception e)
			{
				throw new Exception("FmLFSaldoImpostoDAL - Falha na leitura . \n" + e.Message);
			}
			return ret;
		}
		/// <summary>
		/// Returns all rows matching the optional filters, ordered by Filial, Data, TipoImposto and
		/// UF. A null date or an empty filial or tipoImposto leaves that filter out, so Listar()
		/// returns the whole table. A given date is moved to the first of its month, as in Ler.
		/// </summary>
		public static List<LFApuraImposto> Listar(DateTime? dataRef = null, string filial = "", string tipoImposto = "")
		{
			List<LFApuraImposto> ret = new();
			if (dataRef.HasValue)
			{
				DateTime k = dataRef.Value;
				dataRef = new DateTime(k.Year, k.Month, 1);
			}
			using SqlConnection conn = new(RegraNegocio.Conexao);
			conn.Open();
			SqlCommand command = conn.CreateCommand();
			command.Connection = conn;
			try
			{
				string t = "";
				t += "Select  ";
				t += " Filial, ";
				t += " TipoImposto, ";
				t += " UF,";
				t += " Data, ";
				t += " SaldoCredorAnt, ";
				t += " DebitosExtraPur ";
				t += "From LFApuraImpostos ";
				// The constant true condition lets each optional filter be appended as an " and
				// ..." clause without tracking whether it is the first one.
				t += "Where 1 = 1 ";
				if (dataRef.HasValue) t += " and Data = @Data ";
				if (!string.IsNullOrEmpty(filial)) t += " and Filial = @Filial ";
				if (!string.IsNullOrEmpty(tipoImposto)) t += " and  TipoImposto = @TipoImposto ";
				t += "Order by Filial, Data, TipoImposto, UF";
				command.CommandText = t;
				// Parameters are added under the same conditions as their clauses, which keeps the
				// SQL text and the parameter list in step.
				if (dataRef.HasValue) _ = command.Parameters.Add(new SqlParameter("@Data", dataRef));
				if (!string.IsNullOrEmpty(filial)) command.Parameters.Add(new SqlParameter("@Filial", filial));
				if (!string.IsNullOrEmpty(tipoImposto)) command.Parameters.Add(new SqlParameter("@TipoImposto", tipoImposto));
				SqlDataReader reader;
				using (reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						LFApuraImposto local = new();
						local.Filial = reader["Filial"].ToString();
						local.TipoImposto = reader["TipoImposto"].ToString();
						local.UF = reader["UF"].ToString();
						local.Data = DateTime.Parse(reader["Data"].ToString());
						local.SaldoCredorAnt = decimal.Parse(reader["SaldoCredorAnt"].ToString());
						local.DebitosExtraApuracao = decimal.Parse(reader["DebitosExtraPur"].ToString());
						ret.Add(local);
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception("FmLFSaldoImpostoDAL - Falha ao listar. \n" + e.Message);
			}
			return ret;
		}
		/// <summary>
		/// The date is normalised before the existence check, so a record dated mid-month is
		/// looked up on the month's first.
		/// </summary>
		public static string Incluir(LFApuraImposto local)
		{
			local.Data = new DateTime(local.Data.Year, local.Data.Month, 1);
			// A duplicate key throws, while validation failures below are returned as text.
			// Because this check runs first, a duplicate is reported even when the record is also
			// invalid.
			if (LFApuraImpostoDAL.VerSeExiste(local) > 0) throw new Exception("FmLFSaldoImpostoDAL - Já existe.");
			string ret = Consistir(local);
			if (ret != "") return ret;
			local.Data = new DateTime(local.Data.Year, local.Data.Month, 1);
			using (SqlConnection conn = new(RegraNegocio.Conexao))
			{
				using (SqlCommand command = conn.CreateCommand())
				{
					conn.Open();
					try
					{
						command.CommandText = "insert into LFApuraImpostos (Filial, TipoImposto, UF, Data,   SaldoCredorAnt, DebitosExtraPur) " +
							"Values (@Filial, @TipoImposto, @UF, @Data,   @SaldoCredorAnt, @DebitosExtraPur) ";
						Parametrizar(command, local);
						command.ExecuteNonQuery();
						// Logged after the insert under the key Filial/TipoImposto/Data, without
						// UF. There is no transaction, so if logging throws, the inserted row
						// remains and the caller still gets the wrapped exception.
						LoggDAL.Incluir("LFApuraImposto", local.Filial + "/" +
							local.TipoImposto + "/" +
							local.Data.ToString(), "INCL");
					}
					catch (Exception e)
					{
						throw new Exception("LFApuraImposto - Falha na inclusão. \n" + e.Message);
					}
					return "";
				}
			}
		}
		public static string Alterar(LFApuraImposto local)
		{
			string ret = "";
			// Returns "Não existe." instead of throwing; as in Incluir, the lookup uses the date
			// after normalisation.
			local.Data = new DateTime(local.Data.Year, local.Data.Month, 1);
			if (LFApuraImpostoDAL.VerSeExiste(local) == 0) return "Não existe.";
			else
			{
				ret = Consistir(local);
				if (ret != "") return ret;
				else
				{
					local.Data = new DateTime(local.Data.Year, local.Data.Month, 1);
					using SqlConnection conn = new(RegraNegocio.Conexao);
					using (SqlCommand command = conn.CreateCommand())
					{
						conn.Open();
						try
						{
							// Only the two amounts change; the four key columns just identify the
							// row and are never rewritten.
							command.CommandText = "Update LFApuraImpostos set " +
								" SaldoCredorAnt = @SaldoCredorAnt," +
								" DebitosExtraPur =  @DebitosExtraPur " +
								"Where Filial = @Filial " +
								" and  TipoImposto = @TipoImposto " +
								" and  UF = @UF" +
								" and  Data = @Data";
							command.Connection = conn;
							// Parametrizar supplies all six parameters on this fresh command,
							// including the key values used by the Where clause.
							Parametrizar(command, local);
							command.ExecuteNonQuery();
							LoggDAL.Incluir("LFApuraImposto", local.Filial + "/" +
								local.TipoImposto + "/" +
								local.Data.ToString(), "ALTE");
						}
						catch (Exception e)
						{
							throw new Exception("FmLFSaldoImpostoDAL- Falha na alteração. \n" + e.Message);
						}
						return ret;
					}
				}
			}
		}
		/// <summary>
		/// As in Ler and Alterar, the date is moved to the first of its month before the lookup.
		/// </summary>
		public static string Excluir(LFApuraImposto local)
		{
			string ret = "";
			local.Data = new DateTime(local.Data.Year, local.Data.Month, 1);
			// Deletion skips Consistir, so a row whose stored values would fail validation can
			// still be removed.
			if (LFApuraImpostoDAL.VerSeExiste(local) == 0) return "Não existe.";
			else
			{
				using (SqlConnection conn = new(RegraNegocio.Conexao))
				{
					using (SqlCommand command = conn.CreateCommand())
					{
						conn.Open();
						try
						{
							command.CommandText = "Delete from LFApuraImpostos " +
								" Where Filial = @Filial " +
								" and  TipoImposto = @TipoImposto " +
								" and  UF = @UF" +
								" and  Data = @Data";
							command.Parameters.Clear();
							command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
							command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
							command.Parameters.Add(new SqlParameter("@UF", local.UF));
							command.Parameters.Add(new SqlParameter("@Data", local.Data));
							command.ExecuteNonQuery();
							LoggDAL.Incluir("LFApuraImposto", local.Filial + "/" +
								local.TipoImposto + "/" +
								local.Data.ToString(), "EXCL");
						}
						catch (Exception e)
						{
							throw new Exception("FmLFSaldoImpostoDAL - Falha na exclusão. \n" + e.Message);
						}
						return ret;
					}
				}
			}
		}
		/// <summary>
		/// Runs every check and concatenates their messages, each ending in a newline, so one call
		/// reports all problems; an empty result means valid. For example, TipoImposto "XX"
		/// contributes the line "Tipo de imposto inválido.  XX".
		/// </summary>
		public static string Consistir(LFApuraImposto local)
		{
			string ret = "";
			ret += LFApuraImpostoDAL.ConsistirFilial(local.Filial);
			ret += LFApuraImpostoDAL.ConsistirCodImposto(local.TipoImposto);
			ret += LFApuraImpostoDAL.ConsistirData(local.Data.ToString());
			ret += LFApuraImpostoDAL.ConsistirEstado(local.UF);
			ret += LFApuraImpostoDAL.ConsistirValor(local.SaldoCredorAnt.ToString());
			ret += LFApuraImpostoDAL.ConsistirValor(local.DebitosExtraApuracao.ToString());
			return ret;
		}
		/// <summary>
		/// Both lookups always run. When the filial neither exists nor is permitted, the second
		/// assignment replaces the first, so only the "Filial restrita" message comes back.
		/// </summary>
		public static string ConsistirFilial(string x)
		{
			string ret = "";
			if (FilialDAL.Existe(x) == false)
			{
				ret = "Filial inválida. " + x + Environment.NewLine;
			}
			if (FilialDAL.GetPermissao(x) == false)
			{
				ret = "Filial restrita. " + x + Environment.NewLine;
			}
			return ret;
		}
		/// <summary>
		/// Blank input is accepted. Otherwise the text goes to Util.ConsistirData with the fixed
		/// arguments 72000 and 7200, and any non-empty reply is reported as an invalid reference
		/// date. Consistir passes DateTime.ToString, which is never blank, so from there the check
		/// always runs.
		/// </summary>
		public static string ConsistirData(string x)
		{
			string ret = "";
			if (x.Trim().Equals("") == false)
			{
				if (Util.ConsistirData(x, 72000, 7200).Equals("") == false)
					ret = "Data de referência inválida. " + x + Environment.NewLine;
			}
			return ret;
		}
		/// <summary>
		/// Accepts only ICMS, IPI, ICMR, DIFAL and RET after trimming. The comparison is
		/// case-sensitive, so "icms" is rejected.
		/// </summary>
		public static string ConsistirCodImposto(string x)
		{
			string ret = "";
			if (x.Trim() != "ICMS" &&
				x.Trim() != "IPI" &&
				x.Trim() != "ICMR" &&
				x.Trim() != "DIFAL" &&
				x.Trim() != "RET"
				) ret = "Tipo de imposto inválido.  " + x + Environment.NewLine;
			return ret;
		}
		public static string ConsistirEstado(string x)
		{
			string ret = "";
			if (Util.IsEstado(x) == false)
				ret = "Estado inválido. " + x + Environment.NewLine;
			return ret;
		}
		/// <summary>
		/// Used for both amounts, which arrive as their decimal.ToString text. The text goes to
		/// Util.ConsistirNum with the fixed arguments 2, 0.00 and 999999999, and any non-empty
		/// reply marks the value invalid.
		/// </summary>
		public static string ConsistirValor(string x)
		{
			string ret = "";
			if (Util.ConsistirNum(x, 2, 0.00M, 999999999M).Equals("") == false)
			{
				ret = "Valor  inválido. " + x + Environment.NewLine;
			}
			return ret;
		}
		/// <summary>
		/// Returns the number of rows with the full key, and callers test it against zero. It does
		/// not normalise Data itself, so callers must move the date to the first of the month
		/// beforehand; otherwise a mid-month date matches nothing.
		/// </summary>
		public static int VerSeExiste(LFApuraImposto local)
		{
			int ret = 0;
			using SqlConnection conn = new(RegraNegocio.Conexao);
			conn.Open();
			SqlCommand command = conn.CreateCommand();
			command.Connection = conn;
			try
			{
				string t = "";
				t += "select count(*) ";
				t += "From LFApuraImpostos ";
				t += "Where Filial = @Filial";
				t += " and  TipoImposto = @TipoImposto";
				t += " and  UF = @UF";
				t += " and  Data = @Data";
				command.CommandText = t;
				command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
				command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
				command.Parameters.Add(new SqlParameter("@UF", local.UF));
				command.Parameters.Add(new SqlParameter("@Data", local.Data));
				ret = (int)command.ExecuteScalar();
			}
			catch (Exception e)
			{
				throw new Exception("LFApuraImposto - Falha de Verificação de existencia de MVImpostoAjuste.\n" + e.Message);
			}
			return ret;
		}
		/// <summary>
		/// Adds the six parameters used by the insert and update statements without clearing the
		/// collection. It therefore expects a command that has no parameters yet; a second call
		/// would duplicate the names.
		/// </summary>
		private static void Parametrizar(SqlCommand command, LFApuraImposto local)
		{
			command.Parameters.Add(new SqlParameter("@Filial", local.Filial));
			command.Parameters.Add(new SqlParameter("@TipoImposto", local.TipoImposto));
			command.Parameters.Add(new SqlParameter("@UF", local.UF));
			command.Parameters.Add(new SqlParameter("@Data", local.Data));
			command.Parameters.Add(new SqlParameter("@SaldoCredorAnt", local.SaldoCredorAnt));
			command.Parameters.Add(new SqlParameter("@DebitosExtraPur", local.DebitosExtraApuracao));
		}
	}
}

/*
 * Reads, validates, writes and searches rows of the Naturezas table in SQL Server, mapping them to
 * Natureza objects. Every write runs the same order: the Consistir validators, an existence check
 * through Existe, a permission check through PermissaoDAL.PodeOperar, then the SQL statement and a
 * LoggDAL entry. Most methods open their own connection from RegraNegocio.Conexao, while Ler and
 * CriarGrupos can run on a command the caller supplies. The global Alterar moves a code across
 * dependent tables inside one transaction. Database errors are rethrown as new exceptions whose
 * message starts with "NaturezaDAL -".
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Text.RegularExpressions;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

#endregion

namespace Persistencia.Cadastro
{
	public class NaturezaDAL
	{
		#region Leituras

		/// <summary>
		/// Opens a short-lived connection and delegates to the command overload, so both overloads
		/// fill the object and report success the same way.
		/// </summary>
		public static bool Ler(Natureza natureza)
		{
			var retorno = true;
			using (var con = new SqlConnection(RegraNegocio.Conexao))
			{
				con.Open();
				var command = con.CreateCommand();
				command.Connection = con;
				retorno = Ler(natureza, command);
				return retorno;
			}
		}

		/// <summary>
		/// Fills natureza from the row whose Id matches natureza.Id and returns true, or returns
		/// false and leaves the object untouched when no row matches. Taking a command lets a
		/// caller reuse its own connection or transaction.
		/// </summary>
		public static bool Ler(Natureza natureza, SqlCommand command)
		{
			var retorno = true;
			try
			{
				string sql;

				sql = "";
				sql += " select top 1 ";
				sql += " Id, ";
				sql += " Nome, ";
				sql += " Tipo, ";
				sql += " case ";
				sql += "   when Tipo = 'NEU' then 'Neutra' ";
				sql += "   when Tipo = 'DOP' then 'Despesa Operacional' ";
				sql += "   when Tipo = 'ROP' then 'Receita Operacional' ";
				sql += "   when Tipo = 'RNO' then 'Receita Não Operacional' ";
				sql += "   when Tipo = 'DNO' then 'Despesa Não Operacional' ";
				sql += "   else 'Neutra' ";
				sql += " end as TipoNome ";
				// The ReadUncommitted table hint reads without waiting on locks, so a row written
				// by an uncommitted transaction can be returned.
				sql += "   from Naturezas (ReadUncommitted) ";
				sql += "  where Id = @Id ";
				command.CommandText = sql;
				// Clearing first keeps parameters from an earlier use of a reused command from
				// colliding with @Id.
				command.Parameters.Clear();
				command.Parameters.Add(new SqlParameter("@Id", natureza.Id));
				var achou = false;
				using (var sqlreader = command.ExecuteReader())
				{
					while (sqlreader.Read())
					{
						achou = true;
						natureza.Id = sqlreader["Id"].ToString();
						natureza.Nome = sqlreader["Nome"].ToString();
						natureza.Tipo = sqlreader["Tipo"].ToString();
						natureza.TipoNome = sqlreader["TipoNome"].ToString();
						// Split always yields at least one element, so Grupo becomes the text
						// before the first dot, or the whole Id when there is none; for example
						// "3.01.002" gives Grupo "3".
						natureza.Grupo = natureza.Id;
						var wid = natureza.Id.Split('.');
						if (wid.Length > 0) natureza.Grupo = wid[0].Trim();
						natureza.Existe = true;
					}
				}
				if (!achou) retorno = false;
			}
			catch (Exception erro)
			{
				// The original exception is replaced, so callers see only its message after this
				// prefix.
				throw new Exception("NaturezaDAL - Falha na leitura de natureza. \n" + erro.Message);
			}

			return retorno;
		}

		/// <summary>
		/// Counts the rows whose Id equals the trimmed id; any count above zero returns true.
		/// </summary>
		public static bool Existe(string id)
		{
			var retorno = true;
			using (var con = new SqlConnection(RegraNegocio.Conexao))
			{
				con.Open();
				var command = con.CreateCommand();
				command.Connection = con;
				try
				{
					command.CommandText = "select count(*) from Naturezas where Id = @Id ";
					command.Parameters.Clear();
					command.Parameters.Add(new SqlParameter("@Id", id.Trim()));
					var nreg = (int)command.ExecuteScalar();
					if (nreg == 0) retorno = false;
				}
				catch (Exception erro)
				{
					throw new Exception("NaturezaDAL - Falha em ver se existe de natureza. \n" + erro.Message);
				}

				return retorno;
			}
		}

		/// <summary>
		/// Returns the Id of one row whose Tipo equals the trimmed tipo, or "" when none matches.
		/// With no order by, which row comes back among several is up to the server.
		/// </summary>
		public static string LerIniciante(string tipo)
		{
			var retorno = "";
			using (var con = new SqlConnection(RegraNegocio.Conexao))
			{
				con.Open();
				var command = con.CreateCommand();
				command.Connection = con;
				try
				{
					string sql;
					sql = "";
					sql += " select top 1 ";
					sql += " Id ";
					sql += "   from Naturezas (ReadUncommitted) ";
					sql += "  where Tipo = @Tipo ";
					command.CommandText = sql;
					command.Parameters.Clear();
					command.Parameters.Add(new SqlParameter("@Tipo", tipo.Trim()));
					var achou = false;
					using (var sqlreader = command.ExecuteReader())
					{
						while (sqlreader.Read())
						{
							achou = true;
							retorno = sqlreader["Id"].ToString();
						}
					}
					if (!achou) retorno = "";
				}
				catch (Exception erro)
				{
					throw new Exception("NaturezaDAL - Falha em ler iniciante.\n" + erro.Message);
				}

				return retorno;
			}
		}

		#endregion

		#region Gravações

		/// <summary>
		/// Rejects the natureza if any validator reports text, if the Id is already stored, or if
		/// the INCL permission is denied, and only then inserts. Returns "" on success; every
		/// failure is an exception.
		/// </summary>
		public static string Incluir(Natureza natureza)
		{
			// Executar a consistência
			var retorno = Consistir(natureza);
			if (!retorno.Equals("")) throw new Exception("NaturezaDAL - Erros detectados. \n" + retorno);

			// Checar permissão para incluir
			if (Existe(natureza.Id)) throw new Exception("NaturezaDAL - Já existe a natureza.");

			if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Naturezas", "INCL"))
			{
				throw new Exception("NaturezaDAL - Operação negada.");
			}

			// Grupo is set on the object from the first dot-separated part of Id; the insert
			// itself writes only Id, Nome and Tipo.
			natureza.Grupo = natureza.Id;
			var wid = natureza.Id.Split('.');
			if (wid.Length > 0) natureza.Grupo = wid[0].Trim();

			// Incluir
			using (var con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var command = con.CreateCommand())
				{
					con.Open();
					try
					{
						string sql;

						sql = "";
						sql += " insert into Naturezas ( ";
						sql += " Id, ";
						sql += " Nome, ";
						sql += " Tipo ";
						sql += " ) values ( ";
						sql += " @Id, ";
						sql += " @Nome, ";
						sql += " @Tipo ";
						sql += " ) ";

						command.CommandText = sql;
						command.Parameters.Add(new SqlParameter("@Id", natureza.Id));
						command.Parameters.Add(new SqlParameter("@Nome", natureza.Nome));
						command.Parameters.Add(new SqlParameter("@Tipo", natureza.Tipo));

						command.ExecuteNonQuery();

						//Logar
						LoggDAL.Incluir("Natureza", natureza.Id, "INCL", "");
					}
					catch (Exception erro)
					{
						throw new Exception("NaturezaDAL - Falha na inclusão de natureza. \n" + erro.Message);
					}
					return "";
				}
			}
		}


		/// <summary>
		/// Same order as Incluir, but the row must already exist and the ALTE permission is
		/// checked. Only Nome and Tipo change; Id is the key of the update and is never rewritten
		/// here.
		/// </summary>
		public static string Alterar(Natureza natureza)
		{
			// Executar a consistência
			var retorno = Consistir(natureza);
			if (!retorno.Equals("")) throw new Exception("NaturezaDAL - Erros detectados. \n" + retorno);

			// Checar permissão para alterar
			if (!Existe(natureza.Id)) throw new Exception("NaturezaDAL - Não existe a natureza.");

			if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Naturezas", "ALTE"))
			{
				throw new Exception("NaturezaDAL - Operação negada.");
			}

			natureza.Grupo = natureza.Id;
			var wid = natureza.Id.Split('.');
			if (wid.Length > 0) natureza.Grupo = wid[0].Trim();

			// Alterar
			using (var con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var command = con.CreateCommand())
				{
					con.Open();
					try
					{
						string sql;

						sql = "";
						sql += " update Naturezas set ";
						sql += " Nome = @Nome, ";
						sql += " Tipo = @Tipo ";
						sql += " where Id = @Id  ";
						command.Connection = con;
						command.CommandText = sql;

						command.Parameters.Add(new SqlParameter("@Id", natureza.Id));
						command.Parameters.Add(new SqlParameter("@Tipo", natureza.Tipo));
						command.Parameters.Add(new SqlParameter("@Nome", natureza.Nome));

						command.ExecuteNonQuery();

						//Logar
						LoggDAL.Incluir("Natureza", natureza.Id, "ALTE", "");
					}
					catch (Exception erro)
					{
						throw new Exception("NaturezaDAL - Falha na alteração de natureza. \n" + erro.Message);
					}

					// Reaching this point means Consistir returned "", so the result is always
					// empty.
					return retorno;
				}
			}
		}

		/// <summary>
		/// Reads every natureza through the caller's command, then calls Alterar on each one. The
		/// list is filled completely before any update, so the reader is closed before Alterar
		/// opens its own connections.
		/// </summary>
		public static void CriarGrupos(SqlCommand command)
		{
			IList<Natureza> lista = new List<Natureza>();
			try
			{
				var sql =
						" select Id, Nome, Tipo from Naturezas (ReadUncommitted) ";
				command.CommandText = sql;

				using (var sqlreader = command.ExecuteReader())
				{
					while (sqlreader.Read())
					{
						var reg = new Natureza();
						reg.Id = sqlreader["Id"].ToString();
						reg.Nome = sqlreader["Nome"].ToString();
						reg.Tipo = sqlreader["Tipo"].ToString();
						var wid = reg.Id.Split('.');
						// Same first-part rule as in Ler; Grupo stays at its default when it is
						// not set here.
						if (wid.Length > 0) reg.Grupo = wid[0].Trim();
						lista.Add(reg);
					}
				}

				foreach (var reg in lista)
				{
					// Each Alterar validates, checks existence and permission and commits on its
					// own, so a failure on one row stops the loop but leaves earlier rows already
					// updated.
					Alterar(reg);
				}
			}
			catch (Exception erro)
			{
				throw new Exception("NaturezaDAL - Falha na criação de grupos. \n" + erro.Message);
			}
		}

		/// <summary>
		/// Deletes only after Existe confirms the row and the EXCL permission is granted, then logs
		/// the deletion. Returns "".
		/// </summary>
		public static string Excluir(Natureza natureza)
		{
			var retorno = "";
			// Checar permissão para excluir
			if (!Existe(natureza.Id)) throw new Exception("NaturezaDAL - Não existe a natureza.");

			if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Naturezas", "EXCL"))
			{
				throw new Exception("NaturezaDAL - Operação negada.");
			}

			// Excluir
			using (var con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var command = con.CreateCommand())
				{
					con.Open();
					try
					{
						command.CommandText = " delete from Naturezas where Id = @Id ";

						command.Parameters.Add(new SqlParameter("@Id", natureza.Id));

						command.ExecuteNonQuery();

						//Logar
						LoggDAL.Incluir("Natureza", natureza.Id, "EXCL", "");
					}
					catch (Exception erro)
					{
						throw new Exception("NaturezaDAL - Falha na exclusão de natureza. \n" + erro.Message);
					}

					return retorno;
				}
			}
		}

		/// <summary>
		/// Moves every reference from antiga to nova across the dependent tables, then optionally
		/// deletes antiga. nova must already exist. nova is uppercased and trimmed, while antiga is
		/// only trimmed, so antiga must match the stored value exactly, including its case. One
		/// transaction wraps these statements, so if one fails, no table stays moved, and the
		/// exception names the failing table.
		/// </summary>
		public static string Alterar(
			string antiga,
			string nova,
			bool excluir
		)
		{
			// Checar a consistencia do codigo
			var retorno = ConsistirCodigo(nova);

			// Checar se a nova existe
			if (!Existe(nova))
			{
				{
					throw new Exception("NaturezaDAL - Nova natureza inválida");
				}
			}

			// ALTE is always required; EXCL is required only when the caller also asks to delete
			// the old code.
			if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Naturezas", "ALTE") ||
				(excluir && !PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Naturezas", "EXCL")))
			{
				throw new Exception("NaturezaDAL - Operação negada.");
			}

			using (var con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var command = con.CreateCommand())
				{
					con.Open();
					command.Connection = con;
					// The command is bound to this transaction so every statement below joins it;
					// tabela records the step being run so the error message can name it.
					var trans = con.BeginTransaction();
					command.Transaction = trans;
					var tabela = "";
					try
					{
						tabela = "CaixaLancamentos";
						command.CommandText =
								"update CaixaLancamentos set Natureza = @Nova where Natureza = @Antiga ";
						command.Parameters.Clear();
						// nova is sent uppercased and trimmed; for example " 3.01a " becomes
						// "3.01A", while antiga " 3.01 " is sent as "3.01".
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();

						tabela = "ContContasVinculadas";
						command.CommandText =
								"update ContContasVinculadas set Agente = @Nova where Agente = @Antiga and Especie = 'NATUREZA' ";
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();

						tabela = "Contratos";
						command.CommandText =
								"update Contratos set Natureza = @Nova where Natureza = @Antiga ";
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();

						tabela = "MV";
						command.CommandText =
								"update MV set Natureza = @Nova where Natureza = @Antiga ";
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();

						tabela = "PatBensCIAPCalc";
						command.CommandText =
								"update PatBensCIAPCalc set Natureza = @Nova where Natureza = @Antiga ";
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();

						tabela = "PatBensDepreciacoes";
						command.CommandText =
								"update PatBensDepreciacoes set Natureza = @Nova where Natureza = @Antiga ";
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();

						tabela = "Pedidos";
						command.CommandText =
								"update Pedidos set Natureza = @Nova where Natureza = @Antiga ";
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();

						tabela = "PedidosParcelas";
						command.CommandText =
								"update PedidosParcelas set Natureza = @Nova where Natureza = @Antiga ";
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();

						tabela = "Contas";
						command.CommandText =
								"update Contas set Natureza = @Nova where Natureza = @Antiga ";
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();

						//Logar
						LoggDAL.Incluir("Natureza", antiga.Trim(), "ALTE", "", command);

						// The delete comes last so that no row still points at the old code when
						// it is removed. This path checks permission and logs as Excluir does.
						if (excluir && !string.Equals(antiga.Trim(), nova.Trim(), StringComparison.OrdinalIgnoreCase))
						{
							tabela = "Naturezas";
							command.CommandText =
									"delete from Naturezas where Id = @Antiga ";
							command.Parameters.Clear();
							command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
							command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
							command.ExecuteNonQuery();

							//Logar
							LoggDAL.Incluir("Natureza", antiga.Trim(), "EXCL", "", command);
						}
						// Nothing becomes permanent before this commit; an exception before it
						// leaves the transaction uncommitted when the connection is disposed.
						trans.Commit();
					}
					catch (Exception erro)
					{
						throw new Exception(
								"NaturezaDAL - Falha na alteração global de natureza. \n" + tabela + "\n" +
								erro.Message);
					}

					// Returns the text from ConsistirCodigo for nova, which is empty when nova
					// matches the code pattern.
					return retorno;
				}
			}
		}
		#endregion

		#region Validações

		/// <summary>
		/// Concatenates the messages of the three validators; an empty result means Id, Tipo and
		/// Nome all passed, otherwise each failing field adds one line.
		/// </summary>
		public static string Consistir(Natureza natureza)
		{
			var retorno = "";
			retorno += ConsistirCodigo(natureza.Id);
			retorno += ConsistirTipo(natureza.Tipo);
			retorno += ConsistirNome(natureza.Nome);
			return retorno;
		}

		public static string ConsistirCodigo(string codigo)
		{
			var retorno = "";

			// The code is trimmed, then must be 1 to 16 characters of digits, uppercase letters or
			// dots; "3.01" passes, while "3.0a" (lowercase) and "3-01" fail.
			if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z.]{1,16}$)"))
			{
				// The message shows the code as received, before trimming.
				retorno = "Id inválido. " + codigo + Environment.NewLine;
			}
		    return retorno;
		}

		public static string ConsistirNome(string x)
		{
			var retorno = "";
			// The cleaned name is only checked here; reassigning the parameter does not change the
			// caller's string.
			x = Util.LimparCaracteres(x);
			// Any nonempty answer from Util.ConsistirAlfa counts as a failure; 40 is passed as its
			// second argument.
			if (!Util.ConsistirAlfa(x, 40).Equals(""))
				retorno = "Nome inválido. " + x + Environment.NewLine;
			return retorno;
		}

		public static string ConsistirTipo(string x)
		{
			var retorno = "";
			// Tipo is valid only when Util.ConsistirFaixa accepts it against Natureza.Tipos.
			if (!Util.ConsistirFaixa(x, Natureza.Tipos).Equals(""))
				retorno = "Tipo inválido. " + x + Environment.NewLine;
			return retorno;
		}
		#endregion

		#region Pesquisas

		/// <summary>
		/// Fills a DataSet through PesquisaDAL.Pesquisar with "Nome [Id]" labels and trimmed
		/// uppercase codes, sorted by name. Rows of Tipo 'GRP' are left out.
		/// </summary>
		public static DataSet GetCombo()
		{
			var retorno = new DataSet();
			var sql = "select \r\n (TRIM(Naturezas.Nome) + ' [' + TRIM(Naturezas.Id) + ']') as Nome,  \r\n upper(TRIM(Naturezas.Id)) as Codigo \r\n from Naturezas (ReadUncommitted)\r\nwhere Tipo <> 'GRP'\r\norder by Naturezas.Nome ";
			PesquisaDAL.Pesquisar(sql, retorno, null);
			return retorno;
		}

		/// <summary>
		/// Like GetCombo, but keeps 'GRP' rows and returns Id exactly as stored instead of trimmed
		/// and uppercased.
		/// </summary>
		public static DataSet GetComboComGrupos()
		{
			var retorno = new DataSet();
			var sql = "select \r\n (TRIM(Naturezas.Nome) + ' [' + TRIM(Naturezas.Id) + ']') as Nome,  \r\n Naturezas.Id as Codigo \r\n from Naturezas (ReadUncommitted) \r\n order by Naturezas.Nome ";
			PesquisaDAL.Pesquisar(sql, retorno, null);
			return retorno;
		}

		/// <summary>
		/// Adds a 'Todas' row with an empty code on top of all naturezas, labelled "Nome
		/// &lt;Id&gt;". Order by 1 sorts on the label, and union drops any duplicate label and code
		/// pair.
		/// </summary>
		public static DataSet GetComboTodas()
		{
			var retorno = new DataSet();
			var sql = "select \r\n (TRIM(Naturezas.Nome) + ' <' + TRIM(Naturezas.Id) + '>') as Nome,  \r\n Naturezas.Id as Codigo \r\n from Naturezas (ReadUncommitted) \r\nunion \r\n select \r\n 'Todas' as Nome, \r\n '' as Codigo \r\n order by 1 ";
			PesquisaDAL.Pesquisar(sql, retorno, null);
			return retorno;
		}

		/// <summary>
		/// Returns every natureza ordered by Id, with TipoNome and Grupo derived as in Ler. Unlike
		/// Ler, 'GRP' maps to "Grupo" here, where Ler would show "Neutra".
		/// </summary>
		public static IList<Natureza> GetTable()
		{
			IList<Natureza> lista = new List<Natureza>();
			using (var con = new SqlConnection(RegraNegocio.Conexao))
			{
				con.Open();
				var command = con.CreateCommand();
				command.Connection = con;
				try
				{
					string sql;
					sql = "";
					sql += " select  ";
					sql += " Id, ";
					sql += " Nome, ";
					sql += " Tipo, ";
					sql += " case";
					sql += "   when Tipo = 'NEU' then 'Neutra' ";
					sql += "   when Tipo = 'DOP' then 'Despesa Operacional' ";
					sql += "   when Tipo = 'ROP' then 'Receita Operacional' ";
					sql += "   when Tipo = 'RNO' then 'Receita Não Operacional' ";
					sql += "   when Tipo = 'DNO' then 'Despesa Não Operacional' ";
					sql += "   when Tipo = 'GRP' then 'Grupo' ";
					sql += "   else 'Neutra' ";
					sql += " end as TipoNome ";
					sql += "  from Naturezas (ReadUncommitted) ";
					sql += " order by Id ";
					command.CommandText = sql;
					using (var sqlreader = command.ExecuteReader())
					{
						while (sqlreader.Read())
						{
							var naturezas =
									new Natureza();
							naturezas.Id = sqlreader["Id"].ToString();
							naturezas.Nome = sqlreader["Nome"].ToString();
							naturezas.Tipo = sqlreader["Tipo"].ToString();
							naturezas.TipoNome = sqlreader["TipoNome"].ToString();
							naturezas.Grupo = naturezas.Id;
							var wid = naturezas.Id.Split('.');
							// Grupo takes the text before the first dot, so "3.01" and "3.02" both
							// fall in group "3".
							if (wid.Length > 0) naturezas.Grupo = wid[0].Trim();
							lista.Add(naturezas);
						}
					}
				}
				catch (Exception erro)
				{
					throw new Exception("NaturezaDAL - Falha na coleta de naturezas. \n" + erro.Message);
				}

				return lista;
			}
		}

		#endregion
	}
}

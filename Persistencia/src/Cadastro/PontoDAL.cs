/*
 * Maintains the Pontos table, keyed by Id with a name and the Bloqueio, Impressao and Tipo codes,
 * and offers list, combo and panel queries over it. Single-row writes check presence through
 * Existe, and insert and update also validate through Consistir. Each write then opens its own
 * connection, runs inside a transaction and logs through LoggDAL after commit. Ler has an overload
 * taking an open command, so reads can share a connection. A separate Alterar overload moves every
 * Pedidos row from one Posicao to another and can remove the old Ponto.
 */
using Modelo;
using Modelo._Util;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using System.Data;

namespace Persistencia.Cadastro
{
	public class PontoDAL
	{
		/// <summary>
		/// Opens its own connection and delegates to the overload below; the connection is disposed
		/// on return.
		/// </summary>
		public static string Ler(Ponto ponto)
		{
			string ret = "";
			using SqlConnection conn = new(RegraNegocio.Conexao);
			conn.Open();
			SqlCommand command = conn.CreateCommand();
			command.Connection = conn;
			ret = PontoDAL.Ler(ponto, command);
			return ret;
		}
		/// <summary>
		/// Works on any command whose connection is open, and clears its parameters first so
		/// leftovers from earlier use are dropped. The CASE columns turn S/N into Sim/Não and A/T
		/// into Acompanhamento/Atendimento, passing any other code through unchanged. When no row
		/// matches, the returned message names the Id and the object's other fields keep their
		/// prior values.
		/// </summary>
		public static string Ler(Ponto ponto, SqlCommand command)
		{
			string ret = "";
			try
			{
				string t = " select top 1 \r\n" +
					"   Id, \r\n" +
					"   Nome, \r\n" +
					"   Bloqueio, \r\n" +
					"   case\r\n" +
					"       when Bloqueio = 'S' then 'Sim'\r\n" +
					"       when Bloqueio = 'N' then 'Não'\r\n" +
					"       else Bloqueio\r\n" +
					"   end as BloqueioNome,\r\n" +
					"   Impressao, \r\n" +
					"   case\r\n" +
					"       when Impressao = 'S' then 'Sim'\r\n" +
					"       when Impressao = 'N' then 'Não'\r\n" +
					"       else Impressao\r\n" +
					"   end as ImpressaoNome,\r\n" +
					"   Tipo,\r\n" +
					"   case\r\n" +
					"       when Tipo = 'A' then 'Acompanhamento'\r\n" +
					"       when Tipo = 'T' then 'Atendimento'\r\n" +
					"       else Tipo\r\n" +
					"   end as TipoNome\r\n" +
					" from Pontos\r\n" +
					"where Id = @Id ";
				command.CommandText = t;
				command.Parameters.Clear();
				command.Parameters.Add(new SqlParameter("@Id", ponto.Id));
				bool achou = false;
				SqlDataReader reader;
				using (reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						achou = true;
						ponto.Id = reader["Id"].ToString().Trim();
						ponto.Nome = reader["Nome"].ToString().Trim();
						ponto.Bloqueio = reader["Bloqueio"].ToString().Trim();
						ponto.BloqueioNome = reader["BloqueioNome"].ToString().Trim();
						ponto.Impressao = reader["Impressao"].ToString().Trim();
						ponto.ImpressaoNome = reader["ImpressaoNome"].ToString().Trim();
						// Unlike the fields above, Tipo and TipoNome are stored without trimming.
						ponto.Tipo = reader["Tipo"].ToString();
						ponto.TipoNome = reader["TipoNome"].ToString();
					}
				}
				if (achou == false)
				{
					ret = "Não existe " + ponto.Id;
				}
			}
			catch (Exception e)
			{
				throw new Exception("PontoDAL - Falha na leitura. \n" + e.Message);
			}
			return ret;
		}
		/// <summary>
		/// Trims the id before counting, so " P1 " and "P1" look up the same row; any count above
		/// zero means present.
		/// </summary>
		public static bool Existe(string id)
		{
			bool ret = true;
			using SqlConnection conn = new(RegraNegocio.Conexao);
			conn.Open();
			SqlCommand command = conn.CreateCommand();
			command.Connection = conn;
			try
			{
				command.CommandText = "select count(*) from Pontos where Id = @Id ";
				command.Parameters.Clear();
				command.Parameters.Add(new SqlParameter("@Id", id.Trim()));
				int x = (int)command.ExecuteScalar();
				if (x == 0)
				{
					ret = false;
				}
			}
			catch (Exception e)
			{
				throw new Exception("PontoDAL - Falha em ver se existe. \n" + e.Message);
			}
			return ret;
		}
		/// <summary>
		/// Validation and duplicate errors throw instead of returning text, with every validation
		/// message after the header line. The empty string is returned only on success.
		/// </summary>
		public static string Incluir(Ponto ponto)
		{
			string xerroDet = Consistir(ponto);
			if (xerroDet != "")
			{
				throw new Exception("PontoDAL - Erros detectados \n" + xerroDet);
			}
			if (PontoDAL.Existe(ponto.Id) == true)
			{
				throw new Exception("PontoDAL - Já existe.");
			}
			using SqlConnection conn = new(RegraNegocio.Conexao);
			conn.Open();
			using SqlTransaction transacao = conn.BeginTransaction();
			using (SqlCommand command = conn.CreateCommand())
			{
				command.Transaction = transacao;
				try
				{
					string t = "";
					t = t + " insert into Pontos ( ";
					t = t + "  Id, ";
					t = t + "  Nome, ";
					t = t + "  Bloqueio, ";
					t = t + "  Impressao, ";
					t = t + "  Tipo ";
					t = t + "  ) values ( ";
					t = t + "  @Id, ";
					t = t + "  @Nome, ";
					t = t + "  @Bloqueio, ";
					t = t + "  @Impressao, ";
					t = t + "  @Tipo ";
					t = t + ")";
					command.CommandText = t;
					command.Parameters.Add(new SqlParameter("@Id", ponto.Id));
					command.Parameters.Add(new SqlParameter("@Nome", ponto.Nome));
					command.Parameters.Add(new SqlParameter("@Bloqueio", ponto.Bloqueio));
					command.Parameters.Add(new SqlParameter("@Impressao", ponto.Impressao));
					command.Parameters.Add(new SqlParameter("@Tipo", ponto.Tipo));
					command.ExecuteNonQuery();
					// Commit comes before logging. If ExecuteNonQuery fails, the transaction is
					// disposed uncommitted and rolled back. If LoggDAL.Incluir throws, the row is
					// already committed and the caller still receives the wrapped exception.
					transacao.Commit();
					LoggDAL.Incluir("Ponto", ponto.Id, "INCL");
				}
				catch (Exception e)
				{
					throw new Exception("PontoDAL - Falha na inclusão. \n" + e.Message);
				}
				return "";
			}
		}
		/// <summary>
		/// Replaces Nome and the three codes of an existing Id, which is only matched and never
		/// changed. Throws when validation fails or the Id is absent.
		/// </summary>
		public static string Alterar(Ponto ponto)
		{
			string xerroDet = Consistir(ponto);
			if (xerroDet.Equals("") == false)
			{
				throw new Exception("PontoDAL - Erros detectados \n" + xerroDet);
			}
			if (PontoDAL.Existe(ponto.Id) == false)
			{
				throw new Exception("PontoDAL - Não existe.");
			}
			using SqlConnection conn = new(RegraNegocio.Conexao);
			conn.Open();
			using SqlTransaction transacao = conn.BeginTransaction();
			using (SqlCommand command = conn.CreateCommand())
			{
				command.Transaction = transacao;
				try
				{
					string t = "";
					t = t + " update Pontos set ";
					t = t + " Nome = @Nome, ";
					t = t + " Bloqueio = @Bloqueio, ";
					t = t + " Impressao = @Impressao, ";
					t = t + " Tipo = @Tipo ";
					t = t + " where Id = @Id ";
					command.CommandText = t;
					command.Parameters.Add(new SqlParameter("@Id", ponto.Id));
					command.Parameters.Add(new SqlParameter("@Nome", ponto.Nome));
					command.Parameters.Add(new SqlParameter("@Bloqueio", ponto.Bloqueio));
					command.Parameters.Add(new SqlParameter("@Impressao", ponto.Impressao));
					command.Parameters.Add(new SqlParameter("@Tipo", ponto.Tipo));
					command.ExecuteNonQuery();
					transacao.Commit();
					LoggDAL.Incluir("Ponto", ponto.Id, "ALTE");
				}
				catch (Exception e)
				{
					throw new Exception("PontoDAL - Falha na alteração. \n" + e.Message);
				}
				return "";
			}
		}
		/// <summary>
		/// Only requires that the Id exists and does not validate the stored values; the result is
		/// always an empty string.
		/// </summary>
		public static string Excluir(Ponto ponto)
		{
			string ret = "";
			if (PontoDAL.Existe(ponto.Id) == false)
			{
				throw new Exception("PontoDAL - Não existe.");
			}
			using SqlConnection conn = new(RegraNegocio.Conexao);
			conn.Open();
			using SqlTransaction transacao = conn.BeginTransaction();
			using (SqlCommand command = conn.CreateCommand())
			{
				command.Transaction = transacao;
				try
				{
					command.CommandText = " delete from Pontos where Id = @Id ";
					command.Parameters.Add(new SqlParameter("@Id", ponto.Id));
					command.ExecuteNonQuery();
					transacao.Commit();
					LoggDAL.Incluir("Ponto", ponto.Id, "EXCL");
				}
				catch (Exception e)
				{
					throw new Exception("PontoDAL - Falha na exclusão. \n" + e.Message);
				}
				return ret;
			}
		}
		/// <summary>
		/// Concatenates every check's message so one call lists all problems; an empty result means
		/// valid.
		/// </summary>
		public static string Consistir(Ponto ponto)
		{
			string ret = "";
			ret += PontoDAL.ConsistirId(ponto.Id);
			ret += PontoDAL.ConsistirNome(ponto.Nome);
			ret += PontoDAL.ConsistirBloqueio(ponto.Bloqueio);
			ret += PontoDAL.ConsistirImpressao(ponto.Impressao);
			ret += PontoDAL.ConsistirTipo(ponto.Tipo);
			return ret;
		}
		/// <summary>
		/// Rejected whenever Util.ConsistirAlfa, given 4, returns any text; ConsistirNome below
		/// does the same with 40.
		/// </summary>
		public static string ConsistirId(string id)
		{
			string ret = "";
			if (Util.ConsistirAlfa(id, 4) != "")
			{
				ret = "Id inválido. " + id + Environment.NewLine;
			}
			return ret;
		}
		public static string ConsistirNome(string x)
		{
			string ret = "";
			if (Util.ConsistirAlfa(x, 40).Equals("") == false)
				ret = "Nome inválido. " + x + Environment.NewLine;
			return ret;
		}
		public static string ConsistirBloqueio(string x)
		{
			string ret = "";
			// The allowed codes come from Ponto.Bloqueios; Impressao and Tipo below follow the
			// same pattern with Ponto.Impressoes and Ponto.Tipos.
			if (Util.ConsistirFaixa(x, Ponto.Bloqueios) != "")
				ret = "Bloqueio inválido " + x + Environment.NewLine;
			return ret;
		}
		public static string ConsistirImpressao(string x)
		{
			string ret = "";
			if (Util.ConsistirFaixa(x, Ponto.Impressoes) != "")
				ret = "Impressão inválido. " + x + Environment.NewLine;
			return ret;
		}
		public static string ConsistirTipo(string x)
		{
			string ret = "";
			if (Util.ConsistirFaixa(x, Ponto.Tipos) != "")
				ret = "Tipo inválido. " + x + Environment.NewLine;
			return ret;
		}
		/// <summary>
		/// Reads all ids in Id order, then calls Ler for each one, which opens another connection
		/// and runs another query per row, so N points cost N + 1 queries. Ler's not-found message
		/// is ignored.
		/// </summary>
		public static IList<Ponto> GetPainel()
		{
			IList<Ponto> ret = new List<Ponto>();
			DataSet ds = new DataSet();
			string t = " select rtrim(Id) as Id from Pontos order by Pontos.Id ";
			PesquisaDAL.Pesquisar(t, ds);
			DataTable dt = ds.Tables[0];
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				DataRow row = dt.Rows[i];
				Ponto pontoAux = new Ponto();
				pontoAux.Id = row["Id"].ToString();
				PontoDAL.Ler(pontoAux);
				ret.Add(pontoAux);
			}
			return ret;
		}
		/// <summary>
		/// Returns the raw codes rather than the Sim/Não names that Ler builds, with Id and Nome
		/// right-trimmed.
		/// </summary>
		public static DataSet GetLista()
		{
			DataSet ret = new DataSet();
			string t;
			t = " select ";
			t += "  rtrim(Id) as Id, ";
			t += "  rtrim(Nome) as Nome, ";
			t += "  Bloqueio, ";
			t += "  Impressao, ";
			t += "  Tipo ";
			t += " from Pontos ";
			t += " order by Pontos.Id ";
			PesquisaDAL.Pesquisar(t, ret);
			return ret;
		}
		public static DataSet GetCombo()
		{
			DataSet ret = new DataSet();
			string t;
			t = " select ";
			// The display text is "Nome <Id>", so two points with the same name remain
			// distinguishable in the combo.
			t += "  (rtrim(Nome) + ' <' + rtrim(Id) + '>') as Nome, ";
			t += "  rtrim(Id) as Id ";
			t += " from Pontos ";
			t += " order by Nome ";
			PesquisaDAL.Pesquisar(t, ret);
			return ret;
		}
		/// <summary>
		/// Reassigns every Pedidos row whose Posicao equals antiga to nova, upper-cased and
		/// trimmed. When excluir is true it then deletes Ponto antiga, so ("A01", "B02", true)
		/// moves the orders and removes A01. The ConsistirId(nova) text is returned, but the
		/// updates run whatever it says; only a missing nova throws before any change.
		/// </summary>
		public static string Alterar(string antiga, string nova, bool excluir)
		{
			string ret = ConsistirId(nova);
			if (PontoDAL.Existe(nova) == false)
			{
				throw new Exception("PontoDAL - Nova inválida");
			}
			using SqlConnection conn = new(RegraNegocio.Conexao);
			using (SqlCommand command = conn.CreateCommand())
			{
				conn.Open();
				command.Connection = conn;
				// Records which statement is running so the error message names the failing table.
				// The two statements share no transaction, so if the delete fails, the Pedidos
				// update has already been applied.
				string tabela = "";
				try
				{
					tabela = "Pedidos";
					command.CommandText = "update Pedidos set Posicao = @Nova where Posicao = @Antiga ";
					command.Parameters.Clear();
					command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
					command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
					command.ExecuteNonQuery();
					if (excluir == true)
					{
						tabela = "Pontos";
						command.CommandText = "delete from Pontos where Id = @Antiga ";
						command.Parameters.Clear();
						command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
						command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
						command.ExecuteNonQuery();
					}
				}
				catch (Exception e)
				{
					throw new Exception("PontoDAL - Falha na alteração global. \n" + tabela +"\n" + e.Message);
				}
				return ret;
			}
		}
	}
}

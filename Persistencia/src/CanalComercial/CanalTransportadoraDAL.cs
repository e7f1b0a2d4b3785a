/*
 * Keeps the carriers of a sales channel in CanaisTransportadoras, keyed by the pair Canal and Id,
 * each linked to an internal carrier code from Transportadoras. The public Incluir, Alterar and
 * Excluir validate and check existence, open a connection, hand the SQL to an overload that takes
 * a SqlCommand, and then log the action through LoggDAL.Incluir. Those overloads only clear and
 * set parameters and run the statement, so a caller holding its own open command can reuse them
 * without validation or logging. The reads join Transportadoras to return the internal carrier's
 * name with each row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Comercial;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.CanalComercial {
	public class CanalTransportadoraDAL {
		/// <summary>
		/// Fills the object from the row matching IdCanal and Id and returns an empty string; when
		/// nothing matches it returns a not-found message instead of throwing. Because of the inner
		/// join, a row whose TransportadoraInterna has no match in Transportadoras is reported as
		/// missing, although Existe, which has no join, would find it. Only SqlException is wrapped
		/// here; other exceptions propagate unchanged.
		/// </summary>
		public static string Ler (CanalTransportadora canal) {
			string mensagem = "";
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)) {
				connection.Open ();
				SqlCommand command = connection.CreateCommand ();
				command.Connection = connection;
				try {
					string textoSql = " select top 1 " +
						"      CanaisTransportadoras.Canal as Canal," +
						"      CanaisTransportadoras.Id as Id, " +
						"      CanaisTransportadoras.Nome as Nome," +
						"      CanaisTransportadoras.TransportadoraInterna as TransportadoraInterna, " +
						"	  Transportadoras.Nome as NomeTransportadoraInterna" +
						" from CanaisTransportadoras" +
						" inner join Transportadoras on Transportadoras.Codigo = CanaisTransportadoras.TransportadoraInterna" +
						" where CanaisTransportadoras.Canal = @Canal and CanaisTransportadoras.Id = @Id ";
					command.CommandText = textoSql;
					command.Parameters.Add (new SqlParameter ("@Canal", canal.IdCanal));
					command.Parameters.Add (new SqlParameter ("@Id", canal.Id));

					Boolean achou = false;
					using (SqlDataReader reader = command.ExecuteReader ()) {
						while (reader.Read ()) {
							achou = true;
							canal.IdCanal = Util.ConverteParaString (reader ["Canal"]);
							canal.Id = Util.ConverteParaString (reader ["Id"]);
							canal.Nome = Util.ConverteParaString (reader ["Nome"]);
							canal.TransportadoraInterna = Util.ConverteParaString (reader ["TransportadoraInterna"]);
							canal.NomeTransportadoraInterna = Util.ConverteParaString (reader ["NomeTransportadoraInterna"]);
						}
					}
					if (!achou) {
						mensagem = "Não existe a transportadora de canal";
					}
				}
				catch (SqlException ex) {
					throw new Exception ("CanalTransportadoraDAL - Falha na leitura de transportadora de canal. \n" + ex.Message);
				}
				return mensagem;
			}
		}

		/// <summary>
		/// Both key parts must match, and any count above zero gives true.
		/// </summary>
		public static bool Existe (string canal, string id) {
			Boolean res = true;
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)) {
				connection.Open ();
				SqlCommand command = connection.CreateCommand ();
				command.Connection = connection;
				try {
					command.CommandText = "select count(*) from CanaisTransportadoras where Canal = @Canal and Id = @Id ";
					command.Parameters.Clear ();
					command.Parameters.Add (new SqlParameter ("@Canal", canal));
					command.Parameters.Add (new SqlParameter ("@Id", id));
					int contador = (int)command.ExecuteScalar ();
					if (contador == 0) {
						res = false;
					}
				}
				catch (Exception ex) {
					throw new Exception ("CanalTransportadoraDAL - Falha na existência de transportadora de canal. \n" + ex.Message);
				}
				return res;
			}
		}

		/// <summary>
		/// Validation comes first so all field errors are reported together, and then a duplicate
		/// key is rejected before any connection is opened. A failure inside the overload reaches
		/// the caller wrapped twice: the inclusion failure around the internal inclusion failure.
		/// The log entry records only Id, not the channel.
		/// </summary>
		public static string Incluir (CanalTransportadora canalTransportadora) {
			string consiste = Consistir (canalTransportadora);
			if (consiste != "") {
				throw new Exception ("CanalTransportadoraDAL - Erros detectados.\n" + consiste);
			}
			if (Existe (canalTransportadora.IdCanal, canalTransportadora.Id)) {
				throw new Exception ("CanalTransportadoraDAL - Já existe a transportadora.");
			}
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)) {
				using (SqlCommand command = connection.CreateCommand ()) {
					try {
						connection.Open ();
						Incluir (canalTransportadora, command);
						Cadastro.LoggDAL.Incluir ("CanalTransportadora", canalTransportadora.Id, "INCL", ""); 
					}
					catch (Exception ex) {
						throw new Exception ("CanalTransportadoraDAL - Falha na inclusão de transportadora. \n" + ex.Message);
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Runs on whatever connection the command already holds, which must be open. Clearing the
		/// parameters first lets one command be reused across calls. Performs no validation,
		/// existence check or logging.
		/// </summary>
		public static string Incluir (CanalTransportadora canalTransportadora, SqlCommand command) {
			try {
				string textoSql = "";
				textoSql += " insert into CanaisTransportadoras ( ";
				textoSql += " Canal, ";
				textoSql += " Id, ";
				textoSql += " Nome, ";
				textoSql += " TransportadoraInterna ";
				textoSql += " ) Values ( ";
				textoSql += " @Canal, ";
				textoSql += " @Id, ";
				textoSql += " @Nome, ";
				textoSql += " @TransportadoraInterna ";
				textoSql += " )";
				command.CommandText = textoSql;
				command.Parameters.Clear ();
				command.Parameters.Add (new SqlParameter ("@Canal", canalTransportadora.IdCanal));
				command.Parameters.Add (new SqlParameter ("@Id", canalTransportadora.Id));
				command.Parameters.Add (new SqlParameter ("@Nome", canalTransportadora.Nome));
				command.Parameters.Add(new SqlParameter("@TransportadoraInterna", canalTransportadora.TransportadoraInterna));
				command.ExecuteNonQuery ();
			}
			catch (Exception ex) {
				throw new Exception ("CanalTransportadoraDAL - Falha na inclusão interna de transportadora. \n" + ex.Message);
			}
			return "";
		}

		/// <summary>
		/// Validation precedes the existence check. The returned mens is always empty, since a
		/// non-empty one has already thrown.
		/// </summary>
		public static string Alterar (CanalTransportadora canalTransportadora) {
			string mens = "";
			mens += Consistir (canalTransportadora);
			if (mens != "") {
				throw new Exception ("CanalTransportadoraDAL - Erros detectados.\n" + mens);
			}
			if (!Existe (canalTransportadora.IdCanal, canalTransportadora.Id)) {
				throw new Exception ("CanalTransportadoraDAL - Transportadora não existe.");
			}
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)) {
				using (SqlCommand command = connection.CreateCommand ()) {
					connection.Open ();
					try {
						Alterar (canalTransportadora, command);
						Cadastro.LoggDAL.Incluir("CanalTransportadora", canalTransportadora.Id, "ALTE", "");
					}
					catch (Exception ex) {
						throw new Exception ("CanalTransportadoraDAL - Falha na alteração de transportadora. \n" + ex.Message);
					}
					return mens;
				}
			}
		}

		/// <summary>
		/// Changes only Nome and TransportadoraInterna. Canal and Id identify the row and cannot be
		/// changed through this method. The command must already be on an open connection, as with
		/// the insert overload.
		/// </summary>
		public static string Alterar (CanalTransportadora canalTransportadora, SqlCommand command) {
			string mens = "";
			try {
				string textoSql = "";
				textoSql += " update CanaisTransportadoras set ";
				textoSql += "  Nome = @Nome, ";
				textoSql += "  TransportadoraInterna = @TransportadoraInterna ";
				textoSql += " where Canal = @Canal and Id = @Id ";
				command.CommandText = textoSql;
				command.Parameters.Clear ();
				command.Parameters.Add (new SqlParameter ("@Canal", canalTransportadora.IdCanal));
				command.Parameters.Add (new SqlParameter ("@Id", canalTransportadora.Id));
				command.Parameters.Add (new SqlParameter ("@Nome", canalTransportadora.Nome));
				command.Parameters.Add(new SqlParameter("@TransportadoraInterna", canalTransportadora.TransportadoraInterna));
				command.ExecuteNonQuery ();
			}
			catch (Exception ex) {
				throw new Exception ("CanalTransportadoraDAL - Falha na alteração interna de transportadora. \n" + ex.Message);
			}
			return mens;
		}

		/// <summary>
		/// Deletes after confirming the key pair exists, without running Consistir. The error
		/// message trims Id, so a failure needs a non-null Id to build its text.
		/// </summary>
		public static string Excluir (CanalTransportadora canalTransportadora) {
			string mens = "";
			if (!Existe (canalTransportadora.IdCanal, canalTransportadora.Id)) {
				throw new Exception ("CanalTransportadoraDAL - Não existe a transportadora.");
			}
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)) {
				using (SqlCommand command = connection.CreateCommand ()) {
					connection.Open ();
					try {
						Excluir (canalTransportadora, command);
						Cadastro.LoggDAL.Incluir("CanalTransportadora", canalTransportadora.Id, "EXCL", "");
					}
					catch (Exception ex) {
						throw new Exception ("CanalTransportadoraDAL - Falha na exclusão de transportadora com id " + canalTransportadora.Id.Trim () + "\n" + ex.Message);
					}
					return mens;
				}
			}
		}

		/// <summary>
		/// Removes the row for the key pair on the caller's command, and writes no log entry.
		/// </summary>
		public static string Excluir (CanalTransportadora canalTransportadora, SqlCommand command) {
			string mens = "";
			try {
				command.CommandText = " delete from CanaisTransportadoras where Canal = @Canal and Id = @Id ";
				command.Parameters.Clear ();
				command.Parameters.Add (new SqlParameter ("@Canal", canalTransportadora.IdCanal));
				command.Parameters.Add (new SqlParameter ("@Id", canalTransportadora.Id));
				command.ExecuteNonQuery ();
			}
			catch (Exception ex) {
				throw new Exception ("CanalTransportadoraDAL - Falha na exclusão interna de transportadora com id " + canalTransportadora.Id.Trim () + "\n" + ex.Message);
			}
			return mens;
		}

		/// <summary>
		/// Joins the four field checks, with each failure adding one line; the channel and
		/// internal-carrier checks each query the database. Example: an unknown channel "X" and a
		/// rejected Nome yield "Canal inválido. X" and then "Nome invalido. ..." on two lines.
		/// </summary>
		public static string Consistir (CanalTransportadora canalTransportadora) {
			String mens = "";
			mens += ConsistirCanal (canalTransportadora.IdCanal);
			mens += ConsistirId (canalTransportadora.Id);
			mens += ConsistirNome (canalTransportadora.Nome);
			mens += ConsistirTransportadoraInterna (canalTransportadora.TransportadoraInterna);
			return mens;
		}

		public static string ConsistirCanal (string id) {
			String mens = "";
			if (! CanalDAL.Existe (id)) {
				mens = "Canal inválido. " + id + Environment.NewLine;
			}
			return mens;
		}

		/// <summary>
		/// Any non-empty reply from Util.ConsistirAlfa rejects the value. It is called with 16 here
		/// and with 60 for the name.
		/// </summary>
		public static string ConsistirId (string id) {
			String mens = "";
			if (Util.ConsistirAlfa (id, 16) != "") {
				mens = "Id inválido. " + id + Environment.NewLine;
			}
			return mens;
		}

		public static string ConsistirNome (string nome) {
			string mens = "";
			if (Util.ConsistirAlfa (nome, 60) != "") {
				mens = "Nome invalido. " + nome + Environment.NewLine;
			}
			return mens;
		}

		/// <summary>
		/// The code is valid only when Cadastro.TransportadoraDAL.Existe finds it.
		/// </summary>
		public static string ConsistirTransportadoraInterna (string id) {
			String mens = "";
			if (! Cadastro.TransportadoraDAL.Existe (id)) {
				mens = "Transportadora interna inválida. " + id + Environment.NewLine;
			}
			return mens;
		}

		/// <summary>
		/// Lists every carrier of one channel together with the internal carrier's name. The
		/// connection opens only after the command is built and inside the try, so a failure to
		/// open is also wrapped. A null idCanal is sent as DBNull; an equality with NULL is not
		/// true under SQL Server's default settings, so the result is an empty list rather than an
		/// exception.
		/// </summary>
		public static List<CanalTransportadora> GetList (string idCanal) {
			List<CanalTransportadora> lista = new List<CanalTransportadora> ();
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)) {
				SqlCommand command = connection.CreateCommand ();
				command.Connection = connection;
				try	{
					string textoSql = "select " +
						"      CanaisTransportadoras.Canal as Canal," +
						"      CanaisTransportadoras.Id as Id, " +
						"      CanaisTransportadoras.Nome as Nome," +
						"      CanaisTransportadoras.TransportadoraInterna as TransportadoraInterna, " +
						"	  Transportadoras.Nome as NomeTransportadoraInterna" +
						" from CanaisTransportadoras" +
						" inner join Transportadoras on Transportadoras.Codigo = CanaisTransportadoras.TransportadoraInterna" +
						" where CanaisTransportadoras.Canal = @Canal";
					command.CommandText = textoSql;
					command.Parameters.Add (new SqlParameter ("@Canal", (object) idCanal ?? DBNull.Value));
					connection.Open ();
					using (SqlDataReader reader = command.ExecuteReader ())	{
						while (reader.Read ()) {
							CanalTransportadora canalTransportadora = new CanalTransportadora ();
							canalTransportadora.IdCanal = Util.ConverteParaString (reader ["Canal"]);
							canalTransportadora.Id = Util.ConverteParaString (reader ["Id"]);
							canalTransportadora.Nome = Util.ConverteParaString (reader ["Nome"]);
							canalTransportadora.TransportadoraInterna = Util.ConverteParaString (reader ["TransportadoraInterna"]);
							canalTransportadora.NomeTransportadoraInterna = Util.ConverteParaString (reader ["NomeTransportadoraInterna"]);
							lista.Add (canalTransportadora);
						}
					}
				}
				catch (Exception ex) {
					throw new Exception ("CanalTransportadoraDAL - Falha na coleta de transportadoras. \n" + ex.Message);
				}
				return lista;
			}
		}

		/// <summary>
		/// Builds combo rows with a display column Nome, made of the trimmed name followed by the
		/// trimmed Id in angle brackets, and a value column Id, ordered by the display text.
		/// Example: Nome "Expresso  " and Id "EXP " give "Expresso &lt;EXP&gt;". The channel is
		/// placed directly into the SQL text after trimming and doubling each single quote, so
		/// O'Brien becomes 'O''Brien'. A null idCanal throws at Trim, and that error is wrapped.
		/// </summary>
		public static DataSet GetCombo (string idCanal) {
			try {
				DataSet objeto = new DataSet ();
				Cadastro.PesquisaDAL.Pesquisar (
					" select    (rtrim(Nome) + ' <' + rtrim(Id) + '>')  as Nome,    Id as Id " +
					" from CanaisTransportadoras " +
					" where Canal = '" + idCanal.Trim ().Replace ("'", "''") + "'" +
					" order by Nome ", objeto, null);
				return objeto;
			}
			catch (Exception ex) {
				throw new Exception ("CanalTransportadoraDAL - Falha na coleta de transportadoras. \n" + ex.Message);
			}
		}
	}
}

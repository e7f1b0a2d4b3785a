/*
 * Stores and reads supplier evaluation rows in the Avaliacoes table of the database named by
 * RegraNegocio.Conexao, and each data method opens and closes its own connection. Incluir and
 * Alterar first run Consistir, whose field checks return an empty string when a value passes or
 * one line of text when it fails. They then use Existe to require the row to be absent or present
 * before writing. Each successful write records an entry through LoggDAL.Incluir with an action
 * code. Database and parse errors are rethrown as plain Exception with the class name before the
 * original message, so the original exception type is lost.
 */
using System;
using System.Collections;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using System.Collections.Generic;

namespace Persistencia.Cadastro {
	public class AvaliacaoDAL {
		/// <summary>
		/// Fills the given object from the row whose Seq matches avaliacao.Seq and returns true;
		/// top 1 means the loop runs at most once. When no row matches it returns false and assigns
		/// nothing. A NULL in Seq, Nota or Data turns into empty text, which makes the parse throw,
		/// and that surfaces as the wrapped read failure.
		/// </summary>
		public static Boolean Ler (Avaliacao avaliacao) {
			Boolean res = true;
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)) {
				connection.Open ();
				SqlCommand command = connection.CreateCommand ();
				command.Connection = connection;
				try {
					string textoSql = "";
					textoSql += " select top 1 ";
					textoSql += " Seq, ";
					textoSql += " Fornecedor, ";
					textoSql += " Qualificacao, ";
					textoSql += " Nota, ";
					textoSql += " Data ";
					textoSql += " from Avaliacoes ";
					textoSql += " where Seq = @Numero ";
					
					command.CommandText = textoSql;
					command.Parameters.Add (new SqlParameter ("@Numero", avaliacao.Seq));

					Boolean achou = false;
					using (SqlDataReader reader = command.ExecuteReader ()) {
						while (reader.Read ()) {
							achou = true;
							avaliacao.Seq = int.Parse(reader["Seq"].ToString());
							avaliacao.CodFornecedor = reader["Fornecedor"].ToString();
							avaliacao.Nota = int.Parse(reader["Nota"].ToString());
							avaliacao.Data = DateTime.Parse(reader["Data"].ToString());

						}
					}
					if (! achou) {
						res = false;
					}
				}
				catch (Exception ex) {
					throw new Exception ("AvaliacaoDAL - Falha na leitura de Avaliacao. \n" + ex.Message);
				}
				return res;
			}
		}

		/// <summary>
		/// Counts rows with this Seq. count(*) comes back as an int, so the cast holds, and any
		/// count above zero gives true.
		/// </summary>
		public static Boolean Existe (int numero) {
			Boolean res = true;
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)) {
				connection.Open ();
				SqlCommand command = connection.CreateCommand ();
				command.Connection = connection;
				try {
					command.CommandText = "select count(*) from Avaliacoes where Seq = @Numero ";
					command.Parameters.Clear ();
					command.Parameters.Add (new SqlParameter ("@Numero", numero));
					int contador = (int)command.ExecuteScalar ();
					if (contador == 0) {
						res = false;
					}
				}
				catch (Exception ex) {
					throw new Exception ("AvaliacaoDAL - Falha na leitura rápida de avaliação. \n" + ex.Message);
				}
				return res;
			}
		}

		/// <summary>
		/// Validation runs before the existence check, so bad input is reported with every failing
		/// field listed before a duplicate Seq is rejected. Seq itself is not among the inserted
		/// columns. Returns an empty string on success; every failure throws.
		/// </summary>
		public static string Incluir (Avaliacao avaliacao) {
			string mens = Consistir (avaliacao);
			if (!mens.Equals("")){
				throw new Exception ("AvaliacaoDAL - Erros detectados.\n" + mens);
			}
			if (Existe (avaliacao.Seq)){
				throw new Exception ("AvaliacaoDAL - Já existe a avaliação.");
			}
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)){
				using (SqlCommand command = connection.CreateCommand ()){
					try{
						connection.Open ();
						string textoSql = "";
						textoSql += " insert into Avaliacoes ( ";
						textoSql += " Fornecedor, ";
						textoSql += " Qualificacao, ";
						textoSql += " Nota, ";
						textoSql += " Data ";
						textoSql += " ) Values ( ";
						textoSql += " @Fornecedor, ";
						textoSql += " @Qualificacao, ";
						textoSql += " @Nota, ";
						textoSql += " @Data ";
						textoSql += " )";
						command.CommandText = textoSql;
						command.Parameters.Clear ();
						command.Parameters.Add (new SqlParameter ("@Fornecedor", avaliacao.CodFornecedor));
						// Only the Id of the Qualificacao object is stored in the row.
						command.Parameters.Add (new SqlParameter ("@Qualificacao", avaliacao.Qualificacao.Id));
						command.Parameters.Add(new SqlParameter("@Nota", avaliacao.Nota));
						command.Parameters.Add(new SqlParameter("@Data", avaliacao.Data));
						command.ExecuteNonQuery ();
						Cadastro.LoggDAL.Incluir("Avaliacao", avaliacao.Seq.ToString(), "INCL", "");
					}
					catch (Exception ex){
						throw new Exception ("AvaliacaoDAL - Falha na inclusão de avaliação. \n" + ex.Message);
					}
					return "";
				}
			}
		}

		/// <summary>
		/// Follows the same validation-then-existence order as Incluir, but the row must already
		/// exist, and all four data columns of the row matched by Seq are rewritten. The returned
		/// mens is always empty, because a non-empty one has already thrown.
		/// </summary>
		public static string Alterar (Avaliacao avaliacao) {
			string mens = Consistir (avaliacao);
			if (! mens.Equals("")){
				throw new Exception ("AvaliacaoDAL - Erros detectados.\n" + mens);
			}
			if (!Existe (avaliacao.Seq)) {
				throw new Exception ("AvaliacaoDAL - Não existe a avaliação.");
			}
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)){
				using (SqlCommand command = connection.CreateCommand ()) {
					connection.Open ();
					try {
						string textoSql = "";
						textoSql += " update Avaliacoes set ";
						textoSql += " Fornecedor = @Fornecedor, ";
						textoSql += " Qualificacao = @Qualificacao, ";
						textoSql += " Nota = @Nota, ";
						textoSql += " Data = @Data ";
						textoSql += " where Seq = @Seq ";
						command.CommandText = textoSql;
						command.Connection = connection;
						command.Parameters.Add (new SqlParameter ("@Seq", avaliacao.Seq));
						command.Parameters.Add (new SqlParameter ("@Fornecedor", avaliacao.CodFornecedor));
						command.Parameters.Add (new SqlParameter ("@Qualificacao", avaliacao.Qualificacao.Id));
						command.Parameters.Add(new SqlParameter("@Nota", avaliacao.Nota));
						command.Parameters.Add(new SqlParameter("@Data", avaliacao.Data));
						command.ExecuteNonQuery ();
						Cadastro.LoggDAL.Incluir("Avaliacao", avaliacao.Seq.ToString(), "ALTE", "");
					}
					catch (Exception ex) {
						throw new Exception ("AvaliacaoDAL - Falha na alteração de avaliação. \n" + ex.Message);
					}
					return mens;
				}
			}
		}

		/// <summary>
		/// Deletes by Seq after confirming the row exists. Unlike Incluir and Alterar it skips
		/// Consistir, so only the object's Seq matters.
		/// </summary>
		public static string Excluir (Avaliacao avaliacao){
			string mens = "";
			if (!Existe (avaliacao.Seq)){
				throw new Exception ("AvaliacaoDAL - Não existe a avaliação.");
			}
			using (SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)) {
				using (SqlCommand command = connection.CreateCommand ()) {
					connection.Open ();
					try {
						command.CommandText = " delete from Avaliacoes where Seq = @Seq ";
						command.Parameters.Clear ();
						command.Parameters.Add (new SqlParameter ("@Seq", avaliacao.Seq));
						command.ExecuteNonQuery ();
						Cadastro.LoggDAL.Incluir("Avaliacao", avaliacao.Seq.ToString(), "EXCL", "");
					}
					catch (Exception ex) {
						throw new Exception ("AvaliacaoDAL - Falha na exclusão de qualificação com úmero " + avaliacao.Seq.ToString() + "\n" + ex.Message);
					}
					return mens;
				}
			}
		}

		/// <summary>
		/// Concatenates the four field checks, and each failing check adds one line ending in
		/// Environment.NewLine, so an empty result means all passed. Example: an unknown supplier
		/// "F9" and a rejected date give "Fornecedor inválido. F9" and "Data inválida. ..." on two
		/// lines. Numbers and the date are checked as their ToString text, so the date text follows
		/// the current culture.
		/// </summary>
		public static String Consistir (Avaliacao avaliacao){
			string mens = "";
			mens += ConsistirSeq (avaliacao.Seq.ToString());
 			mens += ConsistirFornecedor (avaliacao.CodFornecedor);
			mens += ConsistirNota (avaliacao.Nota.ToString());
			mens += ConsistirData (avaliacao.Data.ToString());
			return mens;
		}

		/// <summary>
		/// Any non-empty reply from Util.ConsistirNum rejects the number. The message repeats the
		/// raw text so the user sees the value that failed.
		/// </summary>
		public static String ConsistirSeq (string numero) {
			string mens = "";
			if (Util.ConsistirNum (numero, 0, 0, 999999) != "")
				mens = "Número invalido. " + numero + Environment.NewLine;
			return mens;
		}
		
		/// <summary>
		/// Validity here means the supplier code exists, so every validation costs a database query
		/// through CliforDAL.Existe.
		/// </summary>
		public static String ConsistirFornecedor (string nome) {
			string mens = "";
			if (!CliforDAL.Existe (nome))
				mens = "Fornecedor inválido. " + nome + Environment.NewLine;
			return mens;
		}

		public static String ConsistirNota (string nota) {
			string mens = "";
			if (Util.ConsistirNum (nota, 0, 0, 100) != "") {
				mens = "Nota inválida. " + nota + Environment.NewLine;
			}
			return mens;
		}
		
		/// <summary>
		/// The date arrives as the ToString text built in Consistir, and any non-empty reply from
		/// Util.ConsistirData rejects it.
		/// </summary>
		public static String ConsistirData (string data) {
			string mens = "";
			if (Util.ConsistirData(data, 999, 999) != "") {
				mens = "Data inválida. " + data + Environment.NewLine;
			}
			return mens;
		}

		/// <summary>
		/// Returns every evaluation of one supplier ordered by Seq, or an empty list when there are
		/// none. Each row is built with Seq, supplier, Qualificacao.Id and Nota.
		/// </summary>
		public static IList<Avaliacao> GetTable (string fornecedor){
			IList<Avaliacao> lista = new List<Avaliacao>();
			using(SqlConnection connection = new SqlConnection (RegraNegocio.Conexao)){
				connection.Open ();
				SqlCommand command = connection.CreateCommand ();
				command.Connection = connection;
				try	{
					string textoSql = "";
					textoSql += " select  ";
					textoSql += " Seq,  ";
					textoSql += " Fornecedor,  ";
					textoSql += " Qualificacao,  ";
					textoSql += " Nota,  ";
					textoSql += " Data  ";
					textoSql += " from Avaliacoes ";
					textoSql += " where Fornecedor = @Fornecedor ";
					textoSql += " order by Seq ";
					command.CommandText = textoSql;
					command.Parameters.Add (new SqlParameter ("@Fornecedor", fornecedor));
					using (SqlDataReader reader = command.ExecuteReader ()) {
						while (reader.Read ())	{
							Avaliacao get = new Avaliacao ();
							get.Seq = int.Parse(reader["Seq"].ToString());
							get.CodFornecedor = reader["Fornecedor"].ToString();
							get.Qualificacao.Id = reader["Qualificacao"].ToString();
							get.Nota = int.Parse(reader["Nota"].ToString());
							lista.Add (get);
						}
					}
				}
				catch (Exception ex){
					throw new Exception ("AvaliacaoDAL - Falha na coleta de avaliações. \n" + ex.Message);
				}
				return lista;
			}
		}

		/// <summary>
		/// With no rows for the supplier, avg yields NULL and coalesce turns it into 0, so the
		/// method returns 0 instead of failing the parse. decimal.Parse reads the value's ToString
		/// text, so that text and the current culture's decimal separator must agree.
		/// </summary>
		public static decimal GetMedia (string fornecedor){
			decimal Media = 0;
			using(SqlConnection connection = new SqlConnection (RegraNegocio.Conexao))	{
				connection.Open ();
				SqlCommand command = connection.CreateCommand ();
				command.Connection = connection;
				try{
					string textoSql = "";
					textoSql += " select  coalesce(avg(Nota), 0) as Nota ";
					textoSql += " from Avaliacoes ";
					textoSql += " where Fornecedor = @Fornecedor ";
					command.CommandText = textoSql;
					command.Parameters.Clear ();
					command.Parameters.Add (new SqlParameter ("@Fornecedor", fornecedor));
					using (SqlDataReader reader = command.ExecuteReader ())	{
						while (reader.Read ())	{
							Media = decimal.Parse(reader["Nota"].ToString());
						}
					}
				}
				catch (Exception ex){
					throw new Exception ("AvaliacaoDAL - Falha no cálculo da média de avaliações. \n" + ex.Message);
				}
				return Media;
				}
		}


	}
}

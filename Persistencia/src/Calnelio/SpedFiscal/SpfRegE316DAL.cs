/*
 * Reads and writes rows of the [dbo].[SpfRegE316] table as SpfRegE316 objects through static
 * methods, each opening its own SqlConnection from RegraNegocio.Conexao and keeping no state
 * between calls. Ler and LerTodos fill a DataSet and turn each DataRow into an object with
 * ParseSpfRegE316. Incluir inserts a row and returns its new identity. Alterar and Excluir first
 * call Ler on a separate connection to confirm the ID exists, return false if it does not, and
 * otherwise run their UPDATE or DELETE. Failures in these three writing methods surface as a plain
 * Exception carrying a table-specific prefix and the inner message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Modelo;
using Microsoft.Data.SqlClient;
using System.ComponentModel.DataAnnotations;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE316DAL
	{
		/// <summary>
		/// The row must contain every column named below. ID, ID_PAI, LINHA and HASH are parsed
		/// from their ToString text, so a DBNull there becomes an empty string and long.Parse
		/// throws. DBNull in a text column reads back as an empty string, not null, so a null
		/// written by Incluir comes back as "".
		/// </summary>
		public static SpfRegE316 ParseSpfRegE316(DataRow row)
		{
            // VL_OR and DT_VCTO are the only values that keep a database NULL as null. Otherwise
            // they are parsed from text with the current culture.
            decimal? _VL_OR;
            _VL_OR = null;
            if (!row.IsNull("VL_OR"))
                _VL_OR = decimal.Parse(row["VL_OR"].ToString());
            DateTime? _DT_VCTO;
            _DT_VCTO = null;
            if (!row.IsNull("DT_VCTO"))
                _DT_VCTO = DateTime.Parse(row["DT_VCTO"].ToString());
            SpfRegE316 obj = new SpfRegE316()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_OR = row["COD_OR"].ToString(),
				VL_OR = _VL_OR,
				DT_VCTO = _DT_VCTO,
				COD_REC = row["COD_REC"].ToString(),
				NUM_PROC = row["NUM_PROC"].ToString(),
				IND_PROC = row["IND_PROC"].ToString(),
				PROCESSO = row["PROCESSO"].ToString(),
				TXT_COMPL = row["TXT_COMPL"].ToString(),
				MES_REF = row["MES_REF"].ToString()
			};
			
			return obj;
		}
		
		/// <summary>
		/// ID is left out of the column list because the database assigns it. The second statement
		/// returns that value.
		/// </summary>
		public static long Incluir(SpfRegE316 _SpfRegE316)
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegE316]
					(
						[dbo].[SpfRegE316].[ID_PAI],
						[dbo].[SpfRegE316].[LINHA],
						[dbo].[SpfRegE316].[HASH],
						[dbo].[SpfRegE316].[REG],
						[dbo].[SpfRegE316].[COD_OR],
						[dbo].[SpfRegE316].[VL_OR],
						[dbo].[SpfRegE316].[DT_VCTO],
						[dbo].[SpfRegE316].[COD_REC],
						[dbo].[SpfRegE316].[NUM_PROC],
						[dbo].[SpfRegE316].[IND_PROC],
						[dbo].[SpfRegE316].[PROCESSO],
						[dbo].[SpfRegE316].[TXT_COMPL],
						[dbo].[SpfRegE316].[MES_REF]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_OR,
						@p_VL_OR,
						@p_DT_VCTO,
						@p_COD_REC,
						@p_NUM_PROC,
						@p_IND_PROC,
						@p_PROCESSO,
						@p_TXT_COMPL,
						@p_MES_REF
					);
					SELECT CONVERT(bigint, scope_identity())";
					// Every parameter is bound by name, so each @p_ name must match the
					// placeholders in the SQL above.
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE316.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE316.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE316.HASH;
					// A null string becomes DBNull so the column stores NULL. Each Char parameter
					// has a fixed size (4 for REG, 3 for COD_OR, and so on).
					cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegE316.REG == null) ? (object)System.DBNull.Value : _SpfRegE316.REG;
					cmd.Parameters.Add("@p_COD_OR", SqlDbType.Char, 3).Value = (_SpfRegE316.COD_OR == null) ? (object)System.DBNull.Value : _SpfRegE316.COD_OR;
					// A nullable with no value is sent as DBNull. Otherwise VL_OR goes as Money
					// and DT_VCTO as SmallDateTime.
					cmd.Parameters.Add("@p_VL_OR", SqlDbType.Money).Value = (!_SpfRegE316.VL_OR.HasValue) ? (object)System.DBNull.Value :_SpfRegE316.VL_OR;
					cmd.Parameters.Add("@p_DT_VCTO", SqlDbType.SmallDateTime).Value = (!_SpfRegE316.DT_VCTO.HasValue) ? (object)System.DBNull.Value :_SpfRegE316.DT_VCTO;
					cmd.Parameters.Add("@p_COD_REC", SqlDbType.Char, 255).Value = (_SpfRegE316.COD_REC == null) ? (object)System.DBNull.Value : _SpfRegE316.COD_REC;
					cmd.Parameters.Add("@p_NUM_PROC", SqlDbType.Char, 15).Value = (_SpfRegE316.NUM_PROC == null) ? (object)System.DBNull.Value : _SpfRegE316.NUM_PROC;
					cmd.Parameters.Add("@p_IND_PROC", SqlDbType.Char, 1).Value = (_SpfRegE316.IND_PROC == null) ? (object)System.DBNull.Value : _SpfRegE316.IND_PROC;
					cmd.Parameters.Add("@p_PROCESSO", SqlDbType.Char, 255).Value = (_SpfRegE316.PROCESSO == null) ? (object)System.DBNull.Value : _SpfRegE316.PROCESSO;
					cmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.Char, 255).Value = (_SpfRegE316.TXT_COMPL == null) ? (object)System.DBNull.Value : _SpfRegE316.TXT_COMPL;
					cmd.Parameters.Add("@p_MES_REF", SqlDbType.Char, 6).Value = (_SpfRegE316.MES_REF == null) ? (object)System.DBNull.Value : _SpfRegE316.MES_REF;

					// SCOPE_IDENTITY returns a numeric value. The CONVERT to bigint makes the
					// scalar a boxed long, so the unboxing cast to long below succeeds.
					object returnID = cmd.ExecuteScalar();
					return (long)returnID;

					}
					catch (Exception e)
					{
						// Only the inner message text is kept. The original exception is not
						// attached as InnerException.
						throw new Exception("[dbo].[SpfRegE316]DAL - Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns null when no row has this ID. Otherwise the single matching row is parsed.
		/// </summary>
		public static SpfRegE316 Ler(long SpfRegE316ID)
		{
			SpfRegE316 obj = new SpfRegE316();
			DataSet ds = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE316] WHERE [dbo].[SpfRegE316].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE316ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					// The connection is closed before parsing because the rows already sit in the
					// DataSet.
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
					{
						return null;
					}
					obj = ParseSpfRegE316(ds.Tables[0].Rows[0]);

					return obj;
				}
			}
		}
		
		/// <summary>
		/// Returns false without touching the table when Ler finds no row for the ID. It returns
		/// true only when the UPDATE reports exactly one row changed.
		/// </summary>
		public static bool Alterar(SpfRegE316 _SpfRegE316)
		{

			if (SpfRegE316DAL.Ler(_SpfRegE316.ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegE316]
					SET
						[dbo].[SpfRegE316].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE316].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE316].[HASH] = @p_HASH,
						[dbo].[SpfRegE316].[REG] = @p_REG,
						[dbo].[SpfRegE316].[COD_OR] = @p_COD_OR,
						[dbo].[SpfRegE316].[VL_OR] = @p_VL_OR,
						[dbo].[SpfRegE316].[DT_VCTO] = @p_DT_VCTO,
						[dbo].[SpfRegE316].[COD_REC] = @p_COD_REC,
						[dbo].[SpfRegE316].[NUM_PROC] = @p_NUM_PROC,
						[dbo].[SpfRegE316].[IND_PROC] = @p_IND_PROC,
						[dbo].[SpfRegE316].[PROCESSO] = @p_PROCESSO,
						[dbo].[SpfRegE316].[TXT_COMPL] = @p_TXT_COMPL,
						[dbo].[SpfRegE316].[MES_REF] = @p_MES_REF
					WHERE [dbo].[SpfRegE316].[ID] = @p_ID";
							// @p_ID appears only in the WHERE clause, so ID itself is never
							// changed. Every other column is overwritten, including with NULL for
							// null properties.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE316.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE316.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE316.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE316.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegE316.REG == null) ? (object)System.DBNull.Value : _SpfRegE316.REG;
							cmd.Parameters.Add("@p_COD_OR", SqlDbType.Char, 3).Value = (_SpfRegE316.COD_OR == null) ? (object)System.DBNull.Value : _SpfRegE316.COD_OR;
							cmd.Parameters.Add("@p_VL_OR", SqlDbType.Money).Value = (!_SpfRegE316.VL_OR.HasValue) ? (object)System.DBNull.Value :_SpfRegE316.VL_OR;
							cmd.Parameters.Add("@p_DT_VCTO", SqlDbType.SmallDateTime).Value = (!_SpfRegE316.DT_VCTO.HasValue) ? (object)System.DBNull.Value :_SpfRegE316.DT_VCTO;
							cmd.Parameters.Add("@p_COD_REC", SqlDbType.Char, 255).Value = (_SpfRegE316.COD_REC == null) ? (object)System.DBNull.Value : _SpfRegE316.COD_REC;
							cmd.Parameters.Add("@p_NUM_PROC", SqlDbType.Char, 15).Value = (_SpfRegE316.NUM_PROC == null) ? (object)System.DBNull.Value : _SpfRegE316.NUM_PROC;
							cmd.Parameters.Add("@p_IND_PROC", SqlDbType.Char, 1).Value = (_SpfRegE316.IND_PROC == null) ? (object)System.DBNull.Value : _SpfRegE316.IND_PROC;
							cmd.Parameters.Add("@p_PROCESSO", SqlDbType.Char, 255).Value = (_SpfRegE316.PROCESSO == null) ? (object)System.DBNull.Value : _SpfRegE316.PROCESSO;
							cmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.Char, 255).Value = (_SpfRegE316.TXT_COMPL == null) ? (object)System.DBNull.Value : _SpfRegE316.TXT_COMPL;
							cmd.Parameters.Add("@p_MES_REF", SqlDbType.Char, 6).Value = (_SpfRegE316.MES_REF == null) ? (object)System.DBNull.Value : _SpfRegE316.MES_REF;
							int rowsAffected = cmd.ExecuteNonQuery();
							return (rowsAffected == 1) ? true : false;
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfRegE316]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Follows the same pattern as Alterar. It returns false when the ID is absent and true
		/// only when exactly one row is deleted.
		/// </summary>
		public static bool Excluir(long SpfRegE316ID)
		{
			if (SpfRegE316DAL.Ler(SpfRegE316ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegE316] WHERE [dbo].[SpfRegE316].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE316ID;

							int rowsAffected = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return (rowsAffected == 1) ? true : false;
						}
						catch (Exception e)
						{
							// This message uses the same wording as the one in Alterar.
							throw new Exception("[dbo].[SpfRegE316]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// whereOrder is appended verbatim after one space. For example, "WHERE ID_PAI = 5 ORDER BY
		/// LINHA" yields "SELECT * FROM [dbo].[SpfRegE316] WHERE ID_PAI = 5 ORDER BY LINHA". A null
		/// value returns every row, and no match gives an empty list.
		/// </summary>
		public static List<SpfRegE316> LerTodos(string whereOrder = null)
		{
			List<SpfRegE316> listaObjetos = new List<SpfRegE316>();
			DataSet ds = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegE316]";
					if (whereOrder != null) { cmd.CommandText += " " + whereOrder; }

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						listaObjetos.Add(ParseSpfRegE316(row));
					}
					return listaObjetos;
				}
			}
		}
		
		/// <summary>
		/// COUNT(*) returns an int in SQL Server, so the direct unboxing cast to int matches the
		/// scalar's type.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE316]";
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return count;
				}
			}
		}
	}
}

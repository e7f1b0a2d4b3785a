/*
 * Maps rows of the [dbo].[SpfRegD170] table to SpfRegD170 objects and back through ADO.NET, with
 * one static method per operation: insert, read by ID, update, delete, list and count. No state is
 * kept between calls; each method opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it at the end of its using blocks.
 * ParseSpfRegD170 is the one row-to-object converter, used by Ler and LerTodos. Alterar and
 * Excluir first call Ler and return false without touching the table when the ID has no row.
 * Errors raised inside the insert, update and delete try blocks are rethrown as a plain
 * System.Exception whose text starts with the table name.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD170DAL
	{
		/// <summary>
		/// Builds an object from one result row. Numeric columns are read through their string form
		/// and parsed back, so the row's values must format and parse under the same current
		/// culture.
		/// </summary>
		public static SpfRegD170 ParseSpfRegD170(DataRow row)
		{
			// The five money columns may be NULL: a NULL column leaves the property null instead
			// of making decimal.Parse fail.
			decimal? vL_LIQ_FRT = null;
			if (!row.IsNull("VL_LIQ_FRT"))
				vL_LIQ_FRT = decimal.Parse(row["VL_LIQ_FRT"].ToString()); 
			decimal? vL_GRIS = null;
			if (!row.IsNull("VL_GRIS"))
				vL_GRIS = decimal.Parse(row["VL_GRIS"].ToString()); 
			decimal? vL_PDG = null;
			if (!row.IsNull("VL_PDG"))
				vL_PDG = decimal.Parse(row["VL_PDG"].ToString()); 
			decimal? vL_OUT = null;
			if (!row.IsNull("VL_OUT"))
				vL_OUT = decimal.Parse(row["VL_OUT"].ToString()); 
			decimal? vL_FRT = null;
			if (!row.IsNull("VL_FRT"))
				vL_FRT = decimal.Parse(row["VL_FRT"].ToString()); 
			// ID, ID_PAI, LINHA and HASH must be non-NULL, because DBNull turns into an empty
			// string and long.Parse throws on it. A NULL text column comes back as an empty
			// string, not null.
			SpfRegD170 parsed = new SpfRegD170()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_PART_CONSG = row["COD_PART_CONSG"].ToString(),
				COD_PART_RED = row["COD_PART_RED"].ToString(),
				COD_MUN_ORIG = row["COD_MUN_ORIG"].ToString(),
				COD_MUN_DEST = row["COD_MUN_DEST"].ToString(),
				OTM = row["OTM"].ToString(),
				IND_NAT_FRT = row["IND_NAT_FRT"].ToString(),
				VL_LIQ_FRT = vL_LIQ_FRT,
				VL_GRIS = vL_GRIS,
				VL_PDG = vL_PDG,
				VL_OUT = vL_OUT,
				VL_FRT = vL_FRT,
				VEIC_ID = row["VEIC_ID"].ToString(),
				UF_ID = row["UF_ID"].ToString()
			};
			return parsed;
		}
		
		/// <summary>
		/// Inserts every column except ID and returns the ID the database assigns to the new row.
		/// </summary>
		public static Int64 Incluir(SpfRegD170 _SpfRegD170)
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cm = new SqlCommand()) {
				cm.Connection = cn;
				// The connection is opened before the try, so a failure to connect reaches the
				// caller without the table-name message.
				cm.Connection.Open();
				try
				{
					// The trailing SELECT runs in the same batch, so scope_identity() returns the
					// identity created by this INSERT. It is converted to bigint so that
					// ExecuteScalar yields a boxed long that the Int64 cast accepts.
					cm.CommandText = @"INSERT INTO [dbo].[SpfRegD170]
					(
						[dbo].[SpfRegD170].[ID_PAI],
						[dbo].[SpfRegD170].[LINHA],
						[dbo].[SpfRegD170].[HASH],
						[dbo].[SpfRegD170].[REG],
						[dbo].[SpfRegD170].[COD_PART_CONSG],
						[dbo].[SpfRegD170].[COD_PART_RED],
						[dbo].[SpfRegD170].[COD_MUN_ORIG],
						[dbo].[SpfRegD170].[COD_MUN_DEST],
						[dbo].[SpfRegD170].[OTM],
						[dbo].[SpfRegD170].[IND_NAT_FRT],
						[dbo].[SpfRegD170].[VL_LIQ_FRT],
						[dbo].[SpfRegD170].[VL_GRIS],
						[dbo].[SpfRegD170].[VL_PDG],
						[dbo].[SpfRegD170].[VL_OUT],
						[dbo].[SpfRegD170].[VL_FRT],
						[dbo].[SpfRegD170].[VEIC_ID],
						[dbo].[SpfRegD170].[UF_ID]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART_CONSG,
						@p_COD_PART_RED,
						@p_COD_MUN_ORIG,
						@p_COD_MUN_DEST,
						@p_OTM,
						@p_IND_NAT_FRT,
						@p_VL_LIQ_FRT,
						@p_VL_GRIS,
						@p_VL_PDG,
						@p_VL_OUT,
						@p_VL_FRT,
						@p_VEIC_ID,
						@p_UF_ID
					);
					SELECT CONVERT(bigint, scope_identity())";
					cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD170.ID_PAI;
					cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD170.LINHA;
					cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD170.HASH;
					// Each null string or null decimal becomes DBNull, so the column is stored as
					// NULL. The VarChar lengths give each text parameter a fixed size.
					cm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegD170.REG ?? DBNull.Value;
					cm.Parameters.Add("@p_COD_PART_CONSG", SqlDbType.VarChar, 60).Value = (object)_SpfRegD170.COD_PART_CONSG ?? DBNull.Value;
					cm.Parameters.Add("@p_COD_PART_RED", SqlDbType.VarChar, 60).Value = (object)_SpfRegD170.COD_PART_RED ?? DBNull.Value;
					cm.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.VarChar, 7).Value = (object)_SpfRegD170.COD_MUN_ORIG ?? DBNull.Value;
					cm.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = (object)_SpfRegD170.COD_MUN_DEST ?? DBNull.Value;
					cm.Parameters.Add("@p_OTM", SqlDbType.VarChar, 255).Value = (object)_SpfRegD170.OTM ?? DBNull.Value;
					cm.Parameters.Add("@p_IND_NAT_FRT", SqlDbType.VarChar, 1).Value = (object)_SpfRegD170.IND_NAT_FRT ?? DBNull.Value;
					cm.Parameters.Add("@p_VL_LIQ_FRT", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_LIQ_FRT ?? DBNull.Value;
					cm.Parameters.Add("@p_VL_GRIS", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_GRIS ?? DBNull.Value;
					cm.Parameters.Add("@p_VL_PDG", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_PDG ?? DBNull.Value;
					cm.Parameters.Add("@p_VL_OUT", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_OUT ?? DBNull.Value;
					cm.Parameters.Add("@p_VL_FRT", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_FRT ?? DBNull.Value;
					cm.Parameters.Add("@p_VEIC_ID", SqlDbType.VarChar, 7).Value = (object)_SpfRegD170.VEIC_ID ?? DBNull.Value;
					cm.Parameters.Add("@p_UF_ID", SqlDbType.VarChar, 2).Value = (object)_SpfRegD170.UF_ID ?? DBNull.Value;
					return (Int64) cm.ExecuteScalar();
				}
				catch (System.Exception ex)
				{											
					// Only the original error's message is copied into the new exception.
					throw new System.Exception("[dbo].[SpfRegD170]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns the row whose ID matches, or null when there is none.
		/// </summary>
		public static SpfRegD170 Ler(Int64 SpfRegD170ID)
		{
			SpfRegD170 obj = new SpfRegD170();
						DataSet ds = new DataSet();
						using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cm = new SqlCommand())
			{
				cm.Connection = cn;
				cm.Connection.Open();				
				// TOP 1 caps the result at one row, so Rows[0] below is the only candidate.
				cm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD170] WHERE [dbo].[SpfRegD170].[ID] = @p_ID";
				cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD170ID;
				SqlDataAdapter da = new SqlDataAdapter(cm);
				da.Fill(ds);
				cm.Connection.Close();
				if (ds.Tables[0].Rows.Count == 0)
					return null;
				obj = ParseSpfRegD170(ds.Tables[0].Rows[0]);
				return obj;
			}
		}

		/// <summary>
		/// Overwrites every column except ID on the row identified by the object's ID. It returns
		/// false when that ID does not exist, and true only when exactly one row changed.
		/// </summary>
		public static bool Alterar(SpfRegD170 _SpfRegD170)
		{
			// This is a separate query and connection, run before the UPDATE opens its own.
			SpfRegD170 findEntity = SpfRegD170DAL.Ler(_SpfRegD170.ID);
			if (findEntity != null)			
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (SqlCommand cm = new SqlCommand()) {
					cm.Connection = cn;
					cm.Connection.Open();
					try
					{
						cm.CommandText = @"UPDATE [dbo].[SpfRegD170]
					SET
						[dbo].[SpfRegD170].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD170].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD170].[HASH] = @p_HASH,
						[dbo].[SpfRegD170].[REG] = @p_REG,
						[dbo].[SpfRegD170].[COD_PART_CONSG] = @p_COD_PART_CONSG,
						[dbo].[SpfRegD170].[COD_PART_RED] = @p_COD_PART_RED,
						[dbo].[SpfRegD170].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD170].[COD_MUN_DEST] = @p_COD_MUN_DEST,
						[dbo].[SpfRegD170].[OTM] = @p_OTM,
						[dbo].[SpfRegD170].[IND_NAT_FRT] = @p_IND_NAT_FRT,
						[dbo].[SpfRegD170].[VL_LIQ_FRT] = @p_VL_LIQ_FRT,
						[dbo].[SpfRegD170].[VL_GRIS] = @p_VL_GRIS,
						[dbo].[SpfRegD170].[VL_PDG] = @p_VL_PDG,
						[dbo].[SpfRegD170].[VL_OUT] = @p_VL_OUT,
						[dbo].[SpfRegD170].[VL_FRT] = @p_VL_FRT,
						[dbo].[SpfRegD170].[VEIC_ID] = @p_VEIC_ID,
						[dbo].[SpfRegD170].[UF_ID] = @p_UF_ID
					WHERE [dbo].[SpfRegD170].[ID] = @p_ID";
						// ID is used only in the WHERE clause; the row's key is never changed.
						cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD170.ID;
						cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD170.ID_PAI;
						cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD170.LINHA;
						cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD170.HASH;
						cm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegD170.REG ?? DBNull.Value;
						cm.Parameters.Add("@p_COD_PART_CONSG", SqlDbType.VarChar, 60).Value = (object)_SpfRegD170.COD_PART_CONSG ?? DBNull.Value;
						cm.Parameters.Add("@p_COD_PART_RED", SqlDbType.VarChar, 60).Value = (object)_SpfRegD170.COD_PART_RED ?? DBNull.Value;
						cm.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.VarChar, 7).Value = (object)_SpfRegD170.COD_MUN_ORIG ?? DBNull.Value;
						cm.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = (object)_SpfRegD170.COD_MUN_DEST ?? DBNull.Value;
						cm.Parameters.Add("@p_OTM", SqlDbType.VarChar, 255).Value = (object)_SpfRegD170.OTM ?? DBNull.Value;
						cm.Parameters.Add("@p_IND_NAT_FRT", SqlDbType.VarChar, 1).Value = (object)_SpfRegD170.IND_NAT_FRT ?? DBNull.Value;
						cm.Parameters.Add("@p_VL_LIQ_FRT", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_LIQ_FRT ?? DBNull.Value;
						cm.Parameters.Add("@p_VL_GRIS", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_GRIS ?? DBNull.Value;
						cm.Parameters.Add("@p_VL_PDG", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_PDG ?? DBNull.Value;
						cm.Parameters.Add("@p_VL_OUT", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_OUT ?? DBNull.Value;
						cm.Parameters.Add("@p_VL_FRT", SqlDbType.Decimal).Value = (object)_SpfRegD170.VL_FRT ?? DBNull.Value;
						cm.Parameters.Add("@p_VEIC_ID", SqlDbType.VarChar, 7).Value = (object)_SpfRegD170.VEIC_ID ?? DBNull.Value;
						cm.Parameters.Add("@p_UF_ID", SqlDbType.VarChar, 2).Value = (object)_SpfRegD170.UF_ID ?? DBNull.Value;
						int rowAffected = cm.ExecuteNonQuery();
						// Any count other than 1 gives false, so an update matching zero rows
						// after the Ler check reports failure instead of throwing.
						return rowAffected == 1 ? true : false;
					}
					catch (System.Exception ex)
					{											
						throw new System.Exception("[dbo].[SpfRegD170]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID. It returns false when Ler finds no such row, and
		/// otherwise true only when exactly one row was removed.
		/// </summary>
		public static bool Excluir(Int64 SpfRegD170ID)
		{
			SpfRegD170 findEntity = SpfRegD170DAL.Ler(SpfRegD170ID);
			if (findEntity != null)			
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (SqlCommand cm = new SqlCommand()) {
					cm.Connection = cn;
					cm.Connection.Open();
					try
					{
						cm.CommandText = "DELETE FROM [dbo].[SpfRegD170] WHERE [dbo].[SpfRegD170].[ID] = @p_ID";
						cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD170ID;
						int rowAffected = cm.ExecuteNonQuery();
						cm.Connection.Close();
						return rowAffected == 1 ? true : false;
					}
					catch (System.Exception ex)
					{											
						// The delete path reuses the update's error text, so both failures read
						// the same to callers.
						throw new System.Exception("[dbo].[SpfRegD170]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns every row as a list, empty when the table is empty. whereOrder is appended
		/// verbatim after a space, so the caller passes complete SQL, e.g. "WHERE ID_PAI = 5 ORDER
		/// BY LINHA" runs SELECT * FROM [dbo].[SpfRegD170] WHERE ID_PAI = 5 ORDER BY LINHA.
		/// </summary>
		public static List<SpfRegD170> LerTodos(string whereOrder = null)
		{
			List<SpfRegD170> lstObj = new List<SpfRegD170>();
						DataSet ds = new DataSet();
						using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cm = new SqlCommand())
			{
				cm.Connection = cn;
				cm.Connection.Open();
				cm.CommandText = "SELECT * FROM [dbo].[SpfRegD170]";
				// With null the query returns the whole table unfiltered and in no stated order.
				if (whereOrder != null)
					cm.CommandText += " " + whereOrder;
				SqlDataAdapter da = new SqlDataAdapter(cm);
				da.Fill(ds);
				cm.Connection.Close();
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					lstObj.Add(ParseSpfRegD170(row));
				}
				return lstObj;
			}
		}
		
		/// <summary>
		/// Counts all rows in the table, ignoring any filter that LerTodos might use.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cm = new SqlCommand())
			{
				cm.Connection = cn;
				cm.Connection.Open();
				cm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD170]";
				// COUNT(*) returns a SQL int, which ExecuteScalar boxes as Int32, so the direct
				// cast to int holds.
				int count = (int) cm.ExecuteScalar();
				cm.Connection.Close();
				return count;
			}
		}


	}

}

/*
 * Reads and writes rows of the [dbo].[SpfRegC597] table as SpfRegC597 objects, opening a new
 * SqlConnection from RegraNegocio.Conexao for each call. ParseSpfRegC597 turns one DataRow into an
 * object and is shared by Ler and LerTodos, while Incluir and Alterar send the same eleven non-key
 * columns as typed parameters. Alterar and Excluir call Ler first, so each makes two round trips
 * and reports false for an ID that is not found. Write failures are rethrown as a new Exception
 * whose text carries the table name and the original message.
 */
using System.Data;
using Microsoft.Data.SqlClient;
using System;

using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC597DAL
    {

        /// <summary>
        /// The row must contain every column read here. The four decimal columns become null when
        /// the database value is null, whereas ID, ID_PAI, LINHA and HASH go through long.Parse and
        /// throw on a null. String columns go through ToString, and DBNull.ToString gives an empty
        /// string, so a stored NULL comes back as "" rather than null.
        /// </summary>
        public static SpfRegC597 ParseSpfRegC597(DataRow row)
        {
			decimal? VL_BC_ICMS = null;
			if(!row.IsNull("VL_BC_ICMS")) VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? ALIQ_ICMS = null;
			if(!row.IsNull("ALIQ_ICMS")) ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
			decimal? VL_ICMS = null;
			if(!row.IsNull("VL_ICMS")) VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			decimal? VL_OUTROS = null;
			if(!row.IsNull("VL_OUTROS")) VL_OUTROS = decimal.Parse(row["VL_OUTROS"].ToString());

			SpfRegC597 _SpfRegC597 = new SpfRegC597
			{ 
				ID = long.Parse(row["ID"].ToString()), 
				ID_PAI = long.Parse(row["ID_PAI"].ToString()), 
				LINHA = long.Parse(row["LINHA"].ToString()), 
				HASH = long.Parse(row["HASH"].ToString()), 
				REG = row["REG"].ToString(), 
				COD_AJ = row["COD_AJ"].ToString(), 
				DESCR_COMPL_AJ = row["DESCR_COMPL_AJ"].ToString(), 
				COD_ITEM = row["COD_ITEM"].ToString(), 
				VL_BC_ICMS = VL_BC_ICMS, 
				ALIQ_ICMS = ALIQ_ICMS, 
				VL_ICMS = VL_ICMS, 
				VL_OUTROS = VL_OUTROS, 
			}
			; 
			return _SpfRegC597;
		}



		/// <summary>
		/// Inserts every column except ID and returns the identity value SQL Server generated for
		/// the new row. The object passed in is not given that ID; callers must take it from the
		/// return value.
		/// </summary>
		public static long Incluir(SpfRegC597 _SpfRegC597)
		{

				using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cnn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC597]
					(
						[dbo].[SpfRegC597].[ID_PAI],
						[dbo].[SpfRegC597].[LINHA],
						[dbo].[SpfRegC597].[HASH],
						[dbo].[SpfRegC597].[REG],
						[dbo].[SpfRegC597].[COD_AJ],
						[dbo].[SpfRegC597].[DESCR_COMPL_AJ],
						[dbo].[SpfRegC597].[COD_ITEM],
						[dbo].[SpfRegC597].[VL_BC_ICMS],
						[dbo].[SpfRegC597].[ALIQ_ICMS],
						[dbo].[SpfRegC597].[VL_ICMS],
						[dbo].[SpfRegC597].[VL_OUTROS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_AJ,
						@p_DESCR_COMPL_AJ,
						@p_COD_ITEM,
						@p_VL_BC_ICMS,
						@p_ALIQ_ICMS,
						@p_VL_ICMS,
						@p_VL_OUTROS
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC597.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC597.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC597.HASH;
						// Null strings and null decimals are sent as DBNull so the column is
						// stored as NULL. The VarChar parameter lengths are 4, 10, 255 and 60 for
						// REG, COD_AJ, DESCR_COMPL_AJ and COD_ITEM.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC597.REG == null) ? (object)DBNull.Value : _SpfRegC597.REG;
						cmd.Parameters.Add("@p_COD_AJ", SqlDbType.VarChar, 10).Value = (_SpfRegC597.COD_AJ == null) ? (object)DBNull.Value : _SpfRegC597.COD_AJ;
						cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.VarChar, 255).Value = (_SpfRegC597.DESCR_COMPL_AJ == null) ? (object)DBNull.Value : _SpfRegC597.DESCR_COMPL_AJ;
						cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegC597.COD_ITEM == null) ? (object)DBNull.Value : _SpfRegC597.COD_ITEM;
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegC597.VL_BC_ICMS == null) ? (object)DBNull.Value : _SpfRegC597.VL_BC_ICMS;
						cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegC597.ALIQ_ICMS == null) ? (object)DBNull.Value : _SpfRegC597.ALIQ_ICMS;
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegC597.VL_ICMS == null) ? (object)DBNull.Value : _SpfRegC597.VL_ICMS;
						cmd.Parameters.Add("@p_VL_OUTROS", SqlDbType.Decimal).Value = (_SpfRegC597.VL_OUTROS == null) ? (object)DBNull.Value : _SpfRegC597.VL_OUTROS;
						// The batch ends with SELECT CONVERT(bigint, scope_identity()), so
						// ExecuteScalar returns a boxed long that the cast unboxes. scope_identity
						// gives the identity produced by this INSERT in this scope.
						Object _newID = cmd.ExecuteScalar();
							return (long)_newID;

			}
						catch (Exception ex)
						{
							// The new exception keeps only the caught exception's message,
							// prefixed with the table name.
							throw new Exception("[dbo].[SpfRegC597]DAL - Falha na inclusão no banco. \n" + ex.Message);
						}
					} // using SqlCommand
				} // using SqlConnection

		}


		public static SpfRegC597 Ler(long SpfRegC597ID)
		{

				SpfRegC597 _SpfRegC597 = new SpfRegC597();
				DataSet ds = new DataSet();
				using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cnn;
						cmd.Connection.Open();
						cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC597] WHERE [dbo].[SpfRegC597].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC597ID;
						SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
						dataAdapter.Fill(ds);
						cmd.Connection.Close();
						if (ds.Tables[0].Rows.Count == 0)
							return null;
						_SpfRegC597 = ParseSpfRegC597(ds.Tables[0].Rows[0]);
							return _SpfRegC597;

				}
			} // using SqlConnection

		}


		/// <summary>
		/// Updates every non-key column of the row whose ID equals the object's ID and returns true
		/// only when exactly one row changed. The prior Ler call makes a missing ID return false
		/// without running the UPDATE. A row removed between the two calls also yields false,
		/// because ExecuteNonQuery then reports 0.
		/// </summary>
		public static bool Alterar(SpfRegC597 _SpfRegC597)
		{
			if (Ler(_SpfRegC597.ID) != null)
			{
				using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cnn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC597]
					SET
						[dbo].[SpfRegC597].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC597].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC597].[HASH] = @p_HASH,
						[dbo].[SpfRegC597].[REG] = @p_REG,
						[dbo].[SpfRegC597].[COD_AJ] = @p_COD_AJ,
						[dbo].[SpfRegC597].[DESCR_COMPL_AJ] = @p_DESCR_COMPL_AJ,
						[dbo].[SpfRegC597].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC597].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC597].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC597].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC597].[VL_OUTROS] = @p_VL_OUTROS
					WHERE [dbo].[SpfRegC597].[ID] = @p_ID";

						// Parameters are matched by name, so adding @p_ID first has no effect on
						// binding.
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC597.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC597.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC597.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC597.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC597.REG == null) ? (object)DBNull.Value : _SpfRegC597.REG;
						cmd.Parameters.Add("@p_COD_AJ", SqlDbType.VarChar, 10).Value = (_SpfRegC597.COD_AJ == null) ? (object)DBNull.Value : _SpfRegC597.COD_AJ;
						cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.VarChar, 255).Value = (_SpfRegC597.DESCR_COMPL_AJ == null) ? (object)DBNull.Value : _SpfRegC597.DESCR_COMPL_AJ;
						cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegC597.COD_ITEM == null) ? (object)DBNull.Value : _SpfRegC597.COD_ITEM;
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegC597.VL_BC_ICMS == null) ? (object)DBNull.Value : _SpfRegC597.VL_BC_ICMS;
						cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegC597.ALIQ_ICMS == null) ? (object)DBNull.Value : _SpfRegC597.ALIQ_ICMS;
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegC597.VL_ICMS == null) ? (object)DBNull.Value : _SpfRegC597.VL_ICMS;
						cmd.Parameters.Add("@p_VL_OUTROS", SqlDbType.Decimal).Value = (_SpfRegC597.VL_OUTROS == null) ? (object)DBNull.Value : _SpfRegC597.VL_OUTROS;
						int ret = cmd.ExecuteNonQuery();
						return (ret == 1);
					}
				catch (Exception ex)
				{
					throw new Exception("[dbo].[SpfRegC597]DAL - Falha na alteração no banco. \n" + ex.Message);
				}
					} // using SqlCommand
				} // using SqlConnection
			}
			return false;

		}


		/// <summary>
		/// Deletes the row with the given ID after Ler confirms that it exists. Returns true when
		/// exactly one row was removed and false when the ID is absent.
		/// </summary>
		public static bool Excluir(long SpfRegC597ID)
		{
			if (Ler(SpfRegC597ID) != null)
			{
				using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cnn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC597] WHERE [dbo].[SpfRegC597].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC597ID;
							int ret = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (ret == 1);
						}
				catch (Exception ex)
				{
					throw new Exception("[dbo].[SpfRegC597]DAL - Falha na alteração no banco. \n" + ex.Message);
				}
					} // using SqlCommand
				} // using SqlConnection
			}
			return false;
	}


		/// <summary>
		/// whereOrder is appended verbatim, after a space, to the SELECT text. For example, "WHERE
		/// ID_PAI = 7 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfRegC597] WHERE ID_PAI = 7
		/// ORDER BY LINHA. With null, all rows are read. An empty list is returned when nothing
		/// matches.
		/// </summary>
		public static System.Collections.Generic.List<SpfRegC597> LerTodos(string whereOrder = null)
		{
			System.Collections.Generic.List<SpfRegC597> _SpfRegC597Lista = new System.Collections.Generic.List<SpfRegC597>();
			DataSet ds = new DataSet();
			using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cnn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC597]";
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
					dataAdapter.Fill(ds);
					cmd.Connection.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						_SpfRegC597Lista.Add(ParseSpfRegC597(row));
					}
					return _SpfRegC597Lista;

				}
			} // using SqlConnection

		}


		 /// <summary>
		 /// COUNT(*) yields an int, which is why ExecuteScalar's result can be cast straight to
		 /// int.
		 /// </summary>
		 public static int LerCount()
        {
			using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cnn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC597]";
					int ret = (int)cmd.ExecuteScalar();

					cmd.Connection.Close();
					return ret;

				} // using SqlCommand
			} // using SqlConnection
		}

	}
}

/*
 * Reads and writes rows of the SpfRegC197 table in SQL Server through static methods, each opening
 * its own connection from RegraNegocio.Conexao. ParseSpfRegC197 turns a DataRow into an
 * SpfRegC197, and both Ler and LerTodos use it. Incluir inserts a row and returns the key the
 * table generates. Alterar and Excluir first call Ler to check that the ID exists, then run a
 * single UPDATE or DELETE. Errors raised inside a command's try block are rethrown as a plain
 * Exception whose message starts with the table name and carries the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC197DAL
    {
        /// <summary>
        /// Every column named below must be present in the row, or the indexer throws. The four key
        /// columns must also be non-null, because a DBNull turns into an empty string that
        /// long.Parse cannot parse.
        /// </summary>
        public static SpfRegC197 ParseSpfRegC197(DataRow row)
        {
            // The amount columns may be null, so each is parsed only when present. A database NULL
            // therefore stays null instead of failing in decimal.Parse.
            decimal? VL_BC_ICMS = null;
			if(!row.IsNull("VL_BC_ICMS")) VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? ALIQ_ICMS = null;
			if(!row.IsNull("ALIQ_ICMS")) ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
			decimal? VL_ICMS = null;
			if(!row.IsNull("VL_ICMS")) VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			decimal? VL_OUTROS = null;
			if(!row.IsNull("VL_OUTROS")) VL_OUTROS = decimal.Parse(row["VL_OUTROS"].ToString());

            // Text columns are read with ToString, so a NULL in REG, COD_AJ, DESCR_COMPL_AJ or
            // COD_ITEM comes back as an empty string, not null.
            SpfRegC197 _SpfRegC197 = new SpfRegC197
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
				VL_OUTROS = VL_OUTROS
            };
            return _SpfRegC197;
        }

        #region Métodos de manutenção (Incluir, ...)


		/// <summary>
		/// The ID of the argument is never sent, because the table supplies the key. The SELECT
		/// after the INSERT returns that key as bigint, so the final cast unboxes a long.
		/// </summary>
		public static long Incluir(SpfRegC197 _SpfRegC197)
		{   
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					// The connection is opened outside the try, so a connection failure surfaces
					// unwrapped rather than with the DAL message.
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC197]
					(
						[dbo].[SpfRegC197].[ID_PAI],
						[dbo].[SpfRegC197].[LINHA],
						[dbo].[SpfRegC197].[HASH],
						[dbo].[SpfRegC197].[REG],
						[dbo].[SpfRegC197].[COD_AJ],
						[dbo].[SpfRegC197].[DESCR_COMPL_AJ],
						[dbo].[SpfRegC197].[COD_ITEM],
						[dbo].[SpfRegC197].[VL_BC_ICMS],
						[dbo].[SpfRegC197].[ALIQ_ICMS],
						[dbo].[SpfRegC197].[VL_ICMS],
						[dbo].[SpfRegC197].[VL_OUTROS]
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
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC197.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC197.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC197.HASH;
						// Null strings and null amounts are sent as DBNull, so the column stores
						// NULL. The NChar sizes set the parameter lengths.
						cmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfRegC197.REG == null ? (object)DBNull.Value : (object)_SpfRegC197.REG);
						cmd.Parameters.Add("@p_COD_AJ", SqlDbType.NChar, 10).Value = (_SpfRegC197.COD_AJ == null ? (object)DBNull.Value : (object)_SpfRegC197.COD_AJ);
						cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.NChar, 255).Value = (_SpfRegC197.DESCR_COMPL_AJ == null ? (object)DBNull.Value : (object)_SpfRegC197.DESCR_COMPL_AJ);
						cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NChar, 60).Value = (_SpfRegC197.COD_ITEM == null ? (object)DBNull.Value : (object)_SpfRegC197.COD_ITEM);
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegC197.VL_BC_ICMS == null ? (object)DBNull.Value : (object)_SpfRegC197.VL_BC_ICMS);
						cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegC197.ALIQ_ICMS == null ? (object)DBNull.Value : (object)_SpfRegC197.ALIQ_ICMS);
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegC197.VL_ICMS == null ? (object)DBNull.Value : (object)_SpfRegC197.VL_ICMS);
						cmd.Parameters.Add("@p_VL_OUTROS", SqlDbType.Decimal).Value = (_SpfRegC197.VL_OUTROS == null ? (object)DBNull.Value : (object)_SpfRegC197.VL_OUTROS);
						object obj = cmd.ExecuteScalar();
						return (long)obj;
					}
					catch (Exception error) { throw new Exception("[dbo].[SpfRegC197]DAL - Falha na inclusão no banco. \n" + error.Message); }
				}
			}
		}

		/// <summary>
		/// Returns null when no row has the ID; otherwise it returns the first row, parsed. Alterar
		/// and Excluir use that null as their existence check.
		/// </summary>
		public static SpfRegC197 Ler(long SpfRegC197ID)
		{
			SpfRegC197 _SpfRegC197 = new SpfRegC197();
			DataSet Tbl = new System.Data.DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC197] WHERE [dbo].[SpfRegC197].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = (SpfRegC197ID);

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(Tbl);
					cmd.Connection.Close();
					if (Tbl.Tables[0].Rows.Count == 0) return null;
					_SpfRegC197 = ParseSpfRegC197(Tbl.Tables[0].Rows[0]);
					return _SpfRegC197;
				}
			}
		}

		/// <summary>
		/// This takes two round trips: Ler checks the ID, then the UPDATE runs on a new connection.
		/// It returns false when the ID is missing and true only when exactly one row changed. A
		/// row deleted between the two calls gives a count of 0 and so false.
		/// </summary>
		public static Boolean Alterar(SpfRegC197 _SpfRegC197)
		{
			if (Ler(_SpfRegC197.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							// Every column except ID is overwritten, so any field left null on the
							// object becomes NULL in the table.
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC197]
					SET
						[dbo].[SpfRegC197].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC197].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC197].[HASH] = @p_HASH,
						[dbo].[SpfRegC197].[REG] = @p_REG,
						[dbo].[SpfRegC197].[COD_AJ] = @p_COD_AJ,
						[dbo].[SpfRegC197].[DESCR_COMPL_AJ] = @p_DESCR_COMPL_AJ,
						[dbo].[SpfRegC197].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC197].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC197].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC197].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC197].[VL_OUTROS] = @p_VL_OUTROS
					WHERE [dbo].[SpfRegC197].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC197.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC197.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC197.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC197.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfRegC197.REG == null ? (object)DBNull.Value : (object)_SpfRegC197.REG);
							cmd.Parameters.Add("@p_COD_AJ", SqlDbType.NChar, 10).Value = (_SpfRegC197.COD_AJ == null ? (object)DBNull.Value : (object)_SpfRegC197.COD_AJ);
							cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.NChar, 255).Value = (_SpfRegC197.DESCR_COMPL_AJ == null ? (object)DBNull.Value : (object)_SpfRegC197.DESCR_COMPL_AJ);
							cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NChar, 60).Value = (_SpfRegC197.COD_ITEM == null ? (object)DBNull.Value : (object)_SpfRegC197.COD_ITEM);
							cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegC197.VL_BC_ICMS == null ? (object)DBNull.Value : (object)_SpfRegC197.VL_BC_ICMS);
							cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegC197.ALIQ_ICMS == null ? (object)DBNull.Value : (object)_SpfRegC197.ALIQ_ICMS);
							cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegC197.VL_ICMS == null ? (object)DBNull.Value : (object)_SpfRegC197.VL_ICMS);
							cmd.Parameters.Add("@p_VL_OUTROS", SqlDbType.Decimal).Value = (_SpfRegC197.VL_OUTROS == null ? (object)DBNull.Value : (object)_SpfRegC197.VL_OUTROS);
							int index = cmd.ExecuteNonQuery();
							// false || index == 1 is the same as index == 1.
							return false || index == 1;
						}
						catch (Exception error) { throw new Exception("[dbo].[SpfRegC197]DAL - Falha na alteração no banco. \n" + error.Message); }
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Follows the same pattern as Alterar: it returns false if Ler finds nothing, and true
		/// only when the DELETE removes exactly one row.
		/// </summary>
		public static Boolean Excluir(long SpfRegC197ID)
		{
			if (Ler(SpfRegC197ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC197] WHERE [dbo].[SpfRegC197].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC197ID;
							int index = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return false || index == 1;
						}
						catch (Exception error) { throw new Exception("[dbo].[SpfRegC197]DAL - Falha na alteração no banco. \n" + error.Message); }
					}
				}
			}
			return false;
		}

        #endregion

        #region Métodos de recuperação (Ler, Lista, ...)

		/// <summary>
		/// whereOrder is appended as raw SQL after a space. For example, "WHERE ID_PAI = 5 ORDER BY
		/// LINHA" yields SELECT * FROM [dbo].[SpfRegC197] WHERE ID_PAI = 5 ORDER BY LINHA. Passing
		/// null reads the whole table in no guaranteed order. An empty result gives an empty list,
		/// never null.
		/// </summary>
		public static List<SpfRegC197> LerTodos(String whereOrder = null)
		{
			List<SpfRegC197> _Lista = new List<SpfRegC197>();
			DataSet Tbl = new System.Data.DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
			        
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC197]";
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(Tbl);
					cmd.Connection.Close();
					foreach (DataRow row in Tbl.Tables[0].Rows)
					{
						_Lista.Add(ParseSpfRegC197(row));
					}
					return _Lista;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC197]";
					// SQL Server's COUNT(*) returns int, so the unboxing cast to int matches it.
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return count;
				}
			}
		}
        #endregion
    }
}

/*
 * Reads and writes rows of the [dbo].[SpfRegC116] table as SpfRegC116 objects through static
 * ADO.NET methods. Each method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao, so no connection or transaction is shared between
 * calls. Read methods fill a DataSet and turn each row into an object with ParseSpfRegC116.
 * Incluir returns the database-generated ID, while Alterar and Excluir first call Ler to check
 * that the ID exists and return false when it does not. Failures inside the write commands are
 * rethrown as a plain Exception carrying the table name and the original message.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using Modelo;


using Convert = System.Convert;
using NvarcharMaxText = System.String;
using NvarcharText = System.String;
using VarcharText = System.String;
using IntegerNumber = System.Int32;
using VarcharTinyText = System.String;
using CharMaxText = System.String;
using VarcharMaxText = System.String;
using BigIntNumber = System.Int64;
using DateDate = System.DateTime;
using TextLongText = System.String;
using NumericDecimal = System.Decimal;
using CharText = System.String;
using BitBoolean = System.Boolean;
using NumericNumber = System.Decimal;
using NVarcharTinyText = System.String;
using IntegerAutoIncrement = System.Int32;
using SmallIntNumber = System.Int16;
using DecimalDecimal = System.Decimal;
using VarcharText2 = System.String;
using TimeTS = System.TimeSpan;
using FloatDecimal = System.Single;
using RealDecimal = System.Single;
using BigIntAutoIncrement = System.Int64;


using Decimal = System.Decimal;



namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC116DAL
	{






		/// <summary>
		/// Copies one DataRow into a new object by column name, so the row must contain every
		/// listed column. The numeric columns go through ToString and long.Parse, so a NULL there
		/// becomes an empty string and makes long.Parse throw. The text columns, DT_DOC included,
		/// are kept as strings, and a NULL there becomes an empty string.
		/// </summary>
		public static SpfRegC116 ParseSpfRegC116(DataRow row)
		{
			SpfRegC116 m = new SpfRegC116();
			m.ID = long.Parse(row["ID"].ToString());
			m.ID_PAI = long.Parse(row["ID_PAI"].ToString());
			m.LINHA = long.Parse(row["LINHA"].ToString());
			m.HASH = long.Parse(row["HASH"].ToString());
			m.REG = row["REG"].ToString();
			m.COD_MOD = row["COD_MOD"].ToString();
			m.NR_SAT = row["NR_SAT"].ToString();
			m.CHV_CFE = row["CHV_CFE"].ToString();
			m.NUM_CFE = row["NUM_CFE"].ToString();
			m.DT_DOC = row["DT_DOC"].ToString();
			
			return m;
		}

		/// <summary>
		/// Inserts every field except ID, which the database assigns, and returns that new ID. The
		/// batch ends with SELECT CONVERT(bigint, scope_identity()), so ExecuteScalar yields a
		/// boxed long that the (long) cast can unbox directly.
		/// </summary>
		public static long Incluir (SpfRegC116 _SpfRegC116)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					conn.Open();
					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC116]
					(
						[dbo].[SpfRegC116].[ID_PAI],
						[dbo].[SpfRegC116].[LINHA],
						[dbo].[SpfRegC116].[HASH],
						[dbo].[SpfRegC116].[REG],
						[dbo].[SpfRegC116].[COD_MOD],
						[dbo].[SpfRegC116].[NR_SAT],
						[dbo].[SpfRegC116].[CHV_CFE],
						[dbo].[SpfRegC116].[NUM_CFE],
						[dbo].[SpfRegC116].[DT_DOC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_NR_SAT,
						@p_CHV_CFE,
						@p_NUM_CFE,
						@p_DT_DOC
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC116.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC116.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC116.HASH;
						// Null strings are sent as DBNull so the column stores NULL; each text
						// field uses this pattern with its column's declared length.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value  = _SpfRegC116.REG == null ? (object)DBNull.Value : _SpfRegC116.REG;
						cmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value  = _SpfRegC116.COD_MOD == null ? (object)DBNull.Value : _SpfRegC116.COD_MOD;
						cmd.Parameters.Add("@p_NR_SAT", SqlDbType.NVarChar, 9).Value  = _SpfRegC116.NR_SAT == null ? (object)DBNull.Value : _SpfRegC116.NR_SAT;
						cmd.Parameters.Add("@p_CHV_CFE", SqlDbType.NVarChar, 44).Value  = _SpfRegC116.CHV_CFE == null ? (object)DBNull.Value : _SpfRegC116.CHV_CFE;
						cmd.Parameters.Add("@p_NUM_CFE", SqlDbType.NVarChar, 6).Value  = _SpfRegC116.NUM_CFE == null ? (object)DBNull.Value : _SpfRegC116.NUM_CFE;
						cmd.Parameters.Add("@p_DT_DOC", SqlDbType.NVarChar, 8).Value  = _SpfRegC116.DT_DOC == null ? (object)DBNull.Value : _SpfRegC116.DT_DOC;
						object ret = cmd.ExecuteScalar();
						return (long)ret;
					}
					catch (Exception ex)
					{
						// Only the message of the caught exception is carried into the new one.
						// conn.Open sits before the try, so a failure to connect propagates
						// unwrapped.
						throw new Exception("[dbo].[SpfRegC116]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}




		/// <summary>
		/// Returns the row with the given ID, or null when none matches. The connection is closed
		/// right after Fill, before the row is parsed, and the object first placed in m is replaced
		/// by the parsed one.
		/// </summary>
		public static SpfRegC116 Ler (long SpfRegC116ID)
		{	
         SpfRegC116 m = new SpfRegC116();
         DataSet ds = new DataSet();
         using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
         {
            using (SqlCommand cmd = new SqlCommand())
            {
               cmd.Connection = conn;
               conn.Open();
               cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC116] WHERE [dbo].[SpfRegC116].[ID] = @p_ID";
               cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC116ID;
               SqlDataAdapter da = new SqlDataAdapter(cmd);
               da.Fill(ds);
               conn.Close();
               if (ds.Tables[0].Rows.Count == 0)
                  return null;
               else
               {
                  m = ParseSpfRegC116(ds.Tables[0].Rows[0]);
                  return m;
               }
            }
         }
		}

		/// <summary>
		/// Overwrites every column of the row whose ID matches the object's ID. Ler runs first on
		/// its own connection, so an unknown ID returns false without issuing the UPDATE. Otherwise
		/// the result is true only when exactly one row was affected.
		/// </summary>
		public static bool Alterar (SpfRegC116 _SpfRegC116)
		{	
			if (Ler(_SpfRegC116.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						conn.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC116]
					SET
						[dbo].[SpfRegC116].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC116].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC116].[HASH] = @p_HASH,
						[dbo].[SpfRegC116].[REG] = @p_REG,
						[dbo].[SpfRegC116].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC116].[NR_SAT] = @p_NR_SAT,
						[dbo].[SpfRegC116].[CHV_CFE] = @p_CHV_CFE,
						[dbo].[SpfRegC116].[NUM_CFE] = @p_NUM_CFE,
						[dbo].[SpfRegC116].[DT_DOC] = @p_DT_DOC
					WHERE [dbo].[SpfRegC116].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC116.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC116.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC116.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC116.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value  = _SpfRegC116.REG == null ? (object)DBNull.Value : _SpfRegC116.REG;
							cmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value  = _SpfRegC116.COD_MOD == null ? (object)DBNull.Value : _SpfRegC116.COD_MOD;
							cmd.Parameters.Add("@p_NR_SAT", SqlDbType.NVarChar, 9).Value  = _SpfRegC116.NR_SAT == null ? (object)DBNull.Value : _SpfRegC116.NR_SAT;
							cmd.Parameters.Add("@p_CHV_CFE", SqlDbType.NVarChar, 44).Value  = _SpfRegC116.CHV_CFE == null ? (object)DBNull.Value : _SpfRegC116.CHV_CFE;
							cmd.Parameters.Add("@p_NUM_CFE", SqlDbType.NVarChar, 6).Value  = _SpfRegC116.NUM_CFE == null ? (object)DBNull.Value : _SpfRegC116.NUM_CFE;
							cmd.Parameters.Add("@p_DT_DOC", SqlDbType.NVarChar, 8).Value  = _SpfRegC116.DT_DOC == null ? (object)DBNull.Value : _SpfRegC116.DT_DOC;
							int res = cmd.ExecuteNonQuery();
							return res == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC116]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the row by ID after the same existence check through Ler. It returns false for
		/// an unknown ID and true only when exactly one row was deleted.
		/// </summary>
		public static bool Excluir(long SpfRegC116ID)
		{
			if (Ler(SpfRegC116ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						conn.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegC116] WHERE [dbo].[SpfRegC116].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC116ID;
							int res = cmd.ExecuteNonQuery();
							conn.Close();
							return res == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC116]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns every row as an object, in whatever order the server yields unless whereOrder
		/// sets one. whereOrder is appended after one space exactly as given, so "WHERE ID_PAI = 5
		/// ORDER BY LINHA" produces SELECT * FROM [dbo].[SpfRegC116] WHERE ID_PAI = 5 ORDER BY
		/// LINHA, and null adds nothing. An empty result gives an empty list, not null.
		/// </summary>
		public static List<SpfRegC116> LerTodos(string whereOrder = null)
		{
			List<SpfRegC116> SpfRegC116List = new List<SpfRegC116>();
         DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					conn.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC116]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					conn.Close();
					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						SpfRegC116List.Add(ParseSpfRegC116(dr));
					}
					return SpfRegC116List;
				}
			}
		}

		/// <summary>
		/// Counts all rows of the table with no filter. COUNT(*) returns an SQL int, which is why
		/// the scalar is unboxed as int.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					conn.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC116]";
					int ret = (int)cmd.ExecuteScalar();
					conn.Close();
					return ret;
				}
			}
		}

	}
}

/*
 * Maps the E311 adjustment record between a parsed EFD object, an in-memory row class and the
 * [dbo].[SpfRegE311] table. SpfRegE311 is built either from an EFD.RegistroE311 plus
 * caller-supplied parent id, hash and line, or from a DataRow through ParseSpfRegE311. Each static
 * method of SpfRegE311DAL opens its own connection from RegraNegocio.Conexao. Alterar and Excluir
 * first call Ler to confirm the row exists, and Ler and LerTodos both turn rows into objects
 * through ParseSpfRegE311.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using Microsoft.Data.SqlClient;
	using System.ComponentModel.DataAnnotations.Schema;
	using Modelo.Configuracao;
	using FiscalBr.Common.Sped;
	using EFDFiscal = FiscalBr.EFDFiscal;
	using EFD = FiscalBr.EFDFiscal.BlocoE;

	/// <summary>
	/// Flat copy of one E311 record plus the keys that place it in the table: ID is the table
	/// identity, while ID_PAI, LINHA and HASH are whatever the caller supplies.
	/// </summary>
	public class SpfRegE311
	{
		#region [ PROPRIEDADES ]
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_AJ_APUR { get; set; }
		public string DESCR_COMPL_AJ { get; set; }
		public decimal? VL_AJ_APUR { get; set; }
		#endregion

		#region [ CONSTRUTORES ]
		public SpfRegE311() { }

		public SpfRegE311(EFD.RegistroE311 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 because the table assigns it on insert; Incluir never sends it and
			// returns the generated value instead.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_AJ_APUR = Convert.ToString(spedObj.CodAjApur);
			DESCR_COMPL_AJ = Convert.ToString(spedObj.DescrComplAj);
			VL_AJ_APUR = Convert.ToDecimal(spedObj.VlAjApur);
		}

		#endregion
	}

	public class SpfRegE311DAL
	{
		/// <summary>
		/// Converts each column through its string form. A NULL in VL_AJ_APUR becomes null, but
		/// NULL text columns come back as empty strings, because DBNull.ToString() yields an empty
		/// string.
		/// </summary>
		public static SpfRegE311 ParseSpfRegE311(DataRow row)
		{
			decimal? vl_AJ_APUR = null;
			if (!row.IsNull("VL_AJ_APUR")) vl_AJ_APUR = decimal.Parse(row["VL_AJ_APUR"].ToString());

			SpfRegE311 ret = new SpfRegE311 { 
				ID = long.Parse(row["ID"].ToString()), 
				ID_PAI = long.Parse(row["ID_PAI"].ToString()), 
				LINHA = long.Parse(row["LINHA"].ToString()), 
				HASH = long.Parse(row["HASH"].ToString()), 
				REG = row["REG"].ToString(), 
				COD_AJ_APUR = row["COD_AJ_APUR"].ToString(), 
				DESCR_COMPL_AJ = row["DESCR_COMPL_AJ"].ToString(), 
				VL_AJ_APUR = vl_AJ_APUR};
			return ret;
		}

		/// <summary>
		/// Inserts every column except ID and returns the new identity read in the same batch.
		/// scope_identity is converted to bigint in SQL so that the boxed scalar unboxes directly
		/// to long.
		/// </summary>
		public static long Incluir(SpfRegE311 _SpfRegE311)
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegE311]
					(
						[dbo].[SpfRegE311].[ID_PAI],
						[dbo].[SpfRegE311].[LINHA],
						[dbo].[SpfRegE311].[HASH],
						[dbo].[SpfRegE311].[REG],
						[dbo].[SpfRegE311].[COD_AJ_APUR],
						[dbo].[SpfRegE311].[DESCR_COMPL_AJ],
						[dbo].[SpfRegE311].[VL_AJ_APUR]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_AJ_APUR,
						@p_DESCR_COMPL_AJ,
						@p_VL_AJ_APUR
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE311.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE311.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE311.HASH;
						// Null strings are sent as DBNull so the column stores NULL. The sizes 4,
						// 8 and 255 set the declared parameter lengths.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegE311.REG == null) ? (object)DBNull.Value : _SpfRegE311.REG;
						cmd.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.VarChar, 8).Value = (_SpfRegE311.COD_AJ_APUR == null) ? (object)DBNull.Value : _SpfRegE311.COD_AJ_APUR;
						cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.VarChar, 255).Value = (_SpfRegE311.DESCR_COMPL_AJ == null) ? (object)DBNull.Value : _SpfRegE311.DESCR_COMPL_AJ;
						cmd.Parameters.Add("@p_VL_AJ_APUR", SqlDbType.Decimal).Value = (_SpfRegE311.VL_AJ_APUR == null) ? DBNull.Value : (object)_SpfRegE311.VL_AJ_APUR;

						object ret = cmd.ExecuteScalar();
						return (long)(ret);
					}

					catch (Exception ex)
					{
						// Any failure inside the try is rethrown as a plain Exception whose
						// message puts the table name before the original message.
						throw new Exception("[dbo].[SpfRegE311]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has the given ID; TOP 1 limits the result to a single row.
		/// </summary>
		public static SpfRegE311 Ler(long SpfRegE311ID)
		{
			SpfRegE311 ret = new SpfRegE311();
			DataSet ds = new DataSet();

			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegE311] WHERE [dbo].[SpfRegE311].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE311ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0) return null;

					ret = ParseSpfRegE311(ds.Tables[0].Rows[0]);
					return ret;
				}
			}
		}

		/// <summary>
		/// Returns false without opening an update connection when Ler finds no row with the
		/// object's ID. Otherwise it overwrites every column except ID and returns true only if
		/// exactly one row changed.
		/// </summary>
		public static bool Alterar(SpfRegE311 _SpfRegE311)
		{
			if (Ler(_SpfRegE311.ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();
						try
						{

							cmd.CommandText = @"UPDATE [dbo].[SpfRegE311]
					SET
						[dbo].[SpfRegE311].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE311].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE311].[HASH] = @p_HASH,
						[dbo].[SpfRegE311].[REG] = @p_REG,
						[dbo].[SpfRegE311].[COD_AJ_APUR] = @p_COD_AJ_APUR,
						[dbo].[SpfRegE311].[DESCR_COMPL_AJ] = @p_DESCR_COMPL_AJ,
						[dbo].[SpfRegE311].[VL_AJ_APUR] = @p_VL_AJ_APUR
					WHERE [dbo].[SpfRegE311].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE311.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE311.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE311.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE311.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegE311.REG == null) ? (object)DBNull.Value : _SpfRegE311.REG;
							cmd.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.VarChar, 8).Value = (_SpfRegE311.COD_AJ_APUR == null) ? (object)DBNull.Value : _SpfRegE311.COD_AJ_APUR;
							cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.VarChar, 255).Value = (_SpfRegE311.DESCR_COMPL_AJ == null) ? (object)DBNull.Value : _SpfRegE311.DESCR_COMPL_AJ;
							// The decimal parameter gets no explicit precision or scale, so the
							// value's own precision is what is sent.
							cmd.Parameters.Add("@p_VL_AJ_APUR", SqlDbType.Decimal).Value = (_SpfRegE311.VL_AJ_APUR == null) ? DBNull.Value : (object)_SpfRegE311.VL_AJ_APUR;

							int i = cmd.ExecuteNonQuery();
							return (i == 1) ? true : false;
						}

						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE311]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
				return false;
		}

		/// <summary>
		/// Uses the same existence check as Alterar, then deletes by ID. It returns true only when
		/// exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfRegE311ID)
		{
			if (Ler(SpfRegE311ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegE311] WHERE [dbo].[SpfRegE311].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE311ID;
							int i = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (i == 1) ? true : false;
						}

						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE311]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
				return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a space, so it must be a complete SQL tail such as
		/// "WHERE ID_PAI = 5 ORDER BY LINHA". With null, every row is returned in whatever order
		/// the server yields.
		/// </summary>
		public static List<SpfRegE311> LerTodos(string whereOrder = null)
		{
			List<SpfRegE311> ret = new List<SpfRegE311>();
			DataSet ds = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegE311]";
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					foreach (DataRow r in ds.Tables[0].Rows)
					{
						ret.Add(ParseSpfRegE311(r));
					}
					return ret;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE311]";
					// COUNT(*) yields an int, so the direct cast from the scalar is valid.
					int val = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return val;
				}
			}
		}
	}
}

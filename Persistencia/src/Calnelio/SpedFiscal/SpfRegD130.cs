/*
 * Stores one D130 record from the FiscalBr EFD Fiscal model as a row of dbo.SpfRegD130 and reads
 * it back. SpfRegD130 only holds the values; its second constructor fills them from a RegistroD130
 * plus a parent id, hash and line number supplied by the caller. SpfRegD130DAL then inserts,
 * reads, updates, deletes and counts rows. Each method opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao, so calls share no connection or transaction. Every row
 * read goes through ParseSpfRegD130, and Alterar and Excluir call Ler first to check that the row
 * exists.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD130
	{
		// Propriedades
		public Int64 ID { get; set; }
		/// <summary>
		/// ID_PAI, LINHA and HASH are not taken from the fiscal record; the constructor gets them
		/// as separate arguments from the caller.
		/// </summary>
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String COD_PART_CONSG { get; set; }
		public String COD_PART_RED { get; set; }
		public String IND_FRT_RED { get; set; }
		public String COD_MUN_ORIG { get; set; }
		public String COD_MUN_DEST { get; set; }
		public String VEIC_ID { get; set; }
		/// <summary>
		/// The value fields are nullable so that a NULL column read by ParseSpfRegD130 stays null;
		/// the insert and update methods write null back as DBNull.
		/// </summary>
		public Decimal? VL_LIQ_FRT { get; set; }
		public Decimal? VL_SEC_CAT { get; set; }
		public Decimal? VL_DESP { get; set; }
		public Decimal? VL_PEDG { get; set; }
		public Decimal? VL_OUT { get; set; }
		public Decimal? VL_FRT { get; set; }
		public String UF_ID { get; set; }

		// Construtor padrão
		public SpfRegD130()
		{
		}

		public SpfRegD130(FiscalBr.EFDFiscal.BlocoD.RegistroD130 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			// ID stays 0 because the database generates the key. Incluir returns the new key but
			// does not write it into this object.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_PART_CONSG = Convert.ToString(spedObj.CodPartConsg);
			this.COD_PART_RED = Convert.ToString(spedObj.CodPartRed);
			this.IND_FRT_RED = String.Empty;
			this.COD_MUN_ORIG = Convert.ToString(spedObj.CodMunOrig);
			this.COD_MUN_DEST = Convert.ToString(spedObj.CodMunDest);
			this.VEIC_ID = Convert.ToString(spedObj.VeicId);
			// Convert.ToDecimal returns a non-nullable decimal, so after this constructor the six
			// value properties always hold a number and are never null.
			this.VL_LIQ_FRT = Convert.ToDecimal(spedObj.VlLiqFrt);
			this.VL_SEC_CAT = Convert.ToDecimal(spedObj.VlSecCat);
			this.VL_DESP = Convert.ToDecimal(spedObj.VlDesp);
			this.VL_PEDG = Convert.ToDecimal(spedObj.VlPedg);
			this.VL_OUT = Convert.ToDecimal(spedObj.VlOut);
			this.VL_FRT = Convert.ToDecimal(spedObj.VlFrt);
			this.UF_ID = Convert.ToString(spedObj.UfId);
		}

	}

	public class SpfRegD130DAL
	{

		/// <summary>
		/// Turns one row from a SELECT * on dbo.SpfRegD130 into an object. It reads columns by
		/// name, so the row must contain every column listed here or the indexer throws.
		/// </summary>
		public static SpfRegD130 ParseSpfRegD130(DataRow row)
		{
			Decimal? xVL_LIQ_FRT;
			xVL_LIQ_FRT = null;
			// Each decimal goes through ToString and Decimal.Parse, which both use the current
			// culture, so they agree. For example, 12.50 becomes "12,50" under pt-BR and parses
			// back to 12.50. Only a DB NULL gives a null property.
			if (!row.IsNull("VL_LIQ_FRT")) xVL_LIQ_FRT = Decimal.Parse(row["VL_LIQ_FRT"].ToString());
			Decimal? xVL_SEC_CAT;
			xVL_SEC_CAT = null;
			if (!row.IsNull("VL_SEC_CAT")) xVL_SEC_CAT = Decimal.Parse(row["VL_SEC_CAT"].ToString());
			Decimal? xVL_DESP;
			xVL_DESP = null;
			if (!row.IsNull("VL_DESP")) xVL_DESP = Decimal.Parse(row["VL_DESP"].ToString());
			Decimal? xVL_PEDG;
			xVL_PEDG = null;
			if (!row.IsNull("VL_PEDG")) xVL_PEDG = Decimal.Parse(row["VL_PEDG"].ToString());
			Decimal? xVL_OUT;
			xVL_OUT = null;
			if (!row.IsNull("VL_OUT")) xVL_OUT = Decimal.Parse(row["VL_OUT"].ToString());
			Decimal? xVL_FRT;
			xVL_FRT = null;
			if (!row.IsNull("VL_FRT")) xVL_FRT = Decimal.Parse(row["VL_FRT"].ToString());
			
			// Text columns use ToString, and DBNull.ToString() returns an empty string. A NULL
			// text column therefore comes back as "" and not as null.
			SpfRegD130 ret = new SpfRegD130() 
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_PART_CONSG = row["COD_PART_CONSG"].ToString(),
				COD_PART_RED = row["COD_PART_RED"].ToString(),
				IND_FRT_RED = row["IND_FRT_RED"].ToString(),
				COD_MUN_ORIG = row["COD_MUN_ORIG"].ToString(),
				COD_MUN_DEST = row["COD_MUN_DEST"].ToString(),
				VEIC_ID = row["VEIC_ID"].ToString(),
				VL_LIQ_FRT = xVL_LIQ_FRT,
				VL_SEC_CAT = xVL_SEC_CAT,
				VL_DESP = xVL_DESP,
				VL_PEDG = xVL_PEDG,
				VL_OUT = xVL_OUT,
				VL_FRT = xVL_FRT,
				UF_ID = row["UF_ID"].ToString()
			};
			return ret;
		}

		/// <summary>
		/// Inserts the object's fields, but not ID, and returns the identity the database assigned
		/// to the new row. Null strings and null decimals are sent as DBNull.
		/// </summary>
		public static Int64 Incluir(SpfRegD130 _SpfRegD130)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmdInsert = new SqlCommand())
				{
					cmdInsert.Connection = conn;
					cmdInsert.Connection.Open();
					try
					{
						// The INSERT and the SELECT of scope_identity() run as one batch on the
						// same connection. scope_identity therefore returns the key of this
						// insert, and CONVERT makes it a bigint so the (Int64) cast below matches.
						cmdInsert.CommandText = @"INSERT INTO [dbo].[SpfRegD130]
					(
						[dbo].[SpfRegD130].[ID_PAI],
						[dbo].[SpfRegD130].[LINHA],
						[dbo].[SpfRegD130].[HASH],
						[dbo].[SpfRegD130].[REG],
						[dbo].[SpfRegD130].[COD_PART_CONSG],
						[dbo].[SpfRegD130].[COD_PART_RED],
						[dbo].[SpfRegD130].[IND_FRT_RED],
						[dbo].[SpfRegD130].[COD_MUN_ORIG],
						[dbo].[SpfRegD130].[COD_MUN_DEST],
						[dbo].[SpfRegD130].[VEIC_ID],
						[dbo].[SpfRegD130].[VL_LIQ_FRT],
						[dbo].[SpfRegD130].[VL_SEC_CAT],
						[dbo].[SpfRegD130].[VL_DESP],
						[dbo].[SpfRegD130].[VL_PEDG],
						[dbo].[SpfRegD130].[VL_OUT],
						[dbo].[SpfRegD130].[VL_FRT],
						[dbo].[SpfRegD130].[UF_ID]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART_CONSG,
						@p_COD_PART_RED,
						@p_IND_FRT_RED,
						@p_COD_MUN_ORIG,
						@p_COD_MUN_DEST,
						@p_VEIC_ID,
						@p_VL_LIQ_FRT,
						@p_VL_SEC_CAT,
						@p_VL_DESP,
						@p_VL_PEDG,
						@p_VL_OUT,
						@p_VL_FRT,
						@p_UF_ID
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmdInsert.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegD130.ID_PAI;
						cmdInsert.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegD130.LINHA;
						cmdInsert.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegD130.HASH;
						// Each string parameter has a fixed size (4, 60, 1, 7 or 2 characters).
						// SqlClient sends at most that many characters of a longer value.
						cmdInsert.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegD130.REG != null ? _SpfRegD130.REG : (object)DBNull.Value);
						cmdInsert.Parameters.Add("@p_COD_PART_CONSG", System.Data.SqlDbType.NVarChar, 60).Value = (_SpfRegD130.COD_PART_CONSG != null ? _SpfRegD130.COD_PART_CONSG : (object)DBNull.Value);
						cmdInsert.Parameters.Add("@p_COD_PART_RED", System.Data.SqlDbType.NVarChar, 60).Value = (_SpfRegD130.COD_PART_RED != null ? _SpfRegD130.COD_PART_RED : (object)DBNull.Value);
						cmdInsert.Parameters.Add("@p_IND_FRT_RED", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegD130.IND_FRT_RED != null ? _SpfRegD130.IND_FRT_RED : (object)DBNull.Value);
						cmdInsert.Parameters.Add("@p_COD_MUN_ORIG", System.Data.SqlDbType.NVarChar, 7).Value = (_SpfRegD130.COD_MUN_ORIG != null ? _SpfRegD130.COD_MUN_ORIG : (object)DBNull.Value);
						cmdInsert.Parameters.Add("@p_COD_MUN_DEST", System.Data.SqlDbType.NVarChar, 7).Value = (_SpfRegD130.COD_MUN_DEST != null ? _SpfRegD130.COD_MUN_DEST : (object)DBNull.Value);
						cmdInsert.Parameters.Add("@p_VEIC_ID", System.Data.SqlDbType.NVarChar, 7).Value = (_SpfRegD130.VEIC_ID != null ? _SpfRegD130.VEIC_ID : (object)DBNull.Value);
						cmdInsert.Parameters.Add("@p_VL_LIQ_FRT", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_LIQ_FRT.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_LIQ_FRT);
						cmdInsert.Parameters.Add("@p_VL_SEC_CAT", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_SEC_CAT.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_SEC_CAT);
						cmdInsert.Parameters.Add("@p_VL_DESP", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_DESP.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_DESP);
						cmdInsert.Parameters.Add("@p_VL_PEDG", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_PEDG.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_PEDG);
						cmdInsert.Parameters.Add("@p_VL_OUT", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_OUT.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_OUT);
						cmdInsert.Parameters.Add("@p_VL_FRT", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_FRT.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_FRT);
						cmdInsert.Parameters.Add("@p_UF_ID", System.Data.SqlDbType.NVarChar, 2).Value = (_SpfRegD130.UF_ID != null ? _SpfRegD130.UF_ID : (object)DBNull.Value);

						// ExecuteScalar returns the first column of the first result row, which
						// here is the converted identity.
						object result = cmdInsert.ExecuteScalar();
						return (Int64) result;
					}
					catch (Exception ex)
					{
						// Any failure after the connection opens, such as a SQL error or the cast,
						// is rethrown as a plain Exception. The message is prefixed with the table
						// name, and only the original message text is carried over.
						throw new Exception("[dbo].[SpfRegD130]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row whose ID matches, or null if there is none. ID is used as the key, so
		/// TOP 1 returns at most that single row.
		/// </summary>
		public static SpfRegD130 Ler(Int64 SpfRegD130ID)
		{
			SpfRegD130 ret = new SpfRegD130();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmdGet = new SqlCommand())
				{
					cmdGet.Connection = conn;
					cmdGet.Connection.Open();
					cmdGet.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD130] WHERE [dbo].[SpfRegD130].[ID] = @p_ID";
					cmdGet.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegD130ID;

					SqlDataAdapter sqlDA = new SqlDataAdapter(cmdGet);
					sqlDA.Fill(ds);
					cmdGet.Connection.Close();
					// Fill always creates Tables[0], even when the query returns no rows, so
					// checking the row count is enough to detect a missing ID.
					if (ds.Tables[0].Rows.Count == 0) return null;
					ret = ParseSpfRegD130(ds.Tables[0].Rows[0]);
					return ret;
				}
			}
		}

		/// <summary>
		/// Overwrites every column except ID on the row with the object's ID. It returns false when
		/// Ler finds no such row, and otherwise returns whether exactly one row changed.
		/// </summary>
		public static bool Alterar(SpfRegD130 _SpfRegD130)
		{
			// Ler runs on its own connection before the UPDATE. Any error it raises is outside the
			// try below and reaches the caller unwrapped.
			if (SpfRegD130DAL.Ler(_SpfRegD130.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmdUpdate = new SqlCommand())
					{
						cmdUpdate.Connection = conn;
						cmdUpdate.Connection.Open();
						try
						{
							cmdUpdate.CommandText = @"UPDATE [dbo].[SpfRegD130]
					SET
						[dbo].[SpfRegD130].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD130].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD130].[HASH] = @p_HASH,
						[dbo].[SpfRegD130].[REG] = @p_REG,
						[dbo].[SpfRegD130].[COD_PART_CONSG] = @p_COD_PART_CONSG,
						[dbo].[SpfRegD130].[COD_PART_RED] = @p_COD_PART_RED,
						[dbo].[SpfRegD130].[IND_FRT_RED] = @p_IND_FRT_RED,
						[dbo].[SpfRegD130].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD130].[COD_MUN_DEST] = @p_COD_MUN_DEST,
						[dbo].[SpfRegD130].[VEIC_ID] = @p_VEIC_ID,
						[dbo].[SpfRegD130].[VL_LIQ_FRT] = @p_VL_LIQ_FRT,
						[dbo].[SpfRegD130].[VL_SEC_CAT] = @p_VL_SEC_CAT,
						[dbo].[SpfRegD130].[VL_DESP] = @p_VL_DESP,
						[dbo].[SpfRegD130].[VL_PEDG] = @p_VL_PEDG,
						[dbo].[SpfRegD130].[VL_OUT] = @p_VL_OUT,
						[dbo].[SpfRegD130].[VL_FRT] = @p_VL_FRT,
						[dbo].[SpfRegD130].[UF_ID] = @p_UF_ID
					WHERE [dbo].[SpfRegD130].[ID] = @p_ID";

							cmdUpdate.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegD130.ID;
							cmdUpdate.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegD130.ID_PAI;
							cmdUpdate.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegD130.LINHA;
							cmdUpdate.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegD130.HASH;
							cmdUpdate.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegD130.REG != null ? _SpfRegD130.REG : (object)DBNull.Value);
							cmdUpdate.Parameters.Add("@p_COD_PART_CONSG", System.Data.SqlDbType.NVarChar, 60).Value = (_SpfRegD130.COD_PART_CONSG != null ? _SpfRegD130.COD_PART_CONSG : (object)DBNull.Value);
							cmdUpdate.Parameters.Add("@p_COD_PART_RED", System.Data.SqlDbType.NVarChar, 60).Value = (_SpfRegD130.COD_PART_RED != null ? _SpfRegD130.COD_PART_RED : (object)DBNull.Value);
							cmdUpdate.Parameters.Add("@p_IND_FRT_RED", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegD130.IND_FRT_RED != null ? _SpfRegD130.IND_FRT_RED : (object)DBNull.Value);
							cmdUpdate.Parameters.Add("@p_COD_MUN_ORIG", System.Data.SqlDbType.NVarChar, 7).Value = (_SpfRegD130.COD_MUN_ORIG != null ? _SpfRegD130.COD_MUN_ORIG : (object)DBNull.Value);
							cmdUpdate.Parameters.Add("@p_COD_MUN_DEST", System.Data.SqlDbType.NVarChar, 7).Value = (_SpfRegD130.COD_MUN_DEST != null ? _SpfRegD130.COD_MUN_DEST : (object)DBNull.Value);
							cmdUpdate.Parameters.Add("@p_VEIC_ID", System.Data.SqlDbType.NVarChar, 7).Value = (_SpfRegD130.VEIC_ID != null ? _SpfRegD130.VEIC_ID : (object)DBNull.Value);
								cmdUpdate.Parameters.Add("@p_VL_LIQ_FRT", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_LIQ_FRT.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_LIQ_FRT);
								cmdUpdate.Parameters.Add("@p_VL_SEC_CAT", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_SEC_CAT.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_SEC_CAT);
								cmdUpdate.Parameters.Add("@p_VL_DESP", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_DESP.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_DESP);
								cmdUpdate.Parameters.Add("@p_VL_PEDG", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_PEDG.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_PEDG);
								cmdUpdate.Parameters.Add("@p_VL_OUT", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_OUT.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_OUT);
								cmdUpdate.Parameters.Add("@p_VL_FRT", System.Data.SqlDbType.Decimal).Value = !_SpfRegD130.VL_FRT.HasValue ? DBNull.Value : (object)(_SpfRegD130.VL_FRT);
							cmdUpdate.Parameters.Add("@p_UF_ID", System.Data.SqlDbType.NVarChar, 2).Value = (_SpfRegD130.UF_ID != null ? _SpfRegD130.UF_ID : (object)DBNull.Value);

							int result = cmdUpdate.ExecuteNonQuery();
							// A row deleted between the Ler check and this UPDATE affects 0 rows,
							// so the method returns false instead of throwing.
							return result == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD130]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID. It returns false when Ler finds no row, and otherwise returns whether the
		/// DELETE removed exactly one row.
		/// </summary>
		public static bool Excluir(Int64 SpfRegD130ID)
		{
			if (SpfRegD130DAL.Ler(SpfRegD130ID) != null) 
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmdDelete = new SqlCommand())
					{
						cmdDelete.Connection = conn;
						cmdDelete.Connection.Open();
						try
						{
							cmdDelete.CommandText = "DELETE FROM [dbo].[SpfRegD130] WHERE [dbo].[SpfRegD130].[ID] = @p_ID";
							cmdDelete.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegD130ID;
							int result = cmdDelete.ExecuteNonQuery();
							cmdDelete.Connection.Close();
							return result == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD130]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// With no argument, returns every row in table order as the server gives it. An empty
		/// table gives an empty list, not null.
		/// </summary>
		public static List<SpfRegD130> LerTodos(String whereOrder = null)
		{
			List<SpfRegD130> newResult = new List<SpfRegD130>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmdGet = new SqlCommand())
				{
					cmdGet.Connection = conn;
					cmdGet.Connection.Open();
					cmdGet.CommandText = "SELECT * FROM [dbo].[SpfRegD130]";
					// whereOrder is added verbatim after one space, so it must be a complete
					// clause such as "WHERE ID_PAI = 5 ORDER BY LINHA". The result must still be a
					// valid statement with every column that ParseSpfRegD130 reads.
					if(whereOrder != null) cmdGet.CommandText += " " + whereOrder;
					SqlDataAdapter sqlDA = new SqlDataAdapter(cmdGet);
					sqlDA.Fill(ds);
					cmdGet.Connection.Close();
					foreach (DataRow rowTabela in ds.Tables[0].Rows)
					{
						newResult.Add(SpfRegD130DAL.ParseSpfRegD130(rowTabela));
					}

					return newResult;
				}
			}
		}

		/// <summary>
		/// Counts all rows in the table and ignores any filter.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmdGetCount = new SqlCommand())
				{
					cmdGetCount.Connection = conn;
					cmdGetCount.Connection.Open();
					cmdGetCount.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD130]";
					// COUNT(*) returns a SQL int, so the boxed result unboxes directly to int.
					int result = (int) cmdGetCount.ExecuteScalar();
					cmdGetCount.Connection.Close();
					return result;
				}
			}
		}
	}
}

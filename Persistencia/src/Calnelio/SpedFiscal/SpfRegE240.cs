/*
 * Converts an E240 record object into a flat row model and stores, reads, updates, deletes, lists
 * and counts those rows in the SpfRegE240 table. Each data access method opens its own connection
 * from Modelo.Configuracao.RegraNegocio.Conexao and disposes it through using blocks.
 * ParseSpfRegE240 is the one DataRow-to-object conversion, shared by Ler and LerTodos. Alterar and
 * Excluir first call Ler to confirm the ID exists, so each makes two database round trips and
 * returns false without touching the table when the row is absent.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Data;
using FiscalBr.EFDFiscal.BlocoE;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE240
	{
		public SpfRegE240()
		{
		}

		/// <summary>
		/// Copies the parsed record into column-named properties, with the parent link, hash and
		/// line number supplied by the caller. ID starts at 0 because the table generates it on
		/// insert. Convert.ToDecimal returns a plain decimal, so VL_AJ_ITEM is never null on this
		/// path, even though the property allows null.
		/// </summary>
		public SpfRegE240(RegistroE240 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = System.Convert.ToString(spedObj.Reg);
			COD_PART = System.Convert.ToString(spedObj.CodPart);
			COD_MOD = System.Convert.ToString(spedObj.CodMod);
			SER = System.Convert.ToString(spedObj.Ser);
			SUB = System.Convert.ToString(spedObj.Sub);
			NUM_DOC = System.Convert.ToString(spedObj.NumDoc);
			DT_DOC = System.Convert.ToDateTime(spedObj.DtDoc);
			COD_ITEM = System.Convert.ToString(spedObj.CodItem);
			VL_AJ_ITEM = System.Convert.ToDecimal(spedObj.VlAjItem);
			// CHV_DOCE is not read from spedObj, so rows built here are stored with an empty
			// string in that column rather than NULL.
			CHV_DOCE = string.Empty;
		}

		/// <summary>
		/// Identity key of the table. Incluir returns the new value but does not write it back into
		/// the object, so the caller must assign it before calling Alterar or Excluir.
		/// </summary>
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_PART { get; set; }
		public string COD_MOD { get; set; }
		public string SER { get; set; }
		public string SUB { get; set; }
		public string NUM_DOC { get; set; }
		/// <summary>
		/// Nullable so that a NULL column survives a round trip: ParseSpfRegE240 leaves it null,
		/// and Incluir and Alterar send DBNull for it.
		/// </summary>
		public DateTime? DT_DOC { get; set; }
		public string COD_ITEM { get; set; }
		public decimal? VL_AJ_ITEM { get; set; }
		public string CHV_DOCE { get; set; }
	}

	public class SpfRegE240DAL
	{
		/// <summary>
		/// Reads each column by name, so the result set must contain every listed column. ID,
		/// ID_PAI, LINHA and HASH go through ToString and Int64.Parse and must be non-null. A NULL
		/// text column becomes an empty string, because DBNull.ToString returns an empty string.
		/// </summary>
		public static SpfRegE240 ParseSpfRegE240(DataRow row)
		{
			DateTime? dtDoc = null;
			// Only the date and the amount are checked for NULL first. Their text form is parsed
			// back with the current culture's format rules.
			if(!row.IsNull("DT_DOC")) dtDoc = DateTime.Parse(row["DT_DOC"].ToString());

			decimal? vlAjItem = null;
			if(!row.IsNull("VL_AJ_ITEM")) vlAjItem = Decimal.Parse(row["VL_AJ_ITEM"].ToString());

			SpfRegE240 _SpfRegE240 = new SpfRegE240
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				SUB = row["SUB"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				DT_DOC = dtDoc,
				COD_ITEM = row["COD_ITEM"].ToString(),
				VL_AJ_ITEM = vlAjItem,
				CHV_DOCE = row["CHV_DOCE"].ToString()
			};
			return _SpfRegE240;
		}

		/// <summary>
		/// Inserts every column except ID and returns the identity generated for the new row.
		/// Errors raised after the connection opens are rethrown as a plain Exception carrying only
		/// the original message. A failure in Open happens before the try block and propagates
		/// unwrapped.
		/// </summary>
		public static Int64 Incluir(SpfRegE240 _SpfRegE240)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand SQLCommand = new SqlCommand())
				{
					SQLCommand.Connection = conn;
					SQLCommand.Connection.Open();
					try
					{
						// scope_identity reads the identity created in this scope only, so inserts
						// made by triggers do not change the result. Its value is numeric, and the
						// CONVERT to bigint is what lets the (Int64) cast on ExecuteScalar
						// succeed.
						SQLCommand.CommandText = @"INSERT INTO [dbo].[SpfRegE240]
					(
						[dbo].[SpfRegE240].[ID_PAI],
						[dbo].[SpfRegE240].[LINHA],
						[dbo].[SpfRegE240].[HASH],
						[dbo].[SpfRegE240].[REG],
						[dbo].[SpfRegE240].[COD_PART],
						[dbo].[SpfRegE240].[COD_MOD],
						[dbo].[SpfRegE240].[SER],
						[dbo].[SpfRegE240].[SUB],
						[dbo].[SpfRegE240].[NUM_DOC],
						[dbo].[SpfRegE240].[DT_DOC],
						[dbo].[SpfRegE240].[COD_ITEM],
						[dbo].[SpfRegE240].[VL_AJ_ITEM],
						[dbo].[SpfRegE240].[CHV_DOCE]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART,
						@p_COD_MOD,
						@p_SER,
						@p_SUB,
						@p_NUM_DOC,
						@p_DT_DOC,
						@p_COD_ITEM,
						@p_VL_AJ_ITEM,
						@p_CHV_DOCE
					);
					SELECT CONVERT(bigint, scope_identity())";
						
						SQLCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE240.ID_PAI;
						SQLCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE240.LINHA;
						SQLCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE240.HASH;
						// The (Object) cast gives both branches of the conditional a common type;
						// a null string is sent as DBNull so the column stores NULL. The sizes on
						// the NVarChar parameters set how much of each string is sent.
						SQLCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegE240.REG == null) ? System.DBNull.Value : (Object)_SpfRegE240.REG;
						SQLCommand.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 60).Value = (_SpfRegE240.COD_PART == null) ? System.DBNull.Value : (Object)_SpfRegE240.COD_PART;
						SQLCommand.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value = (_SpfRegE240.COD_MOD == null) ? System.DBNull.Value : (Object)_SpfRegE240.COD_MOD;
						SQLCommand.Parameters.Add("@p_SER", SqlDbType.NVarChar, 4).Value = (_SpfRegE240.SER == null) ? System.DBNull.Value : (Object)_SpfRegE240.SER;
						SQLCommand.Parameters.Add("@p_SUB", SqlDbType.NVarChar, 3).Value = (_SpfRegE240.SUB == null) ? System.DBNull.Value : (Object)_SpfRegE240.SUB;
						SQLCommand.Parameters.Add("@p_NUM_DOC", SqlDbType.NVarChar, 9).Value = (_SpfRegE240.NUM_DOC == null) ? System.DBNull.Value : (Object)_SpfRegE240.NUM_DOC;
						SQLCommand.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = (_SpfRegE240.DT_DOC == null) ? System.DBNull.Value : (Object)_SpfRegE240.DT_DOC;
						SQLCommand.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (_SpfRegE240.COD_ITEM == null) ? System.DBNull.Value : (Object)_SpfRegE240.COD_ITEM;
						SQLCommand.Parameters.Add("@p_VL_AJ_ITEM", SqlDbType.Decimal).Value = (_SpfRegE240.VL_AJ_ITEM == null) ? System.DBNull.Value : (Object)_SpfRegE240.VL_AJ_ITEM;
						SQLCommand.Parameters.Add("@p_CHV_DOCE", SqlDbType.NVarChar, 44).Value = (_SpfRegE240.CHV_DOCE == null) ? System.DBNull.Value : (Object)_SpfRegE240.CHV_DOCE;

						return (Int64)SQLCommand.ExecuteScalar();
					}
					catch (Exception expt)
					{
						throw new Exception("[dbo].[SpfRegE240]DAL - Falha na inclusão no banco. \n" + expt.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has this ID, which Alterar and Excluir use as their existence
		/// test. TOP 1 limits the result to a single row even if the ID matched more than one.
		/// </summary>
		static public SpfRegE240 Ler(Int64 SpfRegE240ID)
		{
			SpfRegE240 _SpfRegE240 = new SpfRegE240 { };

			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand SQLCommand = new SqlCommand())
				{
					SQLCommand.Connection = conn;
					SQLCommand.Connection.Open();
					SQLCommand.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegE240] WHERE [dbo].[SpfRegE240].[ID] = @p_ID";
					SQLCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegE240ID;
					SqlDataAdapter dA = new SqlDataAdapter(SQLCommand);
					dA.Fill(ds);
					SQLCommand.Connection.Close();

					// An empty result set leaves Tables[0] with zero rows; returning null here
					// keeps ParseSpfRegE240 from indexing a row that does not exist.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegE240 = ParseSpfRegE240(ds.Tables[0].Rows[0]);
					return _SpfRegE240;
				}
			}
		}

		/// <summary>
		/// Overwrites every column of the row whose ID matches the object's ID, with ID used only
		/// in the WHERE clause. Returns true only when exactly one row was updated, and false when
		/// Ler finds no row or the update affects any other count.
		/// </summary>
		static public bool Alterar(SpfRegE240 _SpfRegE240)
		{
			if (Ler(_SpfRegE240.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand SQLCommand = new SqlCommand())
					{
						SQLCommand.Connection = conn;
						SQLCommand.Connection.Open();
						try
						{
							SQLCommand.CommandText = @"UPDATE [dbo].[SpfRegE240]
					SET
						[dbo].[SpfRegE240].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE240].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE240].[HASH] = @p_HASH,
						[dbo].[SpfRegE240].[REG] = @p_REG,
						[dbo].[SpfRegE240].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegE240].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegE240].[SER] = @p_SER,
						[dbo].[SpfRegE240].[SUB] = @p_SUB,
						[dbo].[SpfRegE240].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegE240].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegE240].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegE240].[VL_AJ_ITEM] = @p_VL_AJ_ITEM,
						[dbo].[SpfRegE240].[CHV_DOCE] = @p_CHV_DOCE
					WHERE [dbo].[SpfRegE240].[ID] = @p_ID";

							// @p_ID selects the row and is never written, so the key stays
							// unchanged.
							SQLCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE240.ID;
							SQLCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE240.ID_PAI;
							SQLCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE240.LINHA;
							SQLCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE240.HASH;
							SQLCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegE240.REG == null) ? System.DBNull.Value : (Object)_SpfRegE240.REG;
							SQLCommand.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 60).Value = (_SpfRegE240.COD_PART == null) ? System.DBNull.Value : (Object)_SpfRegE240.COD_PART;
							SQLCommand.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value = (_SpfRegE240.COD_MOD == null) ? System.DBNull.Value : (Object)_SpfRegE240.COD_MOD;
							SQLCommand.Parameters.Add("@p_SER", SqlDbType.NVarChar, 4).Value = (_SpfRegE240.SER == null) ? System.DBNull.Value : (Object)_SpfRegE240.SER;
							SQLCommand.Parameters.Add("@p_SUB", SqlDbType.NVarChar, 3).Value = (_SpfRegE240.SUB == null) ? System.DBNull.Value : (Object)_SpfRegE240.SUB;
							SQLCommand.Parameters.Add("@p_NUM_DOC", SqlDbType.NVarChar, 9).Value = (_SpfRegE240.NUM_DOC == null) ? System.DBNull.Value : (Object)_SpfRegE240.NUM_DOC;
							SQLCommand.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = (_SpfRegE240.DT_DOC == null) ? System.DBNull.Value : (Object)_SpfRegE240.DT_DOC;
							SQLCommand.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (_SpfRegE240.COD_ITEM == null) ? System.DBNull.Value : (Object)_SpfRegE240.COD_ITEM;
							SQLCommand.Parameters.Add("@p_VL_AJ_ITEM", SqlDbType.Decimal).Value = (_SpfRegE240.VL_AJ_ITEM == null) ? System.DBNull.Value : (Object)_SpfRegE240.VL_AJ_ITEM;
							SQLCommand.Parameters.Add("@p_CHV_DOCE", SqlDbType.NVarChar, 44).Value = (_SpfRegE240.CHV_DOCE == null) ? System.DBNull.Value : (Object)_SpfRegE240.CHV_DOCE;

							int RowAffected = SQLCommand.ExecuteNonQuery();

							return RowAffected == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE240]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID after the same existence check as Alterar. Returns true only when exactly
		/// one row was removed, and false when the ID is not found.
		/// </summary>
		static public bool Excluir(Int64 SpfRegE240ID)
		{
			if (Ler(SpfRegE240ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand SQLCommand = new SqlCommand())
					{
						SQLCommand.Connection = conn;
						SQLCommand.Connection.Open();
						try
						{
							SQLCommand.CommandText = @"DELETE FROM [dbo].[SpfRegE240] WHERE [dbo].[SpfRegE240].[ID] = @p_ID";
							SQLCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE240ID;
							int RowAffected = SQLCommand.ExecuteNonQuery();
							SQLCommand.Connection.Close();
							return RowAffected == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE240]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a single space, so the caller supplies a complete
		/// clause. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" yields "SELECT * FROM
		/// [dbo].[SpfRegE240] WHERE ID_PAI = 5 ORDER BY LINHA". Null returns every row, and no
		/// match gives an empty list rather than null.
		/// </summary>
		static public System.Collections.Generic.List<SpfRegE240> LerTodos(string whereOrder = null)
		{
			System.Collections.Generic.List<SpfRegE240> returnObj = new System.Collections.Generic.List<SpfRegE240>();

			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand SQLCommand = new SqlCommand())
				{
					SQLCommand.Connection = conn;
					SQLCommand.Connection.Open();
					SQLCommand.CommandText = @"SELECT * FROM [dbo].[SpfRegE240]";
					if (whereOrder != null)
						SQLCommand.CommandText += " " + whereOrder;

					SqlDataAdapter dA = new SqlDataAdapter(SQLCommand);
					dA.Fill(ds);
					SQLCommand.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						returnObj.Add(SpfRegE240DAL.ParseSpfRegE240(row));
					}

					return returnObj;
				}
			}
		}
		/// <summary>
		/// COUNT(*) returns an int, so the direct (int) cast of ExecuteScalar matches its type.
		/// </summary>
		static public int LerCount()
		{
			int retorno = 0;
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand SQLCommand = new SqlCommand())
				{
					SQLCommand.Connection = conn;
					SQLCommand.Connection.Open();
					SQLCommand.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegE240]";
					retorno = (int)SQLCommand.ExecuteScalar();
					SQLCommand.Connection.Close();
					return retorno;
				}
			}
		}
	}
}

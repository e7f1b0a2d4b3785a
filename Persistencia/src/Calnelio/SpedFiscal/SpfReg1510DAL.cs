/*
 * Moves rows of the [dbo].[SpfReg1510] table between SQL Server and SpfReg1510 objects. Each
 * public method opens its own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao and
 * disposes it when its using blocks end, so calls share no state and need no set order. Reads fill
 * a DataSet and turn each DataRow into an object through ParseSpfReg1510. Writes bind every
 * property to a typed parameter and send DBNull for a null string or an empty nullable decimal.
 * Alterar and Excluir call Ler first and return false without touching the table when the ID has
 * no row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1510DAL
	{
		/// <summary>
		/// Builds an object from one row by rendering each column with ToString and parsing it
		/// back. The column names must match the table, because the DataRow indexer throws
		/// ArgumentException for a missing column. A NULL in a string column becomes an empty
		/// string, not null, since DBNull.ToString returns "".
		/// </summary>
		public static SpfReg1510 ParseSpfReg1510(DataRow row)
		{
			// Each nullable decimal is parsed only when the column is not NULL, so a NULL stays
			// null. A stored 18.50 becomes the text "18.50" under the current culture, and
			// decimal.Parse reads it back as 18.50m under that same culture.
			decimal? pQTD = null;
			if (!row.IsNull("QTD")){pQTD = decimal.Parse(row["QTD"].ToString());}
			decimal? pVL_ITEM = null;
			if (!row.IsNull("VL_ITEM")){pVL_ITEM = decimal.Parse(row["VL_ITEM"].ToString());}
			decimal? pVL_DESC = null;
			if (!row.IsNull("VL_DESC")){pVL_DESC = decimal.Parse(row["VL_DESC"].ToString());}
			decimal? pVL_BC_ICMS = null;
			if (!row.IsNull("VL_BC_ICMS")){pVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());}
			decimal? pALIQ_ICMS = null;
			if (!row.IsNull("ALIQ_ICMS")){pALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());}
			decimal? pVL_ICMS = null;
			if (!row.IsNull("VL_ICMS")){pVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());}
			decimal? pVL_BC_ICMS_ST = null;
			if (!row.IsNull("VL_BC_ICMS_ST")){pVL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());}
			decimal? pALIQ_ST = null;
			if (!row.IsNull("ALIQ_ST")){pALIQ_ST = decimal.Parse(row["ALIQ_ST"].ToString());}
			decimal? pVL_ICMS_ST = null;
			if (!row.IsNull("VL_ICMS_ST")){pVL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());}
			decimal? pVL_PIS = null;
			if (!row.IsNull("VL_PIS")){pVL_PIS = decimal.Parse(row["VL_PIS"].ToString());}
			decimal? pVL_COFIS = null;
			if (!row.IsNull("VL_COFIS")){pVL_COFIS = decimal.Parse(row["VL_COFIS"].ToString());}
			
			// ID, ID_PAI, LINHA and HASH get no NULL check. A NULL in any of them yields an empty
			// string, and long.Parse throws FormatException.
			SpfReg1510 _SpfReg1510 = new SpfReg1510
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_ITEM = row["NUM_ITEM"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				COD_CLASS = row["COD_CLASS"].ToString(),
				QTD = pQTD,
				UNID = row["UNID"].ToString(),
				VL_ITEM = pVL_ITEM,
				VL_DESC = pVL_DESC,
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				VL_BC_ICMS = pVL_BC_ICMS,
				ALIQ_ICMS = pALIQ_ICMS,
				VL_ICMS = pVL_ICMS,
				VL_BC_ICMS_ST = pVL_BC_ICMS_ST,
				ALIQ_ST = pALIQ_ST,
				VL_ICMS_ST = pVL_ICMS_ST,
				IND_REC = row["IND_REC"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				VL_PIS = pVL_PIS,
				VL_COFIS = pVL_COFIS,
				COD_CTA = row["COD_CTA"].ToString(),
			};

			return _SpfReg1510;
		}

		/// <summary>
		/// Inserts every column except ID, which the table fills itself, and returns the new ID.
		/// </summary>
		public static long Incluir(SpfReg1510 _SpfReg1510)
		{
			using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand Cmd = new SqlCommand())
				{
					Cmd.Connection = Conn;
					// The connection is opened before the try, so a failure to connect reaches the
					// caller as the original SqlException, not the wrapped one below.
					Cmd.Connection.Open();
					try
					{
						// Sends one batch holding two statements. The INSERT adds the row and the
						// SELECT returns its identity. SCOPE_IDENTITY yields numeric, which
						// SqlClient maps to decimal, and CONVERT to bigint lets the boxed result
						// unbox straight to long.
						Cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1510]
					(
						[dbo].[SpfReg1510].[ID_PAI],
						[dbo].[SpfReg1510].[LINHA],
						[dbo].[SpfReg1510].[HASH],
						[dbo].[SpfReg1510].[REG],
						[dbo].[SpfReg1510].[NUM_ITEM],
						[dbo].[SpfReg1510].[COD_ITEM],
						[dbo].[SpfReg1510].[COD_CLASS],
						[dbo].[SpfReg1510].[QTD],
						[dbo].[SpfReg1510].[UNID],
						[dbo].[SpfReg1510].[VL_ITEM],
						[dbo].[SpfReg1510].[VL_DESC],
						[dbo].[SpfReg1510].[CST_ICMS],
						[dbo].[SpfReg1510].[CFOP],
						[dbo].[SpfReg1510].[VL_BC_ICMS],
						[dbo].[SpfReg1510].[ALIQ_ICMS],
						[dbo].[SpfReg1510].[VL_ICMS],
						[dbo].[SpfReg1510].[VL_BC_ICMS_ST],
						[dbo].[SpfReg1510].[ALIQ_ST],
						[dbo].[SpfReg1510].[VL_ICMS_ST],
						[dbo].[SpfReg1510].[IND_REC],
						[dbo].[SpfReg1510].[COD_PART],
						[dbo].[SpfReg1510].[VL_PIS],
						[dbo].[SpfReg1510].[VL_COFIS],
						[dbo].[SpfReg1510].[COD_CTA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_ITEM,
						@p_COD_ITEM,
						@p_COD_CLASS,
						@p_QTD,
						@p_UNID,
						@p_VL_ITEM,
						@p_VL_DESC,
						@p_CST_ICMS,
						@p_CFOP,
						@p_VL_BC_ICMS,
						@p_ALIQ_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_ALIQ_ST,
						@p_VL_ICMS_ST,
						@p_IND_REC,
						@p_COD_PART,
						@p_VL_PIS,
						@p_VL_COFIS,
						@p_COD_CTA
					);
					SELECT CONVERT(bigint, scope_identity())";
						// Parameters are matched by name, so their order does not need to follow
						// the column list. Non-nullable long properties are bound directly. The
						// VarChar sizes set the declared parameter length for each text column.
						Cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1510.ID_PAI;
						Cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1510.LINHA;
						Cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1510.HASH;
						// The cast to object gives both branches of the conditional one type, so a
						// null string can be sent as DBNull.Value.
						Cmd.Parameters.Add("@p_REG", SqlDbType.VarChar,4).Value = (_SpfReg1510.REG != null)?_SpfReg1510.REG:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.VarChar,3).Value = (_SpfReg1510.NUM_ITEM != null)?_SpfReg1510.NUM_ITEM:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar,60).Value = (_SpfReg1510.COD_ITEM != null)?_SpfReg1510.COD_ITEM:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_COD_CLASS", SqlDbType.VarChar,4).Value = (_SpfReg1510.COD_CLASS != null)?_SpfReg1510.COD_CLASS:(object)DBNull.Value;
						// An empty nullable decimal becomes DBNull. Otherwise the boxed decimal is
						// sent.
						Cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (!_SpfReg1510.QTD.HasValue)?DBNull.Value:(object)_SpfReg1510.QTD;
						Cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar,6).Value = (_SpfReg1510.UNID != null)?_SpfReg1510.UNID:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_ITEM.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_ITEM;
						Cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_DESC.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_DESC;
						Cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar,3).Value = (_SpfReg1510.CST_ICMS != null)?_SpfReg1510.CST_ICMS:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar,4).Value = (_SpfReg1510.CFOP != null)?_SpfReg1510.CFOP:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_BC_ICMS.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_BC_ICMS;
						Cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (!_SpfReg1510.ALIQ_ICMS.HasValue)?DBNull.Value:(object)_SpfReg1510.ALIQ_ICMS;
						Cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_ICMS.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_ICMS;
						Cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_BC_ICMS_ST.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_BC_ICMS_ST;
						Cmd.Parameters.Add("@p_ALIQ_ST", SqlDbType.Decimal).Value = (!_SpfReg1510.ALIQ_ST.HasValue)?DBNull.Value:(object)_SpfReg1510.ALIQ_ST;
						Cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_ICMS_ST.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_ICMS_ST;
						Cmd.Parameters.Add("@p_IND_REC", SqlDbType.VarChar,1).Value = (_SpfReg1510.IND_REC != null)?_SpfReg1510.IND_REC:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar,60).Value = (_SpfReg1510.COD_PART != null)?_SpfReg1510.COD_PART:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_PIS.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_PIS;
						Cmd.Parameters.Add("@p_VL_COFIS", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_COFIS.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_COFIS;
						Cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar,255).Value = (_SpfReg1510.COD_CTA != null)?_SpfReg1510.COD_CTA:(object)DBNull.Value;
						// ExecuteScalar returns the first column of the first row, which here is
						// the bigint from the SELECT.
						Object obj = Cmd.ExecuteScalar();

						return  (long)obj;
					}
					catch (Exception e)
					{
						// Any failure during the insert is rethrown as a plain Exception carrying
						// only the inner message text. The original exception is not attached as
						// InnerException.
						throw new Exception("[dbo].[SpfReg1510]DAL - Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}
		}

		#region "CRUD Basico"
		/// <summary>
		/// Returns the row with the given ID, or null when no row has that ID.
		/// </summary>
		public static SpfReg1510 Ler(long SpfReg1510ID)
		{
			SpfReg1510 _SpfReg1510 = new SpfReg1510();
			DataSet ds = new DataSet();

			using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand Cmd = new SqlCommand())
				{
					Cmd.Connection = Conn;
					Cmd.Connection.Open();
					// The match is on ID alone, and TOP 1 limits the result to one row even if
					// several rows matched.
					Cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1510] WHERE [dbo].[SpfReg1510].[ID] = @p_ID";
					Cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1510ID;
					SqlDataAdapter da = new SqlDataAdapter(Cmd);
					da.Fill(ds);
					// Closing here comes before the parse, so the connection is freed even though
					// the using blocks would also dispose it.
					Cmd.Connection.Close();

					// An empty result table means the ID is unknown. Returning null at this point
					// is what Alterar and Excluir test for.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfReg1510 = ParseSpfReg1510(ds.Tables[0].Rows[0]);
				}
			}

			return _SpfReg1510;
		}

		/// <summary>
		/// Overwrites every column of the row whose ID equals _SpfReg1510.ID with the object's
		/// values. A caller should start from a full object, for example one from Ler, or columns
		/// it left unset are written as NULL, zero or empty.
		/// </summary>
		public static bool Alterar(SpfReg1510 _SpfReg1510)
		{
			// The existence check runs on its own connection before the update connection opens.
			// When it finds no row, the method skips to return false.
			if (Ler(_SpfReg1510.ID) != null)
			{
				using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand Cmd = new SqlCommand())
					{
						Cmd.Connection = Conn;
						Cmd.Connection.Open();
						try
						{
							// ID appears only in the WHERE clause, so the primary key itself is
							// never changed.
							Cmd.CommandText = @"UPDATE [dbo].[SpfReg1510]
					SET
						[dbo].[SpfReg1510].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1510].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1510].[HASH] = @p_HASH,
						[dbo].[SpfReg1510].[REG] = @p_REG,
						[dbo].[SpfReg1510].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfReg1510].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfReg1510].[COD_CLASS] = @p_COD_CLASS,
						[dbo].[SpfReg1510].[QTD] = @p_QTD,
						[dbo].[SpfReg1510].[UNID] = @p_UNID,
						[dbo].[SpfReg1510].[VL_ITEM] = @p_VL_ITEM,
						[dbo].[SpfReg1510].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfReg1510].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfReg1510].[CFOP] = @p_CFOP,
						[dbo].[SpfReg1510].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfReg1510].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfReg1510].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfReg1510].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfReg1510].[ALIQ_ST] = @p_ALIQ_ST,
						[dbo].[SpfReg1510].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfReg1510].[IND_REC] = @p_IND_REC,
						[dbo].[SpfReg1510].[COD_PART] = @p_COD_PART,
						[dbo].[SpfReg1510].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfReg1510].[VL_COFIS] = @p_VL_COFIS,
						[dbo].[SpfReg1510].[COD_CTA] = @p_COD_CTA
					WHERE [dbo].[SpfReg1510].[ID] = @p_ID";
						// @p_ID chooses the target row, and the other parameters mirror those of
						// Incluir.
						Cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1510.ID;
						Cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1510.ID_PAI;
						Cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1510.LINHA;
						Cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1510.HASH;
						Cmd.Parameters.Add("@p_REG", SqlDbType.VarChar,4).Value = (_SpfReg1510.REG != null)?_SpfReg1510.REG:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.VarChar,3).Value = (_SpfReg1510.NUM_ITEM != null)?_SpfReg1510.NUM_ITEM:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar,60).Value = (_SpfReg1510.COD_ITEM != null)?_SpfReg1510.COD_ITEM:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_COD_CLASS", SqlDbType.VarChar,4).Value = (_SpfReg1510.COD_CLASS != null)?_SpfReg1510.COD_CLASS:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (!_SpfReg1510.QTD.HasValue)?DBNull.Value:(object)_SpfReg1510.QTD;
						Cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar,6).Value = (_SpfReg1510.UNID != null)?_SpfReg1510.UNID:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_ITEM.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_ITEM;
						Cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_DESC.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_DESC;
						Cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar,3).Value = (_SpfReg1510.CST_ICMS != null)?_SpfReg1510.CST_ICMS:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar,4).Value = (_SpfReg1510.CFOP != null)?_SpfReg1510.CFOP:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_BC_ICMS.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_BC_ICMS;
						Cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (!_SpfReg1510.ALIQ_ICMS.HasValue)?DBNull.Value:(object)_SpfReg1510.ALIQ_ICMS;
						Cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_ICMS.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_ICMS;
						Cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_BC_ICMS_ST.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_BC_ICMS_ST;
						Cmd.Parameters.Add("@p_ALIQ_ST", SqlDbType.Decimal).Value = (!_SpfReg1510.ALIQ_ST.HasValue)?DBNull.Value:(object)_SpfReg1510.ALIQ_ST;
						Cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_ICMS_ST.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_ICMS_ST;
						Cmd.Parameters.Add("@p_IND_REC", SqlDbType.VarChar,1).Value = (_SpfReg1510.IND_REC != null)?_SpfReg1510.IND_REC:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar,60).Value = (_SpfReg1510.COD_PART != null)?_SpfReg1510.COD_PART:(object)DBNull.Value;
						Cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_PIS.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_PIS;
						Cmd.Parameters.Add("@p_VL_COFIS", SqlDbType.Decimal).Value = (!_SpfReg1510.VL_COFIS.HasValue)?DBNull.Value:(object)_SpfReg1510.VL_COFIS;
						Cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar,255).Value = (_SpfReg1510.COD_CTA != null)?_SpfReg1510.COD_CTA:(object)DBNull.Value;

						// ExecuteNonQuery returns the number of rows affected by the UPDATE.
						int i = Cmd.ExecuteNonQuery();

						// The result is true only for exactly one affected row. Zero affected rows
						// gives false.
						return (i==1?true:false);
					}
					catch (Exception e)
					{
						throw new Exception("[dbo].[SpfReg1510]DAL - Falha na alteração no banco. \n" + e.Message);
					}
				}
			}
		}
			// Reached only when Ler found no row for the ID.
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID. It returns false when Ler finds no such row, and
		/// otherwise true only if exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfReg1510ID)
		{
			if (Ler(SpfReg1510ID) != null)
			{
				using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand Cmd = new SqlCommand())
					{
						Cmd.Connection = Conn;
						Cmd.Connection.Open();
						try
						{
							Cmd.CommandText = "DELETE FROM [dbo].[SpfReg1510] WHERE [dbo].[SpfReg1510].[ID] = @p_ID";
							Cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1510ID;
							int i = Cmd.ExecuteNonQuery();
							Cmd.Connection.Close();

							return (i == 1 ? true : false);
						}
						catch (Exception e)
						{
							// As in Alterar, the error is wrapped with the inner message text
							// only.
							throw new Exception("[dbo].[SpfReg1510]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns every row, or the rows picked by whereOrder. That text is appended after a
		/// single space, as-is and not as a parameter, so it must be valid SQL that can follow the
		/// FROM. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" yields "SELECT * FROM
		/// [dbo].[SpfReg1510] WHERE ID_PAI = 5 ORDER BY LINHA".
		/// </summary>
		public static List<SpfReg1510> LerTodos(string whereOrder=null)
		{
			List<SpfReg1510> allrows = new List<SpfReg1510>();
			DataSet ds = new DataSet();

			using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand Cmd = new SqlCommand())
				{
					Cmd.Connection = Conn;
					Cmd.Connection.Open();
					Cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1510]";
					// A null argument leaves the plain SELECT, with no filter and no guaranteed
					// order.
					if (whereOrder != null)
						Cmd.CommandText = Cmd.CommandText + " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(Cmd);
					da.Fill(ds);
					Cmd.Connection.Close();

					// With no matching rows the loop does not run, and an empty list is returned,
					// not null.
					foreach (DataRow r in ds.Tables[0].Rows)
					{
						// Rows go through the same parser as Ler, so the same NULL rules apply to
						// every element.
						SpfReg1510 SpfReg1510 = ParseSpfReg1510(r);
						allrows.Add(SpfReg1510);
					}

					return allrows;
				}
			}
		}

		/// <summary>
		/// Counts every row in the table, with no filter.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand Cmd = new SqlCommand())
				{
					Cmd.Connection = Conn;
					Cmd.Connection.Open();
					Cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1510]";
					// COUNT(*) returns an int in SQL Server, so the boxed value unboxes directly
					// to int.
					int count = (int)Cmd.ExecuteScalar();
					Cmd.Connection.Close();
					return count;
				}
			}
		}
		#endregion
	}
}

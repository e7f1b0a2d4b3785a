/*
 * Maps rows of the SQL Server table [dbo].[SpfRegC321] to SpfRegC321 objects and back, through
 * static methods that create, read, update, delete, list and count rows. Each method opens its own
 * connection from Modelo.Configuracao.RegraNegocio.Conexao and disposes it on exit, so calls share
 * no state. Reads fill a DataSet and pass each row to ParseSpfRegC321. Writes bind each property
 * to a typed parameter, turning null strings and nullable decimals without a value into DBNull.
 * Alterar and Excluir first call Ler, and return false without touching the table when the ID does
 * not exist.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

using FiscalBr.Common;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Holds only static methods and no fields, so nothing is kept between calls.
	/// </summary>
	public class SpfRegC321DAL
	{
		/// <summary>
		/// Builds an SpfRegC321 from one DataRow, which must contain every column read below. The
		/// seven decimal columns stay null when the cell is DBNull; otherwise the cell's text is
		/// parsed with decimal.Parse under the current culture. ID, ID_PAI, LINHA and HASH are
		/// parsed with no null check, so a DBNull in any of them makes long.Parse throw a
		/// FormatException.
		/// </summary>
		public static SpfRegC321 ParseSpfRegC321(System.Data.DataRow row)
		{
			// Every nullable column follows the same pattern: it starts at null and is parsed only
			// when the cell holds a value. For example, a QTD of 2.5 yields 2.5m, while a NULL QTD
			// stays null.
			decimal? QTD;
			QTD = null;
			if (!(row.IsNull("QTD")))
				QTD = decimal.Parse(row["QTD"].ToString());
            decimal? VL_ITEM;
            VL_ITEM = null;
            if (!(row.IsNull("VL_ITEM")))
                VL_ITEM = decimal.Parse(row["VL_ITEM"].ToString());
            decimal? VL_DESC;
            VL_DESC = null;
            if (!(row.IsNull("VL_DESC")))
                VL_DESC = decimal.Parse(row["VL_DESC"].ToString());
            decimal? VL_BC_ICMS;
            VL_BC_ICMS = null;
            if (!(row.IsNull("VL_BC_ICMS")))
                VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
            decimal? VL_ICMS;
            VL_ICMS = null;
            if (!(row.IsNull("VL_ICMS")))
                VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
            decimal? VL_PIS;
            VL_PIS = null;
            if (!(row.IsNull("VL_PIS")))
                VL_PIS = decimal.Parse(row["VL_PIS"].ToString());
            decimal? VL_COFINS;
            VL_COFINS = null;
            if (!(row.IsNull("VL_COFINS")))
                VL_COFINS = decimal.Parse(row["VL_COFINS"].ToString());
            // REG, COD_ITEM and UNID are read with ToString, so a DBNull in those columns does not
            // produce null here.
            SpfRegC321 _SpfRegC321 = new SpfRegC321
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				QTD = QTD,
				UNID = row["UNID"].ToString(),
				VL_ITEM = VL_ITEM,
				VL_DESC = VL_DESC,
				VL_BC_ICMS = VL_BC_ICMS,
				VL_ICMS = VL_ICMS,
				VL_PIS = VL_PIS,
				VL_COFINS = VL_COFINS,
			};
			return _SpfRegC321;
		}//Fim do ParseSpfRegC321
	
		/// <summary>
		/// Inserts the object as a new row and returns the ID the database generated; the object's
		/// own ID is not sent and is not updated.
		/// </summary>
		public static long Incluir(SpfRegC321  _SpfRegC321)
		{
			using (SqlConnection objCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand objCmd = new SqlCommand())
			{
				objCmd.Connection = objCon;
				objCmd.Connection.Open();
				try
				{
					// ID is left out of the column list so the table supplies it. The trailing
					// SELECT converts scope_identity() to bigint, which is what lets the result of
					// ExecuteScalar be unboxed as long.
					objCmd.CommandText = @"INSERT INTO [dbo].[SpfRegC321]
(
    [dbo].[SpfRegC321].[ID_PAI],
    [dbo].[SpfRegC321].[LINHA],
    [dbo].[SpfRegC321].[HASH],
    [dbo].[SpfRegC321].[REG],
    [dbo].[SpfRegC321].[COD_ITEM],
    [dbo].[SpfRegC321].[QTD],
    [dbo].[SpfRegC321].[UNID],
    [dbo].[SpfRegC321].[VL_ITEM],
    [dbo].[SpfRegC321].[VL_DESC],
    [dbo].[SpfRegC321].[VL_BC_ICMS],
    [dbo].[SpfRegC321].[VL_ICMS],
    [dbo].[SpfRegC321].[VL_PIS],
    [dbo].[SpfRegC321].[VL_COFINS]
)
 VALUES
(
    @p_ID_PAI,
    @p_LINHA,
    @p_HASH,
    @p_REG,
    @p_COD_ITEM,
    @p_QTD,
    @p_UNID,
    @p_VL_ITEM,
    @p_VL_DESC,
    @p_VL_BC_ICMS,
    @p_VL_ICMS,
    @p_VL_PIS,
    @p_VL_COFINS
)
;SELECT CONVERT(bigint, scope_identity())";
					objCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC321.ID_PAI;
					objCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC321.LINHA;
					objCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC321.HASH;
					// The text parameters are typed NVarChar with lengths 4, 60 and 6. A null
					// string, or a nullable decimal with no value, is sent as DBNull so that the
					// column stores NULL.
					objCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC321.REG != null ? _SpfRegC321.REG : (object)DBNull.Value;
					objCmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = _SpfRegC321.COD_ITEM != null ? _SpfRegC321.COD_ITEM : (object)DBNull.Value;
					objCmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (!_SpfRegC321.QTD.HasValue)? System.DBNull.Value : (object)_SpfRegC321.QTD;
					objCmd.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = _SpfRegC321.UNID != null ? _SpfRegC321.UNID : (object)DBNull.Value;
					objCmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_ITEM.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_ITEM;
					objCmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_DESC.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_DESC;
					objCmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_BC_ICMS.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_BC_ICMS;
					objCmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_ICMS.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_ICMS;
					objCmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_PIS.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_PIS;
					objCmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_COFINS.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_COFINS;
					
					object idRetorno = objCmd.ExecuteScalar();
					return (long)idRetorno;
				}
				catch (Exception ex)
				{
					// Any failure while binding or executing is rethrown as a plain Exception
					// whose text carries the table name and the original message.
					throw new System.Exception("[dbo].[SpfRegC321]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			} //fim using
		}//Fim do Incluir

		/// <summary>
		/// Returns the row with the given ID, parsed by ParseSpfRegC321, or null when no row
		/// matches; TOP 1 keeps at most one row in the result.
		/// </summary>
		public static SpfRegC321 Ler(long SpfRegC321ID)
		{
			SpfRegC321 _SpfRegC321 = new SpfRegC321();
			DataSet ds = new DataSet();
			using (SqlConnection objCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand objCmd = new SqlCommand())
			{
				objCmd.Connection = objCon;
				objCmd.Connection.Open();
				objCmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC321] WHERE [dbo].[SpfRegC321].[ID] = @p_ID";
				objCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC321ID;
				SqlDataAdapter adpDefault = new SqlDataAdapter(objCmd);
				adpDefault.Fill(ds);
				objCmd.Connection.Close();
				if (ds.Tables[0].Rows.Count == 0)
					return null;
				_SpfRegC321 = ParseSpfRegC321(ds.Tables[0].Rows[0]);
				return _SpfRegC321;
			} //fim using
		}//Fim do Ler

		/// <summary>
		/// Overwrites every column except ID in the row whose ID matches the object's ID. Returns
		/// false when Ler finds no such row; otherwise it returns true only if the UPDATE reports
		/// exactly one affected row. The existence check and the update run on separate
		/// connections.
		/// </summary>
		public static bool Alterar(SpfRegC321  _SpfRegC321)
		{
			if (SpfRegC321DAL.Ler(_SpfRegC321.ID) != null)
			{
				using (SqlConnection objCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (SqlCommand objCmd = new SqlCommand())
				{
					objCmd.Connection = objCon;
					objCmd.Connection.Open();
					try
					{
						objCmd.CommandText = @"UPDATE [dbo].[SpfRegC321]
SET
    [dbo].[SpfRegC321].[ID_PAI] = @p_ID_PAI,
    [dbo].[SpfRegC321].[LINHA] = @p_LINHA,
    [dbo].[SpfRegC321].[HASH] = @p_HASH,
    [dbo].[SpfRegC321].[REG] = @p_REG,
    [dbo].[SpfRegC321].[COD_ITEM] = @p_COD_ITEM,
    [dbo].[SpfRegC321].[QTD] = @p_QTD,
    [dbo].[SpfRegC321].[UNID] = @p_UNID,
    [dbo].[SpfRegC321].[VL_ITEM] = @p_VL_ITEM,
    [dbo].[SpfRegC321].[VL_DESC] = @p_VL_DESC,
    [dbo].[SpfRegC321].[VL_BC_ICMS] = @p_VL_BC_ICMS,
    [dbo].[SpfRegC321].[VL_ICMS] = @p_VL_ICMS,
    [dbo].[SpfRegC321].[VL_PIS] = @p_VL_PIS,
    [dbo].[SpfRegC321].[VL_COFINS] = @p_VL_COFINS
WHERE [dbo].[SpfRegC321].[ID] = @p_ID";
						objCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC321.ID;
						objCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC321.ID_PAI;
						objCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC321.LINHA;
						objCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC321.HASH;
						objCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC321.REG != null ? _SpfRegC321.REG : (object)DBNull.Value;
						objCmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = _SpfRegC321.COD_ITEM != null ? _SpfRegC321.COD_ITEM : (object)DBNull.Value;
						objCmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (!_SpfRegC321.QTD.HasValue)? System.DBNull.Value : (object)_SpfRegC321.QTD;
						objCmd.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = _SpfRegC321.UNID != null ? _SpfRegC321.UNID : (object)DBNull.Value;
						objCmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_ITEM.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_ITEM;
						objCmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_DESC.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_DESC;
						objCmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_BC_ICMS.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_BC_ICMS;
						objCmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_ICMS.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_ICMS;
						objCmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_PIS.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_PIS;
						objCmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (!_SpfRegC321.VL_COFINS.HasValue)? System.DBNull.Value : (object)_SpfRegC321.VL_COFINS;
						
						int regAfetados = objCmd.ExecuteNonQuery();
						// For example, 1 affected row gives true, while 0 gives false, as happens
						// when the row is deleted between the check and the update.
						return (regAfetados == 1);
					}
					catch (Exception ex)
					{
						throw new System.Exception("[dbo].[SpfRegC321]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				} //fim using
			}//fim if
			return false;
		}//Fim do Alterar

		/// <summary>
		/// Deletes the row with the given ID. Returns false if Ler finds no such row; otherwise it
		/// returns true only when exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfRegC321ID)
		{
			if (SpfRegC321DAL.Ler(SpfRegC321ID) != null)
			{
				using (SqlConnection objCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (SqlCommand objCmd = new SqlCommand())
				{
					objCmd.Connection = objCon;
					objCmd.Connection.Open();
					try
					{
						objCmd.CommandText = "DELETE FROM [dbo].[SpfRegC321] WHERE [dbo].[SpfRegC321].[ID] = @p_ID";
						objCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC321ID;
						int regAfetados = objCmd.ExecuteNonQuery();
						objCon.Close();
						return (regAfetados == 1);
					}
					catch (Exception ex)
					{
						throw new System.Exception("[dbo].[SpfRegC321]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				} //fim using
			}//fim if
			return false;
		}//Fim do Excluir

		/// <summary>
		/// Returns every selected row as an SpfRegC321, or an empty list when none match.
		/// whereOrder is appended as raw SQL after one space, so it must be a complete clause. For
		/// example, "WHERE ID_PAI = 7 ORDER BY LINHA" runs SELECT * FROM [dbo].[SpfRegC321] WHERE
		/// ID_PAI = 7 ORDER BY LINHA.
		/// </summary>
		public static List<SpfRegC321> LerTodos(string whereOrder = null)
		{
			List<SpfRegC321> ret = new List<SpfRegC321>();
			DataSet ds = new DataSet();
			using (SqlConnection objCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand objCmd = new SqlCommand())
			{
				objCmd.Connection = objCon;
				objCmd.Connection.Open();
				objCmd.CommandText = "SELECT * FROM [dbo].[SpfRegC321]";
				if (whereOrder != null)
					objCmd.CommandText += " " + whereOrder;
				SqlDataAdapter adpDefault = new SqlDataAdapter(objCmd);
				adpDefault.Fill(ds);
				objCmd.Connection.Close();
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					var item = ParseSpfRegC321(row);
					ret.Add(item);
				}
				return ret;
			} //fim using
		}//Fim do LerTodos

		/// <summary>
		/// Returns the number of rows in the table; SQL Server's COUNT(*) yields an int, so the
		/// scalar unboxes directly to int.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection objCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand objCmd = new SqlCommand())
			{
				objCmd.Connection = objCon;
				objCmd.Connection.Open();
				objCmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC321]";
				int ret = (int)objCmd.ExecuteScalar();
				objCmd.Connection.Close();
				return ret;
			} //fim using
		}//Fim do LerCount


	} //class
} //namespace

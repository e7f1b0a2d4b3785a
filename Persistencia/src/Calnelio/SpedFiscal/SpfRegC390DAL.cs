/*
 * Maps rows of the dbo.SpfRegC390 table to SpfRegC390 objects and back, and runs insert, read by
 * ID, update, delete, full listing and count against SQL Server. Objects are built either from a
 * parsed RegistroC390 record through the constructor or from a DataRow through ParseSpfRegC390,
 * which Ler and LerTodos both use. Every DAL method opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao, and Alterar and Excluir first call Ler, so an unknown
 * ID returns false without running the write. Errors raised inside the write blocks are rethrown
 * as a plain Exception carrying the table prefix and the original message only.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC390
    {
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string CST_ICMS { get; set; }
		public string CFOP { get; set; }
		public decimal? ALIQ_ICMS { get; set; }
		public decimal? VL_OPR { get; set; }
		public decimal? VL_BC_ICMS { get; set; }
		public decimal? VL_ICMS { get; set; }
		public decimal? VL_RED_BC { get; set; }
		public string COD_OBS { get; set; }
		
		
		public SpfRegC390(){}
		/// <summary>
		/// ID stays 0 here because Incluir never sends it and returns the value the database
		/// generated instead. Each numeric field passes through Convert.ToDecimal, which returns a
		/// plain decimal, so objects built this way never hold null amounts.
		/// </summary>
		public SpfRegC390(FiscalBr.EFDFiscal.BlocoC.RegistroC390 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			CST_ICMS = Convert.ToString(spedObj.CstIcms);
			CFOP = Convert.ToString(spedObj.Cfop);
			ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
			VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
			VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
			COD_OBS = Convert.ToString(spedObj.CodObs);
		}
	}

	public class SpfRegC390DAL
	{
		/// <summary>
		/// Nullable decimal columns map DBNull to null, while text columns use ToString, which
		/// turns DBNull into an empty string, so a NULL text column read here is written back as an
		/// empty string by Incluir or Alterar. A NULL in ID, ID_PAI, LINHA or HASH makes long.Parse
		/// throw.
		/// </summary>
		public static SpfRegC390 ParseSpfRegC390(DataRow row)
		{
			decimal? ALIQ_ICMS = null;
			if(!row.IsNull("ALIQ_ICMS")) ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
			
			decimal? VL_OPR = null;
			if(!row.IsNull("VL_OPR")) VL_OPR = decimal.Parse(row["VL_OPR"].ToString());
			
			decimal? VL_BC_ICMS = null;
			if(!row.IsNull("VL_BC_ICMS")) VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			
			decimal? VL_ICMS = null;
			if(!row.IsNull("VL_ICMS")) VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			
			decimal? VL_RED_BC = null;
			if(!row.IsNull("VL_RED_BC")) VL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());
			
			var _SpfRegC390 = new SpfRegC390
	        {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				ALIQ_ICMS = ALIQ_ICMS,
				VL_OPR = VL_OPR,
				VL_BC_ICMS = VL_BC_ICMS,
				VL_ICMS = VL_ICMS,
				VL_RED_BC = VL_RED_BC,
				COD_OBS = row["COD_OBS"].ToString()
			};
			
	        return _SpfRegC390;
        }

		/// <summary>
		/// Returns the new ID: the batch runs the INSERT and then SELECT CONVERT(bigint,
		/// scope_identity()), whose value ExecuteScalar returns and the code casts to long. The
		/// passed object's ID is not updated, so a caller that later uses Alterar must copy the
		/// returned value into it.
		/// </summary>
		public static long Incluir(SpfRegC390 _SpfRegC390)
		{
	        using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
	        {
	            using (var cmd = new SqlCommand())
	            {
	                cmd.Connection = conn;
	                cmd.Connection.Open();
	                try
	                {
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC390]
					(
						[dbo].[SpfRegC390].[ID_PAI],
						[dbo].[SpfRegC390].[LINHA],
						[dbo].[SpfRegC390].[HASH],
						[dbo].[SpfRegC390].[REG],
						[dbo].[SpfRegC390].[CST_ICMS],
						[dbo].[SpfRegC390].[CFOP],
						[dbo].[SpfRegC390].[ALIQ_ICMS],
						[dbo].[SpfRegC390].[VL_OPR],
						[dbo].[SpfRegC390].[VL_BC_ICMS],
						[dbo].[SpfRegC390].[VL_ICMS],
						[dbo].[SpfRegC390].[VL_RED_BC],
						[dbo].[SpfRegC390].[COD_OBS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_OPR,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_RED_BC,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC390.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC390.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC390.HASH;
						// The size given for each NVarChar parameter caps the length sent, e.g. a
						// five-character REG goes out as its first four characters.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC390.REG ?? (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = _SpfRegC390.CST_ICMS ?? (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = _SpfRegC390.CFOP ?? (object)System.DBNull.Value;
						// A null nullable decimal must become DBNull.Value for SQL NULL to be
						// sent; otherwise the boxed value is passed, with no precision or scale
						// set on the parameter.
						cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegC390.ALIQ_ICMS == null ? (object)System.DBNull.Value : _SpfRegC390.ALIQ_ICMS;
						cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegC390.VL_OPR == null ? (object)System.DBNull.Value : _SpfRegC390.VL_OPR;
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC390.VL_BC_ICMS == null ? (object)System.DBNull.Value : _SpfRegC390.VL_BC_ICMS;
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC390.VL_ICMS == null ? (object)System.DBNull.Value : _SpfRegC390.VL_ICMS;
						cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegC390.VL_RED_BC == null ? (object)System.DBNull.Value : _SpfRegC390.VL_RED_BC;
						cmd.Parameters.Add("@p_COD_OBS", SqlDbType.NVarChar, 6).Value = _SpfRegC390.COD_OBS ?? (object)System.DBNull.Value;
						
						var result = cmd.ExecuteScalar();
		                return (long)result;
					}
					catch (Exception ex)
					{
						// Only the original message is kept, not its type or stack trace.
						var mensagemErro = "[dbo].[SpfRegC390]DAL - Falha na inclusão no banco. \n" + ex.Message;
						throw new System.Exception(mensagemErro);
					}
				}
	        }
		}
		
		/// <summary>
		/// Returns null when no row has the given ID; the object created at the start is replaced
		/// by the parsed row and never returned empty.
		/// </summary>
		public static SpfRegC390 Ler(long SpfRegC390ID)
		{
			var _SpfRegC390 = new SpfRegC390();
			var ds = new DataSet();

	        using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
	        {
	            using (var cmd = new SqlCommand())
	            {
	                cmd.Connection = conn;
	                cmd.Connection.Open();
	                cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC390] WHERE [dbo].[SpfRegC390].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC390ID;
					var obj = new SqlDataAdapter(cmd);
                	obj.Fill(ds);
	                cmd.Connection.Close();
	                if(ds.Tables[0].Rows.Count == 0) return null;
	                _SpfRegC390 = ParseSpfRegC390(ds.Tables[0].Rows[0]);
				}
			}
			return _SpfRegC390;
		}

		/// <summary>
		/// Returns true only when the UPDATE reports exactly one affected row. The preceding Ler
		/// opens and closes its own connection, so the existence check and the update are separate
		/// round trips.
		/// </summary>
		public static bool Alterar(SpfRegC390 _SpfRegC390)
		{
			if(Ler(_SpfRegC390.ID) != null)
	        {
				using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC390]
					SET
						[dbo].[SpfRegC390].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC390].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC390].[HASH] = @p_HASH,
						[dbo].[SpfRegC390].[REG] = @p_REG,
						[dbo].[SpfRegC390].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC390].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC390].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC390].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegC390].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC390].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC390].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegC390].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegC390].[ID] = @p_ID";
							// Every column except ID is overwritten, so fields left unset on the
							// object are written back as null, 0 or empty.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC390.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC390.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC390.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC390.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC390.REG ?? (object)System.DBNull.Value;
							cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = _SpfRegC390.CST_ICMS ?? (object)System.DBNull.Value;
							cmd.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = _SpfRegC390.CFOP ?? (object)System.DBNull.Value;
							cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegC390.ALIQ_ICMS == null ? (object)System.DBNull.Value : _SpfRegC390.ALIQ_ICMS;
							cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegC390.VL_OPR == null ? (object)System.DBNull.Value : _SpfRegC390.VL_OPR;
							cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC390.VL_BC_ICMS == null ? (object)System.DBNull.Value : _SpfRegC390.VL_BC_ICMS;
							cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC390.VL_ICMS == null ? (object)System.DBNull.Value : _SpfRegC390.VL_ICMS;
							cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegC390.VL_RED_BC == null ? (object)System.DBNull.Value : _SpfRegC390.VL_RED_BC;
							cmd.Parameters.Add("@p_COD_OBS", SqlDbType.NVarChar, 6).Value = _SpfRegC390.COD_OBS ?? (object)System.DBNull.Value;
							
							int row = cmd.ExecuteNonQuery();
							return (row == 1 ? true : false);
						}
						catch (Exception ex)
						{
							var mensagemErro = "[dbo].[SpfRegC390]DAL - Falha na alteração no banco. \n" + ex.Message;
							throw new System.Exception(mensagemErro);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns false when Ler finds no row; otherwise true only when exactly one row is
		/// deleted.
		/// </summary>
		public static bool Excluir(long SpfRegC390ID)
		{
			if(Ler(SpfRegC390ID) != null)
	        {
				using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC390] WHERE [dbo].[SpfRegC390].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC390ID;
							
							int row = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (row == 1 ? true : false);
						}
						catch (Exception ex)
						{
							var mensagemErro = "[dbo].[SpfRegC390]DAL - Falha na alteração no banco. \n" + ex.Message;
							throw new System.Exception(mensagemErro);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// whereOrder is appended verbatim after a space, so it must be complete SQL clause text;
		/// for example "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfRegC390]
		/// WHERE ID_PAI = 5 ORDER BY LINHA. A table or filter with no rows gives an empty list, not
		/// null.
		/// </summary>
		public static System.Collections.Generic.List<SpfRegC390> LerTodos(string whereOrder = null)
		{
			var ds = new DataSet();
			System.Collections.Generic.List<SpfRegC390> List = new System.Collections.Generic.List<SpfRegC390>();
	        using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
	        {
	            using (var cmd = new SqlCommand())
	            {
	                cmd.Connection = conn;
	                cmd.Connection.Open();
	                cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC390]";
	                if(whereOrder != null)
	                    cmd.CommandText += " " + whereOrder;
					var obj = new SqlDataAdapter(cmd);
                	obj.Fill(ds);
	                cmd.Connection.Close();
	                foreach (DataRow row in ds.Tables[0].Rows)
		            {
		                List.Add(ParseSpfRegC390(row));
		            }
	                return List;
				}
			}
		}

		/// <summary>
		/// COUNT(*) returns an SQL int, which is why the scalar is cast straight to int.
		/// </summary>
		public static int LerCount()
		{
			int retorno = 0;
	        using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
	        {
	            using (var cmd = new SqlCommand())
	            {
	                cmd.Connection = conn;
	                cmd.Connection.Open();
	                cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC390]";
	                retorno = (int)cmd.ExecuteScalar();
	                cmd.Connection.Close();
				}
			}
			return retorno;
		}
	}
}

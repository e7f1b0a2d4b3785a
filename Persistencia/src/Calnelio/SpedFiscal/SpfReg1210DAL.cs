/*
 * Maps rows of the SpfReg1210 table to SpfReg1210 objects and back through static insert, read,
 * update, delete, list and count methods over SQL Server. Each method opens its own connection
 * from Modelo.Configuracao.RegraNegocio.Conexao and disposes it on return, so no state is shared
 * between calls. ParseSpfReg1210 is the single row-to-object conversion used by Ler and LerTodos.
 * Alterar and Excluir call Ler first to confirm the row exists before writing. Insert, update and
 * delete failures are rethrown as a plain Exception with a table-specific prefix and the original
 * message.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1210DAL
	{
		/// <summary>
		/// Converts every value through ToString and then Parse. ID, ID_PAI, LINHA and HASH must be
		/// non-null, since long.Parse throws on the empty text that a DBNull yields. NULL string
		/// columns come back as empty strings rather than null.
		/// </summary>
		public static SpfReg1210 ParseSpfReg1210(DataRow row)
		{
			decimal? _VL_CRED_UTIL = null;
			// VL_CRED_UTIL is the only column mapped to a nullable value, so a NULL stays null
			// instead of reaching decimal.Parse.
			if(!(row["VL_CRED_UTIL"] is System.DBNull)) { _VL_CRED_UTIL = decimal.Parse(row["VL_CRED_UTIL"].ToString()); };
			SpfReg1210 _SpfReg1210 = new SpfReg1210
					    {
					    	ID = long.Parse(row["ID"].ToString()),
					    	ID_PAI = long.Parse(row["ID_PAI"].ToString()),
					    	LINHA = long.Parse(row["LINHA"].ToString()),
					    	HASH = long.Parse(row["HASH"].ToString()),
					    	REG = row["REG"].ToString(),
					    	TIPO_UTIL = row["TIPO_UTIL"].ToString(),
					    	NR_DOC = row["NR_DOC"].ToString(),
					    	VL_CRED_UTIL = _VL_CRED_UTIL,
					    	CHV_DOCE = row["CHV_DOCE"].ToString(),
					    };
			return _SpfReg1210;
		}
		
		/// <summary>
		/// Returns the identity generated for the new row. The ID property of the argument is
		/// neither sent nor updated, so callers must keep the returned value.
		/// </summary>
		public static Int64 Incluir(SpfReg1210 _SpfReg1210)
		{
			using (SqlConnection conection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conection;
					command.Connection.Open();
					
					try
					{
						// The trailing SELECT runs in the same batch, so scope_identity returns
						// the identity created by this INSERT. It is converted to bigint to match
						// the Int64 cast on the ExecuteScalar result.
						command.CommandText =   @"INSERT INTO [dbo].[SpfReg1210]
											(
												[dbo].[SpfReg1210].[ID_PAI],
												[dbo].[SpfReg1210].[LINHA],
												[dbo].[SpfReg1210].[HASH],
												[dbo].[SpfReg1210].[REG],
												[dbo].[SpfReg1210].[TIPO_UTIL],
												[dbo].[SpfReg1210].[NR_DOC],
												[dbo].[SpfReg1210].[VL_CRED_UTIL],
												[dbo].[SpfReg1210].[CHV_DOCE]
											)
											VALUES
											(
												@p_ID_PAI,
												@p_LINHA,
												@p_HASH,
												@p_REG,
												@p_TIPO_UTIL,
												@p_NR_DOC,
												@p_VL_CRED_UTIL,
												@p_CHV_DOCE
											);
											SELECT CONVERT(bigint, scope_identity())";
						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1210.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1210.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1210.HASH;
						// Null strings are sent as DBNull because a parameter whose Value is null
						// counts as not supplied, and the command would fail.
						command.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1210.REG ?? (object)DBNull.Value;
						command.Parameters.Add("@p_TIPO_UTIL", SqlDbType.NVarChar, 4).Value = _SpfReg1210.TIPO_UTIL ?? (object)DBNull.Value;
						command.Parameters.Add("@p_NR_DOC", SqlDbType.NVarChar, 255).Value = _SpfReg1210.NR_DOC ?? (object)DBNull.Value;
						command.Parameters.Add("@p_VL_CRED_UTIL", SqlDbType.Decimal).Value = (!_SpfReg1210.VL_CRED_UTIL.HasValue) ? (object)DBNull.Value : _SpfReg1210.VL_CRED_UTIL;
						command.Parameters.Add("@p_CHV_DOCE", SqlDbType.NVarChar, 44).Value = _SpfReg1210.CHV_DOCE ?? (object)DBNull.Value;
						return (Int64)command.ExecuteScalar();
					}
					catch(Exception ex)
					{
						// The new exception keeps only the original message, not the inner
						// exception or its type.
						throw new Exception("[dbo].[SpfReg1210]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns null when no row has the given ID; otherwise returns the first matching row,
		/// converted by ParseSpfReg1210.
		/// </summary>
		public static SpfReg1210 Ler(Int64 SpfReg1210ID)
		{
			SpfReg1210 _SpfReg1210 = new SpfReg1210();
			DataSet SpfReg1210DataSet = new DataSet();
			using (SqlConnection conection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conection;
					command.Connection.Open();
					
					command.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1210] WHERE [dbo].[SpfReg1210].[ID] = @p_ID";
					
					command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1210ID;
					
					SqlDataAdapter SpfReg1210DataAdapter = new SqlDataAdapter(command);
					SpfReg1210DataAdapter.Fill(SpfReg1210DataSet);
					// The rows are already copied into the DataSet, so the connection can be
					// closed before parsing.
					command.Connection.Close();
					
					if(SpfReg1210DataSet.Tables[0].Rows.Count == 0)
					{
						return null;
					}
					//Zero ou Um Item
					_SpfReg1210 = ParseSpfReg1210(SpfReg1210DataSet.Tables[0].Rows[0]);
					
					return _SpfReg1210;
				}
			}
		}
		
		/// <summary>
		/// Returns false without touching the table when Ler finds no row with this ID. The check
		/// and the update use separate connections, so a row removed in between also yields false,
		/// because no row is affected.
		/// </summary>
		public static bool Alterar(SpfReg1210 _SpfReg1210)
		{
			if(Ler(_SpfReg1210.ID) == null)
			{
				return false;
			}
			using (SqlConnection conection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conection;
					command.Connection.Open();
					
					try
					{
						command.CommandText =   @"UPDATE [dbo].[SpfReg1210]
											SET
												[dbo].[SpfReg1210].[ID_PAI] = @p_ID_PAI,
												[dbo].[SpfReg1210].[LINHA] = @p_LINHA,
												[dbo].[SpfReg1210].[HASH] = @p_HASH,
												[dbo].[SpfReg1210].[REG] = @p_REG,
												[dbo].[SpfReg1210].[TIPO_UTIL] = @p_TIPO_UTIL,
												[dbo].[SpfReg1210].[NR_DOC] = @p_NR_DOC,
												[dbo].[SpfReg1210].[VL_CRED_UTIL] = @p_VL_CRED_UTIL,
												[dbo].[SpfReg1210].[CHV_DOCE] = @p_CHV_DOCE
											WHERE [dbo].[SpfReg1210].[ID] = @p_ID";
						command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1210.ID;
						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1210.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1210.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1210.HASH;
						command.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1210.REG ?? (object)DBNull.Value;
						command.Parameters.Add("@p_TIPO_UTIL", SqlDbType.NVarChar, 4).Value = _SpfReg1210.TIPO_UTIL ?? (object)DBNull.Value;
						command.Parameters.Add("@p_NR_DOC", SqlDbType.NVarChar, 255).Value = _SpfReg1210.NR_DOC ?? (object)DBNull.Value;
						command.Parameters.Add("@p_VL_CRED_UTIL", SqlDbType.Decimal).Value = (!_SpfReg1210.VL_CRED_UTIL.HasValue) ? (object)DBNull.Value : _SpfReg1210.VL_CRED_UTIL;
						command.Parameters.Add("@p_CHV_DOCE", SqlDbType.NVarChar, 44).Value = _SpfReg1210.CHV_DOCE ?? (object)DBNull.Value;
						int LinhasAfetadas = command.ExecuteNonQuery();
						return LinhasAfetadas == 1;
					}
					catch(Exception ex)
					{
						throw new Exception("[dbo].[SpfReg1210]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// Uses the same existence check as Alterar, then deletes by ID and reports whether exactly
		/// one row was removed.
		/// </summary>
		public static bool Excluir(Int64 SpfReg1210ID)
		{
			if(Ler(SpfReg1210ID) == null)
			{
				return false;
			}
			using (SqlConnection conection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conection;
					command.Connection.Open();
					
					try
					{
						command.CommandText = @"DELETE FROM [dbo].[SpfReg1210] WHERE [dbo].[SpfReg1210].[ID] = @p_ID";
						command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1210ID;
						int LinhasAfetadas = command.ExecuteNonQuery();
						command.Connection.Close();
						return LinhasAfetadas == 1;
					}
					catch(Exception ex)
					{
						throw new Exception("[dbo].[SpfReg1210]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// whereOrder is appended verbatim after a space, so it must be a complete SQL clause such
		/// as a WHERE or ORDER BY. A null whereOrder returns every row, and when nothing matches
		/// the result is an empty list.
		/// </summary>
		public static List<SpfReg1210> LerTodos(string whereOrder = null)
		{
			List<SpfReg1210> _listSpfReg1210 = new List<SpfReg1210>();
			DataSet SpfReg1210DataSet = new DataSet();
			using (SqlConnection conection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conection;
					command.Connection.Open();
					
					command.CommandText = "SELECT * FROM [dbo].[SpfReg1210]";
					if(whereOrder != null)
						command.CommandText += " " + whereOrder;
					
					SqlDataAdapter SpfReg1210DataAdapter = new SqlDataAdapter(command);
					SpfReg1210DataAdapter.Fill(SpfReg1210DataSet);
					command.Connection.Close();
					
					foreach (DataRow row in SpfReg1210DataSet.Tables[0].Rows)
					{
						_listSpfReg1210.Add(ParseSpfReg1210(row));
					}
					
					return _listSpfReg1210;
				}
			}
		}
		
		/// <summary>
		/// COUNT(*) yields an int in SQL Server, which is why the scalar is cast to int rather than
		/// Int64.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conection;
					command.Connection.Open();
					command.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1210]";
					int _ContSpfReg1210 = (int)command.ExecuteScalar();
					command.Connection.Close();
					
					return _ContSpfReg1210;
				}
			}
		}
	}
}

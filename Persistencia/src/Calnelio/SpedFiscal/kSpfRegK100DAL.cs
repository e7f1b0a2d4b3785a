using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
namespace Persistencia.Calnelio.SpedFiscal; public class SpfRegK100DAL { public static SpfRegK100 ParseSpfRegK100 (DataRow row) { DateTime? dt_ini = null ; if (!row.IsNull("DT_INI" )) dt_ini = DateTime.Parse (row["DT_INI" ].ToString()); DateTime? dt_fin = null ; if (!row.IsNull("DT_FIN" )) dt_fin = DateTime.Parse (row["DT_FIN" ].ToString()); SpfRegK100 ret = new () { ID = long.Parse (row["ID"].ToString()), ID_PAI = long.Parse (row["ID_PAI"].ToString()), LINHA = long.Parse (row["LINHA"].ToString()), HASH = long.Parse (row["HASH"].ToString()), REG = row["REG"].ToString(), DT_INI = dt_ini, DT_FIN = dt_fin }; return ret; } public static long Incluir (SpfRegK100 _SpfRegK100) { using (SqlConnection con = new SqlConnection (RegraNegocio.Conexao)) using (SqlCommand cmd = new SqlCommand()) { cmd.Connection = con; cmd.Connection.Open (); try { cmd.CommandText = @"INSERT INTO [dbo].[SpfRegK100] (
						[dbo].[SpfRegK100].[ID_PAI],
						[dbo].[SpfRegK100].[LINHA],
						[dbo].[SpfRegK100].[HASH],
						[dbo].[SpfRegK100].[REG],
						[dbo].[SpfRegK100].[DT_INI],
						[dbo].[SpfRegK100].[DT_FIN]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_INI,
						@p_DT_FIN
					);
					SELECT CONVERT(bigint, scope_identity())"; cmd.Parameters.Add ("@p_ID_PAI" , SqlDbType.BigInt).Value = _SpfRegK100.ID_PAI; cmd.Parameters.Add ("@p_LINHA" , SqlDbType.BigInt).Value = _SpfRegK100.LINHA; cmd.Parameters.Add ("@p_HASH" , SqlDbType.BigInt).Value = _SpfRegK100.HASH; cmd.Parameters.Add ("@p_REG" , SqlDbType.VarChar, 4).Value = _SpfRegK100.REG ?? (object)DBNull.Value; cmd.Parameters.Add ("@p_DT_INI" , SqlDbType.DateTime).Value = (_SpfRegK100.DT_INI==null)?DBNull.Value:_SpfRegK100.DT_INI; cmd.Parameters.Add ("@p_DT_FIN" , SqlDbType.DateTime).Value = (_SpfRegK100.DT_FIN==null)?DBNull.Value:_SpfRegK100.DT_FIN; Object returnObj = cmd.ExecuteScalar (); return (long)returnObj; } catch (Exception ex) { throw new Exception ("[dbo].[SpfRegK100]DAL - Falha na inclusão no banco. \n" + ex.Message); } } } public static SpfRegK100 Ler (long SpfRegK100ID) { SpfRegK100 _SpfRegK100 = new (); DataSet ds = new DataSet(); using (SqlConnection con = new SqlConnection (RegraNegocio.Conexao)) using (SqlCommand cmd = new SqlCommand()) { cmd.Connection = con; cmd.Connection.Open (); cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK100] WHERE [dbo].[SpfRegK100].[ID] = @p_ID"; cmd.Parameters.Add ("@p_ID" , SqlDbType.BigInt).Value = SpfRegK100ID; SqlDataAdapter da = new SqlDataAdapter (cmd); da.Fill (ds); cmd.Connection.Close (); if (ds.Tables[0].Rows.Count == 0) return null ; _SpfRegK100 = SpfRegK100DAL.ParseSpfRegK100 (ds.Tables[0].Rows[0]); return _SpfRegK100; } } public static bool Alterar (SpfRegK100 _SpfRegK100) { if(SpfRegK100DAL.Ler(_SpfRegK100.ID) != null) { using (SqlConnection con = new SqlConnection (RegraNegocio.Conexao)) using (SqlCommand cmd = new SqlCommand()) { cmd.Connection = con; cmd.Connection.Open (); try { cmd.CommandText = @"UPDATE [dbo].[SpfRegK100]
					SET
						[dbo].[SpfRegK100].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK100].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK100].[HASH] = @p_HASH,
						[dbo].[SpfRegK100].[REG] = @p_REG,
						[dbo].[SpfRegK100].[DT_INI] = @p_DT_INI,
						[dbo].[SpfRegK100].[DT_FIN] = @p_DT_FIN
					WHERE [dbo].[SpfRegK100].[ID] = @p_ID"; cmd.Parameters.Add ("@p_ID" , SqlDbType.BigInt).Value = _SpfRegK100.ID; cmd.Parameters.Add ("@p_ID_PAI" , SqlDbType.BigInt).Value = _SpfRegK100.ID_PAI; cmd.Parameters.Add ("@p_LINHA" , SqlDbType.BigInt).Value = _SpfRegK100.LINHA; cmd.Parameters.Add ("@p_HASH" , SqlDbType.BigInt).Value = _SpfRegK100.HASH; cmd.Parameters.Add ("@p_REG" , SqlDbType.VarChar, 4).Value = _SpfRegK100.REG ?? (object)DBNull.Value; cmd.Parameters.Add ("@p_DT_INI" , SqlDbType.DateTime).Value = (_SpfRegK100.DT_INI==null)?DBNull.Value:_SpfRegK100.DT_INI; cmd.Parameters.Add ("@p_DT_FIN" , SqlDbType.DateTime).Value = (_SpfRegK100.DT_FIN==null)?DBNull.Value:_SpfRegK100.DT_FIN; int rowsAffected = cmd.ExecuteNonQuery (); return(rowsAffected == 1) ? true : false; } catch (Exception ex) { throw new Exception ("[dbo].[SpfRegK100]DAL - Falha na alteração no banco. \n" + ex.Message); } } } return false; } public static bool Excluir (long SpfRegK100ID) { if (SpfRegK100DAL.Ler(SpfRegK100ID) != null) { using (SqlConnection con = new SqlConnection (RegraNegocio.Conexao)) using (SqlCommand cmd = new SqlCommand()) { cmd.Connection = con; cmd.Connection.Open (); try { cmd.CommandText = "DELETE FROM [dbo].[SpfRegK100] WHERE [dbo].[SpfRegK100].[ID] = @p_ID"; cmd.Parameters.Add ("@p_ID" , SqlDbType.BigInt).Value = SpfRegK100ID; int rowsAffected = cmd.ExecuteNonQuery (); cmd.Connection.Close (); return (rowsAffected == 1) ? true : false; } catch (Exception ex) { throw new Exception ("[dbo].[SpfRegK100]DAL - Falha na alteração no banco. \n" + ex.Message); } } } return false; } public static List<SpfRegK100> LerTodos (string whereOrder = null ) { List<SpfRegK100> list = new List<SpfRegK100>(); DataSet ds = new DataSet(); using (SqlConnection con = new SqlConnection (RegraNegocio.Conexao)) using (SqlCommand cmd = new SqlCommand()) { cmd.Connection = con; cmd.Connection.Open (); cmd.CommandText = "SELECT * FROM [dbo].[SpfRegK100]"; if (whereOrder != null ) cmd.CommandText += " " + whereOrder; SqlDataAdapter da = new SqlDataAdapter (cmd); da.Fill (ds); cmd.Connection.Close (); foreach (DataRow row in ds.Tables[0].Rows) { list.Add (SpfRegK100DAL.ParseSpfRegK100 (row)); } return list; } } public static int LerCount () { using (SqlConnection con = new SqlConnection (RegraNegocio.Conexao)) using (SqlCommand cmd = new SqlCommand()) { cmd.Connection = con; cmd.Connection.Open (); cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK100]"; int count = (int)cmd.ExecuteScalar (); cmd.Connection.Close (); return count; } } }

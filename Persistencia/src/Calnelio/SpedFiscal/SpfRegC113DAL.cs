/*
 * Maps rows of the [dbo].[SpfRegC113] table to SpfRegC113 objects and back, with one static method
 * per operation and no shared state between calls. Each method opens its own SqlConnection from
 * RegraNegocio.Conexao and disposes it on exit. Ler and LerTodos read through a DataSet and build
 * objects with ParseSpfRegC113. Alterar and Excluir first call Ler to confirm the row exists, and
 * return false without touching the table when it does not. Incluir and Alterar bind the same
 * thirteen column parameters, turning null strings and an empty DT_DOC into DBNull.
 */
using System;
using System.Collections.Generic;
using Modelo;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System.Data;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC113DAL
	{
		/// <summary>
		/// Builds an object from a row that has every column of the table, as SELECT * returns.
		/// DT_DOC is the only field checked for DBNull, and a null date becomes a null DateTime?.
		/// Null text columns come back from Convert.ToString as empty strings rather than null, so
		/// a read followed by Alterar stores empty strings where nulls were. A null ID, ID_PAI,
		/// LINHA or HASH makes Convert.ToInt64 throw InvalidCastException.
		/// </summary>
		public static SpfRegC113 ParseSpfRegC113(DataRow row)
		{
			DateTime? _DT_DOC;
			_DT_DOC = null;
			
			if (row["DT_DOC"] != System.DBNull.Value)
				_DT_DOC = Convert.ToDateTime(row["DT_DOC"]);
				
				
			SpfRegC113 obj = new SpfRegC113 { 
				ID = Convert.ToInt64(row["ID"]), 
				ID_PAI = Convert.ToInt64(row["ID_PAI"]), 
				LINHA = Convert.ToInt64(row["LINHA"]), 
				HASH = Convert.ToInt64(row["HASH"]), 
				REG = Convert.ToString(row["REG"]), 
				IND_OPER = Convert.ToString(row["IND_OPER"]), 
				IND_EMIT = Convert.ToString(row["IND_EMIT"]), 
				COD_PART = Convert.ToString(row["COD_PART"]), 
				COD_MOD = Convert.ToString(row["COD_MOD"]), 
				SER = Convert.ToString(row["SER"]), 
				SUB = Convert.ToString(row["SUB"]), 
				NUM_DOC = Convert.ToString(row["NUM_DOC"]), 
				DT_DOC = _DT_DOC, 
				CHV_DOCE = Convert.ToString(row["CHV_DOCE"])};
			return obj;
		}
		
		/// <summary>
		/// Inserts the object and returns the key that the database generates. The ID property is
		/// neither sent nor updated on the object, so callers must use the return value.
		/// </summary>
		public static Int64 Incluir(SpfRegC113 _SpfRegC113)
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();	
					try
					{
						// The trailing SELECT runs in the same batch, so scope_identity sees the
						// identity created by this INSERT. CONVERT to bigint is needed because
						// scope_identity yields a numeric value, which would arrive as decimal and
						// fail the (Int64) unboxing below.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC113]
							(
								[dbo].[SpfRegC113].[ID_PAI],
								[dbo].[SpfRegC113].[LINHA],
								[dbo].[SpfRegC113].[HASH],
								[dbo].[SpfRegC113].[REG],
								[dbo].[SpfRegC113].[IND_OPER],
								[dbo].[SpfRegC113].[IND_EMIT],
								[dbo].[SpfRegC113].[COD_PART],
								[dbo].[SpfRegC113].[COD_MOD],
								[dbo].[SpfRegC113].[SER],
								[dbo].[SpfRegC113].[SUB],
								[dbo].[SpfRegC113].[NUM_DOC],
								[dbo].[SpfRegC113].[DT_DOC],
								[dbo].[SpfRegC113].[CHV_DOCE]
							)
							VALUES
							(
								@p_ID_PAI,
								@p_LINHA,
								@p_HASH,
								@p_REG,
								@p_IND_OPER,
								@p_IND_EMIT,
								@p_COD_PART,
								@p_COD_MOD,
								@p_SER,
								@p_SUB,
								@p_NUM_DOC,
								@p_DT_DOC,
								@p_CHV_DOCE
							);
							SELECT CONVERT(bigint, scope_identity())";
						
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC113.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC113.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC113.HASH;
						// Null strings are sent as DBNull because a parameter whose Value is null
						// counts as not supplied. The sizes cap what is sent: a longer string is
						// cut to Size characters, so a 6-character REG is stored as its first 4.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC113.REG == null ? (object)DBNull.Value : _SpfRegC113.REG;
						cmd.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = _SpfRegC113.IND_OPER == null ? (object)DBNull.Value : _SpfRegC113.IND_OPER;
						cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = _SpfRegC113.IND_EMIT == null ? (object)DBNull.Value : _SpfRegC113.IND_EMIT;
						cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegC113.COD_PART == null ? (object)DBNull.Value : _SpfRegC113.COD_PART;
						cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC113.COD_MOD == null ? (object)DBNull.Value : _SpfRegC113.COD_MOD;
						cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegC113.SER == null ? (object)DBNull.Value : _SpfRegC113.SER;
						cmd.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = _SpfRegC113.SUB == null ? (object)DBNull.Value : _SpfRegC113.SUB;
						cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegC113.NUM_DOC == null ? (object)DBNull.Value : _SpfRegC113.NUM_DOC;
						// SqlDbType.Date drops any time-of-day part of the DateTime when it is
						// stored.
						cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = !_SpfRegC113.DT_DOC.HasValue ? (object)DBNull.Value : _SpfRegC113.DT_DOC;
						cmd.Parameters.Add("@p_CHV_DOCE", SqlDbType.VarChar, 44).Value = _SpfRegC113.CHV_DOCE == null ? (object)DBNull.Value : _SpfRegC113.CHV_DOCE;
						
						object novoID = cmd.ExecuteScalar();                    
						return (Int64)novoID;
					}
					catch (Exception ex)
					{
						// Any failure, including the cast, surfaces as a plain Exception whose
						// text is this prefix plus the provider's message.
						throw new Exception("[dbo].[SpfRegC113]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns null when no row has this ID; otherwise the single row goes through
		/// ParseSpfRegC113.
		/// </summary>
		public static SpfRegC113 Ler(Int64 SpfRegC113ID)
		{
			SpfRegC113 obj = new SpfRegC113();
			DataSet ds = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC113] WHERE [dbo].[SpfRegC113].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC113ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);

					// The connection was opened above, so Fill leaves it open, and the explicit
					// Close ends it before disposal.
					da.Fill(ds);
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;

					obj = ParseSpfRegC113(ds.Tables[0].Rows[0]);
					return obj;
				}
			}
		}
		/// <summary>
		/// Overwrites every stored column with the object's values, keyed by its ID. Returns false
		/// when Ler finds no such row, and otherwise true only if exactly one row was updated. The
		/// check and the UPDATE use separate connections with no transaction, so a row deleted in
		/// between gives an update count of 0 and a result of false.
		/// </summary>
		public static bool Alterar(SpfRegC113 _SpfRegC113)
		{
			SpfRegC113 _obj = Ler(_SpfRegC113.ID);
			if (_obj != null) //Verifica no BD
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC113]
					SET
						[dbo].[SpfRegC113].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC113].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC113].[HASH] = @p_HASH,
						[dbo].[SpfRegC113].[REG] = @p_REG,
						[dbo].[SpfRegC113].[IND_OPER] = @p_IND_OPER,
						[dbo].[SpfRegC113].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfRegC113].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegC113].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC113].[SER] = @p_SER,
						[dbo].[SpfRegC113].[SUB] = @p_SUB,
						[dbo].[SpfRegC113].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegC113].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegC113].[CHV_DOCE] = @p_CHV_DOCE
					WHERE [dbo].[SpfRegC113].[ID] = @p_ID";
							
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC113.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC113.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC113.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC113.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC113.REG == null ? (object)DBNull.Value : _SpfRegC113.REG;
							cmd.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = _SpfRegC113.IND_OPER == null ? (object)DBNull.Value : _SpfRegC113.IND_OPER;
							cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = _SpfRegC113.IND_EMIT == null ? (object)DBNull.Value : _SpfRegC113.IND_EMIT;
							cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegC113.COD_PART == null ? (object)DBNull.Value : _SpfRegC113.COD_PART;
							cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC113.COD_MOD == null ? (object)DBNull.Value : _SpfRegC113.COD_MOD;
							cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegC113.SER == null ? (object)DBNull.Value : _SpfRegC113.SER;
							cmd.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = _SpfRegC113.SUB == null ? (object)DBNull.Value : _SpfRegC113.SUB;
							cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegC113.NUM_DOC == null ? (object)DBNull.Value : _SpfRegC113.NUM_DOC;
							cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = !_SpfRegC113.DT_DOC.HasValue ? (object)DBNull.Value : _SpfRegC113.DT_DOC;
							cmd.Parameters.Add("@p_CHV_DOCE", SqlDbType.VarChar, 44).Value = _SpfRegC113.CHV_DOCE == null ? (object)DBNull.Value : _SpfRegC113.CHV_DOCE;
							
							int erg = cmd.ExecuteNonQuery();
							return (erg == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC113]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Deletes by key using the same pattern as Alterar: false when Ler finds nothing,
		/// otherwise true only when exactly one row was removed.
		/// </summary>
		public static bool Excluir(Int64 SpfRegC113ID)
		{
			SpfRegC113 _obj = Ler(SpfRegC113ID);
			if (_obj != null) //Verifica no BD
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao ))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC113] WHERE [dbo].[SpfRegC113].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC113ID;

							int erg = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (erg == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC113]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Returns every row, or the rows selected by whereOrder, which is appended verbatim after
		/// a space. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM
		/// [dbo].[SpfRegC113] WHERE ID_PAI = 5 ORDER BY LINHA. The text must therefore be valid
		/// T-SQL for this table. When no rows match, the result is an empty list, never null.
		/// </summary>
		public static List<SpfRegC113> LerTodos(string whereOrder = null)
		{
			List<SpfRegC113> list = new List<SpfRegC113>();
			DataSet ds = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC113]";
					
					if(whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);

					da.Fill(ds);
					cmd.Connection.Close();

					foreach (DataRow r in ds.Tables[0].Rows)
					{
						list.Add(ParseSpfRegC113(r));
					}
					return list;
				}
			}
		}
		
		 /// <summary>
		 /// Counts all rows of the table. COUNT(*) returns an int, which is why the direct (int)
		 /// cast of ExecuteScalar holds.
		 /// </summary>
		 public static int LerCount()
		{
			using (SqlConnection con = new SqlConnection( RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC113]";

					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return count;
				}
			}
		}
	}	
}

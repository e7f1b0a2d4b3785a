/*
 * Maps rows of the SpfReg1255 table to SpfReg1255 objects and back through static ADO.NET methods,
 * each opening its own SqlConnection from RegraNegocio.Conexao and disposing it when the method
 * ends. Ler and LerTodos fill a DataSet and turn each row into an object through ParseSpfReg1255,
 * so any column added to the table must also be read there. Incluir inserts a row and returns the
 * identity the database gave it. Alterar and Excluir first look the row up with Ler and return
 * false without touching the table when it is not found. No state is kept between calls beyond the
 * connection string.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1255DAL 
	{
		/// <summary>
		/// Builds one object from a row: the nullable decimal columns stay null on DBNull, while
		/// ID, ID_PAI, LINHA and HASH always go through long.Parse, so a DBNull in any of those
		/// columns makes parsing throw.
		/// </summary>
		public static SpfReg1255 ParseSpfReg1255(DataRow row)
		{
			// Each decimal goes through text in the current culture and is parsed back in that
			// same culture, so 12.5 becomes "12,5" under pt-BR and reads back as 12.5.
			decimal? VL_CREDITO_ICMS_OP_MOT = null;
			if (row["VL_CREDITO_ICMS_OP_MOT"] != DBNull.Value)
				VL_CREDITO_ICMS_OP_MOT = decimal.Parse(row["VL_CREDITO_ICMS_OP_MOT"].ToString());
			decimal? VL_ICMS_ST_REST_MOT = null;
			if (row["VL_ICMS_ST_REST_MOT"] != DBNull.Value)
				VL_ICMS_ST_REST_MOT = decimal.Parse(row["VL_ICMS_ST_REST_MOT"].ToString());
			decimal? VL_FCP_ST_REST_MOT = null;
			if (row["VL_FCP_ST_REST_MOT"] != DBNull.Value)
				VL_FCP_ST_REST_MOT = decimal.Parse(row["VL_FCP_ST_REST_MOT"].ToString());
			decimal? VL_ICMS_ST_COMPL_MOT = null;
			if (row["VL_ICMS_ST_COMPL_MOT"] != DBNull.Value)
				VL_ICMS_ST_COMPL_MOT = decimal.Parse(row["VL_ICMS_ST_COMPL_MOT"].ToString());
			decimal? VL_FCP_ST_COMPL_MOT = null;
			if (row["VL_FCP_ST_COMPL_MOT"] != DBNull.Value)
				VL_FCP_ST_COMPL_MOT = decimal.Parse(row["VL_FCP_ST_COMPL_MOT"].ToString());

			// monta o retorno do Método
			return new SpfReg1255()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOT_REST_COMPL = row["COD_MOT_REST_COMPL"].ToString(),
				VL_CREDITO_ICMS_OP_MOT = VL_CREDITO_ICMS_OP_MOT,
				VL_ICMS_ST_REST_MOT = VL_ICMS_ST_REST_MOT,
				VL_FCP_ST_REST_MOT = VL_FCP_ST_REST_MOT,
				VL_ICMS_ST_COMPL_MOT = VL_ICMS_ST_COMPL_MOT,
				VL_FCP_ST_COMPL_MOT = VL_FCP_ST_COMPL_MOT,
			};
		}
		/// <summary>
		/// metodo da camada DAL para gravar um objeto no banco
		/// </summary>
		/// <param name="_SpfReg1255">objeto a ser gravado</param>
		/// <returns>retorna o ID do objeto gravado</returns>
		public static long Incluir(SpfReg1255 _SpfReg1255)
		{
			// The connection is created per call and released by the using block, so no connection
			// is shared between methods or between calls.
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					// The connection is opened before the try, so a failure to connect reaches the
					// caller as the original SqlException, not as the wrapped message below.
					cmd.Connection.Open();
					try
					{
						// ID is left out because the database fills it; scope_identity returns the
						// identity made in this scope, and CONVERT to bigint makes the scalar a
						// boxed long.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1255]
					(
						[dbo].[SpfReg1255].[ID_PAI],
						[dbo].[SpfReg1255].[LINHA],
						[dbo].[SpfReg1255].[HASH],
						[dbo].[SpfReg1255].[REG],
						[dbo].[SpfReg1255].[COD_MOT_REST_COMPL],
						[dbo].[SpfReg1255].[VL_CREDITO_ICMS_OP_MOT],
						[dbo].[SpfReg1255].[VL_ICMS_ST_REST_MOT],
						[dbo].[SpfReg1255].[VL_FCP_ST_REST_MOT],
						[dbo].[SpfReg1255].[VL_ICMS_ST_COMPL_MOT],
						[dbo].[SpfReg1255].[VL_FCP_ST_COMPL_MOT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOT_REST_COMPL,
						@p_VL_CREDITO_ICMS_OP_MOT,
						@p_VL_ICMS_ST_REST_MOT,
						@p_VL_FCP_ST_REST_MOT,
						@p_VL_ICMS_ST_COMPL_MOT,
						@p_VL_FCP_ST_COMPL_MOT
					);
					SELECT CONVERT(bigint, scope_identity())";

						// preenche os valores que vão no comando SQL
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1255.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1255.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1255.HASH;
						// A null string is sent as DBNull; the parameter size is 4 characters here
						// and 5 for COD_MOT_REST_COMPL.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1255.REG != null ? _SpfReg1255.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = _SpfReg1255.COD_MOT_REST_COMPL != null ? _SpfReg1255.COD_MOT_REST_COMPL : (object)DBNull.Value;
						// HasValue false sends DBNull; otherwise the boxed value is sent.
						cmd.Parameters.Add("@p_VL_CREDITO_ICMS_OP_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_CREDITO_ICMS_OP_MOT.HasValue ? _SpfReg1255.VL_CREDITO_ICMS_OP_MOT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_VL_ICMS_ST_REST_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_ICMS_ST_REST_MOT.HasValue ? _SpfReg1255.VL_ICMS_ST_REST_MOT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_VL_FCP_ST_REST_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_FCP_ST_REST_MOT.HasValue ? _SpfReg1255.VL_FCP_ST_REST_MOT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_VL_ICMS_ST_COMPL_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_ICMS_ST_COMPL_MOT.HasValue ? _SpfReg1255.VL_ICMS_ST_COMPL_MOT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_VL_FCP_ST_COMPL_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_FCP_ST_COMPL_MOT.HasValue ? _SpfReg1255.VL_FCP_ST_COMPL_MOT : (object)DBNull.Value;

						// executa o camando SQL e retorna o valor do ID gravado
						var msg = cmd.ExecuteScalar();
						// The unboxing cast to long only works because the SQL converts the
						// identity to bigint; a decimal or int result would throw
						// InvalidCastException.
						return (long)msg;
					}
					catch (Exception ex)
					{
						// Callers receive a plain Exception whose message is this prefix plus the
						// inner message; the original exception is not attached as InnerException.
						throw new Exception("[dbo].[SpfReg1255]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		/// <summary>
		/// Metodo da camada DAL para localizar um objeto no banco por seu ID
		/// </summary>
		/// <param name="SpfReg1255ID">ID do registro</param>
		/// <returns>retorna um objeto</returns>
		public static SpfReg1255 Ler(long SpfReg1255ID)
		{
			// This instance is either replaced by the parsed row or dropped when null is returned.
			SpfReg1255 _SpfReg1255 = new SpfReg1255();
			DataSet _Tabela = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					// TOP 1 limits the result to one row even if several rows share the ID.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1255] WHERE [dbo].[SpfReg1255].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1255ID;

					SqlDataAdapter _Resultado = new SqlDataAdapter(cmd);
					// Fill uses the already open connection and leaves it open, which is why it is
					// closed explicitly here.
					_Resultado.Fill(_Tabela);
					cmd.Connection.Close();

					// A missing ID gives null rather than an empty object.
					if (_Tabela.Tables[0].Rows.Count == 0)
						return null;
					else
						_SpfReg1255 = SpfReg1255DAL.ParseSpfReg1255(_Tabela.Tables[0].Rows[0]);

					return _SpfReg1255;
				}
			}
		}
		/// <summary>
		/// metodo da camada DAL para alterar um objeto no banco
		/// </summary>
		/// <param name="_SpfReg1255">ojbeto a ser alterado</param>
		/// <returns>retorna se houve sucesso</returns>
		public static bool Alterar(SpfReg1255 _SpfReg1255)
		{
			// The existence check runs Ler on its own connection first, so an update costs two
			// round trips, and a missing ID returns false without running the UPDATE.
			if (SpfReg1255DAL.Ler(_SpfReg1255.ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1255]
					SET
						[dbo].[SpfReg1255].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1255].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1255].[HASH] = @p_HASH,
						[dbo].[SpfReg1255].[REG] = @p_REG,
						[dbo].[SpfReg1255].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
						[dbo].[SpfReg1255].[VL_CREDITO_ICMS_OP_MOT] = @p_VL_CREDITO_ICMS_OP_MOT,
						[dbo].[SpfReg1255].[VL_ICMS_ST_REST_MOT] = @p_VL_ICMS_ST_REST_MOT,
						[dbo].[SpfReg1255].[VL_FCP_ST_REST_MOT] = @p_VL_FCP_ST_REST_MOT,
						[dbo].[SpfReg1255].[VL_ICMS_ST_COMPL_MOT] = @p_VL_ICMS_ST_COMPL_MOT,
						[dbo].[SpfReg1255].[VL_FCP_ST_COMPL_MOT] = @p_VL_FCP_ST_COMPL_MOT
					WHERE [dbo].[SpfReg1255].[ID] = @p_ID";
							// Every column is written from the object, so a property left null or
							// default overwrites the stored value.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1255.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1255.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1255.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1255.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1255.REG != null ? _SpfReg1255.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = _SpfReg1255.COD_MOT_REST_COMPL != null ? _SpfReg1255.COD_MOT_REST_COMPL : (object)DBNull.Value;
							cmd.Parameters.Add("@p_VL_CREDITO_ICMS_OP_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_CREDITO_ICMS_OP_MOT.HasValue ? _SpfReg1255.VL_CREDITO_ICMS_OP_MOT : (object)DBNull.Value;
							cmd.Parameters.Add("@p_VL_ICMS_ST_REST_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_ICMS_ST_REST_MOT.HasValue ? _SpfReg1255.VL_ICMS_ST_REST_MOT : (object)DBNull.Value;
							cmd.Parameters.Add("@p_VL_FCP_ST_REST_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_FCP_ST_REST_MOT.HasValue ? _SpfReg1255.VL_FCP_ST_REST_MOT : (object)DBNull.Value;
							cmd.Parameters.Add("@p_VL_ICMS_ST_COMPL_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_ICMS_ST_COMPL_MOT.HasValue ? _SpfReg1255.VL_ICMS_ST_COMPL_MOT : (object)DBNull.Value;
							cmd.Parameters.Add("@p_VL_FCP_ST_COMPL_MOT", SqlDbType.Decimal).Value = _SpfReg1255.VL_FCP_ST_COMPL_MOT.HasValue ? _SpfReg1255.VL_FCP_ST_COMPL_MOT : (object)DBNull.Value;

							int numRegistrosAfetados = cmd.ExecuteNonQuery();
							// True only when exactly one row matched the ID.
							return numRegistrosAfetados == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1255]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
				return false;
		}
		/// <summary>
		/// Metodo da camada DAL para exluir um objeto
		/// </summary>
		/// <param name="SpfReg1255ID">ID do registro</param>
		/// <returns>se excluiu retorna True</returns>
		public static bool Excluir(long SpfReg1255ID)
		{
			// Same pre-check as Alterar: a missing ID returns false and no DELETE is sent.
			if (SpfReg1255DAL.Ler(SpfReg1255ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = con;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1255] WHERE [dbo].[SpfReg1255].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1255ID;

							int numRegistrosAfetados = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							// True only when exactly one row was deleted.
							return numRegistrosAfetados == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1255]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
				return false;
		}
		/// <summary>
		/// metodo da camada DAL para buscar os registros SpfReg1255 no banco
		/// </summary>
		/// <param name="whereOrder">parametros a ser acrecentados na SQL, WHERE, ORDER BY e assim por diante, opcional"</param>
		/// <returns>retorna uma lista populada</returns>
		public static List<SpfReg1255> LerTodos(string whereOrder = null)
		{
			List<SpfReg1255> _Lista = new List<SpfReg1255>();
			DataSet _Tabela = new DataSet();

			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					// Without whereOrder every row is returned, in no order the query guarantees.
					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1255]";
					// The text is appended after a single space as given, so "WHERE ID_PAI = 7
					// ORDER BY LINHA" becomes "SELECT * FROM [dbo].[SpfReg1255] WHERE ID_PAI = 7
					// ORDER BY LINHA".
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter _Resultado = new SqlDataAdapter(cmd);
					_Resultado.Fill(_Tabela);
					cmd.Connection.Close();
					// No matching rows give an empty list, never null.
					foreach (DataRow row in _Tabela.Tables[0].Rows)
					{
						_Lista.Add(SpfReg1255DAL.ParseSpfReg1255(row));
					}
					return _Lista;
				}
			}
		}
		/// <summary>
		/// metodo da camada DAL para contar os registros
		/// </summary>
		/// <returns>retorna o número de registros SpfReg1255 no banco</returns>
		public static int LerCount()
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1255]";

					// COUNT(*) returns an int in SQL Server, which matches this unboxing cast.
					int total = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return total;
				}
			}
		}
	}
}

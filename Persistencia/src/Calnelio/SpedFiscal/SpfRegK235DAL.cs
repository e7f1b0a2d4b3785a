/*
 * Stores SpfRegK235 objects in the SQL Server table [dbo].[SpfRegK235] and reads them back, using
 * static methods that each open their own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao. ParseSpfRegK235 is the one conversion from a row to an
 * object, and both Ler and LerTodos use it. Incluir, Alterar and Excluir send parameterized
 * INSERT, UPDATE and DELETE statements. Alterar and Excluir call Ler first and return false,
 * without touching the table, when the ID is not found. Nothing is shared between calls, and the
 * write methods rethrow failures as a plain Exception whose message starts with the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK235DAL
    {
		/// <summary>
		/// Expects a row holding every column of the table. ID, ID_PAI, LINHA and HASH go through
		/// Int64.Parse, so a NULL in any of them throws FormatException. DT_SAIDA and QTD become
		/// null when their column is NULL, and are parsed otherwise.
		/// </summary>
		public static SpfRegK235 ParseSpfRegK235(DataRow row)
		{
            DateTime? tmp_DT_SAIDA = null;
            // The value is turned into text and parsed back. ToString and DateTime.Parse both use
            // the current culture, so the text written is the text read within one process.
            if (!row.IsNull("DT_SAIDA")) tmp_DT_SAIDA = DateTime.Parse(row["DT_SAIDA"].ToString());
            
            decimal? tmp_QTD = null;
            if (!row.IsNull("QTD")) tmp_QTD = decimal.Parse(row["QTD"].ToString());
            
            // REG, COD_ITEM and COD_INS_SUBST take ToString directly, and DBNull.ToString gives an
            // empty string. A NULL column therefore comes back as "" rather than null, and passing
            // this object to Alterar writes "" where NULL was stored.
            var resultado = new SpfRegK235
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				DT_SAIDA = tmp_DT_SAIDA,
				COD_ITEM = row["COD_ITEM"].ToString(),
				QTD = tmp_QTD,
				COD_INS_SUBST = row["COD_INS_SUBST"].ToString()
			};
			return resultado;

		}
		
		/// <summary>
		/// Inserts every column except ID, which the table assigns, and returns that new ID. The
		/// object's own ID value is ignored.
		/// </summary>
		public static Int64 Incluir(SpfRegK235 _SpfRegK235)
		{
			using (Microsoft.Data.SqlClient.SqlConnection myConnection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (Microsoft.Data.SqlClient.SqlCommand myCommand = new Microsoft.Data.SqlClient.SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();
					try
					{
						// Execução...
						myCommand.CommandText = @"INSERT INTO [dbo].[SpfRegK235]
					(
						[dbo].[SpfRegK235].[ID_PAI],
						[dbo].[SpfRegK235].[LINHA],
						[dbo].[SpfRegK235].[HASH],
						[dbo].[SpfRegK235].[REG],
						[dbo].[SpfRegK235].[DT_SAIDA],
						[dbo].[SpfRegK235].[COD_ITEM],
						[dbo].[SpfRegK235].[QTD],
						[dbo].[SpfRegK235].[COD_INS_SUBST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_SAIDA,
						@p_COD_ITEM,
						@p_QTD,
						@p_COD_INS_SUBST
					);
					SELECT CONVERT(bigint, scope_identity())";
						// ADO.NET sends SQL NULL only for DBNull.Value, so each nullable field is
						// mapped to it. The (object) cast gives both branches of the conditional a
						// common type so the expression compiles.
						myCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK235.ID_PAI; 
						myCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK235.LINHA; 
						myCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK235.HASH; 
						myCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegK235.REG == null) ? (object)System.DBNull.Value : _SpfRegK235.REG; 
						myCommand.Parameters.Add("@p_DT_SAIDA", System.Data.SqlDbType.Date, 0).Value = (_SpfRegK235.DT_SAIDA == null) ? System.DBNull.Value : (object)_SpfRegK235.DT_SAIDA; 
						myCommand.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegK235.COD_ITEM == null) ? (object)System.DBNull.Value : _SpfRegK235.COD_ITEM; 
						myCommand.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal, 0).Value = (_SpfRegK235.QTD == null) ? System.DBNull.Value : (object)_SpfRegK235.QTD; 
						myCommand.Parameters.Add("@p_COD_INS_SUBST", System.Data.SqlDbType.VarChar, 255).Value = (_SpfRegK235.COD_INS_SUBST == null) ? (object)System.DBNull.Value : _SpfRegK235.COD_INS_SUBST; 
						// scope_identity returns the identity created by the INSERT in this same
						// batch, typed numeric. CONVERT to bigint makes ExecuteScalar box an
						// Int64, so the unboxing cast on the next line works; a boxed decimal
						// would throw InvalidCastException there.
						var resultado = myCommand.ExecuteScalar();
						return (Int64)resultado;
					}
					catch (Exception err)
					{
						// Only the caught message is carried over. The new Exception has no inner
						// exception, so callers lose the original type and stack.
						throw new Exception("[dbo].[SpfRegK235]DAL - Falha na inclusão no banco. \n" + err.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the row whose ID matches, already parsed, or null when none matches. TOP 1 keeps
		/// at most one row even if IDs were repeated.
		/// </summary>
		public static SpfRegK235 Ler(Int64 SpfRegK235ID)
		{
			var resultado = new SpfRegK235();
			var dSet = new System.Data.DataSet();
			using (Microsoft.Data.SqlClient.SqlConnection myConnection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (Microsoft.Data.SqlClient.SqlCommand myCommand = new Microsoft.Data.SqlClient.SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();
					myCommand.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegK235] WHERE [dbo].[SpfRegK235].[ID] = @p_ID";
					myCommand.Parameters.Add("@p_ID", SqlDbType.BigInt, 0).Value = SpfRegK235ID; 
					var da = new Microsoft.Data.SqlClient.SqlDataAdapter(myCommand);
					da.Fill(dSet);
					myCommand.Connection.Close();
					// An empty first table means no match, so null is returned and the placeholder
					// object is never handed out.
					if (dSet.Tables[0].Rows.Count == 0) return null;
					resultado = ParseSpfRegK235(dSet.Tables[0].Rows[0]);
					return resultado;
				}
			}
		}

		/// <summary>
		/// Runs Ler on its own connection first; a missing ID returns false with no UPDATE sent.
		/// Otherwise all eight data columns are overwritten from the object, so any field the
		/// caller left unset replaces the stored value. The result is true only when exactly one
		/// row changed.
		/// </summary>
		public static Boolean Alterar(SpfRegK235 _SpfRegK235)
		{
			var consulta = Ler(_SpfRegK235.ID);
			if (consulta != null)
			{
				using (Microsoft.Data.SqlClient.SqlConnection myConnection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (Microsoft.Data.SqlClient.SqlCommand myCommand = new Microsoft.Data.SqlClient.SqlCommand())
					{
						myCommand.Connection = myConnection;
						myCommand.Connection.Open();
						try
						{
							// Execução...
							myCommand.CommandText = @"UPDATE [dbo].[SpfRegK235]
					SET
						[dbo].[SpfRegK235].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK235].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK235].[HASH] = @p_HASH,
						[dbo].[SpfRegK235].[REG] = @p_REG,
						[dbo].[SpfRegK235].[DT_SAIDA] = @p_DT_SAIDA,
						[dbo].[SpfRegK235].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK235].[QTD] = @p_QTD,
						[dbo].[SpfRegK235].[COD_INS_SUBST] = @p_COD_INS_SUBST
					WHERE [dbo].[SpfRegK235].[ID] = @p_ID";
							myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK235.ID; 
							myCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK235.ID_PAI; 
							myCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK235.LINHA; 
							myCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK235.HASH; 
							myCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegK235.REG == null) ? (object)System.DBNull.Value : _SpfRegK235.REG; 
							myCommand.Parameters.Add("@p_DT_SAIDA", System.Data.SqlDbType.Date, 0).Value = (_SpfRegK235.DT_SAIDA == null) ? System.DBNull.Value : (object)_SpfRegK235.DT_SAIDA; 
							myCommand.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegK235.COD_ITEM == null) ? (object)System.DBNull.Value : _SpfRegK235.COD_ITEM; 
							myCommand.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal, 0).Value = (_SpfRegK235.QTD == null) ? System.DBNull.Value : (object)_SpfRegK235.QTD; 
							myCommand.Parameters.Add("@p_COD_INS_SUBST", System.Data.SqlDbType.VarChar, 255).Value = (_SpfRegK235.COD_INS_SUBST == null) ? (object)System.DBNull.Value : _SpfRegK235.COD_INS_SUBST; 
							var linhasAfetadas = myCommand.ExecuteNonQuery();
							return linhasAfetadas == 1;
						}
						catch (Exception err)
						{
							throw new Exception("[dbo].[SpfRegK235]DAL - Falha na alteração no banco. \n" + err.Message);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Runs Ler first and returns false when the ID is absent. Otherwise it returns true only
		/// when the DELETE removed exactly one row. Failures are rethrown the same way as in
		/// Alterar.
		/// </summary>
		public static Boolean Excluir(Int64 SpfRegK235ID)
		{
			var consulta = Ler(SpfRegK235ID);
			if (consulta != null)
			{
				using (Microsoft.Data.SqlClient.SqlConnection myConnection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (Microsoft.Data.SqlClient.SqlCommand myCommand = new Microsoft.Data.SqlClient.SqlCommand())
					{
						myCommand.Connection = myConnection;
						myCommand.Connection.Open();
						try
						{
							// Execução...
							myCommand.CommandText = @"DELETE FROM [dbo].[SpfRegK235] WHERE [dbo].[SpfRegK235].[ID] = @p_ID";
							myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt, 0).Value = SpfRegK235ID; 
							var linhasAfetadas = myCommand.ExecuteNonQuery();
							myCommand.Connection.Close();
							return linhasAfetadas == 1;
						}
						catch (Exception err)
						{
							throw new Exception("[dbo].[SpfRegK235]DAL - Falha na alteração no banco. \n" + err.Message);
						}
					}
				}
			}
			return false;
		}

        /// <summary>
        /// Ler todos da tabela
        /// </summary>
        /// <param name="whereOrder">Texto da instrução SQL WHERE, ORDER BY e etc</param>
		public static List<SpfRegK235> LerTodos(String whereOrder = null)
		{
			var Resultados = new List<SpfRegK235>();
			var dSet = new System.Data.DataSet();

			using (Microsoft.Data.SqlClient.SqlConnection myConnection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (Microsoft.Data.SqlClient.SqlCommand myCommand = new Microsoft.Data.SqlClient.SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();
					myCommand.CommandText = @"SELECT * FROM [dbo].[SpfRegK235]";
					// whereOrder is appended as SQL text after one space. For example, "WHERE
					// ID_PAI = 7 ORDER BY LINHA" produces SELECT * FROM [dbo].[SpfRegK235] WHERE
					// ID_PAI = 7 ORDER BY LINHA. When it is null, the whole table is read.
					if (whereOrder != null) myCommand.CommandText += $" {whereOrder}";
					var da = new Microsoft.Data.SqlClient.SqlDataAdapter(myCommand);
					da.Fill(dSet);
					myCommand.Connection.Close();
					// Rows are parsed in the order the query returned them. With no rows the list
					// is empty, never null.
					foreach (DataRow row in dSet.Tables[0].Rows)
					{
						Resultados.Add(ParseSpfRegK235(row));
					}
					return Resultados;
				}
			}
		}
		
		/// <summary>
		/// Counts every row in the table with no filter. COUNT(*) yields int, so the boxed result
		/// from ExecuteScalar unboxes straight to int.
		/// </summary>
		public static int LerCount()
		{
			using (Microsoft.Data.SqlClient.SqlConnection myConnection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (Microsoft.Data.SqlClient.SqlCommand myCommand = new Microsoft.Data.SqlClient.SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();
					myCommand.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegK235]";
					var resultado = (int)myCommand.ExecuteScalar();
					myCommand.Connection.Close();
					return resultado;
				}
			}
		}
		
    }
}

/*
 * Stores SpfRegK250 objects in the SQL Server table [dbo].[SpfRegK250] and reads them back, using
 * static methods that each open a fresh connection from Modelo.Configuracao.RegraNegocio.Conexao.
 * ParseSpfRegK250 turns a row into an object for Ler and LerTodos. Incluir, Alterar and Excluir
 * issue parameterized INSERT, UPDATE and DELETE statements. Alterar and Excluir first confirm
 * through Ler that the ID exists and return false otherwise. Write failures surface as a plain
 * Exception whose text begins with the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK250DAL
    {
		/// <summary>
		/// Needs all table columns in the row. The four Int64 columns are parsed with Int64.Parse
		/// and throw on NULL, while DT_PROD and QTD map NULL to null.
		/// </summary>
		public static SpfRegK250 ParseSpfRegK250(DataRow row)
		{
            DateTime? tmp_DT_PROD = null;
            // The date is written as current-culture text and parsed back with the same culture,
            // so the value survives the trip within one process.
            if (!row.IsNull("DT_PROD")) tmp_DT_PROD = DateTime.Parse(row["DT_PROD"].ToString());
            
            decimal? tmp_QTD = null;
            if (!row.IsNull("QTD")) tmp_QTD = decimal.Parse(row["QTD"].ToString());
            
            // REG and COD_ITEM use ToString, so a NULL column becomes an empty string rather than
            // null, and saving the object again stores "" instead of NULL.
            var resultado = new SpfRegK250
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				DT_PROD = tmp_DT_PROD,
				COD_ITEM = row["COD_ITEM"].ToString(),
				QTD = tmp_QTD
			};
			return resultado;

		}
		
		/// <summary>
		/// Inserts all columns but ID and returns the ID the table generated. Any ID already set on
		/// the object is not sent.
		/// </summary>
		public static Int64 Incluir(SpfRegK250 _SpfRegK250)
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
						myCommand.CommandText = @"INSERT INTO [dbo].[SpfRegK250]
					(
						[dbo].[SpfRegK250].[ID_PAI],
						[dbo].[SpfRegK250].[LINHA],
						[dbo].[SpfRegK250].[HASH],
						[dbo].[SpfRegK250].[REG],
						[dbo].[SpfRegK250].[DT_PROD],
						[dbo].[SpfRegK250].[COD_ITEM],
						[dbo].[SpfRegK250].[QTD]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_PROD,
						@p_COD_ITEM,
						@p_QTD
					);
					SELECT CONVERT(bigint, scope_identity())";
						myCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK250.ID_PAI; 
						myCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK250.LINHA; 
						myCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK250.HASH; 
						// A null string or nullable value is replaced by DBNull.Value, since only
						// that is sent as SQL NULL. The (object) cast lets the two conditional
						// branches share a type.
						myCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegK250.REG == null) ? (object)System.DBNull.Value : _SpfRegK250.REG; 
						myCommand.Parameters.Add("@p_DT_PROD", System.Data.SqlDbType.Date, 0).Value = (_SpfRegK250.DT_PROD == null) ? System.DBNull.Value : (object)_SpfRegK250.DT_PROD; 
						myCommand.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegK250.COD_ITEM == null) ? (object)System.DBNull.Value : _SpfRegK250.COD_ITEM; 
						myCommand.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal, 0).Value = (_SpfRegK250.QTD == null) ? System.DBNull.Value : (object)_SpfRegK250.QTD; 
						// scope_identity gives the identity made by this INSERT as numeric. The
						// bigint CONVERT makes the scalar a boxed Int64, which the (Int64) cast
						// needs; a boxed decimal would throw InvalidCastException.
						var resultado = myCommand.ExecuteScalar();
						return (Int64)resultado;
					}
					catch (Exception err)
					{
						// The rethrown Exception keeps only the message text and has no inner
						// exception attached.
						throw new Exception("[dbo].[SpfRegK250]DAL - Falha na inclusão no banco. \n" + err.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// Looks up one row by ID and returns it parsed, or null if there is no such row.
		/// </summary>
		public static SpfRegK250 Ler(Int64 SpfRegK250ID)
		{
			var resultado = new SpfRegK250();
			var dSet = new System.Data.DataSet();
			using (Microsoft.Data.SqlClient.SqlConnection myConnection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (Microsoft.Data.SqlClient.SqlCommand myCommand = new Microsoft.Data.SqlClient.SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();
					myCommand.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegK250] WHERE [dbo].[SpfRegK250].[ID] = @p_ID";
					myCommand.Parameters.Add("@p_ID", SqlDbType.BigInt, 0).Value = SpfRegK250ID; 
					var da = new Microsoft.Data.SqlClient.SqlDataAdapter(myCommand);
					da.Fill(dSet);
					myCommand.Connection.Close();
					// No rows in the first table means the ID does not exist, so null is returned.
					if (dSet.Tables[0].Rows.Count == 0) return null;
					resultado = ParseSpfRegK250(dSet.Tables[0].Rows[0]);
					return resultado;
				}
			}
		}

		/// <summary>
		/// Calls Ler on a separate connection first and returns false if the ID is missing.
		/// Otherwise all seven data columns are replaced from the object, and the result is true
		/// only when exactly one row was updated.
		/// </summary>
		public static Boolean Alterar(SpfRegK250 _SpfRegK250)
		{
			var consulta = Ler(_SpfRegK250.ID);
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
							myCommand.CommandText = @"UPDATE [dbo].[SpfRegK250]
					SET
						[dbo].[SpfRegK250].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK250].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK250].[HASH] = @p_HASH,
						[dbo].[SpfRegK250].[REG] = @p_REG,
						[dbo].[SpfRegK250].[DT_PROD] = @p_DT_PROD,
						[dbo].[SpfRegK250].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK250].[QTD] = @p_QTD
					WHERE [dbo].[SpfRegK250].[ID] = @p_ID";
							myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK250.ID; 
							myCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK250.ID_PAI; 
							myCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK250.LINHA; 
							myCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt, 0).Value = _SpfRegK250.HASH; 
							myCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegK250.REG == null) ? (object)System.DBNull.Value : _SpfRegK250.REG; 
							myCommand.Parameters.Add("@p_DT_PROD", System.Data.SqlDbType.Date, 0).Value = (_SpfRegK250.DT_PROD == null) ? System.DBNull.Value : (object)_SpfRegK250.DT_PROD; 
							myCommand.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegK250.COD_ITEM == null) ? (object)System.DBNull.Value : _SpfRegK250.COD_ITEM; 
							myCommand.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal, 0).Value = (_SpfRegK250.QTD == null) ? System.DBNull.Value : (object)_SpfRegK250.QTD; 
							var linhasAfetadas = myCommand.ExecuteNonQuery();
							return linhasAfetadas == 1;
						}
						catch (Exception err)
						{
							throw new Exception("[dbo].[SpfRegK250]DAL - Falha na alteração no banco. \n" + err.Message);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Checks existence with Ler and returns false when the row is absent. Otherwise the result
		/// is true only when the DELETE affected exactly one row.
		/// </summary>
		public static Boolean Excluir(Int64 SpfRegK250ID)
		{
			var consulta = Ler(SpfRegK250ID);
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
							myCommand.CommandText = @"DELETE FROM [dbo].[SpfRegK250] WHERE [dbo].[SpfRegK250].[ID] = @p_ID";
							myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt, 0).Value = SpfRegK250ID; 
							var linhasAfetadas = myCommand.ExecuteNonQuery();
							myCommand.Connection.Close();
							return linhasAfetadas == 1;
						}
						catch (Exception err)
						{
							throw new Exception("[dbo].[SpfRegK250]DAL - Falha na alteração no banco. \n" + err.Message);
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
		public static List<SpfRegK250> LerTodos(String whereOrder = null)
		{
			var Resultados = new List<SpfRegK250>();
			var dSet = new System.Data.DataSet();

			using (Microsoft.Data.SqlClient.SqlConnection myConnection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (Microsoft.Data.SqlClient.SqlCommand myCommand = new Microsoft.Data.SqlClient.SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();
					myCommand.CommandText = @"SELECT * FROM [dbo].[SpfRegK250]";
					// The caller's text follows a single space as raw SQL. For example, "ORDER BY
					// LINHA" yields SELECT * FROM [dbo].[SpfRegK250] ORDER BY LINHA, and null
					// reads every row.
					if (whereOrder != null) myCommand.CommandText += $" {whereOrder}";
					var da = new Microsoft.Data.SqlClient.SqlDataAdapter(myCommand);
					da.Fill(dSet);
					myCommand.Connection.Close();
					// Each returned row is converted in query order. An empty result gives an
					// empty list.
					foreach (DataRow row in dSet.Tables[0].Rows)
					{
						Resultados.Add(ParseSpfRegK250(row));
					}
					return Resultados;
				}
			}
		}
		
		/// <summary>
		/// Counts the whole table with no filter. COUNT(*) is int, so the boxed scalar unboxes
		/// directly to int.
		/// </summary>
		public static int LerCount()
		{
			using (Microsoft.Data.SqlClient.SqlConnection myConnection = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (Microsoft.Data.SqlClient.SqlCommand myCommand = new Microsoft.Data.SqlClient.SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();
					myCommand.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegK250]";
					var resultado = (int)myCommand.ExecuteScalar();
					myCommand.Connection.Close();
					return resultado;
				}
			}
		}
		
    }
}

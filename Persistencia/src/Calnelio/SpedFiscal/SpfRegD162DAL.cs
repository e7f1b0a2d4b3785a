/*
 * Maps rows of the SQL Server table SpfRegD162 to SpfRegD162 objects and back through static
 * methods, each of which opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao
 * and disposes it with using blocks. Ler and LerTodos fill a DataSet and pass every row through
 * ParseSpfRegD162, so that method alone decides how column values become properties. Incluir and
 * Alterar bind the same thirteen data columns with the same types and lengths, so a column change
 * touches the SQL text, both parameter lists and the parser. Alterar and Excluir call Ler first
 * and return false without touching the table when the ID is not found.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>DAL para tabela SpfRegD162 </summary>
	public class SpfRegD162DAL
	{
		/// <param name="row">DataRow com valores a serem passados para objeto </param>
		/// <returns>SpfRegD162</returns>
		public static SpfRegD162 ParseSpfRegD162(DataRow row)
		{
			// Nullable columns are tested with IsNull before parsing; a present value is formatted
			// with ToString and parsed back, so both steps use the current culture.
			System.DateTime? _DT_DOC = null;
			if(!row.IsNull("DT_DOC")) _DT_DOC = System.DateTime.Parse(row["DT_DOC"].ToString());
			decimal? _VL_DOC = null;
			if(!row.IsNull("VL_DOC")) _VL_DOC = decimal.Parse(row["VL_DOC"].ToString());
			decimal? _VL_MERC = null;
			if(!row.IsNull("VL_MERC")) _VL_MERC = decimal.Parse(row["VL_MERC"].ToString());
			decimal? _PESO_BRT = null;
			if(!row.IsNull("PESO_BRT")) _PESO_BRT = decimal.Parse(row["PESO_BRT"].ToString());
			decimal? _PESO_LIQ = null;
			if(!row.IsNull("PESO_LIQ")) _PESO_LIQ = decimal.Parse(row["PESO_LIQ"].ToString());
			// ID, ID_PAI, LINHA and HASH need non-null values, because DBNull.ToString() gives an
			// empty string and long.Parse then throws FormatException. String columns never come
			// back as null: a NULL in REG, COD_MOD, SER, NUM_DOC or QTD_VOL becomes an empty
			// string.
			SpfRegD162 _SpfRegD162 = new SpfRegD162
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				DT_DOC = _DT_DOC,
				VL_DOC = _VL_DOC,
				VL_MERC = _VL_MERC,
				QTD_VOL = row["QTD_VOL"].ToString(),
				PESO_BRT = _PESO_BRT,
				PESO_LIQ = _PESO_LIQ
			};
			return _SpfRegD162;
		}


		/// <summary>
		/// Inclui um novo registro
		/// </summary>
		/// <param name="_SpfRegD162">objeto a ser incluso</param>
		/// <returns>ID</returns>
		public static long Incluir(SpfRegD162 _SpfRegD162)
		{
			// The connection is opened before the try block, so a connection failure reaches the
			// caller without the table-name message added below.
			using (SqlConnection oConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmdGravar = new SqlCommand())
			{
				cmdGravar.Connection = oConexao;
				cmdGravar.Connection.Open();

				try
				{
					// ID is not in the column list because the database assigns it; the trailing
					// SELECT in the same batch returns that new identity as bigint, which is what
					// ExecuteScalar reads.
					cmdGravar.CommandText =
					@"INSERT INTO [dbo].[SpfRegD162]
					(
						[dbo].[SpfRegD162].[ID_PAI],
						[dbo].[SpfRegD162].[LINHA],
						[dbo].[SpfRegD162].[HASH],
						[dbo].[SpfRegD162].[REG],
						[dbo].[SpfRegD162].[COD_MOD],
						[dbo].[SpfRegD162].[SER],
						[dbo].[SpfRegD162].[NUM_DOC],
						[dbo].[SpfRegD162].[DT_DOC],
						[dbo].[SpfRegD162].[VL_DOC],
						[dbo].[SpfRegD162].[VL_MERC],
						[dbo].[SpfRegD162].[QTD_VOL],
						[dbo].[SpfRegD162].[PESO_BRT],
						[dbo].[SpfRegD162].[PESO_LIQ]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_SER,
						@p_NUM_DOC,
						@p_DT_DOC,
						@p_VL_DOC,
						@p_VL_MERC,
						@p_QTD_VOL,
						@p_PESO_BRT,
						@p_PESO_LIQ
					);
					SELECT CONVERT(bigint, scope_identity())";
					cmdGravar.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD162.ID_PAI;
					cmdGravar.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD162.LINHA;
					cmdGravar.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD162.HASH;
					// A null string is sent as DBNull.Value, so the column is stored as NULL;
					// Alterar uses the same VarChar sizes.
					cmdGravar.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD162.REG == null ? System.DBNull.Value : _SpfRegD162.REG;
					cmdGravar.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegD162.COD_MOD == null ? System.DBNull.Value : _SpfRegD162.COD_MOD;
					cmdGravar.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegD162.SER == null ? System.DBNull.Value : _SpfRegD162.SER;
					cmdGravar.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegD162.NUM_DOC == null ? System.DBNull.Value : _SpfRegD162.NUM_DOC;
					// Each nullable value is cast to object so that both branches of the
					// conditional share a type with DBNull.Value; an empty value is stored as
					// NULL.
					cmdGravar.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = !_SpfRegD162.DT_DOC.HasValue ? System.DBNull.Value : (object)_SpfRegD162.DT_DOC;
					cmdGravar.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = !_SpfRegD162.VL_DOC.HasValue ? System.DBNull.Value : (object)_SpfRegD162.VL_DOC;
					cmdGravar.Parameters.Add("@p_VL_MERC", SqlDbType.Decimal).Value = !_SpfRegD162.VL_MERC.HasValue ? System.DBNull.Value : (object)_SpfRegD162.VL_MERC;
					cmdGravar.Parameters.Add("@p_QTD_VOL", SqlDbType.VarChar, 255).Value = _SpfRegD162.QTD_VOL == null ? System.DBNull.Value : _SpfRegD162.QTD_VOL;
					cmdGravar.Parameters.Add("@p_PESO_BRT", SqlDbType.Decimal).Value = !_SpfRegD162.PESO_BRT.HasValue ? System.DBNull.Value : (object)_SpfRegD162.PESO_BRT;
					cmdGravar.Parameters.Add("@p_PESO_LIQ", SqlDbType.Decimal).Value = !_SpfRegD162.PESO_LIQ.HasValue ? System.DBNull.Value : (object)_SpfRegD162.PESO_LIQ;

					var result = cmdGravar.ExecuteScalar();
					// The CONVERT to bigint makes the scalar a boxed long, so this unboxing cast
					// matches; any error inside the try is rethrown as a plain Exception whose
					// message puts the table name before the original message.
					return (long)result;
				}
				catch (System.Exception ex) { throw new System.Exception("[dbo].[SpfRegD162]DAL - Falha na inclusão no banco. \n" + ex.Message); }
			}
		}
		/// <summary>
		/// Retorna objeto conforme informação do ID da tabela
		/// </summary>
		/// <param name="SpfRegD162ID">ID para consulta</param>
		/// <returns>SpfRegD162</returns>
		public static SpfRegD162 Ler(long SpfRegD162ID)
		{
			SpfRegD162 _SpfRegD162 = new SpfRegD162();
			DataSet dataSet = new DataSet();
			using (SqlConnection oConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmdLocalizar = new SqlCommand())
			{
				cmdLocalizar.Connection = oConexao;
				cmdLocalizar.Connection.Open();
				// TOP 1 means only the first matching row is filled and parsed.
				cmdLocalizar.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD162] WHERE [dbo].[SpfRegD162].[ID] = @p_ID";
				cmdLocalizar.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD162ID;
				SqlDataAdapter dataAdapter = new SqlDataAdapter(cmdLocalizar);
				dataAdapter.Fill(dataSet);
				cmdLocalizar.Connection.Close();

				// An empty result gives null, which Alterar and Excluir use as their existence
				// test.
				if (dataSet.Tables[0].Rows.Count == 0)
					return null;
				else
				{
					_SpfRegD162 = ParseSpfRegD162(dataSet.Tables[0].Rows[0]);
					return _SpfRegD162;
				}
			}
		}
		/// <summary>
		/// Altera um registro
		/// </summary> 
		/// <param name="_SpfRegD162">objeto a ser alterado. Deve possuir um id válido</param>
		/// <returns>bool</returns>
		public static bool Alterar(SpfRegD162 _SpfRegD162)
		{
			//Verifica se o registro existe
			if (Ler(_SpfRegD162.ID) == null)
				return false;

			// Reached only after Ler has found the ID, which costs a separate connection and query
			// before the update runs.
			using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmdAlterar = new SqlCommand())
			{
				cmdAlterar.Connection = cnn;
				cmdAlterar.Connection.Open();

				try
				{
					cmdAlterar.CommandText =
					@"UPDATE [dbo].[SpfRegD162]
					SET
						[dbo].[SpfRegD162].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD162].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD162].[HASH] = @p_HASH,
						[dbo].[SpfRegD162].[REG] = @p_REG,
						[dbo].[SpfRegD162].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegD162].[SER] = @p_SER,
						[dbo].[SpfRegD162].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegD162].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegD162].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfRegD162].[VL_MERC] = @p_VL_MERC,
						[dbo].[SpfRegD162].[QTD_VOL] = @p_QTD_VOL,
						[dbo].[SpfRegD162].[PESO_BRT] = @p_PESO_BRT,
						[dbo].[SpfRegD162].[PESO_LIQ] = @p_PESO_LIQ
					WHERE [dbo].[SpfRegD162].[ID] = @p_ID";
					// @p_ID only selects the row to change; ID is not in the SET list, so it stays
					// the same.
					cmdAlterar.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD162.ID;
					cmdAlterar.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD162.ID_PAI;
					cmdAlterar.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD162.LINHA;
					cmdAlterar.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD162.HASH;
					cmdAlterar.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD162.REG == null ? System.DBNull.Value : _SpfRegD162.REG;
					cmdAlterar.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegD162.COD_MOD == null ? System.DBNull.Value : _SpfRegD162.COD_MOD;
					cmdAlterar.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegD162.SER == null ? System.DBNull.Value : _SpfRegD162.SER;
					cmdAlterar.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegD162.NUM_DOC == null ? System.DBNull.Value : _SpfRegD162.NUM_DOC;
					cmdAlterar.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = !_SpfRegD162.DT_DOC.HasValue ? System.DBNull.Value : (object)_SpfRegD162.DT_DOC;
					cmdAlterar.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = !_SpfRegD162.VL_DOC.HasValue ? System.DBNull.Value : (object)_SpfRegD162.VL_DOC;
					cmdAlterar.Parameters.Add("@p_VL_MERC", SqlDbType.Decimal).Value = !_SpfRegD162.VL_MERC.HasValue ? System.DBNull.Value : (object)_SpfRegD162.VL_MERC;
					cmdAlterar.Parameters.Add("@p_QTD_VOL", SqlDbType.VarChar, 255).Value = _SpfRegD162.QTD_VOL == null ? System.DBNull.Value : _SpfRegD162.QTD_VOL;
					cmdAlterar.Parameters.Add("@p_PESO_BRT", SqlDbType.Decimal).Value = !_SpfRegD162.PESO_BRT.HasValue ? System.DBNull.Value : (object)_SpfRegD162.PESO_BRT;
					cmdAlterar.Parameters.Add("@p_PESO_LIQ", SqlDbType.Decimal).Value = !_SpfRegD162.PESO_LIQ.HasValue ? System.DBNull.Value : (object)_SpfRegD162.PESO_LIQ;

					int result = cmdAlterar.ExecuteNonQuery();
					// True only when exactly one row was affected; an update that matches no row
					// returns false here rather than throwing.
					return result == 1;
				}
				catch (System.Exception ex) { throw new System.Exception("[dbo].[SpfRegD162]DAL - Falha na alteração no banco. \n" + ex.Message); }
			}
		}
		/// <summary>
		/// Excluir um registro existente no banco de dados.
		/// </summary>
		/// <param name="SpfRegD162ID">Id do registro a ser excluido.</param>
		/// <returns>Retorna se um registro foi excluido</returns>
		public static bool Excluir(long SpfRegD162ID)
		{
			//Verifica se o registro existe
			if (Ler(SpfRegD162ID) == null)
				return false;

			using (SqlConnection oConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmdExcluir = new SqlCommand())
			{
				cmdExcluir.Connection = oConexao;
				cmdExcluir.Connection.Open();

				try
				{
					//SQL de exclusão
					cmdExcluir.CommandText = "DELETE FROM [dbo].[SpfRegD162] WHERE [dbo].[SpfRegD162].[ID] = @p_ID";
					//Relaciona parâmetros
					cmdExcluir.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD162ID;
					//executa comando de exclusão
					int result = cmdExcluir.ExecuteNonQuery();
					cmdExcluir.Connection.Close();
					// True only when exactly one row was deleted.
					return result == 1;
				}
				catch (System.Exception ex) { throw new System.Exception("[dbo].[SpfRegD162]DAL - Falha na alteração no banco. \n" + ex.Message); }
			}
		}

		// <summary>
		// Retorna todos os registro da tabela SpfRegD162
		// </summary>
		// <param name="whereOrder">filtro a ser adicionado a consulta</param>
		// <returns>SpfRegD162 lista</returns>
		public static List<SpfRegD162> LerTodos(string whereOrder = null)
		{
			List<SpfRegD162> _lista = new List<SpfRegD162>();
			DataSet dataSet = new DataSet();
			using (SqlConnection oConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmdLocalizar = new SqlCommand())
			{
				cmdLocalizar.Connection = oConexao;
				cmdLocalizar.Connection.Open();
				cmdLocalizar.CommandText = @"SELECT * FROM [dbo].[SpfRegD162]";
				// whereOrder is appended as-is after a space: for example, "WHERE ID_PAI = 5 ORDER
				// BY LINHA" gives "SELECT * FROM [dbo].[SpfRegD162] WHERE ID_PAI = 5 ORDER BY
				// LINHA". A null adds nothing, and when no row matches the returned list is empty.
				if (whereOrder != null)//Coloca filtro e ou ordenação
					cmdLocalizar.CommandText += " " + whereOrder;

				SqlDataAdapter dataAdapter = new SqlDataAdapter(cmdLocalizar);
				dataAdapter.Fill(dataSet);
				cmdLocalizar.Connection.Close();

				foreach (DataRow row in dataSet.Tables[0].Rows)
				{
					_lista.Add(ParseSpfRegD162(row));
				}
				return _lista;
			}
		}
		/// <summary>
		/// Conta todos os registro da tabela SpfRegD162
		/// </summary>
		/// <returns>int</returns>
		public static int LerCount()
		{
			using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand cmdConta = new SqlCommand())
			{
				cmdConta.Connection = cnn;
				cmdConta.Connection.Open();
				cmdConta.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD162]";
				// COUNT(*) yields an SQL int, so the scalar unboxes directly to int.
				int _count = (int)cmdConta.ExecuteScalar();
				cmdConta.Connection.Close();
				return _count;
			}
		}
	}
}

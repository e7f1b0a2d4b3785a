using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

using Modelo;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
    /// Atributo do tipo DAL para acesso do objeto SpfRegK255
    /// </summary>
    public class SpfRegK255DAL
	{
		
		/// <summary>
        /// Método responsável pelo parse dos dados de retorno do banco de dados
        /// </summary>
        /// <param name="row">Registro/linha do resultado da consulta</param>
		/// <returns>Um objeto do tipo SpfRegK255 contendo os dados de retorno</returns>
        public static SpfRegK255 ParseSpfRegK255(DataRow row)
		{
            // Dates and decimals are read back through ToString and Parse, so they are parsed with
            // the current thread culture. A NULL column leaves the matching nullable field null.
            DateTime? _DT_CONS = null;
            if(!row.IsNull("DT_CONS"))
				_DT_CONS = DateTime.Parse(row["DT_CONS"].ToString());
            decimal? _QTD = null;
            if(!row.IsNull("QTD"))
				_QTD = decimal.Parse(row["QTD"].ToString());
			// ID, ID_PAI, LINHA and HASH have no null check, so a NULL in any of them makes
			// long.Parse throw FormatException. A NULL in a text column comes back as an empty
			// string, not null.
			SpfRegK255 _SpfRegK255 = new SpfRegK255
			{
				ID = long.Parse(row["ID"].ToString()), 
				ID_PAI = long.Parse(row["ID_PAI"].ToString()), 
				LINHA = long.Parse(row["LINHA"].ToString()), 
				HASH = long.Parse(row["HASH"].ToString()), 
				REG = row["REG"].ToString(), 
				DT_CONS = _DT_CONS, 
				COD_ITEM = row["COD_ITEM"].ToString(), 
				QTD = _QTD,
				COD_INS_SUBST = row["COD_INS_SUBST"].ToString()
			};
            return _SpfRegK255;
		}

        
		/// <summary>
        /// Método para inclusão de um objeto do tipo SpfRegK255 na base de dados
        /// </summary>
        /// <param name="_SpfRegK255">Objeto do tipo SpfRegK255 que será incluído no banco de dados</param>
		/// <returns>O ID (chave primária) gerada no banco de dados</returns>
        public static long Incluir(SpfRegK255 _SpfRegK255)
		{
			// Each call opens and disposes its own connection, and no transaction spans calls.
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = conn;
				cmd.Connection.Open();
				try
				{
					// The CONVERT to bigint is what makes the (long) unbox at the return work.
					// scope_identity() alone yields a decimal, and the cast would throw
					// InvalidCastException. ID is not inserted because the table supplies it.
					cmd.CommandText = 
					@"INSERT INTO [dbo].[SpfRegK255]
					(
						[dbo].[SpfRegK255].[ID_PAI],
						[dbo].[SpfRegK255].[LINHA],
						[dbo].[SpfRegK255].[HASH],
						[dbo].[SpfRegK255].[REG],
						[dbo].[SpfRegK255].[DT_CONS],
						[dbo].[SpfRegK255].[COD_ITEM],
						[dbo].[SpfRegK255].[QTD],
						[dbo].[SpfRegK255].[COD_INS_SUBST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_CONS,
						@p_COD_ITEM,
						@p_QTD,
						@p_COD_INS_SUBST
					);
					SELECT CONVERT(bigint, scope_identity())";
					cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegK255.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegK255.LINHA;
					cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegK255.HASH;
					// When a size is given, SqlClient truncates longer strings. REG keeps at most
					// 4 characters, and COD_ITEM and COD_INS_SUBST keep at most 60.
					cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegK255.REG == null) ? System.DBNull.Value : _SpfRegK255.REG;
					cmd.Parameters.Add("@p_DT_CONS", System.Data.SqlDbType.Date).Value = (_SpfRegK255.DT_CONS == null) ? System.DBNull.Value : _SpfRegK255.DT_CONS;
					cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegK255.COD_ITEM == null) ? System.DBNull.Value : _SpfRegK255.COD_ITEM;
					cmd.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal).Value = (_SpfRegK255.QTD == null) ? System.DBNull.Value : _SpfRegK255.QTD;
					cmd.Parameters.Add("@p_COD_INS_SUBST", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegK255.COD_INS_SUBST == null) ? System.DBNull.Value : _SpfRegK255.COD_INS_SUBST;
					var retorno = cmd.ExecuteScalar();
					return (long)retorno;
				}
				catch (Exception ex)
				{
					// Any failure, including the cast, reaches callers as a plain Exception
					// carrying only the inner message, so a catch for SqlException will not see
					// it.
					throw new System.Exception("[dbo].[SpfRegK255]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}
		
		
		/// <summary>
        /// Método para leitura de um registro específico da base dados
        /// </summary>
        /// <param name="SpfRegK255ID">ID do objeto que será consultado na base de dados</param>
		/// <returns>O objeto solicitado na consulta</returns>
        public static SpfRegK255 Ler(long SpfRegK255ID)
		{
			var _SpfRegK255 = new SpfRegK255();
			DataSet set = new DataSet();
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = conn;
				cmd.Connection.Open();
				// TOP 1 returns a single row even if more than one row shares the ID.
				cmd.CommandText ="SELECT TOP 1 * FROM [dbo].[SpfRegK255] WHERE [dbo].[SpfRegK255].[ID] = @p_ID";
				cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegK255ID;
				var da = new SqlDataAdapter(cmd);
				da.Fill(set);
				conn.Close();
			}
			// Tables[0] exists even when nothing matches, because the SELECT still returns its
			// schema. Zero rows means the result is null.
			if (set.Tables[0].Rows.Count == 0)
                return null;
            _SpfRegK255 = ParseSpfRegK255(set.Tables[0].Rows[0]);
			return _SpfRegK255; 
		}
		
		
		/// <summary>
        /// Método para alterar um objeto do tipo SpfRegK255 no banco de dados
        /// </summary>
        /// <param name="_SpfRegK255">Objeto do tipo SpfRegK255 que será alterado no banco de dados</param>
		/// <returns>TRUE caso a operação for bem sucedida e FALSE caso ocorra algum problema na operação</returns>
        public static bool Alterar(SpfRegK255 _SpfRegK255)
		{
			// An unknown ID returns false before any UPDATE is attempted. This read and the update
			// run on separate connections.
			var _SpfRegK255Old = Ler(_SpfRegK255.ID);
			if(_SpfRegK255Old == null)
				return false;
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = conn;
				cmd.Connection.Open();
				try
				{
					cmd.CommandText = 
					@"UPDATE [dbo].[SpfRegK255]
					SET
						[dbo].[SpfRegK255].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK255].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK255].[HASH] = @p_HASH,
						[dbo].[SpfRegK255].[REG] = @p_REG,
						[dbo].[SpfRegK255].[DT_CONS] = @p_DT_CONS,
						[dbo].[SpfRegK255].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK255].[QTD] = @p_QTD,
						[dbo].[SpfRegK255].[COD_INS_SUBST] = @p_COD_INS_SUBST
					WHERE [dbo].[SpfRegK255].[ID] = @p_ID";
					// ID only selects the row and is never changed.
					cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegK255.ID;
					cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegK255.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegK255.LINHA;
					cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegK255.HASH;
					cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegK255.REG == null) ? System.DBNull.Value : _SpfRegK255.REG;
					cmd.Parameters.Add("@p_DT_CONS", System.Data.SqlDbType.Date).Value = (_SpfRegK255.DT_CONS == null) ? System.DBNull.Value : _SpfRegK255.DT_CONS;
					cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegK255.COD_ITEM == null) ? System.DBNull.Value : _SpfRegK255.COD_ITEM;
					cmd.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal).Value = (_SpfRegK255.QTD == null) ? System.DBNull.Value : _SpfRegK255.QTD;
					cmd.Parameters.Add("@p_COD_INS_SUBST", System.Data.SqlDbType.VarChar, 60).Value = (_SpfRegK255.COD_INS_SUBST == null) ? System.DBNull.Value : _SpfRegK255.COD_INS_SUBST;
					var retorno = cmd.ExecuteNonQuery();
					// This is true only when exactly one row changed.
					return (retorno == 1); 
				}
				catch (Exception ex)
				{
					throw new System.Exception("[dbo].[SpfRegK255]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
				}
			}
		}
		
		
		/// <summary>
        /// Método para excluir um objeto do tipo SpfRegK255 no banco de dados
        /// </summary>
        /// <param name="SpfRegK255ID">ID  do objeto do tipo SpfRegK255 que será excluído no banco de dados</param>
		/// <returns>TRUE caso a operação for bem sucedida e FALSE caso ocorra algum problema na operação</returns>
        public static bool Excluir(long SpfRegK255ID)
		{
			// This does the same pre-read as Alterar, so an unknown ID gives false rather than an
			// exception.
			var _SpfRegK255 = Ler(SpfRegK255ID);
			if(_SpfRegK255 == null)
				return false;
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = conn;
				cmd.Connection.Open();
				try
				{
					cmd.CommandText = "DELETE FROM [dbo].[SpfRegK255] WHERE [dbo].[SpfRegK255].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegK255ID;
					var retorno = cmd.ExecuteNonQuery();
					conn.Close();
					return (retorno == 1);
				}
				catch (Exception ex)
				{
					throw new System.Exception("[dbo].[SpfRegK255]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
				}
			}
		}
		
	
		/// <summary>
        /// Método para leitura de multiplos registros da base dados
        /// </summary>
        /// <param name="whereOrder">Cláusulas where e/ou order by que deverão ser analisadas na base de dados</param>
		/// <returns>Objeto do tipo list contendo os registros obtidos na consulta</returns>
        public static List<SpfRegK255> LerTodos(string whereOrder = null)
		{
			var retorno = new List<SpfRegK255>();
			DataSet set = new DataSet();
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = conn;
				cmd.Connection.Open();
				cmd.CommandText ="SELECT * FROM [dbo].[SpfRegK255]";
				// whereOrder is appended verbatim after a space, so it must be a complete clause
				// starting with WHERE or ORDER BY, e.g. "WHERE ID_PAI = 5 ORDER BY LINHA". When it
				// is null, the whole table is read in no guaranteed order.
				if(whereOrder != null)
					cmd.CommandText += " " + whereOrder;
				var da = new SqlDataAdapter(cmd);
				da.Fill(set);
				conn.Close();
			}
			foreach (DataRow row in set.Tables[0].Rows)
			{
				retorno.Add(ParseSpfRegK255(row));
			}
			return retorno;
		}
		
		
		/// <summary>
        /// Método utilizado para contar o número de registros na base de dados
        /// </summary>
		/// <returns>Um inteiro contendo o número exato de registro no banco de dados</returns>
		public static int LerCount()
		{
			using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var cmd = new SqlCommand())
			{
				cmd.Connection = conn;
				cmd.Connection.Open();
				cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK255]";
				// COUNT(*) returns int, so the unbox to int matches. Unboxing it as long would
				// throw.
				int retorno = (int)cmd.ExecuteScalar();
				conn.Close();
				return retorno;
			}
		}
    }
}

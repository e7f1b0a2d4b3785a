using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using FiscalBr.EFDFiscal.BlocoD;
using Modelo.Configuracao;
using System.ComponentModel.DataAnnotations;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Objeto de negocio da tabela SpfRegD301 [SpfRegD301]
	/// </summary>	
	public class SpfRegD301
	{

		#region Propriedades
		/// <summary>
		/// [dbo].[SpfRegD301].[ID] bigint(19) PK Not Null
		/// </summary>
		public long ID { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD301].[ID_PAI] bigint(19) FK Not Null
		/// </summary>
		public long ID_PAI { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD301].[LINHA] int(10) UQ Not Null
		/// </summary>
		public long LINHA { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD301].[HASH] bigint(19) UQ Not Null
		/// </summary>
		public long HASH { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD301].[REG] nvarchar(4)
		/// </summary>
		public string REG { get; set; } = null;

		/// <summary>
		/// [dbo].[SpfRegD301].[NUM_DOC_CANC] nvarchar(255)
		/// </summary>
		public string NUM_DOC_CANC { get; set; } = null;

		#endregion

		#region Construtores

        /// <summary>
		/// Simple Constructor of SpfRegD301 instance
		/// </summary>
		public SpfRegD301()
		{
			// Construtor default nao faz nada.
		}

		/// <summary>
		/// Complete Constructor of SpfRegD301 instance
		/// </summary>
		public SpfRegD301(RegistroD301 spedObj, long idPai, long hash, long linha)
		{
            // ID stays 0 until the row is stored. Incluir never sends it and returns the identity
            // that the database assigns.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            NUM_DOC_CANC = Convert.ToString(spedObj.NumDocCanc);
        }

		#endregion
	}

	/// <summary>
	/// Classe DAL de SpfRegD301
	/// </summary>
	public class SpfRegD301DAL
	{
		/// <summary>
		/// Processa o objeto SpfRegD301 a partir do dataset gerado pela consulta.
		/// </summary>
		/// <returns>Um objeto do tipo SpfRegD301</returns>
		public static SpfRegD301 ParseSpfRegD301(DataRow row)
		{
			// A null ID, ID_PAI, LINHA or HASH makes long.Parse throw, because DBNull converts to
			// an empty string. A NULL REG or NUM_DOC_CANC comes back as an empty string rather
			// than null, so reading a row and passing it to Alterar stores empty strings where
			// NULL was.
			var m = new SpfRegD301
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_DOC_CANC = row["NUM_DOC_CANC"].ToString()
			};
			return (m);
		}

		/// <summary>
		///  Insere um objeto do tipo SpfRegD301 no banco de dados.
		/// </summary>
		/// <returns>O valor da primary key do objeto inserido.</returns>
		public static long Incluir(SpfRegD301 _SpfRegD301)
		{
			using (var DB = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = DB;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD301]
					(
						[dbo].[SpfRegD301].[ID_PAI],
						[dbo].[SpfRegD301].[LINHA],
						[dbo].[SpfRegD301].[HASH],
						[dbo].[SpfRegD301].[REG],
						[dbo].[SpfRegD301].[NUM_DOC_CANC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_DOC_CANC
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD301.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD301.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD301.HASH;
						// A null string goes to the database as NULL. The parameter size matches
						// the nvarchar(4) column, and SqlClient truncates longer strings to that
						// size before sending them.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD301.REG != null ? _SpfRegD301.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_NUM_DOC_CANC", SqlDbType.NVarChar, 255).Value = _SpfRegD301.NUM_DOC_CANC != null ? _SpfRegD301.NUM_DOC_CANC : (object)DBNull.Value;

						object rec = cmd.ExecuteScalar();

						// The query converts scope_identity() to bigint so ExecuteScalar returns a
						// boxed long. Without that CONVERT the value comes back as a decimal, and
						// this unboxing cast throws InvalidCastException.
						return (long)rec;
					}
					catch (Exception ex)
					{
						// The original exception is not kept as InnerException. Only its message
						// survives, appended after the table name.
						throw new Exception("[dbo].[SpfRegD301]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		///  Busca o objeto do tipo SpfRegD301 do banco de dados pela Primay Key.
		/// </summary>
		/// <returns>O objeto encontrado</returns>
		public static SpfRegD301 Ler(long SpfRegD301ID)
		{
			SpfRegD301 _retorno = new SpfRegD301();
			var _dataSet = new DataSet();

			using (var DB = new SqlConnection(RegraNegocio.Conexao))
			{				
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = DB;
					cmd.Connection.Open();
					
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD301] WHERE [dbo].[SpfRegD301].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD301ID;
					
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(_dataSet);
					cmd.Connection.Close();
					// This returns null, not an empty object, when no row has that ID. Alterar and
					// Excluir use this as their existence test.
					if (_dataSet.Tables[0].Rows.Count == 0) return null;

					_retorno = ParseSpfRegD301(_dataSet.Tables[0].Rows[0]);

					return _retorno;
				}
			}
		}

		/// <summary>
		/// Altera um objeto no banco de dados.
		/// </summary>
		/// <returns>um bool indicando sucesso ou não.</returns>
		public static bool Alterar(SpfRegD301 _SpfRegD301)
		{
			// A missing ID returns false without opening a second connection. The existence check
			// and the UPDATE run on separate connections, outside any transaction.
			if (Ler(_SpfRegD301.ID) != null)
			{
				using (var DB = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = DB;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD301]
					SET
						[dbo].[SpfRegD301].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD301].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD301].[HASH] = @p_HASH,
						[dbo].[SpfRegD301].[REG] = @p_REG,
						[dbo].[SpfRegD301].[NUM_DOC_CANC] = @p_NUM_DOC_CANC
					WHERE [dbo].[SpfRegD301].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD301.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD301.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD301.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD301.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD301.REG != null ? _SpfRegD301.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_NUM_DOC_CANC", SqlDbType.NVarChar, 255).Value = _SpfRegD301.NUM_DOC_CANC != null ? _SpfRegD301.NUM_DOC_CANC : (object)DBNull.Value;

							int ret = cmd.ExecuteNonQuery();
							// This is true only when exactly one row was updated.
							return (ret == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD301]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
				return false;
		}

		/// <summary>
		/// Exclui do banco de dados o objeto.
		/// </summary>
		/// <returns>um bool indicando sucesso ou não.</returns>
		public static bool Excluir(long SpfRegD301ID)
		{
			if (Ler(SpfRegD301ID) != null)
			{
				using (var DB = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = DB;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegD301] WHERE [dbo].[SpfRegD301].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD301ID;

							int ret = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							// This is true only when exactly one row was deleted.
							return (ret == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD301]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
				return false;
		}

		/// <summary>
		///  Recupera todos os objeto do tipo SpfRegD301 do banco de dados.
		/// </summary>
		/// <returns>Lista dos objetos encontrados</returns>
		public static List<SpfRegD301> LerTodos(string whereOrder = null)
		{			
			List<SpfRegD301> _retorno = new List<SpfRegD301>();
			var _dataSet = new DataSet();

			using (var DB = new SqlConnection(RegraNegocio.Conexao))
			{				
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = DB;
					cmd.Connection.Open();
					
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegD301]";
					// whereOrder is appended as raw SQL text after a single space, so it must be a
					// complete clause such as "WHERE ID_PAI = 5 ORDER BY LINHA". Null returns
					// every row.
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(_dataSet);
					cmd.Connection.Close();
					// An empty table gives an empty list, never null.
					foreach (DataRow row in _dataSet.Tables[0].Rows)
					{
						_retorno.Add(ParseSpfRegD301(row));
					}

					return _retorno;
				}
			}
		}

        /// <summary>
		/// Realiza um count do SELECT * na tabela.
        /// <example>
        ///     SpfRegD301DAL.LerCount();
        /// </example>
		/// </summary>
		/// <param>Não tem.</param>
		/// <returns>Um int com o número de registros.</returns>
		public static int LerCount()
        {
			using (var DB = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = DB;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD301]";

					// COUNT(*) yields a SQL int, which arrives as a boxed int, so this cast
					// matches.
					var count = (int) cmd.ExecuteScalar();

                    cmd.Connection.Close();
					return count;
				}
			}
        }
	}
}

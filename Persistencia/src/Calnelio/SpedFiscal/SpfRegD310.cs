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
	/// Objeto de negocio da tabela SpfRegD310 [SpfRegD310]
	/// </summary>	
	public class SpfRegD310
	{

		#region Propriedades
		/// <summary>
		/// [dbo].[SpfRegD310].[ID] bigint(19) PK Not Null
		/// </summary>
		public long ID { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD310].[ID_PAI] bigint(19) FK Not Null
		/// </summary>
		public long ID_PAI { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD310].[LINHA] int(10) UQ Not Null
		/// </summary>
		public long LINHA { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD310].[HASH] bigint(19) UQ Not Null
		/// </summary>
		public long HASH { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD310].[REG] nvarchar(4)
		/// </summary>
		public string REG { get; set; } = null;

		/// <summary>
		/// [dbo].[SpfRegD310].[COD_MUN_ORIG] nvarchar(7)
		/// </summary>
		public string COD_MUN_ORIG { get; set; } = null;

		/// <summary>
		/// [dbo].[SpfRegD310].[VL_SERV] decimal(18, 2)
		/// </summary>
		public decimal? VL_SERV { get; set; }

		/// <summary>
		/// [dbo].[SpfRegD310].[VL_BC_ICMS] decimal(18, 2)
		/// </summary>
		public decimal? VL_BC_ICMS { get; set; }

		/// <summary>
		/// [dbo].[SpfRegD310].[VL_ICMS] decimal(18, 2)
		/// </summary>
		public decimal? VL_ICMS { get; set; }

		#endregion

		#region Construtores

        /// <summary>
		/// Simple Constructor of SpfRegD310 instance
		/// </summary>
		public SpfRegD310()
		{
			// Construtor default nao faz nada.
		}

		/// <summary>
		/// Complete Constructor of SpfRegD310 instance
		/// </summary>
		public SpfRegD310(RegistroD310 spedObj, long idPai, long hash, long linha)
		{
            // ID stays 0 until insertion. Incluir does not send it and returns the identity the
            // database assigns.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_MUN_ORIG = Convert.ToString(spedObj.CodMunOrig);
            // Convert.ToDecimal turns a null source into 0, so a record built here never carries
            // null amounts. A zero amount and an absent amount are stored the same way.
            VL_SERV = Convert.ToDecimal(spedObj.VlServ);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
        }

		#endregion
	}

	/// <summary>
	/// Classe DAL de SpfRegD310
	/// </summary>
	public class SpfRegD310DAL
	{
		/// <summary>
		/// Processa o objeto SpfRegD310 a partir do dataset gerado pela consulta.
		/// </summary>
		/// <returns>Um objeto do tipo SpfRegD310</returns>
		public static SpfRegD310 ParseSpfRegD310(DataRow row)
		{
			// Null amount columns map back to null, so only rows loaded from the database can hold
			// null amounts. ToString and decimal.Parse both use the current culture, so the value
			// survives the round trip. NULL REG and COD_MUN_ORIG come back as empty strings, and
			// null ID, ID_PAI, LINHA or HASH make long.Parse throw.
			var m = new SpfRegD310
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MUN_ORIG = row["COD_MUN_ORIG"].ToString(),
				VL_SERV = !row.IsNull("VL_SERV") ? decimal.Parse(row["VL_SERV"].ToString()) : new Nullable<decimal>(),
				VL_BC_ICMS = !row.IsNull("VL_BC_ICMS") ? decimal.Parse(row["VL_BC_ICMS"].ToString()) : new Nullable<decimal>(),
				VL_ICMS = !row.IsNull("VL_ICMS") ? decimal.Parse(row["VL_ICMS"].ToString()) : new Nullable<decimal>()
			};
			return (m);
		}

		/// <summary>
		///  Insere um objeto do tipo SpfRegD310 no banco de dados.
		/// </summary>
		/// <returns>O valor da primary key do objeto inserido.</returns>
		public static long Incluir(SpfRegD310 _SpfRegD310)
		{
			using (var DB = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = DB;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD310]
					(
						[dbo].[SpfRegD310].[ID_PAI],
						[dbo].[SpfRegD310].[LINHA],
						[dbo].[SpfRegD310].[HASH],
						[dbo].[SpfRegD310].[REG],
						[dbo].[SpfRegD310].[COD_MUN_ORIG],
						[dbo].[SpfRegD310].[VL_SERV],
						[dbo].[SpfRegD310].[VL_BC_ICMS],
						[dbo].[SpfRegD310].[VL_ICMS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MUN_ORIG,
						@p_VL_SERV,
						@p_VL_BC_ICMS,
						@p_VL_ICMS
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD310.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD310.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD310.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD310.REG != null ? _SpfRegD310.REG : (object)DBNull.Value;
						// The parameter size matches the nvarchar(7) column, and SqlClient
						// truncates longer strings to 7 characters before sending them.
						cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.NVarChar, 7).Value = _SpfRegD310.COD_MUN_ORIG != null ? _SpfRegD310.COD_MUN_ORIG : (object)DBNull.Value;
						// An absent amount is sent as NULL. The columns are decimal(18, 2), so SQL
						// Server rounds extra places on conversion, for example 10.005 becomes
						// 10.01.
						cmd.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = !_SpfRegD310.VL_SERV.HasValue ? DBNull.Value : (object)_SpfRegD310.VL_SERV;
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegD310.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD310.VL_BC_ICMS;
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegD310.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD310.VL_ICMS;

						object rec = cmd.ExecuteScalar();

						// The bigint CONVERT in the query is what makes this unboxing to long
						// succeed. A plain scope_identity() returns a decimal and the cast throws.
						return (long)rec;
					}
					catch (Exception ex)
					{
						// Only the message of the original exception is kept. Its type and stack
						// trace are not passed on as InnerException.
						throw new Exception("[dbo].[SpfRegD310]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		///  Busca o objeto do tipo SpfRegD310 do banco de dados pela Primay Key.
		/// </summary>
		/// <returns>O objeto encontrado</returns>
		public static SpfRegD310 Ler(long SpfRegD310ID)
		{
			SpfRegD310 _retorno = new SpfRegD310();
			var _dataSet = new DataSet();

			using (var DB = new SqlConnection(RegraNegocio.Conexao))
			{				
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = DB;
					cmd.Connection.Open();
					
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD310] WHERE [dbo].[SpfRegD310].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD310ID;
					
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(_dataSet);
					cmd.Connection.Close();
					// This returns null when no row has the ID. Alterar and Excluir treat null as
					// "not found".
					if (_dataSet.Tables[0].Rows.Count == 0) return null;

					_retorno = ParseSpfRegD310(_dataSet.Tables[0].Rows[0]);

					return _retorno;
				}
			}
		}

		/// <summary>
		/// Altera um objeto no banco de dados.
		/// </summary>
		/// <returns>um bool indicando sucesso ou não.</returns>
		public static bool Alterar(SpfRegD310 _SpfRegD310)
		{
			// The existence check runs on its own connection before the UPDATE, with no
			// transaction spanning both. A missing ID returns false.
			if (Ler(_SpfRegD310.ID) != null)
			{
				using (var DB = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = DB;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD310]
					SET
						[dbo].[SpfRegD310].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD310].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD310].[HASH] = @p_HASH,
						[dbo].[SpfRegD310].[REG] = @p_REG,
						[dbo].[SpfRegD310].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD310].[VL_SERV] = @p_VL_SERV,
						[dbo].[SpfRegD310].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD310].[VL_ICMS] = @p_VL_ICMS
					WHERE [dbo].[SpfRegD310].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD310.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD310.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD310.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD310.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD310.REG != null ? _SpfRegD310.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.NVarChar, 7).Value = _SpfRegD310.COD_MUN_ORIG != null ? _SpfRegD310.COD_MUN_ORIG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = !_SpfRegD310.VL_SERV.HasValue ? DBNull.Value : (object)_SpfRegD310.VL_SERV;
							cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegD310.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD310.VL_BC_ICMS;
							cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegD310.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD310.VL_ICMS;

							int ret = cmd.ExecuteNonQuery();
							// This is true only when exactly one row changed.
							return (ret == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD310]DAL - Falha na alteração no banco. \n" + ex.Message);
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
		public static bool Excluir(long SpfRegD310ID)
		{
			if (Ler(SpfRegD310ID) != null)
			{
				using (var DB = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = DB;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegD310] WHERE [dbo].[SpfRegD310].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD310ID;

							int ret = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							// This is true only when exactly one row was deleted.
							return (ret == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD310]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
				return false;
		}

		/// <summary>
		///  Recupera todos os objeto do tipo SpfRegD310 do banco de dados.
		/// </summary>
		/// <returns>Lista dos objetos encontrados</returns>
		public static List<SpfRegD310> LerTodos(string whereOrder = null)
		{			
			List<SpfRegD310> _retorno = new List<SpfRegD310>();
			var _dataSet = new DataSet();

			using (var DB = new SqlConnection(RegraNegocio.Conexao))
			{				
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = DB;
					cmd.Connection.Open();
					
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegD310]";
					// whereOrder is appended as raw SQL after a space and must be a full clause
					// such as "WHERE ID_PAI = 5". Null returns every row.
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(_dataSet);
					cmd.Connection.Close();
					foreach (DataRow row in _dataSet.Tables[0].Rows)
					{
						_retorno.Add(ParseSpfRegD310(row));
					}

					return _retorno;
				}
			}
		}

        /// <summary>
		/// Realiza um count do SELECT * na tabela.
        /// <example>
        ///     SpfRegD310DAL.LerCount();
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

					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD310]";

					// COUNT(*) returns a SQL int, so it arrives as a boxed int and this cast
					// matches.
					var count = (int) cmd.ExecuteScalar();

                    cmd.Connection.Close();
					return count;
				}
			}
        }
	}
}

/*
 * Maps SPED fiscal record 1400 to a flat row object and stores it in table [dbo].[SpfReg1400]
 * through static ADO.NET methods. An SpfReg1400 is built either from a parsed Registro1400, with
 * ID 0 so that it goes to Incluir, or from a result row by ParseSpfReg1400, which Ler and LerTodos
 * use for every row they read. Each method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it when its using block ends, so calls
 * share no state. Alterar and Excluir call Ler first, so they use two connections and return false
 * without touching the table when the ID is absent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.Bloco1;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// One property per column of [dbo].[SpfReg1400]; ID is the identity assigned by the database,
    /// which Incluir reads back but never writes.
    /// </summary>
    public class SpfReg1400
    {
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_ITEM_IPM { get; set; }
		public string MUN { get; set; }
		public decimal? VALOR { get; set; }

		public SpfReg1400() { }

		/// <summary>
		/// Copies a parsed record for insertion; ID_PAI, HASH and LINHA come from the caller, not
		/// from the record.
		/// </summary>
		public SpfReg1400(Registro1400 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;  //Forçar inclusão no banco
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_ITEM_IPM = Convert.ToString(spedObj.CodItemIpm);
			this.MUN = Convert.ToString(spedObj.Mun);
			// Convert.ToDecimal returns a plain decimal, so VALOR always has a value on objects
			// built here, even though the column allows NULL.
			this.VALOR = Convert.ToDecimal(spedObj.Valor);
		}
    }

    public class SpfReg1400DAL
    {
		/// <summary>
		/// Cria um NOVO objeto a partir da linha do Banco de Dados - Converte os campos para os tipos corretos
		/// </summary>
		public static SpfReg1400 ParseSpfReg1400(DataRow row)
		{
			// NULL must be checked first: DBNull converts to an empty string, and decimal.Parse of
			// an empty string throws FormatException.
			decimal? VALOR = null;
			if (!row.IsNull("VALOR")) VALOR = decimal.Parse(row["VALOR"].ToString());

			// The other columns have no such check, so a NULL in ID, ID_PAI, LINHA or HASH makes
			// long.Parse throw, while a NULL text column becomes an empty string, not null.
			SpfReg1400 objeto = new SpfReg1400
			{ 
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_ITEM_IPM = row["COD_ITEM_IPM"].ToString(),
				MUN = row["MUN"].ToString(),
				VALOR = VALOR
			};

			return objeto;
		}

		/// <summary>
		/// Inclui um objeto no Banco de Dados
		/// </summary>
		public static long Incluir(SpfReg1400 _SpfReg1400)
		{
			using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand Comm = new SqlCommand())
				{
					Comm.Connection = Conn;
					Comm.Connection.Open();

					try
					{
						// ID is left out so the database fills it; SELECT CONVERT(bigint,
						// scope_identity()) returns that new value in the same batch, and the
						// CONVERT matters because scope_identity alone yields a decimal, which the
						// (long) unboxing below would reject with InvalidCastException.
						Comm.CommandText = 
							@"INSERT INTO [dbo].[SpfReg1400]
								(
									[dbo].[SpfReg1400].[ID_PAI],
									[dbo].[SpfReg1400].[LINHA],
									[dbo].[SpfReg1400].[HASH],
									[dbo].[SpfReg1400].[REG],
									[dbo].[SpfReg1400].[COD_ITEM_IPM],
									[dbo].[SpfReg1400].[MUN],
									[dbo].[SpfReg1400].[VALOR]
								)
								VALUES
								(
									@p_ID_PAI,
									@p_LINHA,
									@p_HASH,
									@p_REG,
									@p_COD_ITEM_IPM,
									@p_MUN,
									@p_VALOR
								);
								SELECT CONVERT(bigint, scope_identity())";
						
						// Null strings and a null VALOR are sent as DBNull.Value, since SqlClient
						// rejects a parameter whose Value is plain null as not supplied; the
						// VarChar sizes 4, 60 and 7 bound the text columns.
						Comm.Parameters.Add("@p_ID_PAI",			System.Data.SqlDbType.BigInt).Value = _SpfReg1400.ID_PAI;
						Comm.Parameters.Add("@p_LINHA",			System.Data.SqlDbType.BigInt).Value = _SpfReg1400.LINHA;
						Comm.Parameters.Add("@p_HASH",			System.Data.SqlDbType.BigInt).Value = _SpfReg1400.HASH;
						Comm.Parameters.Add("@p_REG",			System.Data.SqlDbType.VarChar, 4).Value = _SpfReg1400.REG == null ? (object)DBNull.Value : _SpfReg1400.REG;
						Comm.Parameters.Add("@p_COD_ITEM_IPM",			System.Data.SqlDbType.VarChar, 60).Value = _SpfReg1400.COD_ITEM_IPM == null ? (object)DBNull.Value : _SpfReg1400.COD_ITEM_IPM;
						Comm.Parameters.Add("@p_MUN",			System.Data.SqlDbType.VarChar, 7).Value = _SpfReg1400.MUN == null ? (object)DBNull.Value : _SpfReg1400.MUN;
						Comm.Parameters.Add("@p_VALOR",			System.Data.SqlDbType.Decimal).Value = _SpfReg1400.VALOR == null ? (object)DBNull.Value : _SpfReg1400.VALOR;

						object retorno = Comm.ExecuteScalar();

						return (long) retorno;
					}
					catch (Exception ex)
					{
						// Only failures after the connection opened reach this handler; they are
						// rethrown with the original message appended, without the original
						// exception as InnerException.
						throw new Exception("[dbo].[SpfReg1400]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Lê um objeto do DB pelo identificador único
		/// </summary>
		public static SpfReg1400 Ler(long SpfReg1400ID)
		{
			SpfReg1400 objeto = new SpfReg1400();

			DataSet ds = new DataSet();
			using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand Comm = new SqlCommand())
				{
					Comm.Connection = Conn;
					Comm.Connection.Open();

					// Looks up by ID; TOP 1 caps the result at one row, so only Rows[0] is ever
					// parsed.
					Comm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1400] WHERE [dbo].[SpfReg1400].[ID] = @p_ID";
					
					Comm.Parameters.Add("@p_ID",	System.Data.SqlDbType.BigInt).Value = SpfReg1400ID;

					// Fill puts the result in ds.Tables[0]; the connection is closed before
					// parsing, which then runs on the in-memory rows.
					SqlDataAdapter da = new SqlDataAdapter(Comm);
					da.Fill(ds);
					Comm.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0) return null; //Não encontrado
					
					objeto = ParseSpfReg1400(ds.Tables[0].Rows[0]);
					return objeto;
				}
			}
		}

		/// <summary>
		/// Alterar os dados do objeto no DB
		/// </summary>
		public static bool Alterar(SpfReg1400 _SpfReg1400)
		{
			if (Ler(_SpfReg1400.ID) != null) //Verifica se o objeto existe
			{
				using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand Comm = new SqlCommand())
					{
						Comm.Connection = Conn;
						Comm.Connection.Open();

						try
						{ 
							// Every column but ID is overwritten from the object, so properties
							// left null write NULL over the stored values.
							Comm.CommandText = 
								@"UPDATE [dbo].[SpfReg1400]
									SET
										[dbo].[SpfReg1400].[ID_PAI] = @p_ID_PAI,
										[dbo].[SpfReg1400].[LINHA] = @p_LINHA,
										[dbo].[SpfReg1400].[HASH] = @p_HASH,
										[dbo].[SpfReg1400].[REG] = @p_REG,
										[dbo].[SpfReg1400].[COD_ITEM_IPM] = @p_COD_ITEM_IPM,
										[dbo].[SpfReg1400].[MUN] = @p_MUN,
										[dbo].[SpfReg1400].[VALOR] = @p_VALOR
								WHERE [dbo].[SpfReg1400].[ID] = @p_ID";

							Comm.Parameters.Add("@p_ID",			System.Data.SqlDbType.BigInt).Value = _SpfReg1400.ID;
							Comm.Parameters.Add("@p_ID_PAI",			System.Data.SqlDbType.BigInt).Value = _SpfReg1400.ID_PAI;
							Comm.Parameters.Add("@p_LINHA",			System.Data.SqlDbType.BigInt).Value = _SpfReg1400.LINHA;
							Comm.Parameters.Add("@p_HASH",			System.Data.SqlDbType.BigInt).Value = _SpfReg1400.HASH;
							Comm.Parameters.Add("@p_REG",			System.Data.SqlDbType.VarChar, 4).Value = _SpfReg1400.REG == null ? (object)DBNull.Value : _SpfReg1400.REG;
							Comm.Parameters.Add("@p_COD_ITEM_IPM",			System.Data.SqlDbType.VarChar, 60).Value = _SpfReg1400.COD_ITEM_IPM == null ? (object)DBNull.Value : _SpfReg1400.COD_ITEM_IPM;
							Comm.Parameters.Add("@p_MUN",			System.Data.SqlDbType.VarChar, 7).Value = _SpfReg1400.MUN == null ? (object)DBNull.Value : _SpfReg1400.MUN;
							Comm.Parameters.Add("@p_VALOR",			System.Data.SqlDbType.Decimal).Value = _SpfReg1400.VALOR == null ? (object)DBNull.Value : _SpfReg1400.VALOR;

							int retorno = Comm.ExecuteNonQuery();

							// True only when exactly one row changed; a row deleted between the
							// Ler check and this UPDATE gives 0 and so false.
							return retorno == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1400]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Exclui o objeto pelo identificador único
		/// </summary>
		public static bool Excluir(long SpfReg1400ID)
		{
			if (Ler(SpfReg1400ID) != null) //Verifica se o objeto existe
			{
				using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand Comm = new SqlCommand())
					{
						Comm.Connection = Conn;
						Comm.Connection.Open();

						try
						{
							Comm.CommandText = "DELETE FROM [dbo].[SpfReg1400] WHERE [dbo].[SpfReg1400].[ID] = @p_ID";

							Comm.Parameters.Add("@p_ID",	System.Data.SqlDbType.BigInt).Value = SpfReg1400ID;

							// As in Alterar, the result is true only when exactly one row was
							// deleted.
							int retorno = Comm.ExecuteNonQuery();
							Comm.Connection.Close();

							return retorno == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1400]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Lê uma lista de objetos do DB
		/// </summary>
		/// <param name="whereOrder">Cláusulas WHERE/ORDER BY acrescentadas à consulta</param>
		public static List<SpfReg1400> LerTodos(string whereOrder = null)
		{
			// Returns an empty list, not null, when nothing matches.
			List<SpfReg1400> objeto = new List<SpfReg1400>();

			DataSet ds = new DataSet();
			using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand Comm = new SqlCommand())
				{
					Comm.Connection = Conn;
					Comm.Connection.Open();

					Comm.CommandText = "SELECT * FROM [dbo].[SpfReg1400]";
					// whereOrder is appended as raw SQL after a space, so it must hold complete
					// clauses; for example "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM
					// [dbo].[SpfReg1400] WHERE ID_PAI = 5 ORDER BY LINHA, and null returns every
					// row.
					if (whereOrder != null) Comm.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(Comm);
					da.Fill(ds);
					Comm.Connection.Close();

					foreach (DataRow Item in ds.Tables[0].Rows)
					{
						objeto.Add(ParseSpfReg1400(Item));
					}

					//Retorna coleção do objeto
					return objeto;
				}
			}
		}

		/// <summary>
		/// Retorna a quantidade de objetos no banco de dados
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection Conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand Comm = new SqlCommand())
				{
					Comm.Connection = Conn;
					Comm.Connection.Open();

					Comm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1400]";
					// COUNT(*) yields a SQL int, so the direct unboxing to int works; an empty
					// table returns 0.
					int total = (int) Comm.ExecuteScalar();
					Comm.Connection.Close();

					return total;
				}
			}
		}
	}
}

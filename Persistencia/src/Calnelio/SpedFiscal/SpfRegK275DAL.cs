/*
 * Moves rows of the SpfRegK275 table to and from SpfRegK275 objects with ADO.NET, through static
 * methods to insert, read by ID, update, delete, list with an optional filter and count. Each
 * method opens its own SqlConnection from RegraNegocio.Conexao and disposes it through using
 * blocks, so calls share no connection or state. Reads fill a DataSet and pass each row through
 * ParseSpfRegK275. Alterar and Excluir first call Ler to check that the row exists, which costs a
 * separate connection and query before the change itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.BlocoK;
using FiscalBr.Common.Sped;
namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Static data-access methods only; the class keeps no fields.
	/// </summary>
	public class SpfRegK275DAL
	{
		/// <summary>
		/// Builds an SpfRegK275 from one DataRow whose columns must carry these exact names; ID,
		/// ID_PAI, LINHA and HASH go through long.Parse on their text, so a NULL in any of them
		/// turns into an empty string and the parse throws.
		/// </summary>
		public static SpfRegK275 ParseSpfRegK275(DataRow row)
		{
			// Both quantities stay null when the column is NULL, keeping "no value" apart from
			// zero; e.g. a NULL QTD_COR_NEG gives QTD_COR_NEG == null, not 0.
			decimal? QtdCorPosTemp = null;
			if(row.IsNull("QTD_COR_POS") == false)
				QtdCorPosTemp = Decimal.Parse(row["QTD_COR_POS"].ToString());
			
			decimal? QtdCorNegTemp = null;
			if(row.IsNull("QTD_COR_NEG") == false)
				QtdCorNegTemp = Decimal.Parse(row["QTD_COR_NEG"].ToString());
			
			// String columns are read with ToString, so a NULL REG, COD_ITEM or COD_INS_SUBST
			// arrives as an empty string rather than null.
			SpfRegK275 temObj = new SpfRegK275{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				QTD_COR_POS = QtdCorPosTemp,
				QTD_COR_NEG = QtdCorNegTemp,
				COD_INS_SUBST = row["COD_INS_SUBST"].ToString(),
			};
			return temObj;
		}

		/// <summary>
		/// Inserts every column except ID and returns the new ID; the batch ends with SELECT
		/// CONVERT(bigint, scope_identity()), so ExecuteScalar yields the identity this INSERT
		/// generated in this scope.
		/// </summary>
		public static long Incluir(SpfRegK275 _SpfRegK275)
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					// The connection opens before the try, so a failure to connect escapes as the
					// original exception, while errors inside the try get the table-named message.
					cmd.Connection.Open();
					try
					{
						// Incluindo pelo comando Insert
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegK275]
					(
						[dbo].[SpfRegK275].[ID_PAI],
						[dbo].[SpfRegK275].[LINHA],
						[dbo].[SpfRegK275].[HASH],
						[dbo].[SpfRegK275].[REG],
						[dbo].[SpfRegK275].[COD_ITEM],
						[dbo].[SpfRegK275].[QTD_COR_POS],
						[dbo].[SpfRegK275].[QTD_COR_NEG],
						[dbo].[SpfRegK275].[COD_INS_SUBST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM,
						@p_QTD_COR_POS,
						@p_QTD_COR_NEG,
						@p_COD_INS_SUBST
					);
					SELECT CONVERT(bigint, scope_identity())";
						// Id do Pai
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK275.ID_PAI;
						// Numero de Linha
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK275.LINHA;
						// Hash
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK275.HASH;
						// Reg
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegK275.REG != null ? _SpfRegK275.REG : System.DBNull.Value);
						// Cod_Item
						cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegK275.COD_ITEM != null ? _SpfRegK275.COD_ITEM : System.DBNull.Value);
						// Qtd_Cor_Pos
						cmd.Parameters.Add("@p_QTD_COR_POS", SqlDbType.Decimal).Value = (_SpfRegK275.QTD_COR_POS == null ? System.DBNull.Value : _SpfRegK275.QTD_COR_POS);
						// Qtd_Cor_Neg
						cmd.Parameters.Add("@p_QTD_COR_NEG", SqlDbType.Decimal).Value = (_SpfRegK275.QTD_COR_NEG == null ? System.DBNull.Value : _SpfRegK275.QTD_COR_NEG);
						// Cod_Ins_Subst
						cmd.Parameters.Add("@p_COD_INS_SUBST", SqlDbType.VarChar, 60).Value = (_SpfRegK275.COD_INS_SUBST != null ? _SpfRegK275.COD_INS_SUBST : System.DBNull.Value);

						//Executando a instrução sql
						System.Object IdTemp = cmd.ExecuteScalar();
						// The SQL-side CONVERT to bigint is what lets this object be unboxed
						// straight to long.
						return (long)IdTemp;
					}
					catch (Exception ex)
					{
						// The caller sees the table prefix plus the database's own message text.
						throw new Exception("[dbo].[SpfRegK275]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row with the given ID, or null when none exists; Alterar and Excluir use
		/// that null as their existence test.
		/// </summary>
		public static SpfRegK275 Ler(long SpfRegK275ID)
		{
			SpfRegK275 temObj = new SpfRegK275();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegK275] WHERE [dbo].[SpfRegK275].[ID] = @p_ID";
					// Id
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK275ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					cmd.Connection.Close();

					// No matching ID leaves the first table empty, so null is returned instead of
					// an object with default fields.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					temObj = ParseSpfRegK275(ds.Tables[0].Rows[0]);

					return temObj;
				}
			}
		}

		/// <summary>
		/// Overwrites all columns except ID for the row with a matching ID; returns true only when
		/// exactly one row was updated.
		/// </summary>
		public static bool Alterar(SpfRegK275 _SpfRegK275)
		{
			if (Ler(_SpfRegK275.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							// Alterando pelo comando UPDATE

							cmd.CommandText = @"UPDATE [dbo].[SpfRegK275]
					SET
						[dbo].[SpfRegK275].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK275].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK275].[HASH] = @p_HASH,
						[dbo].[SpfRegK275].[REG] = @p_REG,
						[dbo].[SpfRegK275].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK275].[QTD_COR_POS] = @p_QTD_COR_POS,
						[dbo].[SpfRegK275].[QTD_COR_NEG] = @p_QTD_COR_NEG,
						[dbo].[SpfRegK275].[COD_INS_SUBST] = @p_COD_INS_SUBST
					WHERE [dbo].[SpfRegK275].[ID] = @p_ID";

							// Id
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK275.ID;
							// Id do Pai
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK275.ID_PAI;
							// Numero de Linha
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK275.LINHA;
							// Hash
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK275.HASH;
							// Reg
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegK275.REG != null ? _SpfRegK275.REG : System.DBNull.Value);
							// Cod_Item
							cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegK275.COD_ITEM != null ? _SpfRegK275.COD_ITEM : System.DBNull.Value);
							// Qtd_Cor_Pos
							cmd.Parameters.Add("@p_QTD_COR_POS", SqlDbType.Decimal).Value = (_SpfRegK275.QTD_COR_POS == null ? System.DBNull.Value : _SpfRegK275.QTD_COR_POS);
							// Qtd_Cor_Neg
							cmd.Parameters.Add("@p_QTD_COR_NEG", SqlDbType.Decimal).Value = (_SpfRegK275.QTD_COR_NEG == null ? System.DBNull.Value : _SpfRegK275.QTD_COR_NEG);
							// Cod_Ins_Subst
							cmd.Parameters.Add("@p_COD_INS_SUBST", SqlDbType.VarChar, 60).Value = (_SpfRegK275.COD_INS_SUBST != null ? _SpfRegK275.COD_INS_SUBST : System.DBNull.Value);

							int linhasMod = cmd.ExecuteNonQuery();

							return linhasMod == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK275]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}

				}
			}
			// Reached only when Ler found no row for the ID, so no UPDATE is sent.
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID after the same Ler check as Alterar; false means no
		/// row existed or the DELETE did not affect exactly one row.
		/// </summary>
		public static bool Excluir(long SpfRegK275ID)
		{
			if (Ler(SpfRegK275ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							// DELETE - Exclusão 

							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegK275] WHERE [dbo].[SpfRegK275].[ID] = @p_ID";
							// Id
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK275ID;

							int linhasMod = cmd.ExecuteNonQuery();

							cmd.Connection.Close();

							return (linhasMod == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK275]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns all rows, or a subset when whereOrder is given: its text is appended verbatim
		/// after the SELECT, so it must be a full clause such as "WHERE ID_PAI = 5 ORDER BY LINHA".
		/// </summary>
		public static List<SpfRegK275> LerTodos(String whereOrder = null)
		{
			List<SpfRegK275> temLista = new List<SpfRegK275>();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegK275]";

					if (whereOrder != null)
						cmd.CommandText = cmd.CommandText + " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					// No rows gives an empty list, never null.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						temLista.Add(ParseSpfRegK275(row));
					}
					return temLista;
				}
			}
		}

		/// <summary>
		/// Counts every row in the table; COUNT(*) returns a SQL int, which is why the scalar can
		/// be unboxed directly to Int32.
		/// </summary>
		public static Int32 LerCount()
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegK275]";

					Int32 totalReg = (Int32)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return totalReg;
				}
			}
		}

	}
}

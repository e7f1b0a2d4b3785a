/*
 * Reads and writes rows of the SQL Server table dbo.SpfRegD610, mapping each row to an SpfRegD610
 * object and back. Every method opens its own connection from RegraNegocio.Conexao, and the class
 * holds no fields, so calls share nothing but that connection string. ParseSpfRegD610 is the one
 * row-to-object converter, used by Ler and LerTodos. Alterar and Excluir first call Ler to confirm
 * the ID exists, which costs a separate connection and query, and they return false when it
 * doesn't. Incluir and Alterar bind the same typed parameters, turning null strings and null
 * decimals into DBNull.
 */
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Data;

using Modelo.Configuracao;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Static-only data access class: nothing is cached between calls, so each method sees the
	/// table as it is at that moment.
	/// </summary>
	public class SpfRegD610DAL
	{
		/// <summary>
		/// Faz o parse de uma linha do dataset para o objeto na memória
		/// </summary>
		/// <param name="row">Linha do Dataset</param>
		/// <returns>Retorna o dado já convertido para objeto em memória</returns>
		public static SpfRegD610 ParseSpfRegD610(DataRow row)
		{
			// Each nullable decimal stays null when the column holds DBNull. Otherwise the value
			// goes through ToString and decimal.Parse, which both use the current culture and so
			// agree; for example 12.5 becomes "12,5" under a comma culture and parses back to
			// 12.5.
			decimal? nullableQTD = null; //verificação de campo nulo :QTD
			if (!row.IsNull("QTD")) nullableQTD = decimal.Parse(row["QTD"].ToString());
			decimal? nullableVL_ITEM = null; //verificação de campo nulo :VL_ITEM
			if (!row.IsNull("VL_ITEM")) nullableVL_ITEM = decimal.Parse(row["VL_ITEM"].ToString());
			decimal? nullableVL_DESC = null; //verificação de campo nulo :VL_DESC
			if (!row.IsNull("VL_DESC")) nullableVL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			decimal? nullableALIQ_ICMS = null; //verificação de campo nulo :ALIQ_ICMS
			if (!row.IsNull("ALIQ_ICMS")) nullableALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
			decimal? nullableVL_BC_ICMS = null; //verificação de campo nulo :VL_BC_ICMS
			if (!row.IsNull("VL_BC_ICMS")) nullableVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? nullableVL_ICMS = null; //verificação de campo nulo :VL_ICMS
			if (!row.IsNull("VL_ICMS")) nullableVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			decimal? nullableVL_BC_ICMS_ST = null; //verificação de campo nulo :VL_BC_ICMS_ST
			if (!row.IsNull("VL_BC_ICMS_ST")) nullableVL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
			decimal? nullableVL_ICMS_ST = null; //verificação de campo nulo :VL_ICMS_ST
			if (!row.IsNull("VL_ICMS_ST")) nullableVL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
			decimal? nullableVL_RED_BC = null; //verificação de campo nulo :VL_RED_BC
			if (!row.IsNull("VL_RED_BC")) nullableVL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());
			decimal? nullableVL_PIS = null; //verificação de campo nulo :VL_PIS
			if (!row.IsNull("VL_PIS")) nullableVL_PIS = decimal.Parse(row["VL_PIS"].ToString());
			decimal? nullableVL_COFINS = null; //verificação de campo nulo :VL_COFINS
			if (!row.IsNull("VL_COFINS")) nullableVL_COFINS = decimal.Parse(row["VL_COFINS"].ToString());

			// ID, ID_PAI, LINHA and HASH are parsed with no null check, so a DBNull there becomes
			// an empty string and long.Parse throws FormatException. String columns use ToString,
			// so a NULL read from the database comes back as an empty string, not null.
			SpfRegD610 _SpfRegD610 = new SpfRegD610
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_CLASS = row["COD_CLASS"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				QTD = nullableQTD,
				UNID = row["UNID"].ToString(),
				VL_ITEM = nullableVL_ITEM,
				VL_DESC = nullableVL_DESC,
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				ALIQ_ICMS = nullableALIQ_ICMS,
				VL_BC_ICMS = nullableVL_BC_ICMS,
				VL_ICMS = nullableVL_ICMS,
				VL_BC_ICMS_ST = nullableVL_BC_ICMS_ST,
				VL_ICMS_ST = nullableVL_ICMS_ST,
				VL_RED_BC = nullableVL_RED_BC,
				VL_PIS = nullableVL_PIS,
				VL_COFINS = nullableVL_COFINS,
				COD_CTA = row["COD_CTA"].ToString()

			};
					
			return _SpfRegD610;
		}

		/// <summary>
		/// Incluir um novo registro no banco de dados
		/// </summary>
		/// <param name="_SpfRegD610"></param>
		/// <returns></returns>
		public static long Incluir(SpfRegD610 _SpfRegD610)
		{
			// A new connection is made for each call and disposed when the using block ends,
			// including when an exception leaves it.
			using (SqlConnection SqlCon = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = SqlCon;
					// Open runs before the try, so a connection failure reaches the caller
					// unwrapped, without the DAL message prefix.
					cmd.Connection.Open();
					try
					{
						// ID is left out of the column list so the table's identity column
						// supplies it. The trailing SELECT returns scope_identity() from this same
						// batch, converted to bigint, so the ExecuteScalar result can be cast
						// straight to long.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD610]
					(
						[dbo].[SpfRegD610].[ID_PAI],
						[dbo].[SpfRegD610].[LINHA],
						[dbo].[SpfRegD610].[HASH],
						[dbo].[SpfRegD610].[REG],
						[dbo].[SpfRegD610].[COD_CLASS],
						[dbo].[SpfRegD610].[COD_ITEM],
						[dbo].[SpfRegD610].[QTD],
						[dbo].[SpfRegD610].[UNID],
						[dbo].[SpfRegD610].[VL_ITEM],
						[dbo].[SpfRegD610].[VL_DESC],
						[dbo].[SpfRegD610].[CST_ICMS],
						[dbo].[SpfRegD610].[CFOP],
						[dbo].[SpfRegD610].[ALIQ_ICMS],
						[dbo].[SpfRegD610].[VL_BC_ICMS],
						[dbo].[SpfRegD610].[VL_ICMS],
						[dbo].[SpfRegD610].[VL_BC_ICMS_ST],
						[dbo].[SpfRegD610].[VL_ICMS_ST],
						[dbo].[SpfRegD610].[VL_RED_BC],
						[dbo].[SpfRegD610].[VL_PIS],
						[dbo].[SpfRegD610].[VL_COFINS],
						[dbo].[SpfRegD610].[COD_CTA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_CLASS,
						@p_COD_ITEM,
						@p_QTD,
						@p_UNID,
						@p_VL_ITEM,
						@p_VL_DESC,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_VL_RED_BC,
						@p_VL_PIS,
						@p_VL_COFINS,
						@p_COD_CTA
					);
					SELECT CONVERT(bigint, scope_identity())";
					// Each parameter name must match a placeholder in the SQL text. The VarChar
					// sizes are 4, 4, 60, 6, 3, 4 and 255, and Alterar repeats them, so a column
					// size change has to be made in both places.
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD610.ID_PAI;
cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD610.LINHA;
cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD610.HASH;
// A null string is sent as DBNull, because a parameter whose Value is null counts as not supplied
// and the command would fail.
cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ( _SpfRegD610.REG == null)? (object)DBNull.Value: _SpfRegD610.REG;
cmd.Parameters.Add("@p_COD_CLASS", SqlDbType.VarChar, 4).Value = ( _SpfRegD610.COD_CLASS == null)? (object)DBNull.Value: _SpfRegD610.COD_CLASS;
cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = ( _SpfRegD610.COD_ITEM == null)? (object)DBNull.Value: _SpfRegD610.COD_ITEM;
// The cast to object gives both branches of the conditional one type. A non-null decimal? is boxed
// as a plain decimal.
cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = _SpfRegD610.QTD == null ? DBNull.Value : (object)_SpfRegD610.QTD;
cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = ( _SpfRegD610.UNID == null)? (object)DBNull.Value: _SpfRegD610.UNID;
cmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = _SpfRegD610.VL_ITEM == null ? DBNull.Value : (object)_SpfRegD610.VL_ITEM;
cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = _SpfRegD610.VL_DESC == null ? DBNull.Value : (object)_SpfRegD610.VL_DESC;
cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = ( _SpfRegD610.CST_ICMS == null)? (object)DBNull.Value: _SpfRegD610.CST_ICMS;
cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = ( _SpfRegD610.CFOP == null)? (object)DBNull.Value: _SpfRegD610.CFOP;
cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegD610.ALIQ_ICMS == null ? DBNull.Value : (object)_SpfRegD610.ALIQ_ICMS;
cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegD610.VL_BC_ICMS == null ? DBNull.Value : (object)_SpfRegD610.VL_BC_ICMS;
cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegD610.VL_ICMS == null ? DBNull.Value : (object)_SpfRegD610.VL_ICMS;
cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD610.VL_BC_ICMS_ST == null ? DBNull.Value : (object)_SpfRegD610.VL_BC_ICMS_ST;
cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD610.VL_ICMS_ST == null ? DBNull.Value : (object)_SpfRegD610.VL_ICMS_ST;
cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegD610.VL_RED_BC == null ? DBNull.Value : (object)_SpfRegD610.VL_RED_BC;
cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegD610.VL_PIS == null ? DBNull.Value : (object)_SpfRegD610.VL_PIS;
cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegD610.VL_COFINS == null ? DBNull.Value : (object)_SpfRegD610.VL_COFINS;
cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = ( _SpfRegD610.COD_CTA == null)? (object)DBNull.Value: _SpfRegD610.COD_CTA;
					// ExecuteScalar returns the first column of the first row produced by the
					// batch, which is the new identity from the SELECT.
					return (long)cmd.ExecuteScalar();
					}
					catch (Exception ex)
					{
						// The new exception carries only the original message text, not the inner
						// exception, so callers catch a plain Exception.
						throw new Exception("[dbo].[SpfRegD610]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}


				}
			}

		}

		/// <summary>
		/// Faz a leitura no banco de dados do registro com o ID informado
		/// </summary>
		/// <param name="SpfRegD610ID">ID do registro</param>
		/// <returns></returns>
		public static SpfRegD610 Ler(long SpfRegD610ID)
		{
			// This initial object is never returned: the method returns either null or the parsed
			// row.
			SpfRegD610 rtn = new SpfRegD610();

			DataSet Ds = new DataSet();

			// Ler is also called by Alterar and Excluir before their own connection is opened, so
			// those methods use two connections in sequence.
			using (SqlConnection SqlCon = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = SqlCon;
					cmd.Connection.Open();

					//Comando SQL primeira opção do where
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD610] WHERE [dbo].[SpfRegD610].[ID] = @p_ID";
					
					// The ID is bound as BigInt to match the long key.
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD610ID;
					
					// The adapter runs the SELECT into one DataTable at Ds.Tables[0]. Because the
					// connection is already open, Fill leaves it open, which is why it is closed
					// explicitly afterwards.
					SqlDataAdapter Da = new SqlDataAdapter(cmd);
					Da.Fill(Ds);
					cmd.Connection.Close();

					//se não encontrar o registro no banco, retorna um Nulo para o objeto
					if (Ds.Tables[0].Rows.Count == 0)
						return null;

					// Only the first row is parsed. TOP 1 caps the result at one row even if
					// several rows shared the ID.
					rtn = ParseSpfRegD610(Ds.Tables[0].Rows[0]);
					return rtn;
				}
			}
		}

		/// <summary>
		/// Alterar os dados do registro que foi editado
		/// </summary>
		/// <param name="_SpfRegD610"></param>
		/// <returns></returns>
		public static bool Alterar(SpfRegD610 _SpfRegD610)
		{

			// A missing ID returns false without running the UPDATE. If the row is deleted by
			// someone else between this check and the UPDATE, ExecuteNonQuery returns 0 and the
			// method still returns false.
			if (Ler(_SpfRegD610.ID) != null) // verifica se existe
			{
				using (SqlConnection SqlCon = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = SqlCon;
						cmd.Connection.Open();
						try
						{
							// Every column except ID is overwritten from the object, so a property
							// left null is written as NULL rather than keeping the stored value.
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD610]
					SET
						[dbo].[SpfRegD610].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD610].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD610].[HASH] = @p_HASH,
						[dbo].[SpfRegD610].[REG] = @p_REG,
						[dbo].[SpfRegD610].[COD_CLASS] = @p_COD_CLASS,
						[dbo].[SpfRegD610].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegD610].[QTD] = @p_QTD,
						[dbo].[SpfRegD610].[UNID] = @p_UNID,
						[dbo].[SpfRegD610].[VL_ITEM] = @p_VL_ITEM,
						[dbo].[SpfRegD610].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegD610].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegD610].[CFOP] = @p_CFOP,
						[dbo].[SpfRegD610].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD610].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD610].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD610].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegD610].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegD610].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegD610].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegD610].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegD610].[COD_CTA] = @p_COD_CTA
					WHERE [dbo].[SpfRegD610].[ID] = @p_ID";
							// @p_ID is used only in the WHERE clause and selects the row to
							// change.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD610.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD610.ID_PAI;
cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD610.LINHA;
cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD610.HASH;
cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ( _SpfRegD610.REG == null)? (object)DBNull.Value: _SpfRegD610.REG;
cmd.Parameters.Add("@p_COD_CLASS", SqlDbType.VarChar, 4).Value = ( _SpfRegD610.COD_CLASS == null)? (object)DBNull.Value: _SpfRegD610.COD_CLASS;
cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = ( _SpfRegD610.COD_ITEM == null)? (object)DBNull.Value: _SpfRegD610.COD_ITEM;
cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = _SpfRegD610.QTD == null ? DBNull.Value : (object)_SpfRegD610.QTD;
cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = ( _SpfRegD610.UNID == null)? (object)DBNull.Value: _SpfRegD610.UNID;
cmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = _SpfRegD610.VL_ITEM == null ? DBNull.Value : (object)_SpfRegD610.VL_ITEM;
cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = _SpfRegD610.VL_DESC == null ? DBNull.Value : (object)_SpfRegD610.VL_DESC;
cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = ( _SpfRegD610.CST_ICMS == null)? (object)DBNull.Value: _SpfRegD610.CST_ICMS;
cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = ( _SpfRegD610.CFOP == null)? (object)DBNull.Value: _SpfRegD610.CFOP;
cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegD610.ALIQ_ICMS == null ? DBNull.Value : (object)_SpfRegD610.ALIQ_ICMS;
cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegD610.VL_BC_ICMS == null ? DBNull.Value : (object)_SpfRegD610.VL_BC_ICMS;
cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegD610.VL_ICMS == null ? DBNull.Value : (object)_SpfRegD610.VL_ICMS;
cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD610.VL_BC_ICMS_ST == null ? DBNull.Value : (object)_SpfRegD610.VL_BC_ICMS_ST;
cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD610.VL_ICMS_ST == null ? DBNull.Value : (object)_SpfRegD610.VL_ICMS_ST;
cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegD610.VL_RED_BC == null ? DBNull.Value : (object)_SpfRegD610.VL_RED_BC;
cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegD610.VL_PIS == null ? DBNull.Value : (object)_SpfRegD610.VL_PIS;
cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegD610.VL_COFINS == null ? DBNull.Value : (object)_SpfRegD610.VL_COFINS;
cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = ( _SpfRegD610.COD_CTA == null)? (object)DBNull.Value: _SpfRegD610.COD_CTA;
							// The result is the number of rows affected. True requires exactly
							// one: 0 gives false, and if several rows matched the ID they would
							// all be updated yet false returned.
							int i = cmd.ExecuteNonQuery();
							return (i == 1) ? true : false;
						}
						catch (Exception ex)
						{
							// The update error is wrapped the same way as in Incluir, keeping only
							// the inner message.
							throw new Exception("[dbo].[SpfRegD610]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			// Reached only when Ler found no row for the object's ID.
			return false;
		}

		/// <summary>
		/// Fazer a exclusão do Banco de Dados sem confirmação
		/// </summary>
		/// <param name="SpfRegD610ID"></param>
		/// <returns></returns>
		public static bool Excluir(long SpfRegD610ID)
		{

			// As in Alterar, a missing ID returns false without issuing a DELETE.
			if (Ler(SpfRegD610ID) != null) // verifica se existe
			{
				using (SqlConnection SqlCon = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = SqlCon;
						cmd.Connection.Open();
						try
						{
							// The delete is immediate and unconditional apart from the ID match.
							// Nothing here removes related rows that point to this one through
							// ID_PAI.
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD610] WHERE [dbo].[SpfRegD610].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD610ID;
							int i = cmd.ExecuteNonQuery();
							// The close here happens before the return. Disposal at the end of the
							// using block would close the connection anyway, including on the
							// exception path.
							cmd.Connection.Close();
							return (i == 1) ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD610]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;
		}

		/// <summary>
		/// Retorna todos os registros da tabela SpfRegD610
		/// </summary>
		/// <returns></returns>
		public static List<SpfRegD610> LerTodos(string whereOrder = null)
		{
			// When the query returns no rows, the list comes back empty, never null.
			List<SpfRegD610> rtn = new List<SpfRegD610>();

			DataSet Ds = new DataSet();

			using (SqlConnection SqlCon = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = SqlCon;
					cmd.Connection.Open();
					// whereOrder is appended as raw SQL text after one space, not as a parameter.
					// It must be a complete clause, for example "WHERE ID_PAI = 5 ORDER BY LINHA",
					// giving "SELECT * FROM [dbo].[SpfRegD610] WHERE ID_PAI = 5 ORDER BY LINHA".
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD610]";
					//incluindo algum Where alterando a query
					if (whereOrder != null)
						cmd.CommandText += (" " + whereOrder);
					SqlDataAdapter Da = new SqlDataAdapter(cmd);
					// All matching rows are loaded into memory at once before any are parsed.
					Da.Fill(Ds);
					cmd.Connection.Close();

					// Each row goes through ParseSpfRegD610. A row with a NULL in ID, ID_PAI,
					// LINHA or HASH throws and aborts the whole list.
					foreach (DataRow row in Ds.Tables[0].Rows)
					{
						rtn.Add(ParseSpfRegD610(row));
					}

					return rtn;
				}

			}
		}

		/// <summary>
		/// Lê a quantidade de registros existentes na tabela SpfRegD610
		/// </summary>
		/// <returns></returns>
		public static int LerCount()
		{
			using (SqlConnection SqlCon = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = SqlCon;
					cmd.Connection.Open();
					// The count has no filter, unlike LerTodos, so it always covers the entire
					// table.
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD610]";
					// COUNT(*) returns SQL int, so the boxed result unboxes directly to int. A
					// bigint result would make this cast fail.
					int rtn = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return rtn;

				};
			}
		}
		
	}
}

/*
 * Maps rows of the SpfRegD510 SQL Server table to SpfRegD510 objects and back, offering static
 * insert, read-by-ID, update, delete, list and count operations. Each method opens its own
 * SqlConnection from RegraNegocio.Conexao and disposes it with the command when its using block
 * ends, so no connection or transaction is shared between calls. Ler and LerTodos fill a DataSet
 * and turn each DataRow into an entity through ParseSpfRegD510. Alterar and Excluir call Ler first
 * to confirm the row exists before writing. Incluir, Alterar and Excluir wrap database errors in a
 * new Exception, while the read methods let exceptions propagate unchanged.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD510DAL
	{
		/// <summary>
		/// Builds one entity from a DataRow that has all the table's columns. Both Ler and LerTodos
		/// depend on it, so any column added to the table must be added here as well. Values are
		/// converted by going through ToString and then Parse, and both of those use the current
		/// culture. The text a value produces therefore parses back under the same culture.
		/// </summary>
		public static SpfRegD510 ParseSpfRegD510(DataRow row)
		{
			// Each decimal column follows the same nullable pattern: DBNull leaves the property
			// null, and any other value is parsed. A null amount read here is written back as SQL
			// NULL by Incluir and Alterar, so it survives a round trip.
			decimal? _QTD = null;
			if(!row.IsNull("QTD"))
				_QTD = decimal.Parse(row["QTD"].ToString());
			
			decimal? _VL_ITEM = null;
			if(!row.IsNull("VL_ITEM"))
				_VL_ITEM = decimal.Parse(row["VL_ITEM"].ToString());
			
			decimal? _VL_DESC = null;
			if(!row.IsNull("VL_DESC"))
				_VL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			
			decimal? _VL_BC_ICMS = null;
			if(!row.IsNull("VL_BC_ICMS"))
				_VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			
			decimal? _ALIQ_ICMS = null;
			if(!row.IsNull("ALIQ_ICMS"))
				_ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
			
			decimal? _VL_ICMS = null;
			if(!row.IsNull("VL_ICMS"))
				_VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			
			decimal? _VL_BC_ICMS_ST = null;
			if(!row.IsNull("VL_BC_ICMS_ST"))
				_VL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
			
			decimal? _VL_ICMS_ST = null;
			if(!row.IsNull("VL_ICMS_ST"))
				_VL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
			
			decimal? _VL_PIS = null;
			if(!row.IsNull("VL_PIS"))
				_VL_PIS = decimal.Parse(row["VL_PIS"].ToString());
			
			decimal? _VL_COFINS = null;
			if(!row.IsNull("VL_COFINS"))
				_VL_COFINS = decimal.Parse(row["VL_COFINS"].ToString());
			
			// ID, ID_PAI, LINHA and HASH are parsed without a null check, so a DBNull in any of
			// them makes long.Parse throw a FormatException. Text columns use ToString alone, so a
			// DBNull there becomes an empty string rather than null. Saving such an entity again
			// then stores an empty string instead of NULL.
			SpfRegD510 _SpfRegD510 = new SpfRegD510{ 
			ID = long.Parse(row["ID"].ToString()) , 
			ID_PAI = long.Parse(row["ID_PAI"].ToString()) , 
			LINHA = long.Parse(row["LINHA"].ToString()) , 
			HASH = long.Parse(row["HASH"].ToString()) , 
			REG = row["REG"].ToString(), 
			NUM_ITEM = row["NUM_ITEM"].ToString(), 
			COD_ITEM = row["COD_ITEM"].ToString(), 
			COD_CLASS = row["COD_CLASS"].ToString(), 
			QTD = _QTD , 
			UNID = row["UNID"].ToString(), 
			VL_ITEM = _VL_ITEM , 
			VL_DESC = _VL_DESC , 
			CST_ICMS = row["CST_ICMS"].ToString(), 
			CFOP = row["CFOP"].ToString(), 
			VL_BC_ICMS = _VL_BC_ICMS , 
			ALIQ_ICMS = _ALIQ_ICMS , 
			VL_ICMS = _VL_ICMS , 
			VL_BC_ICMS_ST = _VL_BC_ICMS_ST , 
			VL_ICMS_ST = _VL_ICMS_ST , 
			IND_REC = row["IND_REC"].ToString(), 
			COD_PART = row["COD_PART"].ToString(), 
			VL_PIS = _VL_PIS , 
			VL_COFINS = _VL_COFINS , 
			COD_CTA = row["COD_CTA"].ToString()
			};
			return _SpfRegD510;
		}
		
		/// <summary>
		/// Inserts every column except ID and returns the ID the database generates for the new
		/// row. The value passed in keeps its old ID, so callers that need the new one must use the
		/// return value.
		/// </summary>
		public static long Incluir(SpfRegD510 _SpfRegD510)
		{
			using(SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = conexao;
				cmd.Connection.Open();
				
				try
				{
					// The batch runs the INSERT and then the SELECT in one round trip.
					// scope_identity returns the identity value created in this scope and session,
					// so identities created by triggers or by other connections do not affect it.
					// scope_identity yields a numeric value, and the CONVERT to bigint makes
					// ExecuteScalar return a boxed long. Without the CONVERT, the unboxing cast
					// below would fail on a boxed decimal.
					cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD510]
					(
						[dbo].[SpfRegD510].[ID_PAI],
						[dbo].[SpfRegD510].[LINHA],
						[dbo].[SpfRegD510].[HASH],
						[dbo].[SpfRegD510].[REG],
						[dbo].[SpfRegD510].[NUM_ITEM],
						[dbo].[SpfRegD510].[COD_ITEM],
						[dbo].[SpfRegD510].[COD_CLASS],
						[dbo].[SpfRegD510].[QTD],
						[dbo].[SpfRegD510].[UNID],
						[dbo].[SpfRegD510].[VL_ITEM],
						[dbo].[SpfRegD510].[VL_DESC],
						[dbo].[SpfRegD510].[CST_ICMS],
						[dbo].[SpfRegD510].[CFOP],
						[dbo].[SpfRegD510].[VL_BC_ICMS],
						[dbo].[SpfRegD510].[ALIQ_ICMS],
						[dbo].[SpfRegD510].[VL_ICMS],
						[dbo].[SpfRegD510].[VL_BC_ICMS_ST],
						[dbo].[SpfRegD510].[VL_ICMS_ST],
						[dbo].[SpfRegD510].[IND_REC],
						[dbo].[SpfRegD510].[COD_PART],
						[dbo].[SpfRegD510].[VL_PIS],
						[dbo].[SpfRegD510].[VL_COFINS],
						[dbo].[SpfRegD510].[COD_CTA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_ITEM,
						@p_COD_ITEM,
						@p_COD_CLASS,
						@p_QTD,
						@p_UNID,
						@p_VL_ITEM,
						@p_VL_DESC,
						@p_CST_ICMS,
						@p_CFOP,
						@p_VL_BC_ICMS,
						@p_ALIQ_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_IND_REC,
						@p_COD_PART,
						@p_VL_PIS,
						@p_VL_COFINS,
						@p_COD_CTA
					);
					SELECT CONVERT(bigint, scope_identity())";

					// Text parameters use the sizes declared here, and null strings are sent as
					// DBNull.Value so that the column receives SQL NULL. Decimal parameters are
					// added without a precision or scale.
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD510.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD510.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD510.HASH;
					cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object) _SpfRegD510.REG ?? DBNull.Value;
					cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.NVarChar, 3).Value = (object) _SpfRegD510.NUM_ITEM ?? DBNull.Value;
					cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (object) _SpfRegD510.COD_ITEM ?? DBNull.Value;
					cmd.Parameters.Add("@p_COD_CLASS", SqlDbType.NVarChar, 4).Value = (object) _SpfRegD510.COD_CLASS ?? DBNull.Value;
					// Both branches of the conditional are typed as object. A present value is
					// boxed as a plain decimal, and a null one becomes DBNull.Value. The same
					// pattern applies to every nullable decimal below.
					cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = _SpfRegD510.QTD == null ? (object) DBNull.Value : _SpfRegD510.QTD;
					cmd.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = (object) _SpfRegD510.UNID ?? DBNull.Value;
					cmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = _SpfRegD510.VL_ITEM == null ? (object) DBNull.Value : _SpfRegD510.VL_ITEM;
					cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = _SpfRegD510.VL_DESC == null ? (object) DBNull.Value : _SpfRegD510.VL_DESC;
					cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = (object) _SpfRegD510.CST_ICMS ?? DBNull.Value;
					cmd.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = (object) _SpfRegD510.CFOP ?? DBNull.Value;
					cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegD510.VL_BC_ICMS == null ? (object) DBNull.Value : _SpfRegD510.VL_BC_ICMS;
					cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegD510.ALIQ_ICMS == null ? (object) DBNull.Value : _SpfRegD510.ALIQ_ICMS;
					cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegD510.VL_ICMS == null ? (object) DBNull.Value : _SpfRegD510.VL_ICMS;
					cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD510.VL_BC_ICMS_ST == null ? (object) DBNull.Value : _SpfRegD510.VL_BC_ICMS_ST;
					cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD510.VL_ICMS_ST == null ? (object) DBNull.Value : _SpfRegD510.VL_ICMS_ST;
					cmd.Parameters.Add("@p_IND_REC", SqlDbType.NVarChar, 1).Value = (object) _SpfRegD510.IND_REC ?? DBNull.Value;
					cmd.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 60).Value = (object) _SpfRegD510.COD_PART ?? DBNull.Value;
					cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegD510.VL_PIS == null ? (object) DBNull.Value : _SpfRegD510.VL_PIS;
					cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegD510.VL_COFINS == null ? (object) DBNull.Value : _SpfRegD510.VL_COFINS;
					cmd.Parameters.Add("@p_COD_CTA", SqlDbType.NVarChar, 255).Value = (object) _SpfRegD510.COD_CTA ?? DBNull.Value;

					var newID = cmd.ExecuteScalar();
					// The cast is an unboxing conversion, so it succeeds only because the SQL
					// returns bigint. An exception thrown here is caught and wrapped like any
					// database error.
					return (long) newID;
				}
				catch(Exception erro)
				{
					// The new exception carries only the original message text after a newline,
					// with no InnerException. Callers cannot recover the original exception type,
					// such as SqlException, from it.
					throw new Exception("[dbo].[SpfRegD510]DAL - Falha na inclusão no banco. \n" + erro.Message);
				}
			}
		}
		
		/// <summary>
		/// Returns the row whose ID equals the argument, or null when no such row exists. TOP 1
		/// limits the result to a single row even if the filter matched more than one.
		/// </summary>
		public static SpfRegD510 Ler(long SpfRegD510ID)
		{
			SpfRegD510 _SpfRegD510 = new SpfRegD510();
			DataSet ds = new DataSet();
			
			using(SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = conexao;
				cmd.Connection.Open();
				
				cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD510] WHERE [dbo].[SpfRegD510].[ID] = @p_ID";
				
				cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD510ID;
				
					// Fill is given a connection that is already open, so it leaves that
					// connection open. The explicit Close below ends it before the row is parsed,
					// and the using block disposes it afterwards.
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);

				cmd.Connection.Close();
				
				// Fill creates the result table even when the SELECT returns no rows, so Tables[0]
				// exists and an empty result returns null.
				if (ds.Tables[0].Rows.Count == 0)
					return null;
				
				_SpfRegD510 = ParseSpfRegD510(ds.Tables[0].Rows[0]);
				return _SpfRegD510;
			}
		}
		
		/// <summary>
		/// Returns false when Ler finds no row with the entity's ID, and returns true only when the
		/// UPDATE changes exactly one row. The existence check and the UPDATE run on separate
		/// connections without a transaction. If the row disappears in between, the UPDATE affects
		/// zero rows and the method also returns false.
		/// </summary>
		public static bool Alterar(SpfRegD510 _SpfRegD510)
		{
			// The existence check runs outside the try block. A null argument or a failure inside
			// Ler therefore surfaces unwrapped, not as the DAL exception below.
			if(Ler(_SpfRegD510.ID) == null)
				return false;
				
			using(SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = conexao;
				cmd.Connection.Open();
				
				try
				{
					cmd.CommandText = @"UPDATE [dbo].[SpfRegD510]
					SET
						[dbo].[SpfRegD510].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD510].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD510].[HASH] = @p_HASH,
						[dbo].[SpfRegD510].[REG] = @p_REG,
						[dbo].[SpfRegD510].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfRegD510].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegD510].[COD_CLASS] = @p_COD_CLASS,
						[dbo].[SpfRegD510].[QTD] = @p_QTD,
						[dbo].[SpfRegD510].[UNID] = @p_UNID,
						[dbo].[SpfRegD510].[VL_ITEM] = @p_VL_ITEM,
						[dbo].[SpfRegD510].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegD510].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegD510].[CFOP] = @p_CFOP,
						[dbo].[SpfRegD510].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD510].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD510].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD510].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegD510].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegD510].[IND_REC] = @p_IND_REC,
						[dbo].[SpfRegD510].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegD510].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegD510].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegD510].[COD_CTA] = @p_COD_CTA
					WHERE [dbo].[SpfRegD510].[ID] = @p_ID";
					// Parameters are matched to the SQL by name, so the order in which they are
					// added does not matter. Every column except ID is overwritten with the
					// entity's values, including nulls.
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD510.ID;
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD510.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD510.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD510.HASH;
					cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object) _SpfRegD510.REG ?? DBNull.Value;
					cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.NVarChar, 3).Value = (object) _SpfRegD510.NUM_ITEM ?? DBNull.Value;
					cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (object) _SpfRegD510.COD_ITEM ?? DBNull.Value;
					cmd.Parameters.Add("@p_COD_CLASS", SqlDbType.NVarChar, 4).Value = (object) _SpfRegD510.COD_CLASS ?? DBNull.Value;
					cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = _SpfRegD510.QTD == null ? (object) DBNull.Value : _SpfRegD510.QTD;
					cmd.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = (object) _SpfRegD510.UNID ?? DBNull.Value;
					cmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = _SpfRegD510.VL_ITEM == null ? (object) DBNull.Value : _SpfRegD510.VL_ITEM;
					cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = _SpfRegD510.VL_DESC == null ? (object) DBNull.Value : _SpfRegD510.VL_DESC;
					cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = (object) _SpfRegD510.CST_ICMS ?? DBNull.Value;
					cmd.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = (object) _SpfRegD510.CFOP ?? DBNull.Value;
					cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegD510.VL_BC_ICMS == null ? (object) DBNull.Value : _SpfRegD510.VL_BC_ICMS;
					cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegD510.ALIQ_ICMS == null ? (object) DBNull.Value : _SpfRegD510.ALIQ_ICMS;
					cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegD510.VL_ICMS == null ? (object) DBNull.Value : _SpfRegD510.VL_ICMS;
					cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD510.VL_BC_ICMS_ST == null ? (object) DBNull.Value : _SpfRegD510.VL_BC_ICMS_ST;
					cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegD510.VL_ICMS_ST == null ? (object) DBNull.Value : _SpfRegD510.VL_ICMS_ST;
					cmd.Parameters.Add("@p_IND_REC", SqlDbType.NVarChar, 1).Value = (object) _SpfRegD510.IND_REC ?? DBNull.Value;
					cmd.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 60).Value = (object) _SpfRegD510.COD_PART ?? DBNull.Value;
					cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegD510.VL_PIS == null ? (object) DBNull.Value : _SpfRegD510.VL_PIS;
					cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegD510.VL_COFINS == null ? (object) DBNull.Value : _SpfRegD510.VL_COFINS;
					cmd.Parameters.Add("@p_COD_CTA", SqlDbType.NVarChar, 255).Value = (object) _SpfRegD510.COD_CTA ?? DBNull.Value;
					
					var numLinhasAfetadas = cmd.ExecuteNonQuery();
					// Any count other than 1 returns false. The WHERE clause filters on ID, so a
					// count above 1 could happen only if IDs were repeated.
					return numLinhasAfetadas == 1 ? true : false;
				}
				catch(Exception erro)
				{
					throw new Exception("[dbo].[SpfRegD510]DAL - Falha na alteração no banco. \n" + erro.Message);
				}
			}
		}
		
		/// <summary>
		/// Follows the same pattern as Alterar. It returns false when the row is missing beforehand
		/// or when the DELETE does not remove exactly one row.
		/// </summary>
		public static bool Excluir(long SpfRegD510ID)
		{
			if(Ler(SpfRegD510ID) == null)
				return false;
				
			using(SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = conexao;
				cmd.Connection.Open();
				
				try
				{
					cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD510] WHERE [dbo].[SpfRegD510].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD510ID;
					var numLinhasAfetadas = cmd.ExecuteNonQuery();
					cmd.Connection.Close();
					return numLinhasAfetadas == 1 ? true : false;
				}
				catch(Exception erro)
				{
					// Errors are wrapped the same way as in Alterar and with the same message
					// text, so the message alone does not tell a failed delete from a failed
					// update.
					throw new Exception("[dbo].[SpfRegD510]DAL - Falha na alteração no banco. \n" + erro.Message);
				}
			}
		}
		
		/// <summary>
		/// Returns every row, optionally narrowed or ordered by whereOrder. That text is appended
		/// verbatim after one space, so the caller must include the keywords. For example, "WHERE
		/// ID_PAI = 5 ORDER BY LINHA" produces SELECT * FROM [dbo].[SpfRegD510] WHERE ID_PAI = 5
		/// ORDER BY LINHA.
		/// </summary>
		public static List<SpfRegD510> LerTodos(string whereOrder = null)
		{
			List<SpfRegD510> _SpfRegD510 = new List<SpfRegD510>();
			
			DataSet ds = new DataSet();
			
			using(SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = conexao;
				cmd.Connection.Open();
				
				cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD510]";
				
				if(whereOrder != null)
					cmd.CommandText = cmd.CommandText + " " + whereOrder;
				
				SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);

				cmd.Connection.Close();
				
				// When no row matches, the method returns an empty list, never null. The rows keep
				// the order the query returned them in.
				foreach(DataRow row in ds.Tables[0].Rows)
				{
					_SpfRegD510.Add(ParseSpfRegD510(row));
				}
				
				return _SpfRegD510;
			}
		}
		
		/// <summary>
		/// Counts all rows in the table, with no filter. COUNT(*) yields an int, so the boxed
		/// scalar unboxes directly with the int cast.
		/// </summary>
		public static int LerCount()
		{
			using(SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			using(SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = conexao;
				cmd.Connection.Open();
				
				cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD510]";
				
					var numRows = (int) cmd.ExecuteScalar();
					cmd.Connection.Close();
				
				return numRows;
			}
		}
	}
}

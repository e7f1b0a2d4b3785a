/*
 * Maps rows of the SpfReg1110 table to and from SpfReg1110 objects and runs insert, read, update,
 * delete, list and count against SQL Server. Each method opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it when it returns. Every read path turns
 * rows into objects through ParseSpfReg1110. Alterar and Excluir first call Ler to check that the
 * ID exists, so each of them makes two round trips.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1110DAL
	{
		/// <summary>
		/// Builds an object from one row by parsing each cell's text form. ID, ID_PAI, LINHA and
		/// HASH must be non-null: DBNull.ToString() yields an empty string, and long.Parse("")
		/// throws FormatException. A DBNull text column instead comes back as an empty string, not
		/// null.
		/// </summary>
		public static SpfReg1110 ParseSpfReg1110(System.Data.DataRow row) {

			// DT_DOC and QTD are the only columns that keep SQL NULL as a C# null, by checking
			// IsNull before parsing.
			DateTime? DT_DOC = null;
			if( !row.IsNull("DT_DOC"))	DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
			
			decimal? QTD = null;
			if( !row.IsNull("QTD"))	QTD = decimal.Parse(row["QTD"].ToString());
			

			SpfReg1110 _SpfReg1110 = new SpfReg1110 {
				ID=long.Parse(row["ID"].ToString()), 
				ID_PAI=long.Parse(row["ID_PAI"].ToString()), 	
				LINHA=long.Parse(row["LINHA"].ToString()), 	
				HASH=long.Parse(row["HASH"].ToString()), 

				REG = row["REG"].ToString(),	
				COD_PART = row["COD_PART"].ToString(),	
				COD_MOD = row["COD_MOD"].ToString(),	
				SER = row["SER"].ToString(),	
				NUM_DOC = row["NUM_DOC"].ToString(),	
				DT_DOC = DT_DOC,
				CHV_NFE = row["CHV_NFE"].ToString(),	
				NR_MEMO = row["NR_MEMO"].ToString(),	
				QTD = QTD,	
				UNID = row["UNID"].ToString(),	
			};
			return _SpfReg1110;
		}
		public static long Incluir(SpfReg1110 _SpfReg1110) {
			using ( SqlConnection Conn = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao ))
			{
				using ( SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = Conn;
					cmd.Connection.Open();
					
					try
					{					
						// ID is left out of the column list so the database assigns it. The second
						// statement in the same batch returns that new value as bigint.
						cmd.CommandText = 	@"INSERT INTO [dbo].[SpfReg1110]
					(
						[dbo].[SpfReg1110].[ID_PAI],
						[dbo].[SpfReg1110].[LINHA],
						[dbo].[SpfReg1110].[HASH],
						[dbo].[SpfReg1110].[REG],
						[dbo].[SpfReg1110].[COD_PART],
						[dbo].[SpfReg1110].[COD_MOD],
						[dbo].[SpfReg1110].[SER],
						[dbo].[SpfReg1110].[NUM_DOC],
						[dbo].[SpfReg1110].[DT_DOC],
						[dbo].[SpfReg1110].[CHV_NFE],
						[dbo].[SpfReg1110].[NR_MEMO],
						[dbo].[SpfReg1110].[QTD],
						[dbo].[SpfReg1110].[UNID]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART,
						@p_COD_MOD,
						@p_SER,
						@p_NUM_DOC,
						@p_DT_DOC,
						@p_CHV_NFE,
						@p_NR_MEMO,
						@p_QTD,
						@p_UNID
					);
					SELECT CONVERT(bigint, scope_identity())";
						
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value 	= _SpfReg1110.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value 	= _SpfReg1110.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value 	= _SpfReg1110.HASH;	
						// A null string is sent as DBNull so the column stores NULL. The sizes (4,
						// 60, 2, 4, 9, 44, 255, 6) fix each parameter's declared length.
						cmd.Parameters.Add("@p_REG",SqlDbType.NVarChar, 4).Value = (_SpfReg1110.REG == null)  ? (object)DBNull.Value : _SpfReg1110.REG;	
						cmd.Parameters.Add("@p_COD_PART",SqlDbType.NVarChar, 60).Value = (_SpfReg1110.COD_PART == null)  ? (object)DBNull.Value : _SpfReg1110.COD_PART;	
						cmd.Parameters.Add("@p_COD_MOD",SqlDbType.NVarChar, 2).Value = (_SpfReg1110.COD_MOD == null)  ? (object)DBNull.Value : _SpfReg1110.COD_MOD;	
						cmd.Parameters.Add("@p_SER",SqlDbType.NVarChar, 4).Value = (_SpfReg1110.SER == null)  ? (object)DBNull.Value : _SpfReg1110.SER;	
						cmd.Parameters.Add("@p_NUM_DOC",SqlDbType.NVarChar, 9).Value = (_SpfReg1110.NUM_DOC == null)  ? (object)DBNull.Value : _SpfReg1110.NUM_DOC;	
						cmd.Parameters.Add("@p_DT_DOC",SqlDbType.DateTime).Value 		=  !_SpfReg1110.DT_DOC.HasValue ? DBNull.Value : (object)_SpfReg1110.DT_DOC;
						cmd.Parameters.Add("@p_CHV_NFE",SqlDbType.NVarChar, 44).Value = (_SpfReg1110.CHV_NFE == null)  ? (object)DBNull.Value : _SpfReg1110.CHV_NFE;	
						cmd.Parameters.Add("@p_NR_MEMO",SqlDbType.NVarChar, 255).Value = (_SpfReg1110.NR_MEMO == null)  ? (object)DBNull.Value : _SpfReg1110.NR_MEMO;	
						cmd.Parameters.Add("@p_QTD",SqlDbType.Decimal).Value 		=  !_SpfReg1110.QTD.HasValue ? DBNull.Value : (object)_SpfReg1110.QTD;
						cmd.Parameters.Add("@p_UNID",SqlDbType.NVarChar, 6).Value = (_SpfReg1110.UNID == null)  ? (object)DBNull.Value : _SpfReg1110.UNID;	

						// Auto Incremento
						object id = cmd.ExecuteScalar();
						// ExecuteScalar gives back the first column of the SELECT, a boxed bigint,
						// which unboxes straight to long.
						return (long)id;
						
					} 
					catch ( Exception ex ) {
						// Any failure, whether in SQL or in the cast, is rethrown as a plain
						// Exception. Its message is the table name followed by the original
						// message.
						throw new Exception("[dbo].[SpfReg1110]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns null when no row has this ID; otherwise it returns the single row, parsed.
		/// </summary>
		public static SpfReg1110 Ler(long SpfReg1110ID) {
			SpfReg1110 SpfReg1110 = new SpfReg1110();
			DataSet ds = new DataSet();
			using ( SqlConnection Conn = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao ))
			{
				using ( SqlCommand cmd = new SqlCommand())
				{			
					cmd.Connection = Conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1110] WHERE [dbo].[SpfReg1110].[ID] = @p_ID";
						
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1110ID;
						SqlDataAdapter da = new SqlDataAdapter(cmd);
						da.Fill( ds );
					cmd.Connection.Close();
					if ( ds.Tables[0].Rows.Count == 0 ) return null;
					SpfReg1110 = ParseSpfReg1110( ds.Tables[0].Rows[0] );
					return SpfReg1110;				
				}
			}
		}
		/// <summary>
		/// Returns false without running the UPDATE when Ler finds no row for _SpfReg1110.ID.
		/// Otherwise every column except ID is overwritten from the object, including writing NULL
		/// for null strings.
		/// </summary>
		public static bool Alterar(SpfReg1110 _SpfReg1110) {					
			if( Ler(_SpfReg1110.ID) !=null )
			{
				using ( SqlConnection Conn = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao))
				{			
					using ( SqlCommand cmd = new SqlCommand())
					{

						cmd.Connection = Conn;
						cmd.Connection.Open();

						
						try
						{				
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1110]
					SET
						[dbo].[SpfReg1110].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1110].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1110].[HASH] = @p_HASH,
						[dbo].[SpfReg1110].[REG] = @p_REG,
						[dbo].[SpfReg1110].[COD_PART] = @p_COD_PART,
						[dbo].[SpfReg1110].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfReg1110].[SER] = @p_SER,
						[dbo].[SpfReg1110].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfReg1110].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfReg1110].[CHV_NFE] = @p_CHV_NFE,
						[dbo].[SpfReg1110].[NR_MEMO] = @p_NR_MEMO,
						[dbo].[SpfReg1110].[QTD] = @p_QTD,
						[dbo].[SpfReg1110].[UNID] = @p_UNID
					WHERE [dbo].[SpfReg1110].[ID] = @p_ID";

						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value 				= _SpfReg1110.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value 			= _SpfReg1110.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value 			= _SpfReg1110.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value 			= _SpfReg1110.HASH;						
						cmd.Parameters.Add("@p_REG",SqlDbType.NVarChar, 4).Value = (_SpfReg1110.REG == null)  ? (object)DBNull.Value : _SpfReg1110.REG;	
						cmd.Parameters.Add("@p_COD_PART",SqlDbType.NVarChar, 60).Value = (_SpfReg1110.COD_PART == null)  ? (object)DBNull.Value : _SpfReg1110.COD_PART;	
						cmd.Parameters.Add("@p_COD_MOD",SqlDbType.NVarChar, 2).Value = (_SpfReg1110.COD_MOD == null)  ? (object)DBNull.Value : _SpfReg1110.COD_MOD;	
						cmd.Parameters.Add("@p_SER",SqlDbType.NVarChar, 4).Value = (_SpfReg1110.SER == null)  ? (object)DBNull.Value : _SpfReg1110.SER;	
						cmd.Parameters.Add("@p_NUM_DOC",SqlDbType.NVarChar, 9).Value = (_SpfReg1110.NUM_DOC == null)  ? (object)DBNull.Value : _SpfReg1110.NUM_DOC;	
						cmd.Parameters.Add("@p_DT_DOC",SqlDbType.DateTime).Value 		=  !_SpfReg1110.DT_DOC.HasValue ? DBNull.Value : (object)_SpfReg1110.DT_DOC;
						cmd.Parameters.Add("@p_CHV_NFE",SqlDbType.NVarChar, 44).Value = (_SpfReg1110.CHV_NFE == null)  ? (object)DBNull.Value : _SpfReg1110.CHV_NFE;	
						cmd.Parameters.Add("@p_NR_MEMO",SqlDbType.NVarChar, 255).Value = (_SpfReg1110.NR_MEMO == null)  ? (object)DBNull.Value : _SpfReg1110.NR_MEMO;	
						cmd.Parameters.Add("@p_QTD",SqlDbType.Decimal).Value 		=  !_SpfReg1110.QTD.HasValue ? DBNull.Value : (object)_SpfReg1110.QTD;
						cmd.Parameters.Add("@p_UNID",SqlDbType.NVarChar, 6).Value = (_SpfReg1110.UNID == null)  ? (object)DBNull.Value : _SpfReg1110.UNID;	
							
						// Verificação de registros afetados na alteração
						int ok = cmd.ExecuteNonQuery();
						// True only when exactly one row changed; zero rows affected, for example
						// if the row was deleted after the Ler check, gives false.
						return ok == 1 ? true : false;

					} catch ( Exception ex ) {
						throw new Exception("[dbo].[SpfReg1110]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
		} //if retorno de registro =null na instancia.
		return false;
	}
	
		/// <summary>
		/// Like Alterar, it checks existence through Ler first. It returns false for an unknown ID
		/// and true only when exactly one row is deleted.
		/// </summary>
		public static bool Excluir(long SpfReg1110ID)
		{

			if( Ler(SpfReg1110ID) !=null )
			{
				using ( SqlConnection Conn = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using ( SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = Conn;
						cmd.Connection.Open();
						
						try
						{					
							cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1110] WHERE [dbo].[SpfReg1110].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value 				= SpfReg1110ID;
							// Verificação de registros afetados na alteração
							int ok = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return  ok == 1 ? true : false;

						} catch ( Exception ex ) {			
							throw new Exception("[dbo].[SpfReg1110]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}					
					}
				}
			}
			return false;
			
		}
				
		/// <summary>
		/// whereOrder is appended as-is after a space, so the caller writes the full clause with
		/// its keywords. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" runs "SELECT * FROM
		/// [dbo].[SpfReg1110] WHERE ID_PAI = 5 ORDER BY LINHA". When it is null, all rows come back
		/// in whatever order the server chooses.
		/// </summary>
		public static System.Collections.Generic.List<SpfReg1110> LerTodos(string whereOrder = null)
		{
			System.Collections.Generic.List<SpfReg1110> list = new System.Collections.Generic.List<SpfReg1110>();
			DataSet ds = new DataSet();
			using ( SqlConnection Conn = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using ( SqlCommand cmd = new SqlCommand())
				{
				
					cmd.Connection = Conn;
					cmd.Connection.Open();
					cmd.CommandText =  "SELECT * FROM [dbo].[SpfReg1110]";

					if( whereOrder != null )
						cmd.CommandText +=  " " + whereOrder;
					
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					
					da.Fill( ds );
					cmd.Connection.Close();
					
					foreach ( DataRow row in ds.Tables[0].Rows ) {
						list.Add(ParseSpfReg1110( row ) ) ;
					}				
					return list;
				}
			}
		}

	
		/// <summary>
		/// COUNT(*) returns a SQL int, so ExecuteScalar's boxed result unboxes directly to int.
		/// </summary>
		public static int LerCount()
		{
			using ( SqlConnection Conn = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using ( SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = Conn;
					cmd.Connection.Open();
					cmd.CommandText =  "SELECT COUNT(*) FROM [dbo].[SpfReg1110]";
					
					int rows = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return rows;
				}
			}

		}
	}
}

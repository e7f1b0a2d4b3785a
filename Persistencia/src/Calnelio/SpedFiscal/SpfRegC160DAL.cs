/*
 * Maps rows of the SpfRegC160 table to SpfRegC160 objects and back, using static methods only. Ler
 * and LerTodos fill a DataSet and pass each row through ParseSpfRegC160. Incluir inserts a record
 * and returns the key the database generates for it. Alterar and Excluir first call Ler and write
 * only when a row with that ID exists. No connection is kept between calls: each method opens its
 * own from Modelo.Configuracao.RegraNegocio.Conexao and closes it when its using block ends.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC160DAL
	{
		#region Parse

		public static SpfRegC160 ParseSpfRegC160( DataRow row )
		{
			// A NULL weight is kept as null instead of being sent to decimal.Parse, which would
			// throw on the empty text that DBNull.ToString returns.
			decimal? PESO_BRT = null;
			if (row[ "PESO_BRT" ] != DBNull.Value)
				PESO_BRT = decimal.Parse( row[ "PESO_BRT" ].ToString() );
			decimal? PESO_LIQ = null;
			if (row[ "PESO_LIQ" ] != DBNull.Value)
				PESO_LIQ = decimal.Parse( row[ "PESO_LIQ" ].ToString() );

			// The four long columns are parsed without a DBNull check, so a NULL there throws a
			// FormatException. Text columns that hold NULL become empty strings rather than null,
			// because DBNull.ToString returns "".
			SpfRegC160 _SpfRegC160 = new SpfRegC160()
			{
				ID = long.Parse( row[ "ID" ].ToString() ),
				ID_PAI = long.Parse( row[ "ID_PAI" ].ToString() ),
				LINHA = long.Parse( row[ "LINHA" ].ToString() ),
				HASH = long.Parse( row[ "HASH" ].ToString() ),
				REG = row[ "REG" ].ToString(),
				COD_PART = row[ "COD_PART" ].ToString(),
				VEIC_ID = row[ "VEIC_ID" ].ToString(),
				QTD_VOL = row[ "QTD_VOL" ].ToString(),
				PESO_BRT = PESO_BRT,
				PESO_LIQ = PESO_LIQ,
				UF_ID = row[ "UF_ID" ].ToString(),
			};

			return _SpfRegC160;
		}

		#endregion

		#region DAO

		public static Int64 Incluir( SpfRegC160 _SpfRegC160 )
		{
			using (SqlConnection myConnection = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao ))
			{
				// ID is left out of the column list so the database generates it. scope_identity
				// is converted to bigint so that the (Int64) unboxing of the scalar result matches
				// its type.
				string oString =
					@"INSERT INTO [dbo].[SpfRegC160]
					(
						[dbo].[SpfRegC160].[ID_PAI],
						[dbo].[SpfRegC160].[LINHA],
						[dbo].[SpfRegC160].[HASH],
						[dbo].[SpfRegC160].[REG],
						[dbo].[SpfRegC160].[COD_PART],
						[dbo].[SpfRegC160].[VEIC_ID],
						[dbo].[SpfRegC160].[QTD_VOL],
						[dbo].[SpfRegC160].[PESO_BRT],
						[dbo].[SpfRegC160].[PESO_LIQ],
						[dbo].[SpfRegC160].[UF_ID]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART,
						@p_VEIC_ID,
						@p_QTD_VOL,
						@p_PESO_BRT,
						@p_PESO_LIQ,
						@p_UF_ID
					);
					SELECT CONVERT(bigint, scope_identity())";

				using (SqlCommand oCmd = new SqlCommand( oString, myConnection ))
				{
					oCmd.Connection.Open();

					oCmd.Parameters.Add( "@p_ID_PAI", SqlDbType.BigInt ).Value = _SpfRegC160.ID_PAI;
					oCmd.Parameters.Add( "@p_LINHA", SqlDbType.BigInt ).Value = _SpfRegC160.LINHA;
					oCmd.Parameters.Add( "@p_HASH", SqlDbType.BigInt ).Value = _SpfRegC160.HASH;
					// Null strings are sent as DBNull, giving SQL NULL. The sizes 4, 60, 7, 255
					// and 2 are repeated in Alterar and must stay in step with it.
					oCmd.Parameters.Add( "@p_REG", SqlDbType.VarChar, 4 ).Value = (object) _SpfRegC160.REG ?? DBNull.Value;
					oCmd.Parameters.Add( "@p_COD_PART", SqlDbType.VarChar, 60 ).Value = (object) _SpfRegC160.COD_PART ?? DBNull.Value;
					oCmd.Parameters.Add( "@p_VEIC_ID", SqlDbType.VarChar, 7 ).Value = (object) _SpfRegC160.VEIC_ID ?? DBNull.Value;
					oCmd.Parameters.Add( "@p_QTD_VOL", SqlDbType.VarChar, 255 ).Value = (object) _SpfRegC160.QTD_VOL ?? DBNull.Value;
					// The weights are passed as DBNull when they have no value; no precision or
					// scale is set on these parameters.
					oCmd.Parameters.Add( "@p_PESO_BRT", SqlDbType.Decimal ).Value = _SpfRegC160.PESO_BRT == null ? DBNull.Value : (object) _SpfRegC160.PESO_BRT;
					oCmd.Parameters.Add( "@p_PESO_LIQ", SqlDbType.Decimal ).Value = _SpfRegC160.PESO_LIQ == null ? DBNull.Value : (object) _SpfRegC160.PESO_LIQ;
					oCmd.Parameters.Add( "@p_UF_ID", SqlDbType.VarChar, 2 ).Value = (object) _SpfRegC160.UF_ID ?? DBNull.Value;

					// Any failure while running the command is rethrown as a plain Exception that
					// carries only the original message, prefixed with the table name.
					try
					{
						Object _returnIncluir = oCmd.ExecuteScalar();
						return (Int64) _returnIncluir;
					}
					catch (Exception erro) { throw new Exception( "[dbo].[SpfRegC160]DAL - Falha na inclusão no banco. \n" + erro.Message ); }
				}
			}
		}

		/// <summary>
		/// Returns null when no row has the given ID; otherwise returns the parsed row.
		/// </summary>
		public static SpfRegC160 Ler( long SpfRegC160ID )
		{
			SpfRegC160 _SpfRegC160 = new SpfRegC160();

			DataSet ds = new DataSet();
			using (SqlConnection myConnection = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao ))
			{
				string oString =
					@"SELECT TOP 1 * FROM [dbo].[SpfRegC160] WHERE [dbo].[SpfRegC160].[ID] = @p_ID";

				using (SqlCommand oCmd = new SqlCommand( oString, myConnection ))
				{
					oCmd.Parameters.Add( "@p_ID", SqlDbType.BigInt ).Value = SpfRegC160ID;
					oCmd.Connection.Open();
					// Fill puts the result into ds.Tables[0], which exists even when the query
					// returns no rows, so the row count check below is reached.
					SqlDataAdapter da = new SqlDataAdapter( oCmd );
					da.Fill( ds );
					oCmd.Connection.Close();
				}
			}

			if (ds.Tables[ 0 ].Rows.Count == 0)
				return null;

			_SpfRegC160 = ParseSpfRegC160( ds.Tables[ 0 ].Rows[ 0 ] );

			return _SpfRegC160;
		}

		/// <summary>
		/// Returns false without writing when Ler finds no row with this ID. Otherwise every column
		/// except ID is overwritten, and true is returned only when exactly one row was affected.
		/// The existence check and the UPDATE run on separate connections.
		/// </summary>
		public static Boolean Alterar( SpfRegC160 _SpfRegC160 )
		{
			if (Ler( _SpfRegC160.ID ) != null)
			{
				using (SqlConnection myConnection = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao ))
				{
					string oString =
						@"UPDATE [dbo].[SpfRegC160]
					SET
						[dbo].[SpfRegC160].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC160].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC160].[HASH] = @p_HASH,
						[dbo].[SpfRegC160].[REG] = @p_REG,
						[dbo].[SpfRegC160].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegC160].[VEIC_ID] = @p_VEIC_ID,
						[dbo].[SpfRegC160].[QTD_VOL] = @p_QTD_VOL,
						[dbo].[SpfRegC160].[PESO_BRT] = @p_PESO_BRT,
						[dbo].[SpfRegC160].[PESO_LIQ] = @p_PESO_LIQ,
						[dbo].[SpfRegC160].[UF_ID] = @p_UF_ID
					WHERE [dbo].[SpfRegC160].[ID] = @p_ID";

					using (SqlCommand oCmd = new SqlCommand( oString, myConnection ))
					{
						oCmd.Connection.Open();

						// The values come from the object as given, so a null string or weight
						// clears that column to NULL.
						oCmd.Parameters.Add( "@p_ID", SqlDbType.BigInt ).Value = _SpfRegC160.ID;
						oCmd.Parameters.Add( "@p_ID_PAI", SqlDbType.BigInt ).Value = _SpfRegC160.ID_PAI;
						oCmd.Parameters.Add( "@p_LINHA", SqlDbType.BigInt ).Value = _SpfRegC160.LINHA;
						oCmd.Parameters.Add( "@p_HASH", SqlDbType.BigInt ).Value = _SpfRegC160.HASH;
						oCmd.Parameters.Add( "@p_REG", SqlDbType.VarChar, 4 ).Value = (object) _SpfRegC160.REG ?? DBNull.Value;
						oCmd.Parameters.Add( "@p_COD_PART", SqlDbType.VarChar, 60 ).Value = (object) _SpfRegC160.COD_PART ?? DBNull.Value;
						oCmd.Parameters.Add( "@p_VEIC_ID", SqlDbType.VarChar, 7 ).Value = (object) _SpfRegC160.VEIC_ID ?? DBNull.Value;
						oCmd.Parameters.Add( "@p_QTD_VOL", SqlDbType.VarChar, 255 ).Value = (object) _SpfRegC160.QTD_VOL ?? DBNull.Value;
						oCmd.Parameters.Add( "@p_PESO_BRT", SqlDbType.Decimal ).Value = _SpfRegC160.PESO_BRT == null ? DBNull.Value : (object) _SpfRegC160.PESO_BRT;
						oCmd.Parameters.Add( "@p_PESO_LIQ", SqlDbType.Decimal ).Value = _SpfRegC160.PESO_LIQ == null ? DBNull.Value : (object) _SpfRegC160.PESO_LIQ;
						oCmd.Parameters.Add( "@p_UF_ID", SqlDbType.VarChar, 2 ).Value = (object) _SpfRegC160.UF_ID ?? DBNull.Value;

						try
						{
							Int32 _returnAlterar = oCmd.ExecuteNonQuery();
							return _returnAlterar == 1 ? true : false;
						}
						catch (Exception erro) { throw new Exception( "[dbo].[SpfRegC160]DAL - Falha na alteração no banco. \n" + erro.Message ); }
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Like Alterar, this looks the row up with Ler first and returns false when the ID is
		/// absent. It returns true only when the DELETE affects exactly one row.
		/// </summary>
		public static Boolean Excluir( long SpfRegC160ID )
		{
			if (Ler( SpfRegC160ID ) != null)
			{
				using (SqlConnection myConnection = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao ))
				{
					string oString =
						@"DELETE FROM [dbo].[SpfRegC160] WHERE [dbo].[SpfRegC160].[ID] = @p_ID";

					using (SqlCommand oCmd = new SqlCommand( oString, myConnection ))
					{
						oCmd.Connection.Open();

						oCmd.Parameters.Add( "@p_ID", SqlDbType.BigInt ).Value = SpfRegC160ID;

						try
						{
							Int32 _returnRemover = oCmd.ExecuteNonQuery();
							oCmd.Connection.Close();
							return _returnRemover == 1 ? true : false;
						}
						catch (Exception erro) { throw new Exception( "[dbo].[SpfRegC160]DAL - Falha na alteração no banco. \n" + erro.Message ); }
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended as raw SQL after a single space. For example, "WHERE ID_PAI = 5
		/// ORDER BY LINHA" yields "SELECT * FROM [dbo].[SpfRegC160] WHERE ID_PAI = 5 ORDER BY
		/// LINHA". With null, every row is read, and an empty table gives an empty list.
		/// </summary>
		public static List<SpfRegC160> LerTodos( string whereOrder = null )
		{
			List<SpfRegC160> _SpfRegC160List = new List<SpfRegC160>();

			DataSet ds = new DataSet();
			using (SqlConnection myConnection = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao ))
			{
				string oString =
					@"SELECT * FROM [dbo].[SpfRegC160]";

				if (whereOrder != null)
					oString += " " + whereOrder;

				using (SqlCommand oCmd = new SqlCommand( oString, myConnection ))
				{
					oCmd.Connection.Open();
					SqlDataAdapter da = new SqlDataAdapter( oCmd );
					da.Fill( ds );
					oCmd.Connection.Close();
				}
			}

			foreach (DataRow row in ds.Tables[ 0 ].Rows)
			{
				_SpfRegC160List.Add( ParseSpfRegC160( row ) );
			}

			return _SpfRegC160List;
		}

		/// <summary>
		/// COUNT(*) returns an int in SQL Server, so the scalar unboxes directly to Int32.
		/// </summary>
		public static Int32 LerCount()
		{
			using (SqlConnection myConnection = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao ))
			{
				string oString =
					@"SELECT COUNT(*) FROM [dbo].[SpfRegC160]";

				using (SqlCommand oCmd = new SqlCommand( oString, myConnection ))
				{
					oCmd.Connection.Open();
					Object _CountReturn = oCmd.ExecuteScalar();
					oCmd.Connection.Close();
					return (Int32) _CountReturn;
				}
			}
		}

		#endregion
	}
}

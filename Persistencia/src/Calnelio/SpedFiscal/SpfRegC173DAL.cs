/*
 * Reads and writes rows of the SQL Server table [dbo].[SpfRegC173] as SpfRegC173 objects using
 * static ADO.NET methods, and also defines SpfRegC174, a plain holder filled from a RegistroC174.
 * Each method opens its own SqlConnection from RegraNegocio.Conexao and disposes it on return, so
 * calls share no state. ParseSpfRegC173 is the one row-to-object conversion, used by Ler and
 * LerTodos. Ler also serves as the existence check that Alterar and Excluir run before they write.
 * Incluir returns the identity the database assigned, which is the ID the other methods take.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;
namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Stateless data-access class: every member is static, and the table name and column list are
	/// fixed in the SQL text of each method.
	/// </summary>
	public class SpfRegC173DAL
	{
        /// <summary>
        /// Builds a SpfRegC173 from a row that has all the table's columns, as both SELECT *
        /// queries below return.
        /// </summary>
        public static SpfRegC173 ParseSpfRegC173 (DataRow row)
        {
			// Only these four columns are checked for DBNull; a null in any of them gives a null
			// property instead of a parse error.
			decimal? QtdItem = null;
			if (!row.IsNull("QTD_ITEM"))
				QtdItem = decimal.Parse(row["QTD_ITEM"].ToString());
	
			DateTime? DtFab = null;
			if (!row.IsNull("DT_FAB"))
				DtFab = DateTime.Parse(row["DT_FAB"].ToString());

			DateTime? DtVal = null;
			if (!row.IsNull("DT_VAL"))
				DtVal = DateTime.Parse(row["DT_VAL"].ToString());

			decimal? VlTabMax = null;
			if (!row.IsNull("VL_TAB_MAX"))
				VlTabMax = decimal.Parse(row["VL_TAB_MAX"].ToString());

			// The other columns are read without a null check: DBNull.ToString() is an empty
			// string, so a null text column becomes "" rather than null, and a null ID, ID_PAI,
			// LINHA or HASH makes long.Parse throw FormatException.
			SpfRegC173 _SpfRegC173 = new SpfRegC173() {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				LOTE_MED = row["LOTE_MED"].ToString(),
				QTD_ITEM = QtdItem,
				DT_FAB = DtFab,
				DT_VAL = DtVal,
				IND_MED = row["IND_MED"].ToString(),
				TP_PROD = row["TP_PROD"].ToString(),
				VL_TAB_MAX = VlTabMax
			};
            return _SpfRegC173;
        }

        /// <summary>
        /// Inserts every column except ID and returns the new ID generated by the table.
        /// </summary>
        public static long Incluir(SpfRegC173 _SpfRegC173)
        {
            using(SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using(SqlCommand Cmd = new SqlCommand())
                {
                  Cmd.Connection = Conn;
                  // The connection is opened before the try, so a connection failure propagates as
                  // the original SqlException rather than the wrapped message.
                  Cmd.Connection.Open();

                  try
                  {
                     // The trailing SELECT runs in the same batch, so scope_identity() reports the
                     // identity created by this INSERT and not one from another scope.
                     // ExecuteScalar returns that single value.
                     Cmd.CommandText =  @"INSERT INTO [dbo].[SpfRegC173]
					(
						[dbo].[SpfRegC173].[ID_PAI],
						[dbo].[SpfRegC173].[LINHA],
						[dbo].[SpfRegC173].[HASH],
						[dbo].[SpfRegC173].[REG],
						[dbo].[SpfRegC173].[LOTE_MED],
						[dbo].[SpfRegC173].[QTD_ITEM],
						[dbo].[SpfRegC173].[DT_FAB],
						[dbo].[SpfRegC173].[DT_VAL],
						[dbo].[SpfRegC173].[IND_MED],
						[dbo].[SpfRegC173].[TP_PROD],
						[dbo].[SpfRegC173].[VL_TAB_MAX]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_LOTE_MED,
						@p_QTD_ITEM,
						@p_DT_FAB,
						@p_DT_VAL,
						@p_IND_MED,
						@p_TP_PROD,
						@p_VL_TAB_MAX
					);
					SELECT CONVERT(bigint, scope_identity())";
					Cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC173.ID_PAI;
					Cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC173.LINHA;
					Cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC173.HASH;
					// Text parameters send DBNull when the property is null; the sizes 4, 255, 1
					// and 1 are the declared parameter lengths.
					Cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegC173.REG != null ? _SpfRegC173.REG : (object) DBNull.Value);
					Cmd.Parameters.Add("@p_LOTE_MED", System.Data.SqlDbType.NVarChar, 255).Value = (_SpfRegC173.LOTE_MED != null ? _SpfRegC173.LOTE_MED : (object) DBNull.Value);
					// The nullable value is boxed only when it has a value; otherwise DBNull is
					// sent so the column is stored as NULL.
					Cmd.Parameters.Add("@p_QTD_ITEM", System.Data.SqlDbType.Decimal).Value = (_SpfRegC173.QTD_ITEM == null ? System.DBNull.Value : (object) _SpfRegC173.QTD_ITEM);
					Cmd.Parameters.Add("@p_DT_FAB", System.Data.SqlDbType.DateTime).Value = (_SpfRegC173.DT_FAB == null ? System.DBNull.Value : (object) _SpfRegC173.DT_FAB);
					Cmd.Parameters.Add("@p_DT_VAL", System.Data.SqlDbType.DateTime).Value = (_SpfRegC173.DT_VAL == null ? System.DBNull.Value : (object) _SpfRegC173.DT_VAL);
					Cmd.Parameters.Add("@p_IND_MED", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegC173.IND_MED != null ? _SpfRegC173.IND_MED : (object) DBNull.Value);
					Cmd.Parameters.Add("@p_TP_PROD", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegC173.TP_PROD != null ? _SpfRegC173.TP_PROD : (object) DBNull.Value);
					Cmd.Parameters.Add("@p_VL_TAB_MAX", System.Data.SqlDbType.Decimal).Value = (_SpfRegC173.VL_TAB_MAX == null ? System.DBNull.Value : (object) _SpfRegC173.VL_TAB_MAX);
					   object resultado = (object) Cmd.ExecuteScalar();
                       // The unboxing cast to long works because the SQL converts the identity to
                       // bigint, which arrives as Int64.
                       return (long) resultado;
                   }
                       catch(Exception ex)
                       {
                            // Only the inner message is kept; callers receive a plain Exception
                            // with this prefix, without the original exception as its inner
                            // exception.
                            throw new Exception("[dbo].[SpfRegC173]DAL - Falha na inclusão no banco. \n" + ex.Message);
                       }
                }
            }
        }

        /// <summary>
        /// Returns the row whose ID matches, or null when none exists.
        /// </summary>
        public static SpfRegC173 Ler(long SpfRegC173ID)
        {
			// This instance is replaced by the parsed row or dropped when null is returned.
			SpfRegC173 _SpfRegC173 =  new SpfRegC173();
            DataSet DS = new DataSet();
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = new SqlCommand())
                {
                    Cmd.Connection = Conn;
                    Cmd.Connection.Open();

					Cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC173] WHERE [dbo].[SpfRegC173].[ID] = @p_ID";
					Cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC173ID;

                    SqlDataAdapter da = new SqlDataAdapter(Cmd);
                    da.Fill(DS);
                    Cmd.Connection.Close();

                    // Filling a DataSet from one SELECT yields one table, so Tables[0] holds the
                    // result even when it has no rows.
                    if (DS.Tables[0].Rows.Count == 0)
                        return null;
                
					_SpfRegC173 = ParseSpfRegC173(DS.Tables[0].Rows[0]);
                    return _SpfRegC173;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row with the same ID, null properties included, and
        /// reports whether exactly one row changed.
        /// </summary>
        public static bool Alterar(SpfRegC173 _SpfRegC173)
        {
            // The existence check runs on its own connection before the update. A missing ID
            // returns false without issuing the UPDATE.
            if (  Ler(_SpfRegC173.ID) != null )
            {
                using(SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using(SqlCommand Cmd = new SqlCommand())
                    {
                        Cmd.Connection = Conn;
                        Cmd.Connection.Open();
                    
                        try
                        {
                        
							Cmd.CommandText = @"UPDATE [dbo].[SpfRegC173]
					SET
						[dbo].[SpfRegC173].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC173].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC173].[HASH] = @p_HASH,
						[dbo].[SpfRegC173].[REG] = @p_REG,
						[dbo].[SpfRegC173].[LOTE_MED] = @p_LOTE_MED,
						[dbo].[SpfRegC173].[QTD_ITEM] = @p_QTD_ITEM,
						[dbo].[SpfRegC173].[DT_FAB] = @p_DT_FAB,
						[dbo].[SpfRegC173].[DT_VAL] = @p_DT_VAL,
						[dbo].[SpfRegC173].[IND_MED] = @p_IND_MED,
						[dbo].[SpfRegC173].[TP_PROD] = @p_TP_PROD,
						[dbo].[SpfRegC173].[VL_TAB_MAX] = @p_VL_TAB_MAX
					WHERE [dbo].[SpfRegC173].[ID] = @p_ID";
					// ID is bound only in the WHERE clause; it selects the row and is never
					// written.
					Cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegC173.ID;
					Cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC173.ID_PAI;
					Cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC173.LINHA;
					Cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC173.HASH;
					Cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegC173.REG != null ? _SpfRegC173.REG : (object) DBNull.Value);
					Cmd.Parameters.Add("@p_LOTE_MED", System.Data.SqlDbType.NVarChar, 255).Value = (_SpfRegC173.LOTE_MED != null ? _SpfRegC173.LOTE_MED : (object) DBNull.Value);
					Cmd.Parameters.Add("@p_QTD_ITEM", System.Data.SqlDbType.Decimal).Value = (_SpfRegC173.QTD_ITEM == null ? System.DBNull.Value : (object) _SpfRegC173.QTD_ITEM);
					Cmd.Parameters.Add("@p_DT_FAB", System.Data.SqlDbType.DateTime).Value = (_SpfRegC173.DT_FAB == null ? System.DBNull.Value : (object) _SpfRegC173.DT_FAB);
					Cmd.Parameters.Add("@p_DT_VAL", System.Data.SqlDbType.DateTime).Value = (_SpfRegC173.DT_VAL == null ? System.DBNull.Value : (object) _SpfRegC173.DT_VAL);
					Cmd.Parameters.Add("@p_IND_MED", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegC173.IND_MED != null ? _SpfRegC173.IND_MED : (object) DBNull.Value);
					Cmd.Parameters.Add("@p_TP_PROD", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegC173.TP_PROD != null ? _SpfRegC173.TP_PROD : (object) DBNull.Value);
					Cmd.Parameters.Add("@p_VL_TAB_MAX", System.Data.SqlDbType.Decimal).Value = (_SpfRegC173.VL_TAB_MAX == null ? System.DBNull.Value : (object) _SpfRegC173.VL_TAB_MAX);
                        	
							int rowsAffected = (int) Cmd.ExecuteNonQuery();
                            // True only when exactly one row matched; zero affected rows returns
                            // false even though the Ler check passed.
                            return rowsAffected == 1;
                       }
                           catch(Exception ex)
                           {
                                throw new Exception("[dbo].[SpfRegC173]DAL - Falha na alteração no banco. \n" + ex.Message);
                           }
                    }
                }
            }
            // Reached only when Ler found no row for the ID.
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID, returning false when it does not exist or when the
        /// delete affects a number of rows other than one.
        /// </summary>
        public static bool Excluir(long SpfRegC173ID)
        {
			// Same pre-check pattern as Alterar: an extra round trip that returns false early for
			// an unknown ID.
			if (  Ler(SpfRegC173ID) != null )
            {
                using(SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using(SqlCommand Cmd = new SqlCommand())
                    {
                        Cmd.Connection = Conn;
                        Cmd.Connection.Open();
                   
                        try
                        {
                            Cmd.CommandText = "DELETE FROM [dbo].[SpfRegC173] WHERE [dbo].[SpfRegC173].[ID] = @p_ID";
							Cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC173ID;
					 
							// The row count is read before Close; the using blocks would dispose
							// the connection anyway.
							int rowsAffected = (int) Cmd.ExecuteNonQuery();
							Cmd.Connection.Close();
                            return rowsAffected == 1;
                        }
                           catch(Exception ex)
                           {
                                throw new Exception("[dbo].[SpfRegC173]DAL - Falha na alteração no banco. \n" + ex.Message);
                           }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns all rows, parsed in the order the query yields them. An empty table gives an
        /// empty list, never null.
        /// </summary>
        public static List<SpfRegC173> LerTodos(string whereOrder = null)
        {
            List<SpfRegC173> Lista = new List<SpfRegC173>();
            DataSet DS = new DataSet();
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = new SqlCommand())
                {
                    Cmd.Connection = Conn;
                    Cmd.Connection.Open();

                    Cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC173]";
                    // whereOrder is appended verbatim after a space, so it must be a complete SQL
                    // tail such as "WHERE ID_PAI = 5 ORDER BY LINHA". Null leaves the query
                    // unfiltered and unordered.
                    if (whereOrder != null) Cmd.CommandText += " " + whereOrder;
                    
                    SqlDataAdapter da = new SqlDataAdapter(Cmd);
                    da.Fill(DS);
                    Cmd.Connection.Close();

                    // Any row with a non-numeric or null ID, ID_PAI, LINHA or HASH makes
                    // ParseSpfRegC173 throw, which aborts the whole list.
                    foreach (DataRow row in DS.Tables[0].Rows)
                    {
                        Lista.Add(ParseSpfRegC173(row));
                    }
                
                    return Lista;
                }
            }
        }
        /// <summary>
        /// Counts all rows of the table with no filter.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = new SqlCommand())
                {
                    Cmd.Connection = Conn;
                    Cmd.Connection.Open();

                    Cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC173]";

                    // COUNT(*) returns an SQL int, which arrives as Int32, so the unboxing cast to
                    // int matches.
                    int count = (int) Cmd.ExecuteScalar();
                    Cmd.Connection.Close();
                    return count;
                }
            }
        }
	}	//Fim da Classe SpfRegC173DAL

	/// <summary>
	/// Property bag whose properties match the column names used for record C174, with no
	/// data-access logic of its own.
	/// </summary>
	public class SpfRegC174
	{
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_ARM { get; set; }
        public string NUM_ARM { get; set; }
        public string DESCR_COMPL { get; set; }
	
        public SpfRegC174() {}

		/// <summary>
		/// Copies the fields of a RegistroC174 into strings and takes the parent ID, hash and line
		/// number from the caller. The parameter order is idPai, hash, linha, which differs from
		/// the property order.
		/// </summary>
		public SpfRegC174(RegistroC174 spedObj, long idPai, long hash, long linha) {
			// ID starts at 0; no value from spedObj or the caller sets it.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.IND_ARM = Convert.ToString(spedObj.IndArm);
			this.NUM_ARM = Convert.ToString(spedObj.NumArm);
			this.DESCR_COMPL = Convert.ToString(spedObj.DescrCompl);
		}
    }
}

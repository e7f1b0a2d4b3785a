/*
 * Maps the [dbo].[SpfReg1310] table to SpfReg1310 objects through static methods to insert, read
 * one, update, delete, list and count. Each method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao, so no state is kept between calls and no transaction
 * spans two of them. Reads fill a DataSet and hand each DataRow to ParseSpfReg1310. Writes bind
 * each column as a typed parameter. Alterar and Excluir first call Ler on a separate connection
 * and only act when the row is found. Errors from the reads and the count propagate as thrown,
 * while write errors are rewrapped.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1310DAL
    {
        /// <summary>
        /// Expects a row holding every column of the table, as SELECT * returns; a missing column
        /// makes the DataRow indexer throw ArgumentException. Each value is read back through its
        /// text form and parsed.
        /// </summary>
        public static SpfReg1310 ParseSpfReg1310(DataRow row)
        {
			// The eight quantity columns may be NULL and then stay null on the object. IsNull is
			// checked first because a DBNull turns into an empty string, which decimal.Parse
			// rejects.
			decimal? estoqAbert = null;
			if (!row.IsNull("ESTQ_ABERT")) estoqAbert = decimal.Parse(row["ESTQ_ABERT"].ToString());

			decimal? volEntr = null;
			if (!row.IsNull("VOL_ENTR")) volEntr = decimal.Parse(row["VOL_ENTR"].ToString());

			decimal? volDisp = null;
			if (!row.IsNull("VOL_DISP")) volDisp = decimal.Parse(row["VOL_DISP"].ToString());

			decimal? volSaidas = null;
			if (!row.IsNull("VOL_SAIDAS")) volSaidas = decimal.Parse(row["VOL_SAIDAS"].ToString());

			decimal? estqEscr = null;
			if (!row.IsNull("ESTQ_ESCR")) estqEscr = decimal.Parse(row["ESTQ_ESCR"].ToString());

			decimal? valAjPerda = null;
			if (!row.IsNull("VAL_AJ_PERDA")) valAjPerda = decimal.Parse(row["VAL_AJ_PERDA"].ToString());

			decimal? valAjGanho = null;
			if (!row.IsNull("VAL_AJ_GANHO")) valAjGanho = decimal.Parse(row["VAL_AJ_GANHO"].ToString());

			decimal? fechFisico = null;
			if (!row.IsNull("FECH_FISICO")) fechFisico = decimal.Parse(row["FECH_FISICO"].ToString());

			// ID, ID_PAI, LINHA and HASH have no null check, so a NULL in any of them reaches
			// long.Parse as an empty string and throws FormatException. A NULL REG or NUM_TANQUE
			// becomes an empty string here, not null.
			SpfReg1310 _SpfReg1310 = new SpfReg1310
            {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_TANQUE = row["NUM_TANQUE"].ToString(),
                ESTQ_ABERT = estoqAbert,
                VOL_ENTR = volEntr,
                VOL_DISP = volDisp,
                VOL_SAIDAS = volSaidas,
                ESTQ_ESCR = estqEscr,
                VAL_AJ_PERDA = valAjPerda,
                VAL_AJ_GANHO = valAjGanho,
                FECH_FISICO = fechFisico
            };
            return _SpfReg1310;
        }

		/// <summary>
		/// Inserts the record and returns the ID the database generated for it; any ID already set
		/// on the object is not sent.
		/// </summary>
		public static long Incluir(SpfReg1310 _SpfReg1310)
        {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
                    {
						// scope_identity yields a numeric value. CONVERT to bigint makes
						// ExecuteScalar box a long, which the cast at the return needs, since
						// unboxing a boxed decimal as long throws InvalidCastException.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1310]
					(
						[dbo].[SpfReg1310].[ID_PAI],
						[dbo].[SpfReg1310].[LINHA],
						[dbo].[SpfReg1310].[HASH],
						[dbo].[SpfReg1310].[REG],
						[dbo].[SpfReg1310].[NUM_TANQUE],
						[dbo].[SpfReg1310].[ESTQ_ABERT],
						[dbo].[SpfReg1310].[VOL_ENTR],
						[dbo].[SpfReg1310].[VOL_DISP],
						[dbo].[SpfReg1310].[VOL_SAIDAS],
						[dbo].[SpfReg1310].[ESTQ_ESCR],
						[dbo].[SpfReg1310].[VAL_AJ_PERDA],
						[dbo].[SpfReg1310].[VAL_AJ_GANHO],
						[dbo].[SpfReg1310].[FECH_FISICO]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_TANQUE,
						@p_ESTQ_ABERT,
						@p_VOL_ENTR,
						@p_VOL_DISP,
						@p_VOL_SAIDAS,
						@p_ESTQ_ESCR,
						@p_VAL_AJ_PERDA,
						@p_VAL_AJ_GANHO,
						@p_FECH_FISICO
					);
					SELECT CONVERT(bigint, scope_identity())";
						// Nulls are sent as DBNull.Value because a parameter whose Value is null
						// is not sent at all, and the statement then fails for a missing
						// parameter. Boxing an empty nullable gives null, so the HasValue test is
						// what picks DBNull.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1310.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1310.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1310.HASH;
						// The sizes 4 and 3 cap the text sent for REG and NUM_TANQUE.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfReg1310.REG == null) ? (object)DBNull.Value : _SpfReg1310.REG;
						cmd.Parameters.Add("@p_NUM_TANQUE", SqlDbType.NVarChar, 3).Value = (_SpfReg1310.NUM_TANQUE == null) ? (object)DBNull.Value : _SpfReg1310.NUM_TANQUE;
						cmd.Parameters.Add("@p_ESTQ_ABERT", SqlDbType.Decimal).Value = (!_SpfReg1310.ESTQ_ABERT.HasValue) ? DBNull.Value : (object)_SpfReg1310.ESTQ_ABERT;
						cmd.Parameters.Add("@p_VOL_ENTR", SqlDbType.Decimal).Value = (!_SpfReg1310.VOL_ENTR.HasValue) ? DBNull.Value : (object)_SpfReg1310.VOL_ENTR;
						cmd.Parameters.Add("@p_VOL_DISP", SqlDbType.Decimal).Value = (!_SpfReg1310.VOL_DISP.HasValue) ? DBNull.Value : (object)_SpfReg1310.VOL_DISP;
						cmd.Parameters.Add("@p_VOL_SAIDAS", SqlDbType.Decimal).Value = (!_SpfReg1310.VOL_SAIDAS.HasValue) ? DBNull.Value : (object)_SpfReg1310.VOL_SAIDAS;
						cmd.Parameters.Add("@p_ESTQ_ESCR", SqlDbType.Decimal).Value = (!_SpfReg1310.ESTQ_ESCR.HasValue) ? DBNull.Value : (object)_SpfReg1310.ESTQ_ESCR;
						cmd.Parameters.Add("@p_VAL_AJ_PERDA", SqlDbType.Decimal).Value = (!_SpfReg1310.VAL_AJ_PERDA.HasValue) ? DBNull.Value : (object)_SpfReg1310.VAL_AJ_PERDA;
						cmd.Parameters.Add("@p_VAL_AJ_GANHO", SqlDbType.Decimal).Value = (!_SpfReg1310.VAL_AJ_GANHO.HasValue) ? DBNull.Value : (object)_SpfReg1310.VAL_AJ_GANHO;
						cmd.Parameters.Add("@p_FECH_FISICO", SqlDbType.Decimal).Value = (!_SpfReg1310.FECH_FISICO.HasValue) ? DBNull.Value : (object)_SpfReg1310.FECH_FISICO;
						
						var x = cmd.ExecuteScalar();

						return (long)x;
                    }
                    catch (Exception ex)
                    {
						// Only the caught exception's message is carried into the new one; it is
						// not attached as InnerException.
						throw new Exception("[dbo].[SpfReg1310]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
		}

		/// <summary>
		/// Returns the row with this ID, or null when none exists; TOP 1 keeps the result to a
		/// single row.
		/// </summary>
		public static SpfReg1310 Ler(long SpfReg1310ID)
        {
			var _SpfReg1310 = new SpfReg1310();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1310] WHERE [dbo].[SpfReg1310].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1310ID;
					
					SqlDataAdapter dap = new SqlDataAdapter(cmd);
					dap.Fill(ds);
					// Fill leaves an already open connection open, so it is closed here; the using
					// blocks would dispose it anyway.
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0) return null;
					
					_SpfReg1310 = ParseSpfReg1310(ds.Tables[0].Rows[0]);
					return _SpfReg1310;
                }
            }
		}

		/// <summary>
		/// Returns true only when exactly one row was updated. The row is looked up with Ler first,
		/// so an ID not found returns false without running the UPDATE. If the row vanishes between
		/// that check and the UPDATE, 0 rows are affected and the result is false.
		/// </summary>
		public static bool Alterar(SpfReg1310 _SpfReg1310)
        {
			if(Ler(_SpfReg1310.ID) != null)
            {
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();

						try
						{
							// Every column except ID is overwritten, so a property left unset on
							// the object replaces the stored value; an empty nullable decimal
							// writes NULL.
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1310]
					SET
						[dbo].[SpfReg1310].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1310].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1310].[HASH] = @p_HASH,
						[dbo].[SpfReg1310].[REG] = @p_REG,
						[dbo].[SpfReg1310].[NUM_TANQUE] = @p_NUM_TANQUE,
						[dbo].[SpfReg1310].[ESTQ_ABERT] = @p_ESTQ_ABERT,
						[dbo].[SpfReg1310].[VOL_ENTR] = @p_VOL_ENTR,
						[dbo].[SpfReg1310].[VOL_DISP] = @p_VOL_DISP,
						[dbo].[SpfReg1310].[VOL_SAIDAS] = @p_VOL_SAIDAS,
						[dbo].[SpfReg1310].[ESTQ_ESCR] = @p_ESTQ_ESCR,
						[dbo].[SpfReg1310].[VAL_AJ_PERDA] = @p_VAL_AJ_PERDA,
						[dbo].[SpfReg1310].[VAL_AJ_GANHO] = @p_VAL_AJ_GANHO,
						[dbo].[SpfReg1310].[FECH_FISICO] = @p_FECH_FISICO
					WHERE [dbo].[SpfReg1310].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1310.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1310.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1310.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1310.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfReg1310.REG == null) ? (object)DBNull.Value : _SpfReg1310.REG;
							cmd.Parameters.Add("@p_NUM_TANQUE", SqlDbType.NVarChar, 3).Value = (_SpfReg1310.NUM_TANQUE == null) ? (object)DBNull.Value : _SpfReg1310.NUM_TANQUE;
							cmd.Parameters.Add("@p_ESTQ_ABERT", SqlDbType.Decimal).Value = (!_SpfReg1310.ESTQ_ABERT.HasValue) ? DBNull.Value : (object)_SpfReg1310.ESTQ_ABERT;
							cmd.Parameters.Add("@p_VOL_ENTR", SqlDbType.Decimal).Value = (!_SpfReg1310.VOL_ENTR.HasValue) ? DBNull.Value : (object)_SpfReg1310.VOL_ENTR;
							cmd.Parameters.Add("@p_VOL_DISP", SqlDbType.Decimal).Value = (!_SpfReg1310.VOL_DISP.HasValue) ? DBNull.Value : (object)_SpfReg1310.VOL_DISP;
							cmd.Parameters.Add("@p_VOL_SAIDAS", SqlDbType.Decimal).Value = (!_SpfReg1310.VOL_SAIDAS.HasValue) ? DBNull.Value : (object)_SpfReg1310.VOL_SAIDAS;
							cmd.Parameters.Add("@p_ESTQ_ESCR", SqlDbType.Decimal).Value = (!_SpfReg1310.ESTQ_ESCR.HasValue) ? DBNull.Value : (object)_SpfReg1310.ESTQ_ESCR;
							cmd.Parameters.Add("@p_VAL_AJ_PERDA", SqlDbType.Decimal).Value = (!_SpfReg1310.VAL_AJ_PERDA.HasValue) ? DBNull.Value : (object)_SpfReg1310.VAL_AJ_PERDA;
							cmd.Parameters.Add("@p_VAL_AJ_GANHO", SqlDbType.Decimal).Value = (!_SpfReg1310.VAL_AJ_GANHO.HasValue) ? DBNull.Value : (object)_SpfReg1310.VAL_AJ_GANHO;
							cmd.Parameters.Add("@p_FECH_FISICO", SqlDbType.Decimal).Value = (!_SpfReg1310.FECH_FISICO.HasValue) ? DBNull.Value : (object)_SpfReg1310.FECH_FISICO;
						
							int x = cmd.ExecuteNonQuery();

							return (x == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1310]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
            
		}

        /// <summary>
        /// Follows the same pattern as Alterar. It returns false when Ler finds nothing or when the
        /// DELETE affects anything other than one row.
        /// </summary>
        public static bool Excluir(long SpfReg1310ID)
        {
			if(Ler(SpfReg1310ID) != null)
            {
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1310] WHERE [dbo].[SpfReg1310].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1310ID;

							int x = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							
							return (x == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1310]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
        }
        
        
        /// <summary>
        /// whereOrder is appended verbatim after a space, so it must be SQL that continues the
        /// SELECT. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" gives "SELECT * FROM
        /// [dbo].[SpfReg1310] WHERE ID_PAI = 5 ORDER BY LINHA". Null returns every row, and an
        /// empty result gives an empty list, never null.
        /// </summary>
        public static List<SpfReg1310> LerTodos(string whereOrder = null)
        {
            List<SpfReg1310> _SpfReg1310List = new List<SpfReg1310>();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1310]";
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;

					SqlDataAdapter dap = new SqlDataAdapter(cmd);
					dap.Fill(ds);
					cmd.Connection.Close();

					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						_SpfReg1310List.Add(ParseSpfReg1310(dr));
					}
					return _SpfReg1310List;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1310]";
					// COUNT(*) yields an SQL int, which ExecuteScalar boxes as int, matching this
					// cast.
					int x = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return x;
				}
			}
		}
    }
}

/*
 * Maps rows of the SQL Server table [dbo].[SpfRegD300] to and from SpfRegD300 model objects, and
 * inserts, reads by ID, updates, deletes, lists and counts them. Each public method opens its own
 * SqlConnection from RegraNegocio.Conexao, so no connection or transaction is shared between
 * calls. The read methods fill a DataSet through SqlDataAdapter and pass each DataRow to
 * ParseSpfRegD300, which turns column values into typed properties. Alterar and Excluir call Ler
 * first and return false without touching the table when no row has the given ID. Incluir returns
 * the identity value the database generated, and write failures are rethrown as a plain Exception
 * that names the table.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Holds only static methods and no fields, so calls from different threads share nothing but
    /// the connection string.
    /// </summary>
    public class SpfRegD300DAL
    {
        #region Parser
		
		/// <summary>
		/// Builds a SpfRegD300 from one DataRow whose columns must use the names below; a missing
		/// column makes the indexer throw. Each value is turned into text with ToString and parsed
		/// back, so decimals and dates round-trip through the current culture's format. For
		/// example, 12.5 becomes "12,5" under a comma-decimal culture and parses back under that
		/// same culture. A NULL in ID, ID_PAI, LINHA or HASH makes long.Parse throw. A NULL in a
		/// text column comes back as an empty string, because DBNull.ToString returns one, not
		/// null.
		/// </summary>
		public static SpfRegD300 ParseSpfRegD300(DataRow row)
		{
			// Each nullable column is checked with IsNull before parsing, so a database NULL stays
			// null in the model and never reaches decimal.Parse.
			decimal? signedALIQ_ICMS = null;
			if (!row.IsNull("ALIQ_ICMS"))
				signedALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
			// The date is read back through its text form, so any time-of-day part in the column
			// survives only as far as DateTime.Parse reads it.
			DateTime? signedDT_DOC = null;
			if (!row.IsNull("DT_DOC"))
				signedDT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
			decimal? signedVL_OPR = null;
			if (!row.IsNull("VL_OPR"))
				signedVL_OPR = decimal.Parse(row["VL_OPR"].ToString());
			decimal? signedVL_DESC = null;
			if (!row.IsNull("VL_DESC"))
				signedVL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			decimal? signedVL_SERV = null;
			if (!row.IsNull("VL_SERV"))
				signedVL_SERV = decimal.Parse(row["VL_SERV"].ToString());
			decimal? signedVL_SEG = null;
			if (!row.IsNull("VL_SEG"))
				signedVL_SEG = decimal.Parse(row["VL_SEG"].ToString());
			decimal? signedVL_OUT_DESP = null;
			if (!row.IsNull("VL_OUT_DESP"))
				signedVL_OUT_DESP = decimal.Parse(row["VL_OUT_DESP"].ToString());
			decimal? signedVL_BC_ICMS = null;
			if (!row.IsNull("VL_BC_ICMS"))
				signedVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? signedVL_ICMS = null;
			if (!row.IsNull("VL_ICMS"))
				signedVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			decimal? signedVL_RED_BC = null;
			if (!row.IsNull("VL_RED_BC"))
				signedVL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());

            // The text columns are copied without a null check, which is why NULL text becomes an
            // empty string rather than null.
            SpfRegD300 _SpfRegD300 = new SpfRegD300
            {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				SUB = row["SUB"].ToString(),
				NUM_DOC_INI = row["NUM_DOC_INI"].ToString(),
				NUM_DOC_FIN = row["NUM_DOC_FIN"].ToString(),
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				ALIQ_ICMS = signedALIQ_ICMS,
				DT_DOC = signedDT_DOC,
				VL_OPR = signedVL_OPR,
				VL_DESC = signedVL_DESC,
				VL_SERV = signedVL_SERV,
				VL_SEG = signedVL_SEG,
				VL_OUT_DESP = signedVL_OUT_DESP,
				VL_BC_ICMS = signedVL_BC_ICMS,
				VL_ICMS = signedVL_ICMS,
				VL_RED_BC = signedVL_RED_BC,
				COD_OBS = row["COD_OBS"].ToString(),
				COD_CTA = row["COD_CTA"].ToString()
            };

            return _SpfRegD300;
        }
		
        #endregion
		
        #region Inclusão, Exclusão, Alteração, Leitura
        /// <summary>
        /// Inclusão [dbo].[SpfRegD300]
        /// </summary>
        /// <param name="_SpfRegD300">Classe de modelo</param>
        /// <returns>ID incluído</returns>
        public static long Incluir(SpfRegD300 _SpfRegD300)
        {
            // The using blocks dispose the command and the connection even when the insert throws,
            // so no pooled connection is left open.
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    // Open runs before the try, so a failure to connect reaches the caller as the
                    // original SqlException, not the wrapped one below.
                    cmd.Connection.Open();
                    try
                    {
                        // ID is left out of the column list because the database generates it. The
                        // trailing SELECT returns scope_identity() from this same batch, converted
                        // to bigint so the result can be unboxed straight to long.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD300]
					(
						[dbo].[SpfRegD300].[ID_PAI],
						[dbo].[SpfRegD300].[LINHA],
						[dbo].[SpfRegD300].[HASH],
						[dbo].[SpfRegD300].[REG],
						[dbo].[SpfRegD300].[COD_MOD],
						[dbo].[SpfRegD300].[SER],
						[dbo].[SpfRegD300].[SUB],
						[dbo].[SpfRegD300].[NUM_DOC_INI],
						[dbo].[SpfRegD300].[NUM_DOC_FIN],
						[dbo].[SpfRegD300].[CST_ICMS],
						[dbo].[SpfRegD300].[CFOP],
						[dbo].[SpfRegD300].[ALIQ_ICMS],
						[dbo].[SpfRegD300].[DT_DOC],
						[dbo].[SpfRegD300].[VL_OPR],
						[dbo].[SpfRegD300].[VL_DESC],
						[dbo].[SpfRegD300].[VL_SERV],
						[dbo].[SpfRegD300].[VL_SEG],
						[dbo].[SpfRegD300].[VL_OUT_DESP],
						[dbo].[SpfRegD300].[VL_BC_ICMS],
						[dbo].[SpfRegD300].[VL_ICMS],
						[dbo].[SpfRegD300].[VL_RED_BC],
						[dbo].[SpfRegD300].[COD_OBS],
						[dbo].[SpfRegD300].[COD_CTA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_SER,
						@p_SUB,
						@p_NUM_DOC_INI,
						@p_NUM_DOC_FIN,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_DT_DOC,
						@p_VL_OPR,
						@p_VL_DESC,
						@p_VL_SERV,
						@p_VL_SEG,
						@p_VL_OUT_DESP,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_RED_BC,
						@p_COD_OBS,
						@p_COD_CTA
					);
					SELECT CONVERT(bigint, scope_identity())";

                        // ID_PAI, LINHA and HASH are non-nullable in the model and are always sent
                        // as values. The other parameters swap a null for DBNull.Value, because a
                        // parameter whose Value is plain null is treated as not supplied and the
                        // command fails.
                        cmd.Parameters.Add("@p_ID_PAI",SqlDbType.BigInt).Value = _SpfRegD300.ID_PAI;
								cmd.Parameters.Add("@p_LINHA",SqlDbType.BigInt).Value = _SpfRegD300.LINHA;
								cmd.Parameters.Add("@p_HASH",SqlDbType.BigInt).Value = _SpfRegD300.HASH;
								// The VarChar sizes given here set the declared parameter length
								// for each text column.
								cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD300.REG != null  ? _SpfRegD300.REG : (object)DBNull.Value;
								cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegD300.COD_MOD != null  ? _SpfRegD300.COD_MOD : (object)DBNull.Value;
								cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegD300.SER != null  ? _SpfRegD300.SER : (object)DBNull.Value;
								cmd.Parameters.Add("@p_SUB", SqlDbType.VarChar, 4).Value = _SpfRegD300.SUB != null  ? _SpfRegD300.SUB : (object)DBNull.Value;
								cmd.Parameters.Add("@p_NUM_DOC_INI", SqlDbType.VarChar, 6).Value = _SpfRegD300.NUM_DOC_INI != null  ? _SpfRegD300.NUM_DOC_INI : (object)DBNull.Value;
								cmd.Parameters.Add("@p_NUM_DOC_FIN", SqlDbType.VarChar, 255).Value = _SpfRegD300.NUM_DOC_FIN != null  ? _SpfRegD300.NUM_DOC_FIN : (object)DBNull.Value;
								cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegD300.CST_ICMS != null  ? _SpfRegD300.CST_ICMS : (object)DBNull.Value;
								cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegD300.CFOP != null  ? _SpfRegD300.CFOP : (object)DBNull.Value;
								// A nullable decimal that has a value is boxed as a plain decimal;
								// precision and scale are not set, so they are inferred from the
								// value being sent.
								cmd.Parameters.Add("@p_ALIQ_ICMS",SqlDbType.Decimal).Value = _SpfRegD300.ALIQ_ICMS == null  ? (object)DBNull.Value : _SpfRegD300.ALIQ_ICMS;
								// DT_DOC is sent as SqlDbType.Date, so only the date part is
								// stored.
								cmd.Parameters.Add("@p_DT_DOC",SqlDbType.Date).Value = _SpfRegD300.DT_DOC == null  ? (object)DBNull.Value : _SpfRegD300.DT_DOC;
								cmd.Parameters.Add("@p_VL_OPR",SqlDbType.Decimal).Value = _SpfRegD300.VL_OPR == null  ? (object)DBNull.Value : _SpfRegD300.VL_OPR;
								cmd.Parameters.Add("@p_VL_DESC",SqlDbType.Decimal).Value = _SpfRegD300.VL_DESC == null  ? (object)DBNull.Value : _SpfRegD300.VL_DESC;
								cmd.Parameters.Add("@p_VL_SERV",SqlDbType.Decimal).Value = _SpfRegD300.VL_SERV == null  ? (object)DBNull.Value : _SpfRegD300.VL_SERV;
								cmd.Parameters.Add("@p_VL_SEG",SqlDbType.Decimal).Value = _SpfRegD300.VL_SEG == null  ? (object)DBNull.Value : _SpfRegD300.VL_SEG;
								cmd.Parameters.Add("@p_VL_OUT_DESP",SqlDbType.Decimal).Value = _SpfRegD300.VL_OUT_DESP == null  ? (object)DBNull.Value : _SpfRegD300.VL_OUT_DESP;
								cmd.Parameters.Add("@p_VL_BC_ICMS",SqlDbType.Decimal).Value = _SpfRegD300.VL_BC_ICMS == null  ? (object)DBNull.Value : _SpfRegD300.VL_BC_ICMS;
								cmd.Parameters.Add("@p_VL_ICMS",SqlDbType.Decimal).Value = _SpfRegD300.VL_ICMS == null  ? (object)DBNull.Value : _SpfRegD300.VL_ICMS;
								cmd.Parameters.Add("@p_VL_RED_BC",SqlDbType.Decimal).Value = _SpfRegD300.VL_RED_BC == null  ? (object)DBNull.Value : _SpfRegD300.VL_RED_BC;
								cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfRegD300.COD_OBS != null  ? _SpfRegD300.COD_OBS : (object)DBNull.Value;
								cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = _SpfRegD300.COD_CTA != null  ? _SpfRegD300.COD_CTA : (object)DBNull.Value;

                        // ExecuteScalar returns the first column of the first row, which here is
                        // the converted identity from the SELECT after the INSERT.
                        object resultado = cmd.ExecuteScalar();

                        // The cast works only because the SQL converts to bigint; without that
                        // conversion scope_identity() comes back as a decimal and unboxing to long
                        // throws.
                        return (long)resultado;
                    }
                    catch (Exception ex)
                    {
                        // Callers receive a plain Exception whose message is the table prefix, a
                        // newline and the driver's message; the caught exception itself is not
                        // attached, so callers can only catch Exception.
                        throw new Exception("[dbo].[SpfRegD300]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Leitura [dbo].[SpfRegD300]
        /// </summary>
        /// <param name="SpfRegD300ID">Parâmetro para o where da consulta</param>
        /// <returns>Classe de modelo</returns>
        public static SpfRegD300 Ler(long SpfRegD300ID)
        {
            // Fetches at most one row by primary key and returns null when none matches; Alterar
            // and Excluir both rely on that null to mean "not found".
            SpfRegD300 _SpfRegD300 = new SpfRegD300();

            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    // TOP 1 keeps the result to a single row even if the ID filter matched more
                    // than one.
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD300] WHERE [dbo].[SpfRegD300].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD300ID;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill opens nothing new here, because the connection is already open, and it
                    // puts the result in ds.Tables[0].
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // An empty result returns null rather than an empty model, so callers must
                    // null-check before using the object.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    // Atribuindo para a classe os dados do banco.
                    _SpfRegD300 = ParseSpfRegD300(ds.Tables[0].Rows[0]);

                    return _SpfRegD300;
                }
            }
        }

        /// <summary>
        /// Alteração [dbo].[SpfRegD300]
        /// </summary>
        /// <param name="_SpfRegD300">Classe de modelo</param>
        /// <returns>Se foi efetuado com sucesso a alteração</returns>
        public static bool Alterar(SpfRegD300 _SpfRegD300)
        {
            // The existence check runs on its own connection before the UPDATE, and no transaction
            // joins the two steps. When the check finds nothing, the method returns false without
            // opening a second connection.
            if (Ler(_SpfRegD300.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            // Every column except ID is overwritten, so the caller must pass a
                            // fully loaded model; a null property here clears that column to NULL.
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegD300]
					SET
						[dbo].[SpfRegD300].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD300].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD300].[HASH] = @p_HASH,
						[dbo].[SpfRegD300].[REG] = @p_REG,
						[dbo].[SpfRegD300].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegD300].[SER] = @p_SER,
						[dbo].[SpfRegD300].[SUB] = @p_SUB,
						[dbo].[SpfRegD300].[NUM_DOC_INI] = @p_NUM_DOC_INI,
						[dbo].[SpfRegD300].[NUM_DOC_FIN] = @p_NUM_DOC_FIN,
						[dbo].[SpfRegD300].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegD300].[CFOP] = @p_CFOP,
						[dbo].[SpfRegD300].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD300].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegD300].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegD300].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegD300].[VL_SERV] = @p_VL_SERV,
						[dbo].[SpfRegD300].[VL_SEG] = @p_VL_SEG,
						[dbo].[SpfRegD300].[VL_OUT_DESP] = @p_VL_OUT_DESP,
						[dbo].[SpfRegD300].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD300].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD300].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegD300].[COD_OBS] = @p_COD_OBS,
						[dbo].[SpfRegD300].[COD_CTA] = @p_COD_CTA
					WHERE [dbo].[SpfRegD300].[ID] = @p_ID";

                            // @p_ID is used only in the WHERE clause to pick the row, and the ID
                            // itself is never changed.
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD300.ID;
									cmd.Parameters.Add("@p_ID_PAI",SqlDbType.BigInt).Value = _SpfRegD300.ID_PAI;
									cmd.Parameters.Add("@p_LINHA",SqlDbType.BigInt).Value = _SpfRegD300.LINHA;
									cmd.Parameters.Add("@p_HASH",SqlDbType.BigInt).Value = _SpfRegD300.HASH;
									cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD300.REG != null  ? _SpfRegD300.REG : (object)DBNull.Value;
									cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegD300.COD_MOD != null  ? _SpfRegD300.COD_MOD : (object)DBNull.Value;
									cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegD300.SER != null  ? _SpfRegD300.SER : (object)DBNull.Value;
									cmd.Parameters.Add("@p_SUB", SqlDbType.VarChar, 4).Value = _SpfRegD300.SUB != null  ? _SpfRegD300.SUB : (object)DBNull.Value;
									cmd.Parameters.Add("@p_NUM_DOC_INI", SqlDbType.VarChar, 6).Value = _SpfRegD300.NUM_DOC_INI != null  ? _SpfRegD300.NUM_DOC_INI : (object)DBNull.Value;
									cmd.Parameters.Add("@p_NUM_DOC_FIN", SqlDbType.VarChar, 255).Value = _SpfRegD300.NUM_DOC_FIN != null  ? _SpfRegD300.NUM_DOC_FIN : (object)DBNull.Value;
									cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegD300.CST_ICMS != null  ? _SpfRegD300.CST_ICMS : (object)DBNull.Value;
									cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegD300.CFOP != null  ? _SpfRegD300.CFOP : (object)DBNull.Value;
									cmd.Parameters.Add("@p_ALIQ_ICMS",SqlDbType.Decimal).Value = _SpfRegD300.ALIQ_ICMS == null  ? (object)DBNull.Value : _SpfRegD300.ALIQ_ICMS;
									cmd.Parameters.Add("@p_DT_DOC",SqlDbType.Date).Value = _SpfRegD300.DT_DOC == null  ? (object)DBNull.Value : _SpfRegD300.DT_DOC;
									cmd.Parameters.Add("@p_VL_OPR",SqlDbType.Decimal).Value = _SpfRegD300.VL_OPR == null  ? (object)DBNull.Value : _SpfRegD300.VL_OPR;
									cmd.Parameters.Add("@p_VL_DESC",SqlDbType.Decimal).Value = _SpfRegD300.VL_DESC == null  ? (object)DBNull.Value : _SpfRegD300.VL_DESC;
									cmd.Parameters.Add("@p_VL_SERV",SqlDbType.Decimal).Value = _SpfRegD300.VL_SERV == null  ? (object)DBNull.Value : _SpfRegD300.VL_SERV;
									cmd.Parameters.Add("@p_VL_SEG",SqlDbType.Decimal).Value = _SpfRegD300.VL_SEG == null  ? (object)DBNull.Value : _SpfRegD300.VL_SEG;
									cmd.Parameters.Add("@p_VL_OUT_DESP",SqlDbType.Decimal).Value = _SpfRegD300.VL_OUT_DESP == null  ? (object)DBNull.Value : _SpfRegD300.VL_OUT_DESP;
									cmd.Parameters.Add("@p_VL_BC_ICMS",SqlDbType.Decimal).Value = _SpfRegD300.VL_BC_ICMS == null  ? (object)DBNull.Value : _SpfRegD300.VL_BC_ICMS;
									cmd.Parameters.Add("@p_VL_ICMS",SqlDbType.Decimal).Value = _SpfRegD300.VL_ICMS == null  ? (object)DBNull.Value : _SpfRegD300.VL_ICMS;
									cmd.Parameters.Add("@p_VL_RED_BC",SqlDbType.Decimal).Value = _SpfRegD300.VL_RED_BC == null  ? (object)DBNull.Value : _SpfRegD300.VL_RED_BC;
									cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfRegD300.COD_OBS != null  ? _SpfRegD300.COD_OBS : (object)DBNull.Value;
									cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = _SpfRegD300.COD_CTA != null  ? _SpfRegD300.COD_CTA : (object)DBNull.Value;

                            // ExecuteNonQuery returns the number of rows the UPDATE touched.
                            int linhasAfetadas = cmd.ExecuteNonQuery();

                            // The method reports success only when exactly one row changed; zero
                            // or several rows both give false.
                            return linhasAfetadas == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegD300]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row with this ID.
            return false;
        }

        /// <summary>
        /// Exclusão [dbo].[SpfRegD300]
        /// </summary>
        /// <param name="SpfRegD300ID">Parâmetro para o where da consulta</param>
        /// <returns>Se foi efetuado com sucesso a exclusão</returns>
        public static bool Excluir(long SpfRegD300ID)
        {
            // As in Alterar, existence is confirmed through Ler first, so deleting an ID that does
            // not exist returns false rather than running a DELETE.
            if (Ler(SpfRegD300ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            // The DELETE targets only the row with the given primary key.
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD300] WHERE [dbo].[SpfRegD300].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD300ID;

                            // An exception thrown here is wrapped by the catch below, which uses
                            // the same message text as the update path.
                            int linhasAfetadas = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            // True only when exactly one row was removed.
                            return linhasAfetadas == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegD300]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            // Reached when the ID was not found by Ler.
            return false;
        }

        /// <summary>
        /// Leitura [dbo].[SpfRegD300]
        /// </summary>
        /// <returns>Lista genérica do modelo</returns>
        public static List<SpfRegD300> LerTodos(string whereOrder = null)
        {
            // Returns every row of the table, or the rows chosen by whereOrder, each converted by
            // ParseSpfRegD300; a query with no rows yields an empty list, never null.
            List<SpfRegD300> ListaSpfRegD300 = new List<SpfRegD300>();

            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD300]";

                    // whereOrder is added verbatim after a single space, so it must begin with its
                    // own keyword. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" produces SELECT
                    // * FROM [dbo].[SpfRegD300] WHERE ID_PAI = 5 ORDER BY LINHA. A null value
                    // reads the whole table.
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    // The adapter runs the built command on the already open connection and loads
                    // all matching rows into memory before any are parsed.
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // Rows are parsed in the order the query returned them, so any ORDER BY in
                    // whereOrder sets the list order.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ListaSpfRegD300.Add(ParseSpfRegD300(row));
                    }

                    return ListaSpfRegD300;
                }
            }
        }

        /// <summary>
        /// Leitura da quantidade de registros da [dbo].[SpfRegD300]
        /// </summary>
        /// <returns>Quantidade total de registros</returns>
        public static int LerCount()
        {
            // Counts all rows in the table with no filter, using its own connection like the other
            // methods.
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD300]";

                    // COUNT(*) returns an int in SQL Server, so the boxed result unboxes directly
                    // to int.
                    int resultado = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();

                    return resultado;
                }
            }
        }
        #endregion
    }
}

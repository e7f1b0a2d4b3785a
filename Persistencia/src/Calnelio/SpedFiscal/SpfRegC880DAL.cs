/*
 * Converts rows of the [dbo].[SpfRegC880] table into SpfRegC880 objects and writes those objects
 * back, through static insert, read, update, delete, list and count methods. Every method builds
 * its own SqlConnection from RegraNegocio.Conexao and disposes it when its using block ends, so
 * the class keeps no state between calls. ParseSpfRegC880 is the one row-to-object mapper, and
 * both Ler and LerTodos use it. Alterar and Excluir call Ler first and return false without
 * running their statement when no row has the given ID.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;

using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{


    ///<summary>
    ///Classe que encapsula os métodos de acesso ao banco de dados
    ///da tabela SpfRegC880
    ///</summary>
    public class SpfRegC880DAL
    {

        /// <summary>
        /// Maps one DataRow to a SpfRegC880, reading every column by name, so the row must carry
        /// all of them or the indexer throws. Only the nullable decimal columns are checked with
        /// IsNull first, and they stay null when the database holds NULL.
        /// </summary>
        public static SpfRegC880 ParseSpfRegC880(DataRow row)
        {
            // Each decimal is rebuilt by formatting the column value with ToString and parsing
            // that text with decimal.Parse. Both calls use the current culture, so a stored 12.50
            // becomes "12,50" under a comma-decimal culture and still parses back to 12.50.
            decimal? SpfRegC880_QUANT_CONV = null;
            if (!row.IsNull("QUANT_CONV"))
                SpfRegC880_QUANT_CONV = decimal.Parse(row["QUANT_CONV"].ToString());

            decimal? SpfRegC880_VL_UNIT_CONV = null;
            if (!row.IsNull("VL_UNIT_CONV"))
                SpfRegC880_VL_UNIT_CONV = decimal.Parse(row["VL_UNIT_CONV"].ToString());

            decimal? SpfRegC880_VL_UNIT_ICMS_NA_OPERACAO_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_NA_OPERACAO_CONV"))
                SpfRegC880_VL_UNIT_ICMS_NA_OPERACAO_CONV = decimal.Parse(row["VL_UNIT_ICMS_NA_OPERACAO_CONV"].ToString());

            decimal? SpfRegC880_VL_UNIT_ICMS_OP_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_OP_CONV"))
                SpfRegC880_VL_UNIT_ICMS_OP_CONV = decimal.Parse(row["VL_UNIT_ICMS_OP_CONV"].ToString());

            decimal? SpfRegC880_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"))
                SpfRegC880_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = decimal.Parse(row["VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"].ToString());

            decimal? SpfRegC880_VL_UNIT_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_ESTOQUE_CONV"))
                SpfRegC880_VL_UNIT_ICMS_ST_ESTOQUE_CONV = decimal.Parse(row["VL_UNIT_ICMS_ST_ESTOQUE_CONV"].ToString());

            decimal? SpfRegC880_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"))
                SpfRegC880_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = decimal.Parse(row["VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"].ToString());

            decimal? SpfRegC880_VL_UNIT_ICMS_ST_CONV_REST = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_REST"))
                SpfRegC880_VL_UNIT_ICMS_ST_CONV_REST = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_REST"].ToString());

            decimal? SpfRegC880_VL_UNIT_FCP_ST_CONV_REST = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_REST"))
                SpfRegC880_VL_UNIT_FCP_ST_CONV_REST = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_REST"].ToString());

            decimal? SpfRegC880_VL_UNIT_ICMS_ST_CONV_COMPL = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_COMPL"))
                SpfRegC880_VL_UNIT_ICMS_ST_CONV_COMPL = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_COMPL"].ToString());

            decimal? SpfRegC880_VL_UNIT_FCP_ST_CONV_COMPL = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_COMPL"))
                SpfRegC880_VL_UNIT_FCP_ST_CONV_COMPL = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_COMPL"].ToString());

            // ID, ID_PAI, LINHA and HASH go through long.Parse with no null check. A NULL there
            // turns into the empty string from DBNull.ToString, and long.Parse throws
            // FormatException. REG, COD_MOT_REST_COMPL and UNID turn a NULL into "" rather than
            // null, so a string inserted as null reads back as empty.
            SpfRegC880 Retorno = new SpfRegC880
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_MOT_REST_COMPL = row["COD_MOT_REST_COMPL"].ToString(),
                QUANT_CONV = SpfRegC880_QUANT_CONV,
                UNID = row["UNID"].ToString(),
                VL_UNIT_CONV = SpfRegC880_VL_UNIT_CONV,
                VL_UNIT_ICMS_NA_OPERACAO_CONV = SpfRegC880_VL_UNIT_ICMS_NA_OPERACAO_CONV,
                VL_UNIT_ICMS_OP_CONV = SpfRegC880_VL_UNIT_ICMS_OP_CONV,
                VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = SpfRegC880_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
                VL_UNIT_ICMS_ST_ESTOQUE_CONV = SpfRegC880_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
                VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = SpfRegC880_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
                VL_UNIT_ICMS_ST_CONV_REST = SpfRegC880_VL_UNIT_ICMS_ST_CONV_REST,
                VL_UNIT_FCP_ST_CONV_REST = SpfRegC880_VL_UNIT_FCP_ST_CONV_REST,
                VL_UNIT_ICMS_ST_CONV_COMPL = SpfRegC880_VL_UNIT_ICMS_ST_CONV_COMPL,
                VL_UNIT_FCP_ST_CONV_COMPL = SpfRegC880_VL_UNIT_FCP_ST_CONV_COMPL
            };
            return Retorno;
        }

        ///<summary>
        ///Método estático para incluir registro na tabela [dbo].[SpfRegC880]
        ///</summary>
        public static long Incluir(SpfRegC880 _SpfRegC880)
        {
            // Inserts every column except ID and returns the ID the database assigns. The object
            // passed in is not updated, so the caller must keep the returned value to use Ler,
            // Alterar or Excluir later.
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = new SqlCommand())
                {
                    Cmd.Connection = Conn;
                    // The connection opens before the try block, so an open failure reaches the
                    // caller as the original exception and not in the wrapped form used below.
                    Cmd.Connection.Open();

                    try
                    {
                        // The trailing SELECT runs in the same batch as the INSERT, so
                        // scope_identity gives the identity produced by this insert. CONVERT to
                        // bigint makes ExecuteScalar return a boxed long instead of the numeric
                        // value that scope_identity returns on its own.
                        Cmd.CommandText =   
@"INSERT INTO [dbo].[SpfRegC880]
					(
						[dbo].[SpfRegC880].[ID_PAI],
						[dbo].[SpfRegC880].[LINHA],
						[dbo].[SpfRegC880].[HASH],
						[dbo].[SpfRegC880].[REG],
						[dbo].[SpfRegC880].[COD_MOT_REST_COMPL],
						[dbo].[SpfRegC880].[QUANT_CONV],
						[dbo].[SpfRegC880].[UNID],
						[dbo].[SpfRegC880].[VL_UNIT_CONV],
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_NA_OPERACAO_CONV],
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_OP_CONV],
						[dbo].[SpfRegC880].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC880].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_ST_CONV_REST],
						[dbo].[SpfRegC880].[VL_UNIT_FCP_ST_CONV_REST],
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_ST_CONV_COMPL],
						[dbo].[SpfRegC880].[VL_UNIT_FCP_ST_CONV_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOT_REST_COMPL,
						@p_QUANT_CONV,
						@p_UNID,
						@p_VL_UNIT_CONV,
						@p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
						@p_VL_UNIT_ICMS_OP_CONV,
						@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
						@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
						@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
						@p_VL_UNIT_ICMS_ST_CONV_REST,
						@p_VL_UNIT_FCP_ST_CONV_REST,
						@p_VL_UNIT_ICMS_ST_CONV_COMPL,
						@p_VL_UNIT_FCP_ST_CONV_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";

                        Cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC880.ID_PAI;
						Cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC880.LINHA;
						Cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC880.HASH;
						// Strings go out as VarChar with declared sizes 4, 5 and 6, and a null
						// string is sent as DBNull.Value. The cast to object gives both branches
						// of the conditional a common type.
						Cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC880.REG != null ? (object)_SpfRegC880.REG : DBNull.Value;
						Cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = _SpfRegC880.COD_MOT_REST_COMPL != null ? (object)_SpfRegC880.COD_MOT_REST_COMPL : DBNull.Value;
						// Nullable decimals test for null first. A value such as 3.5m is boxed as
						// a decimal and sent unchanged, while null is sent as a database NULL.
						Cmd.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC880.QUANT_CONV == null ? (object)DBNull.Value : _SpfRegC880.QUANT_CONV;
						Cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = _SpfRegC880.UNID != null ? (object)_SpfRegC880.UNID : DBNull.Value;
						Cmd.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_CONV;
						Cmd.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_NA_OPERACAO_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_NA_OPERACAO_CONV;
						Cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_OP_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_OP_CONV;
						Cmd.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
						Cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
						Cmd.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
						Cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_ST_CONV_REST == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_ST_CONV_REST;
						Cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_FCP_ST_CONV_REST == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_FCP_ST_CONV_REST;
						Cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_ST_CONV_COMPL == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_ST_CONV_COMPL;
						Cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_FCP_ST_CONV_COMPL == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_FCP_ST_CONV_COMPL;

                        object NivelAuxRetorno = Cmd.ExecuteScalar();

                        // This unboxing cast works only because the SQL converts the identity to
                        // bigint. Without the CONVERT the value would arrive as a decimal and the
                        // cast would throw InvalidCastException.
                        return (long)NivelAuxRetorno;

                    }
                    catch (Exception Erro)
                    {
                        // The new exception is built from the table prefix, a newline and the
                        // original message text. It has no inner exception, so callers cannot see
                        // the original type or stack.
                        throw new Exception("[dbo].[SpfRegC880]DAL - Falha na inclusão no banco. \n" + Erro.Message);
                    }
                }
            }
        }


        ///<summary>
        ///Metodo estático para ler um registro na tabela [dbo].[SpfRegC880] loadby primary key
        ///</summary>
        public static SpfRegC880 Ler(long SpfRegC880ID)
        {
            SpfRegC880 Retorno = new SpfRegC880();
            DataSet Ds = new DataSet();
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = new SqlCommand())
                {
                    Cmd.Connection = Conn;
                    Cmd.Connection.Open();
                    // Filters on ID and takes at most one row with TOP 1. An ID that does not
                    // exist gives an empty result table, not an error.
                    Cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC880] WHERE [dbo].[SpfRegC880].[ID] = @p_ID";
                    Cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC880ID;

                    SqlDataAdapter Da = new SqlDataAdapter(Cmd);

                    // Fill uses the connection already opened above and leaves it open, so the
                    // explicit Close follows. If an exception is thrown, the using blocks still
                    // release the connection.
                    Da.Fill(Ds);
                    Cmd.Connection.Close();

                    // A missing ID returns null, which is what Alterar and Excluir test for before
                    // they write.
                    if (Ds.Tables[0].Rows.Count == 0)
                        return null;

                    Retorno = ParseSpfRegC880(Ds.Tables[0].Rows[0]);

                    return Retorno;
                }
            }
        }

        ///<summary>
        ///Método estático para alterar registro na tabela [dbo].[SpfRegC880]
        ///</summary>
        public static bool Alterar(SpfRegC880 _SpfRegC880)
        {
            // Reads the row only to confirm that it exists, and discards the parsed copy. The
            // check runs through Ler on its own connection, before this method opens a second one
            // for the UPDATE.
            if (Ler(_SpfRegC880.ID) != null)
            {
                using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand Cmd = new SqlCommand())
                    {
                        Cmd.Connection = Conn;
                        Cmd.Connection.Open();

                        try
                        {
                            // Every column except ID is overwritten from the object. A null string
                            // or null decimal on the object writes NULL to the database; it does
                            // not keep the stored value.
                            Cmd.CommandText =   
@"UPDATE [dbo].[SpfRegC880]
					SET
						[dbo].[SpfRegC880].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC880].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC880].[HASH] = @p_HASH,
						[dbo].[SpfRegC880].[REG] = @p_REG,
						[dbo].[SpfRegC880].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
						[dbo].[SpfRegC880].[QUANT_CONV] = @p_QUANT_CONV,
						[dbo].[SpfRegC880].[UNID] = @p_UNID,
						[dbo].[SpfRegC880].[VL_UNIT_CONV] = @p_VL_UNIT_CONV,
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_NA_OPERACAO_CONV] = @p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_OP_CONV] = @p_VL_UNIT_ICMS_OP_CONV,
						[dbo].[SpfRegC880].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC880].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_ST_CONV_REST] = @p_VL_UNIT_ICMS_ST_CONV_REST,
						[dbo].[SpfRegC880].[VL_UNIT_FCP_ST_CONV_REST] = @p_VL_UNIT_FCP_ST_CONV_REST,
						[dbo].[SpfRegC880].[VL_UNIT_ICMS_ST_CONV_COMPL] = @p_VL_UNIT_ICMS_ST_CONV_COMPL,
						[dbo].[SpfRegC880].[VL_UNIT_FCP_ST_CONV_COMPL] = @p_VL_UNIT_FCP_ST_CONV_COMPL
					WHERE [dbo].[SpfRegC880].[ID] = @p_ID";

							// @p_ID comes from the object's own ID and is used only in the WHERE
							// clause. The other parameters are built the same way as in Incluir.
							Cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC880.ID;
							Cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC880.ID_PAI;
							Cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC880.LINHA;
							Cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC880.HASH;
							Cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC880.REG != null ? (object)_SpfRegC880.REG : DBNull.Value;
							Cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = _SpfRegC880.COD_MOT_REST_COMPL != null ? (object)_SpfRegC880.COD_MOT_REST_COMPL : DBNull.Value;
							Cmd.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC880.QUANT_CONV == null ? (object)DBNull.Value : _SpfRegC880.QUANT_CONV;
							Cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = _SpfRegC880.UNID != null ? (object)_SpfRegC880.UNID : DBNull.Value;
							Cmd.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_CONV;
							Cmd.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_NA_OPERACAO_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_NA_OPERACAO_CONV;
							Cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_OP_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_OP_CONV;
							Cmd.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
							Cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
							Cmd.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
							Cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_ST_CONV_REST == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_ST_CONV_REST;
							Cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_FCP_ST_CONV_REST == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_FCP_ST_CONV_REST;
							Cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_ICMS_ST_CONV_COMPL == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_ICMS_ST_CONV_COMPL;
							Cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC880.VL_UNIT_FCP_ST_CONV_COMPL == null ? (object)DBNull.Value : _SpfRegC880.VL_UNIT_FCP_ST_CONV_COMPL;

                            int NivelAuxRetorno = Cmd.ExecuteNonQuery();
                            // Returns true only when exactly one row changed. A count of 0 means
                            // no row matched the ID when the UPDATE ran.
                            return (NivelAuxRetorno == 1 ? true : false);

                        }
                        catch (Exception Erro)
                        {
                            throw new Exception("[dbo].[SpfRegC880]DAL - Falha na alteração no banco. \n" + Erro.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row with this ID. No UPDATE is sent in that case.
            return false;
        }

        ///<summary>
        ///Método estático para excluir registro na tabela [dbo].[SpfRegC880]
        ///</summary>
        public static bool Excluir(long SpfRegC880ID)
        {
            // Ler parses the whole row, so a row with a NULL key column makes Excluir throw,
            // unwrapped, before any DELETE is tried.
            if (Ler(SpfRegC880ID) != null)
            {
                using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand Cmd = new SqlCommand())
                    {
                        Cmd.Connection = Conn;
                        Cmd.Connection.Open();

                        try
                        {
                            Cmd.CommandText = "DELETE FROM [dbo].[SpfRegC880] WHERE [dbo].[SpfRegC880].[ID] = @p_ID";
                            Cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC880ID;

                            int NivelAuxRetorno = Cmd.ExecuteNonQuery();
                            Cmd.Connection.Close();
                            // Returns true only when one row was deleted. A count of 0 means the
                            // row was gone between the check and the DELETE.
                            return (NivelAuxRetorno == 1 ? true : false);

                        }
                        catch (Exception Erro)
                        {
                            throw new Exception("[dbo].[SpfRegC880]DAL - Falha na alteração no banco. \n" + Erro.Message);
                        }
                    }
                }
            }
            // Reached when the ID does not exist. Nothing is deleted and no exception is raised.
            return false;
        }

        ///<summary>
        ///Método estático para ler registro da tabela [dbo].[SpfRegC880]
        ///</summary>
        public static List<SpfRegC880> LerTodos(string whereOrder = null)
        {
            // The list starts empty, so when no row matches, the caller gets an empty list rather
            // than null.
            List<SpfRegC880> Lista = new List<SpfRegC880>();
            DataSet Ds = new DataSet();
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = new SqlCommand())
                {
                    Cmd.Connection = Conn;
                    Cmd.Connection.Open();
                    Cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC880]";

                    // whereOrder is appended as written after one space, so it must be complete
                    // SQL. For example, "WHERE ID_PAI = 10 ORDER BY LINHA" produces "SELECT * FROM
                    // [dbo].[SpfRegC880] WHERE ID_PAI = 10 ORDER BY LINHA". Null or an empty
                    // string returns every row, in whatever order the server gives them.
                    if (whereOrder != null)
                        Cmd.CommandText = Cmd.CommandText + " " + whereOrder;

                    SqlDataAdapter Da = new SqlDataAdapter(Cmd);
                    Da.Fill(Ds);

                    Cmd.Connection.Close();

                    // Rows are parsed in result order, so any ORDER BY in whereOrder carries over
                    // into the list. If any row fails to parse, the whole call throws and no
                    // partial list is returned.
                    foreach (DataRow row in Ds.Tables[0].Rows)
                    {
                        Lista.Add(ParseSpfRegC880(row));
                    }

                    return Lista;

                }
            }
        }


        ///<summary>
        ///Método estático para ler o número de registros da tabela [dbo].[SpfRegC880]
        ///</summary>
        public static int LerCount()
        {
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand Cmd = new SqlCommand())
                {
                    Cmd.Connection = Conn;
                    Cmd.Connection.Open();
                    // Counts every row in the table. Unlike LerTodos, it has no filter.
                    Cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC880]";

                    // COUNT(*) returns a SQL int, which arrives boxed as Int32, so this unboxing
                    // cast matches it. A row count above the int range would make COUNT itself
                    // fail on the server.
                    int count = (int)Cmd.ExecuteScalar();

                    Cmd.Connection.Close();

                    return count;
                }
            }
        }



    }

}

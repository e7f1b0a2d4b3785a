/*
 * Maps rows of the SpfRegE250 table to SpfRegE250 entities and back through ADO.NET. Each public
 * static method opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao and
 * disposes it when it returns, so no state is shared and the methods can be called in any order.
 * ParseSpfRegE250 turns a single DataRow into an entity and is used by both Ler and LerTodos.
 * Incluir, Alterar and Excluir write through typed parameters. Alterar and Excluir first call Ler,
 * so an unknown ID returns false without issuing the write.
 */
using Microsoft.Data.SqlClient;

using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegE250DAL
    {
	    /// <summary>
	    /// Expects a row carrying every column read below. ID, ID_PAI, LINHA and HASH are parsed
	    /// from their text form, so a DBNull in any of them makes long.Parse throw on the empty
	    /// string. String columns go through ToString, so a DBNull string cell becomes an empty
	    /// string, not null. Only VL_OR and DT_VCTO keep a null for a missing value.
	    /// </summary>
	    public static SpfRegE250 ParseSpfRegE250(DataRow row)
		{
			decimal? __vL_OR;
			__vL_OR = null;
			// The value is formatted and then parsed back under the same current culture. For
			// example, 1234.5 becomes "1234,5" under a comma-decimal culture and parses back to
			// 1234.5.
			if (!row.IsNull("VL_OR")) __vL_OR = decimal.Parse(row["VL_OR"].ToString());
			DateTime? __dT_VCTO;
			__dT_VCTO = null;
			if (!row.IsNull("DT_VCTO")) __dT_VCTO = DateTime.Parse(row["DT_VCTO"].ToString());
			SpfRegE250 EntRetorno = new SpfRegE250() { ID = long.Parse(row["ID"].ToString()), ID_PAI = long.Parse(row["ID_PAI"].ToString()), LINHA = long.Parse(row["LINHA"].ToString()), HASH = long.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), COD_OR = row["COD_OR"].ToString(), VL_OR = __vL_OR, DT_VCTO = __dT_VCTO, COD_REC = row["COD_REC"].ToString(), NUM_PROC = row["NUM_PROC"].ToString(), IND_PROC = row["IND_PROC"].ToString(), PROCESSO = row["PROCESSO"].ToString(), TXT_COMPL = row["TXT_COMPL"].ToString(), MES_REF = row["MES_REF"].ToString() };

			return EntRetorno;
		}

        /// <summary>
        /// Inserts the entity and returns the identity value the database assigned. The entity's
        /// own ID is ignored because the column list leaves ID out. A failure after the connection
        /// opens is rethrown as a plain Exception that carries the table name and the original
        /// message text.
        /// </summary>
        public static long Incluir(SpfRegE250 _SpfRegE250)
        {
            using (SqlConnection MyConection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {

                using (SqlCommand MyCommand = new SqlCommand())
                {
                    MyCommand.Connection = MyConection;
                    // The connection opens before the try block, so a failure to open surfaces as
                    // the raw exception rather than the wrapped one.
                    MyCommand.Connection.Open();

                    try
                    {
                        // The trailing SELECT runs in the same batch, so scope_identity returns
                        // the ID produced by this insert. CONVERT to bigint makes ExecuteScalar
                        // yield a boxed long, which the cast below unboxes directly.
                        MyCommand.CommandText = @"INSERT INTO [dbo].[SpfRegE250]
					(
						[dbo].[SpfRegE250].[ID_PAI],
						[dbo].[SpfRegE250].[LINHA],
						[dbo].[SpfRegE250].[HASH],
						[dbo].[SpfRegE250].[REG],
						[dbo].[SpfRegE250].[COD_OR],
						[dbo].[SpfRegE250].[VL_OR],
						[dbo].[SpfRegE250].[DT_VCTO],
						[dbo].[SpfRegE250].[COD_REC],
						[dbo].[SpfRegE250].[NUM_PROC],
						[dbo].[SpfRegE250].[IND_PROC],
						[dbo].[SpfRegE250].[PROCESSO],
						[dbo].[SpfRegE250].[TXT_COMPL],
						[dbo].[SpfRegE250].[MES_REF]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_OR,
						@p_VL_OR,
						@p_DT_VCTO,
						@p_COD_REC,
						@p_NUM_PROC,
						@p_IND_PROC,
						@p_PROCESSO,
						@p_TXT_COMPL,
						@p_MES_REF
					);
					SELECT CONVERT(bigint, scope_identity())";

                        MyCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE250.ID_PAI;
                        MyCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE250.LINHA;
                        MyCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE250.HASH;
                        // A null string is sent as DBNull.Value, so the column receives SQL NULL.
                        // The same pattern is repeated for every string parameter, using the
                        // length given for each column.
                        MyCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((object)_SpfRegE250.REG) == null ? DBNull.Value : (object)_SpfRegE250.REG;
                        MyCommand.Parameters.Add("@p_COD_OR", SqlDbType.VarChar, 3).Value = ((object)_SpfRegE250.COD_OR) == null ? DBNull.Value : (object)_SpfRegE250.COD_OR;
                        // A nullable decimal with no value goes out as DBNull. Otherwise its value
                        // is boxed.
                        MyCommand.Parameters.Add("@p_VL_OR", SqlDbType.Decimal).Value = _SpfRegE250.VL_OR == null ? DBNull.Value : (object)_SpfRegE250.VL_OR;
                        MyCommand.Parameters.Add("@p_DT_VCTO", SqlDbType.Date).Value = _SpfRegE250.DT_VCTO == null ? DBNull.Value : (object)_SpfRegE250.DT_VCTO;
                        MyCommand.Parameters.Add("@p_COD_REC", SqlDbType.VarChar, 255).Value = ((object)_SpfRegE250.COD_REC) == null ? DBNull.Value : (object)_SpfRegE250.COD_REC;
                        MyCommand.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = ((object)_SpfRegE250.NUM_PROC) == null ? DBNull.Value : (object)_SpfRegE250.NUM_PROC;
                        MyCommand.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = ((object)_SpfRegE250.IND_PROC) == null ? DBNull.Value : (object)_SpfRegE250.IND_PROC;
                        MyCommand.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = ((object)_SpfRegE250.PROCESSO) == null ? DBNull.Value : (object)_SpfRegE250.PROCESSO;
                        MyCommand.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = ((object)_SpfRegE250.TXT_COMPL) == null ? DBNull.Value : (object)_SpfRegE250.TXT_COMPL;
                        MyCommand.Parameters.Add("@p_MES_REF", SqlDbType.VarChar, 6).Value = ((object)_SpfRegE250.MES_REF) == null ? DBNull.Value : (object)_SpfRegE250.MES_REF;

                        object obj = MyCommand.ExecuteScalar();
                        return (System.Int64)obj;
                    }
                    catch (Exception erro)
                    {
                        throw new Exception("[dbo].[SpfRegE250]" + "DAL - Falha na inclusão no banco. \n" + erro.Message);
                    }
                }
            }
        }

		/// <summary>
		/// Returns the entity whose ID matches, or null when no row matches. TOP 1 caps the result
		/// at a single row, which Fill loads into the DataSet's first table.
		/// </summary>
		public static SpfRegE250 Ler(long SpfRegE250ID)
		{
			SpfRegE250 EntRetorno = new SpfRegE250();
			DataSet ds = new DataSet();

			using (SqlConnection MyConection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand MyCommand = new SqlCommand())
				{
					MyCommand.Connection = MyConection;
					MyCommand.Connection.Open();

					MyCommand.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegE250] WHERE [dbo].[SpfRegE250].[ID] = @p_ID";

					MyCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = (object)SpfRegE250ID;

					SqlDataAdapter daDados = new SqlDataAdapter(MyCommand);

					daDados.Fill(ds);

					MyCommand.Connection.Close();

					// An empty result is reported as null rather than an empty entity. The entity
					// created above is discarded either way.
					if(ds.Tables[0].Rows.Count == 0)
					{
						return null;
					}

					EntRetorno = ParseSpfRegE250(ds.Tables[0].Rows[0]);

					return EntRetorno;
				}
			}
		}

		/// <summary>
		/// Returns false without touching the table when Ler finds no row with the entity's ID.
		/// Otherwise it returns true only when exactly one row was updated. Every column except ID
		/// is overwritten with the entity's values, so a null property clears the stored value.
		/// </summary>
		public static bool Alterar(SpfRegE250 _SpfRegE250)
        {
            if(Ler(_SpfRegE250.ID) != null)
            {
                using (SqlConnection MyConection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand MyCommand = new SqlCommand())
                    {
                        MyCommand.Connection = MyConection;
                        MyCommand.Connection.Open();

                        try
                        {
                            MyCommand.CommandText = @"UPDATE [dbo].[SpfRegE250]
					SET
						[dbo].[SpfRegE250].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE250].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE250].[HASH] = @p_HASH,
						[dbo].[SpfRegE250].[REG] = @p_REG,
						[dbo].[SpfRegE250].[COD_OR] = @p_COD_OR,
						[dbo].[SpfRegE250].[VL_OR] = @p_VL_OR,
						[dbo].[SpfRegE250].[DT_VCTO] = @p_DT_VCTO,
						[dbo].[SpfRegE250].[COD_REC] = @p_COD_REC,
						[dbo].[SpfRegE250].[NUM_PROC] = @p_NUM_PROC,
						[dbo].[SpfRegE250].[IND_PROC] = @p_IND_PROC,
						[dbo].[SpfRegE250].[PROCESSO] = @p_PROCESSO,
						[dbo].[SpfRegE250].[TXT_COMPL] = @p_TXT_COMPL,
						[dbo].[SpfRegE250].[MES_REF] = @p_MES_REF
					WHERE [dbo].[SpfRegE250].[ID] = @p_ID";

                            // ID appears only in the WHERE clause and selects the row. The
                            // remaining parameters supply the new values.
                            MyCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE250.ID;
                            MyCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE250.ID_PAI;
                            MyCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE250.LINHA;
                            MyCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE250.HASH;
                            MyCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((object)_SpfRegE250.REG) == null ? DBNull.Value : (object)_SpfRegE250.REG;
                            MyCommand.Parameters.Add("@p_COD_OR", SqlDbType.VarChar, 3).Value = ((object)_SpfRegE250.COD_OR) == null ? DBNull.Value : (object)_SpfRegE250.COD_OR;
                            MyCommand.Parameters.Add("@p_VL_OR", SqlDbType.Decimal).Value = _SpfRegE250.VL_OR == null ? DBNull.Value : (object)_SpfRegE250.VL_OR;
                            MyCommand.Parameters.Add("@p_DT_VCTO", SqlDbType.Date).Value = _SpfRegE250.DT_VCTO == null ? DBNull.Value : (object)_SpfRegE250.DT_VCTO;
                            MyCommand.Parameters.Add("@p_COD_REC", SqlDbType.VarChar, 255).Value = ((object)_SpfRegE250.COD_REC) == null ? DBNull.Value : (object)_SpfRegE250.COD_REC;
                            MyCommand.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = ((object)_SpfRegE250.NUM_PROC) == null ? DBNull.Value : (object)_SpfRegE250.NUM_PROC;
                            MyCommand.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = ((object)_SpfRegE250.IND_PROC) == null ? DBNull.Value : (object)_SpfRegE250.IND_PROC;
                            MyCommand.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = ((object)_SpfRegE250.PROCESSO) == null ? DBNull.Value : (object)_SpfRegE250.PROCESSO;
                            MyCommand.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = ((object)_SpfRegE250.TXT_COMPL) == null ? DBNull.Value : (object)_SpfRegE250.TXT_COMPL;
                            MyCommand.Parameters.Add("@p_MES_REF", SqlDbType.VarChar, 6).Value = ((object)_SpfRegE250.MES_REF) == null ? DBNull.Value : (object)_SpfRegE250.MES_REF;

                            int Linhas = MyCommand.ExecuteNonQuery();
                            return (Linhas == 1 ? true : false);
                        }
                        catch (Exception erro)
                        {

                            throw new Exception("[dbo].[SpfRegE250]" + "DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }

            return false;
        }

		/// <summary>
		/// Deletes the row with the given ID. It returns false when Ler finds no such row, and
		/// otherwise true only when exactly one row was removed. Failures are rethrown with the
		/// same wrapper message format that Alterar uses.
		/// </summary>
		public static bool Excluir(long SpfRegE250ID)
        {
            if (Ler(SpfRegE250ID) != null)
            {
                using (SqlConnection MyConection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                    using (SqlCommand MyCommand = new SqlCommand())
                    {
                        MyCommand.Connection = MyConection;
                        MyCommand.Connection.Open();

                        try
                        {
                            MyCommand.CommandText = @"DELETE FROM [dbo].[SpfRegE250] WHERE [dbo].[SpfRegE250].[ID] = @p_ID";

                            MyCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = (object)SpfRegE250ID;

                            int Linhas = MyCommand.ExecuteNonQuery();

                            MyCommand.Connection.Close();

                            return (Linhas == 1 ? true : false);
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("[dbo].[SpfRegE250]" + "DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }

            return false;
        }
		
		/// <summary>
		/// Returns every row as an entity, or an empty list when nothing matches. whereOrder is
		/// appended verbatim after a single space, so the caller supplies complete clauses. For
		/// example, "WHERE ID_PAI = 5 ORDER BY LINHA" gives "SELECT * FROM [dbo].[SpfRegE250] WHERE
		/// ID_PAI = 5 ORDER BY LINHA". When it is null, rows come back in whatever order the server
		/// returns them.
		/// </summary>
		public static List<SpfRegE250> LerTodos(string whereOrder = null)
		{
			List<SpfRegE250> EntRetorno = new List<SpfRegE250>();
			DataSet ds = new DataSet();

			using (SqlConnection MyConection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand MyCommand = new SqlCommand())
				{
					MyCommand.Connection = MyConection;
					MyCommand.Connection.Open();

					MyCommand.CommandText = @"SELECT * FROM [dbo].[SpfRegE250]";

					if(whereOrder != null) MyCommand.CommandText = MyCommand.CommandText + " " + whereOrder;

					SqlDataAdapter daDados = new SqlDataAdapter(MyCommand);

					daDados.Fill(ds);

					MyCommand.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						EntRetorno.Add(ParseSpfRegE250(row));
					}

					return EntRetorno;
				}
			}
		}
		
		/// <summary>
		/// Returns the total number of rows in the table, with no filter applied.
		/// </summary>
		public static int LerCount()
		{
			int iretorno = 0;

			using (SqlConnection MyConection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand MyCommand = new SqlCommand())
				{
					MyCommand.Connection = MyConection;
					MyCommand.Connection.Open();

					MyCommand.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegE250]";
					// COUNT(*) yields a SQL int, so the scalar comes back as a boxed int and the
					// direct unboxing cast matches it.
					iretorno = (int)MyCommand.ExecuteScalar();
					MyCommand.Connection.Close();

					return iretorno;
				}
			}
		}
    }
}

/*
 * Copies a FiscalBr RegistroE112 record into a flat SpfRegE112 entity, adding a parent id, a line
 * number and a hash supplied by the caller. SpfRegE112DAL then stores, reads, updates, deletes,
 * lists and counts these entities as rows of the SQL Server table dbo.SpfRegE112. Every DAL method
 * opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao. Rows come back through
 * ParseSpfRegE112, and Alterar and Excluir run Ler first, so a call on a missing ID returns false
 * without touching the table. The entity's ID is assigned by the database and returned by Incluir
 * rather than written into the object.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoE;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// A plain data holder whose properties map one-to-one to the columns that SpfRegE112DAL reads
	/// and writes.
	/// </summary>
	public class SpfRegE112
	{
		/// <summary>
		/// ID stays 0 on new objects. Incluir never reads or sets it, so the caller must store the
		/// value Incluir returns before calling Alterar or Excluir.
		/// </summary>
		public long ID { get; set; } = 0;
		public long ID_PAI { get; set; } = 0;
		public long LINHA { get; set; } = 0;
		public long HASH { get; set; } = 0;

		/// <summary>
		/// A null in these string properties is written as NULL by Incluir and Alterar, but
		/// ParseSpfRegE112 turns a NULL column into "", so values read back are never null.
		/// </summary>
		public string? REG { get; set; } = null;
		public string? NUM_DA { get; set; } = null;
		public string? NUM_PROC { get; set; } = null;
		public string? IND_PROC { get; set; } = null;
		public string? PROCESSO { get; set; } = null;
		public string? TXT_COMPL { get; set; } = null;
		//---------------------------------------------------------------------------

		public SpfRegE112() { }

		/// <summary>
		/// The parameter order puts hash before linha, unlike the property order, so positional
		/// callers must pass them in this order.
		/// </summary>
		public SpfRegE112(FiscalBr.EFDFiscal.BlocoE.RegistroE112 spedObj, long idPai, long hash, long linha)
		{
			// The database generates ID on insert, so it is reset here regardless of any earlier
			// value.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;

			// Each record field goes through Convert.ToString, so the entity holds only text for
			// them whatever their type in RegistroE112. PROCESSO is taken from the record's Proc
			// member.
			this.REG = Convert.ToString(spedObj.Reg);
			this.NUM_DA = Convert.ToString(spedObj.NumDa);
			this.NUM_PROC = Convert.ToString(spedObj.NumProc);
			this.IND_PROC = Convert.ToString(spedObj.IndProc);
			this.PROCESSO = Convert.ToString(spedObj.Proc);
			this.TXT_COMPL = Convert.ToString(spedObj.TxtCompl);
		}
		//---------------------------------------------------------------------------
	}
}

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// All members are static and keep no state between calls; each opens and disposes its own
	/// connection.
	/// </summary>
	public class SpfRegE112DAL
	{
		/// <summary>
		/// Função auxiliar para conversão de DataRow para objeto.
		/// </summary>
        public static SpfRegE112 ParseSpfRegE112(DataRow row)
        {
            // Unlike the E111 parser, no column here is nullable on the object side. Any NULL
            // string column becomes "" via DBNull.ToString(), and a NULL in ID, ID_PAI, LINHA or
            // HASH makes long.Parse throw FormatException.
            var retorno = new SpfRegE112()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                NUM_DA = row["NUM_DA"].ToString(),
                NUM_PROC = row["NUM_PROC"].ToString(),
                IND_PROC = row["IND_PROC"].ToString(),
                PROCESSO = row["PROCESSO"].ToString(),
                TXT_COMPL = row["TXT_COMPL"].ToString(),
            };
            return retorno;
        }
        //---------------------------------------------------------------------------

        /// <summary>
        /// Função para Incluir na tabela dbo.SpfRegE112.
        /// </summary>
        public static long Incluir(SpfRegE112 _SpfRegE112)
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						// The column list omits ID because the table generates it. The same batch
						// returns that new value with CONVERT(bigint, scope_identity()), limited
						// to the identity created by this INSERT's scope.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegE112]
					(
						[dbo].[SpfRegE112].[ID_PAI],
						[dbo].[SpfRegE112].[LINHA],
						[dbo].[SpfRegE112].[HASH],
						[dbo].[SpfRegE112].[REG],
						[dbo].[SpfRegE112].[NUM_DA],
						[dbo].[SpfRegE112].[NUM_PROC],
						[dbo].[SpfRegE112].[IND_PROC],
						[dbo].[SpfRegE112].[PROCESSO],
						[dbo].[SpfRegE112].[TXT_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_DA,
						@p_NUM_PROC,
						@p_IND_PROC,
						@p_PROCESSO,
						@p_TXT_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";

						// Each string property is bound as Char with its declared length: 4 for
						// REG, 255 for NUM_DA, PROCESSO and TXT_COMPL, 15 for NUM_PROC and 1 for
						// IND_PROC. A null property is sent as DBNull.Value, and "as object" lets
						// ?? mix string and DBNull.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE112.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE112.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE112.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegE112.REG ?? System.DBNull.Value as object;
						cmd.Parameters.Add("@p_NUM_DA", SqlDbType.Char, 255).Value = _SpfRegE112.NUM_DA ?? System.DBNull.Value as object;
						cmd.Parameters.Add("@p_NUM_PROC", SqlDbType.Char, 15).Value = _SpfRegE112.NUM_PROC ?? System.DBNull.Value as object;
						cmd.Parameters.Add("@p_IND_PROC", SqlDbType.Char, 1).Value = _SpfRegE112.IND_PROC ?? System.DBNull.Value as object;
						cmd.Parameters.Add("@p_PROCESSO", SqlDbType.Char, 255).Value = _SpfRegE112.PROCESSO ?? System.DBNull.Value as object;
						cmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.Char, 255).Value = _SpfRegE112.TXT_COMPL ?? System.DBNull.Value as object;

						var retorno = cmd.ExecuteScalar();
						// The bigint conversion in the SQL makes the scalar a boxed long, so this
						// unboxing cast matches; identity 88 returns 88L.
						return (long)retorno;

					}
					catch (Exception ex)
					{
						// Only errors raised inside the try are wrapped, and only their message
						// text survives in the new Exception. A failed Open propagates as-is.
						throw new Exception("[dbo].[SpfRegE112]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
        //---------------------------------------------------------------------------

        /// <summary>
        /// Função para Ler na tabela dbo.SpfRegE112.
        /// </summary>
        public static SpfRegE112 Ler(long SpfRegE112ID)
        {
            // The empty object is a placeholder; the method returns either null, when no row
            // matches, or the parsed first row.
            var retorno = new SpfRegE112();
            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegE112] WHERE [dbo].[SpfRegE112].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE112ID;

                    var da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    cmd.Connection.Close();

                    // A missing ID gives an empty table and a null result. The return inside the
                    // using blocks still disposes the command and connection.
                    if (ds.Tables[0].Rows.Count == 0) return null;
                    retorno = ParseSpfRegE112(ds.Tables[0].Rows[0]);
                }
            }
            return retorno;
        }
        //---------------------------------------------------------------------------

        /// <summary>
        /// Função para Alterar na tabela dbo.SpfRegE112.
        /// </summary>
        public static bool Alterar(SpfRegE112 _SpfRegE112)
        {
            // Ler runs on its own connection before this one opens; a missing ID skips the UPDATE
            // entirely and falls through to return false.
            if (Ler(_SpfRegE112.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegE112]
					SET
						[dbo].[SpfRegE112].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE112].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE112].[HASH] = @p_HASH,
						[dbo].[SpfRegE112].[REG] = @p_REG,
						[dbo].[SpfRegE112].[NUM_DA] = @p_NUM_DA,
						[dbo].[SpfRegE112].[NUM_PROC] = @p_NUM_PROC,
						[dbo].[SpfRegE112].[IND_PROC] = @p_IND_PROC,
						[dbo].[SpfRegE112].[PROCESSO] = @p_PROCESSO,
						[dbo].[SpfRegE112].[TXT_COMPL] = @p_TXT_COMPL
					WHERE [dbo].[SpfRegE112].[ID] = @p_ID";

                            // All nine data columns are rewritten from the object, so any property
                            // left null clears its column to NULL rather than preserving it.
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE112.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE112.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE112.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE112.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegE112.REG ?? System.DBNull.Value as object;
                            cmd.Parameters.Add("@p_NUM_DA", SqlDbType.Char, 255).Value = _SpfRegE112.NUM_DA ?? System.DBNull.Value as object;
                            cmd.Parameters.Add("@p_NUM_PROC", SqlDbType.Char, 15).Value = _SpfRegE112.NUM_PROC ?? System.DBNull.Value as object;
                            cmd.Parameters.Add("@p_IND_PROC", SqlDbType.Char, 1).Value = _SpfRegE112.IND_PROC ?? System.DBNull.Value as object;
                            cmd.Parameters.Add("@p_PROCESSO", SqlDbType.Char, 255).Value = _SpfRegE112.PROCESSO ?? System.DBNull.Value as object;
                            cmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.Char, 255).Value = _SpfRegE112.TXT_COMPL ?? System.DBNull.Value as object;

                            int retorno = cmd.ExecuteNonQuery();
                            // True only when exactly one row was affected. If the row disappeared
                            // after the Ler check, zero rows are affected and the result is false.
                            return retorno == 1 ? true : false;

                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE112]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }
        //---------------------------------------------------------------------------

        /// <summary>
        /// Função para Excluir na tabela dbo.SpfRegE112.
        /// </summary>
        public static bool Excluir(long SpfRegE112ID)
        {
            // A missing ID is detected by Ler, and the method returns false without issuing a
            // DELETE.
            if (Ler(SpfRegE112ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegE112] WHERE [dbo].[SpfRegE112].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE112ID;

                            var retorno = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            // Exactly one deleted row gives true; zero rows, for example after a
                            // concurrent delete, gives false.
                            return retorno == 1 ? true : false;

                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE112]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }
        //---------------------------------------------------------------------------

        /// <summary>
        /// Função para Ler lista de objetos dbo.SpfRegE112 com clausula where.
        /// </summary>
        public static List<SpfRegE112> LerTodos(string whereOrder = null)
        {
            List<SpfRegE112> retorno = new List<SpfRegE112>();
            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegE112]";
                    // The caller's text is appended verbatim after one space and must include its
                    // own keywords. "WHERE ID_PAI = 3 ORDER BY LINHA" produces SELECT * FROM
                    // [dbo].[SpfRegE112] WHERE ID_PAI = 3 ORDER BY LINHA, and null lists every
                    // row.
                    if (whereOrder != null) cmd.CommandText = cmd.CommandText + " " + whereOrder;

                    var da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    cmd.Connection.Close();

                    // No matching rows leave the list empty rather than null, and rows keep the
                    // order the query returned.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        retorno.Add(ParseSpfRegE112(row));
                    }
                }
            }
            return retorno;
        }
        //---------------------------------------------------------------------------

        /// <summary>
        /// Função para Ler Count na tabela dbo.SpfRegE112.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegE112]";
                    // COUNT(*) returns an int, so the unboxing cast matches; the count is for the
                    // whole table with no filter.
                    int retorno = (int)cmd.ExecuteScalar();

                    cmd.Connection.Close();
                    return retorno;
                }
            }
        }
        //---------------------------------------------------------------------------
    }
}

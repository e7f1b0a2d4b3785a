/*
 * Reads and writes rows of the dbo.SpfReg0100 table as SpfReg0100 objects through ADO.NET, and
 * every method opens its own SqlConnection from RegraNegocio.Conexao. Ler and LerTodos fill a
 * DataSet and pass each DataRow to ParseSpfReg0100 to build the objects. Incluir inserts a row and
 * returns the new identity. Alterar and Excluir first call Ler to confirm the ID exists, then run
 * their update or delete on a second connection. Insert, update and delete wrap SQL errors in a
 * plain Exception with a table-tagged message, while the read methods let errors pass through
 * unchanged.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Every member is static and the class holds no fields, so calls share no state beyond the
	/// database itself.
	/// </summary>
	public class SpfReg0100DAL
	{
		/// <summary>
		/// Maps one result row to a SpfReg0100 by column name, so the row must contain every listed
		/// column or the DataRow indexer throws. ID, ID_PAI, LINHA and HASH go through ToString and
		/// long.Parse, which throws FormatException if any of them is NULL. The string columns use
		/// ToString, which turns a NULL into an empty string, so a NULL stored by Incluir comes
		/// back as an empty string rather than null.
		/// </summary>
		public static SpfReg0100 ParseSpfReg0100(System.Data.DataRow row)
		{
			SpfReg0100 _Obj = new SpfReg0100()
			{
				ID		 = long.Parse(row["ID"].ToString()),        
				ID_PAI	 = long.Parse(row["ID_PAI"].ToString()),        
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),        
				NOME = row["NOME"].ToString(),        
				CPF = row["CPF"].ToString(),        
				CRC = row["CRC"].ToString(),        
				CNPJ = row["CNPJ"].ToString(),        
				CEP = row["CEP"].ToString(),        
				ENDERECO = row["ENDERECO"].ToString(),        
				NUM = row["NUM"].ToString(),        
				COMPL = row["COMPL"].ToString(),        
				BAIRRO = row["BAIRRO"].ToString(),        
				FONE = row["FONE"].ToString(),        
				FAX = row["FAX"].ToString(),        
				EMAIL = row["EMAIL"].ToString(),        
				COD_MUN = row["COD_MUN"].ToString(),
            };
			return _Obj;
		}

		/// <summary>
        /// Inclui o objeto no banco
        /// </summary>
        /// <returns>ID persistido no banco</returns>
        public static long Incluir(SpfReg0100 _SpfReg0100)
        {
			// The connection is opened before the try block, so a failure to open escapes
			// unwrapped, while errors from building or running the command are caught below.
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
				using (SqlCommand cm = new SqlCommand())
                {
					cm.Connection = cn;
                    cm.Connection.Open();
					// The batch inserts every column except ID and then selects SCOPE_IDENTITY as
					// bigint, so ID comes from the table's identity and the object's own ID value
					// is not sent.
					try
                    {
                    // Query
					cm.CommandText = @"INSERT INTO [dbo].[SpfReg0100]
					(
						[dbo].[SpfReg0100].[ID_PAI],
						[dbo].[SpfReg0100].[LINHA],
						[dbo].[SpfReg0100].[HASH],
						[dbo].[SpfReg0100].[REG],
						[dbo].[SpfReg0100].[NOME],
						[dbo].[SpfReg0100].[CPF],
						[dbo].[SpfReg0100].[CRC],
						[dbo].[SpfReg0100].[CNPJ],
						[dbo].[SpfReg0100].[CEP],
						[dbo].[SpfReg0100].[ENDERECO],
						[dbo].[SpfReg0100].[NUM],
						[dbo].[SpfReg0100].[COMPL],
						[dbo].[SpfReg0100].[BAIRRO],
						[dbo].[SpfReg0100].[FONE],
						[dbo].[SpfReg0100].[FAX],
						[dbo].[SpfReg0100].[EMAIL],
						[dbo].[SpfReg0100].[COD_MUN]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NOME,
						@p_CPF,
						@p_CRC,
						@p_CNPJ,
						@p_CEP,
						@p_ENDERECO,
						@p_NUM,
						@p_COMPL,
						@p_BAIRRO,
						@p_FONE,
						@p_FAX,
						@p_EMAIL,
						@p_COD_MUN
					);
					SELECT CONVERT(bigint, scope_identity())";

                    // Parâmetros
					cm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg0100.ID_PAI;
					cm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg0100.LINHA;
					cm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg0100.HASH;
					// Each string is sent as VarChar with the size shown, and a null property
					// becomes DBNull so the column is stored as NULL; ID_PAI, LINHA and HASH are
					// longs and are sent as plain values.
					cm.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfReg0100.REG != null) ? _SpfReg0100.REG : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_NOME", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.NOME != null) ? _SpfReg0100.NOME : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_CPF", System.Data.SqlDbType.VarChar, 11).Value = (_SpfReg0100.CPF != null) ? _SpfReg0100.CPF : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_CRC", System.Data.SqlDbType.VarChar, 15).Value = (_SpfReg0100.CRC != null) ? _SpfReg0100.CRC : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_CNPJ", System.Data.SqlDbType.VarChar, 14).Value = (_SpfReg0100.CNPJ != null) ? _SpfReg0100.CNPJ : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_CEP", System.Data.SqlDbType.VarChar, 8).Value = (_SpfReg0100.CEP != null) ? _SpfReg0100.CEP : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_ENDERECO", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.ENDERECO != null) ? _SpfReg0100.ENDERECO : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_NUM", System.Data.SqlDbType.VarChar, 10).Value = (_SpfReg0100.NUM != null) ? _SpfReg0100.NUM : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_COMPL", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.COMPL != null) ? _SpfReg0100.COMPL : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_BAIRRO", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.BAIRRO != null) ? _SpfReg0100.BAIRRO : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_FONE", System.Data.SqlDbType.VarChar, 11).Value = (_SpfReg0100.FONE != null) ? _SpfReg0100.FONE : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_FAX", System.Data.SqlDbType.VarChar, 11).Value = (_SpfReg0100.FAX != null) ? _SpfReg0100.FAX : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_EMAIL", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.EMAIL != null) ? _SpfReg0100.EMAIL : (object)System.DBNull.Value;
					cm.Parameters.Add("@p_COD_MUN", System.Data.SqlDbType.VarChar, 7).Value = (_SpfReg0100.COD_MUN != null) ? _SpfReg0100.COD_MUN : (object)System.DBNull.Value;

						// ExecuteScalar returns the one cell from the trailing SELECT, a boxed
						// long because of the CONVERT, so the unboxing cast matches; a row given
						// identity 42 returns 42.
						var r = cm.ExecuteScalar();
						return ((long)r);
                    }
                    catch (System.Exception ex)
                    {
						// Only the inner message is kept, after a newline following the table
						// prefix; the original exception is not attached as InnerException.
						throw new System.Exception("[dbo].[SpfReg0100]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

		/// <summary>
        /// Lê um SpfReg0100 do banco
        /// </summary>
        /// <returns>Objeto SpfReg0100</returns>
        public static SpfReg0100 Ler(long  SpfReg0100ID)
        {
            // This empty instance is never returned: it is either replaced by the parsed row or
            // the method returns null first.
            SpfReg0100 _Obj = new SpfReg0100();
            System.Data.DataSet ds = new System.Data.DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();
                    // Filtering on ID with TOP 1 yields at most one row.
                    cm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg0100] WHERE [dbo].[SpfReg0100].[ID] = @p_ID";
                    cm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg0100ID;
                    SqlDataAdapter da = new SqlDataAdapter(cm);
                    da.Fill(ds);
                    // Closing here is harmless because the DataSet is already filled, and the
                    // using blocks still dispose the command and connection.
                    cm.Connection.Close();

                    // A missing ID gives an empty table and a null result, which Alterar and
                    // Excluir rely on as their existence check.
                    if (ds.Tables[0].Rows.Count == 0) return null;

                    _Obj = ParseSpfReg0100(ds.Tables[0].Rows[0]);
                    return _Obj;
                }
            }
        }

		/// <summary>
		/// Returns false without touching the table when Ler finds no row with the object's ID;
		/// otherwise it updates every column except ID. The check and the update run on separate
		/// connections. A null argument throws NullReferenceException at the call to Ler.
		/// </summary>
		public static bool Alterar (SpfReg0100 _SpfReg0100)
        {
			if (SpfReg0100DAL.Ler(_SpfReg0100.ID) != null)
            {
				using(SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
					using( SqlCommand cm = new SqlCommand())
                    {
						cm.Connection = cn;
                        cm.Connection.Open();
						try
                        {
                        // Query
						cm.CommandText = @"UPDATE [dbo].[SpfReg0100]
					SET
						[dbo].[SpfReg0100].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0100].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0100].[HASH] = @p_HASH,
						[dbo].[SpfReg0100].[REG] = @p_REG,
						[dbo].[SpfReg0100].[NOME] = @p_NOME,
						[dbo].[SpfReg0100].[CPF] = @p_CPF,
						[dbo].[SpfReg0100].[CRC] = @p_CRC,
						[dbo].[SpfReg0100].[CNPJ] = @p_CNPJ,
						[dbo].[SpfReg0100].[CEP] = @p_CEP,
						[dbo].[SpfReg0100].[ENDERECO] = @p_ENDERECO,
						[dbo].[SpfReg0100].[NUM] = @p_NUM,
						[dbo].[SpfReg0100].[COMPL] = @p_COMPL,
						[dbo].[SpfReg0100].[BAIRRO] = @p_BAIRRO,
						[dbo].[SpfReg0100].[FONE] = @p_FONE,
						[dbo].[SpfReg0100].[FAX] = @p_FAX,
						[dbo].[SpfReg0100].[EMAIL] = @p_EMAIL,
						[dbo].[SpfReg0100].[COD_MUN] = @p_COD_MUN
					WHERE [dbo].[SpfReg0100].[ID] = @p_ID";
						// Parâmetros
						cm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfReg0100.ID;        
						// Same parameters, sizes and null handling as Incluir, plus @p_ID, which
						// is used only in the WHERE clause.
						cm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg0100.ID_PAI;        
						cm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg0100.LINHA;        
						cm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg0100.HASH;        
						cm.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfReg0100.REG != null) ? _SpfReg0100.REG : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_NOME", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.NOME != null) ? _SpfReg0100.NOME : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_CPF", System.Data.SqlDbType.VarChar, 11).Value = (_SpfReg0100.CPF != null) ? _SpfReg0100.CPF : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_CRC", System.Data.SqlDbType.VarChar, 15).Value = (_SpfReg0100.CRC != null) ? _SpfReg0100.CRC : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_CNPJ", System.Data.SqlDbType.VarChar, 14).Value = (_SpfReg0100.CNPJ != null) ? _SpfReg0100.CNPJ : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_CEP", System.Data.SqlDbType.VarChar, 8).Value = (_SpfReg0100.CEP != null) ? _SpfReg0100.CEP : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_ENDERECO", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.ENDERECO != null) ? _SpfReg0100.ENDERECO : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_NUM", System.Data.SqlDbType.VarChar, 10).Value = (_SpfReg0100.NUM != null) ? _SpfReg0100.NUM : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_COMPL", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.COMPL != null) ? _SpfReg0100.COMPL : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_BAIRRO", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.BAIRRO != null) ? _SpfReg0100.BAIRRO : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_FONE", System.Data.SqlDbType.VarChar, 11).Value = (_SpfReg0100.FONE != null) ? _SpfReg0100.FONE : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_FAX", System.Data.SqlDbType.VarChar, 11).Value = (_SpfReg0100.FAX != null) ? _SpfReg0100.FAX : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_EMAIL", System.Data.SqlDbType.VarChar, 60).Value = (_SpfReg0100.EMAIL != null) ? _SpfReg0100.EMAIL : (object)System.DBNull.Value;        
						cm.Parameters.Add("@p_COD_MUN", System.Data.SqlDbType.VarChar, 7).Value = (_SpfReg0100.COD_MUN != null) ? _SpfReg0100.COD_MUN : (object)System.DBNull.Value;        
							int i = cm.ExecuteNonQuery();
							// ExecuteNonQuery reports the number of affected rows: 1 gives true,
							// and 0, for example if the row was deleted after the Ler check, gives
							// false.
							if (i == 1) return true; else return false;
                        }
                        catch (System.Exception ex)
                        {
							throw new System.Exception("[dbo].[SpfReg0100]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
			return false;
        }

		/// <summary>
		/// Follows the same pattern as Alterar: Ler confirms the ID, false is returned when it is
		/// absent, and the DELETE's affected-row count decides the result.
		/// </summary>
		public static bool Excluir(long SpfReg0100ID)
        {
			if (SpfReg0100DAL.Ler(SpfReg0100ID) != null)
            {
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
					using (SqlCommand cm = new SqlCommand())
                    {
						cm.Connection = cn;
                        cm.Connection.Open();
						try
                        {
						// Query
						cm.CommandText = @"DELETE FROM [dbo].[SpfReg0100] WHERE [dbo].[SpfReg0100].[ID] = @p_ID";
						// Parâmetros
						cm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg0100ID;
							int i = cm.ExecuteNonQuery();
							// The explicit close comes before the return, and the using block
							// would dispose the connection anyway.
							cm.Connection.Close();
							if (i == 1) return true; else return false;
                        }
                        catch (System.Exception ex)
                        {
							throw new System.Exception("[dbo].[SpfReg0100]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
			return false;
        }

		/// <summary>
        /// Lê todos os SpfReg0100 no banco
        /// </summary>
        public static List<SpfReg0100> LerTodos(string whereOrder = null)
        {
            List<SpfReg0100> _Objs = new List<SpfReg0100>();
            System.Data.DataSet ds = new System.Data.DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();
                    // whereOrder is appended after a single space exactly as given, so it must be
                    // a complete SQL tail such as "WHERE ID_PAI = 7 ORDER BY LINHA"; with null,
                    // every row is returned in whatever order the server chooses.
                    cm.CommandText = @"SELECT * FROM [dbo].[SpfReg0100]";

                    // Faz o filtro do where
                    if (whereOrder != null) cm.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cm);
                    da.Fill(ds);
                    cm.Connection.Close();

                    // A query with no rows leaves the list empty rather than returning null,
                    // unlike Ler.
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        _Objs.Add(ParseSpfReg0100(dr));
                    }
                    return _Objs;
                }
            }
        }

		/// <summary>
        /// Retorna a quantidade de registros
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();
                    // Query
                    cm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0100]";
                    // COUNT(*) comes back as an int, so the direct cast fits; an empty table gives
                    // 0.
                    int qtde = (int)cm.ExecuteScalar();
                    cm.Connection.Close();
                    return qtde;
                }
            }
        }
    }    
}

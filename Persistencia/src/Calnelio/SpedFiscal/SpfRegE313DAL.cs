/*
 * Maps rows of the SpfRegE313 table to SpfRegE313 objects and back through static methods, each
 * opening its own SqlConnection from RegraNegocio.Conexao and sharing no other state. Incluir
 * inserts a record and returns the identity the database assigns. Ler fetches one row by ID and
 * turns it into an object through ParseSpfRegE313, which LerTodos also applies to every row it
 * reads. Alterar and Excluir first call Ler and return false without touching the table when the
 * row is absent. SpfRegE316 is a separate property class whose second constructor copies values
 * from a FiscalBr RegistroE316 object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;


namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegE313DAL
    {
        /// <summary>
        /// Builds one object from a row produced by a SELECT * on this table. Only DT_DOC and
        /// VL_AJ_ITEM are checked with IsNull and kept as nullable values. The four long columns
        /// are parsed without a check, so a NULL in ID, ID_PAI, LINHA or HASH makes long.Parse
        /// throw. String columns go through ToString without a null check.
        /// </summary>
        public static SpfRegE313 ParseSpfRegE313(DataRow row)
        {
            DateTime? _DT_DOC = null;
            // The value is turned into text and parsed back, both under the current culture, so
            // the format written by ToString is the same one DateTime.Parse reads within one
            // process.
            if(!row.IsNull("DT_DOC")) _DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
            decimal? _VL_AJ_ITEM = null;
            // Same text round trip as the date above. The decimal separator comes from the current
            // culture on both sides.
            if(!row.IsNull("VL_AJ_ITEM")) _VL_AJ_ITEM = decimal.Parse(row["VL_AJ_ITEM"].ToString());
            
			SpfRegE313 _SpfRegE313 = new SpfRegE313() 
            {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				SUB = row["SUB"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				CHV_DOCE = row["CHV_DOCE"].ToString(),
				DT_DOC =  _DT_DOC,
				COD_ITEM = row["COD_ITEM"].ToString(),
				VL_AJ_ITEM =  _VL_AJ_ITEM,
            };

            return _SpfRegE313;
        }

        /// <summary>
        /// The ID is left out of the INSERT because the database generates it. The returned long is
        /// that new ID, which a caller needs before using Ler, Alterar or Excluir on the record.
        /// </summary>
        public static long Incluir(SpfRegE313 _SpfRegE313)
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();
                    try
                    {
                        // scope_identity() returns a numeric value that would arrive as a boxed
                        // decimal. CONVERT to bigint makes ExecuteScalar return a boxed long, so
                        // the unboxing cast (long) below succeeds. Without it, that cast would
                        // throw InvalidCastException.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegE313]
					(
						[dbo].[SpfRegE313].[ID_PAI],
						[dbo].[SpfRegE313].[LINHA],
						[dbo].[SpfRegE313].[HASH],
						[dbo].[SpfRegE313].[REG],
						[dbo].[SpfRegE313].[COD_PART],
						[dbo].[SpfRegE313].[COD_MOD],
						[dbo].[SpfRegE313].[SER],
						[dbo].[SpfRegE313].[SUB],
						[dbo].[SpfRegE313].[NUM_DOC],
						[dbo].[SpfRegE313].[CHV_DOCE],
						[dbo].[SpfRegE313].[DT_DOC],
						[dbo].[SpfRegE313].[COD_ITEM],
						[dbo].[SpfRegE313].[VL_AJ_ITEM]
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
						@p_SUB,
						@p_NUM_DOC,
						@p_CHV_DOCE,
						@p_DT_DOC,
						@p_COD_ITEM,
						@p_VL_AJ_ITEM
					);
					SELECT CONVERT(bigint, scope_identity())";

			
			// Each parameter's type and length follow the column list in the INSERT. The
			// non-nullable long properties are sent as they are.
			cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegE313.ID_PAI;
			cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegE313.LINHA;
			cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegE313.HASH;
			// A null string is sent as DBNull.Value, because a parameter whose Value is null
			// counts as not supplied and makes the command fail. The same pattern repeats for
			// every string column.
			cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NChar, 4).Value = _SpfRegE313.REG != null ? (object)_SpfRegE313.REG : System.DBNull.Value;
			cmd.Parameters.Add("@p_COD_PART", System.Data.SqlDbType.NChar, 60).Value = _SpfRegE313.COD_PART != null ? (object)_SpfRegE313.COD_PART : System.DBNull.Value;
			cmd.Parameters.Add("@p_COD_MOD", System.Data.SqlDbType.NChar, 2).Value = _SpfRegE313.COD_MOD != null ? (object)_SpfRegE313.COD_MOD : System.DBNull.Value;
			cmd.Parameters.Add("@p_SER", System.Data.SqlDbType.NChar, 4).Value = _SpfRegE313.SER != null ? (object)_SpfRegE313.SER : System.DBNull.Value;
			cmd.Parameters.Add("@p_SUB", System.Data.SqlDbType.NChar, 3).Value = _SpfRegE313.SUB != null ? (object)_SpfRegE313.SUB : System.DBNull.Value;
			cmd.Parameters.Add("@p_NUM_DOC", System.Data.SqlDbType.NChar, 9).Value = _SpfRegE313.NUM_DOC != null ? (object)_SpfRegE313.NUM_DOC : System.DBNull.Value;
			cmd.Parameters.Add("@p_CHV_DOCE", System.Data.SqlDbType.NChar, 44).Value = _SpfRegE313.CHV_DOCE != null ? (object)_SpfRegE313.CHV_DOCE : System.DBNull.Value;
			// An empty nullable date becomes DBNull.Value. Any value that is present must fit the
			// SQL DateTime range, which starts in the year 1753.
			cmd.Parameters.Add("@p_DT_DOC", System.Data.SqlDbType.DateTime).Value = !_SpfRegE313.DT_DOC.HasValue ? DBNull.Value : (object)_SpfRegE313.DT_DOC; 
			cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.NChar, 60).Value = _SpfRegE313.COD_ITEM != null ? (object)_SpfRegE313.COD_ITEM : System.DBNull.Value;
			// Money keeps four decimal places. For example, 12.34567 is stored as 12.3457.
			cmd.Parameters.Add("@p_VL_AJ_ITEM", System.Data.SqlDbType.Money).Value = !_SpfRegE313.VL_AJ_ITEM.HasValue ? DBNull.Value : (object)_SpfRegE313.VL_AJ_ITEM; 

                        // ExecuteScalar returns the first column of the first result set, here the
                        // converted identity from the trailing SELECT.
                        object obj = (object)cmd.ExecuteScalar();       
                        return (long)obj;
                    }
                    catch (Exception ex)
                    {
                        // Any failure, whether in the SQL or in the cast, is rethrown as a plain
                        // Exception that carries only the inner message. Callers therefore cannot
                        // catch SqlException here.
                        throw new Exception("[dbo].[SpfRegE313]DAL - Falha na inclusão no banco. \n" + ex.Message);                        
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no row has the given ID, and otherwise the parsed record. Alterar and
        /// Excluir rely on that null to decide whether to proceed.
        /// </summary>
        public static SpfRegE313 Ler(long SpfRegE313ID)
        {
            SpfRegE313 _SpfRegE313 = new SpfRegE313();

            DataSet ds = new DataSet();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();

                    // ID is matched exactly, so TOP 1 just guarantees at most one row reaches the
                    // parser.
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE313] WHERE [dbo].[SpfRegE313].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegE313ID;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    cmd.Connection.Close();

                    // An empty result set is reported as null rather than as the blank object
                    // created above.
                    if (ds.Tables[0].Rows.Count == 0) return null;

                    _SpfRegE313 = ParseSpfRegE313(ds.Tables[0].Rows[0]);

                    return _SpfRegE313;
                }
            }
        }

        /// <summary>
        /// Performs two round trips on separate connections: one through Ler to check that the row
        /// exists, then the UPDATE. Returns false when the row is missing. Otherwise it returns
        /// true only when exactly one row was updated.
        /// </summary>
        public static bool Alterar(SpfRegE313 _SpfRegE313)
        {
            if (SpfRegE313DAL.Ler(_SpfRegE313.ID) != null)
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = connection;
                        cmd.Connection.Open();
                        try
                        {
                            // Every column except ID is overwritten. A null property therefore
                            // clears the stored value, which means callers should pass a fully
                            // loaded object, for example one obtained from Ler.
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegE313]
					SET
						[dbo].[SpfRegE313].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE313].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE313].[HASH] = @p_HASH,
						[dbo].[SpfRegE313].[REG] = @p_REG,
						[dbo].[SpfRegE313].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegE313].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegE313].[SER] = @p_SER,
						[dbo].[SpfRegE313].[SUB] = @p_SUB,
						[dbo].[SpfRegE313].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegE313].[CHV_DOCE] = @p_CHV_DOCE,
						[dbo].[SpfRegE313].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegE313].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegE313].[VL_AJ_ITEM] = @p_VL_AJ_ITEM
					WHERE [dbo].[SpfRegE313].[ID] = @p_ID";

            // ID appears only in the WHERE clause, so it selects the row and is never changed.
            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegE313.ID;
			cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegE313.ID_PAI;
			cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegE313.LINHA;
			cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegE313.HASH;
			cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NChar, 4).Value = _SpfRegE313.REG != null ? (object)_SpfRegE313.REG : System.DBNull.Value;
			cmd.Parameters.Add("@p_COD_PART", System.Data.SqlDbType.NChar, 60).Value = _SpfRegE313.COD_PART != null ? (object)_SpfRegE313.COD_PART : System.DBNull.Value;
			cmd.Parameters.Add("@p_COD_MOD", System.Data.SqlDbType.NChar, 2).Value = _SpfRegE313.COD_MOD != null ? (object)_SpfRegE313.COD_MOD : System.DBNull.Value;
			cmd.Parameters.Add("@p_SER", System.Data.SqlDbType.NChar, 4).Value = _SpfRegE313.SER != null ? (object)_SpfRegE313.SER : System.DBNull.Value;
			cmd.Parameters.Add("@p_SUB", System.Data.SqlDbType.NChar, 3).Value = _SpfRegE313.SUB != null ? (object)_SpfRegE313.SUB : System.DBNull.Value;
			cmd.Parameters.Add("@p_NUM_DOC", System.Data.SqlDbType.NChar, 9).Value = _SpfRegE313.NUM_DOC != null ? (object)_SpfRegE313.NUM_DOC : System.DBNull.Value;
			cmd.Parameters.Add("@p_CHV_DOCE", System.Data.SqlDbType.NChar, 44).Value = _SpfRegE313.CHV_DOCE != null ? (object)_SpfRegE313.CHV_DOCE : System.DBNull.Value;
			cmd.Parameters.Add("@p_DT_DOC", System.Data.SqlDbType.DateTime).Value = !_SpfRegE313.DT_DOC.HasValue ? DBNull.Value : (object)_SpfRegE313.DT_DOC; 
			cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.NChar, 60).Value = _SpfRegE313.COD_ITEM != null ? (object)_SpfRegE313.COD_ITEM : System.DBNull.Value;
			cmd.Parameters.Add("@p_VL_AJ_ITEM", System.Data.SqlDbType.Money).Value = !_SpfRegE313.VL_AJ_ITEM.HasValue ? DBNull.Value : (object)_SpfRegE313.VL_AJ_ITEM; 

                            int result = cmd.ExecuteNonQuery();
                            // A count other than 1, such as 0 when the row was deleted after the
                            // Ler check, gives false.
                            return (result == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE313]DAL - Falha na alteração no banco. \n" + ex.Message);                            
                        }
                    }
                }
            }
            else return false;
        }

        /// <summary>
        /// Like Alterar, it checks existence through Ler first. Returns false when the ID is
        /// absent, and otherwise true only if exactly one row was deleted.
        /// </summary>
        public static bool Excluir(long SpfRegE313ID)
        {
            if (SpfRegE313DAL.Ler(SpfRegE313ID) != null)
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = connection;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText = "DELETE FROM [dbo].[SpfRegE313] WHERE [dbo].[SpfRegE313].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegE313ID;

                            int result = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();

                            return (result == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE313]DAL - Falha na alteração no banco. \n" + ex.Message);                            
                        }
                    }
                }
            }
            else return false;
        }

        /// <summary>
        /// Returns every row, parsed through ParseSpfRegE313, or an empty list when the table is
        /// empty.
        /// </summary>
        public static List<SpfRegE313> LerTodos(string whereOrder = null)
        {
            List<SpfRegE313> lista = new List<SpfRegE313>();

            DataSet ds = new DataSet();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegE313]";

                    // The caller's text is appended after a single space with no changes. It must
                    // therefore be complete SQL that can follow the FROM clause, such as a WHERE
                    // or ORDER BY clause.
                    if (whereOrder != null) cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    cmd.Connection.Close();

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lista.Add(SpfRegE313DAL.ParseSpfRegE313(row));
                    }

                    return lista;
                }
            }
        }

        /// <summary>
        /// Counts all rows in the table with no filter, unlike LerTodos.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {                
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();                
                    
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE313]";                    
                    // COUNT(*) returns a SQL int, which arrives boxed as an int, so the direct
                    // cast matches.
                    int result = (int)cmd.ExecuteScalar();

                    cmd.Connection.Close();

                    return result;
                }
            }
        }
    }

	public class SpfRegE316
    {
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_OR { get; set; }
		public decimal? VL_OR { get; set; }
		public DateTime? DT_VCTO { get; set; }
		public string COD_REC { get; set; }
		public string NUM_PROC { get; set; }
		public string IND_PROC { get; set; }
		public string PROCESSO { get; set; }
		public string TXT_COMPL { get; set; }
		public string MES_REF { get; set; }

        public SpfRegE316() { }

        /// <summary>
        /// Builds a record from a FiscalBr RegistroE316. The caller supplies the parent ID, hash
        /// and line, and ID starts at 0 until the database assigns one.
        /// </summary>
        public SpfRegE316(
            FiscalBr.EFDFiscal.BlocoE.RegistroE316 spedObj
            , long idPai
            , long hash
            , long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            REG = Convert.ToString(spedObj.Reg);
            COD_OR = Convert.ToString(spedObj.CodOr);
            // Convert.ToDecimal turns a null source into 0, so VL_OR is never left null by this
            // constructor.
            VL_OR = Convert.ToDecimal(spedObj.VlOr);
            // Convert.ToDateTime turns a null source into DateTime.MinValue, so DT_VCTO is
            // likewise always set here.
            DT_VCTO = Convert.ToDateTime(spedObj.DtVcto);
            COD_REC = Convert.ToString(spedObj.CodRec);
            NUM_PROC = Convert.ToString(spedObj.NumProc);
            // The cast to object forces the Convert.ToString(object) overload whatever the
            // declared type of IndProc is.
            IND_PROC = Convert.ToString((object)spedObj.IndProc);
            // PROCESSO is not read from the source object. It is always set to an empty string
            // here.
            PROCESSO = String.Empty;
            TXT_COMPL = Convert.ToString(spedObj.TxtCompl);
            MES_REF = Convert.ToString(spedObj.MesRef);
        }
    }
}

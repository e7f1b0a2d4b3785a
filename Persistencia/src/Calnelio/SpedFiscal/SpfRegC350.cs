/*
 * Moves records built from FiscalBr's RegistroC350 between the parsed object, an in-memory
 * SpfRegC350 and the SQL Server table [dbo].[SpfRegC350]. The constructor copies a parsed register
 * along with a parent id, hash and line number supplied by the caller, and ParseSpfRegC350
 * rebuilds the same object from a DataRow. Each static method of SpfRegC350DAL opens its own
 * connection from RegraNegocio.Conexao. Ler and LerTodos both go through ParseSpfRegC350, and
 * Alterar and Excluir call Ler first to confirm the row exists. Write errors are rethrown as a
 * plain Exception that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Property names match the table's column names, which the SQL text and the DataRow lookups in
    /// SpfRegC350DAL rely on.
    /// </summary>
    public class SpfRegC350
    {

        /// <summary>
        /// The database generates this value. Incluir returns the new value but does not write it
        /// back here, so callers must set it before calling Alterar or Excluir.
        /// </summary>
        public Int64 ID { set; get; }
        public Int64 ID_PAI { set; get; }
        public Int64 LINHA { set; get; }
        public Int64 HASH { set; get; }
				public System.String REG {set; get;}
				public System.String SER {set; get;}
				public System.String SUB_SER {set; get;}
				public System.String NUM_DOC {set; get;}
				public System.DateTime? DT_DOC {set; get;}
				public System.String CNPJ_CPF {set; get;}
				public System.Decimal? VL_MERC {set; get;}
				public System.Decimal? VL_DOC {set; get;}
				public System.Decimal? VL_DESC {set; get;}
				public System.Decimal? VL_PIS {set; get;}
				public System.Decimal? VL_COFIS {set; get;}
				public System.String COD_CTA {set; get;}

        public SpfRegC350 () { }

				/// <summary>
				/// ID starts at 0 because Incluir leaves it out of the INSERT and the table assigns
				/// it. Convert.ToDecimal turns a null source into 0, so the decimal properties come
				/// out as 0 rather than null when the parsed value is absent. DT_DOC is copied as
				/// it is.
				/// </summary>
				public SpfRegC350(FiscalBr.EFDFiscal.BlocoC.RegistroC350 spedObj, Int64 idPai, Int64 hash, Int64 linha)
				{
						this.ID = 0;
						this.ID_PAI = idPai;
						this.LINHA = linha; 
						this.HASH = hash;
						this.REG = Convert.ToString(spedObj.Reg);
						this.SER = Convert.ToString(spedObj.Ser);
						this.SUB_SER = Convert.ToString(spedObj.SubSer);
						this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
						this.DT_DOC = spedObj.DtDoc;
						this.CNPJ_CPF = Convert.ToString(spedObj.CnpjCpf);
						this.VL_MERC = Convert.ToDecimal(spedObj.VlMerc);
						this.VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
						this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
						this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
						this.VL_COFIS = Convert.ToDecimal(spedObj.VlCofins);
						this.COD_CTA = Convert.ToString(spedObj.CodCta);
				}
    }

    public class SpfRegC350DAL
    {
        /// <summary>
        /// Only DT_DOC and the five value columns are checked for DBNull and left null. A NULL in a
        /// string column becomes an empty string through DBNull.ToString. A NULL in ID, ID_PAI,
        /// LINHA or HASH gives Int64.Parse an empty string, which throws a FormatException. Every
        /// value passes through its string form and is parsed back in the current culture.
        /// </summary>
        public static SpfRegC350 ParseSpfRegC350(DataRow row)
        {
				System.DateTime? p_DT_DOC = null;
								if (!row.IsNull("DT_DOC"))
										p_DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
				System.Decimal? p_VL_MERC = null;
								if (!row.IsNull("VL_MERC"))
										p_VL_MERC = Decimal.Parse(row["VL_MERC"].ToString());
				System.Decimal? p_VL_DOC = null;
								if (!row.IsNull("VL_DOC"))
										p_VL_DOC = Decimal.Parse(row["VL_DOC"].ToString());
				System.Decimal? p_VL_DESC = null;
								if (!row.IsNull("VL_DESC"))
										p_VL_DESC = Decimal.Parse(row["VL_DESC"].ToString());
				System.Decimal? p_VL_PIS = null;
								if (!row.IsNull("VL_PIS"))
										p_VL_PIS = Decimal.Parse(row["VL_PIS"].ToString());
				System.Decimal? p_VL_COFIS = null;
								if (!row.IsNull("VL_COFIS"))
										p_VL_COFIS = Decimal.Parse(row["VL_COFIS"].ToString());

              SpfRegC350 _SpfRegC350 = new SpfRegC350 {
                  ID = Int64.Parse(row["ID"].ToString())                  ,
				          ID_PAI = Int64.Parse(row["ID_PAI"].ToString())                 ,
				          LINHA = Int64.Parse(row["LINHA"].ToString())                 ,
				          HASH = Int64.Parse(row["HASH"].ToString())                 ,
						      REG = row["REG"].ToString()                 ,
						      SER = row["SER"].ToString()                 ,
						      SUB_SER = row["SUB_SER"].ToString()                 ,
						      NUM_DOC = row["NUM_DOC"].ToString()                 ,
						      DT_DOC = (DateTime?) p_DT_DOC                 ,
						      CNPJ_CPF = row["CNPJ_CPF"].ToString()                 ,
						      VL_MERC = (Decimal?) p_VL_MERC                 ,
						      VL_DOC = (Decimal?) p_VL_DOC                 ,
						      VL_DESC = (Decimal?) p_VL_DESC                 ,
						      VL_PIS = (Decimal?) p_VL_PIS                 ,
						      VL_COFIS = (Decimal?) p_VL_COFIS                 ,
						      COD_CTA = row["COD_CTA"].ToString()                 
              };

            return _SpfRegC350;
        }

			/// <summary>
			/// Inserts every column except ID and returns the identity the database assigned. The
			/// INSERT and SELECT scope_identity() run in one batch on one connection, so
			/// ExecuteScalar reads the value this statement created. CONVERT to bigint lets that
			/// value unbox as Int64.
			/// </summary>
			public static Int64 Incluir(SpfRegC350 _SpfRegC350)
			{
					using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
					{
							using (SqlCommand cmd = new SqlCommand())
							{
									cmd.Connection = conn;
									cmd.Connection.Open();

									try
									{
											cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC350]
					(
						[dbo].[SpfRegC350].[ID_PAI],
						[dbo].[SpfRegC350].[LINHA],
						[dbo].[SpfRegC350].[HASH],
						[dbo].[SpfRegC350].[REG],
						[dbo].[SpfRegC350].[SER],
						[dbo].[SpfRegC350].[SUB_SER],
						[dbo].[SpfRegC350].[NUM_DOC],
						[dbo].[SpfRegC350].[DT_DOC],
						[dbo].[SpfRegC350].[CNPJ_CPF],
						[dbo].[SpfRegC350].[VL_MERC],
						[dbo].[SpfRegC350].[VL_DOC],
						[dbo].[SpfRegC350].[VL_DESC],
						[dbo].[SpfRegC350].[VL_PIS],
						[dbo].[SpfRegC350].[VL_COFIS],
						[dbo].[SpfRegC350].[COD_CTA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_SER,
						@p_SUB_SER,
						@p_NUM_DOC,
						@p_DT_DOC,
						@p_CNPJ_CPF,
						@p_VL_MERC,
						@p_VL_DOC,
						@p_VL_DESC,
						@p_VL_PIS,
						@p_VL_COFIS,
						@p_COD_CTA
					);
					SELECT CONVERT(bigint, scope_identity())";
											cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC350.ID_PAI;
											cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC350.LINHA;
											cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC350.HASH;
											// Null strings are sent as SQL NULL and empty strings
											// are stored as ''. With a declared size such as 4
											// here, 3, 6, 14 or 255, SqlClient cuts longer input
											// to that length instead of raising an error.
											cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC350.REG != null ? _SpfRegC350.REG : (object)DBNull.Value;
											cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegC350.SER != null ? _SpfRegC350.SER : (object)DBNull.Value;
											cmd.Parameters.Add("@p_SUB_SER", SqlDbType.VarChar, 3).Value = _SpfRegC350.SUB_SER != null ? _SpfRegC350.SUB_SER : (object)DBNull.Value;
											cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 6).Value = _SpfRegC350.NUM_DOC != null ? _SpfRegC350.NUM_DOC : (object)DBNull.Value;
											// Nullable dates and decimals that have no value are
											// sent as DBNull. The decimals get no explicit
											// precision or scale, so SqlClient infers both from
											// each value.
											cmd.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = !_SpfRegC350.DT_DOC.HasValue ? DBNull.Value : (object)_SpfRegC350.DT_DOC;
											cmd.Parameters.Add("@p_CNPJ_CPF", SqlDbType.VarChar, 14).Value = _SpfRegC350.CNPJ_CPF != null ? _SpfRegC350.CNPJ_CPF : (object)DBNull.Value;
											cmd.Parameters.Add("@p_VL_MERC", SqlDbType.Decimal).Value = !_SpfRegC350.VL_MERC.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_MERC;
											cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = !_SpfRegC350.VL_DOC.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_DOC;
											cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = !_SpfRegC350.VL_DESC.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_DESC;
											cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = !_SpfRegC350.VL_PIS.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_PIS;
											cmd.Parameters.Add("@p_VL_COFIS", SqlDbType.Decimal).Value = !_SpfRegC350.VL_COFIS.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_COFIS;
											cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = _SpfRegC350.COD_CTA != null ? _SpfRegC350.COD_CTA : (object)DBNull.Value;

											var id = (Int64) cmd.ExecuteScalar();
											return id;
									}
									catch (Exception e)
									{
											// The rethrown exception keeps only the original
											// message, not its type, stack trace or inner
											// exception. The using blocks still dispose the
											// connection.
											throw new Exception("[dbo].[SpfRegC350]DAL - Falha na inclusão no banco. \n" + e.Message);
									}
							}
					}
			}

			/// <summary>
			/// Returns the row with the given ID, or null when there is none; the empty object
			/// created first is replaced only on a match. Fill on an already open connection leaves
			/// it open, so it is closed explicitly, and the using blocks close it on exceptions.
			/// </summary>
			public static SpfRegC350 Ler(Int64 SpfRegC350ID)
			{
					SpfRegC350 _SpfRegC350 = new SpfRegC350();
					DataSet ds = new DataSet();
					using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
					{
							using (SqlCommand cmd = new SqlCommand())
							{
									cmd.Connection = conn;
									cmd.Connection.Open();
									cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC350] WHERE [dbo].[SpfRegC350].[ID] = @p_ID";
									cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC350ID;

									SqlDataAdapter da = new SqlDataAdapter(cmd);
									da.Fill(ds);

									cmd.Connection.Close();

									if (ds.Tables[0].Rows.Count == 0)
											return null;

									_SpfRegC350 = ParseSpfRegC350(ds.Tables[0].Rows[0]);

									return _SpfRegC350;
							}
					}
			}				
			/// <summary>
			/// Overwrites every column of the row with this ID, so null properties become NULL in
			/// the table. The preceding Ler costs a separate connection and query, and when the ID
			/// is absent the method returns false without running the UPDATE. It returns true only
			/// if exactly one row changed. A row deleted between the check and the UPDATE gives 0,
			/// and so false.
			/// </summary>
			public static Boolean Alterar(SpfRegC350 _SpfRegC350)
			{
					if (Ler(_SpfRegC350.ID) != null)
					{
							using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
							{
									using (SqlCommand cmd = new SqlCommand())
									{
											cmd.Connection = conn;
											cmd.Connection.Open();
											try
											{
													cmd.CommandText = @"UPDATE [dbo].[SpfRegC350]
					SET
						[dbo].[SpfRegC350].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC350].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC350].[HASH] = @p_HASH,
						[dbo].[SpfRegC350].[REG] = @p_REG,
						[dbo].[SpfRegC350].[SER] = @p_SER,
						[dbo].[SpfRegC350].[SUB_SER] = @p_SUB_SER,
						[dbo].[SpfRegC350].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegC350].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegC350].[CNPJ_CPF] = @p_CNPJ_CPF,
						[dbo].[SpfRegC350].[VL_MERC] = @p_VL_MERC,
						[dbo].[SpfRegC350].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfRegC350].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegC350].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC350].[VL_COFIS] = @p_VL_COFIS,
						[dbo].[SpfRegC350].[COD_CTA] = @p_COD_CTA
					WHERE [dbo].[SpfRegC350].[ID] = @p_ID";

													cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC350.ID;
													cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC350.ID_PAI;
													cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC350.LINHA;
													cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC350.HASH;
													cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC350.REG != null ? _SpfRegC350.REG : (object)DBNull.Value;
													cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegC350.SER != null ? _SpfRegC350.SER : (object)DBNull.Value;
													cmd.Parameters.Add("@p_SUB_SER", SqlDbType.VarChar, 3).Value = _SpfRegC350.SUB_SER != null ? _SpfRegC350.SUB_SER : (object)DBNull.Value;
													cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 6).Value = _SpfRegC350.NUM_DOC != null ? _SpfRegC350.NUM_DOC : (object)DBNull.Value;
													cmd.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = !_SpfRegC350.DT_DOC.HasValue ? DBNull.Value : (object)_SpfRegC350.DT_DOC;
													cmd.Parameters.Add("@p_CNPJ_CPF", SqlDbType.VarChar, 14).Value = _SpfRegC350.CNPJ_CPF != null ? _SpfRegC350.CNPJ_CPF : (object)DBNull.Value;
													cmd.Parameters.Add("@p_VL_MERC", SqlDbType.Decimal).Value = !_SpfRegC350.VL_MERC.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_MERC;
													cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = !_SpfRegC350.VL_DOC.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_DOC;
													cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = !_SpfRegC350.VL_DESC.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_DESC;
													cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = !_SpfRegC350.VL_PIS.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_PIS;
													cmd.Parameters.Add("@p_VL_COFIS", SqlDbType.Decimal).Value = !_SpfRegC350.VL_COFIS.HasValue ? DBNull.Value : (object)_SpfRegC350.VL_COFIS;
													cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = _SpfRegC350.COD_CTA != null ? _SpfRegC350.COD_CTA : (object)DBNull.Value;

													int result = cmd.ExecuteNonQuery();
													return (result == 1);
											}
											catch (Exception e)
											{
													throw new Exception("[dbo].[SpfRegC350]DAL - Falha na alteração no banco. \n" + e.Message);
											}
									}
							}
					}
					return false;
			}

			/// <summary>
			/// Uses the same existence check through Ler as Alterar. It returns false when the ID
			/// is not found or the DELETE affects no row, and true when exactly one row is deleted.
			/// Errors are wrapped the same way as in Incluir.
			/// </summary>
			public static Boolean Excluir(Int64 SpfRegC350ID)
			{
					if (Ler(SpfRegC350ID) != null)
					{
							using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
							{
									using (SqlCommand cmd = new SqlCommand())
									{
											cmd.Connection = conn;
											cmd.Connection.Open();
											try
											{
													cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC350] WHERE [dbo].[SpfRegC350].[ID] = @p_ID";
													cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC350ID;

													int result = cmd.ExecuteNonQuery();
													cmd.Connection.Close();
													return (result == 1);
											}
											catch (Exception e)
											{
													throw new Exception("[dbo].[SpfRegC350]DAL - Falha na alteração no banco. \n" + e.Message);
											}
									}
							}
					}
					return false;
			}
			/// <summary>
			/// whereOrder is appended as written after one space, so it must be a complete SQL
			/// fragment. For example, "WHERE ID_PAI = 7 ORDER BY LINHA" yields SELECT * FROM
			/// [dbo].[SpfRegC350] WHERE ID_PAI = 7 ORDER BY LINHA. With null, all rows return in no
			/// set order. No match gives an empty list, not null.
			/// </summary>
			public static List<SpfRegC350> LerTodos(String whereOrder = null)
			{
					List<SpfRegC350> result = new List<SpfRegC350>();
					DataSet ds = new DataSet();
					using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
					{
							using (SqlCommand cmd = new SqlCommand())
							{
									cmd.Connection = conn;
									cmd.Connection.Open();
									cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC350]";
									if (whereOrder != null)
											cmd.CommandText += " " + whereOrder;

									SqlDataAdapter da = new SqlDataAdapter(cmd);
									da.Fill(ds);
									cmd.Connection.Close();
									// Each row goes through ParseSpfRegC350, so its null and
									// empty-string rules apply to every item.
									foreach (DataRow row in ds.Tables[0].Rows)
									{
											result.Add(ParseSpfRegC350(row));
									}
									return result;
							}
					}
			}
			/// <summary>
			/// Counts all rows with no filter. SQL Server returns COUNT(*) as int, which matches
			/// the (int) unboxing cast.
			/// </summary>
			public static int LerCount()
			{
					using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
					{
							using (SqlCommand cmd = new SqlCommand())
							{
									cmd.Connection = conn;
									cmd.Connection.Open();
									cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC350]";
									var count = (int)cmd.ExecuteScalar();
									cmd.Connection.Close();
									return count;
							}
					}
			}

    }
}

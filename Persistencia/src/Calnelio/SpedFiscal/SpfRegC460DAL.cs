/*
 * Maps rows of the dbo.SpfRegC460 table to and from SpfRegC460 objects. The objects are filled
 * either from a parsed FiscalBr RegistroC460 record plus its parent id, hash and line number, or
 * from a DataRow through ParseSpfRegC460. SpfRegC460DAL offers static insert, read, update,
 * delete, list and count operations, and each one opens its own SqlConnection from
 * RegraNegocio.Conexao and disposes it when the call ends. Alterar and Excluir first call Ler on a
 * separate connection and return false without touching the table when no row has that ID.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using Modelo;
	using Modelo.Configuracao;
	using FiscalBr.EFDFiscal.BlocoC;
	using FiscalBr.EFDFiscal.BlocoD;
	using Microsoft.Data.SqlClient;

    /// <summary>
    /// One row of SpfRegC460. Incluir returns the generated key but does not write it back into ID,
    /// so a caller that later uses Alterar or Excluir must copy that key into ID itself.
    /// </summary>
    public class SpfRegC460
    {
        public long ID { get; set; } = 0;
        public long ID_PAI { get; set; } = 0;
        public long LINHA { get; set; } = 0;
        public long HASH { get; set; } = 0;
        public string REG { get; set; } = null;

        public string COD_MOD { get; set; } = null;

        public string COD_SIT { get; set; } = null;

        public string NUM_DOC { get; set; } = null;

        public DateTime? DT_DOC { get; set; } = null;

        public decimal? VL_DOC { get; set; } = null;

        public decimal? VL_PIS { get; set; } = null;

        public decimal? VL_COFINS { get; set; } = null;

        public string CPF_CNPJ { get; set; } = null;

        public string NOME_ADQ { get; set; } = null;

        public SpfRegC460() { }
        /// <summary>
        /// ID stays 0 because the key comes from the table's identity column on insert.
        /// Convert.ToDecimal always yields a decimal, so VL_DOC, VL_PIS and VL_COFINS always hold a
        /// value after this constructor. DT_DOC keeps whatever DtDoc holds.
        /// </summary>
        public SpfRegC460(FiscalBr.EFDFiscal.BlocoC.RegistroC460 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_MOD = Convert.ToString(spedObj.CodMod);
            this.COD_SIT = Convert.ToString(spedObj.CodSit);
            this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
            this.DT_DOC = spedObj.DtDoc;
            this.VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
            this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            this.VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
            this.CPF_CNPJ = Convert.ToString(spedObj.CpfCnpj);
            this.NOME_ADQ = Convert.ToString(spedObj.NomeAdq);
        }
    }

    public class SpfRegC460DAL
	{
		/// <summary>
		/// Only DT_DOC and the three amounts are checked for DBNull, and they become null. String
		/// columns go through ToString, so a NULL there comes back as an empty string. The four
		/// long columns must hold a value or long.Parse throws. Dates and decimals are turned into
		/// text and parsed back with the current culture.
		/// </summary>
		public static SpfRegC460 ParseSpfRegC460(DataRow row)
		{
			DateTime? DT_DOC;
			DT_DOC = row.IsNull("DT_DOC") ? (DateTime?)null : DateTime.Parse(row["DT_DOC"].ToString());
			decimal? VL_DOC;
			VL_DOC = row.IsNull("VL_DOC") ? (decimal?)null : decimal.Parse(row["VL_DOC"].ToString());
			decimal? VL_PIS;
			VL_PIS = row.IsNull("VL_PIS") ? (decimal?)null : decimal.Parse(row["VL_PIS"].ToString());
			decimal? VL_COFINS;
			VL_COFINS = row.IsNull("VL_COFINS") ? (decimal?)null : decimal.Parse(row["VL_COFINS"].ToString());
			var vo = new SpfRegC460()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				COD_SIT = row["COD_SIT"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				DT_DOC = DT_DOC,
				VL_DOC = VL_DOC,
				VL_PIS = VL_PIS,
				VL_COFINS = VL_COFINS,
				CPF_CNPJ = row["CPF_CNPJ"].ToString(),
				NOME_ADQ = row["NOME_ADQ"].ToString()
			};
			return vo;
		}
        
		/// <summary>
		/// Inserts every column except ID. It returns the identity value that SQL Server generated
		/// for this insert, read in the same batch through SCOPE_IDENTITY. The CONVERT to bigint is
		/// what lets the result be unboxed straight to long.
		/// </summary>
		public static long Incluir(SpfRegC460 _SpfRegC460)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand SqlCmd = new SqlCommand())
				{
					SqlCmd.Connection = conn;
					SqlCmd.Connection.Open();
					try
					{
						SqlCmd.CommandText =
							@"INSERT INTO [dbo].[SpfRegC460]
					(
						[dbo].[SpfRegC460].[ID_PAI],
						[dbo].[SpfRegC460].[LINHA],
						[dbo].[SpfRegC460].[HASH],
						[dbo].[SpfRegC460].[REG],
						[dbo].[SpfRegC460].[COD_MOD],
						[dbo].[SpfRegC460].[COD_SIT],
						[dbo].[SpfRegC460].[NUM_DOC],
						[dbo].[SpfRegC460].[DT_DOC],
						[dbo].[SpfRegC460].[VL_DOC],
						[dbo].[SpfRegC460].[VL_PIS],
						[dbo].[SpfRegC460].[VL_COFINS],
						[dbo].[SpfRegC460].[CPF_CNPJ],
						[dbo].[SpfRegC460].[NOME_ADQ]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_COD_SIT,
						@p_NUM_DOC,
						@p_DT_DOC,
						@p_VL_DOC,
						@p_VL_PIS,
						@p_VL_COFINS,
						@p_CPF_CNPJ,
						@p_NOME_ADQ
					);
					SELECT CONVERT(bigint, scope_identity())";

						// Null strings, dates and amounts are sent as DBNull so the column is
						// stored as SQL NULL. The NVarChar sizes fix each parameter's declared
						// length.
						SqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC460.ID_PAI;
						SqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC460.LINHA;
						SqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC460.HASH;
						SqlCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC460.REG ?? (object)DBNull.Value;
						SqlCmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value = _SpfRegC460.COD_MOD ?? (object)DBNull.Value;
						SqlCmd.Parameters.Add("@p_COD_SIT", SqlDbType.NVarChar, 2).Value = _SpfRegC460.COD_SIT ?? (object)DBNull.Value;
						SqlCmd.Parameters.Add("@p_NUM_DOC", SqlDbType.NVarChar, 9).Value = _SpfRegC460.NUM_DOC ?? (object)DBNull.Value;
						SqlCmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegC460.DT_DOC ?? (object)DBNull.Value;
						SqlCmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = _SpfRegC460.VL_DOC ?? (object)DBNull.Value;
						SqlCmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegC460.VL_PIS ?? (object)DBNull.Value;
						SqlCmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegC460.VL_COFINS ?? (object)DBNull.Value;
						SqlCmd.Parameters.Add("@p_CPF_CNPJ", SqlDbType.NVarChar, 14).Value = _SpfRegC460.CPF_CNPJ ?? (object)DBNull.Value;
						SqlCmd.Parameters.Add("@p_NOME_ADQ", SqlDbType.NVarChar, 60).Value = _SpfRegC460.NOME_ADQ ?? (object)DBNull.Value;

						Object returnValue = SqlCmd.ExecuteScalar();

						return (long)returnValue;
					}
					catch(Exception err)
					{
						// Any failure inside the try, including the cast of the returned value, is
						// rethrown as a plain Exception whose text carries only the original
						// message.
						throw new Exception("[dbo].[SpfRegC460]DAL - Falha na inclusão no banco. \n" + err.Message);
					}
				}
			}
		}
        
		/// <summary>
		/// Returns the row with the given ID, or null when none exists. TOP 1 keeps the result to a
		/// single row.
		/// </summary>
		public static SpfRegC460 Ler(long SpfRegC460ID)
		{
			var vo = new SpfRegC460();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand SqlCmd = new SqlCommand())
				{
					SqlCmd.Connection = conn;
					SqlCmd.Connection.Open();
					SqlCmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC460] WHERE [dbo].[SpfRegC460].[ID] = @p_ID";
					SqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC460ID;
					var da = new SqlDataAdapter(SqlCmd);
					da.Fill(ds);
					// Fill has already read every row into the DataSet, so the connection can be
					// closed before the rows are parsed.
					SqlCmd.Connection.Close();
					if (ds.Tables[0].Rows.Count == 0)
						return null;
					vo = ParseSpfRegC460(ds.Tables[0].Rows[0]);
					return vo;
				}
			}
		}
        
		/// <summary>
		/// Overwrites every column except ID on the row whose ID matches the object. It returns
		/// false before any UPDATE is sent when Ler finds no such row.
		/// </summary>
		public static bool Alterar(SpfRegC460 _SpfRegC460)
		{
			if (Ler(_SpfRegC460.ID) != null)
			{

				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand SqlCmd = new SqlCommand())
					{
						SqlCmd.Connection = conn;
						SqlCmd.Connection.Open();
						try
						{
							SqlCmd.CommandText =
								@"UPDATE [dbo].[SpfRegC460]
					SET
						[dbo].[SpfRegC460].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC460].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC460].[HASH] = @p_HASH,
						[dbo].[SpfRegC460].[REG] = @p_REG,
						[dbo].[SpfRegC460].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC460].[COD_SIT] = @p_COD_SIT,
						[dbo].[SpfRegC460].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegC460].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegC460].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfRegC460].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC460].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegC460].[CPF_CNPJ] = @p_CPF_CNPJ,
						[dbo].[SpfRegC460].[NOME_ADQ] = @p_NOME_ADQ
					WHERE [dbo].[SpfRegC460].[ID] = @p_ID";
							SqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC460.ID;
							SqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC460.ID_PAI;
							SqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC460.LINHA;
							SqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC460.HASH;
							SqlCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC460.REG ?? (object)DBNull.Value;
							SqlCmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value = _SpfRegC460.COD_MOD ?? (object)DBNull.Value;
							SqlCmd.Parameters.Add("@p_COD_SIT", SqlDbType.NVarChar, 2).Value = _SpfRegC460.COD_SIT ?? (object)DBNull.Value;
							SqlCmd.Parameters.Add("@p_NUM_DOC", SqlDbType.NVarChar, 9).Value = _SpfRegC460.NUM_DOC ?? (object)DBNull.Value;
							SqlCmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegC460.DT_DOC ?? (object)DBNull.Value;
							SqlCmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = _SpfRegC460.VL_DOC ?? (object)DBNull.Value;
							SqlCmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegC460.VL_PIS ?? (object)DBNull.Value;
							SqlCmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegC460.VL_COFINS ?? (object)DBNull.Value;
							SqlCmd.Parameters.Add("@p_CPF_CNPJ", SqlDbType.NVarChar, 14).Value = _SpfRegC460.CPF_CNPJ ?? (object)DBNull.Value;
							SqlCmd.Parameters.Add("@p_NOME_ADQ", SqlDbType.NVarChar, 60).Value = _SpfRegC460.NOME_ADQ ?? (object)DBNull.Value;

						int result = SqlCmd.ExecuteNonQuery();

						// Retorna true se Update retornar que exatamente 1 linha foi afetada
							return result == 1 ? true : false;
						}
						catch (Exception err)
						{
							throw new Exception("[dbo].[SpfRegC460]DAL - Falha na alteração no banco. \n" + err.Message);
						}
					}
				}
			}
			return false;
		}
        
		/// <summary>
		/// Deletes by ID in the same two steps as Alterar: a lookup through Ler, then the DELETE. A
		/// missing ID therefore yields false without sending a DELETE.
		/// </summary>
		public static bool Excluir(long SpfRegC460ID)
		{
			// Checa se o registro existe antes de tentar excluir
			if (Ler(SpfRegC460ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand SqlCmd = new SqlCommand())
					{
						SqlCmd.Connection = conn;
						SqlCmd.Connection.Open();
						try
						{
							SqlCmd.CommandText = "DELETE FROM [dbo].[SpfRegC460] WHERE [dbo].[SpfRegC460].[ID] = @p_ID";
							SqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC460ID;
							int result = SqlCmd.ExecuteNonQuery();
							SqlCmd.Connection.Close();

							// Retorna true se Delete retornar que exatamente 1 linha foi afetada
							return result == 1 ? true : false;
						}
						catch (Exception err)
						{
							throw new Exception("[dbo].[SpfRegC460]DAL - Falha na alteração no banco. \n" + err.Message);
						}
					}
				}
			}
			return false;
		}
        
		/// <summary>
		/// whereOrder is appended verbatim after the base SELECT, separated by one space. For
		/// example, "WHERE ID_PAI = 7 ORDER BY LINHA" produces SELECT * FROM [dbo].[SpfRegC460]
		/// WHERE ID_PAI = 7 ORDER BY LINHA. With null the whole table is read, and no matching rows
		/// give an empty list.
		/// </summary>
		public static List<SpfRegC460> LerTodos(string whereOrder = null)
		{
			List<SpfRegC460> vos = new List<SpfRegC460>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand SqlCmd = new SqlCommand())
				{
					SqlCmd.Connection = conn;
					SqlCmd.Connection.Open();
					SqlCmd.CommandText = "SELECT * FROM [dbo].[SpfRegC460]";
					if (whereOrder != null) // Insere um WHERE em tempo de execução
						SqlCmd.CommandText += " " + whereOrder + "";
					var da = new SqlDataAdapter(SqlCmd);
					da.Fill(ds);
					SqlCmd.Connection.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						vos.Add(ParseSpfRegC460(row));
					}
					return vos;
				}
			}
		}

		/// <summary>
		/// Counts every row of the table with no filter. COUNT(*) comes back as an SQL int, which
		/// is why the scalar can be unboxed directly to int.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand SqlCmd = new SqlCommand())
				{
					SqlCmd.Connection = conn;
					SqlCmd.Connection.Open();
					SqlCmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC460]";
					int result = (int)SqlCmd.ExecuteScalar();
					SqlCmd.Connection.Close();
					return result;
				}
			}
		}
	}
}

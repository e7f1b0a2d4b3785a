using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	//CRIAR TABELA NO BANCO DE DADOS
	//CREATE TABLE SpfReg1200
	//CREATE TABLE [dbo].[SpfReg1200](
	//	[ID] [bigint] IDENTITY(1,1) NOT NULL,
	//	[ID_PAI] [bigint] NOT NULL,
	//	[LINHA] [bigint] NOT NULL,
	//	[HASH] [bigint] NOT NULL,
	//	[REG] [nchar](4) NOT NULL,
	//	[COD_AJ_APUR] [nchar](8) NOT NULL,
	//	[SLD_CRED] [decimal](18, 2) NULL,
	//	[CRED_APR] [decimal](18, 2) NULL,
	//	[CRED_RECEB] [decimal](18, 2) NULL,
	//	[CRED_UTIL] [decimal](18, 2) NULL,
	//	[SLD_CRED_FIM] [decimal](18, 2) NULL,
	//	CONSTRAINT [PK_SpfReg1200] PRIMARY KEY CLUSTERED
	//	(
	//		[ID] ASC
	//	)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
	//) ON [PRIMARY]
	//

	public class SpfReg1200DAL
	{
        /// <summary>
        /// Usado na leitura do objeto por causa dos campos Decimais que podem ser nullos
        /// </summary>
        public static SpfReg1200 ParseSpfReg1200(DataRow row)
		{
			// Each nullable money column stays null when the database value is NULL. It is parsed
			// only when present, because the object keeps null distinct from 0.
			decimal? __sLD_CRED;
			__sLD_CRED = null;
			if (!row.IsNull("SLD_CRED")) __sLD_CRED = decimal.Parse(row["SLD_CRED"].ToString());

			decimal? __cRED_APR;
			__cRED_APR = null;
			if (!row.IsNull("CRED_APR")) __cRED_APR = decimal.Parse(row["CRED_APR"].ToString());

			decimal? __cRED_RECEB;
			__cRED_RECEB = null;
			if (!row.IsNull("CRED_RECEB")) __cRED_RECEB = decimal.Parse(row["CRED_RECEB"].ToString());

			decimal? __cRED_UTIL;
			__cRED_UTIL = null;
			if (!row.IsNull("CRED_UTIL")) __cRED_UTIL = decimal.Parse(row["CRED_UTIL"].ToString());

			decimal? __sLD_CRED_FIM;
			__sLD_CRED_FIM = null;
			if (!row.IsNull("SLD_CRED_FIM")) __sLD_CRED_FIM = decimal.Parse(row["SLD_CRED_FIM"].ToString());

			// ID, ID_PAI, LINHA and HASH are parsed without a null check, because the table script
			// declares them NOT NULL. REG and COD_AJ_APUR come back from nchar columns padded with
			// spaces. For example, a 6-character code stored in COD_AJ_APUR (nchar(8)) is read as
			// that code followed by 2 spaces.
			SpfReg1200 obj = new SpfReg1200
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_AJ_APUR = row["COD_AJ_APUR"].ToString(),
				SLD_CRED = __sLD_CRED,
				CRED_APR = __cRED_APR,
				CRED_RECEB = __cRED_RECEB,
				CRED_UTIL = __cRED_UTIL,
				SLD_CRED_FIM = __sLD_CRED_FIM
            };

			return obj;
		}

		public static long Incluir(SpfReg1200 _SpfReg1200)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conn;
					command.Connection.Open();

					try
					{
						// The trailing SELECT returns the new identity converted to bigint. That
						// lets ExecuteScalar hand back a boxed long, which the (long) cast below
						// requires. scope_identity() on its own yields a decimal.
						command.CommandText = @"INSERT INTO [dbo].[SpfReg1200]
					(
						[dbo].[SpfReg1200].[ID_PAI],
						[dbo].[SpfReg1200].[LINHA],
						[dbo].[SpfReg1200].[HASH],
						[dbo].[SpfReg1200].[REG],
						[dbo].[SpfReg1200].[COD_AJ_APUR],
						[dbo].[SpfReg1200].[SLD_CRED],
						[dbo].[SpfReg1200].[CRED_APR],
						[dbo].[SpfReg1200].[CRED_RECEB],
						[dbo].[SpfReg1200].[CRED_UTIL],
						[dbo].[SpfReg1200].[SLD_CRED_FIM]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_AJ_APUR,
						@p_SLD_CRED,
						@p_CRED_APR,
						@p_CRED_RECEB,
						@p_CRED_UTIL,
						@p_SLD_CRED_FIM
					);
					SELECT CONVERT(bigint, scope_identity())";
						// The values go into decimal(18, 2) columns, so SQL Server rounds them to
						// two places when converting. For example, 10.005 is stored and read back
						// as 10.01.
						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1200.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1200.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1200.HASH;
						// A null REG or COD_AJ_APUR is sent as DBNull, and both columns are NOT
						// NULL, so the INSERT then fails and surfaces as the wrapped exception
						// below.
						command.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfReg1200.REG == null) ? (Object)DBNull.Value : _SpfReg1200.REG;
						command.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.NChar, 8).Value = (_SpfReg1200.COD_AJ_APUR == null) ? (Object)DBNull.Value : _SpfReg1200.COD_AJ_APUR;
						command.Parameters.Add("@p_SLD_CRED", SqlDbType.Decimal).Value = (_SpfReg1200.SLD_CRED.HasValue) ? _SpfReg1200.SLD_CRED : (Object)DBNull.Value;
						command.Parameters.Add("@p_CRED_APR", SqlDbType.Decimal).Value = (_SpfReg1200.CRED_APR.HasValue) ? _SpfReg1200.CRED_APR : (Object)DBNull.Value;
						command.Parameters.Add("@p_CRED_RECEB", SqlDbType.Decimal).Value = (_SpfReg1200.CRED_RECEB.HasValue) ? _SpfReg1200.CRED_RECEB : (Object)DBNull.Value;
						command.Parameters.Add("@p_CRED_UTIL", SqlDbType.Decimal).Value = (_SpfReg1200.CRED_UTIL.HasValue) ? _SpfReg1200.CRED_UTIL : (Object)DBNull.Value;
						command.Parameters.Add("@p_SLD_CRED_FIM", SqlDbType.Decimal).Value = (_SpfReg1200.SLD_CRED_FIM.HasValue) ? _SpfReg1200.SLD_CRED_FIM : (Object)DBNull.Value;

						var result = command.ExecuteScalar();
						return (long)result;
					}
					catch (Exception ex)
					{
						// The original exception is replaced by a new one that carries only its
						// message text, prefixed with the table name.
						throw new Exception("[dbo].[SpfReg1200]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		public static SpfReg1200 Ler(Int64 SpfReg1200ID)
		{
			SpfReg1200 _SpfReg1200 = new SpfReg1200();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conn;
					command.Connection.Open();

					// ID is the clustered primary key, so at most one row can match; TOP 1 does
					// not change the result.
					command.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1200] WHERE [dbo].[SpfReg1200].[ID] = @p_ID";
					command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1200ID;

					SqlDataAdapter da = new SqlDataAdapter(command);
					da.Fill(ds);
					command.Connection.Close();

					// The method returns null, not an empty object, when the ID does not exist.
					// Alterar and Excluir rely on this null to detect a missing row.
					if (ds.Tables[0].Rows.Count == 0) return null;

					_SpfReg1200 = ParseSpfReg1200(ds.Tables[0].Rows[0]);
					return _SpfReg1200;
				}
			}
		}

		public static bool Alterar(SpfReg1200 _SpfReg1200)
		{
			// Existence is checked with a separate query and connection first. A missing ID
			// returns false without running the UPDATE.
			if (Ler(_SpfReg1200.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand command = new SqlCommand())
					{
						command.Connection = conn;
						command.Connection.Open();

						try
						{
							command.CommandText = @"UPDATE [dbo].[SpfReg1200]
					SET
						[dbo].[SpfReg1200].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1200].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1200].[HASH] = @p_HASH,
						[dbo].[SpfReg1200].[REG] = @p_REG,
						[dbo].[SpfReg1200].[COD_AJ_APUR] = @p_COD_AJ_APUR,
						[dbo].[SpfReg1200].[SLD_CRED] = @p_SLD_CRED,
						[dbo].[SpfReg1200].[CRED_APR] = @p_CRED_APR,
						[dbo].[SpfReg1200].[CRED_RECEB] = @p_CRED_RECEB,
						[dbo].[SpfReg1200].[CRED_UTIL] = @p_CRED_UTIL,
						[dbo].[SpfReg1200].[SLD_CRED_FIM] = @p_SLD_CRED_FIM
					WHERE [dbo].[SpfReg1200].[ID] = @p_ID";
							command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1200.ID;
							command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1200.ID_PAI;
							command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1200.LINHA;
							command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1200.HASH;
							command.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfReg1200.REG == null) ? (Object)DBNull.Value : _SpfReg1200.REG;
							command.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.NChar, 8).Value = (_SpfReg1200.COD_AJ_APUR == null) ? (Object)DBNull.Value : _SpfReg1200.COD_AJ_APUR;
							command.Parameters.Add("@p_SLD_CRED", SqlDbType.Decimal).Value = (_SpfReg1200.SLD_CRED.HasValue) ? _SpfReg1200.SLD_CRED : (Object)DBNull.Value;
							command.Parameters.Add("@p_CRED_APR", SqlDbType.Decimal).Value = (_SpfReg1200.CRED_APR.HasValue) ? _SpfReg1200.CRED_APR : (Object)DBNull.Value;
							command.Parameters.Add("@p_CRED_RECEB", SqlDbType.Decimal).Value = (_SpfReg1200.CRED_RECEB.HasValue) ? _SpfReg1200.CRED_RECEB : (Object)DBNull.Value;
							command.Parameters.Add("@p_CRED_UTIL", SqlDbType.Decimal).Value = (_SpfReg1200.CRED_UTIL.HasValue) ? _SpfReg1200.CRED_UTIL : (Object)DBNull.Value;
							command.Parameters.Add("@p_SLD_CRED_FIM", SqlDbType.Decimal).Value = (_SpfReg1200.SLD_CRED_FIM.HasValue) ? _SpfReg1200.SLD_CRED_FIM : (Object)DBNull.Value;

							int result = command.ExecuteNonQuery();
							// The result is true only when exactly one row changed. If the row is
							// deleted between the Ler check and this statement, 0 rows are
							// affected and the method returns false.
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1200]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		public static bool Excluir(Int64 SpfReg1200ID)
		{
			// As in Alterar, a missing ID returns false before any DELETE is attempted.
			if (Ler(SpfReg1200ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand command = new SqlCommand())
					{
						command.Connection = conn;
						command.Connection.Open();

						try
						{
							command.CommandText = @"DELETE FROM [dbo].[SpfReg1200] WHERE [dbo].[SpfReg1200].[ID] = @p_ID";
							command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1200ID;

							int result = command.ExecuteNonQuery();
							command.Connection.Close();

							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1200]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		public static List<SpfReg1200> LerTodos(String whereOrder = null)
		{
			List<SpfReg1200> resultado = new List<SpfReg1200>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conn;
					command.Connection.Open();

					command.CommandText = @"SELECT * FROM [dbo].[SpfReg1200]";
					// whereOrder is appended verbatim after the base SELECT, so it must be
					// complete SQL clauses. For example, "WHERE ID_PAI = 5 ORDER BY LINHA". Null
					// returns every row in table order.
					if (whereOrder != null) command.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(command);
					da.Fill(ds);
					command.Connection.Close();

					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						resultado.Add(ParseSpfReg1200(dr));
					}
					return resultado;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand())
				{
					command.Connection = conn;
					command.Connection.Open();

					command.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1200]";

					// COUNT(*) returns an int, which is why the cast is to int and not long.
					int count = (int)command.ExecuteScalar();
					command.Connection.Close();

					return count;
				}
			}
		}

	}

    /// <summary>
    ///  Registro Informações Adicionais dos Ajustes da Apuração do ICMS do Período
    /// </summary>
    public class SpfReg1210
    {
        /// <summary>
        ///  ID Sequencial
        /// </summary>
        public Int64 ID { get; set; }

        /// <summary>
        /// ID do Registro Pai do Sped Fiscal EFD(Registro 1200)
        /// </summary>
        public Int64 ID_PAI { get; set; }

        /// <summary>
        /// Número da linha no arquivo (serve auxiliar na busca de inconsistências)
        /// </summary>
        public Int64 LINHA { get; set; }

        /// <summary>
        /// Hash do Registro para Verificação de Integridade(quando aplicável)
        /// </summary>
        public Int64 HASH { get; set; }

        /// <summary>
        /// Texto fixo contendo “1210”
        /// </summary>
        /// <remarks>Tamanho: 4St</remarks>
        public string REG { get; set; }

        /// <summary>
        /// Tipo do Documento de Arrecadação: 
        /// 0 – Documento de arrecadação Estadual (DARE) 
        /// 1 – Guia de Recolhimento de Crédito Acumulado (GRCA)
        /// 2 – Guia de Recolhimento de Crédito Presumido de Perdas no Recebimento de Crédito (GRCP)
        /// 3 – Guia Recolhimento de Crédito Presumido de Perecimento, Deterioração, Roubo, Furto ou Extravio (GRCPR)
        /// 
        /// 4 – Guia de Recolhimento de Crédito Outorgado (GRCO) (restrito aos Estados signatários de Convênio específico)
        /// </summary>
        /// <remarks>Tamanho: 1N</remarks>
        public string TIPO_UTIL { get; set; }

        /// <summary>
        /// Número do documento de arrecadação estadual 
        /// GRCA, GRCP, GRCPR ou GRCO
        /// </summary>
        public string NR_DOC { get; set; }

        /// <summary>
        /// Valor do Crédito Utilizado, referente a Chave NFe(não considerar validações: Vl_Doc + Vl_Bc_Icms_Uf + Vl_Icms_Uf + Vl_Fcp_Uf).
        /// </summary>
        /// <remarks>Tamanho: 12V2</remarks>
        public Nullable<decimal> VL_CRED_UTIL { get; set; } = null;

        /// <summary>
        /// Chave da NF-e
        /// Vide o Manual de Orientação do Contribuinte da NF-e
        /// </summary>
        public string CHV_DOCE { get; set; } = null;

        public SpfReg1210()
        {
        }

        /// <summary>
        /// Constroi um objeto de SpfReg1210 a partir do objeto da Biblioteca EFDFiscal
        /// </summary>
        public SpfReg1210(Registro1210 spedObj, long idPai, long hash, long linha)
        {
            // ID stays 0 until the record is inserted. Incluir ignores it and the database assigns
            // the identity.
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.TIPO_UTIL = Convert.ToString(spedObj.TipoUtil);
            this.NR_DOC = Convert.ToString(spedObj.NrDoc);
            // When the source value is null, Convert.ToDecimal yields 0, so a missing credit value
            // becomes 0 here rather than null.
            this.VL_CRED_UTIL = Convert.ToDecimal(spedObj.VlCredUtil);
            this.CHV_DOCE = Convert.ToString(spedObj.ChvDocE);
        }
    }

}

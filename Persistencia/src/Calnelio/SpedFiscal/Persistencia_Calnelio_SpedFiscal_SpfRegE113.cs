using System;
using System.Collections.Generic;


using System.ComponentModel.DataAnnotations;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// classe modelo - [dbo].[SpfRegE113]
    /// </summary>
    public class SpfRegE113
    {
        /// <summary>
        /// Chave de identificação IDENTITY
        /// </summary>
        public long ID { get; set; }
        /// <summary>
        /// SpfRegE112ID - dbo.SpfRegE112.SpfRegE112ID
        /// </summary>
        public long ID_PAI { get; set; }
        /// <summary>
        /// Linha do arquivo
        /// </summary>
        public long LINHA { get; set; }
        /// <summary>
        /// hash do arquivo arquivo.
        /// </summary>
        public long HASH { get; set; }
        /// <summary>
        /// Texto fixo contendo "E113".
        /// NVARCHAR (4)
        /// </summary>
        public string REG { get; set; }
        /// <summary>
        /// Código do participante emitente do documento de arrecadação do estado (campo 02 do Registro 1400).
        /// NVARCHAR (60)
        /// </summary>
        public string COD_PART { get; set; }
        /// <summary>
        /// Código do modelo do documento de arrecadação, conforme a Tabela 4.1.6.
        /// NVARCHAR (2)
        /// </summary>
        public string COD_MOD { get; set; }
        /// <summary>
        /// Série do documento de arrecadação
        /// NVARCHAR (4)
        /// </summary>
        public string SER { get; set; }
        /// <summary>
        /// Subserie do documento de arrecadação
        /// NVARCHAR (3)
        /// </summary>
        public string SUB { get; set; }
        /// <summary>
        /// Número do documento de arrecadação
        /// NVARCHAR (9)
        /// </summary>
        public string NUM_DOC { get; set; }
        /// <summary>
        /// Data do recolhimento/pagamento
        /// </summary>
        public DateTime? DT_DOC { get; set; }
        /// <summary>
        /// Código do item (campo 02 do Registro 0200).
        /// NVARCHAR (60)
        /// </summary>
        public string COD_ITEM { get; set; }
        /// <summary>
        /// Valor dos ajustes do item
        /// </summary>
        public decimal? VL_AJ_ITEM { get; set; }
        /// <summary>
        /// Chave da NF-e relacionada a NF que está sendo ajustada
        /// NVARCHAR (44)
        /// </summary>
        public string CHV_DOCE { get; set; }

        /// <summary>
        /// Construtor padrão - inicia todos os valores
        /// </summary>
        public SpfRegE113()
        {
        } // public SpfRegE113()
        /// <summary>
        /// Carrega a instancia da classe SpfRegE113 pela classe spedObj derivada de [RegistroBaseSped]
        /// </summary>
        /// <param name="spedObj">Referência à classe spedObj derivada de [RegistroBaseSped]</param>
        /// <param name="idPai">Referência ao registro pai dbo.SpfRegE112.SpfRegE112ID</param>
        /// <param name="hash">Referência ao hash do arquivo</param>
        /// <param name="linha">Referência à linha do arquivo</param>
        public SpfRegE113(FiscalBr.EFDFiscal.BlocoE.RegistroE113 spedObj, long idPai, long hash, long linha)
        {
            // ID stays 0 until the database assigns the IDENTITY value. Incluir does not send it
            // and returns the new value instead.
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_PART = Convert.ToString(spedObj.CodPart);
            this.COD_MOD = Convert.ToString(spedObj.CodMod);
            this.SER = Convert.ToString(spedObj.Ser);
            this.SUB = Convert.ToString(spedObj.Sub);
            this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
            // Convert.ToDateTime turns a null source into DateTime.MinValue. DT_DOC therefore
            // always has a value after this constructor, and the DBNull branch in Incluir is never
            // taken for records built here.
            this.DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
            this.COD_ITEM = Convert.ToString(spedObj.CodItem);
            // A null source becomes 0, never null, so a missing adjustment value is stored as 0.
            this.VL_AJ_ITEM = Convert.ToDecimal(spedObj.VlAjItem);
            this.CHV_DOCE = Convert.ToString(spedObj.ChvDocE);
        } // public SpfRegE113(FiscalBr.EFDFiscal.BlocoE.RegistroE113 spedObj)
    } // public class SpfRegE113

    /// <summary>
    /// classe de acesso a dados - [dbo].[SpfRegE113]
    /// </summary>
    public class SpfRegE113DAL
    {
        /// <summary>
        /// Método estático que captura os dados de uma linha de um DataTable e os converte em uma instancia da classe SpfRegE113
        /// </summary>
        /// <param name="row">Referência à classe derivada de DataRow</param>
        /// <returns>Retorna a instancia da classe SpfRegE113</returns>
        public static SpfRegE113 ParseSpfRegE113(DataRow row)
        {
            // Nullable columns are tested first because DBNull renders as "", and DateTime.Parse
            // and Decimal.Parse would throw on it. The value goes through text in the current
            // culture for both formatting and parsing, so both steps must run under the same
            // culture.
            DateTime? _DT_DOC = null;
            if (row.IsNull("DT_DOC") == false) _DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());

            decimal? _VL_AJ_ITEM = null;
            if (row.IsNull("VL_AJ_ITEM") == false) _VL_AJ_ITEM = Decimal.Parse(row["VL_AJ_ITEM"].ToString());

            // String columns are copied with ToString, and DBNull.ToString() is empty. A NULL
            // column therefore comes back as "" rather than null, and saving the record again
            // writes "" instead of NULL. ID, ID_PAI, LINHA and HASH are parsed without a null
            // check and must never be NULL.
            SpfRegE113 obj = new SpfRegE113()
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
                DT_DOC = _DT_DOC,
                COD_ITEM = row["COD_ITEM"].ToString(),
                VL_AJ_ITEM = _VL_AJ_ITEM,
                CHV_DOCE = row["CHV_DOCE"].ToString(),
            };
            return obj;
        } // public static SpfRegE113 ParseSpfRegE113(DataRow row)

        /// <summary>
        /// Método estático que executa um [INSERT] na tabela [dbo].[SpfRegE113]
        /// </summary>
        /// <param name="_SpfRegE113">Referência à classe SpfRegE113, contendo os dados a serem incluídos</param>
        /// <returns>Retorna o long com o número da última linha incluída, [LastID]</returns>
        /// <exception cref="System.Exception"></exception>
        public static long Incluir(SpfRegE113 _SpfRegE113)
        {
            using (var conLocal = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = conLocal;
                    sqlCmd.Connection.Open();
                    try
                    {
                        // The trailing SELECT returns the identity created by this INSERT in the
                        // same scope, so rows added by other sessions or by triggers do not change
                        // the returned ID. The CONVERT to bigint is required: scope_identity()
                        // yields numeric, which would arrive as a boxed decimal and make the
                        // (long) unbox below throw.
                        sqlCmd.CommandText = @"INSERT INTO [dbo].[SpfRegE113]
					(
						[dbo].[SpfRegE113].[ID_PAI],
						[dbo].[SpfRegE113].[LINHA],
						[dbo].[SpfRegE113].[HASH],
						[dbo].[SpfRegE113].[REG],
						[dbo].[SpfRegE113].[COD_PART],
						[dbo].[SpfRegE113].[COD_MOD],
						[dbo].[SpfRegE113].[SER],
						[dbo].[SpfRegE113].[SUB],
						[dbo].[SpfRegE113].[NUM_DOC],
						[dbo].[SpfRegE113].[DT_DOC],
						[dbo].[SpfRegE113].[COD_ITEM],
						[dbo].[SpfRegE113].[VL_AJ_ITEM],
						[dbo].[SpfRegE113].[CHV_DOCE]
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
						@p_DT_DOC,
						@p_COD_ITEM,
						@p_VL_AJ_ITEM,
						@p_CHV_DOCE
					);
					SELECT CONVERT(bigint, scope_identity())";

                        sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE113.ID_PAI;
                        sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE113.LINHA;
                        sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE113.HASH;
                        // Parameter sizes mirror the NVARCHAR widths documented on the model
                        // properties. Null strings are sent as DBNull so the column stores NULL.
                        sqlCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object)_SpfRegE113.REG ?? DBNull.Value;
                        sqlCmd.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 60).Value = (object)_SpfRegE113.COD_PART ?? DBNull.Value;
                        sqlCmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value = (object)_SpfRegE113.COD_MOD ?? DBNull.Value;
                        sqlCmd.Parameters.Add("@p_SER", SqlDbType.NVarChar, 4).Value = (object)_SpfRegE113.SER ?? DBNull.Value;
                        sqlCmd.Parameters.Add("@p_SUB", SqlDbType.NVarChar, 3).Value = (object)_SpfRegE113.SUB ?? DBNull.Value;
                        sqlCmd.Parameters.Add("@p_NUM_DOC", SqlDbType.NVarChar, 9).Value = (object)_SpfRegE113.NUM_DOC ?? DBNull.Value;
                        // SQL datetime accepts dates from 1753 to 9999. A date outside that range,
                        // DateTime.MinValue included, makes the command fail and surfaces as the
                        // wrapped exception below.
                        sqlCmd.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = !_SpfRegE113.DT_DOC.HasValue ? DBNull.Value : (object)_SpfRegE113.DT_DOC;
                        sqlCmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (object)_SpfRegE113.COD_ITEM ?? DBNull.Value;
                        sqlCmd.Parameters.Add("@p_VL_AJ_ITEM", SqlDbType.Decimal).Value = !_SpfRegE113.VL_AJ_ITEM.HasValue ? DBNull.Value : (object)_SpfRegE113.VL_AJ_ITEM;
                        sqlCmd.Parameters.Add("@p_CHV_DOCE", SqlDbType.NVarChar, 44).Value = (object)_SpfRegE113.CHV_DOCE ?? DBNull.Value;

                        Object returnObj = sqlCmd.ExecuteScalar();
                        // Unboxing demands an exact long. This holds only because the query
                        // converts the identity to bigint.
                        return (long)returnObj;
                    }
                    catch (Exception e)
                    {
                        // Only the message of the original exception is kept. Its type, inner
                        // exception and stack trace do not reach callers.
                        throw new System.Exception("[dbo].[SpfRegE113]DAL - Falha na inclusão no banco. \n" + e.Message);
                    }
                }
            }
        } // public static long Incluir(SpfRegE113 _SpfRegE113)
        /// <summary>
        /// Método estático que executa um [SELECT] na tabela [dbo].[SpfRegE113] com um filtro do campo [ID]
        /// </summary>
        /// <param name="SpfRegE113ID">Referência ao valor de pesquisa no campo [ID]</param>
        /// <returns>Retorna a instancia da classe SpfRegE113, nulo caso não encontre nenhum registro</returns>
        public static SpfRegE113 Ler(long SpfRegE113ID)
        {
            SpfRegE113 returnCli = new SpfRegE113();
            DataSet returnResult = new DataSet();
            using (var conLocal = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = conLocal;
                    sqlCmd.Connection.Open();
                    // ID is the IDENTITY key, so at most one row matches and TOP 1 does not change
                    // the result.
                    sqlCmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegE113] WHERE [dbo].[SpfRegE113].[ID] = @p_ID";
                    sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE113ID;

                    SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCmd);
                    sqlAdapter.Fill(returnResult);
                    sqlCmd.Connection.Close();

                    // No match gives null, not the empty instance created above.
                    if (returnResult.Tables[0].Rows.Count == 0) return null;

                    returnCli = ParseSpfRegE113(returnResult.Tables[0].Rows[0]);
                    return returnCli;
                }
            }
        } // public static SpfRegE113 Ler(long SpfRegE113ID)
        /// <summary>
        /// Método estático que executa um [UPDATE] na tabela [dbo].[SpfRegE113]
        /// <para>O método [UPDATE] identifica o regitro na tabela, chamando o método "Ler"</para>
        /// </summary>
        /// <param name="_SpfRegE113">Referência à classe SpfRegE113, contendo os dados a serem alterados</param>
        /// <returns>Retorna "true" para alteração bem sucedida</returns>
        /// <exception cref="System.Exception"></exception>
        public static bool Alterar(SpfRegE113 _SpfRegE113)
        {
            // A missing ID returns false without issuing the UPDATE. The row can still vanish
            // between this check and the UPDATE; ExecuteNonQuery then reports 0 rows and the
            // method also returns false.
            if (Ler(_SpfRegE113.ID) != null)
            {
                using (var conLocal = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = conLocal;
                        sqlCmd.Connection.Open();
                        try
                        {
                            sqlCmd.CommandText = @"UPDATE [dbo].[SpfRegE113]
					SET
						[dbo].[SpfRegE113].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE113].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE113].[HASH] = @p_HASH,
						[dbo].[SpfRegE113].[REG] = @p_REG,
						[dbo].[SpfRegE113].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegE113].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegE113].[SER] = @p_SER,
						[dbo].[SpfRegE113].[SUB] = @p_SUB,
						[dbo].[SpfRegE113].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegE113].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegE113].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegE113].[VL_AJ_ITEM] = @p_VL_AJ_ITEM,
						[dbo].[SpfRegE113].[CHV_DOCE] = @p_CHV_DOCE
					WHERE [dbo].[SpfRegE113].[ID] = @p_ID";

                            sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE113.ID;
                            sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE113.ID_PAI;
                            sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE113.LINHA;
                            sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE113.HASH;
                            sqlCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object)_SpfRegE113.REG ?? DBNull.Value;
                            sqlCmd.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 60).Value = (object)_SpfRegE113.COD_PART ?? DBNull.Value;
                            sqlCmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value = (object)_SpfRegE113.COD_MOD ?? DBNull.Value;
                            sqlCmd.Parameters.Add("@p_SER", SqlDbType.NVarChar, 4).Value = (object)_SpfRegE113.SER ?? DBNull.Value;
                            sqlCmd.Parameters.Add("@p_SUB", SqlDbType.NVarChar, 3).Value = (object)_SpfRegE113.SUB ?? DBNull.Value;
                            sqlCmd.Parameters.Add("@p_NUM_DOC", SqlDbType.NVarChar, 9).Value = (object)_SpfRegE113.NUM_DOC ?? DBNull.Value;
                            sqlCmd.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = !_SpfRegE113.DT_DOC.HasValue ? DBNull.Value : (object)_SpfRegE113.DT_DOC;
                            sqlCmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (object)_SpfRegE113.COD_ITEM ?? DBNull.Value;
                            sqlCmd.Parameters.Add("@p_VL_AJ_ITEM", SqlDbType.Decimal).Value = !_SpfRegE113.VL_AJ_ITEM.HasValue ? DBNull.Value : (object)_SpfRegE113.VL_AJ_ITEM;
                            sqlCmd.Parameters.Add("@p_CHV_DOCE", SqlDbType.NVarChar, 44).Value = (object)_SpfRegE113.CHV_DOCE ?? DBNull.Value;

                            var resultOK = sqlCmd.ExecuteNonQuery();

                            // True only when exactly one row changed. ID is the IDENTITY key, so 0
                            // means the row no longer exists.
                            return resultOK == 1;
                        }
                        catch (Exception e)
                        {
                            throw new System.Exception("[dbo].[SpfRegE113]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        } // public static bool Alterar(SpfRegE113 _SpfRegE113)

        /// <summary>
        /// Método estático que executa um [DELETE] na tabela [dbo].[SpfRegE113]
        /// </summary>
        /// <param name="SpfRegE113ID">Referência ao valor de pesquisa no campo [ID]</param>
        /// <returns>Retorna "true" para alteração bem sucedida</returns>
        /// <exception cref="System.Exception"></exception>
        public static bool Excluir(long SpfRegE113ID)
        {
            // Same rule as Alterar: an absent ID returns false. A delete by someone else after the
            // check yields 0 rows and also returns false.
            SpfRegE113 este = Ler(SpfRegE113ID);
            if (este != null)
            {
                using (var conLocal = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = conLocal;
                        sqlCmd.Connection.Open();
                        try
                        {
                            sqlCmd.CommandText = @"DELETE FROM [dbo].[SpfRegE113] WHERE [dbo].[SpfRegE113].[ID] = @p_ID";
                            sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE113ID;

                            var resultOK = sqlCmd.ExecuteNonQuery();
                            sqlCmd.Connection.Close();

                            return resultOK == 1;
                        }
                        catch (Exception e)
                        {
                            throw new System.Exception("[dbo].[SpfRegE113]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        } // public static bool Excluir(long SpfRegE113ID)
        /// <summary>
        /// Método estático que executa um [SELECT] na tabela [dbo].[SpfRegE113], sem filtros
        /// </summary>
        /// <param name="whereOrder">Referência ao texto de clausula Where</param>
        /// <returns></returns>
        public static List<SpfRegE113> LerTodos(string whereOrder = null)
        {
            var returnLista = new List<SpfRegE113>();
            DataSet returnResult = new DataSet();
            using (var conLocal = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = conLocal;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = @"SELECT * FROM [dbo].[SpfRegE113]";
                    // whereOrder is appended verbatim after a space, so it must carry its own
                    // WHERE and/or ORDER BY keywords. Null returns every row in the table.
                    if (whereOrder != null) sqlCmd.CommandText += $@" {whereOrder}";

                    SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCmd);
                    sqlAdapter.Fill(returnResult);
                    sqlCmd.Connection.Close();

                    foreach (DataRow row in returnResult.Tables[0].Rows)
                    {
                        returnLista.Add(ParseSpfRegE113(row));
                    }
                    return returnLista;
                }
            }
        } // public static List<SpfRegE113> LerTodos(string whereOrder = null)
        /// <summary>
        /// Método estático que executa um [SELECT COUNT(*)] na tabela [dbo].[SpfRegE113], sem filtros
        /// </summary>
        /// <returns>(int) Resultado do [SELECT COUNT(*)]</returns>
        public static int LerCount()
        {
            using (var conLocal = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = conLocal;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegE113]";
                    // COUNT(*) returns SQL int, which matches the (int) unbox. A count beyond the
                    // int range raises an arithmetic overflow error in SQL Server.
                    int _count = (int)sqlCmd.ExecuteScalar();
                    sqlCmd.Connection.Close();
                    return _count;
                }
            }
        } // public static int LerCount()
    } // public class SpfRegE113DAL
} // namespace Persistencia.Calnelio.SpedFiscal

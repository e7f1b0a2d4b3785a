/*
 * Stores and validates tax adjustments in MVImpostosAjustes, each identified by a tax sequence
 * (SeqMVImposto) and an adjustment code (CodAjFiscal). Every public database method opens and
 * disposes its own connection. Incluir, Alterar and Excluir first call VerSeExiste on a separate
 * connection to decide whether to go ahead. Incluir and Alterar share Parametrizar, which also
 * moves the date to the first day of its month. The Consistir methods join field messages into one
 * string that is empty when every check passes, and GetCombo returns the adjustments of a whole
 * note as a DataSet.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Fiscal;
using Persistencia.Fiscal;

namespace Persistencia.Cadastro
{
    public class MVImpostoAjusteDAL
    {
        /// <summary>
        /// Fills local in place from the row with its key pair and returns an empty string. When no
        /// row matches, it returns a message naming both keys.
        /// </summary>
        public static string Ler(MVImpostoAjuste local)
        {
            //verifico se o registro existe
            string strRetorno = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    //assembleia da SQL
                    string strSQL = "";
                    strSQL += "Select top 1 ";
                    strSQL += " SeqMVImposto, ";
                    strSQL += " CodAjFiscal, ";
                    strSQL += " Data, ";
                    strSQL += " DescricaoCompl, ";
                    strSQL += " Base, ";
                    strSQL += " Aliquota, ";
                    strSQL += " Valor, ";
                    strSQL += " Outros, ";
                    strSQL += " CodObs, ";
                    strSQL += " BaseRet, ";
                    strSQL += " AliquotaRet, ";
                    strSQL += " ValorRet ";
                    strSQL += "From MVImpostosAjustes ";
                    strSQL += "Where SeqMVImposto = @SeqMVImposto ";
                    strSQL += "and   CodAjFiscal = @CodAjFiscal ";
                    command.CommandText = strSQL;
                    // The command is newly created, so these parameters can be added without
                    // clearing first.
                    command.Parameters.Add(new SqlParameter("@SeqMVImposto", local.SeqMVImposto));
                    command.Parameters.Add(new SqlParameter("@CodAjFiscal", local.CodAjFiscal));
                    bool existe = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            existe = true;
                            //pego os atributos
                            local.SeqMVImposto = int.Parse(reader["SeqMVImposto"].ToString());
                            local.CodAjFiscal = reader["CodAjFiscal"].ToString();
                            // Each value is converted through its string form. A NULL column
                            // becomes an empty string, so Parse throws and the catch rethrows it
                            // with the read-failure prefix.
                            local.Data = DateTime.Parse(reader["Data"].ToString());
                            local.Descricao = reader["DescricaoCompl"].ToString();
                            local.VrBase = decimal.Parse(reader["Base"].ToString());
                            local.Aliquota = decimal.Parse(reader["Aliquota"].ToString());
                            local.Valor = decimal.Parse(reader["Valor"].ToString());
                            local.VrOutros = decimal.Parse(reader["Outros"].ToString());
                            local.CodObs = reader["CodObs"].ToString();

                            local.VrBaseRet = decimal.Parse(reader["BaseRet"].ToString());
                            local.AliquotaRet= decimal.Parse(reader["AliquotaRet"].ToString());
                            local.ValorRet = decimal.Parse(reader["ValorRet"].ToString());
                        }
                    }
                    // The flag stays false only when nothing matches the key pair, which is the
                    // only way this method returns a non-empty string.
                    if (!existe)
                    {
                        strRetorno = "Não existe Ajuste de Imposto:" + local.SeqMVImposto.ToString() + "/" + local.CodAjFiscal;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("MVImpostoAjusteDAL - Falha na leitura . \n" + ex.Message);
                }
                return strRetorno;
            }
        }

        /// <summary>
        /// Throws when the key pair already exists. Alterar and Excluir differ: they return "Não
        /// existe." for the opposite case. A successful insert returns an empty string.
        /// </summary>
        public static string Incluir(MVImpostoAjuste local)
        {
            //primeiro ve se pode
            if (VerSeExiste(local) > 0)
                throw new Exception("MVImpostoAjusteDAL - Já existe.");

            //inicia as classes para inserir no bd
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        // Columns and placeholders are listed in the same order, and Parametrizar
                        // supplies all twelve values.
                        string strSQL = "insert into MVImpostosAjustes(SeqMVImposto, CodAjFiscal, Data, DescricaoCompl, Base, Aliquota, Valor, Outros, CodObs, BaseRet, AliquotaRet, ValorRet) Values (@SeqMVImposto, @CodAjFiscal, @Data, @DescricaoCompl, @Base, @Aliquota, @Valor, @Outros, @CodObs, @BaseRet, @AliquotaRet, @ValorRet)";
                        command.CommandText = strSQL;
                        //parametros
                        Parametrizar(command, local);
                        command.ExecuteNonQuery();
                        // The log key joins both keys with a slash. For example, tax 15 with code
                        // X01 is logged as "15/X01".
                        LoggDAL.Incluir("MVImpostoAjuste", local.SeqMVImposto.ToString() + "/" + local.CodAjFiscal, "INCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVImpostoAjuste - Falha na inclusão. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Rewrites every non-key column of an existing adjustment, and the key pair only selects
        /// the row. If the row is missing, it returns "Não existe." and opens no further
        /// connection.
        /// </summary>
        public static string Alterar (MVImpostoAjuste local)
        {
            //inicia a retorno
            string strRetorno = "";
            //primeiro ve se pode
            if (VerSeExiste(local) == 0) return "Não existe.";

            //inicia as classes para atualizar no bd
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        // Only non-key columns are set. Parametrizar also supplies the two key
                        // values for the where clause, and Data is saved as the first day of its
                        // month.
                        string strSQL = " update MVImpostosAjustes set " +
                            " Data = @Data, " +
                            "DescricaoCompl = @DescricaoCompl, " +
                            " Base = @Base, " +
                            " Aliquota = @Aliquota, " +
                            " Valor = @Valor, " +
                            " Outros = @Outros, " +
                            " CodObs = @CodObs, " +
                            " BaseRet = @BaseRet, " +
                            " AliquotaRet = @AliquotaRet, " +
                            " ValorRet = @ValorRet " +
                            " where SeqMVImposto = @SeqMVImposto " +
                            " and CodAjFiscal = @CodAjFiscal ";
                        command.CommandText = strSQL;
                        command.Connection = conn;
                        //parametros
                        Parametrizar(command, local);
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("MVImpostoAjuste", local.SeqMVImposto.ToString() + "/" + local.CodAjFiscal, "ALTE", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVImpostoAjusteDAL- Falha na alteração. \n" + ex.Message);
                    }
                    return strRetorno;
                }
            }//fim using
        }

        /// <summary>
        /// Deletes one adjustment by its key pair. Returns "Não existe." when VerSeExiste counts
        /// zero, otherwise an empty string after logging.
        /// </summary>
        public static string Excluir (MVImpostoAjuste local)
        {
            string strRetorno = "";
            if (VerSeExiste(local) == 0) return "Não existe.";

            //inicia as classes para atualizar no bd
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        string strSQL = "Delete " +
                                        "from MVImpostosAjustes " +
                                        " Where SeqMVImposto = @SeqMVImposto " +
                                        " and   CodAjFiscal = @CodAjFiscal ";
                        command.CommandText = strSQL;
                        //parametros
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@SeqMVImposto", local.SeqMVImposto));
                        command.Parameters.Add(new SqlParameter("@CodAjFiscal", local.CodAjFiscal));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("MVImpostoAjuste", local.SeqMVImposto.ToString() + "/" + local.CodAjFiscal, "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVImpostoAjusteDAL - Falha na exclusão. \n" + ex.Message);
                    }
                    return strRetorno;
                }
            }
        }

        /// <summary>
        /// Deletes every adjustment of every tax of every item of note seqNota. A note with no
        /// items or taxes deletes nothing but still writes a log entry.
        /// </summary>
        public static string ExcluirTodosAjustes(long seqNota)
        {
            string strRetorno = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                        // The subquery goes from the note to its items and then to each item's
                        // taxes, and collects the tax Seq values that adjustments refer to.
                        string strSQL = "delete from MVIMPOSTOSAJUSTES " +
                                        "where SeqMVImposto in ( select  MVIMPOSTOS.SEQ from mv " +
                                        "inner join mvitens on mv.seq = MVItens.SeqNota " +
                                        "inner join MVImpostos on MVImpostos.SeqItem = MVItens.Seq " +
                                        "where mv.seq = @SeqNota ) ";
                        command.CommandText = strSQL;
                        //parametros
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@SeqNota", seqNota));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("MVImpostosAjustes", seqNota.ToString(), "EXCL", "");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("MVImpostoAjusteDAL - Falha na exclusão. \n" + ex.Message);
                    }
                    return strRetorno;
                }
            }
        }

        /// <summary>
        /// Runs every field check and joins their messages, so the caller sees all problems at
        /// once. The retained fields reuse the base, rate and value checks, which is why those
        /// messages mention "Ret".
        /// </summary>
        public static string Consistir(MVImpostoAjuste local)
        {
            string strRetorno = "";
            strRetorno += ConsistirMVImposto(local.SeqMVImposto);
            strRetorno += ConsistirCodAjFiscal(local.CodAjFiscal);
            strRetorno += ConsistirCodObs(local.CodObs);
            strRetorno += ConsistirVrBase(local.VrBase.ToString());
            strRetorno += ConsistirAliquota(local.Aliquota.ToString());
            strRetorno += ConsistirValor(local.Valor.ToString());
            strRetorno += ConsistirVrOutro(local.VrOutros.ToString());
            strRetorno += ConsistirVrBase(local.VrBaseRet.ToString());
            strRetorno += ConsistirAliquota(local.AliquotaRet.ToString());
            strRetorno += ConsistirValor(local.ValorRet.ToString());
            return strRetorno;
        }

        /// <summary>
        /// Returns a message when no MVImpostos row has this Seq. ExisteMVImposto opens a
        /// connection for each call.
        /// </summary>
        public static string ConsistirMVImposto(long seqMVImposto)
        {
            string strRetorno = "";
            //ver se existe
            if (!ExisteMVImposto(seqMVImposto))
            {
                strRetorno = "Imposto de nota não existe. " + seqMVImposto.ToString() + Environment.NewLine;
            }
            return strRetorno;
        }

        /// <summary>
        /// The code is valid only when LFCodAjDocFiscalDAL.Ler returns true for it. The lookup
        /// object is not used after that.
        /// </summary>
        public static string ConsistirCodAjFiscal(string x)
        {
            string strRetorno = "";
            //cod de ajuste de doc fiscais
            LFCodAjDocFiscal codAjDocFiscal = new LFCodAjDocFiscal();
            codAjDocFiscal.Codigo = x;
            if (!LFCodAjDocFiscalDAL.Ler(codAjDocFiscal))
                strRetorno = "Código de ajuste do doc fiscal não existe. " + x + Environment.NewLine;
            return strRetorno;
        }

        /// <summary>
        /// Looks up the observation code with LFTextoDAL.Ler and adds a message when that returns
        /// false.
        /// </summary>
        public static string ConsistirCodObs(string x)
        {
            string strRetorno = "";
            LFTexto codAjDocFiscal = new LFTexto();
            codAjDocFiscal.Codigo = x;
            if (!LFTextoDAL.Ler(codAjDocFiscal))
                strRetorno = "Código de ajuste do doc fiscal não existe. " + x + Environment.NewLine;
            return strRetorno;
        }

        /// <summary>
        /// Any non-empty reply from ConsistirNum is replaced by this field's own message plus the
        /// given text. The same arguments 2, 0 and 999999999 are used by ConsistirValor and
        /// ConsistirVrOutro.
        /// </summary>
        public static string ConsistirVrBase(string x)
        {
            string strRetorno = Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999);
            if (!strRetorno.Equals(""))
                strRetorno = "Base de cálculo do ajuste ou Ret inválida. " + x + Environment.NewLine;
            return strRetorno;
        }

        /// <summary>
        /// Rates are checked with an upper argument of 999 instead of the 999999999 used for
        /// amounts.
        /// </summary>
        public static string ConsistirAliquota(string x)
        {
            string strRetorno = Modelo._Util.Util.ConsistirNum(x, 2, 0, 999);
            if (!strRetorno.Equals(""))
                strRetorno = "Alíquota do ajuste ou Ret inválida. " + x + Environment.NewLine;
            return strRetorno;
        }

        public static string ConsistirValor(string x)
        {
            string strRetorno = Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999);
            if (!strRetorno.Equals(""))
                strRetorno = "Valor do ajuste ou Ret inválido. " + x + Environment.NewLine;
            return strRetorno;
        }

        public static string ConsistirVrOutro(string x)
        {
            string strRetorno = Modelo._Util.Util.ConsistirNum(x, 2, 0, 999999999);
            if (!strRetorno.Equals(""))
                strRetorno = "Valor Outro ajuste inválido. " + x + Environment.NewLine;
            return strRetorno;
        }

        /// <summary>
        /// Returns true when the query returns at least one row. The result starts as true and
        /// becomes false only after the reader ends without a row.
        /// </summary>
        public static bool ExisteMVImposto(long seqMvImposto)
        {
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    //assembleia da SQL
                    string strSQL = "";
                    strSQL += "  select ";
                    strSQL += "  MVImpostos.Seq ";
                    strSQL += "  from MVImpostos ";
                    strSQL += "  where MVImpostos.Seq = @Seq ";
                    command.CommandText = strSQL;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Seq", seqMvImposto));
                    bool id = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            id = true;
                        }
                        if (!id)
                        {   
                            existe = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("MVImpostoAjuste - Falha na leitura para ver se existe de imposto de item de nota.\n" + ex.Message);
                }
                return existe;
            }
        }//fim função

        /// <summary>
        /// Returns how many rows have this key pair, where 0 means absent. Callers only compare the
        /// count with 0.
        /// </summary>
        public static int VerSeExiste(MVImpostoAjuste local)
        {
            //verifico se o registro existe
            int strRetorno = 0;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    //assembleia da SQL
                    string strSQL = "";
                    strSQL += "select count(*) ";
                    strSQL += "From MVImpostosAjustes ";
                    strSQL += "Where SeqMVImposto = @SeqMVImposto ";
                    strSQL += "and   CodAjFiscal = @CodAjFiscal ";
                    command.CommandText = strSQL;
                    command.Parameters.Add(new SqlParameter("@SeqMVImposto", local.SeqMVImposto));
                    command.Parameters.Add(new SqlParameter("@CodAjFiscal", local.CodAjFiscal));
                    // SQL Server returns count(*) as int, which is why this direct cast works.
                    strRetorno = (int)command.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    throw new Exception("MVImpostoAjuste - Falha de Verificação de existencia de MVImpostoAjuste.\n" + ex.Message);
                }
                return strRetorno;
            }
        }

        //aqui faz o parametros de Insert e Update
        private static void Parametrizar(SqlCommand command, MVImpostoAjuste aj)
        {
            // This changes aj itself: a Data of 15 March becomes 1 March, and the caller's object
            // keeps that value after the call. Parameters are added without clearing, so the
            // command must not already have them.
            aj.Data = new DateTime(aj.Data.Year, aj.Data.Month, 1);
            command.Parameters.Add(new SqlParameter("@SeqMvImposto", aj.SeqMVImposto));
            command.Parameters.Add(new SqlParameter("@CodAjFiscal", aj.CodAjFiscal));
            command.Parameters.Add(new SqlParameter("@Data", aj.Data));
            command.Parameters.Add(new SqlParameter("@DescricaoCompl", aj.Descricao));
            command.Parameters.Add(new SqlParameter("@Base", aj.VrBase));
            command.Parameters.Add(new SqlParameter("@Aliquota", aj.Aliquota));
            command.Parameters.Add(new SqlParameter("@Valor", aj.Valor));
            command.Parameters.Add(new SqlParameter("@Outros", aj.VrOutros));
            command.Parameters.Add(new SqlParameter("@CodObs", aj.CodObs));
            command.Parameters.Add(new SqlParameter("@BaseRet", aj.VrBaseRet));
            command.Parameters.Add(new SqlParameter("@AliquotaRet", aj.AliquotaRet));
            command.Parameters.Add(new SqlParameter("@ValorRet", aj.ValorRet));
        }

        /// <summary>
        /// Lists each tax adjustment of note idNota together with the item and tax it belongs to.
        /// The inner join to MVImpostosAjustes leaves out items and taxes that have no adjustment.
        /// Coalesce replaces NULL columns in matched rows with '' or 0, while CodObs is returned as
        /// stored.
        /// </summary>
        public static System.Data.DataSet GetCombo(int idNota)
        {
            string strSql = "Select Mvi.Item, " +
                "Mvi.Produto, " +
                "Mvi.Nome, " +
                "Mvimp.Imposto, " +
                "Coalesce(Mviaj.CodAjFiscal, '') as CodAjFiscal, " +
                "Coalesce(Mviaj.Base, 0) as VrBase, " +
                "Coalesce(Mviaj.Aliquota, 0) as Aliquota, " +
                "Coalesce(Mviaj.Valor, 0) as VrImposto," +
                "Coalesce(Mviaj.Outros, 0) as VrOutro, " +
                "Coalesce(Mviaj.DescricaoCompl, '') as Descricao, " +
                "Mviaj.CodObs, " +
                "Coalesce(Mviaj.BaseRet, 0) as VrBaseRet, " +
                "Coalesce(Mviaj.AliquotaRet, 0) as AliquotaRet, " +
                "Coalesce(Mviaj.ValorRet, 0) as VrImpostoRet " +
                "from Mv " +
                "inner join mvitens Mvi on Mv.seq = Mvi.SeqNota " +
                "inner join MVImpostos Mvimp on Mvimp.SeqItem = Mvi.Seq " +
                "inner join MVImpostosAjustes Mviaj on Mviaj.SeqMVImposto = Mvimp.Seq " +
                "where Mv.Seq = '" + idNota.ToString() + "'";   
            // The DataSet created here is passed with the query to PesquisaDAL.Pesquisar, and the
            // same object is returned.
            var ds = new System.Data.DataSet();
            PesquisaDAL.Pesquisar(strSql, ds, null);   
            return ds;
        }

    }//fim class
}//fim namespace

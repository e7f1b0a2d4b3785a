/*
 * Provides SQL Server access and validation for the CST table, whose rows are keyed by Imposto,
 * EntSai and Codigo. Each database method opens its own connection from RegraNegocio.Conexao and
 * rethrows any failure as a new Exception that keeps only the original message. Incluir and
 * Alterar first run Consistir, which joins the messages from the ConsistirX checks. They then
 * check the key with Existe, write the row and finally log the action through LoggDAL. Ler fills a
 * CST object in place and then loads its linked fiscal rule. The Get methods only build or run
 * read-only listing queries.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Classe de acesso a dados: CST
    /// </summary>
    public class CSTDAL
    {
        /// <summary>
        /// CSTRead
        /// </summary>
        public static string Ler(CST cst)
        {
            // An empty string here is what Ler returns only if RegraFiscalDAL.Ler is never
            // reached; the other paths overwrite it.
            string strRetorno = "";
            string codImposto = cst.CodImposto;
            string entSai = cst.EntSai;
            string codigo = cst.Codigo;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {

                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // The two CASE columns turn the stored flags into labels. Any EntSai other
                    // than 'E' reads as 'Saída', and any Tributado other than 'S' reads as 'Não'.
                    command.CommandText = @"select top 1  
    Imposto, 
    EntSai, 
    case 
      when EntSai = 'E' then 'Entrada' 
      else 'Saída' 
    end as EntSaiNome , 
    Codigo,  
    Descricao, 
    ContraPartida, 
    Tributado, 
    case 
      when Tributado = 'S' then 'Sim' 
      else 'Não' 
    end as TributadoNome,  
    Validade,
    RegraFiscal
 from CST 
where Imposto = @Imposto 
  and EntSai = @EntSai 
  and Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Imposto", cst.CodImposto));
                    command.Parameters.Add(new SqlParameter("@EntSai", cst.EntSai));
                    command.Parameters.Add(new SqlParameter("@Codigo", cst.Codigo));

                    // This flag separates "no row matched" from "row read", because the reader
                    // loop gives no count by itself.
                    var _achou = false;
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        // The key fields are set back to the values captured on entry before any
                        // row is read. When nothing matches, the message built below uses exactly
                        // the key the caller asked for.
                        cst.Codigo = codigo;
                        cst.EntSai = entSai;
                        cst.CodImposto = codImposto;

                        // With "top 1" the loop runs at most once. It overwrites the key fields
                        // with the trimmed database values and fills the descriptive fields and
                        // labels.
                        while (dr.Read())
                        {
                            _achou = true;
                            cst.CodImposto = dr["Imposto"].ToString().Trim();
                            cst.EntSai = dr["EntSai"].ToString().Trim();
                            cst.EntSaiNome = dr["EntSaiNome"].ToString().Trim();
                            cst.Codigo = dr["Codigo"].ToString().Trim();
                            cst.Descricao = dr["Descricao"].ToString().Trim();
                            cst.ContraPartida =  dr["ContraPartida"].ToString().Trim();     
                            cst.Tributado = dr["Tributado"].ToString().Trim();
                            cst.TributadoNome = dr["TributadoNome"].ToString().Trim();
                            // Validade goes through ToString and Convert.ToDateTime. A database
                            // null becomes an empty string, which Convert.ToDateTime rejects, so
                            // the read ends in the wrapped exception below.
                            cst.Validade = Convert.ToDateTime(dr["Validade"].ToString());
                            // Only the code of the linked fiscal rule is set here. cst.RegraFiscal
                            // must already be an object, because Ler does not create it.
                            cst.RegraFiscal.Codigo = dr["RegraFiscal"].ToString().Trim();
                        }
                    }

                    if (_achou == false)
                    {
                        // Example: code "10", direction "E" and tax "ICMS" give "Não existe CST 10
                        // E ICMS".
                        strRetorno = "Não existe CST " + cst.Codigo + " " + cst.EntSai + " " + cst.CodImposto;
                    }
                    
                    if (_achou)
                    {
                        // On a match, the caller gets the string that RegraFiscalDAL.Ler returns
                        // for the linked rule, not an empty string from this method.
                        strRetorno = RegraFiscalDAL.Ler(cst.RegraFiscal);
                    }

                }
                catch (Exception exc)
                {
                    // Every failure, including a bad Validade or a null RegraFiscal, is reported
                    // as this one message type. The inner exception object is not kept.
                    throw new Exception("CSTDAL - Falha na leitura de cst. "
                                        + "\n" + exc.Message);
                }

            return strRetorno;

            }

        }//fim Ler()

        /// <summary>
        /// CST Exite ? (CodImposto, Fato, CodCST)
        /// </summary>
        /// <param name="codImposto"></param>
        /// <param name="fato"></param>
        /// <param name="codCST"></param>
        /// <returns></returns>
        public static bool Existe(string codImposto, string fato, string codCST)
        {
            // Starts at true and only becomes false when the count is zero, so any count of one or
            // more means the row exists.
            bool existe = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    command.CommandText = "select count(*) from CST where Imposto = @Imposto and EntSai = @EntSai and Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Imposto", codImposto));
                    // Only the first character of fato is compared with EntSai. Both "SAI" and "S"
                    // become "S". An empty or null fato throws inside the try and comes back as
                    // the wrapped exception.
                    command.Parameters.Add(new SqlParameter("@EntSai", fato.Substring(0,1)));
                    command.Parameters.Add(new SqlParameter("@Codigo", codCST));

                    // count(*) comes back from SQL Server as int, so the direct cast matches the
                    // scalar type.
                    int conta = (int)command.ExecuteScalar();
                    if (conta == 0)
                    {
                        existe = false;
                    }

                }
                catch (Exception exc)
                {
                    throw new Exception("CSTDAL - Falha em ver se existe (1) de cst. "
                                        + "\n" + exc.Message);
                }

                return existe;
            } 
        }//fim Existe()

         /// <summary>
        /// CST Exite ? (CodImposto, CodCST)
        /// </summary>
        /// <param name="codImposto"></param>
        /// <param name="codCST"></param>
        /// <returns></returns>
        public static bool Existe(string codImposto, string codCST)
        {
            // Ignores EntSai, so a code found under the tax in either direction counts.
            // ConsistirContraPartida relies on this overload.
            bool existe = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    command.CommandText = "select count(*) from CST where Imposto = @Imposto and Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Imposto", codImposto));
                    command.Parameters.Add(new SqlParameter("@Codigo", codCST));

                    int conta = (int)command.ExecuteScalar();
                    if (conta == 0)
                    {
                        existe = false;
                    }

                }
                catch (Exception exc)
                {
                    throw new Exception("CSTDAL - Falha em ver se existe (2) de cst. "
                                        + "\n" + exc.Message);
                }

                return existe;
            }
        }//fim Existe()


        /// <summary>
        /// CST Exite ? (CodCST)
        /// </summary>
        /// <param name="codCST"></param>
        /// <returns></returns>
        public static bool Existe(string codCST)
        {
            // Matches Codigo alone, across every tax and direction.
            bool existe = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    command.CommandText = "select count(*) from CST where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codCST));

                    int conta = (int)command.ExecuteScalar();
                    if (conta == 0)
                    {
                        existe = false;
                    }

                }
                catch (Exception exc)
                {
                    throw new Exception("CSTDAL - Falha em ver se existe (3) de cst. "
                                        + "\n" + exc.Message);
                }

                return existe;
            }
        }//fim Existe()

        /// <summary>
        /// CST - Inserir
        /// </summary>
        public static string Incluir(CST cst)
        {
            // Validation runs before any database write. A non-empty result carries every failed
            // check, one per line, in a single exception.
            string strRetorno = Consistir(cst);
            if (strRetorno != "")
            {
                throw new Exception("CSTDAL - Erros detectados." + "\n" + strRetorno);
            }

            // The duplicate check uses the full three-part key. The same Codigo can already exist
            // under another tax or direction without blocking the insert.
            if (Existe(cst.CodImposto, cst.EntSai, cst.Codigo))
            {
                throw new Exception("CSTDAL - Já existe a CST.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();

                        string strInsert = @"insert into CST  ( 
     Imposto, 
     EntSai, 
     Codigo, 
     Descricao, 
     ContraPartida,  
     Tributado, 
     Validade,
     RegraFiscal
) values ( 
     @Imposto,  
     @EntSai, 
     @Codigo, 
     @Descricao, 
     @ContraPartida, 
     @Tributado, 
     @Validade,
     @RegraFiscal
)";

                        cmd.CommandText = strInsert;

                        cmd.Parameters.Add(new SqlParameter("@Imposto", cst.CodImposto));
                        cmd.Parameters.Add(new SqlParameter("@EntSai", cst.EntSai));
                        cmd.Parameters.Add(new SqlParameter("@Codigo", cst.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", cst.Descricao));
                        cmd.Parameters.Add(new SqlParameter("@ContraPartida", cst.ContraPartida));
                        cmd.Parameters.Add(new SqlParameter("@Tributado", cst.Tributado));
                        cmd.Parameters.Add(new SqlParameter("@Validade", cst.Validade));
                        // Only the fiscal rule's code is stored. Consistir has already confirmed
                        // through RegraFiscalDAL.Existe that it exists.
                        cmd.Parameters.Add(new SqlParameter("@RegraFiscal", cst.RegraFiscal.Codigo));

                        cmd.ExecuteNonQuery();

                        // The log entry runs only after ExecuteNonQuery succeeds. It identifies
                        // the row by the space-joined key, for example "ICMS E 10".
                        LoggDAL.Incluir("CST", cst.CodImposto + " " + cst.EntSai + " " + cst.Codigo, "INCL", "");

                    }
                    catch (Exception exc)
                    {
                        throw new Exception("CSTDAL - Falha na inclusão na cst. " + "\n"
                                         + exc.Message);
                    }
                    
                    // An empty string means success. Every failure leaves this method as an
                    // exception.
                    return "";
                }
            }
        }//fim Incluir()
         

        /// <summary>
        /// CST - Alterar
        /// </summary>
        public static string Alterar(CST cst)
        {
            // Runs the same checks as Incluir, so an update cannot store a value that an insert
            // would reject.
            string msg = Consistir(cst);
            if (!msg.Equals(""))
            {
                throw new Exception("CSTDAL - Erros detectados." + "\n" + msg);
            }

            // The key must already exist, and the update below never changes Imposto, EntSai or
            // Codigo. To move a row to another key, delete it and insert it again.
            if (!Existe(cst.CodImposto, cst.EntSai, cst.Codigo))
            {
                throw new Exception("CSTDAL - Não existe a CST.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();

                        string strUpdate = @"update CST set 
   Descricao = @Descricao, 
   ContraPartida = @ContraPartida, 
   Tributado = @Tributado, 
   Validade = @Validade,
   RegraFiscal = @RegraFiscal
where Imposto = @Imposto 
  and EntSai  = @EntSai 
  and Codigo  = @Codigo ";

                        cmd.CommandText = strUpdate;
                        cmd.Connection = conn;

                        cmd.Parameters.Add(new SqlParameter("@Imposto", cst.CodImposto));
                        cmd.Parameters.Add(new SqlParameter("@EntSai", cst.EntSai));
                        cmd.Parameters.Add(new SqlParameter("@Codigo", cst.Codigo));
                        cmd.Parameters.Add(new SqlParameter("@Descricao", cst.Descricao));
                        cmd.Parameters.Add(new SqlParameter("@ContraPartida", cst.ContraPartida));
                        cmd.Parameters.Add(new SqlParameter("@Tributado", cst.Tributado));
                        cmd.Parameters.Add(new SqlParameter("@Validade", cst.Validade));
                        cmd.Parameters.Add(new SqlParameter("@RegraFiscal", cst.RegraFiscal.Codigo));

                        cmd.ExecuteNonQuery();

                        LoggDAL.Incluir("CST", cst.CodImposto + " " + cst.EntSai + " " + cst.Codigo, "ALTE", "");

                    }
                    catch (Exception exc)
                    {
                        throw new Exception("CSTDAL - Falha na alteração de cst. " + "\n"
                                         + exc.Message);
                    }
                    // msg is always empty at this point, because a non-empty one was thrown above.
                    return msg;
                }
            }
        }//fim Alterar()

        /// <summary>
        /// CST - Excluir
        /// </summary>
        public static string Excluir(CST local)
        {
            string msg = "";
            // No Consistir call here. Only the key has to match an existing row.
            if (!Existe(local.CodImposto, local.EntSai, local.Codigo))
            {
                throw new Exception("CSTDAL - Não existe a CST.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    // The connection opens outside the try, so a connection failure reaches the
                    // caller without the "Falha na exclusão" wrapper.
                    conn.Open();
                    try
                    {
                        string strDeleteFilial = @"delete from CST 
 where Imposto = @Imposto 
   and EntSai  = @EntSai 
   and Codigo  = @Codigo ";

                        cmd.CommandText = strDeleteFilial;

                        cmd.Parameters.Add(new SqlParameter("@Imposto", local.CodImposto));
                        cmd.Parameters.Add(new SqlParameter("@EntSai", local.EntSai));
                        cmd.Parameters.Add(new SqlParameter("@Codigo", local.Codigo));

                        cmd.ExecuteNonQuery();

                        // The log is written only after the delete runs, with action code "EXCL",
                        // matching "INCL" and "ALTE" in the other writers.
                        LoggDAL.Incluir("CST", local.CodImposto + " " + local.EntSai + " " + local.Codigo, "EXCL", "");

                    }
                    catch (Exception exc)
                    {
                        throw new Exception("CSTDAL - Falha na exclusão de cst. " + "\n"
                                         + exc.Message);
                    }
                    return msg;
                }
            }
        }//fim Excluir()

        /// <summary>
        /// CST - Criticar
        /// </summary>
        public static string Consistir(CST cst)
        {
            // Each check returns "" or one line ending in a newline, so the joined text is empty
            // only when every check passes. Example: code "12345" plus Tributado "X" gives two
            // lines.
            var strRetorno = "";

            strRetorno += ConsistirImposto(cst.CodImposto);
            strRetorno += ConsistirEntSai(cst.EntSai);
            strRetorno += ConsistirCodigo(cst.Codigo);
            strRetorno += ConsistirDescricao(cst.Descricao);
            // This check and the RegraFiscal check query the database, so Consistir is not a pure
            // in-memory check.
            strRetorno += ConsistirContraPartida(cst.ContraPartida, cst.CodImposto);
            strRetorno += ConsistirTributado(cst.Tributado);
            // Validade is passed as text from DateTime.ToString, so ConsistirData sees the date
            // formatted by the current culture.
            strRetorno += ConsistirValidade(cst.Validade.ToString());
            strRetorno += ConsistirRegraFiscal(cst.RegraFiscal.Codigo);

            return strRetorno;
        }//fim Consistir()

        /// <summary>
        /// CST - Criticar Imposto
        /// </summary>
        public static string ConsistirImposto(string x)
        {
            string strRetorno = "";

            // Util.ConsistirFaixa returns "" when x is among the allowed values in Imposto.Tipos.
            // Any other result counts as invalid.
            if (Util.ConsistirFaixa(x, Imposto.Tipos) != "")
                strRetorno = "Tipo de imposto inválido. " + x + Environment.NewLine;

            return strRetorno;
        }//fim ConsistirImposto()


        /// <summary>
        /// CST - Criticar Entrada ou Saida
        /// </summary>
        public static string ConsistirEntSai(string x)
        {
            string strRetorno = "";

            // Same range check, here against the values listed in CST.EntSaisValidos.
            if (!Util.ConsistirFaixa(x, CST.EntSaisValidos).Equals(""))
                strRetorno = "Se entrada ou saída inválido. " + x + Environment.NewLine;

            return strRetorno;
        }//fim ConsistirEntSai()

        /// <summary>
        /// CST - Criticar Código
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            var strRetorno = "";
            // After trimming, the code must have one to four digits. "0101" passes, while "12345"
            // and "1A" fail. A null code throws here instead of producing a message.
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9]{1,4}$)"))
            {
                strRetorno =  "Código inválido. " + codigo + Environment.NewLine;
            }
            return strRetorno;
        }//fim ConsistirCodigo() 

        /// <summary>
        /// CST - Criticar Descrição
        /// </summary>
        public static string ConsistirDescricao(string descricao)
        {
            string strRetorno = "";
            // The cleaned text, not the original, is both checked and echoed in the error message.
            descricao = descricao.LimparCaracteres();
            if (!Util.ConsistirAlfa(descricao, 99).Equals(""))
                strRetorno = "Descrição inválida. " + descricao + Environment.NewLine;

            return strRetorno;
        }//fim ConsistirDescricao()

        /// <summary>
        /// CST - Criticar ContraPartida
        /// </summary>
        public static string ConsistirContraPartida(string x, string imposto)
        {
            string strRetorno = "";
            // The format is one to three characters from digits and uppercase letters: "50" passes
            // and "ab" fails. The database lookup runs only when the format passes.
            if (!Regex.IsMatch(x.Trim(), @"(^[0-9A-Z]{1,3}$)"))
            {
                strRetorno = "Código de contrapartida inválido. " + x + " do imposto " + imposto + Environment.NewLine;
            }
            else
            {
                // The counterpart must exist as a CST code under the same tax in either direction,
                // through the two-argument Existe.
                if (!Existe(imposto, x))
                {
                    strRetorno = "Código de contrapartida não existe. " + x + " do imposto " + imposto + Environment.NewLine;
                }
            }

            return strRetorno;
        }
                
        /// <summary>
        /// CST - Criticar Tributado
        /// </summary>
        public static string ConsistirTributado(string x)
        {
            string strRetorno = "";

            // Accepts only the values listed in Imposto.SimNao.
            if (Util.ConsistirFaixa(x, Imposto.SimNao) != "")
                strRetorno = "Se tributado inválido. " + x + Environment.NewLine;

            return strRetorno;
        }//fim ConsistirTributado()
                
        /// <summary>
        /// CST - Criticar Validade
        /// </summary>
        public static string ConsistirValidade(string x)
        {
            string strRetorno = "";

            if (!Util.ConsistirData(x).Equals(""))
                strRetorno = "Data de Validade inválida. " + x + Environment.NewLine;

            return strRetorno;
        }//fim ConsistirValidade()

        /// <summary>
        /// CST - Criticar RegraFiscal
        /// </summary>
        public static string ConsistirRegraFiscal(string x)
        {
            string strRetorno = "";

            // A database lookup: the rule code must match an existing fiscal rule.
            if (!RegraFiscalDAL.Existe(x))
                strRetorno = "Regra fiscal inválida. " + x + Environment.NewLine;

            return strRetorno;
        }//fim ConsistirRegraFiscal()

        /// <summary>
        /// CST - Retorna um dataset para combo
        /// </summary>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet dataSet = new System.Data.DataSet();
            // Nome joins the right-trimmed code and description with a space, for example "10" and
            // "Descr" give "10 Descr". Codigo stays as the value column.
            PesquisaDAL.Pesquisar(" select " +
                                  "   RTRIM(Codigo) + ' ' + RTRIM(Descricao) as Nome, " +
                                  "   Codigo as Codigo " +
                                  " from CST " +
                                  " order by Codigo ", dataSet, null);

            return dataSet;
        }//fim GetCombo()

        /// <summary>
        /// CST - Retorna uma tabela para visualização
        /// </summary>
        public static DataTable GetTable()
        {
            DataSet dataSet = new DataSet();
            // The columns are right-trimmed for display, and the rows are ordered by tax first,
            // then code.
            PesquisaDAL.Pesquisar(" select " +
                                  "   RTRIM(Codigo) as Codigo, " +
                                  "   RTRIM(Descricao) as Nome, " +
                                  "   RTRIM(Imposto) as Imposto, " +
                                  "   EntSai as EntSai " +
                                  " from CST " +
                                  " order by Imposto, Codigo ", dataSet, null);

            // Uses the first table that PesquisaDAL.Pesquisar put into the DataSet.
            return dataSet.Tables[0];
        }//fim GetTable() 

        /// <summary>
        /// CST - Retorna um dataset para combo (imposto, fato)
        /// </summary>
        public static System.Data.DataSet GetCombo(string imposto, string fato)
        {
            // Only "SAI", "SIN" and "STF" select "S". Every other fato, including unknown values,
            // falls back to "E". A null fato throws at the first Equals.
            string f = "E";
            if (fato.Equals("SAI")) f = "S";
            if (fato.Equals("SIN")) f = "S";
            if (fato.Equals("STF")) f = "S";

            System.Data.DataSet dataSet = new System.Data.DataSet();
            PesquisaDAL.Pesquisar(" select " +
                                  "   RTRIM(Codigo) + ' ' + RTRIM(Descricao) as Nome, " +
                                  "   Codigo as Codigo " +
                                  " from CST " +
                                  "  where Imposto = '" + imposto.Trim().Replace("'", "''") + "' " +
                                  "    and EntSai = '" + f.Trim() + "' " +
                                  " order by Codigo ", dataSet, null);

            return dataSet;
        }//fim GetCombo()

        /// <summary>
        /// CST - Monta query
        /// </summary>
        public static string GetQuery()
        {
            // Returns SQL text without running it. Imposto is shown as a label ("II" becomes
            // "IImport", and any unlisted value shows as "ICMS"). The aliases reuse the raw column
            // names, so those columns hold the labels, not the stored codes.
            var sql = " select " +
                      " case " +
                      "   when Imposto = 'ICMS'    then 'ICMS' " +
                      "   when Imposto = 'IPI'     then 'IPI' " +
                      "   when Imposto = 'PIS'     then 'PIS' " +
                      "   when Imposto = 'COFINS'  then 'COFINS' " +
                      "   when Imposto = 'ISS'     then 'ISS' " +
                      "   when Imposto = 'II'      then 'IImport' " +
                      "   else 'ICMS' " +
                      " end as Imposto, " +
                      " case " +
                      "   when EntSai = 'E' then 'Entrada' " +
                      "   else 'Saída' " +
                      " end as EntSai, " +
                      " Codigo, Descricao, ContraPartida, " +
                      " case " +
                      "   when Tributado = 'S' then 'Sim' " +
                      "   else 'Não' " +
                      " end as Tributado, " +
                      "  Validade, " +
                      " RegraFiscal " +
                      "   from CST ";

            return sql;

        }//fim GetQuery()

    }
}

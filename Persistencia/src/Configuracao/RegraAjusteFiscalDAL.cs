/*
 * Stores, validates and matches fiscal adjustment rules in the RegrasAjustesFiscais table. Incluir
 * and Alterar first run Consistir, then Existe, then Parametrizar (which turns blank list fields
 * into "*"), and finally write a LoggDAL entry. Ler fills a caller-supplied object by Codigo, and
 * GetTable reuses Ler for every code in the table. Integrar copies a note's and item's attributes
 * into a criteria object. Regrar then queries once per tax type and picks the first rule whose
 * comma-separated lists, or "*", accept every criterion. Every method opens its own SqlConnection
 * from RegraNegocio.Conexao and keeps no state between calls.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System.Text.RegularExpressions;
using Persistencia.Fiscal;
using Modelo.Cadastro;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// All members are static and share nothing but the connection string, so callers may use any
    /// method on its own; the only required ordering lives inside Incluir and Alterar.
    /// </summary>
    public class RegraAjusteFiscalDAL
    {
        // Atribuir para a regra a consulta via codigo 
        public static string Ler(Modelo.Configuracao.RegraAjusteFiscal regra)
        {
            // Empty on success; on a missing row it becomes a message naming the code, and regra
            // is left as the caller passed it. Callers must test this string rather than expect an
            // exception for "not found".
            string retorno = "";
            string sql = "";

           // Open runs before the try block, so a connection failure reaches the caller as the raw
           // SqlException, without the "RegraAjusteFiscalDAL" prefix added below.
           using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    // The selected column names must match the reader keys used further down. Note
                    // that the column GrImpAgenteLista is read into the property
                    // GrupoImpostoLista.
                    sql += " select top 1 ";
                    sql += " RegrasAjustesFiscais.Codigo, ";
                    sql += " RegrasAjustesFiscais.Ordem,  ";
                    sql += " RegrasAjustesFiscais.Nome, ";
                    sql += " RegrasAjustesFiscais.CodAjusteFiscal, ";
                    sql += " RegrasAjustesFiscais.AliquotaAplicada, ";
                    sql += " RegrasAjustesFiscais.Descricao, ";
                    sql += " RegrasAjustesFiscais.CodObs, ";
                    sql += " RegrasAjustesFiscais.Tipo, ";
                    sql += " RegrasAjustesFiscais.TipoImposto, ";
                    sql += " RegrasAjustesFiscais.FatoLista, ";
                    sql += " RegrasAjustesFiscais.AgenteLista, ";
                    sql += " RegrasAjustesFiscais.GrImpAgenteLista, ";
                    sql += " RegrasAjustesFiscais.CodTributacaoLista, ";
                    sql += " RegrasAjustesFiscais.NCMLista, ";
                    sql += " RegrasAjustesFiscais.OrigemFiscalLista, ";
                    sql += " RegrasAjustesFiscais.CFOPLista, ";
                    sql += " RegrasAjustesFiscais.DestinacaoLista, ";
                    sql += " RegrasAjustesFiscais.FilialLista, ";
                    sql += " RegrasAjustesFiscais.EstadoOrigemLista, ";
                    sql += " RegrasAjustesFiscais.EstadoDestinoLista, ";
                    sql += " RegrasAjustesFiscais.OperacaoLista, ";
                    sql += " RegrasAjustesFiscais.CategoriaLista, ";
                    sql += " RegrasAjustesFiscais.ProdutoLista, ";
                    sql += " RegrasAjustesFiscais.PerfilAgenteLista, ";
                    sql += " RegrasAjustesFiscais.CestLista, ";
                    sql += " RegrasAjustesFiscais.TipoContribuinteLista, ";
                    sql += " RegrasAjustesFiscais.CSTLista, ";
                    sql += " RegrasAjustesFiscais.AliquotaInf, ";
                    sql += " RegrasAjustesFiscais.AliquotaSup ";
                    sql += " from RegrasAjustesFiscais ";
                    sql += " where RegrasAjustesFiscais.Codigo = @Codigo ";

                    command.CommandText = sql; 

                    // SqlParameter(string, object) infers the SQL type from the runtime value,
                    // here a string from regra.Codigo.
                    command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));

                    // Distinguishes "query ran but returned no row" from success, because the
                    // reader loop body never runs when nothing matches.
                    bool executado = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        // Because of "top 1", this loop body runs at most once.
                        while (reader.Read())
                        {
                            executado = true;
                            // A NULL text column yields DBNull, whose ToString is "", so nullable
                            // text fields come back as empty strings rather than null.
                            regra.Codigo = reader["Codigo"].ToString().Trim();
                            // A NULL Ordem becomes "", which int.Parse rejects with a
                            // FormatException; the catch below then wraps it.
                            regra.Ordem = int.Parse(reader["Ordem"].ToString());
                            regra.Nome = reader["Nome"].ToString().Trim();
                            regra.CodAjusteFiscal = reader["CodAjusteFiscal"].ToString().Trim();
                            // The decimal is converted to text and back using the current culture,
                            // so the round trip keeps the value. A NULL column gives "", which
                            // Convert.ToDecimal rejects.
                            regra.AliquotaAplicada = Convert.ToDecimal(reader["AliquotaAplicada"].ToString().Trim());
                            regra.Descricao = reader["Descricao"].ToString().Trim();
                            regra.CodObs = reader["CodObs"].ToString().Trim();
                            regra.Tipo = reader["Tipo"].ToString().Trim();
                            regra.TipoImposto = reader["TipoImposto"].ToString().Trim();
                            regra.FatoLista = reader["FatoLista"].ToString().Trim();
                            regra.AgenteLista = reader["AgenteLista"].ToString().Trim();
                            // The property name differs from the column name; keep this mapping in
                            // step with Parametrizar's "@GrImpAgenteLista" parameter.
                            regra.GrupoImpostoLista = reader["GrImpAgenteLista"].ToString().Trim();
                            regra.CodTributacaoLista = reader["CodTributacaoLista"].ToString().Trim();
                            regra.NCMLista = reader["NCMLista"].ToString().Trim();
                            regra.OrigemFiscalLista = reader["OrigemFiscalLista"].ToString().Trim();
                            regra.CFOPLista = reader["CFOPLista"].ToString().Trim();
                            regra.DestinacaoLista = reader["DestinacaoLista"].ToString().Trim();
                            regra.FilialLista = reader["FilialLista"].ToString().Trim();
                            regra.EstadoOrigemLista = reader["EstadoOrigemLista"].ToString().Trim();
                            regra.EstadoDestinoLista = reader["EstadoDestinoLista"].ToString().Trim();
                            regra.OperacaoLista = reader["OperacaoLista"].ToString().Trim();
                            regra.CategoriaLista = reader["CategoriaLista"].ToString().Trim();
                            regra.ProdutoLista = reader["ProdutoLista"].ToString().Trim();
                            regra.PerfilAgenteLista = reader["PerfilAgenteLista"].ToString().Trim();
                            regra.CestLista = reader["CestLista"].ToString().Trim();
                            regra.TipoContribuinteLista = reader["TipoContribuinteLista"].ToString().Trim();
                            regra.CSTLista = reader["CSTLista"].ToString().Trim();
                            // Unlike the text fields, the two rate bounds are not trimmed; they go
                            // straight through the culture-dependent string conversion.
                            regra.AliquotaInf = Convert.ToDecimal(reader["AliquotaInf"].ToString());
                            regra.AliquotaSup = Convert.ToDecimal(reader["AliquotaSup"].ToString());
                        }
                    }
                    // Example: Codigo "R1" with no row returns "Não existe regra de ajuste fiscal
                    // R1" and leaves every other field of regra untouched.
                    if (!executado) { retorno = "Não existe regra de ajuste fiscal " + regra.Codigo; }
                }
                catch (Exception erro)
                {
                    // Only erro.Message is kept; the original exception type, inner exception and
                    // stack trace are not attached to the new exception.
                    throw new Exception("RegraAjusteFiscalDAL - Falha na leitura de regra de ajuste fiscal. " + erro.Message);
                }
                return retorno;
            }            
        }

        /// <summary>
        /// Returns false only when no row has this exact Codigo. Incluir, Alterar and Excluir rely
        /// on it before writing.
        /// </summary>
        public static Boolean Existe(string cRegra)
        {
            // Starts as true, so any count other than zero, including duplicates, reports that the
            // rule exists.
            bool retorno = true;
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;

                try
                {
                    command.CommandText = "select count(*) from RegrasAjustesFiscais where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", cRegra));
                    // SQL Server returns count(*) as int, which is why the direct unboxing cast to
                    // int matches the scalar type.
                    int count = (int)command.ExecuteScalar();
                    if (count == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception erro)
                {
                    throw new Exception("RegraAjusteFiscalDAL - Falha em ver se existe de regra de ajuste fiscal. \n" + erro.Message);
                }
                finally
                {
                    // The connection is closed here, and the enclosing using then disposes it; the
                    // return value is already decided before this runs.
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
                return retorno;
            }
        }

        /// <summary>
        /// The return value is always "": any validation message causes a throw before the insert,
        /// so success is the only path that returns.
        /// </summary>
        public static string Incluir(Modelo.Configuracao.RegraAjusteFiscal regra)
        {
            string retorno = "";
            retorno = Consistir(regra);

            // Consistir joins one message per failed check, each ending in Environment.NewLine, so
            // the exception lists every problem at once.
            if (!retorno.Equals("")) { throw new Exception("RegraAjusteFiscalDAL - Erros detectados. \n" + retorno); }          
            // Existe uses its own connection, so the duplicate check and the insert below run as
            // two separate round trips.
            if (Existe(regra.Codigo)) { throw new Exception("RegraAjusteFiscalDAL - Já existe a regra."); }

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    // CreateCommand already binds the command to this connection, so the insert
                    // needs no explicit Connection assignment; opening can happen after the
                    // command is created.
                    connection.Open();

                    try
                    {
                        // The 29 column names and the 29 value placeholders must stay in the same
                        // relative order. Parametrizar supplies every placeholder by name, so its
                        // own ordering does not matter.
                        var sql         = "";
                        sql             +=  " insert into RegrasAjustesFiscais ( ";
                        sql             +=  " RegrasAjustesFiscais.Codigo, ";
                        sql             +=  " RegrasAjustesFiscais.Ordem,  ";
                        sql             +=  " RegrasAjustesFiscais.Nome, ";                        
                        sql             +=  " RegrasAjustesFiscais.CodAjusteFiscal, ";
                        sql             +=  " RegrasAjustesFiscais.AliquotaAplicada, ";
                        sql             +=  " RegrasAjustesFiscais.Descricao, ";
                        sql             +=  " RegrasAjustesFiscais.CodObs, ";
                        sql             +=  " RegrasAjustesFiscais.Tipo, ";
                        sql             +=  " RegrasAjustesFiscais.TipoImposto,  ";
                        sql             +=  " RegrasAjustesFiscais.FatoLista, ";
                        sql             +=  " RegrasAjustesFiscais.AgenteLista, ";
                        sql             +=  " RegrasAjustesFiscais.GrImpAgenteLista, ";
                        sql             +=  " RegrasAjustesFiscais.CodTributacaoLista, ";
                        sql             +=  " RegrasAjustesFiscais.NCMLista, ";
                        sql             +=  " RegrasAjustesFiscais.OrigemFiscalLista, ";
                        sql             +=  " RegrasAjustesFiscais.CFOPLista, ";
                        sql             +=  " RegrasAjustesFiscais.DestinacaoLista, ";
                        sql             +=  " RegrasAjustesFiscais.FilialLista, ";
                        sql             +=  " RegrasAjustesFiscais.EstadoOrigemLista, ";
                        sql             +=  " RegrasAjustesFiscais.EstadoDestinoLista, ";
                        sql             +=  " RegrasAjustesFiscais.OperacaoLista, ";
                        sql             +=  " RegrasAjustesFiscais.CategoriaLista, ";
                        sql             +=  " RegrasAjustesFiscais.ProdutoLista, ";
                        sql             +=  " RegrasAjustesFiscais.PerfilAgenteLista, ";
                        sql             +=  " RegrasAjustesFiscais.CestLista, ";
                        sql             +=  " RegrasAjustesFiscais.TipoContribuinteLista, ";                       
                        sql             +=  " RegrasAjustesFiscais.CSTLista, ";
                        sql             +=  " RegrasAjustesFiscais.AliquotaInf,  ";
                        sql             +=  " RegrasAjustesFiscais.AliquotaSup  ";
                        sql             +=  " ) values ( ";
                        sql             +=  " @Codigo, ";
                        sql             +=  " @Ordem, ";
                        sql             +=  " @Nome, ";
                        sql             +=  " @CodAjusteFiscal, ";
                        sql             +=  " @AliquotaAplicada, ";
                        sql             +=  " @Descricao, ";
                        sql             +=  " @CodObs, ";
                        sql             +=  " @Tipo, ";
                        sql             +=  " @TipoImposto, ";
                        sql             +=  " @FatoLista, ";
                        sql             +=  " @AgenteLista, ";
                        sql             +=  " @GrImpAgenteLista, ";
                        sql             +=  " @CodTributacaoLista, ";
                        sql             +=  " @NCMLista, ";
                        sql             +=  " @OrigemFiscalLista, ";
                        sql             +=  " @CFOPLista, ";
                        sql             +=  " @DestinacaoLista, ";
                        sql             +=  " @FilialLista, ";
                        sql             +=  " @EstadoOrigemLista, ";
                        sql             +=  " @EstadoDestinoLista, ";
                        sql             +=  " @OperacaoLista, ";
                        sql             +=  " @CategoriaLista, ";
                        sql             +=  " @ProdutoLista, ";
                        sql             +=  " @PerfilAgenteLista, ";
                        sql             +=  " @CestLista, ";
                        sql             +=  " @TipoContribuinteLista, ";
                        sql             +=  " @CSTLista, ";
                        sql             +=  " @AliquotaInf,  ";
                        sql             +=  " @AliquotaSup  ";
                        sql             +=  " ) ";
                        
                        command.CommandText = sql;

                        // Besides adding parameters, this mutates regra: blank list fields are set
                        // to "*" on the caller's object too.
                        Parametrizar(command, regra);

                        command.ExecuteNonQuery();

                        // The log entry is written only after ExecuteNonQuery succeeds. An
                        // exception raised while logging is wrapped by the same catch as an insert
                        // failure.
                        LoggDAL.Incluir("RegraAjusteFiscal", regra.Codigo, "INCL", "");
                    }                    
                    catch (Exception erro)
                    {
                        throw new Exception("RegraAjusteFiscalDAL - Falha na inclusão de regra de regra de ajuste fiscal. " + erro.Message);
                    }
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Mirrors Incluir but requires that the rule already exists. Because Codigo appears only
        /// in the WHERE clause, this method cannot rename a rule's code.
        /// </summary>
        public static string Alterar(Modelo.Configuracao.RegraAjusteFiscal regra)
        {
            string retorno = "";
            retorno = Consistir(regra);

            if (!retorno.Equals("")) { throw new Exception("RegraAjusteFiscalDAL - Erros detectados. \n" + retorno); }
            if (!Existe(regra.Codigo)) { throw new Exception("RegraAjusteFiscalDAL - Não existe a regra."); }

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();

                    try
                    {
                        var sql = "";
                        // Every column except Codigo is overwritten, so a caller must pass a fully
                        // populated object; fields left blank are stored blank, or "*" for the
                        // lists.
                        sql += " update RegrasAjustesFiscais set ";
                        sql += " Ordem = @Ordem, ";
                        sql += " Nome = @Nome, ";                       
                        sql += " CodAjusteFiscal = @CodAjusteFiscal, ";
                        sql += " AliquotaAplicada = @AliquotaAplicada, ";
                        sql += " Descricao = @Descricao, ";
                        sql += " CodObs = @CodObs, ";
                        sql += " Tipo = @Tipo, ";
                        sql += " TipoImposto = @TipoImposto, ";
                        sql += " FatoLista = @FatoLista, ";
                        sql += " AgenteLista = @AgenteLista, ";
                        sql += " GrImpAgenteLista = @GrImpAgenteLista, ";
                        sql += " CodTributacaoLista = @CodTributacaoLista, ";
                        sql += " NCMLista = @NCMLista, ";
                        sql += " OrigemFiscalLista = @OrigemFiscalLista, ";
                        sql += " CFOPLista = @CFOPLista, ";
                        sql += " DestinacaoLista = @DestinacaoLista, ";
                        sql += " FilialLista = @FilialLista, ";
                        sql += " EstadoOrigemLista = @EstadoOrigemLista, ";
                        sql += " EstadoDestinoLista = @EstadoDestinoLista, ";
                        sql += " OperacaoLista = @OperacaoLista, ";
                        sql += " CategoriaLista = @CategoriaLista, ";
                        sql += " ProdutoLista = @ProdutoLista, ";
                        sql += " PerfilAgenteLista = @PerfilAgenteLista, ";
                        sql += " CestLista = @CestLista, ";
                        sql += " TipoContribuinteLista = @TipoContribuinteLista, ";
                        sql += " CSTLista = @CSTLista, ";
                        sql += " AliquotaInf = @AliquotaInf ,  ";
                        sql += " AliquotaSup = @AliquotaSup  ";
                        sql += " where Codigo = @Codigo ";
                                         
                        command.CommandText = sql;
                        command.Connection = connection;

                        // Parametrizar also adds "@Codigo", which here feeds only the WHERE
                        // clause.
                        Parametrizar(command, regra);

                        command.ExecuteNonQuery();
                        // The log action code "ALTE" distinguishes updates from the "INCL" and
                        // "EXCL" entries written by Incluir and Excluir.
                        LoggDAL.Incluir("RegraAjusteFiscal", regra.Codigo, "ALTE", "");
                    }                    
                    catch (Exception erro)
                    {
                        throw new Exception("RegraAjusteFiscalDAL - Falha na alteração de regra de imposto. " + erro.Message);
                    }
                    return retorno;
                }
            }
        }
        /// <summary>
        /// Deletion skips Consistir and checks only that the code exists; Codigo is the only field
        /// of regra it reads.
        /// </summary>
        public static string Excluir(Modelo.Configuracao.RegraAjusteFiscal regra)
        {
            string retorno = "";
            if (!Existe(regra.Codigo)) { throw new Exception("RegraAjusteFiscalDAL - Não existe a regra."); }

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        // The parameter is named "@Codigo1"; the name in the SQL text and in the
                        // parameter below must match.
                        command.CommandText = " delete from RegrasAjustesFiscais where Codigo = @Codigo1 ";
                        command.Parameters.Add(new SqlParameter("@Codigo1", regra.Codigo));

                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("RegraAjusteFiscal", regra.Codigo, "EXCL", "");
                    }                    
                    catch (Exception erro)
                    {
                        throw new Exception("RegraAjusteFiscalDAL - Falha na exclusão de regra de ajustes fiscais. " + erro.Message);
                    }
                    return retorno;
                }
            }
        }       
        /// <summary>
        /// An empty string means the rule is valid. Only Codigo, Nome, Ordem, CodAjusteFiscal and
        /// CodObs are checked; list fields and rates pass unchecked. Example: Codigo "ab" fails the
        /// uppercase pattern and adds "Código inválido. ab" plus a newline.
        /// </summary>
        public static string Consistir(Modelo.Configuracao.RegraAjusteFiscal regra)
        {
            string retorno = "";
            try
            {
                retorno += ConsistirCodigo(regra.Codigo);
                retorno += ConsistirNome(regra.Nome);
                // Ordem is converted to text so that the shared numeric check in Util.ConsistirNum
                // can be reused, with 0 and 999999 as its bounds arguments.
                retorno += ConsistirOrdem(regra.Ordem.ToString());
                retorno += ConsistirCodAjusteFiscal(regra.CodAjusteFiscal);
                retorno += ConsistirCodObs(regra.CodObs);
            }
            catch (Exception erro)
            {
                // A null text field makes a check throw, for instance on Trim, and the exception
                // ends up here, wrapped with this prefix.
                throw new Exception("RegraAjusteFiscalDAL - Falha na consistência de regra de ajustes fiscais. " + erro.Message);
            }
            return retorno;
        }
        public static string ConsistirCodigo(string cCodigo)
        {
            var retorno = "";
            // After trimming, the code must be 1 to 16 characters, all ASCII digits or uppercase
            // letters. "REGRA01" passes; "regra01", "REGRA-01" and any 17-character code fail. The
            // check trims, but Parametrizar stores Codigo as given.
            if (!Regex.IsMatch(cCodigo.Trim(), @"(^[0-9A-Z]{1,16}$)")) { retorno = "Código inválido. " + cCodigo + Environment.NewLine; }            
            return retorno;
        }        
        public static string ConsistirNome(string cNome)
        {
            var retorno = "";
            // Any non-empty result from Util.ConsistirAlfa, called with 90, marks the name
            // invalid; the message shows the trimmed name.
            if (!Modelo._Util.Util.ConsistirAlfa(cNome, 90).Equals(""))
                retorno = "Nome inválido. " + cNome.Trim() + Environment.NewLine;
            return retorno;
        }       
        public static string ConsistirOrdem(string cOrdem)
        {
            var retorno = "";
            if (!Modelo._Util.Util.ConsistirNum(cOrdem, 0, 0, 999999).Equals(""))
                retorno = "Ordem inválida. " + cOrdem + Environment.NewLine;
            return retorno;            
        }
        public static string ConsistirCodObs(string cCodObs)
        {
            var retorno = "";
            // CodObs is optional: a blank value passes, and otherwise the trimmed code must exist
            // according to LFTextoDAL.Existe.
            if (!cCodObs.Trim().Equals(""))
            {
                if (!LFTextoDAL.Existe(cCodObs.Trim()))
                    retorno = "Código de Obs Fiscal inválido.  " + cCodObs + Environment.NewLine;
            }
            return retorno;
        }
        public static string ConsistirCodAjusteFiscal(string cCodAjusteFiscal)
        {
            var retorno = "";
            // Same optional pattern as ConsistirCodObs: blank passes, and otherwise the trimmed
            // code must exist in LFCodAjDocFiscalDAL.
            if (!cCodAjusteFiscal.Trim().Equals(""))
            {
                if (!LFCodAjDocFiscalDAL.Existe(cCodAjusteFiscal.Trim()))
                    retorno = "Código do ajuste fiscal inválido.  " + cCodAjusteFiscal + Environment.NewLine;
            }
            return retorno;
        }

        /// <summary>
        /// Shared by Incluir and Alterar to bind all 29 named parameters. It first normalizes each
        /// blank criterion list to "*", the wildcard that Regrar's query recognizes via RTRIM(list)
        /// = '*'.
        /// </summary>
        public static void Parametrizar(SqlCommand command, RegraAjusteFiscal regra)
        {
            // Example: a FatoLista of "  " becomes "*", so the saved rule matches any Fato in
            // Regrar. A null list would throw on Trim.
            if (regra.FatoLista.Trim().Equals(""))                      regra.FatoLista = "*";
            if (regra.AgenteLista.Trim().Equals(""))                    regra.AgenteLista = "*";
            if (regra.GrupoImpostoLista.Trim().Equals(""))              regra.GrupoImpostoLista = "*";
            if (regra.CodTributacaoLista.Trim().Equals(""))             regra.CodTributacaoLista = "*";
            if (regra.NCMLista.Trim().Equals(""))                       regra.NCMLista = "*";
            if (regra.OrigemFiscalLista.Trim().Equals(""))              regra.OrigemFiscalLista = "*";
            if (regra.CFOPLista.Trim().Equals(""))                      regra.CFOPLista = "*";
            if (regra.DestinacaoLista.Trim().Equals(""))                regra.DestinacaoLista = "*";
            if (regra.FilialLista.Trim().Equals(""))                    regra.FilialLista = "*";
            if (regra.EstadoDestinoLista.Trim().Equals(""))             regra.EstadoDestinoLista = "*";
            if (regra.EstadoOrigemLista.Trim().Equals(""))              regra.EstadoOrigemLista = "*";
            if (regra.OperacaoLista.Trim().Equals(""))                  regra.OperacaoLista = "*";
            if (regra.CategoriaLista.Trim().Equals(""))                 regra.CategoriaLista = "*";
            if (regra.ProdutoLista.Trim().Equals(""))                   regra.ProdutoLista = "*";
            if (regra.PerfilAgenteLista.Trim().Equals(""))              regra.PerfilAgenteLista = "*";
            if (regra.CestLista.Trim().Equals(""))                      regra.CestLista = "*";
            if (regra.TipoContribuinteLista.Trim().Equals(""))          regra.TipoContribuinteLista = "*";
            if (regra.CSTLista.Trim().Equals(""))                       regra.CSTLista = "*";

            // "@Codigo" serves both as the inserted value in Incluir and as the WHERE key in
            // Alterar.
            command.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
            command.Parameters.Add(new SqlParameter("@Ordem", regra.Ordem));
            command.Parameters.Add(new SqlParameter("@Nome", regra.Nome));
            command.Parameters.Add(new SqlParameter("@CodAjusteFiscal", regra.CodAjusteFiscal));
            // Decimal values produce decimal parameters, with precision and scale inferred from
            // each value.
            command.Parameters.Add(new SqlParameter("@AliquotaAplicada", regra.AliquotaAplicada));          
            command.Parameters.Add(new SqlParameter("@Descricao", regra.Descricao));
            command.Parameters.Add(new SqlParameter("@CodObs", regra.CodObs));
            command.Parameters.Add(new SqlParameter("@Tipo", regra.Tipo));
            command.Parameters.Add(new SqlParameter("@FatoLista", regra.FatoLista));
            command.Parameters.Add(new SqlParameter("@TipoImposto", regra.TipoImposto));
            command.Parameters.Add(new SqlParameter("@AgenteLista", regra.AgenteLista));
            command.Parameters.Add(new SqlParameter("@GrImpAgenteLista", regra.GrupoImpostoLista));
            command.Parameters.Add(new SqlParameter("@CodTributacaoLista", regra.CodTributacaoLista));
            command.Parameters.Add(new SqlParameter("@NCMLista", regra.NCMLista));
            command.Parameters.Add(new SqlParameter("@OrigemFiscalLista", regra.OrigemFiscalLista));
            command.Parameters.Add(new SqlParameter("@CFOPLista", regra.CFOPLista));
            command.Parameters.Add(new SqlParameter("@DestinacaoLista", regra.DestinacaoLista));
            command.Parameters.Add(new SqlParameter("@FilialLista", regra.FilialLista));
            command.Parameters.Add(new SqlParameter("@EstadoDestinoLista", regra.EstadoDestinoLista));
            command.Parameters.Add(new SqlParameter("@EstadoOrigemLista", regra.EstadoOrigemLista));
            command.Parameters.Add(new SqlParameter("@OperacaoLista", regra.OperacaoLista));
            command.Parameters.Add(new SqlParameter("@CategoriaLista", regra.CategoriaLista));
            command.Parameters.Add(new SqlParameter("@ProdutoLista", regra.ProdutoLista));
            command.Parameters.Add(new SqlParameter("@PerfilAgenteLista", regra.PerfilAgenteLista));
            command.Parameters.Add(new SqlParameter("@CestLista", regra.CestLista));
            command.Parameters.Add(new SqlParameter("@TipoContribuinteLista", regra.TipoContribuinteLista));
            command.Parameters.Add(new SqlParameter("@CSTLista", regra.CSTLista));
            command.Parameters.Add(new SqlParameter("@AliquotaInf", regra.AliquotaInf));            
            command.Parameters.Add(new SqlParameter("@AliquotaSup", regra.AliquotaSup));            
        }

        /// <summary>
        /// Only builds and returns SQL text, ordered by Codigo; nothing is executed here.
        /// </summary>
        public static string GetQuery()
        {
            string retorno = "";
            retorno += " select  ";
            retorno += "   RegrasAjustesFiscais.Codigo, ";
            retorno += "   RegrasAjustesFiscais.Nome, ";
            retorno += "   RegrasAjustesFiscais.Fato, ";
            retorno += "   RegrasAjustesFiscais.Imposto ";
            retorno += " from RegrasAjustesFiscais ";
            retorno += " order by Codigo ";
            return retorno;
        }

        /// <summary>
        /// Método para obter uma tabela de regras 
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public static List<Modelo.Configuracao.RegraAjusteFiscal> GetTable()
        {
            // Reads every code first, then calls Ler for each one. Ler opens a second connection
            // while this reader still holds the first, so a table of N rules costs N+1 queries.
            var retorno = new List<Modelo.Configuracao.RegraAjusteFiscal>();
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // There is no ORDER BY, so the list order is whatever the server returns.
                    var sql = @"select 
   Codigo 
from RegrasAjustesFiscais ";
                    command.CommandText = sql;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var regra = new Modelo.Configuracao.RegraAjusteFiscal();
                            // Codigo is trimmed and uppercased for the lookup; Ler then overwrites
                            // it with the trimmed stored value.
                            regra.Codigo = reader["Codigo"].ToString().Trim().ToUpper(); 

                            // The message returned by Ler is discarded, so a row deleted between
                            // the two queries stays in the list with only its code filled.
                            RegraAjusteFiscalDAL.Ler(regra);
                            retorno.Add(regra);
                        }
                    }
                }
                catch (Exception erro)
                {
                    // Every failure, including one raised inside Ler, surfaces with this prefix
                    // and a newline before the inner message.
                    throw new Exception("ImpostoDAL - Falha na leitura de tabela de regras de imposto. \n" + erro.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Retorna uma lista 
        /// </summary>
        /// <returns></returns>
        public static DataSet GetLista()
        {
            // Delegates execution to PesquisaDAL.Pesquisar, which receives the SQL and fills this
            // DataSet. The list columns are aliased to shorter headings such as Fato and CFOP.
            var retorno = new DataSet();
            // The selected columns come straight from the table, so stored list values appear
            // exactly as saved, including "*" wildcards.
            PesquisaDAL.Pesquisar(
            " select    Codigo ,    Nome ,    Ordem ,    CodAjusteFiscal ,    FatoLista as Fato,    OperacaoLista as Operacao,    CFOPLista as CFOP,    CodTributacaoLista as Tributacao,    FilialLista as Filial  from RegrasAjustesFiscais  order by Codigo ", retorno, null);
            return retorno;
        }

        /// <summary>
        ///  Aplica as regras de ajuste fiscal a todos os itens da nota 
        /// </summary>
        /// <param name="nota"></param>
        public static void Integrar(Modelo.Cadastro.MV nota)
        {
            // Runs the per-item overload for each item in turn; a null Itens collection would
            // throw here.
            foreach (var item in nota.Itens)
            {
                Integrar(nota, item);
            }
        }

        /// <summary>
        /// Monta a regra a partir da nota e do item e busca o ajuste fiscal aplicável 
        /// </summary>
        /// <param name="nota"></param>
        /// <param name="item"></param>
        public static void Integrar(Modelo.Cadastro.MV nota, Modelo.Cadastro.MVItem item)
        {
            // Chamar o método de limpar a lista de impostos no item da nota 
            item.Impostos.Clear();

            // Instanciar uma nova regra aqui, atribuindo as propriedades de acordo com a nota 
            Modelo.Configuracao.RegraAjusteFiscal regra = new Modelo.Configuracao.RegraAjusteFiscal();

            // Atribuir propriedades de acordo com a nota 
            regra.Fato                          = nota.Fato;
            // These fields are single criteria values, not the stored "...Lista" columns. Every
            // navigation used (Produto, NCM, CFOP, Agente, Filial, Operacao, Categoria) must be
            // non-null. CST and Aliquota are not assigned here and reach Regrar with the values a
            // new RegraAjusteFiscal starts with.
            regra.Produto                       = item.Produto.Codigo;
            regra.Agente                        = nota.Agente.Codigo;
            // The group and profile criteria are used by Regrar only when Fato is neither "STF"
            // nor "ETF".
            regra.CodGrupoImposto               = nota.Agente.CodGrupoImposto; 
            regra.CodTributacao                 = item.Produto.CodTributacao;
            regra.NCM                           = item.Produto.NCM.Codigo; 
            regra.OrigemFiscal                  = item.Produto.OrigemFiscal; 
            regra.CFOP                          = item.CFOP.Codigo;
            regra.Destinacao                    = item.CFOP.Destinacao; 
            regra.Filial                        = nota.Filial.Codigo; 
            // The origin state comes from the branch (Filial) and the destination state from the
            // agent, matching the EstadoOrigemLista and EstadoDestinoLista filters.
            regra.EstadoOrigem                  = nota.Filial.Estado;                         
            regra.EstadoDestino                 = nota.Agente.Estado; 
            regra.Operacao                      = nota.Operacao.Id; 
            regra.Categoria                     = item.Produto.Categoria.Id; 
            regra.Produto                       = item.Produto.Codigo; 
            regra.PerfilAgente                  = nota.Agente.CodPerfil; 
            regra.Cest                          = item.Produto.CodCest;
            regra.TipoContribuinte              = nota.Agente.TipoContribuinte; 
            regra.CodTributacao                 = item.Produto.CodTributacao;
            // Chamar o método que irá regrar 
            Regrar(regra);            
        }

        /// <summary>
        /// Runs one query per entry in Imposto.Tipos and returns true if any tax type found a rule.
        /// All results are written into the same regra, so after the loop its fields hold the last
        /// type that matched. Example: with three types where only the first two match, Codigo and
        /// the other fields come from the second, while TipoImposto holds the third's C1.
        /// </summary>
        public static bool Regrar(Modelo.Configuracao.RegraAjusteFiscal regra)
        {
            bool retorno = false;
            for(int i = 0; i < Modelo.Configuracao.Imposto.Tipos.Length; i++)
            {                
                MVImposto imposto = new MVImposto(); 
                imposto.CodCST = "))"; 

                // This is set before the query runs, so TipoImposto always ends up as the final
                // type's C1, whether or not that type matched.
                regra.TipoImposto = Modelo.Configuracao.Imposto.Tipos[i].C1; 

                // Each list column holds comma-separated values; a criterion matches when it
                // equals one split element or the trimmed list is exactly "*". Elements are not
                // trimmed: "5102, 6102" yields " 6102", which does not equal "6102". In "*,5102"
                // the star is literal, not a wildcard. The rate test is inclusive at both bounds.
                var query = @"select top 1 
   RegrasAjustesFiscais.Codigo, 
   RegrasAjustesFiscais.CodAjusteFiscal,
   RegrasAjustesFiscais.AliquotaAplicada,
   RegrasAjustesFiscais.Descricao,
   RegrasAjustesFiscais.codObs,   
   RegrasAjustesFiscais.Tipo
 from RegrasAjustesFiscais
where 
         (@TipoImposto = TipoImposto ) 
     and (@Fato in (select value from string_split(FatoLista, ','))                   or (RTRIM(FatoLista) = '*')) 
     and (@Agente in (select value from string_split(AgenteLista, ','))               or (RTRIM(AgenteLista) = '*')) 
     and (@CodTributacao in (select value from string_split(CodTributacaoLista, ',')) or (RTRIM(CodTributacaoLista) = '*')) 
     and (@NCM in (select value from string_split(NCMLista, ','))                     or (RTRIM(NCMLista) = '*')) 
     and (@CFOP in (select value from string_split(CFOPLista, ','))                   or (RTRIM(CFOPLista) = '*')) 
     and (@OrigemFiscal in (select value from string_split(OrigemFiscalLista, ','))   or (RTRIM(OrigemFiscalLista) = '*')) 
     and (@Destinacao in (select value from string_split(DestinacaoLista, ','))       or (RTRIM(DestinacaoLista) = '*')) 
     and (@Filial in (select value from string_split(FilialLista, ','))               or (RTRIM(FilialLista) = '*')) 
     and (@EstadoOrigem in (select value from string_split(EstadoOrigemLista, ','))   or (RTRIM(EstadoOrigemLista) = '*')) 
     and (@EstadoDestino in (select value from string_split(EstadoDestinoLista, ',')) or (RTRIM(EstadoDestinoLista) = '*')) 
     and (@Operacao in (select value from string_split(OperacaoLista, ','))           or (RTRIM(OperacaoLista) = '*')) 
     and (@Categoria in (select value from string_split(CategoriaLista, ','))         or (RTRIM(CategoriaLista) = '*')) 
     and (@Produto in (select value from string_split(ProdutoLista, ','))             or (RTRIM(ProdutoLista) = '*')) 
     and (@Cest in (select value from string_split(CestLista, ','))                   or (RTRIM(CestLista) = '*')) 
     and (@TipoContribuinte in (select value from string_split(TipoContribuinteLista, ',')) or (RTRIM(TipoContribuinteLista) = '*')) 
     and (@CST in (select value from string_split(CSTLista, ','))   or (RTRIM(CSTLista) = '*')) 
     and (@Aliquota between AliquotaInf and AliquotaSup) ";
                // The group and profile filters reference "@GrImpAgente" and "@PerfilAgente", so
                // they must be added under exactly the same condition as those parameters further
                // down; otherwise SQL Server reports undeclared variables.
                if (regra.Fato != "STF" && regra.Fato != "ETF")
                {
                    query += " and(@GrImpAgente in (select value from string_split(GrImpAgenteLista, ','))     or(RTRIM(GrImpAgenteLista) = '*')) ";
                    query += " and(@PerfilAgente in (select value from string_split(PerfilAgenteLista, ','))   or(RTRIM(PerfilAgenteLista) = '*')) ";
                }
                // Combined with "top 1", the lowest Ordem wins and Codigo breaks ties. Example:
                // two matching rules with Ordem 10, coded "B" and "A", resolve to "A".
                query += " order by RegrasAjustesFiscais.Ordem, RegrasAjustesFiscais.Codigo ";

                // A fresh connection is opened for every tax type, so one item costs as many
                // queries as Imposto.Tipos has entries.
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    connection.Open();
                    SqlCommand command = connection.CreateCommand();
                    command.Connection = connection;

                    try
                    {
                        command.CommandText = query;

                        command.Parameters.Clear();

                        // The criteria are trimmed inside the try, so a null criterion throws
                        // NullReferenceException and is wrapped by the catch below with this
                        // class's prefix.
                        command.Parameters.Add(new SqlParameter("@Fato"             , regra.Fato.Trim()));
                        command.Parameters.Add(new SqlParameter("@TipoImposto"      , regra.TipoImposto.Trim()));
                        command.Parameters.Add(new SqlParameter("@Agente"           , regra.Agente.Trim()));
                        command.Parameters.Add(new SqlParameter("@CodTributacao"    , regra.CodTributacao.Trim()));
                        command.Parameters.Add(new SqlParameter("@NCM"              , regra.NCM.Trim()));
                        command.Parameters.Add(new SqlParameter("@OrigemFiscal"     , regra.OrigemFiscal.Trim()));
                        command.Parameters.Add(new SqlParameter("@CFOP"             , regra.CFOP.Trim()));
                        command.Parameters.Add(new SqlParameter("@Destinacao"       , regra.Destinacao.Trim()));
                        command.Parameters.Add(new SqlParameter("@Filial"           , regra.Filial.Trim()));
                        command.Parameters.Add(new SqlParameter("@EstadoOrigem"     , regra.EstadoOrigem.Trim()));
                        command.Parameters.Add(new SqlParameter("@EstadoDestino"    , regra.EstadoDestino.Trim()));
                        command.Parameters.Add(new SqlParameter("@Operacao"         , regra.Operacao.Trim()));
                        command.Parameters.Add(new SqlParameter("@Categoria"        , regra.Categoria.Trim()));
                        command.Parameters.Add(new SqlParameter("@Produto"          , regra.Produto.Trim()));
                        command.Parameters.Add(new SqlParameter("@Cest"             , regra.Cest.Trim()));
                        command.Parameters.Add(new SqlParameter("@TipoContribuinte" , regra.TipoContribuinte.Trim()));
                        command.Parameters.Add(new SqlParameter("@CST"              , regra.CST.Trim()));
                        // The rate is passed as a decimal without trimming and is compared with
                        // BETWEEN AliquotaInf AND AliquotaSup.
                        command.Parameters.Add(new SqlParameter("@Aliquota"         , regra.Aliquota));
                        if (regra.Fato != "STF" && regra.Fato != "ETF")
                        {
                            command.Parameters.Add(new SqlParameter("@GrImpAgente"      , regra.CodGrupoImposto.Trim()));
                            command.Parameters.Add(new SqlParameter("@PerfilAgente"     , regra.PerfilAgente.Trim()));
                        }

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            // Because of "top 1", at most one row is read per tax type.
                            while (reader.Read())
                            {
                                retorno = true; 
                                // Unlike Ler, these values are stored without Trim, so padded
                                // column values keep their trailing spaces.
                                regra.Codigo                = reader["Codigo"].ToString();
                                regra.CodAjusteFiscal       = reader["CodAjusteFiscal"].ToString();
                                regra.AliquotaAplicada      = Convert.ToDecimal(reader["AliquotaAplicada"].ToString());
                                regra.Descricao             = reader["Descricao"].ToString();
                                regra.CodObs                = reader["codObs"].ToString();
                                regra.Tipo                  = reader["Tipo"].ToString();                                
                            }
                        }
                    }
                    catch (Exception erro)
                    {
                        // This wrapper also appends the inner stack trace to the message, unlike
                        // the other methods in this class.
                        throw new Exception("RegraAjusteFiscalDAL - Falha na integração de ajuste de impostos - regra. \n" + erro.Message + "\n" + erro.StackTrace);
                    }
                }
            }
            // True when at least one tax type matched; callers that need per-type results get only
            // what remains in regra after the last match.
            return retorno; 
        }
    }
}

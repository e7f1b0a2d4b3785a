/*
 * Reads, checks, inserts, updates and deletes rows of the PcpMotivos table (Codigo, Nome, Texto)
 * and also lists them for grids and combo boxes. Every database method opens and closes its own
 * SqlConnection from RegraNegocio.Conexao, so no connection or transaction is shared between
 * calls. Incluir and Alterar first run Consistir and then Existe, and throw before touching the
 * table if either check fails. Excluir only runs Existe. Each successful write is followed by a
 * LoggDAL.Incluir entry tagged INCL, ALTE or EXCL, and database errors are rethrown as Exception
 * with a PcpMotivoDAL prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Producao;
using Modelo.Configuracao;
using Modelo._Util;
using System.Text.RegularExpressions;
using Persistencia.Cadastro;

namespace Persistencia.Producao
{
    /// <summary>
    /// Stateless holder of static methods; callers pass PcpMotivo objects in and get messages,
    /// flags or lists back.
    /// </summary>
    public class PcpMotivoDAL
    {

        /// <summary>
        /// Fills the given motivo in place from the row whose Codigo matches motivo.Codigo; returns
        /// "" when found and a not-found message otherwise, without throwing for a missing row.
        /// </summary>
        public static string Ler(PcpMotivo motivo)
        {
        	string s = "";
            using(SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            using(SqlCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.Connection = con;

                try 
                {
                    string sql = "";
                    sql += " select top 1  ";
                    sql += " Codigo, ";
                    sql += " Nome, ";
                    sql += " Texto ";
                    sql += "   from PcpMotivos ";
                    sql += "  where Codigo = @Codigo ";
                    
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(new SqlParameter("@Codigo", motivo.Codigo));

                    // With top 1 the loop runs at most once; found stays false on an empty result
                    // so the caller gets the message instead of an exception.
                    bool found = false;
                    using(SqlDataReader rd = cmd.ExecuteReader())
                    while(rd.Read()) 
                    {
                        found = true;
                        // Values are copied without Trim, unlike GetTable, so padded column
                        // content reaches the object as stored.
                        motivo.Codigo = rd["Codigo"].ToString();
                        motivo.Nome = rd["Nome"].ToString();
                        motivo.Texto = rd["Texto"].ToString();
                    }
                    if (!found)
                    {
                        s = "Não existe o motivo. ";
                    }
                } 
                catch (Exception ex) 
                {
                    throw new Exception("PcpMotivoDAL - Falha na leitura de motivo de produção. \n" + ex.Message);
                }
                return s;
            }
        }
        
        /// <summary>
        /// Returns false only when count(*) is zero; any other count, including duplicates, counts
        /// as existing.
        /// </summary>
        public static bool Existe(string x)
        {
        	bool s = true;
            using(SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            using(SqlCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.Connection = con;

                try 
                {
                    cmd.CommandText = "select count(*) from PcpMotivos where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", x));
                    // count(*) comes back as an int, so the direct cast holds for this query.
                    int y = (int)cmd.ExecuteScalar();
                    if(y==0)
                    {
                        s = false;
                    }
                } 
                catch (Exception ex) 
                {
                    throw new Exception("PcpMotivoDAL - Falha em ver se existe de motivo de produção. \n" + ex.Message);
                }
                return s;
            }
        }

        
        /// <summary>
        /// Validation runs first, so an invalid motivo never reaches the duplicate check or the
        /// insert; the returned string is always "" because any error message causes a throw.
        /// </summary>
        public static string Incluir(PcpMotivo motivo)
        {
            string s = Consistir(motivo);
            if (!s.Equals("")) { throw new Exception("PcpMotivoDAL - Erros detectados.\n" + s); }
            
            // Existe opens a separate connection before this one is created, so the check and the
            // insert are two independent round trips.
            if (Existe(motivo.Codigo)) { throw new Exception("PcpMotivoDAL - Já existe o motivo."); }
            
            using( SqlConnection con = new SqlConnection(RegraNegocio.Conexao) )
            using ( SqlCommand cmd = con.CreateCommand() )
            {
                con.Open();

                try 
                {
                    string sql = "";
                    sql += " insert into PcpMotivos ( ";
                    sql += " Codigo, ";
                    sql += " Nome, ";
                    sql += " Texto ";
                    sql += " ) values ( ";
                    sql += " @Codigo, ";
                    sql += " @Nome, ";
                    sql += " @Texto ";
                    sql += " ) ";

                    cmd.CommandText = sql;

                    // Values are trimmed before storing, so " AB " is saved as "AB"; a null Nome
                    // or Texto would already have been handled by Consistir's helpers.
                    cmd.Parameters.Add(new SqlParameter("@Codigo", motivo.Codigo.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Nome", motivo.Nome.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Texto", motivo.Texto.Trim()));

                    cmd.ExecuteNonQuery();
                    // The log call sits inside the try, so a logging failure after a completed
                    // insert is still reported as an inclusion failure.
                    LoggDAL.Incluir("PcpMotivo", motivo.Codigo,"INCL","");
                } 
                catch (Exception ex) 
                {
                    throw new Exception("PcpMotivoDAL - Falha na inclusão de motivo de produção. \n" + ex.Message);
                }
                return s;
            }
        }

        /// <summary>
        /// Same order as Incluir, but requires the row to exist; Codigo is only used in the where
        /// clause and is never changed by this update.
        /// </summary>
        public static string Alterar(PcpMotivo motivo)
        {
            string s = Consistir(motivo);
            if (!s.Equals("")) { throw new Exception("PcpMotivoDAL - Erros detectados.\n" + s); }
            
            if (!Existe(motivo.Codigo)) { throw new Exception("PcpMotivoDAL - Não existe o motivo."); }

            using( SqlConnection con = new SqlConnection(RegraNegocio.Conexao) )
            using ( SqlCommand cmd = con.CreateCommand() )
            {
                con.Open();

                try 
                {
                    string sql = "";
                    sql += " update PcpMotivos set ";
                    sql += " Nome = @Nome, ";
                    sql += " Texto = @Texto ";
                    sql += " where Codigo = @Codigo ";
                    
                    cmd.CommandText = sql;
                    cmd.Connection = con;
                    
                    cmd.Parameters.Add(new SqlParameter("@Codigo", motivo.Codigo.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Nome", motivo.Nome.Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Texto", motivo.Texto.Trim()));
                    
                    cmd.ExecuteNonQuery();
                    // Logged only after ExecuteNonQuery returns; a failing update leaves no ALTE
                    // entry.
                    LoggDAL.Incluir("PcpMotivo", motivo.Codigo,"ALTE","");
                } 
                catch (Exception ex) 
                {
                    throw new Exception("PcpMotivoDAL - Falha na atualização de motivo de produção. \n" + ex.Message);
                }
                return s;
            }
        }


        /// <summary>
        /// Deletes by code without running Consistir, so even a code that fails ConsistirCodigo can
        /// be removed if the row exists.
        /// </summary>
        public static string Excluir(PcpMotivo motivo)
        {
            string s = "";

            if (!Existe(motivo.Codigo)) { throw new Exception("PcpMotivoDAL - Não existe o motivo."); }

            using( SqlConnection con = new SqlConnection(RegraNegocio.Conexao) )
            using ( SqlCommand cmd = con.CreateCommand() )
            {
                con.Open();

                try 
                {
                    cmd.CommandText = " delete from PcpMotivos where Codigo = @Codigo ";
                    // Codigo is passed untrimmed here, unlike Incluir and Alterar.
                    cmd.Parameters.Add(new SqlParameter("@Codigo", motivo.Codigo));
                    
                    cmd.ExecuteNonQuery();
                    LoggDAL.Incluir("PcpMotivo", motivo.Codigo,"EXCL","");
                } 
                catch (Exception ex) 
                {
                    throw new Exception("PcpMotivoDAL - Falha na exclusão de motivo de produção. \n" + ex.Message);
                }
                return s;
            }
        }

        /// <summary>
        /// Runs all three field checks and joins their messages; each message ends in a newline,
        /// and an empty result means the motivo is valid.
        /// </summary>
        public static string Consistir(PcpMotivo local)
        {
            string s = "";
            
            s += ConsistirCodigo(local.Codigo);
            s += ConsistirNome(local.Nome);
            s += ConsistirTexto(local.Texto);
            
            return s;
        }	
	
        public static string ConsistirCodigo(string codigo)
        {
            string s = "";
            // Accepts one to four characters, each an uppercase letter or digit, after trimming:
            // "A12" passes, "a12" and "ABCDE" fail. A null codigo makes Trim throw before any
            // database work.
            if(!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,4}$)")) 
            {
                s = "Código inválido. " + codigo + Environment.NewLine;
            }
            return s;
        }
        
        public static string ConsistirNome(string x)
        {
        	string s = "";
            // Any non-empty result from Util.ConsistirAlfa with 40 marks the name as invalid; the
            // helper's own message is discarded and replaced by this one.
            if (!Util.ConsistirAlfa(x, 40).Equals("")) s = "Nome inválido.  " + x + Environment.NewLine;
            return s;
        }

        public static string ConsistirTexto(string x)
        {
        	string s = "";
            // Same pattern as ConsistirNome, using Util.ConsistirAlfaBranco with 180 for the
            // longer free text.
            if (!Util.ConsistirAlfaBranco(x, 180).Equals("")) s = "Texto inválido.  " + x + Environment.NewLine;
            return s;
        }


        /// <summary>
        /// Returns every row ordered by Codigo, with all fields trimmed; an empty table gives an
        /// empty list, not null.
        /// </summary>
        public static IList<PcpMotivo> GetTable()
        {
            IList<PcpMotivo> lista = new List<PcpMotivo>();

            using(SqlConnection con = new SqlConnection(RegraNegocio.Conexao) )
            using(SqlCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.Connection = con;

                try 
                {
                    string sql = "";
                    sql += " select  ";
                    sql += " Codigo,  ";
                    sql += " Nome,  ";
                    sql += " Texto ";
                    sql += " from PcpMotivos ";
                    sql += " order by Codigo ";
                    
                    cmd.CommandText = sql;

                    using(SqlDataReader rd = cmd.ExecuteReader())
                    while (rd.Read())
                    {
                        PcpMotivo motivo = new PcpMotivo();
                        motivo.Codigo = rd["Codigo"].ToString().Trim();
                        motivo.Nome = rd["Nome"].ToString().Trim();
                        motivo.Texto = rd["Texto"].ToString().Trim();
                        
                        lista.Add(motivo);
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PcpMotivoDAL - Falha na coleta de PcpMotivos. \n" + ex.Message);
                }
                return lista;
            }
        }
        
        /// <summary>
        /// Builds a two-column source for a combo box, and PesquisaDAL.Pesquisar runs the query and
        /// fills the DataSet.
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();

            string sql = "";
            sql += " select ";
            sql += " PcpMotivos.Nome as Nome, ";
            sql += " PcpMotivos.Codigo as Codigo ";
            sql += " from PcpMotivos ";
            // The union adds a Nenhum row with an empty Codigo, which gives a "no motive" choice,
            // and also removes duplicate Nome/Codigo pairs.
            sql += " union ";
            sql += " select ";
            sql += " 'Nenhum' as Nome, ";
            sql += " '' as Codigo ";
            // Sorts by the second column, Codigo, so the Nenhum row with '' comes before the real
            // codes.
            sql += " order by 2  ";
            PesquisaDAL.Pesquisar(sql, ds, null);
            return ds;
        }

    }
}

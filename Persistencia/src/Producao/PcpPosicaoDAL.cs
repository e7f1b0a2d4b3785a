/*
 * Maintains the PcpPosicoes table of production positions, each a short Codigo key with a Nome.
 * Ler fills a caller's object by code, and VerSeExiste counts matching rows. Incluir, Alterar and
 * Excluir each write a single row without a transaction and log through LoggDAL after the
 * statement runs. Incluir and Alterar validate with Consistir before touching the table. Every
 * method opens its own connection, so calls share no state. GetCombo and GetTable both list
 * positions ordered by Codigo, one as a DataSet through PesquisaDAL and one as model objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient ;
using System.Text.RegularExpressions;
using Modelo;
using Persistencia;
using Persistencia.Cadastro;

namespace Persistencia.Producao
{
    public class PcpPosicaoDAL
    {
        #region Leitura

        /// <summary>
        /// Looks up the row by posicao.Codigo and overwrites both fields. Returns the empty string
        /// when the row is found, or "Não existe a posição. " when it is not. Database errors are
        /// thrown with a wrapped message.
        /// </summary>
        public static String Ler(Modelo.Producao.PcpPosicao posicao )
        {
            String retorno = "";
            using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
               db.Open();
               SqlCommand cmd = db.CreateCommand();
               cmd.Connection = db;
               try
               {
               string q = "";
               q = q + " select top 1 Codigo, Nome ";
               q = q + "   from PcpPosicoes ";
               q = q + "  where Codigo = @Codigo ";
               cmd.CommandText = q;
               cmd.Parameters.Add(new SqlParameter("@Codigo", posicao.Codigo));

                   using (SqlDataReader dr = cmd.ExecuteReader())
                   {
                       // Blanking both fields before reading is what signals a miss: with no row,
                       // Codigo stays empty and the check below sets the message. A stored row
                       // whose Codigo is empty would read as missing too.
                       posicao.Codigo = "";
                       posicao.Nome = "";
                       while (dr.Read())
                       {
                            posicao.Codigo = dr["Codigo"].ToString() ;
                            posicao.Nome = dr["Nome"].ToString();
                       }

                   }
                   if (posicao.Codigo.Equals("")) {retorno = "Não existe a posição. ";}
               }
               catch (Exception ex)
               {
                   throw new Exception("PcpPosicaoDAL - Falha na leitura de posição de produção. \n" + ex.Message);
               }

               return retorno;

           }
        }
        #endregion Leitura

        #region Validação
        /// <summary>
        /// Returns true for any count above zero. The value is not trimmed here, while Incluir
        /// stores a trimmed code.
        /// </summary>
        public static Boolean VerSeExiste(String x)
        {
            Boolean retorno = true;
            using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                db.Open();
                SqlCommand cmd = db.CreateCommand();
                cmd.Connection = db;

                try
                {
                    cmd.CommandText = "select count(*) from PcpPosicoes where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", x));
                    int i = (int)cmd.ExecuteScalar();
                    if (i == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PcpPosicaoDAL - Falha em ver se existe de posição de produção. \n" + ex.Message);

                }

                return retorno;
            }
        }

        #endregion Validação

        #region Inclusão

        /// <summary>
        /// Consistir runs first, then the duplicate check, and both throw before the connection
        /// opens. On success the return value is always the empty string.
        /// </summary>
        public static String Incluir(Modelo.Producao.PcpPosicao posicao)
        {
            String retorno = Consistir(posicao);
            if (!retorno.Equals(""))
            {
                throw new Exception("PcpPosicaoDAL - Erros detectados.\n" + retorno);
            }
            if (VerSeExiste(posicao.Codigo))
            {
                throw new Exception("PcpPosicaoDAL - Já existe a posição.");
            }

            using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
               using (SqlCommand cmd = db.CreateCommand())
               {
                   db.Open();

                    try
                   {
                   string q = "";
                   q = q + " insert into PcpPosicoes ( ";
                   q = q + " Codigo, ";
                   q = q + " Nome ";
                   q = q + " ) values ( ";
                   q = q + " @Codigo, ";
                   q = q + " @Nome ";
                   q = q + ") ";
                   cmd.CommandText = q;
                   // Code and name are stored trimmed, so padding given by the caller does not
                   // reach the table.
                   cmd.Parameters.Add(new SqlParameter("@Codigo", posicao.Codigo.Trim() ));
                   cmd.Parameters.Add(new SqlParameter("@Nome", posicao.Nome.Trim() ));
                   cmd.ExecuteNonQuery();
                       // The log call is inside the try. A logging failure is therefore reported
                       // as an insert failure although the row is already written, since no
                       // transaction wraps the insert.
                       LoggDAL.Incluir("PcpPosicao", posicao.Codigo, "INCL", "");
                   }
               catch (Exception ex)
                   {
                       throw new Exception("PcpPosicaoDAL - Falha na inclusão de posição de produção. \n" + ex.Message);
                   }
               }
               return "";
           }

        }

        #endregion Inclusão

        #region Alteração

        /// <summary>
        /// Only Nome changes, because Codigo is the row key and is used solely in the where clause.
        /// The method throws when validation fails or the code is not found.
        /// </summary>
        public static String Alterar(Modelo.Producao.PcpPosicao posicao)
        {
            String retorno = Consistir(posicao);
            if (!retorno.Equals(""))
            {
                throw new Exception("PcpPosicaoDAL - Erros detectados.\n" + retorno);
            }
            if (!VerSeExiste(posicao.Codigo))
            {
                throw new Exception("PcpPosicaoDAL - Não existe a posição.");
            }

            using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
               using (SqlCommand cmd = db.CreateCommand())
               {
                   db.Open();
                   try
                   {
                       cmd.CommandText = " update PcpPosicoes set " +
                                         " Nome = @Nome " +
                                         " where Codigo = @Codigo ";

                       cmd.Connection = db;
                       cmd.Parameters.Add(new SqlParameter("@Codigo", posicao.Codigo.Trim() ));
                       cmd.Parameters.Add(new SqlParameter("@Nome", posicao.Nome.Trim() ));
                       cmd.ExecuteNonQuery();
                       LoggDAL.Incluir("PcpPosicao", posicao.Codigo, "ALTE", "");
                   }
                   catch (Exception ex)
                   {
                       throw new Exception("PcpPosicaoDAL - Falha na alteração de posição de produção. \n" + ex.Message);
                   }
                   return retorno;
               }
            }
       }

        #endregion Alteração

        #region Excluir

        /// <summary>
        /// Only existence is checked here, not the code's format. The delete runs as a single
        /// statement without a transaction, and the log call follows inside the same try.
        /// </summary>
        public static String Excluir(Modelo.Producao.PcpPosicao posicao)
        {
            String retorno = "";
            if (!VerSeExiste(posicao.Codigo))
            {
                throw new Exception("PcpPosicaoDAL - Não existe a posição.");
            }

            using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
               using (SqlCommand cmd = db.CreateCommand())
               {
                   db.Open();

                   try
                   {
                       cmd.CommandText = " delete from PcpPosicoes where Codigo = @Codigo ";
                       cmd.Parameters.Add(new SqlParameter("@Codigo", posicao.Codigo) );
                       cmd.ExecuteNonQuery();
                       LoggDAL.Incluir("PcpPosicao", posicao.Codigo, "EXCL", "");
                   }
                   catch (Exception ex)
                   {
                       throw new Exception("PcpPosicaoDAL - Falha na exclusão de posição de produção. \n" + ex.Message);
                   }
                   return retorno;
               }
           }

        }
        #endregion Excluir
        #region Consistência
        /// <summary>
        /// Joins the messages from the code and name checks; an empty result means both are valid.
        /// </summary>
        public static String Consistir(Modelo.Producao.PcpPosicao local)
        {
            String retorno = "";
            retorno = retorno + ConsistirCodigo(local.Codigo);
            retorno = retorno + ConsistirNome(local.Nome);
            return retorno;
        }
        public static String ConsistirCodigo(String codigo)
        {
            string retorno = "";
            // Requires one to four uppercase letters or digits after trimming. For example, "A12"
            // passes, "a12" fails on case, and "ABCDE" fails on length. A null codigo makes Trim
            // throw.
            if (!Regex.IsMatch(codigo.Trim(),  "(^[0-9A-Z]{1,4}$)"))
            {
                retorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return retorno;
        }
        public static String ConsistirNome(String x)
        {
            String retorno = "";
            // Nome is passed to Util.ConsistirAlfa with 60, and any non-empty reply marks it
            // invalid.
            if (!Modelo._Util.Util.ConsistirAlfa(x, 60  ).Equals("")) retorno = "Nome inválido.  " + x  + Environment.NewLine;
            return retorno;
        }

            #endregion Consistência

        #region Pesquisar_Combo
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar( " select " +
                                   " PcpPosicoes.Nome as Nome, " +
                                   " PcpPosicoes.Codigo as Codigo " +
                                   " from PcpPosicoes " +
                                   " order by PcpPosicoes.Codigo ", ds, null );
            return ds;
        }
        /// <summary>
        /// Builds a new PcpPosicao for each row in Codigo order. No rows gives an empty list, never
        /// null.
        /// </summary>
        public static IList<Modelo.Producao.PcpPosicao> GetTable()
        {
        IList<Modelo.Producao.PcpPosicao> retorno = new List<Modelo.Producao.PcpPosicao>();
            using (SqlConnection db = new SqlConnection( Modelo.Configuracao.RegraNegocio.Conexao))
            {
                db.Open();
                SqlCommand cmd = db.CreateCommand();
                cmd.Connection = db;

                try
                {
                    string q = "";
                    q = q + " select  ";
                    q = q + " Codigo,  ";
                    q = q + " Nome  ";
                    q = q + " from PcpPosicoes ";
                    q = q + " order by Codigo ";
                    cmd.CommandText = q;

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Producao.PcpPosicao item = new Modelo.Producao.PcpPosicao();
                            item.Codigo = dr["Codigo"].ToString() ;
                            item.Nome = dr["Nome"].ToString();
                            retorno.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("PcpPosicaoDAL - Falha na coleta de posições. \n" + ex.Message);
                }

                return retorno;
            }

        }

        #endregion Pesquisar_Combo
    }
}

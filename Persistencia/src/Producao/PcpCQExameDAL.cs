/*
 * Reads, validates, inserts, updates and deletes quality exam rows in the PcpCQExames table,
 * copying them to and from PcpCQExame objects. Each public operation opens its own SqlConnection
 * from Modelo.Configuracao.RegraNegocio.Conexao, so calls share no state and no transaction spans
 * them. Incluir and Alterar first run Consistir, which joins the messages of the per-field checks,
 * and throw if any text comes back. They then call VerSeExiste on a separate connection before
 * writing. Each of the three writes is followed by a LoggDAL.Incluir entry tagged INCL, ALTE or
 * EXCL, and database errors are rethrown as a new Exception whose message starts with the class
 * name and ends with the caught message.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo.Producao;
using System.Text.RegularExpressions;

namespace Persistencia.Producao
{
   /// <summary>
   /// Persistência dos exames de qualidade.
   /// </summary>
   public class PcpCQExameDAL
   {
      // ------------------------------------------------------------------------------------
      // Ler
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para ler um exame de qualidade.
      /// </summary>
      /// <param name="exame">POCO em que serão retornados os dados.</param>
      /// <returns>As inconsistências.</returns>
      public static string Ler(PcpCQExame exame)
      {
         // Stays empty when a row is found and otherwise carries the not-found text, so callers
         // check for an empty string instead of catching an exception for a missing exam.
         string retorno = "";
         using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
         {
            // Conectar
            conn.Open();

            // Instanciar command
            SqlCommand comm = conn.CreateCommand();
            comm.Connection = conn;
            // Only building the query and reading the rows are inside the try, so an exception
            // from conn.Open above propagates without the class-name prefix.
            try
            {
               // top 1 limits the reader to at most one row, so the loop below fills exame either
               // once or not at all.
               comm.CommandText = 
                    " select top 1  " +
                    " Codigo, " +
                    " Nome, " +
                    " Descricao, " + 
                    " Metodologia, " + 
                    " Especificacao " +
                    " from PcpCQExames " +
                    "  where Codigo = @Codigo ";
               // The code is bound as given, without Trim, while the write methods below store
               // trimmed values.
               comm.Parameters.Add(new SqlParameter("@Codigo", exame.Codigo));
               bool existe = false;
               using (SqlDataReader dr = comm.ExecuteReader())
               {
                  while (dr.Read())
                  {
                     existe = true;

                     // Values are copied back untrimmed, unlike GetTable, which trims each column.
                     // A DBNull column becomes an empty string through ToString.
                     exame.Codigo = dr["Codigo"].ToString(); 
                     exame.Nome = dr["Nome"].ToString(); 
                     exame.Descricao = dr["Descricao"].ToString();
                     exame.Metodologia = dr["Metodologia"].ToString();
                     exame.Especificacao = dr["Especificacao"].ToString();
                  }
               }
               // Example: asking for code "X9" with no matching row leaves every field of exame
               // unchanged and returns the not-found text.
               if (!existe)
               {
                  retorno = "Não existe o exame. ";
               }
            }
            catch (Exception ex)
            {
               // The caught exception is not kept as InnerException; only its Message is appended
               // after a line break, so its stack trace is dropped.
               throw new Exception("PcpCQExameDAL - Falha na leitura de exame de qualidade. \n" + ex.Message);
            }
            return retorno;
         }
      }

      // ------------------------------------------------------------------------------------
      // VerSeExiste
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para ver se existe um exame de qualidade.
      /// </summary>
      /// <param name="codigo">Código do exame de qualidade, que será verificado se existe.</param>
      /// <returns>True se existe e false caso contrário.</returns>
      public static bool VerSeExiste(string codigo)
      {
         using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
         {
            // Conectar
            conn.Open();

            // Instanciar command
            SqlCommand comm = conn.CreateCommand();
            comm.Connection = conn;
            try
            {
               // count(*) always yields one int row, even when nothing matches, so the cast of
               // ExecuteScalar below gets an int rather than null.
               comm.CommandText = "select count(*) from PcpCQExames where Codigo = @Codigo ";
               comm.Parameters.Clear();
               comm.Parameters.Add(new SqlParameter("@Codigo", codigo));
               int cont = (int)comm.ExecuteScalar();
               // Any count above zero, including more than one matching row, is reported as
               // existing.
               if (cont == 0)
               {
                  return false;
               }
            }
            catch (Exception ex)
            {
               throw new Exception("PcpCQExameDAL - Falha em ver se existe de exame de qualidade. \n" + ex.Message);
            }
            return true;
         }
      }

      // ------------------------------------------------------------------------------------
      // Incluir
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para incluir um exame de qualidade.
      /// </summary>
      /// <param name="exame">Exame de qualidade a ser cadastrado.</param> 
      /// <returns>Um string vazio se cadastrou e o texto com as críticas se não cadastrou.</returns>
      public static string Incluir(PcpCQExame exame)
      {
         // Validation runs before the existence check, so malformed input is reported even when
         // the code is already taken. A null Codigo throws inside ConsistirCodigo, outside any
         // try, and is not wrapped.
         string strRetorno = PcpCQExameDAL.Consistir(exame);
         if (!strRetorno.Equals(""))
         {
            throw new Exception("PcpCQExameDAL - Erros detectados.\n" + strRetorno);
         }

         // VerSeExiste opens and closes its own connection, separate from the one used for the
         // insert below.
         if (PcpCQExameDAL.VerSeExiste(exame.Codigo))
         {
            throw new Exception("PcpCQExameDAL - Já existe o exame.");
         }

         using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
         using (SqlCommand comm = conn.CreateCommand())
         {
            // Conectar
            conn.Open();
            try
            {
               comm.CommandText =
                   " insert into PcpCQExames ( " +
                   " Codigo, " +
                   " Nome, " +
                   " Descricao, " +
                   " Metodologia, " +
                   " Especificacao " +
                   " ) values ( " +
                   " @Codigo, " +
                   " @Nome, " +
                   " @Descricao, " +
                   " @Metodologia, " +
                   " @Especificacao " +
                   " ) ";

               // Every field is trimmed before it is stored, so " AB1 " is saved as "AB1".
               SqlParameter paramCodigo = new SqlParameter("@Codigo", exame.Codigo.Trim());
               SqlParameter paramNome = new SqlParameter("@Nome", exame.Nome.Trim());
               SqlParameter paramDescricao = new SqlParameter("@Descricao", exame.Descricao.Trim());
               SqlParameter paramMetodologia = new SqlParameter("@Metodologia", exame.Metodologia.Trim());
               SqlParameter paramEspecificacao = new SqlParameter("@Especificacao", exame.Especificacao.Trim());
               
               comm.Parameters.Add(paramCodigo);
               comm.Parameters.Add(paramNome);
               comm.Parameters.Add(paramDescricao);
               comm.Parameters.Add(paramMetodologia);
               comm.Parameters.Add(paramEspecificacao);
               comm.ExecuteNonQuery();

               // The log call is inside the try, so an exception from it is rethrown with the same
               // inclusion-failure text as an insert error.
               Cadastro.LoggDAL.Incluir("PcpCQExame", exame.Codigo, "INCL", "");
            }
            catch (Exception ex)
            {
               throw new Exception("PcpCQExameDAL - Falha na inclusão de exame de qualidade. \n" + ex.Message);
            }
            // Success always returns an empty string. Every failure throws instead of returning
            // the validation text that the summary mentions.
            return "";
         }
      }

      // ------------------------------------------------------------------------------------
      // Alterar
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para alterar um exame de qualidade.
      /// </summary>
      /// <param name="exame">Exame de qualidade a ser alterado.</param>
      /// <returns>Um string vazio se cadastrou e o texto com as críticas se não cadastrou.</returns>
      public static string Alterar(PcpCQExame exame)
      {
         string strRetorno = PcpCQExameDAL.Consistir(exame);
         if (!strRetorno.Equals(""))
         {
            throw new Exception("PcpCQExameDAL - Erros detectados.\n" + strRetorno);
         }

         // Unlike Incluir, the exam must already exist, so this method never creates a row.
         if (!PcpCQExameDAL.VerSeExiste(exame.Codigo))
         {
            throw new Exception("PcpCQExameDAL - Não existe o exame.");
         }

         using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
         using (SqlCommand comm = conn.CreateCommand())
         {
            // Conectar
            conn.Open();

            try
            {
               // Codigo appears only in the where clause, so the key itself cannot be changed
               // here, only the four other columns.
               comm.CommandText =
                   " update PcpCQExames set " +
                   " Nome = @Nome, " +
                   " Descricao = @Descricao, " +
                   " Metodologia = @Metodologia, " +
                   " Especificacao = @Especificacao " +
                   " where Codigo = @Codigo ";
               comm.Connection = conn;
               
               SqlParameter paramCodigo = new SqlParameter("@Codigo", exame.Codigo.Trim());
               SqlParameter paramNome = new SqlParameter("@Nome", exame.Nome.Trim());
               SqlParameter paramDescricao = new SqlParameter("@Descricao", exame.Descricao.Trim());
               SqlParameter paramMetodologia = new SqlParameter("@Metodologia", exame.Metodologia.Trim());
               SqlParameter paramEspecificacao = new SqlParameter("@Especificacao", exame.Especificacao.Trim());
               
               comm.Parameters.Add(paramCodigo);
               comm.Parameters.Add(paramNome);
               comm.Parameters.Add(paramDescricao);
               comm.Parameters.Add(paramMetodologia);
               comm.Parameters.Add(paramEspecificacao);
               comm.ExecuteNonQuery();

               Cadastro.LoggDAL.Incluir("PcpCQExame", exame.Codigo, "ALTE", "");
            }
            catch (Exception ex)
            {
               throw new Exception("PcpCQExameDAL - Falha na alteração de exame de qualidade. \n" + ex.Message);
            }
            // strRetorno is always empty at this point, because any non-empty result of Consistir
            // has already thrown.
            return strRetorno;
         }
      }

      // ------------------------------------------------------------------------------------
      // Excluir
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para excluir um exame de qualidade.
      /// </summary>
      /// <param name="exame">Exame de qualidade a ser excluído.</param>
      /// <returns>Um string vazio se cadastrou e o texto com as críticas se não cadastrou.</returns>
      public static string Excluir(PcpCQExame exame)
      {
         string strRetorno = "";
         // No Consistir call is made here; the only precondition is that the code exists.
         if (!PcpCQExameDAL.VerSeExiste(exame.Codigo))
         {
            throw new Exception("PcpCQExameDAL - Não existe o exame.");
         }

         using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
         using (SqlCommand comm = conn.CreateCommand())
         {
            // Conectar
            conn.Open();

            try
            {
               comm.CommandText =
                   " delete from PcpCQExames where Codigo = @Codigo ";

               // Unlike Incluir and Alterar, the code is bound without Trim.
               SqlParameter paramCodigo = new SqlParameter("@Codigo", exame.Codigo);
               comm.Parameters.Add(paramCodigo);
               comm.ExecuteNonQuery();

               Cadastro.LoggDAL.Incluir("PcpCQExame", exame.Codigo, "EXCL", "");
            }
            catch (Exception ex)
            {
               throw new Exception("PcpCQExameDAL - Falha na exclusão de exame de qualidade. \n" + ex.Message);
            }
            return strRetorno;
         }
      }

      // ------------------------------------------------------------------------------------
      // Consistir
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para fazer a consistência de um exame de qualidade.
      /// </summary>
      /// <param name="exame">Exame de qualidade a ser consistido.</param>
      /// <returns>Um string vazio se a consistência foi OK e o texto com as críticas caso a 
      /// consistência acusou problemas.</returns>
      public static string Consistir(PcpCQExame exame)
      {
         // Every field check runs even after one fails, so the result lists all problems, each
         // ending in Environment.NewLine, and an empty string means the exam is valid. Example: a
         // lowercase code plus an invalid name yield two lines.
         string retorno = "";

         retorno += PcpCQExameDAL.ConsistirCodigo(exame.Codigo);
         retorno += PcpCQExameDAL.ConsistirNome(exame.Nome);
         retorno += PcpCQExameDAL.ConsistirDescricao(exame.Descricao);
         retorno += PcpCQExameDAL.ConsistirMetodologia(exame.Metodologia);
         retorno += PcpCQExameDAL.ConsistirEspecificacao(exame.Especificacao);

         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // ConsistirCodigo
      // ------------------------------------------------------------------------------------
      public static string ConsistirCodigo(string codigo)
      {
         string retorno = "";
         // After Trim, the code must be 1 to 12 characters, each a digit or an uppercase letter
         // A–Z. Example: " AB12 " passes, while "ab12" and a 13-letter code fail. The message
         // shows the code as received, untrimmed.
         if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,12}$)"))
         {
            retorno = "Código inválido. " + codigo + Environment.NewLine;
         }
         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // ConsistirNome
      // ------------------------------------------------------------------------------------
      public static string ConsistirNome(string strNome)
      {
         string retorno = "";
         // Any non-empty result from the shared helper is replaced by this field's own message, so
         // the helper's text itself never reaches the caller.
         if (!Modelo._Util.Util.ConsistirAlfa(strNome, 60).Equals("")) retorno = "Nome inválido.  " + strNome + Environment.NewLine;
         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // ConsistirDescricao
      // ------------------------------------------------------------------------------------
      public static string ConsistirDescricao(string strDescricao)
      {
         string retorno = "";
         if (!Modelo._Util.Util.ConsistirAlfa(strDescricao, 900).Equals("")) retorno = "Descrição inválida.  " + strDescricao + Environment.NewLine;
         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // ConsistirMetodologia
      // ------------------------------------------------------------------------------------
      public static string ConsistirMetodologia(string strMetodologia)
      {
         string retorno = "";
         // Metodologia and Especificacao go through ConsistirAlfaBranco, while Nome and Descricao
         // use ConsistirAlfa.
         if (!Modelo._Util.Util.ConsistirAlfaBranco(strMetodologia, 90).Equals("")) retorno = "Metodologia inválida.  " + strMetodologia + Environment.NewLine;
         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // ConsistirEspecificacao
      // ------------------------------------------------------------------------------------
      public static string ConsistirEspecificacao(string strEspecificacao)
      {
         string retorno = "";
         if (!Modelo._Util.Util.ConsistirAlfaBranco(strEspecificacao, 900).Equals("")) retorno = "Especificação inválida.  " + strEspecificacao + Environment.NewLine;
         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // GetCombo
      // ------------------------------------------------------------------------------------
      public static DataSet GetCombo()
      {
         DataSet ds = new DataSet();
         // PesquisaDAL.Pesquisar receives the query text, the DataSet to fill and null. The rows
         // come back ordered by Nome, with the Nome column first and Codigo second.
         Cadastro.PesquisaDAL.Pesquisar(
            " select " +
            " PcpCQExames.Nome as Nome, " +
            " PcpCQExames.Codigo as Codigo " +
            " from PcpCQExames " +
            " order by PcpCQExames.Nome ", ds, null);
         return ds;
      }

      // ------------------------------------------------------------------------------------
      // GetTable
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para obter uma lista de pcpCQExames.
      /// </summary>
      /// <returns>Uma lista de pcpCQExames</returns>
      public static IList<PcpCQExame> GetTable()
      {
         // Returns every exam ordered by Codigo. An empty table yields an empty list, not null.
         IList<PcpCQExame> lista = new List<PcpCQExame>();
         using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
         {
            // Conectar
            conn.Open();

            // Instanciar command
            SqlCommand comm = conn.CreateCommand();
            comm.Connection = conn;
            try
            {
               comm.CommandText =
                   " select " +
                   " Codigo, " +
                   " Nome, " +
                   " Descricao, " +
                   " Metodologia, " +
                   " Especificacao " +
                   " from PcpCQExames " +
                   " order by Codigo ";

               using (SqlDataReader dr = comm.ExecuteReader())
               {
                  while (dr.Read())
                  {
                     PcpCQExame exame =
                        new PcpCQExame();
                     // Each column is trimmed here, unlike Ler, so values read through the two
                     // methods can differ in surrounding spaces.
                     exame.Codigo = dr["Codigo"].ToString().Trim();
                     exame.Nome = dr["Nome"].ToString().Trim();
                     exame.Descricao = dr["Descricao"].ToString().Trim();
                     exame.Metodologia = dr["Metodologia"].ToString().Trim();
                     exame.Especificacao = dr["Especificacao"].ToString().Trim();
                     lista.Add(exame);
                  }
               }
            }
            catch (Exception ex)
            {
               throw new Exception("PcpCQExameDAL - Falha na coleta de posições. \n" + ex.Message);
            }
            return lista;
         }
      }

   }
}

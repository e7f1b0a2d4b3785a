/*
 * Maintains the PcpCQExamesProdutos table, which links exams to products with per-product
 * description, specification, lower and upper limits and result nature. Ler and the GetTable
 * overloads copy rows into PcpCQExameProduto objects and parse both limits with decimal.Parse.
 * Editar replaces a product's whole set of links inside one SqlTransaction: it deletes the
 * product's existing rows and inserts the entries in produto.Exames, after every entry has passed
 * Consistir. Consistir itself queries the database, through PcpCQExameDAL.VerSeExiste for the exam
 * and ProdutoDAL for the product, so validation reads the database before any write. Errors are
 * rethrown as new exceptions prefixed with the class name.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Producao;
using Persistencia.Cadastro;

namespace Persistencia.Producao
{
   /// <summary>
   /// Persistência dos exames de qualidade por produto.
   /// </summary>
   public class PcpCQExameProdutoDAL
   {
      // ------------------------------------------------------------------------------------
      // Ler
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para ler um exame de qualidade x produto.
      /// </summary>
      /// <param name="exameProduto">POCO em que serão retornados os dados.</param>
      /// <returns>As inconsistências.</returns>
      public static string Ler(PcpCQExameProduto exameProduto)
      {
         // Stays empty when the product and exam pair is found and otherwise holds the not-found
         // text.
         string retorno = "";
         using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
         {
            // Conectar
            conn.Open();

            // Instanciar command
            SqlCommand comm = conn.CreateCommand();
            comm.Connection = conn;
            try
            {
               // The row is located by both product and exam, and top 1 keeps at most one row for
               // the loop below.
               comm.CommandText =
                    " select top 1  " +
                    " PcpCQExamesProdutos.Exame, " +
                    " PcpCQExamesProdutos.Produto, " +
                    " PcpCQExamesProdutos.Descricao, " +
                    " PcpCQExamesProdutos.Especificacao, " +
                    " PcpCQExamesProdutos.LimiteInferior, " + 
                    " PcpCQExamesProdutos.LimiteSuperior, " + 
                    " PcpCQExamesProdutos.NaturezaResultado " +
                    " from PcpCQExamesProdutos " +
                    "  where PcpCQExamesProdutos.Produto = @CodProduto " +
                    "    and PcpCQExamesProdutos.Exame = @CodExame ";
               // Parameters are matched by name, so adding @CodExame before @CodProduto does not
               // affect the query.
               comm.Parameters.Add(new SqlParameter("@CodExame", exameProduto.CodExame));
               comm.Parameters.Add(new SqlParameter("@CodProduto", exameProduto.CodProduto));
               bool existe = false;
               using (SqlDataReader dr = comm.ExecuteReader())
               {
                  while (dr.Read())
                  {
                     existe = true;

                     exameProduto.CodExame = dr["Exame"].ToString(); 
                     exameProduto.CodProduto = dr["Produto"].ToString(); 
                     exameProduto.Descricao = dr["Descricao"].ToString(); 
                     exameProduto.Especificacao = dr["Especificacao"].ToString(); 
                     // Each limit is rebuilt by turning the column into text and parsing it back.
                     // A DBNull limit becomes an empty string, decimal.Parse throws
                     // FormatException, and the catch below rewraps that as a read failure.
                     exameProduto.LimiteInferior = decimal.Parse(dr["LimiteInferior"].ToString());
                     exameProduto.LimiteSuperior = decimal.Parse(dr["LimiteSuperior"].ToString());
                     exameProduto.NaturezaResultado = dr["NaturezaResultado"].ToString();
                  }
               }
               if (!existe)
               {
                  retorno = "Não existe o exame para o produto. ";
               }
            }
            catch (Exception ex)
            {
               throw new Exception("PcpCQExameProdutoDAL - Falha na leitura de exame de qualidade x produto. \n" + ex.Message);
            }
            return retorno;
         }
      }

      // ------------------------------------------------------------------------------------
      // VerSeExiste
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para ver se existe um exame de qualidade x produto.
      /// </summary>
      /// <param name="codProduto">Código do produto, que será verificado se existe.</param>
      /// <param name="codExame">Código do exame, que será verificado se existe.</param>
      /// <returns>True se existe e false caso contrário.</returns>
      public static bool VerSeExiste(string codProduto, string codExame)
      {
         // Starts true and becomes false only on a zero count.
         bool retorno = true;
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
                   "select count(*) " +
                   "from PcpCQExamesProdutos " +
                   " where PcpCQExamesProdutos.Produto = @CodProduto " +
                   "   and PcpCQExamesProdutos.Exame = @CodExame ";
               comm.Parameters.Clear();
               comm.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
               comm.Parameters.Add(new SqlParameter("@CodExame", codExame));
               // count(*) always returns one int row, so the cast is to a non-null int.
               int cont = (int)comm.ExecuteScalar();
               if (cont == 0)
               {
                  retorno = false;
               }
            }
            catch (Exception ex)
            {
               throw new Exception("PcpCQExameProdutoDAL - Falha em ver se existe de exame de qualidade x produto. \n" + ex.Message);
            }
            return retorno;
         }
      }

      // ------------------------------------------------------------------------------------
      // Editar
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para editar um exame de qualidade X produto.
      /// </summary>
      /// <param name="produto">Exames de qualidade a serem cadastrados.</param> 
      /// <returns>Um string vazio se cadastrou e o texto com as críticas se não cadastrou.</returns>
      public static string Editar(Modelo.Cadastro.Produto produto)
      {
         // All entries are validated before the connection opens, so the first invalid one throws
         // and nothing is deleted or inserted. Each Consistir call queries the database for the
         // exam and the product.
         foreach (PcpCQExameProduto exame in produto.Exames)
         {
            string strRetorno = PcpCQExameProdutoDAL.Consistir(exame);
            if (!strRetorno.Equals(""))
            {
               throw new Exception("PcpCQExameProdutoDAL - Erros detectados.\n" + strRetorno);
            }
         }

         // Flag that stays true until the first entry triggers the delete. It is read again after
         // the loop to decide whether a standalone delete is needed.
         bool apaga = true;
         // Holds the product code written to the log: the last entry's CodProduto when entries
         // exist, or produto.Codigo when none were inserted.
         string produtoParaLogg = "";

         using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
         {
            conn.Open();
            // The delete and all inserts share this transaction. If anything throws before Commit,
            // disposing the uncommitted transaction rolls every change back.
            using (SqlTransaction transaction = conn.BeginTransaction())
            using (SqlCommand comm = conn.CreateCommand())
            {
               comm.Transaction = transaction;
               try
               {
                  // If produto.Exames is empty, nothing is inserted and the delete runs after the
                  // loop, using produto.Codigo.
                  foreach (PcpCQExameProduto exame in produto.Exames)
                  {
                     string texto = "";
                     if (apaga)
                     {
                        apaga = false;
                        // produto.Codigo is taken from the first entry, and every insert below
                        // binds that value. All rows therefore go under that product, even if a
                        // later entry carries another CodProduto.
                        produto.Codigo = exame.CodProduto;
                        // Called with produto right after its Codigo was replaced, and before any
                        // row is deleted.
                        Cadastro.ProdutoDAL.Ler(produto);

                        texto +=
                            " delete from PcpCQExamesProdutos " +
                            " where Produto = @CodProduto ";

                        comm.CommandText = texto;
                        comm.Connection = conn;
                        comm.Parameters.Clear();
               
                        SqlParameter paramCodExame = new SqlParameter("@CodExame", exame.CodExame.Trim());
                        SqlParameter paramCodProduto = new SqlParameter("@CodProduto", produto.Codigo.Trim());
                     
                        comm.Parameters.Add(paramCodExame);
                        comm.Parameters.Add(paramCodProduto);
                        // Removes every existing link for the product once, before the first
                        // insert, so the rows left afterwards are exactly the ones inserted below.
                        comm.ExecuteNonQuery();
                     }

                     // Assigned rather than appended, so the delete text built above does not
                     // carry into the insert command.
                     texto =
                        " insert into PcpCQExamesProdutos ( \r\n" +
                        "   Exame, \r\n" +
                        "   Produto, \r\n" +
                        "   Descricao, \r\n" +
                        "   Especificacao, \r\n" +
                        "   LimiteInferior, \r\n" +
                        "   LimiteSuperior, \r\n" +
                        "   NaturezaResultado \r\n" +
                        " ) values ( \r\n" +
                        "   @CodExame, \r\n" +
                        "   @CodProduto, \r\n" +
                        "   @Descricao, \r\n" +
                        "   @Especificacao, \r\n" +
                        "   @LimiteInferior, \r\n" +
                        "   @LimiteSuperior, \r\n" +
                        "   @NaturezaResultado \r\n" +
                        " ) ";

                     comm.CommandText = texto;
                     // The same SqlCommand is reused for every statement, so the previous
                     // statement's parameters must be cleared before the insert's are added.
                     comm.Parameters.Clear();

                     SqlParameter paramCodExame2 = new SqlParameter("@CodExame", exame.CodExame.Trim());
                     SqlParameter paramCodProduto2 = new SqlParameter("@CodProduto", produto.Codigo.Trim());
                     SqlParameter paramDescricao = new SqlParameter("@Descricao", exame.Descricao.Trim());
                     SqlParameter paramEspecificacao = new SqlParameter("@Especificacao", exame.Especificacao.Trim());
                     // The limits are bound as decimals, and NaturezaResultado is bound without
                     // Trim, unlike the text fields above.
                     SqlParameter paramLimiteInferior = new SqlParameter("@LimiteInferior", exame.LimiteInferior);
                     SqlParameter paramLimiteSuperior = new SqlParameter("@LimiteSuperior", exame.LimiteSuperior);
                     SqlParameter paramNaturezaResultado = new SqlParameter("@NaturezaResultado", exame.NaturezaResultado);

                     comm.Parameters.Add(paramCodExame2);
                     comm.Parameters.Add(paramCodProduto2);
                     comm.Parameters.Add(paramDescricao);
                     comm.Parameters.Add(paramEspecificacao);
                     comm.Parameters.Add(paramLimiteInferior);
                     comm.Parameters.Add(paramLimiteSuperior);
                     comm.Parameters.Add(paramNaturezaResultado);
                     comm.ExecuteNonQuery();

                     // Overwritten on each pass, so after the loop it holds the last entry's
                     // product code.
                     produtoParaLogg = exame.CodProduto;
                  }
                  if (apaga)
                  {
                     comm.CommandText =
                         " delete from PcpCQExamesProdutos " +
                         " where Produto = @CodProduto ";
                     comm.Connection = conn;
                     comm.Parameters.Clear();
                     comm.Parameters.Add(new SqlParameter("@CodProduto", produto.Codigo.Trim()));
                     comm.ExecuteNonQuery();
                     produtoParaLogg = produto.Codigo;
                  }
                  // Commit is reached only after the delete and every insert have succeeded.
                  transaction.Commit();
                  // Logging runs after Commit and is tagged INCL. An exception from it reaches the
                  // catch below and is reported as an edit failure, even though the rows are
                  // already committed.
                  LoggDAL.Incluir("PcpCQExameProduto", produtoParaLogg.Trim(), "INCL", "");
               }
               catch (Exception ex)
               {
                  throw new Exception("PcpCQExameProdutoDAL - Falha na edição de exame de qualidade X produto. \n" + ex.Message);
               }
               // Success always returns an empty string; every failure throws.
               return "";
            }
         }
      }
      // ------------------------------------------------------------------------------------
      // Consistir
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para fazer a consistência de um exame de qualidade x produto.
      /// </summary>
      /// <param name="exame">Exame de qualidade a ser consistido.</param>
      /// <returns>Um string vazio se a consistência foi OK e o texto com as críticas caso a 
      /// consistência acusou problemas.</returns>
      public static string Consistir(PcpCQExameProduto exame)
      {
         // Every check runs and the messages are joined, so an unknown exam plus an inactive
         // product produce two lines. Each limit goes through ToString and is checked on its own
         // by ConsistirLimite.
         string retorno = "";

         retorno += PcpCQExameProdutoDAL.ConsistirExame(exame.CodExame);
         retorno += PcpCQExameProdutoDAL.ConsistirProduto(exame.CodProduto);
         retorno += PcpCQExameProdutoDAL.ConsistirDescricao(exame.Descricao);
         retorno += PcpCQExameProdutoDAL.ConsistirEspecificacao(exame.Especificacao);
         retorno += PcpCQExameProdutoDAL.ConsistirLimite(exame.LimiteInferior.ToString());
         retorno += PcpCQExameProdutoDAL.ConsistirLimite(exame.LimiteSuperior.ToString());
         retorno += PcpCQExameProdutoDAL.ConsistirNaturezaResultado(exame.NaturezaResultado);

         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // ConsistirExame
      // ------------------------------------------------------------------------------------
      public static string ConsistirExame(string strExame)
      {
         string retorno = "";
         // An exam code is valid only if PcpCQExameDAL.VerSeExiste finds it, which costs one query
         // per entry.
         if (!PcpCQExameDAL.VerSeExiste(strExame)) retorno = "Exame inválido.  " + strExame + Environment.NewLine;
         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // ConsistirProduto
      // ------------------------------------------------------------------------------------
      public static string ConsistirProduto(string strProduto)
      {
         string retorno = "";
         // The product is read only when it exists. Status is tested after Lote and overwrites the
         // message, so a product without lot control that is also inactive reports only the
         // inactive text.
         if (!ProdutoDAL.Existe(strProduto)) retorno = "Código produto inválido.  " + strProduto + Environment.NewLine;
         if (retorno.Equals(""))
         {
            Modelo.Cadastro.Produto p = new Modelo.Cadastro.Produto();
            p.Codigo = strProduto;
            ProdutoDAL.Ler(p);
            // Lote must be exactly "S" and Status exactly "A"; string Equals is ordinal and
            // case-sensitive, so "s" or "a" fail.
            if (!p.Lote.Equals("S")) retorno = "Produto inválido - Sem controle de lote.  " + strProduto + Environment.NewLine;
            if (!p.Status.Equals("A")) retorno = "Produto inválido - Inativo.  " + strProduto + Environment.NewLine;
         }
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
      // ConsistirEspecificacao
      // ------------------------------------------------------------------------------------
      public static string ConsistirEspecificacao(string strEspecificacao)
      {
         string retorno = "";
         if (!Modelo._Util.Util.ConsistirAlfaBranco(strEspecificacao, 900).Equals("")) retorno = "Especificação inválida.  " + strEspecificacao + Environment.NewLine;
         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // ConsistirLimite
      // ------------------------------------------------------------------------------------
      public static string ConsistirLimite(string strLimite)
      {
         string retorno = "";
         // Both limits pass through this method with the same arguments.
         if (!Modelo._Util.Util.ConsistirNum(strLimite, 4, -999999999, 999999999).Equals("")) retorno = "Limite inválido.  " + strLimite + Environment.NewLine;
         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // ConsistirNaturezaResultado
      // ------------------------------------------------------------------------------------
      public static string ConsistirNaturezaResultado(string strNaturezaResultado)
      {
         string retorno = "";
         // The value must be accepted by ConsistirFaixa against the list in
         // PcpCQExameProduto.NaturezasResultadosValidas.
         if (!Modelo._Util.Util.ConsistirFaixa(strNaturezaResultado,
            PcpCQExameProduto.NaturezasResultadosValidas).Equals(""))
            retorno = "Natureza do resultado inválida.  " + strNaturezaResultado + Environment.NewLine;
         return retorno;
      }

      // ------------------------------------------------------------------------------------
      // GetTable
      // ------------------------------------------------------------------------------------
      /// <summary>
      /// Método para obter uma lista de pcpCQExamesProdutos.
      /// </summary>
      /// <returns>Uma lista de pcpCQExamesProdutos</returns>
      public static IList<PcpCQExameProduto> GetTable(string codProdutoInferior, string codProdutoSuperior)
      {
         // Returns the links whose product code lies between the two trimmed bounds, inclusive
         // under the column's collation, ordered by product and then exam. An empty result gives
         // an empty list.
         IList<PcpCQExameProduto> lista = new List<PcpCQExameProduto>();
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
                   " PcpCQExamesProdutos.Exame, " +
                   " PcpCQExamesProdutos.Produto, " +
                   " PcpCQExamesProdutos.Descricao, " +
                   " PcpCQExamesProdutos.Especificacao, " +
                   " PcpCQExamesProdutos.LimiteInferior, " +
                   " PcpCQExamesProdutos.LimiteSuperior, " +
                   " PcpCQExamesProdutos.NaturezaResultado " +
                   " from PcpCQExamesProdutos " +
                   " where PcpCQExamesProdutos.Produto between @CodProdutoInf and @CodProdutoSup " +
                   " order by PcpCQExamesProdutos.Produto, PcpCQExamesProdutos.Exame";

               SqlParameter paramProdutoInf = new SqlParameter("@CodProdutoInf", codProdutoInferior.Trim());
               SqlParameter paramProdutoSup = new SqlParameter("@CodProdutoSup", codProdutoSuperior.Trim());

               comm.Parameters.Add(paramProdutoInf);
               comm.Parameters.Add(paramProdutoSup);

               using (SqlDataReader dr = comm.ExecuteReader())
               {
                  while (dr.Read())
                  {
                     PcpCQExameProduto exameProduto =
                        new PcpCQExameProduto();
                     exameProduto.CodExame = dr["Exame"].ToString().Trim();
                     exameProduto.CodProduto = dr["Produto"].ToString().Trim();
                     exameProduto.Descricao = dr["Descricao"].ToString().Trim();
                     exameProduto.Especificacao = dr["Especificacao"].ToString().Trim();
                     // Limits are parsed the same way as in Ler, but the text columns are trimmed
                     // here, unlike in Ler.
                     exameProduto.LimiteInferior = decimal.Parse(dr["LimiteInferior"].ToString());
                     exameProduto.LimiteSuperior = decimal.Parse(dr["LimiteSuperior"].ToString());
                     exameProduto.NaturezaResultado = dr["NaturezaResultado"].ToString().Trim();
                     lista.Add(exameProduto);
                  }
               }
            }
            catch (Exception ex)
            {
               throw new Exception("PcpCQExameProdutoDAL - Falha na coleta de exames de qualidade x produtos. \n" + ex.Message);
            }
            return lista;
         }
      }

      public static IList<PcpCQExameProduto> GetTable()
      {
         // Uses "" and "z" as bounds, so any code that sorts after "z", such as "za", is left out.
         return GetTable("", "z");
      }
      public static IList<PcpCQExameProduto> GetTable(string codProduto)
      {
         // Equal bounds turn between into a match on one product code. For example, GetTable("P1")
         // returns only the rows whose Produto is "P1".
         return GetTable(codProduto, codProduto);
      }
   }
}

/*
 * Reads and writes country records in the Paises table, mapping the Codigo, Nome and CodBACEN
 * columns onto Modelo.Cadastro.Pais. Each database method opens its own connection from
 * RegraNegocio.Conexao. Database errors are rethrown as a new exception whose text is a PaisDAL
 * prefix plus the inner message. Incluir and Alterar run Consistir first and throw if it reports
 * errors. Incluir, Alterar and Excluir then call Existe on a separate connection before writing,
 * and record each successful write through LoggDAL.Incluir with the codes INCL, ALTE or EXCL.
 */
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    public class PaisDAL
    {
        //Busca o país no banco, conforme o código informado no país.
        //Preenche o país com os dados obtidos e retorna vazio, ou a mensagem de erro se não encontrar.
        public static string Ler(Modelo.Cadastro.Pais pais)
        {
            // Stays empty on success; only a missing row sets a message, so a missing country
            // comes back as a return value rather than an exception.
            string retorno = "";
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                // Open and CreateCommand sit outside the try, so a connection failure reaches the
                // caller without the PaisDAL prefix.
                cn.Open();
                SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;

                try
                {
                    string stringSql = "select top 1 " +
                        "  Codigo, " +
                        "  Nome," +
                        "  CodBACEN " +
                        "from Paises " +
                        "where Codigo = @Id ";

                    cm.CommandText = stringSql;
                    cm.Parameters.Add(new SqlParameter("@Id", pais.Id));
                    bool achou = false;
                    // The query has top 1, so the loop body runs at most once; achou records
                    // whether that row came back, and the object passed in is overwritten in
                    // place.
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            achou = true;
                            pais.Id = dr["Codigo"].ToString();
                            pais.Nome = dr["Nome"].ToString();
                            pais.IdBACEN = dr["CodBACEN"].ToString();
                        }
                    }
                    if (!achou)
                    {
                        retorno = "Não existe o país " + pais.Id;
                    }
                }
                catch (System.Exception x)
                {
                    // The original exception is replaced; only its Message survives, after the
                    // prefix and a newline.
                    throw new System.Exception("PaisDAL - Falha na leitura de país. \n" + x.Message);
                }
                return retorno;
            }
        }

        //Verifica se já existe o país.
        //Retorna true se existir e false se não existir.
        public static bool Existe(string id)
        {
            // Starts true and only a count of zero flips it, so any positive count, including more
            // than one row, reports existence.
            bool retorno = true;
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;

                try
                {
                    
                    string sqlCount = "select count(*) from Paises where Codigo = @Id ";
                    cm.CommandText = sqlCount;

                    cm.Parameters.Clear();
                    // The key is trimmed before comparing, while Ler and Incluir send pais.Id as
                    // given; a null id throws inside the try and is wrapped with this method's
                    // message.
                    cm.Parameters.Add(new SqlParameter("@Id", id.Trim()));
                    // count(*) comes back from ExecuteScalar as a boxed int, which makes the
                    // direct cast work.
                    int registros = (int)cm.ExecuteScalar();
                    if (registros == 0)
                    {
                        retorno = false;
                    }
                }
                catch (System.Exception x)
                {
                    throw new System.Exception("PaisDAL - Falha em ver se existe de país. \n" + x.Message);
                }
                return retorno;
            }
        }

        //Inclui um novo país no banco.
        //retorna vazio se ok e uma exceção se não conseguir incluir.
        public static string Incluir(Modelo.Cadastro.Pais pais)
        {
            // Validation runs before any database access, and all field errors arrive together in
            // one message.
            string erros = Consistir(pais);
            if (!erros.Equals(""))
            {
                throw new System.Exception("PaisDAL - Erros detectados. \n" + erros);
            }

            // This check and the insert use different connections and no transaction.
            if (Existe(pais.Id))
            {
                // Thrown outside the try, so this message is not wrapped in the inclusion-failure
                // text.
                throw new System.Exception("PaisDAL - Já existe o país.");
            }

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    try
                    {
                        cn.Open();
                        cm.CommandText = @"
    insert into Paises (
      Codigo, 
      Nome,
      CodBACEN
  ) Values (
      @Id, 
      @Nome,
      @CodBACEN
    )";
                        cm.Parameters.Add(new SqlParameter("@Id", pais.Id));
                        cm.Parameters.Add(new SqlParameter("@Nome", pais.Nome));
                        cm.Parameters.Add(new SqlParameter("@CodBACEN", pais.IdBACEN));
                        cm.ExecuteNonQuery();
    
                        // Runs after the insert has executed, so an exception from logging is
                        // reported as an inclusion failure although the row is already written.
                        LoggDAL.Incluir("Pais", pais.Id, "INCL", "");
                    }
                    catch (System.Exception x)
                    {
                        throw new System.Exception("PaisDAL - Falha na inclusão de país. \n" + x.Message);
                    }
                    return "";
                }
            }
        }

        //Altera o país no banco.
        //retorna vazio se ok e uma exceção se não conseguir alterar.
        public static string Alterar(Modelo.Cadastro.Pais pais)
        {
            string erros = Consistir(pais);
            if (!erros.Equals(""))
            {
                throw new System.Exception("PaisDAL - Erros detectados. \n" + erros);
            }

            if (!Existe(pais.Id))
            {
                throw new System.Exception("PaisDAL - Não existe o pais.");
            }

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    try
                    {
                        cn.Open();
                        // Codigo appears only in the where clause, so an update can change Nome
                        // and CodBACEN but never the key.
                        cm.CommandText = @"
    update Paises set
    Nome = @Nome,
    CodBACEN = @CodBACEN
    where Codigo = @Id";
                        cm.Connection = cn;
                        cm.Parameters.Add(new SqlParameter("@Id", pais.Id));
                        cm.Parameters.Add(new SqlParameter("@Nome", pais.Nome));
                        cm.Parameters.Add(new SqlParameter("@CodBACEN", pais.IdBACEN));
                        cm.ExecuteNonQuery();

                        // Like in Incluir, a logging failure here is wrapped as an alteration
                        // failure after the update has already run.
                        LoggDAL.Incluir("Pais", pais.Id, "ALTE", "");
                    }
                    catch (System.Exception x)
                    {
                        throw new System.Exception("PaisDAL - Falha na alteração de país. \n" + x.Message);
                    }
                    // erros is always empty at this point, because a non-empty value would have
                    // thrown above.
                    return erros;
                }
            }
        }

        //Exclui um país do banco.
        //retorna vazio se ok e uma exceção se não conseguir apagar.
        public static string Excluir(Modelo.Cadastro.Pais pais)
        {
            string retorno = "";
            // Excluir checks only existence and does not call Consistir.
            if (!Existe(pais.Id))
            {
                throw new System.Exception("PaisDAL - Não existe o país.");
            }

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cm = cn.CreateCommand())
                {
                    try
                    {
                        cn.Open();
                        cm.CommandText = @" delete from Paises where Codigo = @Id ";
                        cm.Parameters.Add(new SqlParameter("@Id", pais.Id));
                        cm.ExecuteNonQuery();

                        LoggDAL.Incluir("Pais", pais.Id, "EXCL", "");
                    }
                    catch (System.Exception x)
                    {
                        throw new System.Exception("PaisDAL - Falha na exclusão de país. \n" + x.Message);
                    }
                    return retorno;
                }
            }
        }

        //Faz a crítica dos dados do país. Não mexe no banco.
        //Retorna as críticas se der erro, ou vazio se data for válido.
        public static string Consistir(Modelo.Cadastro.Pais pais)
        {
            // Each check returns either "" or one line ending in a newline, so the result lists
            // every failing field in order: Id, then Nome, then IdBACEN.
            string erros = "";
            erros += ConsistirIdPais(pais.Id);
            erros += ConsistirNome(pais.Nome);
            erros += ConsistirIdBACEN(pais.IdBACEN);
            return erros;
        }

        public static string ConsistirIdPais(string x)
        {
            string erro = "";
            // Any non-empty result from ConsistirAlfa counts as invalid; 6 is passed as the length
            // argument for the country code, and the message echoes the rejected value, e.g.
            // "Código País inválido. " followed by the value and a newline.
            if (!Modelo._Util.Util.ConsistirAlfa(x, 6).Equals(""))
                erro = "Código País inválido. " + x + System.Environment.NewLine;
            return erro;
        }

        public static string ConsistirNome(string x)
        {
            string erro = "";
            // Same pattern as the code check, with 50 passed for the name.
            if (!Modelo._Util.Util.ConsistirAlfa(x, 50).Equals(""))
                erro = "Nome inválido. " + x + System.Environment.NewLine;
            return erro;
        }

        public static string ConsistirIdBACEN(string x)
        {
            string erro = "";
            // Same pattern again, with 4 passed for the BACEN code.
            if (!Modelo._Util.Util.ConsistirAlfa(x, 4).Equals(""))
                erro = "Id para BACEN inválido. " + x + System.Environment.NewLine;
            return erro;
        }

        // ---------------------
        // Coleções
        // ---------------------

        // Retorn uma tabela paises.
        public static IList<Modelo.Cadastro.Pais> GetTablePaises()
        {
            // An empty table yields an empty list, never null.
            IList<Modelo.Cadastro.Pais> tb = new List<Modelo.Cadastro.Pais>();

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                cn.Open();
                SqlCommand cm = cn.CreateCommand();
                cm.Connection = cn;

                try
                {
                    string stringSql = @"  select 
    Codigo, 
    Nome,
    CodBACEN
  from Paises
  order by Codigo ";

                    cm.CommandText = stringSql;
                    // Each row becomes a new Pais, and the list keeps the order given by order by
                    // Codigo.
                    using (SqlDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            Modelo.Cadastro.Pais p = new Modelo.Cadastro.Pais();
                            p.Id = dr["Codigo"].ToString();
                            p.Nome = dr["Nome"].ToString();
                            p.IdBACEN = dr["CodBACEN"].ToString();
                            tb.Add(p);
                        }
                    }
                }
                catch (System.Exception x)
                {
                    throw new System.Exception("PaisDAL - Falha na coleta de países. \n" + x.Message);
                }
                return tb;
            }
        }

        //Retorna paises para um combo.
        public static DataSet GetCombo()
        {
            DataSet ds = new DataSet();
            // The Nome column is built for display: Codigo "BRA " and Nome "Brasil" become "BRA
            // [Brasil]", with two spaces before the bracket. Codigo is returned as the value
            // column.
            PesquisaDAL.Pesquisar(@"select 
  rtrim(Codigo) + '  [' + rtrim(Nome) + ']' as Nome, 
  Codigo as Codigo 
from Paises 
order by Codigo ", ds, null);

            // Returns the same DataSet instance that was handed to PesquisaDAL.Pesquisar.
            return ds;
        }
    }
}

/*
 * Reads, lists, validates, inserts, updates and deletes PDV rows in the SQL Server table PDVs.
 * Every method opens its own connection from RegraNegocio.Conexao except the Ler overload that
 * receives a caller's SqlCommand. Incluir and Alterar run in a fixed order: Consistir validates
 * the fields, Existe checks the Id on a separate connection, the write runs, and LoggDAL.Incluir
 * records an action code. Excluir only checks existence before deleting. Database and parsing
 * errors are rethrown as a plain Exception with a "PDVDAL - " prefix and the inner message, so
 * callers see only the text and not the original exception type.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using System.Data;
using _Util = Modelo._Util.Util;
using Modelo.Configuracao;
using System.Text.RegularExpressions;

namespace Persistencia.Configuracao
{
  public class PDVDAL
  {
    /// <summary>
    /// Fills the passed pdv in place from the row whose Id equals pdv.Id. It returns "" when a row
    /// is found and "Não existe PDV. &lt;id&gt;" when none is, so callers must check the string
    /// rather than expect an exception for a missing record.
    /// </summary>
    public static string Ler(PDV pdv)
    {
      string erro = "";
      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        conn.Open();
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;
        try
        {
          // top 1 limits the reader to one row, so the loop below runs at most once. StatusNome
          // turns 'A' into Ativo and 'I' into Inativo and passes any other code through unchanged.
          string txt =
            "select top 1 \r\n" +
            "      Id, \r\n" +
            "      Filial,\r\n" +
            "      Numero,\r\n" +
            "      Descricao,\r\n" +
            "      Endereco,\r\n" +
            "      Status,\r\n" +
            "      case\r\n" +
            "        when Status = 'A' then 'Ativo'\r\n" +
            "        when Status = 'I' then 'Inativo'\r\n" +
            "        else Status\r\n" +
            "        end as StatusNome,\r\n" +
            "      Serie \r\n" +
            " from PDVs \r\n" +
            "where Id = @Id ";

          command.CommandText = txt;
          command.Parameters.Add(new SqlParameter("@Id", pdv.Id));


          bool existe = false;
          using (SqlDataReader dr = command.ExecuteReader())
          {
            while (dr.Read())
            {
              existe = true;

              pdv.Id = dr["Id"].ToString();
              pdv.CodFilial = dr["Filial"].ToString();
              // A NULL Numero reads as "" through ToString, and int.Parse("") throws; the catch
              // below turns that into a read failure.
              pdv.Numero = int.Parse(dr["Numero"].ToString());
              pdv.Descricao = dr["Descricao"].ToString();
              pdv.Endereco = dr["Endereco"].ToString();
              pdv.Status = dr["Status"].ToString();
              pdv.StatusNome = dr["StatusNome"].ToString();
              pdv.CodSerie = dr["Serie"].ToString();
            }
          }

          // When no row matches, pdv keeps whatever values it already had; the returned message is
          // the only sign that nothing was loaded.
          if (!existe)
          {
            erro = "Não existe PDV. " + pdv.Id;
          }
        }
        catch (Exception ex)
        {
          throw new Exception("PDVDAL - Falha na leitura de pdv. \n" + ex.Message);
        }

        return erro;
      }
    }

    public static string Ler(PDV pdv, SqlCommand command)
    {
      string erro = "";
      try
      {
        string txt =
          "select top 1 \r\n" +
          "      Id, \r\n" +
          "      Filial,\r\n" +
          "      Numero,\r\n" +
          "      Descricao,\r\n" +
          "      Endereco,\r\n" +
          "      Status,\r\n" +
          "      case\r\n" +
          "        when Status = 'A' then 'Ativo'\r\n" +
          "        when Status = 'I' then 'Inativo'\r\n" +
          "        else Status\r\n" +
          "        end as StatusNome,\r\n" +
          "      Serie \r\n" +
          " from PDVs \r\n" +
          "where Id = @Id ";

        command.CommandText = txt;
        command.Parameters.Add(new SqlParameter("@Id", pdv.Id));


        bool existe = false;
        using (SqlDataReader dr = command.ExecuteReader())
        {
          while (dr.Read())
          {
            existe = true;

            pdv.Id = dr["Id"].ToString();
            pdv.CodFilial = dr["Filial"].ToString();
            pdv.Numero = int.Parse(dr["Numero"].ToString());
            pdv.Descricao = dr["Descricao"].ToString();
            pdv.Endereco = dr["Endereco"].ToString();
            pdv.Status = dr["Status"].ToString();
            pdv.StatusNome = dr["StatusNome"].ToString();
            pdv.CodSerie = dr["Serie"].ToString();
          }
        }

        if (!existe)
        {
          erro = "Não existe PDV. " + pdv.Id;
        }
      }
      catch (Exception ex)
      {
        throw new Exception("PDVDAL - Falha na leitura de pdv com transação. \n" + ex.Message);
      }

      return erro;
    }


    /// <summary>
    /// Trims the id, counts the matching rows, and returns false only when the count is 0.
    /// </summary>
    public static bool Existe(string id)
    {
      bool txt = true;
      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        conn.Open();
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;
        try
        {
          command.CommandText = "select count(*) from PDVs where Id = @Id ";

          command.Parameters.Clear();
          command.Parameters.Add(new SqlParameter("@Id", id.Trim()));
          // count(*) returns an int in SQL Server, which is why the direct cast from ExecuteScalar
          // works.
          int conta = (int)command.ExecuteScalar();

          if (conta == 0)
          {
            txt = false;
          }

        }
        catch (Exception ex)
        {
          throw new Exception("PDVDAL - Falha na ver se existe de pdv. \n" + ex.Message);
        }

        return txt;
      }
    }

    /// <summary>
    /// Validation errors throw with every message joined together, and an existing Id throws as a
    /// duplicate. On success the method always returns "". The existence check and the insert use
    /// separate connections.
    /// </summary>
    public static string Incluir(PDV pdv)
    {
      string erro = Consistir(pdv);
      if (erro != "")
      {
        throw new Exception("PDVDAL - Erros detectados. \n" + erro);
      }
      if (Existe(pdv.Id))
      {
        throw new Exception("PDVDAL - Já existe o pdv.");
      }

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        using (SqlCommand command = conn.CreateCommand())
        {
          conn.Open();
          try
          {
            string txt = "insert into PDVs (\r\n" +
                         "   Id, \r\n" +
                         "   Filial,\r\n" +
                         "   Numero,\r\n" +
                         "   Descricao,\r\n" +
                         "   Endereco,\r\n" +
                         "   Status,\r\n" +
                         "   Serie\r\n" +
                         ") values (\r\n" +
                         "   @Id, \r\n" +
                         "   @Filial,\r\n" +
                         "   @Numero,\r\n" +
                         "   @Descricao,\r\n" +
                         "   @Endereco,\r\n" +
                         "   @Status,\r\n" +
                         "   @Serie\r\n" +
                         ")";

            command.CommandText = txt;

            command.Parameters.Clear();
            // Id and all text fields are stored trimmed, so "PDV01 " is saved as "PDV01". This
            // matches the trimmed lookup that Existe performs.
            command.Parameters.Add(new SqlParameter("@Id", pdv.Id.Trim()));
            command.Parameters.Add(new SqlParameter("@Filial", pdv.CodFilial.Trim()));
            command.Parameters.Add(new SqlParameter("@Numero", pdv.Numero));
            command.Parameters.Add(new SqlParameter("@Descricao", pdv.Descricao.Trim()));
            command.Parameters.Add(new SqlParameter("@Endereco", pdv.Endereco.Trim()));
            command.Parameters.Add(new SqlParameter("@Status", pdv.Status.Trim()));
            command.Parameters.Add(new SqlParameter("@Serie", pdv.CodSerie.Trim()));

            command.ExecuteNonQuery();

            // The log entry is written after the insert has already executed with no transaction
            // around both. If logging throws, the caller gets an inclusion failure even though the
            // row was stored.
            LoggDAL.Incluir("PDV", pdv.Id, "INCL", "");
          }
          catch (Exception ex)
          {
            throw new Exception("PDVDAL - Falha na inclusão de pdv. \n" + ex.Message);
          }

          return "";
        }
      }
    }

    /// <summary>
    /// Updates every column except Id for the row matching the trimmed Id. A missing row throws
    /// before any update runs. The returned erro is always "" here, because any non-empty
    /// validation result has already thrown.
    /// </summary>
    public static string Alterar(PDV pdv)
    {
      string erro = Consistir(pdv);
      if (erro != "")
      {
        throw new Exception("PDVDAL - Erros detectados. \n" + erro);
      }
      if (!Existe(pdv.Id))
      {
        throw new Exception("PDVDAL - Não existe o pdv.");
      }

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        using (SqlCommand command = conn.CreateCommand())
        {
          conn.Open();
          try
          {
            string txt =
              "update PDVs set\r\n" +
              "   Filial = @Filial,\r\n" +
              "   Numero = @Numero,\r\n" +
              "   Descricao = @Descricao,\r\n" +
              "   Endereco = @Endereco,\r\n" +
              "   Status = @Status,\r\n" +
              "   Serie = @Serie\r\n" +
              "where Id = @Id";

            command.CommandText = txt;


            command.Parameters.Add(new SqlParameter("@Id", pdv.Id.Trim()));
            command.Parameters.Add(new SqlParameter("@Filial", pdv.CodFilial.Trim()));
            command.Parameters.Add(new SqlParameter("@Numero", pdv.Numero));
            command.Parameters.Add(new SqlParameter("@Descricao", pdv.Descricao.Trim()));
            command.Parameters.Add(new SqlParameter("@Endereco", pdv.Endereco.Trim()));
            command.Parameters.Add(new SqlParameter("@Status", pdv.Status.Trim()));
            command.Parameters.Add(new SqlParameter("@Serie", pdv.CodSerie.Trim()));

            command.ExecuteNonQuery();

            // Logged with action "ALTE" after the update, under the same no-transaction ordering
            // as the insert.
            LoggDAL.Incluir("PDV", pdv.Id, "ALTE", "");
          }
          catch (Exception ex)
          {
            throw new Exception("PDVDAL - Falha na alteração de pdv. \n" + ex.Message);
          }

          return erro;
        }
      }
    }

    /// <summary>
    /// Runs no field validation before deleting. Existence is checked with the trimmed Id, but the
    /// delete and the log entry use pdv.Id as given.
    /// </summary>
    public static string Excluir(PDV pdv)
    {
      string erro = "";
      
      if (!Existe(pdv.Id))
      {
        throw new Exception("PDVDAL - Não existe o pdv.");
      }

      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        using (SqlCommand command = conn.CreateCommand())
        {
          conn.Open();
          try
          {
            string txt = " delete from PDVs where Id = @Id ";
            command.CommandText = txt;

            command.Parameters.Add(new SqlParameter("@Id", pdv.Id));
            command.ExecuteNonQuery();

            // Logged with action "EXCL" only after ExecuteNonQuery returns.
            LoggDAL.Incluir("PDV", pdv.Id, "EXCL", "");
          }
          catch (Exception ex)
          {
            throw new Exception("PDVDAL - Falha na exclusão de pdv." + pdv.Id.Trim() + "\n" + ex.Message);
          }

          return erro;
        }
      }
    }

    /// <summary>
    /// Concatenates the result of every field check, so an empty string means all checks passed.
    /// For example, an Id "A-1" and a Status outside StatusValidos give "Id inválido. A-1" and
    /// "Status invalido. …" joined, each followed by a newline. The Filial and Serie messages add
    /// no newline, so they run straight into the next message.
    /// </summary>
    public static string Consistir(PDV pdv)
    {
      string erro =
      ConsistirId(pdv.Id) +
      ConsistirFilial(pdv.CodFilial) +
      ConsistirNumero(pdv.Numero.ToString()) +
      ConsistirDescricao(pdv.Descricao) +
      ConsistirEndereco(pdv.Endereco) +
      ConsistirStatus(pdv.Status) +
      ConsistirSerie(pdv.CodSerie);


      return erro;
    }


    public static string ConsistirId(string codigo)
    {
      string erro1 = "";

      // After trimming, the Id must be 1 to 16 ASCII letters or digits. "PDV01" passes, while
      // "PDV-01", "" and a 17-character code fail.
      if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Za-z]{1,16}$)"))
      {
        erro1 = "Id inválido. " + codigo + Environment.NewLine;
      }

      return erro1;
    }

    public static string ConsistirFilial(string x)
    {
      string erro = "";

      // This check queries the database through FilialDAL.Existe, so a call to Consistir also
      // makes database round trips.
      if (!FilialDAL.Existe(x))
      {
        erro = "Filial não existe." + x;
      }

      return erro;
    }


    public static string ConsistirNumero(string x)
    {
      string txt = "";
      // Numero is an int converted to text, so only the limits passed to ConsistirNum can reject
      // it; any non-empty result from ConsistirNum marks it invalid.
      if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999999)!="") txt = "Número inválido. " + x + Environment.NewLine;
      return txt;
    }

    public static string ConsistirDescricao(string x)
    {
      string txt = "";
      if (Modelo._Util.Util.ConsistirAlfa(x, 50)!="") txt = "Descrição invalida. " + x + Environment.NewLine;
      return txt;
    }

    public static string ConsistirEndereco(string x)
    {
      string txt = "";
      if (Modelo._Util.Util.ConsistirAlfa(x, 100)!="") txt = "Endereço invalido. " + x + Environment.NewLine;
      return txt;
    }

    public static string ConsistirStatus(string x)
    {
      string txt = "";
      // Status is accepted only when ConsistirFaixa finds it within PDV.StatusValidos.
      if (Modelo._Util.Util.ConsistirFaixa(x, PDV.StatusValidos)!="") txt = "Status invalido. " + x + Environment.NewLine;
      return txt;
    }

    public static string ConsistirSerie(string x)
    {
      string erro = "";

      // Like the Filial check, this one queries the database, here through SerieNotaDAL.Existe.
      if (!SerieNotaDAL.Existe(x))
      {
        erro = "Serie não existe." + x;
      }

      return erro;
    }

    /// <summary>
    /// Returns every PDV row as a new object, ordered by Id. An empty table yields an empty list,
    /// never null. Numero is not read here, so each item keeps the default Numero of a new PDV.
    /// </summary>
    public static IList<PDV> GetTable()
    {
      IList<PDV> lista = new List<PDV>();
      using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        conn.Open();
        SqlCommand command = conn.CreateCommand();
        command.Connection = conn;
        try
        {
          string txt =
            "select\r\n" +
            "      Id, \r\n" +
            "      Filial,\r\n" +
            "      Numero,\r\n" +
            "      Descricao,\r\n" +
            "      Endereco,\r\n" +
            "      Status,\r\n" +
            "      case\r\n" +
            "        when Status = 'A' then 'Ativo'\r\n" +
            "        when Status = 'I' then 'Inativo'\r\n" +
            "        else Status\r\n" +
            "        end as StatusNome,\r\n" +
            "      Serie \r\n" +
            " from PDVs \r\n" +
            "order by Id ";

          command.CommandText = txt;

          using (SqlDataReader dr = command.ExecuteReader())
          {
            while (dr.Read())
            {
              PDV obj = new PDV();

              obj.Id = dr["Id"].ToString();
              obj.CodFilial = dr["Filial"].ToString();
              obj.Descricao = dr["Descricao"].ToString();
              obj.Endereco = dr["Endereco"].ToString();
              obj.Status = dr["Status"].ToString();
              obj.StatusNome = dr["StatusNome"].ToString();
              obj.CodSerie = dr["Serie"].ToString();

              lista.Add(obj);
            }
          }
        }
        catch (Exception ex)
        {
          throw new Exception("PDVDAL - Falha na coleta de pdvs. \n" + ex.Message);
        }

        return lista;
      }
    }

    /// <summary>
    /// Builds a DataSet for lookup lists with two columns: Nome (Descricao with trailing spaces
    /// removed) and Codigo (trimmed Id), ordered by Id and filled by PesquisaDAL.Pesquisar.
    /// </summary>
    public static DataSet GetCombo()
    {
      DataSet ds = new DataSet();
      PesquisaDAL.Pesquisar(
        " select " +
        "   rtrim(Descricao) as Nome, " +
        "   rtrim(Id) as Codigo " +
        " from Pdvs " +
        " order by Id ", ds);

      return ds;
    }
  }
}

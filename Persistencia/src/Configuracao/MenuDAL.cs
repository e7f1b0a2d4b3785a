/*
 * Reads, validates and writes rows of the Menus table, where each row is keyed by Codigo and
 * carries a Nome. Every public method opens its own SqlConnection from RegraNegocio.Conexao.
 * Incluir and Alterar first run Consistir, whose joined messages must be empty, then Existe on a
 * separate connection, and only then run the insert or update. Excluir skips validation but still
 * checks Existe. Each successful write is followed by a LoggDAL.Incluir entry tagged INCL, ALTE or
 * EXCL, and database errors are rethrown as plain Exception with a MenuDAL prefix and the inner
 * message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Persistencia.Configuracao
{
  public class MenuDAL
  {
    /// <summary>
    /// Looks up one menu by menu.Id and copies Codigo and Nome back into the same object. Returns
    /// an empty string when a row was found and "Não Existe" otherwise, and leaves menu unchanged
    /// in that case, so callers test the returned text rather than catching an exception for
    /// absence.
    /// </summary>
    public static string Ler(Menu menu)
    {
      string ret = "";
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        connection.Open();
        SqlCommand command = connection.CreateCommand();
        command.Connection = connection;
        try
        {
          string sql = "";
          sql += " select top 1  ";
          sql += " Codigo, ";
          sql += " Nome ";
          sql += " from Menus ";
          sql += " where Codigo = @Codigo ";
          command.CommandText = sql;
          command.Parameters.Add(new SqlParameter("@Codigo", menu.Id));
          // Becomes true once a row is read; it stays false only when the query returned nothing.
          bool naoExiste = false;
          using (SqlDataReader reader = command.ExecuteReader())
          {
            while (reader.Read())
            {
              naoExiste = true;
              menu.Id = reader["Codigo"].ToString();
              menu.Nome = reader["Nome"].ToString();
            }
          }
          if (naoExiste == false)
          {
            ret = "Não Existe";
          }
        }
        catch (Exception e)
        {
          throw new Exception("MenuDAL - Falha na leitura de menu. \n" + e.Message);
        }
        return ret;
      }
    }

    /// <summary>
    /// Counts the rows with the given Codigo, and any count above zero gives true. The count comes
    /// back as a SQL int, which the cast to int relies on.
    /// </summary>
    public static bool Existe(String codigo)
    {
      bool ret = true;
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        connection.Open();
        SqlCommand command = connection.CreateCommand();
        command.Connection = connection;
        try
        {
          command.CommandText = "select count(*) from Menus where Codigo = @Codigo ";
          command.Parameters.Clear();
          command.Parameters.Add(new SqlParameter("@Codigo", codigo));
          int count = (int)command.ExecuteScalar();
          if (count == 0)
          {
            ret = false;
          }
        }
        catch (Exception e)
        {
          throw new Exception("MenuDAL - Falha em ver se existe de menu. \n" + e.Message);
        }
        return ret;
      }
    }

    /// <summary>
    /// Inserts a new menu and returns an empty string on success; invalid fields or an existing
    /// Codigo throw before any write. The existence check and the insert run on separate
    /// connections with no transaction between them.
    /// </summary>
    public static string Incluir(Menu menu)
    {
      string msg = Consistir(menu);
      if (!msg.Equals(""))
      {
        throw new Exception("MenuDAL - Erros detectados. \n" + msg);
      }
      if (Existe(menu.Id))
      {
        throw new Exception("MenuDAL - Já existe o menu.");
      }
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand command = connection.CreateCommand())
        {
          connection.Open();
          try
          {
            string sql = "";
            sql += " insert into Menus ( ";
            sql += " Codigo,  ";
            sql += " Nome ";
            sql += " ) values ( ";
            sql += " @Codigo,  ";
            sql += " @Nome ";
            sql += " )";
            command.CommandText = sql;
            command.Parameters.Add(new SqlParameter("@Codigo", menu.Id));
            command.Parameters.Add(new SqlParameter("@Nome", menu.Nome));
            command.ExecuteNonQuery();
            // The log entry is written after the insert and outside any transaction, so if it
            // throws, the inserted row remains while the caller gets the inclusion error.
            LoggDAL.Incluir("Menu", menu.Id, "INCL", "");
          }
          catch (Exception e)
          {
            throw new Exception("MenuDAL - Falha na inclusão de menu. \n" + e.Message);
          }
          return "";
        }
      }
    }

    public static string Alterar(Menu menu)
    {
      string msg = Consistir(menu);
      if (!msg.Equals(""))
      {
        throw new Exception("MenuDAL - Erros detectados. \n" + msg);
      }
      if (!Existe(menu.Id))
      {
        throw new Exception("MenuDAL - Não existe o menu");
      }
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand command = connection.CreateCommand())
        {
          connection.Open();
          try
          {
            string sql = "";
            sql += " update Menus set ";
            sql += " Codigo = @Codigo,  ";
            sql += " Nome = @Nome ";
            sql += " where Codigo = @Codigo";
            command.CommandText = sql;
            command.Connection = connection;
            command.Parameters.Add(new SqlParameter("@Codigo", menu.Id));
            command.Parameters.Add(new SqlParameter("@Nome", menu.Nome));
            command.ExecuteNonQuery();
            LoggDAL.Incluir("Menu", menu.Id, "ALTE", menu.Id);
          }
          catch (Exception e)
          {
            msg = "Falha";
            throw new Exception("MenuDAL - Falha na alteração de menu. \n" + e.Message);
          }
          return msg;
        }
      }
    }

    /// <summary>
    /// Deletes by menu.Id after confirming that the row exists. No field validation runs, so a
    /// stored Codigo that ConsistirCodigo would reject can still be removed.
    /// </summary>
    public static string Excluir(Menu menu)
    {
      string ret = "";
      if (!Existe(menu.Id))
      {
        throw new Exception("MenuDAL - Não existe o menu.");
      }
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand command = connection.CreateCommand())
        {
          connection.Open();
          try
          {
            command.CommandText = " delete from Menus where Codigo = @Codigo; ";
            command.Parameters.Add(new SqlParameter("@Codigo", menu.Id));
            command.ExecuteNonQuery();
            LoggDAL.Incluir("Menu", menu.Id, "EXCL", "");
          }
          catch (Exception e)
          {
            throw new Exception("MenuDAL - Falha na exclusão de menu. \n" + e.Message);
          }
          return ret;
        }
      }
    }

    /// <summary>
    /// Concatenates the messages of the field checks; an empty result means valid, and each message
    /// ends in a newline so several errors read one per line.
    /// </summary>
    public static string Consistir(Menu menu)
    {
      string ret = "";
      ret += ConsistirCodigo(menu.Id);
      ret += ConsistirNome(menu.Nome);
      return ret;
    }

    /// <summary>
    /// Trims the code and then requires 1 to 36 ASCII letters or digits: " AB12 " passes, "AB-12"
    /// fails on the hyphen, and a 37-character code fails on length. The message quotes the
    /// untrimmed input, and a null codigo throws at Trim.
    /// </summary>
    public static string ConsistirCodigo(string codigo)
    {
      string ret = "";
      if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Za-z]{1,36}$)"))
        ret = "Código inválido. " + codigo + Environment.NewLine;
      return ret;
    }

    /// <summary>
    /// Treats any non-empty result from Util.ConsistirAlfa, called with 40, as an invalid name.
    /// </summary>
    public static string ConsistirNome(string x)
    {
      string ret = "";
      if (!Modelo._Util.Util.ConsistirAlfa(x, 40).Equals(""))
        ret = "Nome inválido. " + x + Environment.NewLine;
      return ret;
    }

    /// <summary>
    /// Returns every menu as a new Menu object, ordered by Codigo; an empty table yields an empty
    /// list.
    /// </summary>
    public static IList<Menu> GetTable()
    {
      IList<Menu> menus = new List<Menu>();
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        connection.Open();
        SqlCommand command = connection.CreateCommand();
        command.Connection = connection;
        try
        {
          string sql = "";
          sql += " select  ";
          sql += " Codigo,  ";
          sql += " Nome  ";
          sql += " from Menus ";
          sql += " order by Codigo ";
          command.CommandText = sql;
          using (SqlDataReader reader = command.ExecuteReader())
          {
            while (reader.Read())
            {
              Menu menu = new Menu();
              menu.Id = reader["Codigo"].ToString();
              menu.Nome = reader["Nome"].ToString();
              menus.Add(menu);
            }
          }
        }
        catch (Exception e)
        {
          throw new Exception("MenuDAL - Falha na coleta de menus. \n" + e.Message);
        }
        return menus;
      }
    }

    /// <summary>
    /// Fills a DataSet through PesquisaDAL.Pesquisar with Nome listed first, and orders it by Nome
    /// rather than by Codigo.
    /// </summary>
    public static DataSet GetCombo()
    {
      DataSet ret = new DataSet();
      PesquisaDAL.Pesquisar(" select  Nome as Nome,  " +
               " Codigo as Codigo " +
               " from Menus " +
               " order by Nome ", ret, null);
      return ret;
    }
  }
}

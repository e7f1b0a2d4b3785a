/*
 * Stores each user's menu favorites in MenusFavoritos, one row per Usuario and Programa with a
 * display Texto, and keeps an in-memory array of eight slots in step with those rows. GetTable
 * loads a user's eight most recent rows into the array, and Insercao pushes a new favorite into
 * its last slot. The array overload of Incluir then replaces the user's stored rows with the
 * array's non-blank entries in one transaction. The single-row Incluir, Alterar and Excluir
 * validate, check Existe on its own connection, write, and log under Favorito with the user as
 * key. Failures are rethrown with a FavoritoDAL prefix.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using System;

namespace Persistencia.Configuracao
{
  public class MenuFavoritoDAL
  {
    /// <summary>
    /// Fetches the favorite for favorito.Usuario and favorito.Programa and overwrites all three
    /// fields from the row. Returns an empty string when the row is found and "Não existe o
    /// favorito " otherwise.
    /// </summary>
    public static string Ler(Favorito favorito)
    {
      string ret = "";
      SqlDataReader dr = null;
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        connection.Open();
        SqlCommand command = connection.CreateCommand();
        command.Connection = connection;
        try
        {
          string sql = "";
          sql += " select top 1 ";
          sql += " usuario, ";
          sql += " Programa, ";
          sql += " Texto ";
          sql += " from MenusFavoritos ";
          sql += " where Usuario = @Usuario ";
          sql += "   and Programa = @Programa ";

          command.CommandText = sql;
          command.Parameters.Add(new SqlParameter("@Usuario", favorito.Usuario));
          command.Parameters.Add(new SqlParameter("@Programa", favorito.Programa));


          dr = command.ExecuteReader();
          bool naoexiste = false;
          while (dr.Read())
          {
            naoexiste = true;
            favorito.Usuario = dr["Usuario"].ToString();
            favorito.Texto = dr["Texto"].ToString();
            favorito.Programa = dr["Programa"].ToString();
          }
          if (naoexiste == false)
          {
            ret = "Não existe o favorito ";
          }
        }
        catch (Exception e)
        {
          throw new Exception("FavoritoDAL - Falha na leitura de favorito. \n" + e.Message);
        }
        return ret;
      }
    }

    /// <summary>
    /// Returns true when at least one row matches both the user and the program; this pair acts as
    /// the key for every single-row operation.
    /// </summary>
    public static bool Existe(String usuario, string Programa)
    {
      bool ret = true;
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        connection.Open();
        SqlCommand command = connection.CreateCommand();
        command.Connection = connection;
        try
        {
          command.CommandText = "select count(*) from MenusFavoritos where Usuario = @Usuario and Programa = @Programa ";
          command.Parameters.Clear();
          command.Parameters.Add(new SqlParameter("@usuario", usuario));
          command.Parameters.Add(new SqlParameter("@Programa", Programa));

          int count = (int)command.ExecuteScalar();
          if (count == 0)
          {
            ret = false;
          }
        }
        catch (Exception e)
        {
          throw new Exception("FavoritoDAL - Falha em ver se existe de favorito. \n" + e.Message);
        }
        return ret;
      }
    }

    /// <summary>
    /// Validates the favorite, rejects a pair that already exists, then hands the insert to the
    /// command-taking overload on a fresh connection. The log entry uses the user, not the program,
    /// as its key.
    /// </summary>
    public static string Incluir(Favorito favorito)
    {
      string msg = Consistir(favorito);
      if (!msg.Equals(""))
      {
        throw new Exception("FavoritoDAL - Erros detectados.\n" + msg);
      }
      if (Existe(favorito.Usuario, favorito.Programa))
      {
        throw new Exception("FavoritoDAL - Já existe o favorito.");
      }
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand command = connection.CreateCommand())
        {
          connection.Open();
          try
          {
            Incluir(favorito, command);
            LoggDAL.Incluir("Favorito", favorito.Usuario, "INCL", "");
          }
          catch (Exception e)
          {
            throw new Exception("FavoritoDAL - Falha na inclusão inicial de favorito. \n" + e.Message);
          }
          return "";
        }
      }
    }

    /// <summary>
    /// Replaces every favorite of the user in favoritos[0] with the array's entries. The delete and
    /// each insert share one command and one transaction, so a failure before Commit rolls back
    /// when the transaction is disposed and leaves the old rows in place. Entries with a blank
    /// Programa are skipped. An empty array fails at favoritos[0] and surfaces as the wrapped
    /// error.
    /// </summary>
    public static string Incluir(Favorito[] favoritos)
    {
      string msg = "";
      foreach (Favorito obj in favoritos)
      {
        msg = Consistir(obj);
        if (!msg.Equals(""))
        {
          continue;
        }
      }
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        connection.Open();
        using (SqlTransaction transaction = connection.BeginTransaction())
        {
          using (SqlCommand command = connection.CreateCommand())
          {
            command.Transaction = transaction;
            try
            {
              command.CommandText = " delete from MenusFavoritos where Usuario = @Usuario ";
              command.Parameters.Add(new SqlParameter("@Usuario", favoritos[0].Usuario));
              command.ExecuteNonQuery();
              foreach (Favorito favorito in favoritos)
              {
                if (!favorito.Programa.Trim().Equals(""))
                {
                  Incluir(favorito, command);
                }
              }
              transaction.Commit();
            }
            catch (Exception e)
            {
              throw new Exception("FavoritoDAL - Falha na inclusão coletiva de favorito. \n" + e.Message);
            }
            return "";
          }
        }
      }
    }

    public static string Incluir(Favorito favorito, SqlCommand command)
    {
      try
      {
        string sql = "insert into MenusFavoritos ( \r\n" +
               "   Usuario,  \r\n" +
               "   Programa, \r\n" +
               "   Texto \r\n" +
               ") Values ( \r\n" +
               "   @Usuario, \r\n" +
               "   @Programa, \r\n" +
               "   @Texto \r\n" +
               ")";
        command.CommandText = sql;
        command.Parameters.Clear();
        command.Parameters.Add(new SqlParameter("@Usuario", favorito.Usuario));
        command.Parameters.Add(new SqlParameter("@Texto", favorito.Texto));
        command.Parameters.Add(new SqlParameter("@Programa", favorito.Programa));
        command.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        throw new Exception("FavoritoDAL - Falha na inclusão de favorito. \n" + e.Message);
      }
      return "";
    }

    /// <summary>
    /// Changes only Texto for an existing Usuario and Programa pair; the key columns appear only in
    /// the where clause. Returns msg, which is empty once validation has passed.
    /// </summary>
    public static string Alterar(Favorito favorito)
    {
      string msg = Consistir(favorito);
      if (!msg.Equals(""))
      {
        throw new Exception("FavoritoDAL - Erros detectados.\n" + msg);
      }
      if (!Existe(favorito.Usuario, favorito.Programa))
      {
        throw new Exception("FavoritoDAL - Não existe o favorito.");
      }
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand command = connection.CreateCommand())
        {
          connection.Open();
          try
          {
            string sql = "update MenusFavoritos set \r\n"
             + "   Texto = @Texto \r\n"
             + "  where Usuario = @Usuario \r\n"
             + "   and Programa = @Programa ";
            command.CommandText = sql;
            command.Connection = connection;
            command.Parameters.Add(new SqlParameter("@Usuario", favorito.Usuario));
            command.Parameters.Add(new SqlParameter("@Texto", favorito.Texto));
            command.Parameters.Add(new SqlParameter("@Programa", favorito.Programa));
            command.ExecuteNonQuery();
            LoggDAL.Incluir("Favorito", favorito.Usuario, "ALTE", "");
          }
          catch (Exception e)
          {
            throw new Exception("FavoritoDAL - Falha na alteração de favorito. \n" + e.Message);
          }
          return msg;
        }
      }
    }

    /// <summary>
    /// Deletes one favorite by its Usuario and Programa pair after checking that it exists; no
    /// field validation runs here.
    /// </summary>
    public static string Excluir(Favorito favorito)
    {
      string ret = "";
      if (!Existe(favorito.Usuario, favorito.Programa))
      {
        throw new Exception("FavoritoDAL - Não existe o favorito.");
      }
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand command = connection.CreateCommand())
        {
          connection.Open();
          try
          {
            command.CommandText = " delete from MenusFavoritos where Usuario = @Usuario and Programa = @Programa ";
            command.Parameters.Add(new SqlParameter("@Usuario", favorito.Usuario));
            command.Parameters.Add(new SqlParameter("@Programa", favorito.Programa));
            command.ExecuteNonQuery();
            LoggDAL.Incluir("Favorito", favorito.Usuario, "EXCL", "");
          }
          catch (Exception e)
          {
            throw new Exception("FavoritoDAL - Falha na exclusão de favorito. \n" + e.Message);
          }
          return ret;
        }
      }
    }

    /// <summary>
    /// Joins the three field messages, and an empty result means valid. ConsistirUsuario queries
    /// the database, so validation itself opens a connection.
    /// </summary>
    public static string Consistir(Favorito favorito)
    {
      string ret = "";
      ret += ConsistirUsuario(favorito.Usuario);
      ret += ConsistirPrograma(favorito.Programa);
      ret += ConsistirTexto(favorito.Texto);
      return ret;
    }

    /// <summary>
    /// A user is valid only if UsuarioDAL.Existe finds it.
    /// </summary>
    public static string ConsistirUsuario(string x)
    {
      string ret = "";
      if (!UsuarioDAL.Existe(x))
        ret = "Código do usuario inválido. " + x + Environment.NewLine;
      return ret;
    }

    /// <summary>
    /// Accepts any program value, including a blank one, and always returns an empty string.
    /// </summary>
    public static string ConsistirPrograma(string x)
    {
      string ret = "";
      return ret;
    }

    /// <summary>
    /// Treats any non-empty result from Util.ConsistirAlfaBranco, called with 32, as an invalid
    /// text.
    /// </summary>
    public static string ConsistirTexto(string x)
    {
      string ret = "";
      if (!Modelo._Util.Util.ConsistirAlfaBranco(x, 32).Equals(""))
        ret = "Texto inválido. " + x + Environment.NewLine;
      return ret;
    }

    /// <summary>
    /// Fills an array of at least eight slots with the user's favorites, placing the newest in slot
    /// 7. All eight slots are first reset to new Favorito objects. The query then returns up to
    /// eight rows by descending Id, and index counts down from 8, so the first row lands in slot 7
    /// and the next in slot 6. With three rows, slots 7, 6 and 5 hold them from newest to oldest,
    /// and slots 0 to 4 stay as reset. The user is trimmed for the query but stored untrimmed on
    /// each result.
    /// </summary>
    public static void GetTable(String usuario, Favorito[] favoritos)
    {
      for (int i = 0; i < 8; i++)
      {
        favoritos[i] = new Favorito();
      }
      SqlDataReader dr = null;
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        connection.Open();
        SqlCommand command = connection.CreateCommand();
        command.Connection = connection;
        try
        {
          string sql = "select  top 8 \r\n" +
              "      Programa,  \r\n" +
              "      Texto  \r\n" +
              "from MenusFavoritos ";
          sql = sql + " where Usuario = @Usuario ";
          sql += " order by Id desc ";
          command.CommandText = sql;
          command.Parameters.Add(new SqlParameter("@Usuario", usuario.Trim()));
          dr = command.ExecuteReader();
          int index = 8;
          while (dr.Read())
          {
            index--;
            // Since top 8 lets at most eight rows arrive, index stays between 7 and 0 here.
            if (index > -1)
            {
              var favorito = new Favorito();
              favorito.Usuario = usuario;
              favorito.Programa = dr["Programa"].ToString();
              favorito.Texto = dr["Texto"].ToString();
              favoritos[index] = favorito;
            }
          }
        }
        catch (Exception ex)
        {
          throw new Exception("FavoritoDAL - Falha na coleta de favoritos. \n" + ex.Message);
        }
      }
    }

    string linea = Environment.NewLine;

    /// <summary>
    /// Adds a favorite to the eight-slot array unless its Programa already appears in one of the
    /// slots. Otherwise each entry moves one slot toward 0, the entry in slot 0 is dropped, and a
    /// Favorito built from the new one goes to slot 7, which matches the newest-last layout of
    /// GetTable. For example, slots A to H become B to H followed by the new entry. Every slot from
    /// 0 to 7 must hold a Favorito, since Equals is called on each slot's Programa.
    /// </summary>
    public static void Insercao(Modelo.Cadastro.Favorito[] favoritos,
                  Modelo.Cadastro.Favorito favorito)
    {
      try
      {
        for (int i = 0; i < 8; i++)
        {
          if (favoritos[i].Programa.Equals(favorito.Programa))
          {
            return;
          }
        }

        favoritos[0] = new Modelo.Cadastro.Favorito(favoritos[1]);
        favoritos[1] = new Modelo.Cadastro.Favorito(favoritos[2]);
        favoritos[2] = new Modelo.Cadastro.Favorito(favoritos[3]);
        favoritos[3] = new Modelo.Cadastro.Favorito(favoritos[4]);
        favoritos[4] = new Modelo.Cadastro.Favorito(favoritos[5]);
        favoritos[5] = new Modelo.Cadastro.Favorito(favoritos[6]);
        favoritos[6] = new Modelo.Cadastro.Favorito(favoritos[7]);
        favoritos[7] = new Modelo.Cadastro.Favorito(favorito);
      }
      catch (Exception e) { throw new Exception("FavoritoDAL - Falha na inserção de favoritos. \n" + e.Message); }
    }
  }
}

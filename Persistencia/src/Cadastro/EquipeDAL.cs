/*
 * Reads, validates and writes rows of the Equipes table, each keyed by a code and carrying a name
 * and two decimal fields. Every database method opens its own connection from RegraNegocio.Conexao
 * and wraps any failure in a new Exception whose message starts with the class name. Incluir and
 * Alterar first run Consistir and then Existe, so a validation or existence problem comes back as
 * a returned message rather than an exception. Consistir builds its message from per-field checks,
 * each adding one line for a bad field. A successful write is followed by a LoggDAL.Incluir call
 * with an action code.
 */
using System.Collections;
using System;
using System.Data;
using Modelo;
using Modelo.Cadastro;
using Modelo._Util;
using Persistencia;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo.Configuracao;
using System.Text.RegularExpressions;

namespace Persistencia.Cadastro
{
	public class EquipeDAL
  {
		/// <summary>
		/// Fills the passed Equipe from the row whose code equals equipe.Id and returns an empty
		/// string. When no row matches, the object is left unchanged and a message naming the code
		/// is returned.
		/// </summary>
		public static string Ler(Equipe equipe)
		{
      string mensagem = "";
			using (SqlConnection MinhaConexao = new SqlConnection(RegraNegocio.Conexao))
			{
				MinhaConexao.Open();
				SqlCommand cmd = MinhaConexao.CreateCommand();
				cmd.Connection = MinhaConexao;
        try
        {
          string CmdTexto = "";
          // Codigo and Nome are right-trimmed in SQL, so padded values come back without trailing
          // blanks.
          CmdTexto += " select top 1 ";
          CmdTexto += " rtrim(Codigo) as Codigo, ";
          CmdTexto += " rtrim(Nome) as Nome, ";
          CmdTexto += " XComissao, ";
          CmdTexto += " XPreco ";
          CmdTexto += "   from Equipes ";
          CmdTexto += "  where Codigo = @Codigo ";
          cmd.CommandText = CmdTexto;
          cmd.Parameters.Add(new SqlParameter("@Codigo", equipe.Id));
          bool achou = false;
          using (SqlDataReader dr = cmd.ExecuteReader())
          {
            // With top 1 the loop runs at most once, and achou records whether it ran.
            while (dr.Read())
            {
              achou = true;
              equipe.Id = dr["Codigo"].ToString();
              equipe.Nome = dr["Nome"].ToString();
              equipe.XComissao = decimal.Parse(dr["XComissao"].ToString());
              equipe.XPreco = decimal.Parse(dr["XPreco"].ToString());
            }
          }
          if(!achou)
          {
            mensagem = "Não existe equipe " + equipe.Id;
          }
        }
				catch (Exception erro)
				{
					throw new Exception("EquipeDAL - Falha na leitura de equipe. \n" + erro.Message);
				}
        return mensagem;
      }			
		}

    /// <summary>
    /// Returns true when at least one row has the given code. count(*) comes back as an int, so the
    /// cast matches the scalar's type. Incluir, Alterar and Excluir call it, and so does
    /// EquipeMetaDAL.ConsistirEquipe.
    /// </summary>
    public static bool Existe(string codigo)
    {
      bool resultado = true;
      using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        MinhaConexao.Open();
        SqlCommand cmd = MinhaConexao.CreateCommand();
        cmd.Connection = MinhaConexao;
        try
        {
          cmd.CommandText = "select count(*) from Equipes where Codigo = @Codigo ";
          cmd.Parameters.Clear();
          cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
          int quantos = (int)cmd.ExecuteScalar();
          if (quantos == 0)
          {
            resultado = false;
          }           
        }
        catch(Exception erro)
        {
          throw new Exception("EquipeDAL - Falha em ver se existe de equipe. \n" + erro.Message);
        }
        return resultado;
      }
    }

    /// <summary>
    /// Returns Consistir's messages if there are any, or "Já existe." when the code is taken.
    /// Otherwise it inserts and returns an empty string. The existence check runs on its own
    /// connection before this one opens.
    /// </summary>
    public static string Incluir(Equipe equipe)
		{
      string mensagens = Consistir(equipe);
      if (!mensagens.Equals(""))
      {
        return mensagens;
      }
      if(Existe(equipe.Id))
      {
        return "Já existe.";
      }
			using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = MinhaConexao.CreateCommand())
        {
				  try
				  {
            MinhaConexao.Open();
            string CmdTexto;
            CmdTexto = "";
            CmdTexto += " insert into Equipes ( ";
            CmdTexto += "  Codigo, ";
            CmdTexto += "  Nome, ";
            CmdTexto += "  XComissao, ";
            CmdTexto += "  XPreco ";
            CmdTexto += "  ) Values ( ";
            CmdTexto += "  @Codigo, ";
            CmdTexto += "  @Nome, ";
            CmdTexto += "  @XComissao, ";
            CmdTexto += "  @XPreco ";
            CmdTexto += " )";
            cmd.CommandText = CmdTexto;
            // Code and name are trimmed before they are stored, so "A1 " is saved as "A1".
            cmd.Parameters.Add(new SqlParameter("@Codigo", equipe.Id.Trim()));
            cmd.Parameters.Add(new SqlParameter("@Nome", equipe.Nome.Trim()));
            cmd.Parameters.Add(new SqlParameter("@XComissao", decimal.Parse(equipe.XComissao.ToString())));
            cmd.Parameters.Add(new SqlParameter("@XPreco", decimal.Parse(equipe.XPreco.ToString())));
            cmd.ExecuteNonQuery();
            // This call is inside the try, so a failure here is reported as an inclusion failure
            // even though the insert has already run.
            LoggDAL.Incluir("Equipe", equipe.Id, "INCL", "");
          }
				  catch (Exception Erro)
				  {
					  throw new Exception("EquipeDAL - Falha na inclusão de equipe. \n" + Erro.Message);
				  }
          return "";
        }
			}
		}

    /// <summary>
    /// Uses the same validation order as Incluir, but returns "Não existe." when the code is
    /// absent. Only the name and the two decimal fields are rewritten, and the code just selects
    /// the row. On success msgErros is still empty and is returned.
    /// </summary>
    public static string Alterar(Equipe equipe)
    {
      string msgErros = Consistir(equipe);
      if (!msgErros.Equals(""))
      {
        return msgErros;
      }
      if (!Existe(equipe.Id))
      {
        return "Não existe.";
      }
			using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = MinhaConexao.CreateCommand())
        {
				  try
				  {
            MinhaConexao.Open();
            string CmdTexto;
            CmdTexto = "";
            CmdTexto += " update Equipes set ";
            CmdTexto += "  Nome = @Nome, ";
            CmdTexto += "  XComissao = @XComissao, ";
            CmdTexto += "  XPreco = @XPreco ";
            CmdTexto += " where Codigo = @Codigo ";
            cmd.CommandText = CmdTexto;
            cmd.Connection = MinhaConexao;
            cmd.Parameters.Add(new SqlParameter("@Codigo", equipe.Id.Trim()));
            cmd.Parameters.Add(new SqlParameter("@Nome", equipe.Nome.Trim()));
            cmd.Parameters.Add(new SqlParameter("@XComissao", decimal.Parse(equipe.XComissao.ToString())));
            cmd.Parameters.Add(new SqlParameter("@XPreco", decimal.Parse(equipe.XPreco.ToString())));
            cmd.ExecuteNonQuery();
            LoggDAL.Incluir("Equipe", equipe.Id, "ALTE", "");
          }
				  catch (Exception Erro)
				  {
					  throw new Exception("EqupeDAL - Falha na alteração de equipe. \n" + Erro.Message);
				  }
          return msgErros;
        }
			}
		}

    /// <summary>
    /// Deletes by code once Existe confirms the row. No Consistir call is made, so only equipe.Id
    /// is read. Returns an empty string on success.
    /// </summary>
    public static string Excluir(Equipe equipe)
    {
      string mensagem = "";
      if (!Existe(equipe.Id))
      {
        return "Não existe.";
      }
			using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = MinhaConexao.CreateCommand())
        {
				  MinhaConexao.Open();
				  try
				  {
            string CmdTexto = " delete from Equipes where Codigo = @Codigo ";
					  cmd.Parameters.Add(new SqlParameter("@Codigo", equipe.Id));
            cmd.CommandText = CmdTexto;
            cmd.ExecuteNonQuery();
            LoggDAL.Incluir("Equipe", equipe.Id, "EXCL", "");
          }
				  catch (Exception Erro)
				  {
					  throw new Exception("EquipeDAL - Falha na exclusão de equipe. \n" + Erro.Message);
				  }
          return mensagem;
        }
			}
    }

    /// <summary>
    /// Concatenates the four field checks. An empty result means the record is valid; otherwise
    /// each bad field adds one line ending in Environment.NewLine.
    /// </summary>
    public static string Consistir(Equipe equipe)
    {
      string msg = "";
      msg += ConsistirCodigo(equipe.Id);
      msg += ConsistirNome(equipe.Nome);
      msg += ConsistirXComissao(equipe.XComissao.ToString());
      msg += ConsistirXPreco(equipe.XPreco.ToString());
      return msg;
    }
    public static string ConsistirCodigo(string codigo)
    {
      string m = "";
      // After trimming, the code must be 1 to 16 characters, each an uppercase letter A–Z or a
      // digit. "AB12" passes, while "ab12" and an empty string fail.
      if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,16}$)"))
        m = "Código inválido. " + codigo + Environment.NewLine;
      return m;
    }
    public static string ConsistirXComissao(string x)
    {
      string m = "";
      // Any non-empty answer from Util.ConsistirNum marks the value bad. The arguments passed are
      // 4 and the range zero to 999.
      if (!Util.ConsistirNum(x, 4, decimal.Zero, 999M).Equals("")) m = "XComissão Inválido. " + x + Environment.NewLine;
      return m;
    }
    public static string ConsistirNome(string x)
    {
      string m = "";
      // Any non-empty answer from Util.ConsistirAlfa with the argument 40 marks the name bad.
      if (!Util.ConsistirAlfa(x, 40).Equals("")) m = "Nome Inválido. " + x + Environment.NewLine;
      return m;
    }
    public static string ConsistirXPreco(string x)
    {
      string m = "";
      if (!Util.ConsistirNum(x, 4, decimal.Zero, 999M).Equals("")) m = "XPreco Inválido. " + x + Environment.NewLine;
      return m;
    }
    /// <summary>
    /// Returns every team ordered by code, trimming code and name in C# rather than in SQL. An
    /// empty table gives an empty list.
    /// </summary>
    public static IList<Equipe> GetTable()
    {
      IList<Equipe> itens = new List<Equipe>();
      using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				MinhaConexao.Open();
				SqlCommand cmd = MinhaConexao.CreateCommand();
				cmd.Connection = MinhaConexao;
			  try
        {
          string CmdTexto = "";
          CmdTexto += " select  ";
          CmdTexto += " Equipes.Codigo,  ";
          CmdTexto += " Equipes.Nome,  ";
          CmdTexto += " Equipes.XComissao, ";
          CmdTexto += " Equipes.XPreco ";
          CmdTexto += " from Equipes ";
          CmdTexto += " order by Codigo ";
          cmd.CommandText = CmdTexto;
          using (SqlDataReader dr = cmd.ExecuteReader())
          {
            while (dr.Read())
            {
              Equipe item = new Equipe();
              item.Id = dr["Codigo"].ToString().Trim();
              item.Nome = dr["Nome"].ToString().Trim();
              item.XComissao = decimal.Parse(dr["XComissao"].ToString());
              item.XPreco = decimal.Parse(dr["XPreco"].ToString());
              itens.Add(item);
            }
          }
        }
        catch(Exception erro)
        {
					throw new Exception("EquipeDAL - Falha na coleta de equipes. \n" + erro.Message);
				}
        return itens;
      }	
    }

    /// <summary>
    /// Builds a DataSet of Nome and Codigo columns ordered by code, filled through
    /// PesquisaDAL.Pesquisar.
    /// </summary>
    public static System.Data.DataSet GetCombo()
    {
      System.Data.DataSet ds = new System.Data.DataSet();
      string cmdTexto = " select " +
        "   Nome as Nome, " +
        "   Codigo as Codigo " +
        "  from Equipes " +
        " order by Codigo ";
      PesquisaDAL.Pesquisar(cmdTexto, ds, null);
      return ds;
    }
  }
}

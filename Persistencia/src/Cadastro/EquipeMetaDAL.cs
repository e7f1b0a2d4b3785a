/*
 * Manages monthly team targets in EquipesMetas, where each row is identified by a team code and a
 * date on the first of a month. Lookups and writes first move the date to the first day of its
 * month. The public single-row Incluir, Alterar and Excluir check their input and open a
 * connection, then call the overloads that take a SqlCommand, then log. Atualizar uses those same
 * overloads inside one transaction to sync a whole list. GetMeta sums a range of months and falls
 * back to the latest earlier value. Failures are thrown as exceptions whose message starts with
 * the class name.
 */
using System.Collections;
using System;
using Modelo;
using Modelo.Cadastro;
using Modelo._Util;
using Persistencia;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
	public class EquipeMetaDAL
  {
    /// <summary>
    /// Moves meta.Data to the first of its month in place, so the caller sees the changed date.
    /// Then it loads Valor for that team and month. Returns false with Valor untouched when no row
    /// exists.
    /// </summary>
    public static bool Ler(EquipeMeta meta)
    {
      // AddDays(-Day + 1) keeps month, year and time of day: day 17 becomes AddDays(-16), giving
      // day 1. Equality with stored rows therefore also depends on the time part.
      meta.Data = meta.Data.AddDays(-meta.Data.Day + 1); ;
      bool resultado = true;
      using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				MinhaConexao.Open();
				SqlCommand cmd = MinhaConexao.CreateCommand();
				cmd.Connection = MinhaConexao;
        try
        {
          string CmdTexto = "";
          CmdTexto += " select top 1 ";
          CmdTexto += " Equipe, ";
          CmdTexto += " Data, ";
          CmdTexto += " Valor ";
          CmdTexto += " from EquipesMetas ";
          CmdTexto += " where Equipe = @Equipe ";
          CmdTexto += "   and Data = @Data ";
          cmd.CommandText = CmdTexto;
          cmd.Parameters.Clear();
          cmd.Parameters.Add(new SqlParameter("@Equipe", meta.CodEquipe));
          cmd.Parameters.Add(new SqlParameter("@Data", meta.Data));
          bool achou = false;
          using (SqlDataReader dr = cmd.ExecuteReader())
          {
            while (dr.Read())
            {
              achou = true;
              meta.Valor = decimal.Parse(dr["Valor"].ToString());
            }
          }
          if(!achou)
          {
            resultado = false;
          }
        }
				catch (Exception erro)
				{
					throw new Exception("EquipeMetaDAL - Falha na leitura de meta de equipe. \n" + erro.Message);
				}
        return resultado;
      }			
    }

    /// <summary>
    /// Works on a local copy of data, so unlike Ler it changes no caller object. Returns true when
    /// the team has a row for that month.
    /// </summary>
    public static bool Existe(string codigo, DateTime data)
    {
      data = data.AddDays(-data.Day + 1); ;
      bool resultado = true;
      using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        MinhaConexao.Open();
        SqlCommand cmd = MinhaConexao.CreateCommand();
        cmd.Connection = MinhaConexao;
        try
        {
          cmd.CommandText = "select count(*) from EquipesMetas where Equipe = @Equipe and Data = @Data ";
          cmd.Parameters.Clear();
          cmd.Parameters.Add(new SqlParameter("@Equipe", codigo));
          cmd.Parameters.Add(new SqlParameter("@Data", data));
          int quantos = (int)cmd.ExecuteScalar();
          if (quantos == 0)
          {
            resultado = false;
          }           
        }
        catch(Exception erro)
        {
          throw new Exception("EquipeMetaDAL - Falha na leitura rápida de metas por equipe. \n" + erro.Message);
        }
        return resultado;
      }
    }
    /// <summary>
    /// Sums Valor for the team over whole months, from dataInf's month through dataSup's month. If
    /// that sum is zero or less, it falls back to the latest single value dated before the first
    /// month.
    /// </summary>
    public static decimal GetMeta(string codigo, DateTime dataInf, DateTime dataSup)
    {
      decimal resultado = 0M;
      dataInf = dataInf.AddDays(-dataInf.Day + 1); 
      // Moves to the first of the month, adds a month and steps back a day, giving the month's
      // last day. A date on the 10th of a 30-day month ends on the 30th, so between covers the
      // whole final month.
      dataSup = dataSup.AddDays(-dataSup.Day + 1).AddMonths(1).AddDays(-1);
      using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        MinhaConexao.Open();
        SqlCommand cmd = MinhaConexao.CreateCommand();
        cmd.Connection = MinhaConexao;
        try
        {
          // coalesce turns the null sum of zero matching rows into 0, so the cast below never
          // meets a null.
          cmd.CommandText = "select coalesce(sum(Valor), 0) from EquipesMetas where Equipe = @Equipe and Data between @DataInf and @DataSup ";
          cmd.Parameters.Clear();
          cmd.Parameters.Add(new SqlParameter("@Equipe", codigo));
          cmd.Parameters.Add(new SqlParameter("@DataInf", dataInf));
          cmd.Parameters.Add(new SqlParameter("@DataSup", dataSup));
          resultado = (decimal)cmd.ExecuteScalar();
        }
        catch(Exception erro)
        {
          throw new Exception("EquipeMetaDAL - Falha na leitura de meta do período. \n" + erro.Message);
        }
        // The fallback reuses the same open command, and clears its parameters because DataSup is
        // not part of the new query.
        if (resultado <= 0M)
        {
          try
          {
            cmd.CommandText = "select top 1 coalesce(Valor, 0) from EquipesMetas where Equipe = @Equipe and Data < @DataInf order by Data desc ";
            cmd.Parameters.Clear();
            cmd.Parameters.Add(new SqlParameter("@Equipe", codigo));
            cmd.Parameters.Add(new SqlParameter("@DataInf", dataInf));
            // With no earlier row, ExecuteScalar returns null and the cast throws. The empty catch
            // then leaves resultado at the period sum, and any other failure here is swallowed the
            // same way.
            resultado = (decimal)cmd.ExecuteScalar();
          }
          catch
          {
          }
        }
        return resultado;
      }
    }

    /// <summary>
    /// Throws rather than returning messages: first for validation errors, then when the team
    /// already has a row for that month. On success the insert and the log run on a new connection
    /// and an empty string is returned.
    /// </summary>
    public static string Incluir(EquipeMeta meta)
		{
		  string erros = Consistir(meta);
		  if (!erros.Equals(""))
		  {
			  throw new Exception("EquipeMetaDAL - Erros detectados.\n" + erros);
		  }
      if(Existe(meta.CodEquipe, meta.Data))
      {
        throw new Exception("EquipeMetaDAL - Já existe a meta para este mês.");
      }
      using (SqlConnection MinhaConexao = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand cmd = MinhaConexao.CreateCommand())
	      {
          MinhaConexao.Open();
	        try
	        {
              // Delegates to the overload so the insert SQL is shared with Atualizar, which passes
              // a command bound to its transaction.
              Incluir(meta, cmd);
              // The logged key is the trimmed team code followed by two-digit month and two-digit
              // year. Code "A1" with month 3 and a year ending in 24 gives "A10324".
              LoggDAL.Incluir("EquipeMeta", meta.CodEquipe.Trim()+ meta.Data.ToString("MMyy"), "INCL", "");
          }
          catch (Exception Erro)
          {
            throw new Exception("EquipeMetaDAL - Falha na inclusão de meta. \n" + Erro.Message);
          }
        }
      }
      return "";
    }

    /// <summary>
    /// Runs the insert on whatever command the caller supplies, including its connection and any
    /// transaction. It clears the parameters because the same command may have carried another
    /// statement. It also normalizes meta.Data in place.
    /// </summary>
    public static string Incluir(EquipeMeta meta, SqlCommand command)
    {
      meta.Data = meta.Data.AddDays(-meta.Data.Day + 1); ;
      try
      {
        string CmdTexto;
        CmdTexto = "";
        CmdTexto += " insert into EquipesMetas ( ";
        CmdTexto += " Equipe, ";
        CmdTexto += " Data, ";
        CmdTexto += " Valor ";
        CmdTexto += " ) Values ( ";
        CmdTexto += " @Equipe, ";
        CmdTexto += " @Data, ";
        CmdTexto += " @Valor ";
        CmdTexto += " )";
        command.CommandText = CmdTexto;
        command.Parameters.Clear();
        command.Parameters.Add(new SqlParameter("@Equipe", meta.CodEquipe));
        command.Parameters.Add(new SqlParameter("@Data", meta.Data));
        command.Parameters.Add(new SqlParameter("@Valor", meta.Valor));
        command.ExecuteNonQuery();
      }
      catch (Exception Erro)
      {
        throw new Exception("EquipeMetaDAL - Falha na inclusão interna de metas por equipe. \n" + Erro.Message);
      }
      return "";
    }

    /// <summary>
    /// Normalizes the date before validating and checking existence, then updates Valor only, since
    /// team code and month identify the row. Throws on validation errors or a missing row, and
    /// returns an empty string on success.
    /// </summary>
    public static string Alterar(EquipeMeta meta)
    {
      string erros = "";
      meta.Data = meta.Data.AddDays(-meta.Data.Day + 1);
      erros += Consistir(meta);
      if (!erros.Equals(""))
      {
        throw new Exception("EquipeMetaDAL - Erros detectados.\n" + erros);
      }
      if (!Existe(meta.CodEquipe, meta.Data))
      {
        throw new Exception("EquipeMetaDAL - Meta não existe.");
      }
      using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        using (SqlCommand cmd = MinhaConexao.CreateCommand())
	      {
          MinhaConexao.Open();
	        try
	        {
            Alterar(meta, cmd);
            LoggDAL.Incluir("EquipeMeta", meta.CodEquipe.ToLower() + meta.Data.ToString("MMyy"), "ALTE", "");
          }
          catch (Exception Erro)
          {
            throw new Exception("EquipeMetaDAL - Falha na alteração de meta de equipe. \n" + Erro.Message);
          }
          return erros;
        }
      }
    }

    /// <summary>
    /// Shared update used by the single-row Alterar and by Atualizar. Parameters are cleared
    /// because the command may be reused in a loop.
    /// </summary>
    public static string Alterar(EquipeMeta meta, SqlCommand command)
    {
      string erros = "";
      meta.Data = meta.Data.AddDays(-meta.Data.Day + 1); ;
      try
      {
        string CmdTexto;
        CmdTexto = "";
        CmdTexto += " update EquipesMetas set ";
        CmdTexto += " Valor = @Valor ";
        CmdTexto += " where Equipe = @Equipe ";
        CmdTexto += "   and Data = @Data ";
        command.CommandText = CmdTexto;
        command.Parameters.Clear();
        command.Parameters.Add(new SqlParameter("@Equipe", meta.CodEquipe));
        command.Parameters.Add(new SqlParameter("@Data", meta.Data));
        command.Parameters.Add(new SqlParameter("@Valor", meta.Valor));
        command.ExecuteNonQuery();
      }
      catch (Exception Erro)
      {
        throw new Exception("EquipeMetaDAL - Falha na alteração interna de metas por equipe. \n" + Erro.Message);
      }
      return erros;
    }

    /// <summary>
    /// Normalizes the date and throws when no row exists for that team and month. Otherwise it
    /// deletes the row on its own connection and logs it with the same code plus MMyy key as the
    /// insert.
    /// </summary>
    public static string Excluir(EquipeMeta meta)
    {
      string msg = "";
      meta.Data = meta.Data.AddDays(-meta.Data.Day + 1); ;
      if (!Existe(meta.CodEquipe, meta.Data))
      {
        throw new Exception("EquipeMetaDAL - Não existe a meta da equipe.");
      }
      using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
      {
        using (SqlCommand cmd = MinhaConexao.CreateCommand())
	      {
          MinhaConexao.Open();
          try
          {
            Excluir(meta, cmd);
            LoggDAL.Incluir("EquipeMeta", meta.CodEquipe.Trim() + meta.Data.ToString("MMyy"), "EXCL", "");
          }
          catch (Exception Erro)
          {
            // The message carries the team and month key so the failing row can be identified.
            throw new Exception("EquipeMetaDAL - Falha na exclusão de meta de equipe " + meta.CodEquipe.Trim() + meta.Data.ToString("MMyy") + "\n" + Erro.Message);
          }
          return msg;
        }
      }
    }

    /// <summary>
    /// Deletes exactly one team-month row through the caller's command, so Atualizar can remove
    /// rows inside its transaction.
    /// </summary>
    public static string Excluir(EquipeMeta meta, SqlCommand command)
    {
      string msg = "";
      meta.Data = meta.Data.AddDays(-meta.Data.Day + 1); ;
      try
      {
        string CmdTexto = " delete from EquipesMetas where Equipe = @Equipe and Data = @Data ";
        command.CommandText = CmdTexto;
        command.Parameters.Clear();
        command.Parameters.Add(new SqlParameter("@Equipe", meta.CodEquipe));
        command.Parameters.Add(new SqlParameter("@Data", meta.Data));
        command.ExecuteNonQuery();
      }
      catch (Exception Erro)
      {
        throw new Exception("EquipeMetaDAL - Falha na exclusão interna de meta de equipe " + meta.CodEquipe.Trim() + meta.Data.ToString("MMyy")  + "\n" + Erro.Message);
      }
      return msg;
    }

    /// <summary>
    /// Makes the stored targets of team equipe match the metas list. It validates every entry and
    /// loads the current rows. Then, in one transaction, it updates changed values, inserts missing
    /// months and deletes stored months absent from the list. Finally it deletes rows older than
    /// ultimas months. The returned string is empty on success, because any collected error throws
    /// at once.
    /// </summary>
    public static string Atualizar(string equipe, IList<EquipeMeta> metas, int ultimas)
		{
      string erros = "";
      foreach (EquipeMeta meta in metas)
		  {
		    string msg = Consistir(meta);
		    if (!msg.Equals(""))
		    {
			    erros += "EquipeMetaDAL - Erros na meta " + meta.CodEquipe.Trim() + " " + meta.Data.ToString("MMyy");
		    }
		    // This check sits inside the loop, so the first invalid entry stops validation and
		    // throws.
		    if (!erros.Equals(""))
		    {
			    throw new Exception("EquipeMetaDAL - Erros detectados na atualização.\n" + erros);
		    }
		  }
      // Read on its own connection before the transaction opens. These rows are the baseline for
      // both matching passes.
      IList<EquipeMeta> metasBanco = GetTable(equipe);
      using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))  
      {
        connection.Open();

        using (SqlTransaction transaction = connection.BeginTransaction())
        {
          using (SqlCommand command = connection.CreateCommand())
          {
            // Binding the command to the transaction makes every Alterar, Incluir and Excluir call
            // below run in it. An exception before Commit leaves it uncommitted, and disposing it
            // rolls the work back.
            command.Transaction = transaction;
            bool achou = false;
            try
            {
              foreach (EquipeMeta meta in metas)
              {
                achou = false;
                bool alterou = false;
                // Normalizing before matching lets a list date such as day 17 meet the stored
                // first-of-month row.
                meta.Data = meta.Data.AddDays(-meta.Data.Day + 1);
                foreach(EquipeMeta metaBanco in metasBanco)
                {
                  // Codes are compared trimmed and case-insensitively, so "a1 " and "A1" count as
                  // the same team.
                  if (meta.CodEquipe.Trim().ToUpper().Equals(metaBanco.CodEquipe.Trim().ToUpper()))
                  {
                    // Dates are compared exactly. Row dates are first of month, and each list date
                    // is moved to the first of its month above, so the same month matches.
                    if (meta.Data == metaBanco.Data)
                    {
                      achou = true;
                      // An existing month with an equal value is left alone, so only changed rows
                      // are written.
                      if (meta.Valor != metaBanco.Valor)
                        alterou = true;
                      break;
                    }
                  }
                }
                if (achou)
                {
                  if (alterou) 
                  {
                    Alterar(meta, command);
                  }
                }
                if (!achou) 
                {
                  Incluir(meta, command);
                }
              }
              // Second pass: any stored row whose team and month are not in the list is deleted.
              // An empty metas list therefore deletes every stored row of the team.
              foreach (EquipeMeta metaBanco in metasBanco)
              {
                achou = false;
                foreach (EquipeMeta meta in metas)
                {
                  if (meta.CodEquipe.Trim().ToUpper().Equals(metaBanco.CodEquipe.Trim().ToUpper()))
                  {
                    if (meta.Data == metaBanco.Data)
                    {
                      achou = true;
                      break;
                    }
                  }
                }
                if (!achou) 
                {
                  Excluir(metaBanco, command);
                }
              }
              transaction.Commit();
              // Logged once for the whole batch, with an empty key, after the commit.
              LoggDAL.Incluir("EquipeMeta", "", "ALTE", "");
            }
            catch (Exception erro)
            {
              throw new Exception("EquipeMetaDAL - Falha na atualização de metas de equipe.\n" + erro.Message);
            }
            //
            // excluir metas abaixo do corte.
            //
            DateTime dataCorte = DateTime.Now.AddMonths(-ultimas);
            // Removes rows of every team, not only this one, dated before now minus ultimas
            // months. With ultimas 12, that is anything older than a year. This runs after the
            // commit.
            try
            {
              command.CommandText = " delete from EquipesMetas where Data < @Data ";
              command.Parameters.Clear();
              command.Parameters.Add(new SqlParameter("@Data", dataCorte));
              command.ExecuteNonQuery();
            }
            catch (Exception erro)
            {
              throw new Exception("EquipeMetaDAL - Falha na exclusão interna de metas de equipe abaixo da data de corte.\n" + erro.Message);
            }
            return erros;
          }
        }
      }
		}

    /// <summary>
    /// Concatenates the team, date and value checks, and an empty result means valid. The team
    /// check queries Equipes, so validating needs the database.
    /// </summary>
    public static string Consistir(EquipeMeta meta)
    {
      string msg = "";
      msg += EquipeMetaDAL.ConsistirEquipe(meta.CodEquipe);
      msg += EquipeMetaDAL.ConsistirData(meta.Data.ToString());
      msg += EquipeMetaDAL.ConsistirValor(meta.Valor.ToString());
      return msg;
    }
    public static string ConsistirEquipe(string x)
    {
      string m = "";
      m = "";
      // A code is valid only if EquipeDAL.Existe finds a row for it.
      if (!EquipeDAL.Existe(x)) m = "Equipe inválida. " + x + Environment.NewLine;
      return m;
    }
    public static string ConsistirData(string data)
    {
      string m = "";
      // The date is passed in its default string form, and any non-empty answer from
      // Util.ConsistirData marks it invalid.
      if (!Util.ConsistirData(data).Equals(""))
      {
        m = "Data inválida. " + data + Environment.NewLine;
      }
      return m;
    }
    public static string ConsistirValor(string x)
    {
      string m = "";
      // Any non-empty answer from Util.ConsistirNum with 2 and the range zero to 9999999999 marks
      // the value invalid.
      if (!Util.ConsistirNum(x, 2, decimal.Zero, 9999999999M).Equals("")) m = "Valor invalido. " + x + Environment.NewLine;
      return m;
    }
    /// <summary>
    /// Returns the team's rows ordered by date. The code argument is trimmed, but the codes read
    /// back are not, and Atualizar trims both sides when it compares.
    /// </summary>
    public static IList<EquipeMeta> GetTable(string equipe)
    {
      IList<EquipeMeta> itens = new List<EquipeMeta>();
      using (SqlConnection MinhaConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				MinhaConexao.Open();
				SqlCommand cmd = MinhaConexao.CreateCommand();
				cmd.Connection = MinhaConexao;
			  try
        {
          string CmdTexto = "";
          CmdTexto += " select  ";
          CmdTexto += " Equipe,  ";
          CmdTexto += " Data,  ";
          CmdTexto += " Valor ";
          CmdTexto += " from EquipesMetas ";
          CmdTexto += " where Equipe = @Equipe ";
          CmdTexto += " order by Equipe, Data ";

          cmd.CommandText = CmdTexto;
          cmd.Parameters.Add(new SqlParameter("@Equipe", equipe.Trim()));

          using (SqlDataReader dr = cmd.ExecuteReader())
          {

            while (dr.Read())
            {
              EquipeMeta item = new EquipeMeta();
              item.CodEquipe = dr["Equipe"].ToString();
              // Date and value are parsed from the string form of the column values.
              item.Data = DateTime.Parse(dr["Data"].ToString());
              item.Valor = decimal.Parse(dr["Valor"].ToString());
              itens.Add(item);
            }
          }
        }
        catch(Exception erro)
        {
					throw new Exception("EquipeMetaDAL - Falha na coleta de metas de equipes. \n" + erro.Message);
				}
        return itens;
      }	
    }
  }
}

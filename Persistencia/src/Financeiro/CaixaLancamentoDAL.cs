/*
 * Reads, validates, inserts, updates and deletes cash-box entries in the CaixaLancamentos table of
 * SQL Server, and builds filter text and an order balance over them. Each write has a public
 * overload that opens its own connection and transaction, runs the overload taking a SqlCommand,
 * commits and then logs through LoggDAL; the command overloads can also run inside a caller's
 * transaction. Inserts and deletes keep the cash-box balance in step by calling
 * CaixaDAL.AtualizarSaldo on the same command, with the amount negated on delete. Validation is a
 * set of Consistir methods that each return an empty string when the value passes or a message
 * line otherwise, and the write paths throw when the joined messages are not empty. The readers
 * join each entry to its cash box, kind, nature and cost center and copy the columns into a
 * CaixaLancamento object.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Contabil;
using Modelo.Financeiro;
using Persistencia._Util;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;


namespace Persistencia.Financeiro
{
  /// <summary>
  /// Holds no state of its own: the methods that touch the database either open a connection from
  /// RegraNegocio.Conexao or work on the SqlCommand passed in.
  /// </summary>
  public class CaixaLancamentoDAL
  {
    /**************************************************
     * Leitura
     * ***********************************************  
     ***************************************************/
    public static string Ler(CaixaLancamento lancamento)
    {
      // Loads the entry whose Numero equals lancamento.Id into that same object, returning an
      // empty string when a row is found or "Não existe. " when none comes back; in that case the
      // object keeps what the caller put in it.
      string retorno = "";
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) 
      {
        connection.Open();
        SqlCommand command = connection.CreateCommand();
        command.Connection = connection;
        try
        {
          // The comma list with equality conditions acts as inner joins, so an entry whose cash
          // box, kind, nature or cost center row is missing is not returned and Ler reports it as
          // not existing. The ReadUncommitted hints let the query see rows of transactions that
          // have not committed yet. Fato codes other than SAQ and DEP also come out named Saque.
          command.CommandText =
@" select top 1 
        CaixaLancamentos.Numero, 
        CaixaLancamentos.Data, 
        CaixaLancamentos.DataCompetencia,
        CaixaLancamentos.Fato, 
        case 
          when CaixaLancamentos.Fato = 'SAQ' then 'Saque' 
          when CaixaLancamentos.Fato = 'DEP' then 'Depósito' 
          else 'Saque' 
        end as FatoNome, 
        CaixaLancamentos.Caixa as Caixa, 
        CaixaContas.Nome as CaixaNome, 
        CaixaLancamentos.Valor, 
        CaixaLancamentos.Historico, 
        CaixaLancamentos.DataDoc, 
        CaixaLancamentos.Documento, 
        CaixaLancamentos.Especie, 
        Especies.Nome as EspecieNome, 
        CaixaLancamentos.Tic, 
        CaixaLancamentos.Natureza, 
        Naturezas.Nome as NaturezaNome, 
        coalesce(CaixaLancamentos.DataBatimento, '1900-01-01') as DataBatimento, 
        coalesce(CaixaLancamentos.DataCompensacao, '1900-01-01') as DataCompensacao, 
        CaixaLancamentos.CodOrigem, 
        CaixaLancamentos.SeqOrigem, 
        coalesce(CaixaLancamentos.SeqPedido, 0) as SeqPedido,
        CaixaLancamentos.CCusto, 
        CCustos.Nome as CCustoNome,
        Usuario
  from Especies (ReadUncommitted), Naturezas (ReadUncommitted), CaixaContas (ReadUncommitted), 
       CaixaLancamentos (ReadUncommitted), CCustos (ReadUncommitted) 
 where CaixaLancamentos.Numero = @Numero 
   and CaixaContas.Codigo = CaixaLancamentos.Caixa 
   and Especies.Codigo = CaixaLancamentos.Especie 
   and Naturezas.Id = CaixaLancamentos.Natureza 
   and CCustos.Codigo = CaixaLancamentos.CCusto ";

          command.Parameters.Clear();
          command.Parameters.Add(new SqlParameter("@Numero", lancamento.Id));

          // OK records whether the reader produced a row; with top 1 the loop body runs at most
          // once.
          bool OK = false;
          using (SqlDataReader registro = command.ExecuteReader())
          {
            while (registro.Read())
            {
              OK = true;
              // Each value goes through ToString and Parse, so a NULL in a numeric or date column
              // becomes an empty string and the Parse throws, which the catch below wraps; the
              // nullable columns are coalesced in the query so they always parse.
              lancamento.Id = int.Parse(registro["Numero"].ToString());
              lancamento.Data = DateTime.Parse(registro["Data"].ToString());
              lancamento.DataCompetencia = DateTime.Parse(registro["DataCompetencia"].ToString());
              lancamento.Fato = registro["Fato"].ToString().Trim();
              lancamento.FatoNome = registro["FatoNome"].ToString().Trim();
              lancamento.Caixa.Codigo = registro["Caixa"].ToString().Trim();
              lancamento.Caixa.Nome = registro["CaixaNome"].ToString().Trim();
              lancamento.Valor = decimal.Parse(registro["Valor"].ToString());
              lancamento.Historico = registro["Historico"].ToString().Trim();
              lancamento.DataDoc = DateTime.Parse(registro["DataDoc"].ToString());
              lancamento.Documento = registro["Documento"].ToString().Trim();
              lancamento.CodEspecie = registro["Especie"].ToString().Trim();
              lancamento.EspecieNome = registro["EspecieNome"].ToString().Trim();
              lancamento.Tic = registro["Tic"].ToString().Trim();
              lancamento.CodNatureza = registro["Natureza"].ToString().Trim();
              lancamento.NaturezaNome = registro["NaturezaNome"].ToString().Trim();
              lancamento.DataBatimento = DateTime.Parse(registro["DataBatimento"].ToString());
              lancamento.DataCompensacao = DateTime.Parse(registro["DataCompensacao"].ToString());
              lancamento.CodOrigem = registro["CodOrigem"].ToString().Trim();
              lancamento.SeqOrigem = int.Parse(registro["SeqOrigem"].ToString());
              lancamento.IdPedido = int.Parse(registro["SeqPedido"].ToString());
              lancamento.CodCCusto = registro["CCusto"].ToString().Trim();
              lancamento.CCustoNome = registro["CCustoNome"].ToString().Trim();
              lancamento.CodUsuario = registro["Usuario"].ToString().Trim();
              // The kind code is also copied into the nested Especie object so that EspecieDAL.Ler
              // can fill the rest of it from that code.
              lancamento.Especie.Codigo = registro["Especie"].ToString().Trim();

              EspecieDAL.Ler(lancamento.Especie);

              // For origins CRECEBER and CPAGAR, SeqOrigem is used as the number of the linked
              // Conta and that account is loaded; for any other origin lancamento.Conta is not
              // touched.
              if (lancamento.CodOrigem == "CRECEBER" || lancamento.CodOrigem == "CPAGAR")
              {
                lancamento.Conta.Numero = lancamento.SeqOrigem;
                ContaDAL.Ler(lancamento.Conta);
              }
            }
          }
          if (!OK)
          {
            retorno = "Não existe. ";
          }
        }
        catch (Exception ex)
        {
          // Any failure, a parse error on a column included, is rethrown as a plain Exception
          // carrying only the message text, so the original exception type and stack trace are not
          // kept.
          throw new Exception("CaixaLancamentoDAL - Falha na leitura. \n" + ex.Message);
        }
        return retorno;
      }
    } // Ler

    // Verificação de Existência 
    public static bool Existe(int numero)
    {
      // Answers by running a full Ler into a throwaway object on its own connection: an empty
      // result means the row was found. Exceptions from Ler propagate, so a failed lookup surfaces
      // as an error rather than as false.
      CaixaLancamento registro = new CaixaLancamento();
      registro.Id = numero;
      if (Ler(registro) == "")
      {
        return true;
      } else
      {
        return false;
      }
    } // Existe



    /**************************************************
     * Leitura
     * ***********************************************  
     ***************************************************/
    public static string LerConta(CaixaLancamento lancamento)
    {
      // Opens a connection of its own and hands its command to the overload below, which fills
      // lancamento from the newest entry sharing its SeqOrigem.
      string retorno = "";
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        connection.Open();
        SqlCommand command = connection.CreateCommand();
        command.Connection = connection;
        try
        {
          LerConta(lancamento, command);
        }
        catch (Exception ex)
        {
          throw new Exception("CaixaLancamentoDAL - Falha na leitura. \n" + ex.Message);
        }
        return retorno;
      }
    } // LerConta


    public static string LerConta(CaixaLancamento lancamento, SqlCommand command)
    {
      // Uses the caller's command and overwrites its CommandText and parameters, so a caller
      // inside a transaction must have set command.Transaction, and the command no longer holds
      // its earlier text afterwards. Returns an empty string when a row was found or "Não existe o
      // lançamento de caixa. " otherwise.
      string retorno = "";
      try
      {
        // Matches on SeqOrigem only, with no filter on CodOrigem, and top 1 with order by Numero
        // DESC keeps the highest Numero: if entries 10 and 17 both have SeqOrigem 42, the object
        // is filled from entry 17.
        command.CommandText =
@" select top 1 
        CaixaLancamentos.Numero, 
        CaixaLancamentos.Data, 
        CaixaLancamentos.DataCompetencia,
        CaixaLancamentos.Fato, 
        case 
          when CaixaLancamentos.Fato = 'SAQ' then 'Saque' 
          when CaixaLancamentos.Fato = 'DEP' then 'Depósito' 
          else 'Saque' 
        end as FatoNome, 
        CaixaLancamentos.Caixa as Caixa, 
        CaixaContas.Nome as CaixaNome, 
        CaixaLancamentos.Valor, 
        CaixaLancamentos.Historico, 
        CaixaLancamentos.DataDoc, 
        CaixaLancamentos.Documento, 
        CaixaLancamentos.Especie,  
        Especies.Nome as EspecieNome, 
        CaixaLancamentos.Tic, 
        CaixaLancamentos.Natureza, 
        Naturezas.Nome as NaturezaNome, 
        coalesce(CaixaLancamentos.DataBatimento, '1900-01-01') as DataBatimento, 
        coalesce(CaixaLancamentos.DataCompensacao, '1900-01-01') as DataCompensacao, 
        CaixaLancamentos.CodOrigem, 
        CaixaLancamentos.SeqOrigem, 
        coalesce(CaixaLancamentos.SeqPedido, 0) as SeqPedido,
        CaixaLancamentos.CCusto, 
        CCustos.Nome as CCustoNome,
        Usuario
   from Especies (ReadUncommitted), Naturezas (ReadUncommitted), 
        CaixaContas (ReadUncommitted), CaixaLancamentos (ReadUncommitted), CCustos (ReadUncommitted) 
  where CaixaLancamentos.SeqOrigem = @Seq 
    and CaixaContas.Codigo = CaixaLancamentos.Caixa 
    and Especies.Codigo = CaixaLancamentos.Especie 
    and Naturezas.Id = CaixaLancamentos.Natureza 
    and CCustos.Codigo = CaixaLancamentos.CCusto 
  order by Numero DESC -- FAZ A LEITURA DO ULTIMO REGISTRO GRAVADO";

        command.Parameters.Clear();
        command.Parameters.Add(new SqlParameter("@Seq", lancamento.SeqOrigem));

        bool OK = false;
        using (SqlDataReader registro = command.ExecuteReader())
        {
          while (registro.Read())
          {
            OK = true;
            lancamento.Id = int.Parse(registro["Numero"].ToString());
            lancamento.Data = DateTime.Parse(registro["Data"].ToString());
            lancamento.DataCompetencia = DateTime.Parse(registro["DataCompetencia"].ToString());
            lancamento.Fato = registro["Fato"].ToString().Trim();
            lancamento.FatoNome = registro["FatoNome"].ToString().Trim();
            lancamento.Caixa.Codigo = registro["Caixa"].ToString().Trim();
            lancamento.Caixa.Nome = registro["CaixaNome"].ToString().Trim();
            lancamento.Valor = decimal.Parse(registro["Valor"].ToString());
            lancamento.Historico = registro["Historico"].ToString().Trim();
            lancamento.DataDoc = DateTime.Parse(registro["DataDoc"].ToString());
            lancamento.Documento = registro["Documento"].ToString().Trim();
            lancamento.CodEspecie = registro["Especie"].ToString().Trim();
            lancamento.EspecieNome = registro["EspecieNome"].ToString().Trim();
            lancamento.Tic = registro["Tic"].ToString().Trim();
            lancamento.CodNatureza = registro["Natureza"].ToString().Trim();
            lancamento.NaturezaNome = registro["NaturezaNome"].ToString().Trim();
            lancamento.DataBatimento = DateTime.Parse(registro["DataBatimento"].ToString());
            lancamento.DataCompensacao = DateTime.Parse(registro["DataCompensacao"].ToString());
            // Unlike Ler, CodOrigem is not copied here and no Especie or Conta lookup follows, so
            // those parts of the object keep whatever the caller had in them.
            lancamento.SeqOrigem = int.Parse(registro["SeqOrigem"].ToString());
            lancamento.IdPedido = int.Parse(registro["SeqPedido"].ToString());
            lancamento.CodCCusto = registro["CCusto"].ToString().Trim();
            lancamento.CCustoNome = registro["CCustoNome"].ToString().Trim();
            // The lower-case column name still resolves, since the SqlDataReader indexer falls
            // back to a case-insensitive match when no column has the exact case.
            lancamento.CodUsuario = registro["usuario"].ToString().Trim();
          }
        }
        if (!OK)
        {
          retorno = "Não existe o lançamento de caixa. ";
        }
      }
      catch (Exception ex)
      {
        throw new Exception("CaixaLancamentoDAL - Falha na leitura de conta com command. \n" + ex.Message);
      }
      return retorno;
    } // LerConta


    // Leitura de Seqs para Contabilidade
    public static void GetContabil(IList<Modelo.Financeiro.CaixaLancamento> seqs, Modelo.Contabil.ContSelecao selecao)
    {
      // Appends to seqs each entry dated between selecao.DataInferior and selecao.DataSuperior
      // (between includes both ends) that has its related rows and passes the branch, fact and
      // nature filters; seqs is not cleared first, so earlier contents stay in front.
      string sql =
@" select
        CaixaLancamentos.Numero, 
        CaixaLancamentos.Data, 
        CaixaLancamentos.DataCompetencia,
        CaixaLancamentos.Fato, 
        case 
          when CaixaLancamentos.Fato = 'SAQ' then 'Saque' 
          when CaixaLancamentos.Fato = 'DEP' then 'Depósito' 
          else 'Saque' 
        end as FatoNome, 
        CaixaLancamentos.Caixa as Caixa, 
        CaixaContas.Nome as CaixaNome, 
        CaixaLancamentos.Valor, 
        CaixaLancamentos.Historico, 
        CaixaLancamentos.DataDoc, 
        CaixaLancamentos.Documento, 
        CaixaLancamentos.Especie,  
        Especies.Nome as EspecieNome, 
        CaixaLancamentos.Tic, 
        CaixaLancamentos.Natureza, 
        Naturezas.Nome as NaturezaNome, 
        coalesce(CaixaLancamentos.DataBatimento, '1900-01-01') as DataBatimento, 
        coalesce(CaixaLancamentos.DataCompensacao, '1900-01-01') as DataCompensacao, 
        CaixaLancamentos.CodOrigem, 
        CaixaLancamentos.SeqOrigem, 
        coalesce(CaixaLancamentos.SeqPedido, 0) as SeqPedido,
        CaixaLancamentos.CCusto, 
        CCustos.Nome as CCustoNome,
        Usuario
   from Especies (ReadUncommitted), Naturezas (ReadUncommitted), 
        CaixaContas (ReadUncommitted), CaixaLancamentos (ReadUncommitted), CCustos (ReadUncommitted) 
  where CaixaLancamentos.Data between @DataInferior and @DataSuperior
    and CaixaContas.Codigo = CaixaLancamentos.Caixa 
    and Especies.Codigo = CaixaLancamentos.Especie 
    and Naturezas.Id = CaixaLancamentos.Natureza 
    and CCustos.Codigo = CaixaLancamentos.CCusto ";

      // An empty list is written back into selecao as "*", so the caller's object changes; "*"
      // means no filter, and any other list is appended as a condition by
      // UtilPersistencia.GetWhere on the cash box's branch.
      if (selecao.FiliaisLista.ToString().Trim() == "") { selecao.FiliaisLista = "*"; }
      if (selecao.FiliaisLista.ToString().Trim() != "*")
      {
        sql = sql + UtilPersistencia.GetWhere("CaixaContas.Filial", selecao.FiliaisLista);
      }

      // Same rule for the list of fact codes, filtered on CaixaLancamentos.Fato.
      if (selecao.FatosLista.ToString().Trim() == "") { selecao.FatosLista = "*"; }
      if (selecao.FatosLista.ToString().Trim() != "*")
      {
        sql = sql + UtilPersistencia.GetWhere("CaixaLancamentos.Fato", selecao.FatosLista);
      }

      // Same rule again for natures, filtered on CaixaLancamentos.Natureza.
      if (selecao.NaturezasLista.ToString().Trim() == "") { selecao.NaturezasLista = "*"; }
      if (selecao.NaturezasLista.ToString().Trim() != "*")
      {
        sql = sql + UtilPersistencia.GetWhere("CaixaLancamentos.Natureza", selecao.NaturezasLista);
      }

      // The order clause has to come after every appended condition; rows arrive highest Numero
      // first and are added to seqs in that order.
      sql = sql + "  order by Numero DESC ";


      /************************************************************
       * Leitura conforme o Select SQL
       * *********************************************************/
      try
      {
        // The connection is opened inside the try, so a failure to connect is also wrapped in the
        // contabilização message.
        using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
        {
          connection.Open();

          SqlCommand command = connection.CreateCommand();
          command.Connection = connection;

          command.CommandText = sql;
          command.Parameters.Clear();
          command.Parameters.Add(new SqlParameter("@DataInferior", selecao.DataInferior));
          command.Parameters.Add(new SqlParameter("@DataSuperior", selecao.DataSuperior));


          using (SqlDataReader registro = command.ExecuteReader())
          {
            while (registro.Read())
            {
              // A fresh object per row; CodOrigem is copied without Trim here, unlike the other
              // text columns.
              Modelo.Financeiro.CaixaLancamento lancamento = new Modelo.Financeiro.CaixaLancamento();
              lancamento.Id = int.Parse(registro["Numero"].ToString());
              lancamento.Data = DateTime.Parse(registro["Data"].ToString());
              lancamento.DataCompetencia = DateTime.Parse(registro["DataCompetencia"].ToString());
              lancamento.Fato = registro["Fato"].ToString().Trim();
              lancamento.FatoNome = registro["FatoNome"].ToString().Trim();
              lancamento.Caixa.Codigo = registro["Caixa"].ToString().Trim();
              lancamento.Caixa.Nome = registro["CaixaNome"].ToString().Trim();
              lancamento.Valor = decimal.Parse(registro["Valor"].ToString());
              lancamento.Historico = registro["Historico"].ToString().Trim();
              lancamento.DataDoc = DateTime.Parse(registro["DataDoc"].ToString());
              lancamento.Documento = registro["Documento"].ToString().Trim();
              lancamento.CodEspecie = registro["Especie"].ToString().Trim();
              lancamento.EspecieNome = registro["EspecieNome"].ToString().Trim();
              lancamento.Tic = registro["Tic"].ToString().Trim();
              lancamento.CodNatureza = registro["Natureza"].ToString().Trim();
              lancamento.NaturezaNome = registro["NaturezaNome"].ToString().Trim();
              lancamento.DataBatimento = DateTime.Parse(registro["DataBatimento"].ToString());
              lancamento.DataCompensacao = DateTime.Parse(registro["DataCompensacao"].ToString());
              lancamento.SeqOrigem = int.Parse(registro["SeqOrigem"].ToString());
              lancamento.CodOrigem = registro["CodOrigem"].ToString();
              lancamento.IdPedido = int.Parse(registro["SeqPedido"].ToString());
              lancamento.CodCCusto = registro["CCusto"].ToString().Trim();
              lancamento.CCustoNome = registro["CCustoNome"].ToString().Trim();
              lancamento.CodUsuario = registro["Usuario"].ToString().Trim();

              seqs.Add(lancamento);
            }
          }
        }
      }
      catch (Exception ex)
      {
        throw new Exception("CaixaLancamentoDAL - Falha leitura de coleção para contabilização.\n" + ex.Message + "\n");
      }
    } // GetContabil


    /**************************************************
     * Inclusão
     * ***********************************************  
     ***************************************************/
    public static string Incluir(CaixaLancamento lancamento)
    {
      // Validation runs first and all its messages are reported together in one exception, before
      // anything is written.
      string retorno = Consistir(lancamento);
      if (retorno != "")
      {
        throw new Exception("CaixaLancamentoDAL - Erros detectados.\n" + retorno);
      }

      // Existe looks up the Id the caller set, so an object whose Id matches a stored Numero is
      // refused even though the insert itself takes a new identity.
      if (Existe(lancamento.Id))
      {
        throw new Exception("CaixaLancamentoDAL - Já existe o lançamento.");
      }


      try
      {
        using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
        {
          connection.Open();

          // The insert and the balance update share this transaction; if either throws, Commit is
          // not reached and disposing the transaction rolls both back.
          using (SqlTransaction transaction = connection.BeginTransaction())
          {
            using (SqlCommand command = connection.CreateCommand())
            {
              command.Transaction = transaction;
              CaixaLancamentoDAL.Incluir(lancamento, command);

              transaction.Commit();

              // The log entry is written only after Commit, with fact, amount in N2 format and
              // cash-box name; if logging throws, the entry stays committed but the caller still
              // gets the wrapped exception.
              LoggDAL.Incluir("CaixaLancamento", lancamento.Id.ToString(), "INCL", lancamento.Fato + " " + lancamento.Valor.ToString("N2") + " Caixa " + lancamento.Caixa.Nome);
            }
          }
        }
      }
      catch (Exception ex)
      {
        throw new Exception("CaixaLancamentoDAL - Falha na abertura de conexão para inclusão.\n" + ex.Message);
      }

      return retorno;
    } // Incluir


    /**************************************************
     * Inclusão
     * ***********************************************    
     ***************************************************/
    public static string Incluir(IList<CaixaLancamento> lancamentos)
    {
      // Validates every item before writing any, joining all messages so the caller sees each
      // error at once; if any item fails, nothing is written.
      string retorno = "";

      // Each Id is reset to zero before validation, so the number check sees zero and the stored
      // Numero comes from the database identity.
      foreach (var item in lancamentos) { item.Id = 0; retorno += Consistir(item); }
      if (retorno != "") { throw new Exception("CaixaLancamentoDAL - Erros detectados.\n" + retorno); }


      try
      {
        using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
        {
          connection.Open();

          // All items share one transaction and one command: the batch commits as a whole or, if
          // any insert or balance update throws, not at all.
          using (SqlTransaction transaction = connection.BeginTransaction())
          {
            using (SqlCommand command = connection.CreateCommand())
            {
              command.Transaction = transaction;

              foreach (var item in lancamentos)
              {
                CaixaLancamentoDAL.Incluir(item, command);
              }

              transaction.Commit();

              // One log entry for the whole batch, identified only by the word Coleção, not one
              // per item.
              LoggDAL.Incluir("CaixaLancamento", "Coleção", "INCL", "");
            }
          }
        }
      }
      catch (Exception ex)
      {
        throw new Exception("CaixaLancamentoDAL - Falha na inclusão de coleção de lançamentos.\n" + ex.Message);
      }

      return retorno;
    } // Incluir



    /**************************************************
     * Inclusão
     * ***********************************************    
     ***************************************************/
    public static string Incluir(CaixaLancamento lancamento, SqlCommand command)
    {
      // Inserts one row and updates the cash-box balance on the caller's command, so both take
      // part in the caller's transaction when the command has one. It does not validate; the
      // public overloads run Consistir before calling it.
      string retorno = "";

      // A zero or negative amount inserts nothing and returns an empty string, leaving Id
      // unchanged and the balance untouched, so a batch with empty lines raises no error for them.
      if (lancamento.Valor <= 0) { return ""; } // não incui registro vazio.

      try
      {
        // Round-tripping through the short date string drops the time: a Data at 14:35 becomes
        // midnight of the same day. The caller's object is changed, and DataCompetencia is stored
        // with its time as given.
        lancamento.Data = DateTime.Parse(lancamento.Data.ToShortDateString());
        lancamento.DataDoc = DateTime.Parse(lancamento.DataDoc.ToShortDateString());

        string sql = "";
        sql += "  insert into CaixaLancamentos ( ";
        sql += " Data, ";
        sql += " DataCompetencia, ";
        sql += " Fato, ";
        sql += " Caixa, ";
        sql += " Valor, ";
        sql += " Historico, ";
        sql += " DataDoc, ";
        sql += " Documento, ";
        sql += " Especie, ";
        sql += " Tic, ";
        sql += " Natureza, ";
        sql += " DataBatimento, ";
        sql += " DataCompensacao, ";
        sql += " CodOrigem, ";
        sql += " SeqOrigem, ";
        sql += " SeqPedido, ";
        sql += " CCusto, ";
        sql += " Usuario ";
        sql += " ) Values ( ";
        sql += " @Data, ";
        sql += " @DataCompetencia, ";
        sql += " @Fato, ";
        sql += " @Caixa, ";
        sql += " @Valor, ";
        sql += " @Historico, ";
        sql += " @DataDoc, ";
        sql += " @Documento, ";
        sql += " @Especie, ";
        sql += " @Tic, ";
        sql += " @Natureza, ";
        sql += " @DataBatimento, ";
        sql += " @DataCompensacao, ";
        sql += " @CodOrigem, ";
        sql += " @SeqOrigem, ";
        sql += " @SeqPedido, ";
        sql += " @CCusto, ";
        sql += " @Usuario ";
        sql += " ); select Scope_Identity(); ";

        command.CommandText = sql;
        Parametrizar(command, lancamento);

        // The insert returns its own identity (Scope_Identity), not another session's, so the
        // balance update and log refer to this row.
        lancamento.Id = Convert.ToInt32(command.ExecuteScalar());

        // AtualizarSaldo reuses the same command, replacing its text and parameters, and the
        // string it returns becomes this method's result.
        retorno = CaixaDAL.AtualizarSaldo(lancamento, command);
      }
      catch (Exception ex)
      {
        throw new Exception("CaixaLancamentoDAL - Falha na inclusão.\n" + ex.Message);
      }
      return retorno;
    } // Incluir



    /**************************************************
     * Alteração
     * ***********************************************    
     ***************************************************/
    public static string Alterar(CaixaLancamento lancamento)
    {
      // Validation and the existence check happen in the command overload inside this try, so
      // their exceptions are wrapped a second time with this method's connection message.
      string retorno = "";
      try
      {
        using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
        {
          connection.Open();

          using (SqlTransaction transaction = connection.BeginTransaction())
          {
            using (SqlCommand command = connection.CreateCommand())
            {
              command.Transaction = transaction;
              CaixaLancamentoDAL.Alterar(lancamento, command);

              transaction.Commit();

              // Logged with an empty detail text, after Commit.
              LoggDAL.Incluir("CaixaLancamento", lancamento.Id.ToString(), "ALTE", "");
            }
          }
        }
      }
      catch (Exception ex)
      {
        throw new Exception("CaixaLancamentoDAL - Falha na abertura de conexão para alteração.\n" + ex.Message);
      }
      return retorno;
    } // Alterar


    /**************************************************
     * Alteração
     * ***********************************************    
     ***************************************************/
    public static string Alterar(CaixaLancamento lancamento, SqlCommand command)
    {
      // The whole entry is validated, including Data and Valor, which this update does not write;
      // a Data in a blocked period therefore stops the change even though Data stays as stored.
      string retorno = Consistir(lancamento);
      if (!retorno.Equals(""))
      {
        throw new Exception("CaixaLancamentoDAL - Erros detectados.\n" + retorno);
      }

      // Existe reads on a separate connection, not on the given command, before the update is
      // sent.
      if (!Existe(lancamento.Id))
      {
        throw new Exception("CaixaLancamentoDAL - Não existe o lançamento.");
      }

      try
      {
        // The same time truncation as on insert is applied to Data and DataDoc before binding,
        // though of the two only DataDoc is written here.
        lancamento.Data = DateTime.Parse(lancamento.Data.ToShortDateString());
        lancamento.DataDoc = DateTime.Parse(lancamento.DataDoc.ToShortDateString());

        string sql = "";
        sql += " update CaixaLancamentos set ";
        sql += " Historico = @Historico, ";
        sql += " DataCompetencia = @DataCompetencia, ";
        sql += " DataDoc = @DataDoc, ";
        sql += " Documento = @Documento, ";
        sql += " Especie = @Especie, ";
        sql += " Tic = @Tic, ";
        sql += " Natureza = @Natureza, ";
        sql += " CCusto = @CCusto, ";
        // The update leaves Data, Fato, Caixa, Valor, CodOrigem, SeqOrigem, Usuario and the
        // reconciliation and clearing dates as they are. Parametrizar still binds every
        // parameter, and the unused ones are ignored by SQL Server.
        sql += " SeqPedido = @SeqPedido ";
        // Because Valor and Caixa are not written, the cash-box balance does not change on update,
        // so no AtualizarSaldo call follows.
        sql += " where Numero = @Numero ";

        command.CommandText = sql;
        Parametrizar(command, lancamento);
        // The affected row count is not checked; if Numero matches nothing at this point, nothing
        // changes and no error is raised.
        command.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        throw new Exception("CaixaLancamentoDAL - Falha na alteração. \n" + ex.Message);
      }
      return retorno;
    } // Alterar




    /**************************************************
     * Exclusão
     * ***********************************************   
     ***************************************************/
    public static string Excluir(CaixaLancamento lancamento)
    {
      // Deletes inside a transaction and logs fact, amount, cash box and date after Commit; the
      // log detail is built from the caller's object, not from the deleted row.
      string retorno = "";


      try
      {

        using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
        {
          connection.Open();

          using (SqlTransaction transaction = connection.BeginTransaction())
          {
            using (SqlCommand command = connection.CreateCommand())
            {
              command.Transaction = transaction;

              CaixaLancamentoDAL.Excluir(lancamento, command);

              transaction.Commit();

              LoggDAL.Incluir("CaixaLancamento", lancamento.Id.ToString(), "EXCL", "Fato: " + lancamento.Fato + " Valor: " + lancamento.Valor.ToString("N2") + " Caixa: " + lancamento.Caixa.Codigo.Trim() + " Data: " + lancamento.Data.ToString("dd/MM/yyyy"));
            }
          }

        }

      }
      catch (Exception ex)
      {
        throw new Exception("CaixaLancamentoDAL - Falha na abertura de conexão para exclusão.\n" + ex.Message);
      }

      return retorno;
    } // Excluir



    /**************************************************
     * Exclusão
     * ***********************************************    
     ***************************************************/
    public static string Excluir(CaixaLancamento lancamento, SqlCommand command)
    {
      // Removes the row and reverses its effect on the cash-box balance on the given command. The
      // reversal uses the Valor and Caixa held in the caller's object, not values read back from
      // the deleted row, so the caller must pass a fully loaded entry.
      string retorno = "";

      if (!Existe(lancamento.Id))
      {
        throw new Exception("CaixaLancamentoDAL - Não existe o lançamento");
      }

      try
      {
        command.CommandText = " delete from CaixaLancamentos where Numero = @Numero ";
        command.Parameters.Add(new SqlParameter("@Numero", lancamento.Id));
        command.ExecuteNonQuery();


        // Negating the amount turns the insert-time balance update into its reverse: an entry of
        // 100.00 is passed to AtualizarSaldo as -100.00. The caller's object keeps the negated
        // Valor after this method returns.
        lancamento.Valor *= -1;
        CaixaDAL.AtualizarSaldo(lancamento, command);
      }
      catch (Exception ex)
      {
        throw new Exception("CaixaLancamentoDAL\n Excluir \n Falha na exclusão. \n\n" + ex.Message);
      }
      return retorno;
    } // Excluir



    /***** CONSISTIR ****/
    /********************/
    public static string Consistir(CaixaLancamento lancamento)
    {
      // Runs twelve field checks and concatenates their messages; an empty result means the entry
      // passed. Natureza, DataCompetencia, DataDoc, Documento and the reconciliation and clearing
      // dates are not checked here; their checks are separate public methods.
      string msg = "";
      msg += ConsistirData(lancamento.Data.ToString());
      msg += ConsistirNumero(lancamento.Id.ToString());
      msg += ConsistirFato(lancamento.Fato);
      msg += ConsistirConta(lancamento.Caixa.Codigo);
      msg += ConsistirValor(lancamento.Valor.ToString());
      msg += ConsistirHistorico(lancamento.Historico);
      msg += ConsistirOrigem(lancamento.CodOrigem);
      msg += ConsistirSeqOrigem(lancamento.SeqOrigem.ToString());
      msg += ConsistirCCusto(lancamento.CodCCusto);
      // The order check also compares the order's agent with CodClifor, so CodClifor must be set
      // whenever IdPedido is not zero.
      msg += ConsistirPedido(lancamento.IdPedido.ToString(), lancamento.CodClifor);
      msg += ConsistirTic(lancamento.Tic);
      msg += ConsistirEspecie(lancamento.CodEspecie);

      return msg;

    } // Consistir



    /***** CONSISTIR NUMERO ****/
    /*****************/
    public static string ConsistirNumero(string x)
    {
      // Like each Consistir method below, the result is empty on success, or a message quoting the
      // rejected value and ending in a newline, so several results can be joined into one list.
      string msg = "";
      if (Util.ConsistirNum(x, 0, 0, 9999999) != "")
        msg = "Número inválido. " + x + System.Environment.NewLine;

      return msg;

    } // ConsistirNumero()


    /***** CONSISTIR DATA ****/
    /*****************/
    public static string ConsistirData(string x)
    {
      // Two stages: the format check comes first, so DateTime.Parse only runs on text
      // Util.ConsistirData accepted; then EmpresaDAL.VerLiberacaoData decides, for the user in
      // Comum.CodUsuario, whether that date is open for entries.
      string msg = "";
      if (Util.ConsistirData(x, 7200, 1) != "")
        return "Data inválida. " + x + System.Environment.NewLine;
      else
      if (!EmpresaDAL.VerLiberacaoData(DateTime.Parse(x), Comum.CodUsuario))
        return "Data bloqueada para lançamento. " + x + System.Environment.NewLine;
      else
        return msg;
    } // ConsistirData()


    /***** CONSISTIR DATA COMPETENCIA ********/
    /**************************/
    public static string ConsistirDataCompetencia(string x)
    {
      // Same two stages as ConsistirData, with different arguments to the format check and its own
      // message; Consistir does not call it.
      string msg = "";
      if (Util.ConsistirData(x, 7200, 7200) != "")
        return "Data de competência inválida. " + x + System.Environment.NewLine;
      else
      if (!EmpresaDAL.VerLiberacaoData(DateTime.Parse(x), Comum.CodUsuario))
        return "Data bloqueada para lançamento. " + x + System.Environment.NewLine;
      else
        return msg;
    } // ConsistirDataCompetencia()


    /***** CONS FATO ****/
    /********************/
    public static string ConsistirFato(string x)
    {
      string msg = "";
      // The code must be one of the values in CaixaLancamento.Fatos, checked by
      // Util.ConsistirFaixa.
      if (Util.ConsistirFaixa(x, CaixaLancamento.Fatos) != "")
        msg = "Fato inválido.  " + x + System.Environment.NewLine;

      return msg;

    } // ConsistirFato()


    /**** CONS CONTA ****/
    /*************************/
    public static string ConsistirConta(string x)
    {
      // Loads the cash box by code; the branch permission is checked only when that read succeeds,
      // because caixa.CodFilial is filled by the read. A missing box yields "Conta inválida", a
      // box in a branch the user is not permitted yields "Conta restrita".
      string msg = "";
      Caixa caixa = new Caixa();
      caixa.Codigo = x;
      msg = CaixaDAL.Ler(caixa);
      if (msg != "")
      {
        msg = "Conta inválida. " + x + System.Environment.NewLine;
      }
      if (msg == "")
      {
        if (!FilialDAL.GetPermissao(caixa.CodFilial))
        {
          msg = "Conta restrita. " + x + System.Environment.NewLine;
        }
      }

      return msg;

    } // ConsistirConta()


    /***** CONS TOT VALOR ****/
    /********************/
    public static string ConsistirValor(string x)
    {
      string msg = "";
      // Consistir passes Valor as the text of decimal.ToString, so the check sees the current
      // culture's decimal separator.
      if (Util.ConsistirNum(x, 2, 0.01m, 999999999) != "")
        msg = "Valor inválido. " + x + System.Environment.NewLine;

      return msg;

    } // ConsistirValor()


    /***** CONS HISTORICO ****/
    /*************************/
    public static string ConsistirHistorico(string x)
    {
      string msg = "";
      // Consistir passes Historico untrimmed; Parametrizar trims it only when binding.
      if (Util.ConsistirAlfaBranco(x, 240) != "")
        msg = "Histórico inválido. " + x + System.Environment.NewLine;

      return msg;

    } // ConsistirHistorio()


    /***** CONS DATA DOC  ****/
    /*************************/
    public static string ConsistirDataDoc(string x)
    {
      string msg = "";
      // Blank or whitespace text is accepted without any check; otherwise the date goes through
      // Util.ConsistirData only, with no date-lock check as in ConsistirData.
      if (!x.Trim().Equals(""))
      {
        if (Util.ConsistirData(x, 72000, 1) != "")
          msg = "Data do documento inválida. " + x + System.Environment.NewLine;
      }
      return msg;

    } // ConsistirDataDoc()


    /***** CONS DOCUMENTO ****/
    /*************************/
    public static string ConsistirDocumento(string x)
    {
      string msg = "";
      // Not called by Consistir; the text is checked by Util.ConsistirAlfaBranco.
      if (Util.ConsistirAlfaBranco(x, 15) != "")
        msg = "Documento inválido. " + x + System.Environment.NewLine;

      return msg;

    } // ConsistirDocumento()


    /***** CONS ESPECIE ****/
    /*************************/
    public static string ConsistirEspecie(string x)
    {
      string msg = "";
      // Valid only when EspecieDAL.Existe finds the code.
      if (!EspecieDAL.Existe(x))
      {
        msg = "Espécie inválida. " + x + System.Environment.NewLine;
      }
      return msg;

    } // ConsistirEspecie()


    /***** CONS TIC ****/
    /*************************/
    public static string ConsistirTic(string x)
    {
      string msg = "";
      if (Util.ConsistirAlfaBranco(x, 12) != "")
        msg = "Tic inválido. " + x + System.Environment.NewLine;

      return msg;

    } // ConsistirTic()


    /***** CONSISTIR NATUREZA ****/
    /********************/
    public static string ConsistirNatureza(string x)
    {
      string msg = "";
      // Looked up through NaturezaDAL.Existe; Consistir does not call this check.
      if (!NaturezaDAL.Existe(x))
      {
        msg = "Natureza inválida. " + x + System.Environment.NewLine;
      }
      return msg;

    } // ConsistirNatureza()


    /***** CONS DATA BATIMENTO  ****/
    /******************************/
    public static string ConsistirDataBatimento(string x)
    {
      string msg = "";
      // Blank text is accepted; otherwise only the format check applies. Consistir does not call
      // it.
      if (!x.Trim().Equals(""))
      {
        if (Util.ConsistirData(x, 72000, 1) != "")
          msg = "Data do batimento inválida. " + x + System.Environment.NewLine;
      }

      return msg;

    } // ConsistirDataBatimento()


    /***** CONS DATA COMPENSACAO  ****/
    /******************************/
    public static string ConsistirDataCompensacao(string x)
    {
      string msg = "";
      // Same rule as the reconciliation date: blank is accepted, anything else must pass the
      // format check.
      if (!x.Trim().Equals(""))
      {
        if (Util.ConsistirData(x, 72000, 1) != "")
          msg = "Data de compensação inválida. " + x + System.Environment.NewLine;
      }

      return msg;

    } // ConsistirDataCompensacao()


    /***** CONS ORIGEM   ****/
    /*************************/
    public static string ConsistirOrigem(string x)
    {
      string msg = "";
      // CodOrigem must be one of CaixaLancamento.Origens; Ler treats CRECEBER and CPAGAR specially
      // when it loads the linked account.
      if (Util.ConsistirFaixa(x, CaixaLancamento.Origens) != "")
        msg = "Origem de lançamento inválido. " + x + System.Environment.NewLine;

      return msg;

    } // ConsistirOrigem()


    /***** CONS SEQ ORIGEM   ****/
    /*************************/
    public static string ConsistirSeqOrigem(string x)
    {
      string msg = "";
      // From Consistir the text comes from an int, so it is never blank and the numeric check
      // always runs.
      if (!x.Trim().Equals(""))
      {
        if (Util.ConsistirNum(x, 0, 0, 999999999) != "")
          return "Número de origem inválido. " + x + System.Environment.NewLine;
      }
      return msg;

    } // ConsistirSeqOrigem()


    /***** CONS CODIGO CUSTO ***/
    /***********************/
    public static string ConsistirCCusto(string x)
    {
      string msg = "";
      // Valid only when CCustoDAL.Existe finds the code.
      if (!CCustoDAL.Existe(x))
      {
        msg = "C de Custo inválido. " + x + System.Environment.NewLine;
      }
      return msg;

    } // ConsistirCCusto()



    /***** CONSISTIR PEDIDO ****/
    /**************************/
    public static string ConsistirPedido(string idPedido, string idClifor)
    {
      // An id that fails the numeric check returns at once, so int.Parse below is reached only for
      // accepted text; zero means no order and skips the lookup.
      string msg = "";

      if (Util.ConsistirNum(idPedido, 0, 0, 999999999) != "")
      {
        return "Id de pedido inválido. " + idPedido + System.Environment.NewLine;
      }

      int id = int.Parse(idPedido);

      if (id != 0)
      {
        Pedido pedido = new Pedido();
        pedido.Id = id;
        // PedidoDAL.Ler fills pedido and returns an empty string on success; any message it
        // returns is replaced by a shorter one quoting the id.
        msg = PedidoDAL.Ler(pedido);
        if (msg != "")
        {
          return "Pedido inválido. " + idPedido + System.Environment.NewLine;
        }

        // The order must belong to the given client or supplier: its agent code is compared with
        // idClifor trimmed, so a null idClifor throws here.
        if (pedido.Agente.Codigo != idClifor.Trim())
        {
          return "Pedido [" + idPedido + "] não é do clifor [" + idClifor + "]" + System.Environment.NewLine;
        }

      }
      return msg;

    } // ConsistirPedido()



    /***** PARAMETROS *******/
    /* PRIVATE *************/
    /***********************/
    private static void Parametrizar(SqlCommand command, CaixaLancamento lancamento)
    {
      // Binds all nineteen parameters that the insert and the update use, clearing the collection
      // first so a reused command holds nothing left over; text values are trimmed.
      command.Parameters.Clear();
      command.Parameters.Add(new SqlParameter("@Numero", lancamento.Id)); // Valor zero, automático.
      command.Parameters.Add(new SqlParameter("@Data", lancamento.Data));
      command.Parameters.Add(new SqlParameter("@DataCompetencia", lancamento.DataCompetencia));
      command.Parameters.Add(new SqlParameter("@Fato", lancamento.Fato.Trim()));
      command.Parameters.Add(new SqlParameter("@Caixa", lancamento.Caixa.Codigo.Trim()));
      command.Parameters.Add(new SqlParameter("@Valor", lancamento.Valor));
      command.Parameters.Add(new SqlParameter("@Historico", lancamento.Historico.Trim()));
      command.Parameters.Add(new SqlParameter("@DataDoc", lancamento.DataDoc));
      command.Parameters.Add(new SqlParameter("@Documento", lancamento.Documento.Trim()));
      command.Parameters.Add(new SqlParameter("@Especie", lancamento.CodEspecie.Trim()));
      command.Parameters.Add(new SqlParameter("@Tic", lancamento.Tic.Trim()));
      command.Parameters.Add(new SqlParameter("@Natureza", lancamento.CodNatureza.Trim()));
      // The reconciliation and clearing dates are written as NULL on insert; the update leaves
      // them as they are. The readers turn NULL into 1900-01-01.
      command.Parameters.Add(new SqlParameter("@DataBatimento", System.DBNull.Value));
      command.Parameters.Add(new SqlParameter("@DataCompensacao", System.DBNull.Value));
      command.Parameters.Add(new SqlParameter("@CodOrigem", lancamento.CodOrigem.Trim()));
      command.Parameters.Add(new SqlParameter("@SeqOrigem", lancamento.SeqOrigem));
      command.Parameters.Add(new SqlParameter("@SeqPedido", Util.GetDBNull(lancamento.IdPedido)));
      command.Parameters.Add(new SqlParameter("@CCusto", lancamento.CodCCusto.Trim()));
      // The user stored comes from Comum.CodUsuario, not from lancamento.CodUsuario, which the
      // readers fill from the table.
      command.Parameters.Add(new SqlParameter("@Usuario", Comum.CodUsuario.Trim()));
    } // Parametrizar



    /***** MONTA WHERE ****/
    /**** PUBLIC **********/
    /*********************/
    public static string MontaWhere(Selecao selecao)
    {
      // Builds SQL to append after an existing where clause, as the fact and date parts start with
      // " and". Empty list fields in selecao are set to "*" on the caller's object, and "*" leaves
      // that filter out.
      string where = "";

      ////////////////////// Filtro de Fato //////////////////
      if (selecao.FatoSaque || selecao.FatoDeposito)
      {
        where = where + " and (";

        // With both flags set the fragment reads and ( Fato = 'SAQ' or Fato = 'DEP' ); with only
        // one set it holds that one condition; with neither, no fact filter is added.
        if (selecao.FatoSaque)
        {
          where = where + "  CaixaLancamentos.Fato = 'SAQ' ";
        }
        if (selecao.FatoDeposito)
        {
          if (selecao.FatoSaque) where = where + " or ";
          where = where + "  CaixaLancamentos.Fato = 'DEP' ";
        }

        where = where + " ) ";
      }
      /////////////////////// Fim filtro de Fato /////////////////


      /********** FILTRO CAIXA ***************/
      /***************************************/
      if (selecao.CaixaLista.ToString().Trim().Equals("")) { selecao.CaixaLista = "*"; }
      // The cash-box list filters on CaixaContas.Codigo, so the query this is appended to must
      // include CaixaContas.
      if (!selecao.CaixaLista.ToString().Trim().Equals("*"))
      {
        where = where + UtilPersistencia.GetWhere("CaixaContas.Codigo", selecao.CaixaLista.ToString());
      }
      /******** FIM FILTRO CAIXA ********************/


      /* Filtro de notas */
      /*******************/
      if (selecao.NotaLista.ToString().Trim().Equals("")) { selecao.NotaLista = "*"; }
      // The note list filters on the entry number CaixaLancamentos.Numero.
      if (!selecao.NotaLista.ToString().Trim().Equals("*"))
      {
        where = where + UtilPersistencia.GetWhere("CaixaLancamentos.Numero", selecao.NotaLista.ToString());
      }
      /************ FIM FILTRO DE NOTAS **********************/


      /* Filtro de naturezas */
      /***********************/
      if (selecao.NaturezaLista.ToString().Trim().Equals("")) { selecao.NaturezaLista = "*"; }
      // The nature list filters on CaixaLancamentos.Natureza.
      if (!selecao.NaturezaLista.ToString().Trim().Equals("*"))
      {
        where = where + UtilPersistencia.GetWhere("CaixaLancamentos.Natureza", selecao.NaturezaLista.ToString());
      }
      /************ FIM FILTRO DE NATUREZAS **********************/


      /* Se usuário está usando ano inteiro, não filtra o ano.  */
      if ((selecao.DataInf - DateTime.Now.AddYears(-30)).Days != 0
       || (selecao.DataSup - DateTime.Now.AddYears(30)).Days != 0)
      {
        where = where +
          " and ( CaixaLancamentos.Data between '" + selecao.DataInf.ToString("yyyyMMdd") +
          "' and '" + selecao.DataSup.ToString("yyyyMMdd") + "') ";
      }

      // The date filter is left out only when DataInf is within a day of thirty years before now
      // and DataSup within a day of thirty years after, since TimeSpan.Days truncates toward zero;
      // otherwise both bounds are written as yyyyMMdd literals, which SQL Server reads the same
      // under any language setting.
      return where;
    } // MontaWhere



    // Calcula saldo para um pedido.
    public static decimal GetSaldoPedido(int pedido)
    {
      // Returns deposits minus withdrawals for one order: the sum of Valor over entries with that
      // SeqPedido and Fato DEP, less the same for SAQ; other fact codes are ignored. Deposits of
      // 150.00 and 50.00 with a withdrawal of 80.00 give 120.00, and an order with no entries
      // gives 0 because each sum is coalesced.
      decimal retorno;
      retorno = 0;
      using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
      {
        connection.Open();
        SqlCommand command = connection.CreateCommand();
        command.Connection = connection;
        try
        {
          command.CommandText =
@" select
 (select coalesce(sum(Valor), 0)
   from CaixaLancamentos 
  where SeqPedido = @Pedido 
    and Fato = 'DEP' 
 ) -
 (select coalesce(sum(Valor), 0)
   from CaixaLancamentos 
  where SeqPedido = @Pedido 
    and Fato = 'SAQ' 
 ) as saldo";
          command.Parameters.Clear();
          command.Parameters.Add(new SqlParameter("@Pedido", pedido));

          using (SqlDataReader registro = command.ExecuteReader())
          {
            while (registro.Read())
            {
              // The query always returns exactly one row, and "Saldo" finds the lower-case alias
              // through the reader's case-insensitive fallback.
              retorno = decimal.Parse(registro["Saldo"].ToString());
            }
          }
        }
        catch (Exception ex)
        {
          throw new Exception("CaixaLancamentoDAL - Falha no cálculo de saldo de pedido. \n" + ex.Message);
        }
      }
      return retorno;
    } // GetSaldoPedido




  } // class
} // namespace

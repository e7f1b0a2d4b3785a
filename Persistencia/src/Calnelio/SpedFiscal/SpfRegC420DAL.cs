using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Persistencia.Calnelio.SpedFiscal;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
  /// <summary>
  /// Spf Registro C420
  /// </summary>
  public class SpfRegC420DAL
  {
    /// <summary>
    /// Método para converter um objeto <see cref="DataRow"/> em uma <see cref="SpfRegC420"/>
    /// </summary>
    /// <param name="vRow">Linha de dados (row) que representa um registro da tabela.</param>
    /// <returns>Entidade - <see cref="SpfRegC420"/></returns>
    public static SpfRegC420 ParseSpfRegC420(DataRow vRow)
    {
      decimal? xVLR_ACUM_TOT = null;
      // A NULL total stays null; parsing only runs on a present value, so decimal.Parse never sees
      // an empty string.
      if (!vRow.IsNull("VLR_ACUM_TOT")) xVLR_ACUM_TOT = decimal.Parse(vRow["VLR_ACUM_TOT"].ToString());
      
      // String columns go through ToString, so a NULL in the table comes back as an empty string,
      // not null.
      return
        new SpfRegC420
        {
          ID = Int64.Parse(vRow["ID"].ToString()),
          ID_PAI = Int64.Parse(vRow["ID_PAI"].ToString()),
          LINHA = Int64.Parse(vRow["LINHA"].ToString()),
          HASH = Int64.Parse(vRow["HASH"].ToString()),
          REG = vRow["REG"].ToString(), 
          COD_TOT_PAR = vRow["COD_TOT_PAR"].ToString(), 
          VLR_ACUM_TOT = xVLR_ACUM_TOT,
          NR_TOT = vRow["NR_TOT"].ToString(), 
          DESCR_NR_TOT = vRow["DESCR_NR_TOT"].ToString()
        };
    }

    /// <summary>
    /// Efetua a operação de Inserção da <see cref="SpfRegC420"/> no banco de dados.
    /// </summary>
    /// <param name="_SpfRegC420">Objeto de save.</param>
    public static Int64 Incluir(SpfRegC420 _SpfRegC420)
    {
      //Declara a conexão.
      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        //Declara o comando de inclusão.
        using (SqlCommand cmdIncluir = new SqlCommand())
        {
          //Define a conexão com o banco de dados.
          cmdIncluir.Connection = conn;
          //Abre a conexão com o banco de dados.
          cmdIncluir.Connection.Open();

          // The connection is already open here, so a failure to connect is not wrapped by this
          // catch and surfaces as the raw SqlException.
          try
          {
            ///Monta o código SQL do comando de inclusão.
            cmdIncluir.CommandText =
            @"INSERT INTO [dbo].[SpfRegC420]
					(
						[dbo].[SpfRegC420].[ID_PAI],
						[dbo].[SpfRegC420].[LINHA],
						[dbo].[SpfRegC420].[HASH],
						[dbo].[SpfRegC420].[REG],
						[dbo].[SpfRegC420].[COD_TOT_PAR],
						[dbo].[SpfRegC420].[VLR_ACUM_TOT],
						[dbo].[SpfRegC420].[NR_TOT],
						[dbo].[SpfRegC420].[DESCR_NR_TOT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_TOT_PAR,
						@p_VLR_ACUM_TOT,
						@p_NR_TOT,
						@p_DESCR_NR_TOT
					);
					SELECT CONVERT(bigint, scope_identity())";

            ///Carrega os parâmetros do comando com os valores das propriedades de SpfRegC420
            cmdIncluir.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC420.ID_PAI;
            // ID is left out on purpose: it is an identity column, and its value comes back from
            // the SELECT that follows the INSERT.
            cmdIncluir.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC420.LINHA;
            cmdIncluir.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC420.HASH;
            // Null strings are sent as DBNull because a null Value would leave the parameter
            // without a value and the command would fail. The VarChar sizes must stay in step with
            // the table's column widths.
            cmdIncluir.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC420.REG == null ? (object) DBNull.Value : _SpfRegC420.REG;
            cmdIncluir.Parameters.Add("@p_COD_TOT_PAR", SqlDbType.VarChar, 7).Value = _SpfRegC420.COD_TOT_PAR == null ? (object) DBNull.Value : _SpfRegC420.COD_TOT_PAR;
            // No precision or scale is set, so the client derives them from each value sent.
            cmdIncluir.Parameters.Add("@p_VLR_ACUM_TOT", SqlDbType.Decimal).Value = _SpfRegC420.VLR_ACUM_TOT == null ? (object) DBNull.Value : _SpfRegC420.VLR_ACUM_TOT;
            cmdIncluir.Parameters.Add("@p_NR_TOT", SqlDbType.VarChar, 2).Value = _SpfRegC420.NR_TOT == null ? (object) DBNull.Value : _SpfRegC420.NR_TOT;
            cmdIncluir.Parameters.Add("@p_DESCR_NR_TOT", SqlDbType.VarChar, 255).Value = _SpfRegC420.DESCR_NR_TOT == null ? (object) DBNull.Value : _SpfRegC420.DESCR_NR_TOT;

            ///Executa o comando na base de dados.
            object identity = cmdIncluir.ExecuteScalar();
            //Retorna o ID gerado na inserção do registro no banco de dados.
            return (Int64) identity;
          }
          catch (Exception ex)
          {
            // Only the inner message is kept in the new exception, not its stack trace or type.
            throw new Exception("[dbo].[SpfRegC420]DAL - Falha na inclusão no banco. \n" + ex.Message);
          }
        }
      }
    }
    /// <summary>
    /// Retorna um registro da <see cref="SpfRegC420"/> da base de dados.
    /// </summary>
    /// <param name="SpfRegC420ID">ID da SpfRegC420</param>
    /// <returns>Entidade - <see cref="SpfRegC420"/></returns>
    public static SpfRegC420 Ler(Int64 SpfRegC420ID)
    {
      //Declara a entidade de retorno.
      SpfRegC420 retorno = new SpfRegC420();
      //Declara um objeto para transferencia dos registros do banco de dados.
      DataSet ds = new DataSet();

      //Declara a conexão.
      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        //Declara o comando de leitura.
        using (SqlCommand cmdLer = new SqlCommand())
        {
          //Define a conexão com o banco de dados.
          cmdLer.Connection = conn;
          //Abre a conexão com o banco de dados.
          cmdLer.Connection.Open();

          //Define o 'select' para a procura no banco.
          cmdLer.CommandText = 
          @"SELECT TOP 1 * FROM [dbo].[SpfRegC420] WHERE [dbo].[SpfRegC420].[ID] = @p_ID";

          //Define os parametros do comando e seus valores.
          cmdLer.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC420ID;

          //Efetua a leitura do banco de dados.
          SqlDataAdapter adap = new SqlDataAdapter(cmdLer);
          // Fill runs the query and loads the result into ds.Tables[0], which exists even when no
          // row matches.
          adap.Fill(ds);
          // Closing here is redundant with the using block but harmless. The data is already
          // copied into the DataSet.
          cmdLer.Connection.Close();

          //Se não achou nada no banco.
          if (ds.Tables[0].Rows.Count == 0) return null;
          else
          {
            //Recebe o registro encontrado no banco de dados.
            retorno = ParseSpfRegC420(ds.Tables[0].Rows[0]);
            //Retorna o SpfRegC420 obtidos da base de dados.
            return retorno;
          }
        }
      }
    }
    /// <summary>
    /// Efetua a operação de alteração no banco de dados.
    /// </summary>
    /// <param name="_SpfRegC420"><see cref="SpfRegC420"/> existente no banco que deseja alterar.</param>
    public static Boolean Alterar(SpfRegC420 _SpfRegC420)
    {
      //Efetua a busca do objeto no banco.
      if (Ler(_SpfRegC420.ID) != null)
      {
        //Declara a conexão.
        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        {
          //Declara o comando de alteração.
          using (SqlCommand cmdAlterar = new SqlCommand())
          {
            //Define a conexão com o banco de dados.
            cmdAlterar.Connection = conn;
            //Abre a conexão com o banco de dados.
            cmdAlterar.Connection.Open();

            // The existence check above runs on a separate connection. A row deleted in between
            // makes the UPDATE affect 0 rows, so the method returns false instead of throwing.
            try
            {
              //Monta o código SQL do comando de alteração.
              cmdAlterar.CommandText = 
              @"UPDATE [dbo].[SpfRegC420]
					SET
						[dbo].[SpfRegC420].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC420].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC420].[HASH] = @p_HASH,
						[dbo].[SpfRegC420].[REG] = @p_REG,
						[dbo].[SpfRegC420].[COD_TOT_PAR] = @p_COD_TOT_PAR,
						[dbo].[SpfRegC420].[VLR_ACUM_TOT] = @p_VLR_ACUM_TOT,
						[dbo].[SpfRegC420].[NR_TOT] = @p_NR_TOT,
						[dbo].[SpfRegC420].[DESCR_NR_TOT] = @p_DESCR_NR_TOT
					WHERE [dbo].[SpfRegC420].[ID] = @p_ID";

              //Carrega os parâmetros do comando com os valores das propriedades de SpfRegC420
              cmdAlterar.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC420.ID;
              // Every column is overwritten, so the caller must pass a fully loaded object. Any
              // field left at its default replaces the stored value.
              cmdAlterar.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC420.ID_PAI;
              cmdAlterar.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC420.LINHA;
              cmdAlterar.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC420.HASH;
              cmdAlterar.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC420.REG == null ? (object) DBNull.Value : _SpfRegC420.REG;;
              cmdAlterar.Parameters.Add("@p_COD_TOT_PAR", SqlDbType.VarChar, 7).Value = _SpfRegC420.COD_TOT_PAR == null ? (object) DBNull.Value : _SpfRegC420.COD_TOT_PAR;;
              cmdAlterar.Parameters.Add("@p_VLR_ACUM_TOT", SqlDbType.Decimal).Value = _SpfRegC420.VLR_ACUM_TOT == null ? (object) DBNull.Value : _SpfRegC420.VLR_ACUM_TOT;;
              cmdAlterar.Parameters.Add("@p_NR_TOT", SqlDbType.VarChar, 2).Value = _SpfRegC420.NR_TOT == null ? (object) DBNull.Value : _SpfRegC420.NR_TOT;;
              cmdAlterar.Parameters.Add("@p_DESCR_NR_TOT", SqlDbType.VarChar, 255).Value = _SpfRegC420.DESCR_NR_TOT == null ? (object) DBNull.Value : _SpfRegC420.DESCR_NR_TOT;;

              //Executa o comando de save na base de dados.
              int retorno = cmdAlterar.ExecuteNonQuery();
              //Se o número de linhas afetadas for igual a 1, entende que a atualização deu certo, caso contrário deu erro.
              return (retorno == 1);
            }
            catch (Exception ex)
            {
              // Database errors are rethrown wrapped, while a missing row gives false. Callers
              // must handle both outcomes.
              throw new Exception("[dbo].[SpfRegC420]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
          }
        }
      }
      // This is reached only when Ler found no row with this ID.
      return false;
    }
    /// <summary>
	  /// Método que Exclui um registro no banco de dados.
	  /// </summary>
	  public static Boolean Excluir(Int64 SpfRegC420ID)
    {
      //Efetua a busca do objeto no banco.
      if (Ler(SpfRegC420ID) != null)
      {
        //Declara a conexão.
        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        {
          //Declara o comando de exclusão.
          using (SqlCommand cmdExcluir = new SqlCommand())
          {
            //Define a conexão com o banco de dados.
            cmdExcluir.Connection = conn;
            //Abre a conexão com o banco de dados.
            cmdExcluir.Connection.Open();

            // As in Alterar, the row is checked on its own connection first. A concurrent delete
            // yields false rather than an error.
            try
            {
              //Monta o código SQL do comando de exclusão.
              cmdExcluir.CommandText = @"DELETE FROM [dbo].[SpfRegC420] WHERE [dbo].[SpfRegC420].[ID] = @p_ID";

              //Carrega os parâmetros do comando com os valores das respectivas propriedades.
              cmdExcluir.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC420ID;

              //Executa o comando na base de dados.
              int retorno = cmdExcluir.ExecuteNonQuery();
              //Fecha a conexão do banco.
              cmdExcluir.Connection.Close();
              //Se o número de linhas afetadas for igual a 1, entende que a exclusão deu certo, caso contrário deu erro.
              return (retorno == 1);
            }
            catch (Exception ex)
            {
              // The message text is the same wording used by Alterar, so it does not by itself
              // tell the two operations apart.
              throw new Exception("[dbo].[SpfRegC420]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
          }
        }
      }
      // Returns false when no row has this ID, and nothing is deleted.
      return false;
    }

    /// <summary>
    /// Retorna todos os registros de uma tabela.
    /// </summary>
    /// <returns>Entidade - <see cref="SpfRegC420"/></returns>
    public static List<SpfRegC420> LerTodos(string whereOrder = null)
    {
      //Declara a entidade de retorno.
      List<SpfRegC420> retorno = new List<SpfRegC420>();
      //Declara um objeto para transferencia dos registros do banco de dados.
      DataSet ds = new DataSet();

      //Declara a conexão.
      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        //Declara o comando de leitura.
        using (SqlCommand cmdLerTudo = new SqlCommand())
        {
          //Define a conexão com o banco de dados.
          cmdLerTudo.Connection = conn;
          //Abre a conexão com o banco de dados.
          cmdLerTudo.Connection.Open();

          //Define o 'select' para a procura no banco.
          cmdLerTudo.CommandText = @"SELECT * FROM [dbo].[SpfRegC420]";
          // The text is appended verbatim after a single space, so it must be a complete clause
          // such as WHERE … or ORDER BY …. Null lists every row in table order.
          if (whereOrder != null) cmdLerTudo.CommandText += " " + whereOrder;
          

          //Efetua a leitura do banco de dados.
          SqlDataAdapter adap = new SqlDataAdapter(cmdLerTudo);
          // Each row goes through ParseSpfRegC420, so an empty table yields an empty list, never
          // null.
          adap.Fill(ds);
          cmdLerTudo.Connection.Close();

          //Percorre todo o Dataset resultante da consulta do banco.
          foreach (DataRow dr in ds.Tables[0].Rows)
          {
            //Adiciona o Objeto na lista.
            retorno.Add(ParseSpfRegC420(dr));
          }

          //Retorna a entidade populada.
          return retorno;
        }
      }
    }

    /// <summary>
    /// Contador de registros de uma tabela.
    /// </summary>
    /// <returns>Inteiro - Quantidade</returns>
    public static int LerCount()
    {
      //Declara a conexão.
      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        //Declara o comando de leitura.
        using (SqlCommand cmdLerCount = new SqlCommand())
        {
          //Define a conexão com o banco de dados.
          cmdLerCount.Connection = conn;
          //Abre a conexão com o banco de dados.
          cmdLerCount.Connection.Open();

          //Define o 'select' para a procura no banco.
          cmdLerCount.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC420]";
          
          ///Efetua a leitura do banco de dados.
          int qtdregs = (int)cmdLerCount.ExecuteScalar();
          // COUNT(*) returns a SQL int, which is why the scalar unboxes directly to int.
          cmdLerCount.Connection.Close();

          //Retorna a quantidade de registros encontrada.
          return qtdregs;
        }
      }
    }
  }
}

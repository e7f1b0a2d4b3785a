/*
 * Reads CFOP rows from SQL Server: Ler fills a CFOP object by its code and adds display labels,
 * Existe counts matches, and the two combo methods return DataSets of label and code. Each method
 * opens its own connection from RegraNegocio.Conexao and disposes it before returning. Query
 * failures reach the caller as a new Exception carrying a class prefix and the original message,
 * while a missing row in Ler is returned as a message instead.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Data access for the CFOP table (tax operation codes), keyed by Codigo.
    /// </summary>
    public class CFOPDAL
    {
        /// <summary>
        /// Fills the given CFOP from the row with its Codigo and returns "", or a message naming the
        /// code when no row matches.
        /// </summary>
        public static string Ler(CFOP cfop)
        {
            // Stays empty when a row is found, so callers test for "" to know the CFOP was loaded.
            string retorno = "";
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                try
                {
                    command.CommandText = @"select top 1
      Codigo,
      Nome,
      NomeExtenso,
      EntSai,
      Dentro,
      Destinacao,
      Estoque,
      Descricao,
      Aplicacao,
      DataVigenciaInicial,
      DataVigenciaFinal,
      Bonificacao,
      Consignacao,
      MatTerceiros,
      Tributavel,
      CSTMandatoria,
      ContraPartida
 from CFOP
where Codigo = @Codigo ";
                    // A null code is sent as an empty string and surrounding spaces are removed,
                    // so " 5102 " is looked up as "5102".
                    command.Parameters.Add(new SqlParameter("@Codigo", (cfop.Codigo ?? "").Trim()));

                    // Because of top 1 the loop body runs once or never, and achou tells the two
                    // cases apart.
                    bool achou = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            achou = true;
                            cfop.Codigo = reader["Codigo"].ToString().Trim();
                            cfop.Nome = reader["Nome"].ToString().Trim();
                            cfop.NomeExtenso = reader["NomeExtenso"].ToString().Trim();
                            cfop.EntSai = reader["EntSai"].ToString().Trim();
                            // "E" gives "Entrada", "S" gives "Saída", and any other value,
                            // including "", is copied unchanged as the label.
                            cfop.EntSaiNome = cfop.EntSai == "E" ? "Entrada" : cfop.EntSai == "S" ? "Saída" : cfop.EntSai;
                            cfop.Dentro = reader["Dentro"].ToString().Trim();
                            cfop.Destinacao = reader["Destinacao"].ToString().Trim();
                            // Takes C2 of the first CFOP.DestinacoesT entry whose C1 equals
                            // Destinacao; with no match, or a null C2, the raw code is kept.
                            cfop.DestinacaoNome = CFOP.DestinacoesT.FirstOrDefault(t => t.C1 == cfop.Destinacao)?.C2 ?? cfop.Destinacao;
                            cfop.Estoque = reader["Estoque"].ToString().Trim();
                            cfop.Descricao = reader["Descricao"].ToString().Trim();
                            cfop.Aplicacao = reader["Aplicacao"].ToString().Trim();
                            // A null column arrives as DBNull, which fails the DateTime pattern,
                            // so a missing start becomes DateTime.MinValue and, on the next line,
                            // a missing end becomes DateTime.MaxValue.
                            cfop.DataVigenciaInicial = reader["DataVigenciaInicial"] is DateTime inicio ? inicio : DateTime.MinValue;
                            cfop.DataVigenciaFinal = reader["DataVigenciaFinal"] is DateTime fim ? fim : DateTime.MaxValue;
                            cfop.Bonificacao = reader["Bonificacao"].ToString().Trim();
                            cfop.Consignacao = reader["Consignacao"].ToString().Trim();
                            cfop.MatTerceiros = reader["MatTerceiros"].ToString().Trim();
                            cfop.Tributavel = reader["Tributavel"].ToString().Trim();
                            cfop.CSTMandatoria = reader["CSTMandatoria"].ToString().Trim();
                            cfop.ContraPartida = reader["ContraPartida"].ToString().Trim();
                        }
                    }

                    // With no row the object still holds the caller's code as given, so the
                    // message shows it untrimmed, and a null code leaves only the fixed text.
                    if (!achou)
                        retorno = "Não existe CFOP. " + cfop.Codigo;
                }
                catch (Exception erro)
                {
                    // Open runs before this try, so connection failures propagate as thrown; only
                    // query and read failures are rewrapped here, keeping just the message text.
                    throw new Exception("CFOPDAL - Falha na leitura de CFOP. \n" + erro.Message);
                }
            }
            return retorno;
        }

        /// <summary>
        /// True when at least one row has the trimmed code; a null code is searched as "".
        /// </summary>
        public static bool Existe(string codigo)
        {
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                conexao.Open();
                SqlCommand command = conexao.CreateCommand();
                try
                {
                    command.CommandText = "select count(*) from CFOP where Codigo = @Codigo ";
                    command.Parameters.Add(new SqlParameter("@Codigo", (codigo ?? "").Trim()));
                    return Convert.ToInt32(command.ExecuteScalar()) > 0;
                }
                catch (Exception erro)
                {
                    throw new Exception("CFOPDAL - Falha em ver se existe CFOP. \n" + erro.Message);
                }
            }
        }

        /// <summary>
        /// The CFOPs for the direction of the fact (its first letter, "S" or "E") and for the
        /// in-state flag dentro ("S" or "N", empty for both); each label shows the name and the
        /// code in brackets.
        /// </summary>
        public static DataSet GetCombo(string fato, string dentro)
        {
            DataSet retorno = new DataSet();
            // Labels read like "Nome [5102]"; an empty dentro makes the second condition true for
            // every row, dropping the in-state filter.
            string sql = @"select
 (RTRIM(Nome) + ' [' + RTRIM(Codigo) + ']') as Nome,
 RTRIM(Codigo) as Codigo
 from CFOP
where EntSai = @EntSai
  and (Dentro = @Dentro or @Dentro = '')
order by Codigo ";
            try
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                using (SqlDataAdapter adaptador = new SqlDataAdapter(sql, conexao))
                {
                    // Only the first letter of the trimmed fato is sent, so "Saída" filters on
                    // "S"; the blank check ensures Substring has a character, and a blank fato
                    // sends "", matching only rows with an empty EntSai.
                    adaptador.SelectCommand.Parameters.Add(new SqlParameter("@EntSai", string.IsNullOrWhiteSpace(fato) ? "" : fato.Trim().Substring(0, 1)));
                    adaptador.SelectCommand.Parameters.Add(new SqlParameter("@Dentro", (dentro ?? "").Trim()));
                    // The adapter opens and closes the connection itself; rows land in a table
                    // named "Pesquisa".
                    adaptador.Fill(retorno, "Pesquisa");
                }
            }
            catch (Exception erro)
            {
                throw new Exception("CFOPDAL - Falha na leitura de CFOPs. \n" + erro.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Every CFOP, plus a 'Todas' row with an empty code for "no filter".
        /// </summary>
        public static DataSet GetComboTodas()
        {
            DataSet retorno = new DataSet();
            // The union adds a 'Todas' row with an empty code, and order by 1 sorts on the label,
            // so 'Todas' sits where it sorts alphabetically rather than first; Codigo is not
            // trimmed here, unlike GetCombo.
            string sql = @"select
 (RTRIM(Nome) + ' <' + RTRIM(Codigo) + '>') as Nome,
 Codigo as Codigo
 from CFOP
union
select
 'Todas' as Nome,
 '' as Codigo
order by 1 ";
            PesquisaDAL.Pesquisar(sql, retorno, null);
            return retorno;
        }
    }
}

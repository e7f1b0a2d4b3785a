/*
 * Reads, validates and writes rows of the MarmoResponsaveis table, and builds user lists for
 * selection controls from the Usuarios table. Each public method opens its own SqlConnection from
 * RegraNegocio.Conexao, so no connection or transaction is shared between calls. Incluir and
 * Alterar first run Consistir, then use Existe to check for a duplicate or a missing row, and only
 * then write. Each write is followed by a LoggDAL.Incluir entry. Failures reach callers as a new
 * Exception that carries the original message text but not the original exception object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using System.Text.RegularExpressions;
using Modelo._Util;
using Modelo.Configuracao;
using System.Data;
using Persistencia.Cadastro;
using Modelo.Marmoraria;



namespace Persistencia.Marmoraria
{
    public class MarmoResponsavelDAL
    {
      
        //------------------------------------------------------------------------------------
        public static string  Ler(MarmoResponsavel  responsavel)
        {
            string msgErro = "";

            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection is opened before the try, so a failure to connect reaches the
                // caller unwrapped, without the "Falha na leitura" prefix.
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;
                try
                {
                    string cmdSql = @" select top 1 
   Id, 
   Nome, 
   Usuario, 
   Vendedor, 
   FlagFinanceiro, 
   FlagComercial, 
   FlagFaturamento, 
   FlagMedicao, 
   Status, 
   EMail
 from MarmoResponsaveis 
 where Id = @Id ";
                    command.CommandText = cmdSql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", responsavel.Id));
                    

                    bool registroEncontrado = false;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Because of "top 1" this loop runs at most once; the flag records whether
                        // it ran at all.
                        while (reader.Read())
                        {
                            registroEncontrado = true;
                            responsavel.Id = int.Parse(reader["Id"].ToString());
                            responsavel.Nome = reader["Nome"].ToString().Trim();
                            responsavel.CodUsuario = reader["Usuario"].ToString().Trim();
                            responsavel.CodVendedor = reader["Vendedor"].ToString().Trim();
                            // Unlike the other text columns, FlagFinanceiro is stored without
                            // Trim, so any padding from the column stays in the value.
                            responsavel.FlagFinanceiro = reader["FlagFinanceiro"].ToString();
                            responsavel.FlagComercial = reader["FlagComercial"].ToString().Trim();
                            responsavel.FlagFaturamento = reader["FlagFaturamento"].ToString().Trim();
                            responsavel.FlagMedicao = reader["FlagMedicao"].ToString().Trim();
                            responsavel.Status = reader["Status"].ToString().Trim();
                            responsavel.EMail = reader["EMail"].ToString().Trim();
                        }
                    }
                    if (!registroEncontrado)
                    {
                        msgErro = "Não existe o usuário " + responsavel.Id.ToString();
                    }
                  
                }
                catch (Exception excecao)
                {
                    throw new Exception("MarmoResponsavelDAL - Falha na leitura de responsável. \n" +  excecao.Message);
                }
                return msgErro;
            }
        }
        //------------------------------------------------------------------------------------
        public static bool Existe(int id)
        {
          
            bool flg = true;
            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                Conexao.Open();
                SqlCommand command = Conexao.CreateCommand();
                command.Connection = Conexao;
                try
                {
                    string cmdSql = "";
                    cmdSql += "select count(*) from MarmoResponsaveis where Id = @Id ";
                    command.CommandText = cmdSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", id));
               
                    // count(*) comes back from SQL Server as an int, so this direct cast matches
                    // the scalar type.
                    int qtd = (int)command.ExecuteScalar();
                    if (qtd == 0)
                    {
                        flg = false;
                    }
                }
                catch (Exception excecao)
                {
                    throw new Exception("MarmoResponsavelDAL - Falha em ver se existe de responsável. \n" + excecao.Message);
                }
                return flg;
            }
        }
        //------------------------------------------------------------------------------------
        public static List<MarmoResponsavel> Listar()
        {
            // Here the whole body, including opening the connection, is inside the try, so
            // connection errors are wrapped too, unlike in Ler and Existe.
            try
            {
                List<MarmoResponsavel> resultado = new List<MarmoResponsavel>();
                using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    string cmdTXT = "";
                    // "where 1 = 1" always holds; it lets further conditions be appended as "and
                    // ..." without a special case for the first one.
                    cmdTXT += @" select
      Id, 
      Nome, 
      Usuario, 
      Vendedor, 
      FlagFinanceiro, 
      FlagComercial, 
      FlagFaturamento, 
      FlagMedicao, 
      Status, 
      EMail
 from MarmoResponsaveis 
where 1 = 1 ";
                    using (SqlCommand command = Conexao.CreateCommand())
                    {
                        command.Connection = Conexao;
                        command.CommandText = cmdTXT;
                        Conexao.Open();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                MarmoResponsavel responsavel = new MarmoResponsavel();
                                responsavel.Id = int.Parse(reader["Id"].ToString());
                                responsavel.Nome = reader["Nome"].ToString().Trim();
                                responsavel.CodUsuario = reader["Usuario"].ToString().Trim();
                                responsavel.CodVendedor = reader["Vendedor"].ToString().Trim();
                                responsavel.FlagFinanceiro = reader["FlagFinanceiro"].ToString();
                                responsavel.FlagComercial = reader["FlagComercial"].ToString().Trim();
                                responsavel.FlagFaturamento = reader["FlagFaturamento"].ToString().Trim();
                                responsavel.FlagMedicao = reader["FlagMedicao"].ToString().Trim();
                                responsavel.Status = reader["Status"].ToString().Trim();
                                responsavel.EMail = reader["EMail"].ToString().Trim();
                           
                                resultado.Add(responsavel);
                            }
                        }

                    }
                }
                return resultado;
            }
            catch (Exception excecao)
            {
                throw new Exception("MarmoResponsavelDAL - Falha na lista de responsáveis. \n"+ excecao.Message);
            }
        }
        //------------------------------------------------------------------------------------
        public static string Incluir(MarmoResponsavel responsavel)
        {
            string msgErro = Consistir(responsavel);
            if (!msgErro.Equals(""))
            {
                // The thrown message contains every failed field, because Consistir concatenates
                // one line per failed rule.
                throw new Exception("MarmoResponsavelDAL - Erros detectados. \n"+msgErro);
            }
            // Existe runs on its own connection, so another caller can insert the same Id between
            // this check and the insert below.
            if (Existe(responsavel.Id))
            {
                throw new Exception("MarmoResponsavelDAL - Já existe o responsável.");
            }

            using (SqlConnection Conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = Conexao.CreateCommand())
                {
                    Conexao.Open();
                    try
                    {
                        string cmdSql = @" insert into MarmoResponsaveis ( 
      Id, 
      Nome, 
      Usuario, 
      Vendedor, 
      FlagFinanceiro, 
      FlagComercial, 
      FlagFaturamento, 
      FlagMedicao, 
      Status, 
      EMail
 ) Values ( 
      @Id, 
      @Nome, 
      @Usuario, 
      @Vendedor, 
      @FlagFinanceiro, 
      @FlagComercial, 
      @FlagFaturamento, 
      @FlagMedicao, 
      @Status, 
      @EMail
) ";
                        command.CommandText = cmdSql;
                        // Parametrizar adds all ten parameters, including @Id, which the insert
                        // needs because Id is supplied explicitly.
                        Parametrizar(command, responsavel);
                        
                        command.ExecuteNonQuery();
                        // The log call is inside the same try, so an exception from it is reported
                        // as an inclusion failure even though the insert has already run.
                        LoggDAL.Incluir("MarmoResponsavel", responsavel.Id.ToString(), "INCL", "");
                    }
                    catch (Exception excecao)
                    {
                        throw new Exception("MarmoResponsavelDAL - Falha na inclusão de responsável. \n" + excecao.Message);
                    }
                    return "";
                }
            }
        }
        //---------------------------------------------------------------------------
        public static string Alterar(MarmoResponsavel responsavel)
        {
            string msgErro = Consistir(responsavel);
            if (!msgErro.Equals(""))
            {
                throw new Exception("MarmoResponsavelDAL - Erros detectados. \n" + msgErro);
            }
            if (!Existe(responsavel.Id))
            {
                throw new Exception("MarmoResponsavelDAL - Não existe o responsável.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = con.CreateCommand())
                {
                    con.Open();
                    try
                    {
                        string cmdSql = @"update MarmoResponsaveis set 
      Nome = @Nome, 
      Usuario = @Usuario, 
      Vendedor = @Vendedor, 
      FlagFinanceiro = @FlagFinanceiro, 
      FlagComercial = @FlagComercial, 
      FlagFaturamento = @FlagFaturamento, 
      FlagMedicao = @FlagMedicao, 
      Status = @Status, 
      EMail = @EMail
where Id = @Id ";
                        command.CommandText = cmdSql;
                        command.Connection = con;
                        // Parametrizar also adds @Id, which this statement uses only in the WHERE
                        // clause to pick the row to update.
                        Parametrizar(command, responsavel);
                    
                        command.ExecuteNonQuery();
                        // Records the change with action code "ALTE" after the update has run.
                        LoggDAL.Incluir("MarmoResoponsavel", responsavel.Id.ToString(), "ALTE", "");
                    }
                    catch (Exception excecao)
                    {
                        throw new Exception("MarmoResponsavelDAL - Falha na alteração de responsável. \n" +excecao.Message);
                    }
                    return msgErro;
                }
            }
        }
        //------------------------------------------------------------------------------------
        public static string Excluir(MarmoResponsavel responsavel)
        {
            string msgErro = "";
            if (!Existe(responsavel.Id))
            {
                throw new Exception("MarmoResponsavelDAL - Não existe o responsável.");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {

                using (SqlCommand command = conn.CreateCommand())
                {
                    conn.Open();
                    try
                    {
                      
                        command.CommandText = " delete from MarmoResponsaveis where Id = @Id ";
                        // The command is new, so clearing has no effect here; the single @Id
                        // parameter is then added.
                        command.Parameters.Clear();
                       
                        command.Parameters.Add(new SqlParameter("@Id", responsavel.Id));
                        command.ExecuteNonQuery();
                        LoggDAL.Incluir("MarmoResponsavel", responsavel.Id.ToString(), "EXCL", "");
                    }
                    catch (Exception excecao)
                    {
                        throw new Exception("MarmoResponsavelDAL - Falha na exclusão de responsável. \n" +  excecao.Message);
                    }
                    return msgErro;
                }
            }
        }
        //-------------------------------------
        public static string Consistir(MarmoResponsavel responsavel)
        {
            string msgErro = "";
            msgErro += ConsistirId(responsavel.Id.ToString());
            msgErro += ConsistirNome(responsavel.Nome);
            msgErro += ConsistirUsuario(responsavel.CodUsuario);
            msgErro += ConsistirVendedor(responsavel.CodVendedor);
            msgErro += ConsistirFlagFinanceiro(responsavel.FlagFinanceiro);
            msgErro += ConsistirFlagComercial(responsavel.FlagComercial);
            msgErro += ConsistirFlagFaturamento(responsavel.FlagFaturamento);
            msgErro += ConsistirFlagMedicao(responsavel.FlagMedicao);
            msgErro += ConsistirStatus(responsavel.Status);
            msgErro += ConsistirEMail(responsavel.EMail);
            return msgErro;
        }

        /// <summary>
        /// The int Id arrives as text and must be 1 to 8 characters from 0-9 and A-Z. For example,
        /// "12" and "0" pass. "-5" fails on the '-', and 123456789 fails because it has nine
        /// digits.
        /// </summary>
        public static string ConsistirId(string codigo)
        {
            string resp = "";
            if (!Regex.IsMatch(codigo.Trim(), @"(^[0-9A-Z]{1,8}$)"))
            {
                resp = "Código inválido. " + codigo + System.Environment.NewLine;
            }
            return resp;
        }
        /// <summary>
        /// Util.ConsistirAlfa returns a message string; any non-empty result, checked here with a
        /// limit of 60, counts as invalid. The rejected value is appended right after "Nome
        /// inválido".
        /// </summary>
        public static string ConsistirNome(string x)
        {
            string resp = "";
            if (!Util.ConsistirAlfa(x, 60).Equals(""))
                resp = "Nome inválido" + x + System.Environment.NewLine;
            return resp;
        }
        /// <summary>
        /// Valid only if UsuarioDAL.Existe finds the code, so the responsible person must already
        /// be linked to a registered user.
        /// </summary>
        public static string ConsistirUsuario(string codigo)
        {
            string resp = "";
            if (!UsuarioDAL.Existe(codigo))
            {
                resp = "Usuário não existe. " + codigo + System.Environment.NewLine;
            }
            return resp;
        }
        /// <summary>
        /// Valid only if VendedorDAL.Existe finds the code.
        /// </summary>
        public static string ConsistirVendedor(string vendedor)
        {
            string resp = "";
            if (!VendedorDAL.Existe(vendedor))
            {
                resp = "Vendedor não existe. " + vendedor + System.Environment.NewLine;
            }
            return resp;
        }
        /// <summary>
        /// Checks the value against MarmoResponsavel.FlagsValidos through Util.ConsistirFaixa. The
        /// same list is used for the commercial, billing and measurement flags below.
        /// </summary>
        public static string ConsistirFlagFinanceiro(string x)
        {
            string resp = "";
            if (!Util.ConsistirFaixa(x, MarmoResponsavel.FlagsValidos).Equals(""))
                resp = "Flag financeiro inválido. " + x + System.Environment.NewLine;
            return resp;
        }
        public static string ConsistirFlagComercial(string x)
        {
            string resp = "";
            if (!Util.ConsistirFaixa(x, MarmoResponsavel.FlagsValidos).Equals(""))
                resp = "Flag comercial inválido. " + x + System.Environment.NewLine;
            return resp;
        }
        public static string ConsistirFlagFaturamento(string x)
        {
            string resp = "";
            if (!Util.ConsistirFaixa(x, MarmoResponsavel.FlagsValidos).Equals(""))
                resp = "Flag faturamento inválido. " + x + System.Environment.NewLine;
            return resp;
        }
        public static string ConsistirFlagMedicao(string x)
        {
            string resp = "";
            if (!Util.ConsistirFaixa(x, MarmoResponsavel.FlagsValidos).Equals(""))
                resp = "Flag medição inválido. " + x + System.Environment.NewLine;
            return resp;
        }
        /// <summary>
        /// Status uses its own list, MarmoResponsavel.StatussValidos, not the flag list.
        /// </summary>
        public static string ConsistirStatus(string x)
        {
            string resp = "";
            if (!Util.ConsistirFaixa(x, MarmoResponsavel.StatussValidos).Equals(""))
                resp = "Status inválido. " + x + System.Environment.NewLine;
            return resp;
        }
        /// <summary>
        /// Uses ConsistirAlfaBranco with a limit of 512, unlike the name check, which uses
        /// ConsistirAlfa with 60.
        /// </summary>
        public static string ConsistirEMail(string x)
        {
            string resp = "";
            if (!Util.ConsistirAlfaBranco(x, 512).Equals(""))
                resp = "EMail inválido. " + x + System.Environment.NewLine;
            return resp;
        }
        //------------------------------------------
        private static void Parametrizar(SqlCommand command, MarmoResponsavel responsavel)
        {
            command.Parameters.Add(new SqlParameter("@Id", responsavel.Id));
            command.Parameters.Add(new SqlParameter("@Nome", responsavel.Nome.Trim()));
            command.Parameters.Add(new SqlParameter("@Usuario", responsavel.CodUsuario.Trim()));
            command.Parameters.Add(new SqlParameter("@Vendedor", responsavel.CodVendedor));
            command.Parameters.Add(new SqlParameter("@FlagFinanceiro", responsavel.FlagFinanceiro.Trim()));
            command.Parameters.Add(new SqlParameter("@FlagComercial", responsavel.FlagComercial.Trim()));
            command.Parameters.Add(new SqlParameter("@FlagFaturamento", responsavel.FlagFaturamento.Trim()));
            command.Parameters.Add(new SqlParameter("@FlagMedicao", responsavel.FlagMedicao.Trim()));
            command.Parameters.Add(new SqlParameter("@Status", responsavel.Status.Trim()));
            command.Parameters.Add(new SqlParameter("@EMail", responsavel.EMail.Trim()));
        }
        //-------------------------------------------
        public static DataSet GetCombo()
        {
            DataSet DsRegistros = new DataSet();
            string w_sql = "";
            w_sql += " select ";
            w_sql += " (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, ";
            w_sql += "  Codigo as Codigo ";
            w_sql += " from Usuarios ";
            w_sql += " order by Codigo ";
            PesquisaDAL.Pesquisar(w_sql, DsRegistros, null);
            return DsRegistros;
        }
        //------------------------------------------------------------------------
        public static DataSet GetComboAtivos()
        {
            DataSet DsRegistros = new DataSet();
            string w_sql = "";
            w_sql += "select ";
            w_sql += " (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, ";
            w_sql += "  Usuarios.Codigo as Codigo ";
            w_sql += "from Usuarios ";
            w_sql += "where Usuarios.Liberacao <> 'B' ";
            w_sql += "order by Codigo ";
            PesquisaDAL.Pesquisar(w_sql, DsRegistros, null);

            return DsRegistros;
        }
        //------------------------------------------------------------------------
        public static DataSet GetComboExclusivo()
        {
            DataSet DsRegistros = new DataSet();
            string w_sql = "";
            w_sql += " select ";
            w_sql += " (trim(Nome) + ' [' + trim(codigo) + ']') as Nome, ";
            w_sql += " Codigo as Codigo ";
            w_sql += " from Usuarios ";
            w_sql += " union all ";
            w_sql += " select top 1";
            w_sql += " 'Nenhum Exclusivo' as Nome, ";
            w_sql += " '' as Codigo ";
            w_sql += "from Usuarios ";
            // "order by 2" sorts the whole union by the second column, Codigo, so the empty-code
            // row comes ahead of every non-empty code.
            w_sql += "order by 2 ";
            PesquisaDAL.Pesquisar(w_sql, DsRegistros, null);
            return DsRegistros;
        }
    }
}

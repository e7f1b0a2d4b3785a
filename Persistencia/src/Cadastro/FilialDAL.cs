using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Esta classe possui os métodos de acesso ao banco de dados.
    /// </summary>
    public class FilialDAL
    {
        /// <summary>
        /// Método para leitura do cadastro.
        /// </summary>
        /// <param name="filial">Objeto a ser carregado com os dados.</param>
        /// <returns>String vazio, se não erro, ou a mensagem de erro.</returns>
        public static String Ler(Modelo.Cadastro.Filial filial)
        {
            // Opens its own connection and delegates to the overload that takes a command, which
            // filters by filial.Codigo because no filters are passed.
            String msg = "";
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                msg = Ler(filial, command);
                return msg;
            }
        }

        /// <summary>
        /// Método para leitura do cadastro.
        /// </summary>
        /// <param name="filial">Objeto a ser carregado com os dados.</param>
        /// <param name="command">Comando sql.</param>
        /// <param name="filtros">Opcionalmente, pode passar colunas para filtro</param>
        public static String Ler(Modelo.Cadastro.Filial filial, SqlCommand command, params SqlParameter[] filtros)
        {
            // The filter, when given, replaces the default search by Codigo. Only the first
            // matching row is read (top 1), and the filial is filled in place. The return is empty
            // when found, or a "Não existe" message when not found. Read failures are rethrown
            // with the original message appended.
            string msg = "";
            string query =
             @" select top 1 
   Codigo, 
   Nome, 
   RazaoFiscal, 
   CNPJ, 
   InscEstadual, 
   Territorio, 
   Endereco, 
   EnderecoNumero, 
   EnderecoComplemento, 
   Bairro, 
   Cidade, 
   CEP, 
   Estado, 
   Pais, 
   Contato, 
   Telefone, 
   Fax, 
   EMail, 
   Status, 
   PlanoOficial, 
   RazaoFiscal, 
   CNAE, 
   InscMunicipal, 
   CodigoMunicipio, 
   NomeResponsavel, 
   CodigoResponsavel, 
   CPFResponsavel, 
   NIRE, 
   XCustoVenda, 
   XComissao, 
   PercSimples, 
   DataValidadePercSimples, 
   DataConstituicao, 
   RegimeTributario, 
   RegimeTribMunicipal,
   IncentivadorCulturalMunicipal,
   ContribuinteIPI, 
   ContribuinteST, 
   CPFContador, 
   NomeContador, 
   EMailFiscal,
   ControleLote,
   coalesce(Logomarca, 0) as Logomarca,
   Cor
 from Filiais ";

            // The command may come from a caller that used it before, so old parameters are
            // dropped before this query's parameters are added.
            command.Parameters.Clear();

            // The filter text is built from the given parameters. Those same parameter objects are
            // then attached to the command, so their names must match the placeholders in that
            // text.
            string filtro = _Util.UtilPersistencia.GetWhere(filtros);

            // The default Codigo filter is used when no filters are given or when the built filter
            // text is empty, even if parameters were passed.
            if ((filtros != null) && (filtros.Length > 0) && !Modelo._Util.Util.StringVaziaNulaEmBranco(filtro))
            {
                query += " where " + filtro + " ";
                command.Parameters.AddRange(filtros);
            }
            else
            {
                // The default path needs filial.Codigo to be set before the call.
                query += "  where Codigo = @Codigo ";
                command.Parameters.Add(new SqlParameter("@Codigo", filial.Codigo));
            }

            try
            {
                command.CommandText = query;
                Boolean existe = false;
                // The reader must be closed before AgregarInscricoes runs, because that method
                // issues a new query on the same command and connection.
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        existe = true;
                        filial.Codigo = reader["Codigo"].ToString().Trim();
                        filial.Nome = reader["Nome"].ToString().Trim();
                        filial.RazaoFiscal = reader["RazaoFiscal"].ToString().Trim();
                        filial.CNPJ = reader["CNPJ"].ToString().Trim();
                        filial.InscricaoEstadual = reader["InscEstadual"].ToString().Trim();
                        filial.CodTerritorio = reader["Territorio"].ToString().Trim();
                        filial.Estado = reader["Estado"].ToString().Trim();
                        filial.Status = reader["Status"].ToString().Trim();
                        filial.CodPlanoOficial = reader["PlanoOficial"].ToString().Trim();
                        filial.RazaoFiscal = reader["RazaoFiscal"].ToString().Trim();
                        filial.CNAE = reader["CNAE"].ToString().Trim();
                        filial.InscMunicipal = reader["InscMunicipal"].ToString().Trim();
                        filial.CodigoMunicipio = reader["CodigoMunicipio"].ToString().Trim();
                        filial.NomeResponsavel = reader["NomeResponsavel"].ToString().Trim();
                        filial.CodigoResponsavel = reader["CodigoResponsavel"].ToString().Trim();
                        filial.CPFResponsavel = reader["CPFResponsavel"].ToString().Trim();
                        filial.NIRE = reader["NIRE"].ToString().Trim();
                        // Decimal and date columns are parsed from their text form, so a NULL
                        // column (empty text) makes the parse throw. That exception surfaces as a
                        // read failure.
                        filial.XCustoVenda = Decimal.Parse(reader["XCustoVenda"].ToString().Trim());
                        filial.XComissao = Decimal.Parse(reader["XComissao"].ToString().Trim());
                        filial.PercSimples = Decimal.Parse(reader["PercSimples"].ToString().Trim());
                        filial.DataValidadePercSimples = DateTime.Parse(reader["DataValidadePercSimples"].ToString().Trim());
                        filial.DataConstituicao = DateTime.Parse(reader["DataConstituicao"].ToString().Trim());
                        filial.RegimeTributario = reader["RegimeTributario"].ToString().Trim();
                        filial.RegimeTribMunicipal = reader["RegimeTribMunicipal"].ToString().Trim();
                        filial.IncentivadorCultural = reader["IncentivadorCulturalMunicipal"].ToString().Trim();
                        filial.ContribuinteIPI = reader["ContribuinteIPI"].ToString().Trim();
                        filial.ContribuinteST = reader["ContribuinteST"].ToString().Trim();
                        filial.CPFContador = reader["CPFContador"].ToString().Trim();
                        filial.NomeContador = reader["NomeContador"].ToString().Trim();
                        filial.EMailFiscal = reader["EMailFiscal"].ToString().Trim();                       
                        filial.ControleLote = reader["ControleLote"].ToString().Trim();
                        // No Trim is needed here: the query coalesces a NULL Logomarca to 0, so
                        // int.Parse always gets a number, and 0 stands for no logo.
                        filial.CodLogomarca = int.Parse(reader["Logomarca"].ToString());
                        filial.Cor = reader["Cor"].ToString().Trim();

                        //endereco
                        filial.Endereco.Logradouro = reader["Endereco"].ToString().Trim();
                        // EnderecoNumero is parsed as int, so a NULL or non-numeric value fails
                        // the whole read.
                        filial.Endereco.Numero = int.Parse(reader["EnderecoNumero"].ToString().Trim());
                        filial.Endereco.Complemento = reader["EnderecoComplemento"].ToString().Trim();
                        filial.Endereco.Bairro = reader["Bairro"].ToString().Trim();
                        filial.Endereco.Cidade = reader["Cidade"].ToString().Trim();
                        filial.Endereco.CEP = reader["CEP"].ToString().Trim();
                        filial.Endereco.Estado = reader["Estado"].ToString().Trim();
                        filial.Endereco.Pais = reader["Pais"].ToString().Trim();
                        filial.Endereco.CodigoMunicipio = reader["CodigoMunicipio"].ToString().Trim();

                        //variante fiscal
                        filial.Variante.Logradouro = reader["Endereco"].ToString().Trim();
                        filial.Variante.Numero = int.Parse(reader["EnderecoNumero"].ToString().Trim());
                        filial.Variante.Complemento = reader["EnderecoComplemento"].ToString().Trim();
                        filial.Variante.Bairro = reader["Bairro"].ToString().Trim();
                        filial.Variante.Cidade = reader["Cidade"].ToString().Trim();
                        filial.Variante.CEP = reader["CEP"].ToString().Trim();
                        filial.Variante.Estado = reader["Estado"].ToString().Trim();
                        filial.Variante.Pais = reader["Pais"].ToString().Trim();
                        filial.Variante.Contato = reader["Contato"].ToString().Trim();
                        filial.Variante.CodigoMunicipio = reader["CodigoMunicipio"].ToString().Trim();
                        filial.Variante.TelefonePrincipal = reader["Telefone"].ToString().Trim();
                        filial.Variante.TelefoneOutros = reader["Fax"].ToString().Trim();
                        filial.Variante.EMail = reader["EMail"].ToString().Trim();

                    }
                }

                // Per-state registrations are loaded only for a filial that was found. This reuses
                // the caller's command, so it runs inside the same connection and any transaction
                // the command is in.
                if( existe )
                {
                    AgregarInscricoes(filial, command);
                }

                if (!existe)
                {
                    msg = "Não existe a filial " + filial.Codigo;
                }
            }
            catch (Exception e)
            {
                throw new Exception("FilialDAL - Falha na leitura de filial. \n" + e.Message);
            }

            return msg;
        }

        /// <summary>
        /// Obtém uma filial através do seu CNPJ.
        /// </summary>
        /// <param name="filial">Filial a ser preenchida.</param>
        /// <param name="cnpj">CNPJ sem pontuação.</param>
        /// <returns>Preenche a filial com o cnpj passado, se existir.</returns>
        public static String LerPorCNPJ(Modelo.Cadastro.Filial filial, String cnpj)
        {
            // Both arguments are checked before any connection is opened. The CNPJ is matched
            // exactly as stored, so a punctuated value will not find an unpunctuated row.
            if (filial == null) throw new Exception("Parametro filial nulo.");
            if (Modelo._Util.Util.StringVaziaNulaEmBranco(cnpj)) throw new Exception("Parametro cnpj não pode ser nulo, ou vazio.");
            string msg = "";
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        conn.Open();
                        command.Connection = conn;
                        // The @CNPJ parameter becomes the filter, so the default Codigo search is
                        // skipped and filial.Codigo is overwritten from the row found.
                        msg = Ler(filial, command, new SqlParameter("@CNPJ", cnpj));
                    }
                    return msg;
                }
                catch (Exception e)
                {
                    throw new Exception("FilialDAL - Falha em ler filial por cnpj: " + cnpj + ". \n" + e.Message);
                }
            }
        }

        /// <summary>
        /// Método para verificar se existe um cadastro no banco de dados.
        /// </summary>
        /// <param name="codigo">Código da filial a ser procurada.</param>
        /// <returns>Retorna true, se existir, ou false.</returns>
        public static Boolean Existe(String codigo)
        {
            // Starts as true and becomes false only when the count is zero.
            Boolean existe = true;
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    command.CommandText =
                        "select count(*) from Filiais where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an int in SQL Server, which is why the direct cast
                    // works.
                    int result = (int)command.ExecuteScalar();
                    if (result == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("FilialDAL - Falha em ver se existe de filial. \n" + e.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Obtém o código da filial a partir do cnpj.
        /// </summary>
        /// <param name="cnpj">Cnpj da filial.</param>
        /// <returns>Código da filial passada.</returns>
        public static String LerCodigoPorCNPJ(String cnpj)
        {
            // Returns an empty string when no filial has this CNPJ. With top 1, only one code is
            // returned even if several rows share the CNPJ.
            String codigo = "";
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    string query = "";
                    query += "  select top 1 ";
                    query += "  Codigo ";
                    query += "   from Filiais ";
                    query += "  where CNPJ = @CNPJ ";
                    command.CommandText = query;
                    command.Parameters.Add(new SqlParameter("@CNPJ", cnpj));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            codigo = reader["Codigo"].ToString();
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("FilialDAL\n Ler \n Falha na leitura. \n\n" + e.Message);
                }
                return codigo;
            }
        }

        /// <summary>
        /// Agrega a coleção de Incrições.
        /// </summary>
        /// <param name="filial">Filial a ser incluída.</param>
        /// <param name="command">Comando SQL.</param>
        /// <returns>Retorna vazio, ou a mensagem de erro.</returns>
        public static String AgregarInscricoes(Modelo.Cadastro.Filial filial, SqlCommand command)
        {
            // Always returns empty; errors are thrown instead.
            string msg = "";

            //Inscricoes estaduais por estado
            filial.Inscricoes.Clear();
            string query =
@"  select 
       FiliaisEstados.Filial,  
       FiliaisEstados.Pais,  
       FiliaisEstados.Estado,  
       FiliaisEstados.Inscricao  
  from FiliaisEstados  
 where FiliaisEstados.Filial = @Filial  
 order by FiliaisEstados.Estado ";
            try
            {
                command.CommandText = query;
                // @Filial is added next to whatever parameters the command already holds from the
                // previous query. The name must not clash with those earlier parameters.
                command.Parameters.Add(new SqlParameter("@Filial", filial.Codigo));
                using (var reader = command.ExecuteReader())
                {
                    // With no rows, the list stays empty after the Clear above.
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Only Estado and Inscricao are kept. The stored Pais and Filial
                            // columns are read but not copied into the object.
                            Modelo.Cadastro.FilialEstado inscricao = new Modelo.Cadastro.FilialEstado();
                            inscricao.Estado = reader["Estado"].ToString().Trim();
                            inscricao.InscricaoEstadual = reader["Inscricao"].ToString().Trim();
                            filial.Inscricoes.Add(inscricao);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("FilialDAL - Falha na leitura de inscrições estaduais. \n" + e.Message);
            }
            return msg;
        }

        /// <summary>
        /// Método de inclusão de cadastro.
        /// </summary>
        /// <param name="filial">Objeto com informações a serem incluídas no banco de dados.</param>
        /// <returns>String vazio, se ok - ou mensagens de erro.</returns>
        public static String Incluir(Modelo.Cadastro.Filial filial)
        {
            // Validation runs before any database work. All field errors are gathered into one
            // message, so the caller sees every problem at once.
            string msg = Consistir(filial);
            if (!msg.Equals(""))
            {
                throw new Exception("FilialDAL - Erros detectados. \n" + msg);
            }

            // The existence check uses its own connection before the transaction starts.
            if (Existe(filial.Codigo))
            {
                throw new Exception("FilialDAL - Já existe a filial.");
            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    conn.Open();
                    // The header, the per-state registrations and the product stock rows are
                    // written in one transaction, so a failure in any of them leaves nothing
                    // behind.
                    using (SqlTransaction sqlTran = conn.BeginTransaction())
                    {
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            command.Transaction = sqlTran;

                            //Variavel para se usar na montagem do SQL
                            String q = "";

                            try
                            {
                                //cabecalho
                                q = @"insert into Filiais ( 
   Codigo, 
   Nome, 
   RazaoFiscal, 
   CNPJ, 
   InscEstadual, 
   InscMunicipal, 
   CNAE, 
   Territorio, 
   Endereco, 
   EnderecoNumero, 
   EnderecoComplemento, 
   Bairro, 
   Cidade, 
   CodigoMunicipio, 
   CEP, 
   Estado, 
   Pais, 
   Contato, 
   Telefone, 
   Fax, 
   EMail, 
   XCustoVenda, 
   XComissao, 
   Status, 
   PlanoOficial, 
   NomeResponsavel, 
   CodigoResponsavel, 
   CPFResponsavel, 
   NIRE, 
   DataConstituicao, 
   RegimeTributario, 
   RegimeTribMunicipal, 
   IncentivadorCulturalMunicipal, 
   ControleLote,
   Logomarca,
   PercSimples, 
   DataValidadePercSimples, 
   ContribuinteIPI, 
   ContribuinteST, 
   CPFContador,
   NomeContador, 
   EMailFiscal,
   Cor
) Values ( 
   @Codigo, 
   @Nome, 
   @RazaoFiscal, 
   @CNPJ, 
   @InscEstadual, 
   @InscMunicipal, 
   @CNAE, 
   @Territorio, 
   @Endereco, 
   @EnderecoNumero, 
   @EnderecoComplemento, 
   @Bairro, 
   @Cidade, 
   @CodigoMunicipio, 
   @CEP, 
   @Estado, 
   @Pais, 
   @Contato, 
   @Telefone, 
   @Fax, 
   @EMail, 
   @XCustoVenda, 
   @XComissao, 
   @Status, 
   @PlanoOficial, 
   @NomeResponsavel, 
   @CodigoResponsavel, 
   @CPFResponsavel, 
   @NIRE, 
   @DataConstituicao, 
   @RegimeTributario, 
   @RegimeTribMunicipal, 
   @IncentivadorCulturalMunicipal, 
   @ControleLote,
   @Logomarca,
   @PercSimples, 
   @DataValidadePercSimples, 
   @ContribuinteIPI, 
   @ContribuinteST, 
   @CPFContador,
   @NomeContador, 
   @EMailFiscal,
   @Cor
) ";

                                command.CommandText = q;

                                //parâmetros da inclusão
                                Parametrizar(command, filial);

                                //inclusão de cabecalho
                                command.ExecuteNonQuery();

                                // Any FiliaisEstados rows left under this code are removed before
                                // the new set is written, so the table ends up holding exactly
                                // filial.Inscricoes.
                                q = "";
                                command.CommandText = @" delete from FiliaisEstados where Filial = @Filial ";
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Filial", filial.Codigo.Trim()));
                                command.ExecuteNonQuery();

                                //inscricoes estaduais
                                foreach (Modelo.Cadastro.FilialEstado inscricao in filial.Inscricoes)
                                {
                                    q = "";
                                    q += " insert into FiliaisEstados  ( ";
                                    q += " Filial, ";
                                    q += " Pais, ";
                                    q += " Estado, ";
                                    q += " Inscricao ";
                                    q += " ) values ( ";
                                    q += "  @Filial, ";
                                    // Every registration is stored with Pais fixed to 'BRASIL',
                                    // whatever the filial's own country. The state is stored
                                    // trimmed and in upper case.
                                    q += "  'BRASIL', ";
                                    q += "  @Estado, ";
                                    q += "  @Inscricao ";
                                    q += "  ) ";

                                    command.CommandText = q;
                                    command.Parameters.Clear();
                                    command.Parameters.Add(new SqlParameter("@Filial", filial.Codigo.Trim()));
                                    command.Parameters.Add(new SqlParameter("@Estado", inscricao.Estado.Trim().ToUpper() ));
                                    command.Parameters.Add(new SqlParameter("@Inscricao", inscricao.InscricaoEstadual.Trim()));
                                    command.ExecuteNonQuery();
                                }
                            }
                            catch (Exception e)
                            {
                                throw new Exception("FilialDAL - Falha na inclusão de cabeçalho de filial. \n" + e.Message);
                            }

                            //saldos de filial
                            try
                            {
                                // Seeds one ProdutosFiliais row per existing product for the new
                                // filial, with zeroed quantities, 1900-01-01 dates and the
                                // product's PrecoVenda1 as price. The insert has no column list,
                                // so the values are positional. Their count and order must match
                                // the ProdutosFiliais table definition exactly, and changing the
                                // table's columns breaks this statement.
                                q = "";
                                q += "insert into ProdutosFiliais ";
                                q += "select ";
                                q += "Produtos.Codigo, ";
                                q += " @Filial, ";
                                q += "'0', '0', '0', '0', '0',  ";
                                q += "'1900-01-01', '1900-01-01', ";
                                q += " Produtos.PrecoVenda1, ";
                                q += " 'EDL', '0', '0', '0', '0', '0', '0', '0', 'N', 'N', '', '', '0', '', '', '' ";
                                q += " from Produtos ";

                                command.CommandText = q;
                                command.Parameters.Clear();
                                // Unlike the other statements, this @Filial is passed without
                                // Trim.
                                command.Parameters.Add(new SqlParameter("@Filial", filial.Codigo));
                                command.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                throw new Exception("FilialDAL - Falha na inclusão de saldo de filial. \n" + e.Message);
                            }
                        }
                        // Commit happens only after every step has succeeded. Leaving the using
                        // block without a commit rolls the transaction back.
                        sqlTran.Commit();

                        //inclusão de logg de controle
                        LoggDAL.Incluir("Filial", filial.Codigo, "INCL", "");


                    }
                }
                catch (Exception e)
                {
                    throw new Exception("FilialDAL - Falha na inclusão de filial. \n" + e.Message);
                }

                // Success is reported as an empty string, and every failure is thrown.
                return "";

            }
        }

        /// <summary>
        /// Método de alteração de cadastro.
        /// </summary>
        /// <param name="filial">Objeto que contém os dados a serem alterados.</param>
        /// <returns>String com mensagem de erro.</returns>
        public static String Alterar(Modelo.Cadastro.Filial filial)
        {
            // Validation and the existence check both run before the transaction, each on its own
            // connection.
            string msg = Consistir(filial);
            if (!msg.Equals(""))
            {
                throw new Exception("FilialDAL - Erros detectados. \n" + msg);
            }

            if (!Existe(filial.Codigo))
            {
                throw new Exception("FilialDAL - Não existe a filial.");
            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                // The update and the rewrite of the registrations share one transaction, so the
                // filial and its per-state rows change together.
                using (SqlTransaction sqlTran = conn.BeginTransaction())
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        command.Transaction = sqlTran;

                        try
                        {
                            string q = "";
                            q += " update Filiais set ";
                            // Codigo is set to the same @Codigo used in the where clause, so this
                            // update never changes the key. To rename a filial you must delete it
                            // and insert it again.
                            q += " Codigo = @Codigo, ";
                            q += " Nome = @Nome, ";
                            q += " RazaoFiscal = @RazaoFiscal, ";
                            q += " CNPJ = @CNPJ, ";
                            q += " InscEstadual = @InscEstadual, ";
                            q += " InscMunicipal = @InscMunicipal, ";
                            q += " CNAE = @CNAE, ";
                            q += " Territorio = @Territorio, ";
                            q += " Endereco = @Endereco, ";
                            q += " Bairro = @Bairro, ";
                            q += " Cidade = @Cidade, ";
                            q += " CodigoMunicipio = @CodigoMunicipio, ";
                            q += " CEP = @CEP, ";
                            q += " Estado = @Estado, ";
                            q += " Pais = @Pais, ";
                            q += " Contato = @Contato, ";
                            q += " Telefone = @Telefone, ";
                            q += " Fax = @Fax, ";
                            q += " EMail = @EMail, ";
                            q += " xCustoVenda = @XCustoVenda, ";
                            q += " xComissao = @XComissao, ";
                            q += " Status = @Status, ";
                            q += " PlanoOficial = @PlanoOficial, ";
                            q += " EnderecoNumero = @EnderecoNumero, ";
                            q += " EnderecoComplemento = @EnderecoComplemento, ";
                            q += " NomeResponsavel = @NomeResponsavel, ";
                            q += " CodigoResponsavel = @CodigoResponsavel, ";
                            q += " CPFResponsavel = @CPFResponsavel, ";
                            q += " NIRE = @NIRE, ";
                            q += " DataConstituicao = @DataConstituicao, ";
                            q += " RegimeTributario = @RegimeTributario, ";
                            q += " RegimeTribMunicipal = @RegimeTribMunicipal, ";
                            q += " IncentivadorCulturalMunicipal = @IncentivadorCulturalMunicipal, ";
                            q += " ControleLote = @ControleLote, ";
                            q += " Logomarca = @Logomarca, ";
                            q += " PercSimples = @PercSimples, ";
                            q += " DataValidadePercSimples = @DataValidadePercSimples, ";
                            q += " ContribuinteIPI = @ContribuinteIPI, ";
                            q += " ContribuinteST = @ContribuinteST, ";
                            q += " CPFContador = @CPFContador, ";
                            q += " NomeContador = @NomeContador, ";
                            q += " EMailFiscal = @EMailFiscal, ";
                            q += " Cor = @Cor ";
                            q += " where Codigo = @Codigo ";

                            command.CommandText = q;

                            //parametriza command
                            Parametrizar(command, filial);

                            //alteração de cadastro de filiais
                            command.ExecuteNonQuery();

                            q = "";
                            // The registrations are replaced wholesale: all are deleted, then the
                            // current list is inserted. An empty Inscricoes list leaves the filial
                            // with none.
                            command.CommandText = @" delete from FiliaisEstados where Filial = @Filial ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Filial", filial.Codigo.Trim()));
                            command.ExecuteNonQuery();

                            //inscricoes estaduais
                            foreach (Modelo.Cadastro.FilialEstado inscricao in filial.Inscricoes)
                            {
                                q = "";
                                q += " insert into FiliaisEstados  ( ";
                                q += " Filial, ";
                                q += " Pais, ";
                                q += " Estado, ";
                                q += " Inscricao ";
                                q += " ) values ( ";
                                q += "  @Filial, ";
                                q += "  'BRASIL', ";
                                q += "  @Estado, ";
                                q += "  @Inscricao ";
                                q += "  ) ";

                                command.CommandText = q;
                                command.Parameters.Clear();
                                command.Parameters.Add(new SqlParameter("@Filial", filial.Codigo.Trim()));
                                command.Parameters.Add(new SqlParameter("@Estado", inscricao.Estado.Trim().ToUpper()));
                                command.Parameters.Add(new SqlParameter("@Inscricao", inscricao.InscricaoEstadual.Trim()));
                                command.ExecuteNonQuery();
                            }

                            //persistencia completa
                            sqlTran.Commit();

                            //inclusão da movimentação de loggs
                            LoggDAL.Incluir("Filial", filial.Codigo, "ALTE", "");
                        }
                        catch (Exception e)
                        {
                            throw new Exception("FilialDAL - Falha na alteração de filial. \n" + e.Message);
                        }
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Método de exclusão de cadastros.
        /// </summary>
        /// <param name="filial">Código do objeto que se quer excluir.</param>
        /// <returns>String com a mensagem de erro.</returns>
        public static String Excluir(Modelo.Cadastro.Filial filial)
        {
            // Only filial.Codigo is used, so the rest of the object may be empty.
            string msg = "";

            if (!Existe(filial.Codigo))
            {
                throw new Exception("FilialDAL - Não existe a filial.");
            }

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    conn.Open();
                    using (SqlTransaction sqlTran = conn.BeginTransaction())
                    {
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            command.Transaction = sqlTran;

                            //remove inscricoes estaduais
                            command.CommandText = " delete from FiliaisEstados where Filial = @Codigo ";
                            command.Parameters.Add(new SqlParameter("@Codigo", filial.Codigo));
                            command.ExecuteNonQuery();
                            command.Parameters.Clear();

                            //remove a filial de produtosFiliais e seus dados
                            command.CommandText = " delete from ProdutosFiliais where Filial = @Codigo ";
                            command.Parameters.Add(new SqlParameter("@Codigo", filial.Codigo));
                            command.ExecuteNonQuery();
                            command.Parameters.Clear();

                            //remove a filial de filiais
                            command.CommandText = " delete from Filiais where Codigo = @Codigo ";
                            command.Parameters.Add(new SqlParameter("@Codigo", filial.Codigo));
                            command.ExecuteNonQuery();

                            //finaliza toda a transação
                            sqlTran.Commit();

                            //inserir loggs de controle de alterações
                            LoggDAL.Incluir("Filial", filial.Codigo, "EXCL", "");
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("FilialDAL - Falha na exclusão de filial. \n" + e.Message);
                }
            }
            return msg;
        }

        /// <summary>
        /// Método de consistência de objeto.
        /// </summary>
        /// <param name="filial">Objeto a ser consistido.</param>
        /// <returns>String vazio ou com a lista de inconsistências.</returns>
        public static String Consistir(Modelo.Cadastro.Filial filial)
        {
            // Each check returns either an empty string or a message ending in a newline.
            // Concatenating them gives one line per invalid field, and an empty result means
            // everything is valid.
            String msg = "";
            try
            {
                msg += ConsistirCodigo(filial.Codigo);
                msg += ConsistirNome(filial.Nome);
                msg += ConsistirCNPJ(filial.CNPJ);
                // The state registration is checked against Endereco.Estado, so that state must be
                // set before validating.
                msg += ConsistirInscricao(filial.InscricaoEstadual, filial.Endereco.Estado);
                msg += ConsistirTerritorio(filial.CodTerritorio);
                // The address checks read the Endereco fields, the same ones Parametrizar saves.
                msg += ConsistirEndereco(filial.Endereco.Logradouro);
                // Numeric and date fields are converted to text here and checked with the helpers'
                // text rules.
                msg += ConsistirNumero(filial.Endereco.Numero.ToString());
                msg += ConsistirEnderecoComplemento(filial.Endereco.Complemento);
                msg += ConsistirBairro(filial.Endereco.Bairro);
                msg += ConsistirCidade(filial.Endereco.Cidade);
                msg += ConsistirCEP(filial.Endereco.CEP);
                msg += ConsistirEstado(filial.Endereco.Estado);
                msg += ConsistirContato(filial.Variante.Contato);
                msg += ConsistirTelefone(filial.Variante.TelefonePrincipal);
                msg += ConsistirFax(filial.Variante.TelefoneOutros);
                msg += ConsistirEMail(filial.Variante.EMail);
                msg += ConsistirStatus(filial.Status);
                msg += ConsistirPlanoOficial(filial.CodPlanoOficial);
                msg += ConsistirRazaoFiscal(filial.RazaoFiscal);
                msg += ConsistirCNAE(filial.CNAE);
                msg += ConsistirInscMunicipal(filial.InscMunicipal);
                msg += ConsistirCodigoMunicipio(filial.CodigoMunicipio);
                msg += ConsistirNomeResponsavel(filial.NomeResponsavel);
                msg += ConsistirCodigoResponsavel(filial.CodigoResponsavel);
                msg += ConsistirCPFResponsavel(filial.CPFResponsavel);
                msg += ConsistirNIRE(filial.NIRE);
                msg += ConsistirXCustoVenda(filial.XCustoVenda.ToString());
                msg += ConsistirXComissao(filial.XComissao.ToString());
                msg += ConsistirPercSimples(filial.PercSimples.ToString());
                msg += ConsistirDataValidadePercSimples(filial.DataValidadePercSimples.ToString());
                msg += ConsistirDataConstituicao(filial.DataConstituicao.ToString());
                msg += ConsistirRegimeTributario(filial.RegimeTributario);
                msg += ConsistirRegimeTribMunicipal(filial.RegimeTribMunicipal);
                msg += ConsistirIncentivadorCultural(filial.IncentivadorCultural);
                msg += ConsistirContribuinteIPI(filial.ContribuinteIPI);
                msg += ConsistirContribuinteST(filial.ContribuinteST);
                msg += ConsistirLogomarca( filial.CodLogomarca.ToString() );
                msg += ConsistirControleLote(filial.ControleLote);
                msg += ConsistirCor(filial.Cor);
            }
            catch (Exception e)
            {
                throw new Exception("FilialDAL - Falha na consistência de filial. \n" + e.Message);
            }
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Codigo.
        /// </summary>
        /// <param name="codigo">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirCodigo(String codigo)
        {
            String msg = "";
            // Must be 1 to 16 characters, only digits and upper-case letters once trimmed. For
            // example, "LOJA01" passes, while "loja01" and "LOJA-01" fail. A null code throws, and
            // Consistir reports that as a validation failure.
            if (!System.Text.RegularExpressions.Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,16}$)"))
            {
                msg = "Código inválido. " + codigo + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Nome.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirNome(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfa(x, 15) != "") msg = "Nome inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável CNPJ.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirCNPJ(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // More than 11 characters after cleaning is validated as a CNPJ, and anything shorter
            // as a CPF. So a 14-digit value goes through IsCnpj and an 11-digit value through
            // IsCpf, which lets a filial registered under a person's CPF pass.
            if (x.Trim().Length > 11)
            {
                if (!Modelo._Util.Util.IsCnpj(x))
                {
                    msg = "CNPJ inválido. " + x + Environment.NewLine;
                }
            }
            else
            {
                if (!Modelo._Util.Util.IsCpf(x))
                {
                    msg = "CPF inválido. " + x + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Inscrição.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirInscricao(String x, String estado)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // "ISENTO" is accepted in any letter case and skips the per-state check. Every other
            // value must be valid for the given state.
            if (!x.ToUpper().Trim().Equals("ISENTO"))
            {
                if (!Modelo._Util.Util.IsInscricao(x, estado))
                {
                    msg = "Inscrição inválida. Verifique os números. Não é permitido pontuações." + x + Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Territorio.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirTerritorio(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // The territory must already exist in the territory register, which costs one database
            // query per validation.
            if (!TerritorioDAL.Existe(x)) msg = "Território inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consisência da variável Endereco.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirEndereco(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfa(x, 60) != "") msg = "Endereço inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Número.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirNumero(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // The house number must be numeric with no decimals, from 0 to 99999. Zero is allowed,
            // for addresses without a number.
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 99999) != "") msg = "Número do endereço inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável EnderecoComplemento.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirEnderecoComplemento(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 22) != "") msg = "Complemento do endereço inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Municipio.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirMunicipio(String x)
        {
            String msg = "";
            // The code must exist in the municipality register; the value is not cleaned first.
            if (!MunicipioDAL.Existe(x)) msg = "Código de município inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Bairro.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirBairro(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 35) != "") msg = "Bairro inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Cidade.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirCidade(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfa(x, 35) != "") msg = "Cidade inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável CEP.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirCEP(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfa(x, 10) != "") msg = "CEP inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Estado.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirEstado(String x)
        {
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.IsEstado(x.Trim()))
                return "";
            else
                return "Sigla do estado inválida. " + x + Environment.NewLine;
        }

        /// <summary>
        /// Método de consistência da variável Contato.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirContato(String x)
        {
            string msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 48) != "") msg = "Contato inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Telefone.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirTelefone(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 48) != "") msg = "Telefone inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Fax.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirFax(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 48) != "") msg = "Fax inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável EMail.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirEMail(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 100) != "") msg = "EMail inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Status.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirStatus(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.Filial.StatussValidos) != "") msg = "Status inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável PlanoOficial.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirPlanoOficial(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 6) != "") msg = "Plano oficial inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável RazaoFiscal.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirRazaoFiscal(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfa(x, 80) != "") msg = "Razão fiscal inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável CNAE.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirCNAE(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 9) != "") msg = "CNAE inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável InscMunicipal.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirInscMunicipal(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 14) != "") msg = "Inscrição municipal inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável CodigoMunicipio.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirCodigoMunicipio(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfa(x, 7) != "") msg = "Código do município inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável NomeResponsavel.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirNomeResponsavel(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 40) != "") msg = "Nome do responsável inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável CodigoResponsavel.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirCodigoResponsavel(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 40) != "") msg = "Código do responsável inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável CPFResponsavel.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirCPFResponsavel(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 11) != "") msg = "CPF do responsável inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável NIRE.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirNIRE(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 11) != "") msg = "NIRE inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável XCustoVenda.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirXCustoVenda(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // Up to 8 decimal places, from 0 to 100. For example, 1.25 passes and 150 fails.
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 100) != "") msg = "Multiplicador Custo Venda inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável XComissao.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirXComissao(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 100) != "") msg = "Multiplicador de comissão inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável PercSimples.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirPercSimples(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // Percentage with up to 4 decimal places, from 0 to 100. For example, 4.5 passes.
            if (Modelo._Util.Util.ConsistirNum(x, 4, 0, 100) != "") msg = "Percentual do simples inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável DataValidadePercSimples.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirDataValidadePercSimples(String x)
        {
            String msg = "";
            // Unlike the other fields, this value is checked without first running
            // LimparCaracteres.
            if (!Modelo._Util.Util.ConsistirData(x).Equals("")) msg = "Data de validade do percentual do simples inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável DataConstituicao.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirDataConstituicao(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // The two numbers passed here are range limits given to ConsistirData.
            if (Modelo._Util.Util.ConsistirData(x, 50000, 100) != "") msg = "Data de constituição inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável RegimeTributario.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirRegimeTributario(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.Filial.RegimesTributariosValidos) != "") msg = "Regime tributário inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável RegimeTribMunicipal.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirRegimeTribMunicipal(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // An empty municipal tax regime is allowed. Only a non-empty value must be in the
            // valid list.
            if (!x.Equals(""))
            {
                if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.Filial.RegimesTribMunicipaisValidos) != "") msg = "Regime tributário municipal inválido. " + x + Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável IncentivadorCultural.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirIncentivadorCultural(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // Only "S" or "N" is accepted.
            if (Modelo._Util.Util.ConsistirFaixa(x, "S|N") != "") msg = "Incentivador cultural municipal inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável ContribuinteIPI.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirContribuinteIPI(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.Filial.ContribuintesIPIValidos) != "") msg = " Contribuinte IPI inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável ContribuinteST.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirContribuinteST(String x)
        {
            String msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.Filial.ContribuintesSTValidos) != "") msg = " Contribuinte ST inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Logomarca.
        /// </summary>
        /// <param name="x">Código da Logomarca.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirLogomarca(String x)
        {
            string msg = "";
            x = Modelo._Util.Util.LimparCaracteres(x);
            // The logo id must be a whole number from 0 to 99999999, which is why the int.Parse
            // below cannot fail.
            if ( Modelo._Util.Util.ConsistirNum(x, 0, 0, 99999999) != "" )
            {
                msg = "Logomarca deve ter um id numérico - inválida. " + x + Environment.NewLine;
                return msg;
            }
            int cod = int.Parse(x);
            // Zero means no logo and skips the lookup. Any other id must exist as a "LOGO" image.
            if( cod != 0 )
            {
                if( !Persistencia.Cofiguracao.ImagemDAL.Existe( "LOGO", cod ) )
                {
                    msg = "Logomarca inválida. " + x + Environment.NewLine;
                }
            }            
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável ControleLote.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirControleLote(String x)
        {
            String msg = "";
            // This value is checked as given, with no cleaning or trimming, so stray spaces can
            // make it invalid.
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.Filial.ControlesLoteValidos) != "") msg = "Controle de lote inválido. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método de consistência da variável Cor.
        /// </summary>
        /// <param name="x">Conteúdo a ser consistido.</param>
        /// <returns>Vazio se ok, ou a mensagem de erro.</returns>
        public static String ConsistirCor(String x)
        {
            String msg = "";
            // The color must match one of Filial.Cores exactly, since it is checked without
            // cleaning.
            if (Modelo._Util.Util.ConsistirFaixa(x, Modelo.Cadastro.Filial.Cores) != "") msg = "Cor de tela inválida. " + x + Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Método para obter o select principal da tabela.
        /// </summary>
        /// <returns>String contendo a query.</returns>
        public static String GetQuery()
        {
            // This is a listing select without a where clause, and it has fewer columns than the
            // one used by Ler.
            return @"select
 Codigo,  
 Nome,  
 CNPJ,  
 InscEstadual,  
 Territorio,  
 Endereco,  
 EnderecoNumero,  
 EnderecoComplemento,  
 Bairro,  
 Cidade,  
 CEP,  
 Estado,  
 Pais,  
 Contato,  
 Telefone,  
 Fax,  
 EMail,  
 Status,  
 PlanoOficial,  
 RazaoFiscal,  
 CNAE,  
 InscMunicipal,  
 CodigoMunicipio,  
 NomeResponsavel,  
 CodigoResponsavel,  
 CPFResponsavel,  
 NIRE,  
 XCustoVenda,  
 XComissao,  
 PercSimples,  
 DataValidadePercSimples,  
 DataConstituicao,  
 RegimeTributario,
 Cor
from Filiais  ";
        }

        /// <summary>
        /// Método para obter informações de porcentagem do simples nacional.
        /// </summary>
        /// <param name="filial">Código da filial.</param>
        /// <returns>Retorna o valor de porcentagem do simples.</returns>
        public static decimal GetAliquotaSimples(String filial)
        {
            // Returns 0 when the filial does not exist. A NULL PercSimples makes the parse throw,
            // and that is reported as a failure.
            decimal result = 0;
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    string query = 
@"select top 1
      PercSimples
 from Filiais
where Codigo = @Codigo";
                    command.CommandText = query;
                    command.Parameters.Add(new SqlParameter("@Codigo", filial));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            result = decimal.Parse(reader["PercSimples"].ToString());
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("FilialDAL - Falha na captura de alíquota do simples de filial. \n" + e.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Monta uma combo com a lista de filiais.
        /// </summary>
        /// <returns>Conjunto de filiais.</returns>
        public static System.Data.DataSet GetCombo()
        {
            System.Data.DataSet dataSet = new System.Data.DataSet();
            // Lists only the filiais the current user may use. An empty FiliaisRestritasLista
            // means all of them; otherwise the list is split on commas and each code must match an
            // entry exactly, so spaces around the commas stop a match. Single quotes in the user
            // code are doubled so the literal stays intact. A null user code yields '' and
            // therefore matches no user row.
            string query = @"
            select 
              (rtrim(Filiais.Nome) + ' <' + rtrim(Filiais.Codigo) + '>') as Nome,
              trim(Filiais.Codigo) as Codigo 
            from Filiais , Usuarios
            where (Filiais.Codigo in (select value from string_split(Usuarios.FiliaisRestritasLista, ',')) 
            OR Usuarios.FiliaisRestritasLista = '' ) 
            and  Usuarios.Codigo = '" + Modelo.Cadastro.Comum.CodUsuario?.Replace("'", "''") + @"' 
            order by Filiais.Codigo
            ";
            PesquisaDAL.Pesquisar(query, dataSet, null);
            return dataSet;
        }

        /// <summary>
        /// Obtém a permissão para a lista de filiais.
        /// </summary>
        /// <param name="filial">Filial para buscar as restrições.</param>
        /// <returns>Se pode usar, true, caso contrário, false.</returns>
        public static Boolean GetPermissao(string filial)
        {
            Boolean result = false;
            // An empty restriction list grants access to every filial, which matches the rule used
            // in GetCombo.
            if (Modelo.Cadastro.Comum.FiliaisRestritasLista.Trim() == "")
            {
                return true;
            }
            else
            {
                for (int i = 0; i < Modelo.Cadastro.Comum.FiliaisRestritas.Length; i++)
                {
                    // Both sides are trimmed, so " 01" and "01 " count as the same filial.
                    if (Modelo.Cadastro.Comum.FiliaisRestritas[i].Trim() == filial.Trim())
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        } 

        /// <summary>
        /// Método para listar CNPJ das filiais.
        /// </summary>
        /// <returns>Um DataSet com os dados.</returns>
        public static System.Data.DataSet ListarCNPJsFiliais()
        {
            System.Data.DataSet result = new System.Data.DataSet();
            // The display text is "Nome <Codigo>", with the CNPJ right-trimmed, in code order.
            string query = @"select
    (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome,
    rtrim(CNPJ) as CNPJ
from Filiais
order by Filiais.Codigo";
            
            PesquisaDAL.Pesquisar( query , result, null);
            return result;
        }

        /// <summary>
        /// Returns the code and the raw Logomarca value of every filial. NULL logos are not turned
        /// into 0 here, unlike in Ler.
        /// </summary>
        public static System.Data.DataSet ListaLogoFiliais()
        {
            System.Data.DataSet result = new System.Data.DataSet();
            String query = 
@"select 
    Codigo, 
    Logomarca
from filiais
order by Codigo";
            PesquisaDAL.Pesquisar(query, result, null);
            return result;
        }

        /// <summary>
        /// Método para listar CNPJ das filiais.
        /// </summary>
        /// <returns>Um DataSet com os dados.</returns>
        public static System.Data.DataSet ListarCodigoNomeCNPJsFiliais()
        {
            System.Data.DataSet result = new System.Data.DataSet();

            string query = 
@" select 
  rtrim(ltrim(Codigo)) as Codigo, 
  (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome, 
   rtrim(CNPJ) as CNPJ 
  from Filiais 
  order by Filiais.Codigo ";

            PesquisaDAL.Pesquisar( query , result, null);
            return result;
        }

        /// <summary>
        /// Monta uma combo com a lista de filiais.
        /// </summary>
        /// <returns>Conjunto de filiais.</returns>
        public static System.Data.DataSet GetComboTodas()
        {
            System.Data.DataSet dataSet = new System.Data.DataSet();
            // Adds a "Todas" entry with an empty code. Ordering by the code column puts it first,
            // because '' sorts before any non-empty code. The union also removes duplicate rows.
            string query = @"select 
     (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome,
     rtrim(Codigo) as Codigo
from Filiais
union 
select 
    'Todas' as Nome, 
    '' as Codigo 
order by 2";

            PesquisaDAL.Pesquisar(query, dataSet, null);
            return dataSet;
        }

        
        /// <summary>
        /// Adds one parameter for every placeholder in both the insert and the update. Strings are
        /// trimmed, and a null stays null. The address parameters come from Endereco, while the
        /// contact, phone, fax and e-mail come from Variante.
        /// </summary>
        private static void Parametrizar(SqlCommand command, Modelo.Cadastro.Filial filial)
        {
            command.Parameters.Add(new SqlParameter("@Codigo", filial.Codigo?.Trim()));
            command.Parameters.Add(new SqlParameter("@Nome", filial.Nome?.Trim()));
            command.Parameters.Add(new SqlParameter("@CNPJ", filial.CNPJ?.Trim()));
            command.Parameters.Add(new SqlParameter("@InscEstadual", filial.InscricaoEstadual?.Trim()));
            command.Parameters.Add(new SqlParameter("@Territorio", filial.CodTerritorio?.Trim()));
            command.Parameters.Add(new SqlParameter("@Endereco", filial.Endereco.Logradouro?.Trim()));
            command.Parameters.Add(new SqlParameter("@EnderecoNumero", filial.Endereco.Numero));
            command.Parameters.Add(new SqlParameter("@EnderecoComplemento", filial.Endereco.Complemento?.Trim()));
            command.Parameters.Add(new SqlParameter("@Bairro", filial.Endereco.Bairro?.Trim()));
            command.Parameters.Add(new SqlParameter("@Cidade", filial.Endereco.Cidade?.Trim()));
            command.Parameters.Add(new SqlParameter("@CEP", filial.Endereco.CEP?.Trim()));
            command.Parameters.Add(new SqlParameter("@Estado", filial.Endereco.Estado?.Trim()));
            command.Parameters.Add(new SqlParameter("@Pais", filial.Endereco.Pais?.Trim()));
            command.Parameters.Add(new SqlParameter("@Contato", filial.Variante.Contato?.Trim()));
            command.Parameters.Add(new SqlParameter("@Telefone", filial.Variante.TelefonePrincipal?.Trim()));
            command.Parameters.Add(new SqlParameter("@Fax", filial.Variante.TelefoneOutros?.Trim()));
            command.Parameters.Add(new SqlParameter("@EMail", filial.Variante.EMail?.Trim()));
            command.Parameters.Add(new SqlParameter("@Status", filial.Status?.Trim()));
            command.Parameters.Add(new SqlParameter("@PlanoOficial", filial.CodPlanoOficial?.Trim()));
            command.Parameters.Add(new SqlParameter("@RazaoFiscal", filial.RazaoFiscal?.Trim()));
            command.Parameters.Add(new SqlParameter("@CNAE", filial.CNAE?.Trim()));
            command.Parameters.Add(new SqlParameter("@InscMunicipal", filial.InscMunicipal?.Trim()));
            command.Parameters.Add(new SqlParameter("@CodigoMunicipio", filial.CodigoMunicipio?.Trim()));
            command.Parameters.Add(new SqlParameter("@NomeResponsavel", filial.NomeResponsavel?.Trim()));
            command.Parameters.Add(new SqlParameter("@CodigoResponsavel", filial.CodigoResponsavel?.Trim()));
            command.Parameters.Add(new SqlParameter("@CPFResponsavel", filial.CPFResponsavel?.Trim()));
            command.Parameters.Add(new SqlParameter("@NIRE", filial.NIRE?.Trim()));
            command.Parameters.Add(new SqlParameter("@XCustoVenda", filial.XCustoVenda));
            command.Parameters.Add(new SqlParameter("@XComissao", filial.XComissao));
            command.Parameters.Add(new SqlParameter("@PercSimples", filial.PercSimples));
            command.Parameters.Add(new SqlParameter("@DataValidadePercSimples", filial.DataValidadePercSimples));
            command.Parameters.Add(new SqlParameter("@DataConstituicao", filial.DataConstituicao ));
            command.Parameters.Add(new SqlParameter("@RegimeTributario", filial.RegimeTributario?.Trim()));
            command.Parameters.Add(new SqlParameter("@RegimeTribMunicipal", filial.RegimeTribMunicipal?.Trim()));
            command.Parameters.Add(new SqlParameter("@IncentivadorCulturalMunicipal", filial.IncentivadorCultural?.Trim()));
            command.Parameters.Add(new SqlParameter("@ControleLote", filial.ControleLote?.Trim()));
            // CodLogomarca is passed through GetDBNull before it is sent.
            command.Parameters.Add(new SqlParameter("@Logomarca", Modelo._Util.Util.GetDBNull<int>(filial.CodLogomarca)));
            command.Parameters.Add(new SqlParameter("@ContribuinteIPI", filial.ContribuinteIPI?.Trim()));
            command.Parameters.Add(new SqlParameter("@ContribuinteST", filial.ContribuinteST?.Trim()));
            command.Parameters.Add(new SqlParameter("@CPFContador", filial.CPFContador?.Trim()));
            command.Parameters.Add(new SqlParameter("@NomeContador", filial.NomeContador?.Trim()));
            command.Parameters.Add(new SqlParameter("@EMailFiscal", filial.EMailFiscal?.Trim()));
            command.Parameters.Add(new SqlParameter("@Cor", filial.Cor?.Trim()));
        }
    }
}

/*
 * Reads client and supplier records (CliFor) from SQL Server, together with their secondary
 * addresses in the Variantes table and their notes in CliforAnotacoes. Most methods open their own
 * connection from RegraNegocio.Conexao and release it through using blocks. The one exception is
 * the ExisteSecundario overload that runs on a command the caller supplies. Some methods return
 * new lists, while others fill an object passed in and return a text message that is empty on
 * success. Most failures are rethrown as a plain Exception whose message starts with "CliforDAL"
 * and ends with the original message text.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Pesquisa;
using Modelo._Util;
using System;
using System.Collections.Generic;
using System.Linq;
using Util = Modelo._Util.Util;

namespace Persistencia.Cadastro
{
    public partial class CliforDAL : Base.PersistenciaBase<CliFor>
    {
        /// <summary>
        /// Método específico para API. Busca os dados da tabela de LOGG e tras os CliFor a partir de um ID passado
        /// </summary>
        /// <returns></returns>
        public static List<ClientePdvAPI> ListarPdvAPartir(long idUltimoProc = 0)
        {
            // Every failure inside, from opening the connection to parsing a column, is caught
            // below and rethrown with the listing message.
            try
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    string vSql = "";
                    List<ClientePdvAPI> lista = new List<ClientePdvAPI>();

                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // Every CliFor column is wrapped in Coalesce because of the LEFT JOIN
                        // below. A log entry whose CliFor row no longer exists, such as after an
                        // exclusion, still yields a row: text columns come back empty, Status
                        // comes back 'I' and EnderecoNumero comes back 0.
                        vSql += "select \r\n  Lg.Codigo, \r\n  Coalesce(Clifor.Nome, '') as Nome, \r\n  Coalesce(Clifor.NomeReduzido, '') as NomeReduzido, \r\n  Coalesce(Clifor.Status, 'I') as Status, \r\n  Coalesce(Clifor.CNPJ, '') as CNPJ, \r\n  Coalesce(Clifor.InscEstadual, '') as InscEstadual,\r\n  Coalesce(Clifor.Estado, '') as Estado, \r\n  Coalesce(Clifor.Endereco, '') as Endereco, \r\n  Coalesce(Clifor.EnderecoComplemento, '') as EnderecoComplemento, \r\n  Coalesce(Clifor.Bairro, '') as Bairro, \r\n  Coalesce(Clifor.CEP, '') as CEP, \r\n  Coalesce(Clifor.Cidade, '') as Cidade, \r\n  Coalesce(Clifor.Pais, '') as Pais, \r\n  Coalesce(Clifor.Contato, '') as Contato, \r\n  Coalesce(Clifor.Telefone, '') as Telefone, \r\n  Coalesce(Clifor.EnderecoNumero, 0) as EnderecoNumero";
                        vSql += " FROM  (SELECT Numero, Tabela, Codigo, Operacao, ";
                        // ROW_NUMBER is partitioned by table and code and ordered by Numero
                        // descending, so rn = 1 marks the newest log entry for each code. For
                        // example, if code "A" has entries 10 'incl' and 15 'alte', only entry 15
                        // survives and "A" appears once.
                        vSql += " ROW_NUMBER() OVER(PARTITION BY Tabela, Codigo ORDER BY Numero DESC) as rn ";
                        vSql += " FROM Logg WHERE Tabela = 'CliFor' ";
                        // The operation is lowered and trimmed before the comparison, so values
                        // like 'INCL ' or 'Alte' also match. Operations other than these three are
                        // ignored.
                        vSql += " and lower(trim(Operacao)) in ('incl', 'alte', 'excl') ";
                        // Only log entries numbered above idUltimoProc are considered, so passing
                        // the highest Numero already handled returns just the newer changes. The
                        // default 0 takes every entry with a positive number. The value is a long,
                        // so its text form is always a plain number.
                        vSql += " and Numero > " + idUltimoProc.ToString();
                        // The LEFT JOIN keeps log entries for codes with no matching CliFor row,
                        // which is what lets excluded records still be reported.
                        vSql += " ) AS Lg LEFT JOIN Clifor ON Lg.Codigo = Clifor.Codigo ";
                        vSql += " WHERE rn = 1 ";

                        command.CommandText = vSql;
                        command.Connection = conn;
                        // The timeout is raised to 120 seconds because the query ranks the whole
                        // filtered Logg table before joining.
                        command.CommandTimeout = 120;

                        command.Parameters.Clear();

                        conn.Open();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader == null)
                                return new List<ClientePdvAPI>();

                            while (reader.Read())
                            {
                                ClientePdvAPI clifor = new ClientePdvAPI();

                                // The log code fills both Codigo and CodigoImportado, so the two
                                // are always equal in this output.
                                clifor.Codigo = reader["Codigo"]?.ToString().Trim() ?? "";
                                clifor.CodigoImportado = reader["Codigo"]?.ToString().Trim() ?? "";
                                clifor.Nome = reader["Nome"]?.ToString().Trim() ?? "";
                                // Status becomes Situacao. When the CliFor row is missing, Status
                                // is 'I' because of the Coalesce.
                                clifor.Situacao = reader["Status"]?.ToString().Trim() ?? "";
                                clifor.Estado = reader["Estado"]?.ToString().Trim() ?? "";
                                clifor.CPF_CNPJ = reader["CNPJ"]?.ToString().Trim() ?? "";
                                clifor.Inscricao = reader["InscEstadual"]?.ToString().Trim()  ?? "";
                                // The address type and the fields after Telefone are fixed values,
                                // not read from the database.
                                clifor.TipoEndereco = "C";
                                clifor.Endereco = reader["Endereco"]?.ToString().Trim() ?? "";
                                clifor.Bairro = reader["Bairro"].ToString().Trim();
                                clifor.Cidade = reader["Cidade"].ToString().Trim();
                                clifor.CEP = reader["CEP"].ToString().Trim();
                                // Estado feeds both Estado and UF, so the two always carry the
                                // same value.
                                clifor.UF = reader["Estado"].ToString().Trim();
                                clifor.Pais = reader["Pais"].ToString().Trim();
                                // The number is parsed from its text form. The Coalesce to 0
                                // matters here: a missing row gives "0" instead of an empty
                                // string, which Int32.Parse would reject.
                                clifor.Numero = Int32.Parse(reader["EnderecoNumero"].ToString());
                                clifor.Complemento = reader["EnderecoComplemento"].ToString().Trim();
                                clifor.NomeContato = reader["Contato"].ToString().Trim();
                                clifor.Telefone = reader["Telefone"].ToString().Trim();
                                clifor.Fax = "";
                                clifor.TempoDeUsoDoEndereco = 999;
                                // Edicao is set to the moment the row is read, not to any stored
                                // edit time.
                                clifor.Edicao = DateTime.Now;
                                clifor.Operador = "";
                                clifor.CHECKSUM = 0;

                                lista.Add(clifor);
                            }

                        }

                    }
                    
                    return lista;
                }
            }
            catch (Exception e)
            {
                // Only the original message is carried into the new exception.
                throw new Exception("CliforDAL - Falha na listagem de Clifor. \n" + e.Message);
            }
        }


        /// <summary>
        /// Listagem de Cliforpor filtros desejados
        /// </summary>
        /// <returns></returns>
        public static List<CliforResumido> ListarResumidos(ParametrosPesquisaClifor filtros = null)
        {
            // Every failure, including those raised while FiltraQuery builds the conditions, is
            // rethrown with the ListarResumidos message.
            try
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    string vSql = "";

                    vSql += "   select ";
                    vSql += "        Codigo, ";
                    vSql += "        Nome, ";
                    vSql += "        CNPJ, ";
                    vSql += "        Bairro, ";
                    vSql += "        Cidade, ";
                    vSql += "        Estado, ";
                    vSql += "        Vendedor ";
                    vSql += "    from Clifor ";
                    // The always-true "where 1 = 1" gives FiltraQuery a WHERE clause to append
                    // further conditions to.
                    vSql += "        where 1 = 1 ";

                    using (SqlCommand command = conn.CreateCommand())
                    {
                        List<CliforResumido> lista = new List<CliforResumido>();

                        command.CommandText = vSql;
                        // FiltraQuery receives the command after its base text is set and before
                        // the connection opens. filtros may be null, since that is the default.
                        FiltraQuery(command, filtros);
                        conn.Open();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader == null)
                                return new List<CliforResumido>();

                            while (reader.Read())
                            {
                                CliforResumido tipo = new CliforResumido();

                                // Each column goes through Util.ConverteParaString rather than
                                // ToString, as elsewhere in the filtered listings.
                                tipo.Codigo = Util.ConverteParaString(reader["Codigo"]);
                                tipo.Nome = Util.ConverteParaString(reader["Nome"]);
                                tipo.CNPJ = Util.ConverteParaString(reader["CNPJ"]);
                                tipo.Bairro = Util.ConverteParaString(reader["Bairro"]);
                                tipo.Cidade = Util.ConverteParaString(reader["Cidade"]);
                                tipo.Estado = Util.ConverteParaString(reader["Estado"]);

                                lista.Add(tipo);
                            }

                        }

                        return lista;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("CliforDAL - Falha em ListarResumidos. \n" + e.Message);
            }
        }

        /// <summary>
        /// Verifica se localiza um Clifor pelo Código informado. Caso localizado, retorna true ou false
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>
        public static bool Existe(string codigo)
        {
            // The result starts as true and turns false only when the count is exactly zero.
            bool retorno = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {
                    conn.Open();

                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;
                    command.CommandText = "select count(*) from Clifor where Codigo = @Codigo ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back as an int, so the cast holds. Any count above zero,
                    // duplicates included, means the record exists.
                    int valor = (int)command.ExecuteScalar();
                    if (valor == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CliforDAL - Falha na consistência da existência de clifor. \n" + e.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Localiza um Clifor (Fornecedor ou Cliente) pelo CNPJ e devolve o código
        /// </summary>
        /// <param name="cnpj"></param>
        /// <returns></returns>
        public static string LerCodigoPorCNPJ(string cnpj)
        {
            String retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection opens before the try, so a failure to connect propagates as the
                // original SqlException and is not rewrapped.
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    string vSql = "";
                    // "top 1" with no ORDER BY means that when several rows share a CNPJ, the
                    // server may return any one of them.
                    vSql += "  select top 1 ";
                    vSql += "  Codigo ";
                    vSql += "   from Clifor ";
                    vSql += "  where CNPJ = @CNPJ ";

                    command.CommandText = vSql;
                    command.Parameters.Add(new SqlParameter("@CNPJ", cnpj));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {

                        // At most one row comes back. If none matches, the result stays as the
                        // empty string.
                        while (reader.Read())
                        {
                            retorno = reader["Codigo"].ToString();
                        }

                    }

                }
                catch (Exception e)
                {
                    throw new Exception("CliforDAL   -  Falha na leitura por CNPJ\n" + e.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Retorna quantas vezes o CNPJ de um Clifor informado aparece no banco
        /// </summary>
        /// <param name="cnpj"></param>
        /// <param name="codigoClifor"></param>
        /// <returns></returns>
        public static int LerCNPJDuplo(string cnpj, string codigoClifor)
        {
            // The result is the number of other records sharing the CNPJ. For example, if the CNPJ
            // appears in 3 rows including the record's own code, the result is 2.
            var retorno = 0;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {

                    conn.Open();

                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;
                    // Rows with the informed code are excluded, so a record never counts as a
                    // duplicate of itself.
                    command.CommandText = "select count(*) from Clifor where CNPJ = @CNPJ and Codigo <> @CodigoClifor ";

                    command.Parameters.Clear();
                    // Both arguments are trimmed before binding. A null argument throws inside the
                    // try and is rewrapped like a query failure.
                    command.Parameters.Add(new SqlParameter("@CNPJ", cnpj.Trim()));
                    command.Parameters.Add(new SqlParameter("@CodigoClifor", codigoClifor.Trim()));
                    retorno = (int)command.ExecuteScalar();

                }
                catch (Exception e)
                {
                    throw new Exception("CliforDAL - Falha na leitura de múltiplos CNPJ. \n" + e.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Lê os dados secundários de Cliente/Fornecedor, como contados
        /// </summary>
        /// <param name="clifor"></param>
        /// <returns></returns>
        public static string LerSecundario(CliFor clifor)
        {
            // This result is never changed, so the method always returns an empty string when it
            // succeeds. The addresses are delivered through clifor.Enderecos.
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // The list is cleared first so that repeated calls do not pile up duplicates.
                    // If the query then fails, the list is left empty.
                    clifor.Enderecos.Clear();

                    // TipoNome is taken from the first matching VariantesTipos row and comes out
                    // null when none matches. ClasseNome maps 'C' to Cobrança, 'E' to Entrega and
                    // anything else, including null, to Outros.
                    string vSql = @"select     
      Codigo,     
      Nome,     
      Tipo,  
      (select top 1 rtrim(Nome) from VariantesTipos where VariantesTipos.Codigo = Variantes.Tipo) as TipoNome, 
      Classe,
      case
         when Classe = 'C' then 'Cobrança'
         when Classe = 'E' then 'Entrega'
         else 'Outros'
      end as ClasseNome,
      Endereco,     
      EnderecoNumero,     
      EnderecoComplemento,     
      Bairro,     
      Cidade,     
      CEP,     
      Estado,     
      Pais,     
      Distrito,     
      PontoReferencia,     
      HorarioEntrega,     
      Contato,     
      Celular,     
      Telefone,     
      EMail,     
      CNPJ,     
      CodigoMunicipio,     
      Personalidade,
      Ficha
 from Variantes     
where Clifor = @Codigo";

                    command.CommandText = vSql;
                    command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CliforEndereco vSecundario = new CliforEndereco();

                            // Column values are trimmed here. The overload that fills a single
                            // CliforEndereco leaves most of them untrimmed.
                            vSecundario.Id = reader["Codigo"].ToString().Trim();
                            vSecundario.Nome = reader["Nome"].ToString().Trim();
                            vSecundario.Tipo = reader["Tipo"].ToString().Trim();
                            vSecundario.TipoNome = reader["TipoNome"].ToString().Trim();
                            vSecundario.Classe = reader["Classe"].ToString().Trim();
                            vSecundario.ClasseNome = reader["ClasseNome"].ToString().Trim();
                            vSecundario.Logradouro = reader["Endereco"].ToString().Trim();
                            // A null EnderecoNumero is converted without failing the read.
                            vSecundario.Numero = Util.ConverteParaInteiro(reader["EnderecoNumero"]);
                            vSecundario.Complemento = reader["EnderecoComplemento"].ToString().Trim();
                            vSecundario.Bairro = reader["Bairro"].ToString().Trim();
                            vSecundario.Cidade = reader["Cidade"].ToString().Trim();
                            vSecundario.CEP = reader["CEP"].ToString().Trim();
                            vSecundario.Estado = reader["Estado"].ToString().Trim();
                            vSecundario.Pais = reader["Pais"].ToString().Trim();
                            vSecundario.Distrito = reader["Distrito"].ToString().Trim();
                            vSecundario.PontoReferencia = reader["PontoReferencia"].ToString().Trim();
                            vSecundario.HorarioEntrega = reader["HorarioEntrega"].ToString().Trim();
                            vSecundario.Contato = reader["Contato"].ToString().Trim();
                            // Telefone becomes TelefonePrincipal and Celular becomes
                            // TelefoneOutros. The same mapping is used in the other address
                            // readers.
                            vSecundario.TelefonePrincipal = reader["Telefone"].ToString().Trim();
                            vSecundario.TelefoneOutros = reader["Celular"].ToString().Trim();
                            vSecundario.EMail = reader["EMail"].ToString().Trim();
                            vSecundario.CNPJ = reader["CNPJ"].ToString().Trim();
                            vSecundario.CodigoMunicipio = reader["CodigoMunicipio"].ToString().Trim();
                            vSecundario.Personalidade = reader["Personalidade"].ToString().Trim();
                            vSecundario.Ficha = reader["Ficha"].ToString().Trim();

                            // Rows are added in the order the server returns them; the query has
                            // no ORDER BY.
                            clifor.Enderecos.Add(vSecundario);
                        }

                    }

                }
                catch (Exception e)
                {
                    throw new Exception("CliforDAL - Falha na leitura de lista de secundários de clifot. \n" + e.Message);
                }

                // Nothing is returned when a failure occurs, because the catch always throws.
                return retorno;
            }
        }

        /// <summary>
        /// Listagem dos secundários do Clifor enviado conforme parâmetros
        /// </summary>
        /// <returns></returns>
        public static List<CliforEndereco> LerSecundarios(ParametrosPesquisaClifor filtros = null)
        {
            try
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand command = conn.CreateCommand())
                    {
                        // The inner join limits the results to addresses whose CliFor exists, and
                        // it lets conditions added by FiltraQuery refer to CliFor columns as well.
                        // TipoNome, ClasseNome and Personalidade are not selected, so they stay at
                        // their defaults on the returned objects.
                        string vSql = @"  select 
      Variantes.Codigo, 
      Variantes.Nome, 
      Variantes.Tipo, 
      Variantes.Classe, 
      Variantes.Endereco, 
      Variantes.EnderecoNumero, 
      Variantes.EnderecoComplemento, 
      Variantes.Bairro, 
      Variantes.Cidade, 
      Variantes.CEP, 
      Variantes.Estado, 
      Variantes.Pais, 
      Variantes.Distrito, 
      Variantes.PontoReferencia, 
      Variantes.HorarioEntrega, 
      Variantes.Contato, 
      Variantes.Celular, 
      Variantes.Telefone, 
      Variantes.EMail, 
      Variantes.CNPJ, 
      Variantes.CodigoMunicipio,
      Variantes.Ficha
   from Variantes 
   inner join Clifor on Clifor.Codigo = Variantes.Clifor 
   where 1 = 1 ";

                        command.CommandText = vSql;
                        // The filters are applied the same way as in ListarResumidos: after the
                        // base text, which ends in "where 1 = 1", and before the connection opens.
                        FiltraQuery(command, filtros);
                        conn.Open();

                        List<CliforEndereco> lista = new List<CliforEndereco>();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                CliforEndereco vSecundario = new CliforEndereco();

                                vSecundario.Id = Util.ConverteParaString(reader["Codigo"]);
                                vSecundario.Nome = Util.ConverteParaString(reader["Nome"]);
                                vSecundario.Tipo = Util.ConverteParaString(reader["Tipo"]);
                                vSecundario.Classe = Util.ConverteParaString(reader["Classe"]);
                                vSecundario.Logradouro = Util.ConverteParaString(reader["Endereco"]);
                                vSecundario.Numero = Util.ConverteParaInteiro(reader["EnderecoNumero"]);
                                vSecundario.Complemento = Util.ConverteParaString(reader["EnderecoComplemento"]);
                                vSecundario.Bairro = Util.ConverteParaString(reader["Bairro"]);
                                vSecundario.Cidade = Util.ConverteParaString(reader["Cidade"]);
                                vSecundario.CEP = Util.ConverteParaString(reader["CEP"]);
                                vSecundario.Estado = Util.ConverteParaString(reader["Estado"]);
                                vSecundario.Pais = Util.ConverteParaString(reader["Pais"]);
                                vSecundario.Distrito = Util.ConverteParaString(reader["Distrito"]);
                                vSecundario.PontoReferencia = Util.ConverteParaString(reader["PontoReferencia"]);
                                vSecundario.HorarioEntrega = Util.ConverteParaString(reader["HorarioEntrega"]);
                                vSecundario.Contato = Util.ConverteParaString(reader["Contato"]);
                                vSecundario.TelefonePrincipal = Util.ConverteParaString(reader["Telefone"]);
                                vSecundario.TelefoneOutros = Util.ConverteParaString(reader["Celular"]);
                                vSecundario.EMail = Util.ConverteParaString(reader["EMail"]);
                                vSecundario.CNPJ = Util.ConverteParaString(reader["CNPJ"]);
                                vSecundario.CodigoMunicipio = Util.ConverteParaString(reader["CodigoMunicipio"]);
                                vSecundario.Ficha = Util.ConverteParaString(reader["Ficha"]);

                                lista.Add(vSecundario);
                            }

                        }

                        return lista;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("CliforDAL - Falha na consulta de contatos." + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// Localiza os dados secundários de um Clifor informado
        /// </summary>
        /// <param name="clifor"></param>
        /// <param name="secundario"></param>
        /// <returns></returns>
        public static string LerSecundario(string clifor, CliforEndereco secundario)
        {
            // An empty result means the address was found and copied into secundario. A non-empty
            // result is a message saying it does not exist.
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {

                    conn.Open();

                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;
                    // Both the CliFor code and the address code are required, and "top 1" limits
                    // the result to one row, so the loop below runs at most once.
                    string vSql = @"select top 1 
      Codigo, 
      Nome, 
      Tipo, 
      Classe, 
      Endereco, 
      EnderecoNumero, 
      EnderecoComplemento, 
      Bairro, 
      Cidade, 
      CEP, 
      Estado, 
      Pais, 
      Distrito, 
      PontoReferencia, 
      HorarioEntrega, 
      Contato, 
      Celular, 
      Telefone, 
      EMail, 
      CNPJ, 
      CodigoMunicipio, 
      Personalidade, 
      Ficha 
 from Variantes 
where Clifor = @Clifor 
  and Codigo = @Codigo ";

                    command.CommandText = vSql;

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Clifor", clifor));
                    // secundario.Id serves as the lookup key and is then overwritten with the
                    // stored Codigo. The stored value may carry trailing spaces, because only
                    // Ficha is trimmed here.
                    command.Parameters.Add(new SqlParameter("@Codigo", secundario.Id));

                    bool encontrado = false;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            encontrado = true;

                            secundario.Id = reader["Codigo"].ToString();
                            secundario.Nome = reader["Nome"].ToString();
                            secundario.Tipo = reader["Tipo"].ToString();
                            secundario.Classe = reader["Classe"].ToString();
                            secundario.Logradouro = reader["Endereco"].ToString();
                            secundario.Numero = Util.ConverteParaInteiro(reader["EnderecoNumero"]);
                            secundario.Complemento = reader["EnderecoComplemento"].ToString();
                            secundario.Bairro = reader["Bairro"].ToString();
                            secundario.Cidade = reader["Cidade"].ToString();
                            secundario.CEP = reader["CEP"].ToString();
                            secundario.Estado = reader["Estado"].ToString();
                            secundario.Pais = reader["Pais"].ToString();
                            secundario.Distrito = reader["Distrito"].ToString();
                            secundario.PontoReferencia = reader["PontoReferencia"].ToString();
                            secundario.HorarioEntrega = reader["HorarioEntrega"].ToString();
                            secundario.Contato = reader["Contato"].ToString();
                            secundario.TelefonePrincipal = reader["Telefone"].ToString();
                            secundario.TelefoneOutros = reader["Celular"].ToString();
                            secundario.EMail = reader["EMail"].ToString();
                            secundario.CNPJ = reader["CNPJ"].ToString();
                            secundario.CodigoMunicipio = reader["CodigoMunicipio"].ToString();
                            secundario.Personalidade = reader["Personalidade"].ToString();
                            secundario.Ficha = reader["Ficha"].ToString().Trim(); 

                        }

                    }

                    // When nothing matched, secundario keeps every value it came with, and only
                    // the returned message signals the miss.
                    if (!encontrado)
                    {
                        retorno = "Não existe a variante deste clifor. ";
                    }

                }
                catch (Exception e)
                {
                    throw new Exception("CliforDAL - Falha na leitura de endereço de clifor. \n" + e.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Faz a consistência se o secundário do CliFor informado existe
        /// </summary>
        /// <param name="clifor"></param>
        /// <param name="codigo"></param>
        /// <returns></returns>
        public static bool ExisteSecundario(string clifor, string codigo)
        {
            // This version uses its own connection. The overload below runs inside a caller's
            // command.
            bool retorno = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {

                    conn.Open();

                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;
                    // The count is over the pair of CliFor code and address code. Any count above
                    // zero makes the result true.
                    command.CommandText = "select count(*) from Variantes where Clifor = @Clifor and Codigo = @Codigo; ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Clifor", clifor));
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    int valor = (int)command.ExecuteScalar();
                    if (valor == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CliforDAL - Falha na leitura para ver se existe de código secundário de clifor. \n" + e.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Faz a consistência se o secundário do CliFor informado existe com transação
        /// </summary>
        /// <param name="clifor"></param>
        /// <param name="codigo"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static bool ExisteSecundario(string clifor, string codigo, SqlCommand command)
        {
            // No connection is opened or closed here. The query runs on the connection and any
            // transaction already attached to the caller's command.
            bool retorno = true;

            try
            {
                // The caller's CommandText and parameters are replaced, so a caller reusing this
                // command afterwards must set them again.
                command.CommandText = "select count(*) from Variantes where Clifor = @Clifor and Codigo = @Codigo; ";

                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Clifor", clifor));
                command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                int valor = (int)command.ExecuteScalar();
                if (valor == 0)
                {
                    retorno = false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("CliforDAL - Falha na leitura para ver se existe de código secundário de clifor com transação. \n" + e.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Lê as anotações referente ao Clifor informado
        /// </summary>
        /// <param name="clifor"></param>
        /// <returns></returns>
        public static string LerAnotacoes(CliFor clifor)
        {
            // This result is never changed. The notes are delivered through clifor.Anotacoes, and
            // on failure the method throws.
            string retorno = "";

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The connection opens outside the try, so connection errors are not rewrapped
                // with the notes message.
                conn.Open();

                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;

                try
                {
                    // The list is cleared before reading so that repeated calls replace the notes
                    // instead of appending to them.
                    clifor.Anotacoes.Clear();

                    string vSql = "";
                    vSql += "  select ";
                    vSql += "  Numero, ";
                    vSql += "  Data, ";
                    vSql += "  Clifor, ";
                    vSql += "  Observacao ";
                    vSql += "   from CliforAnotacoes ";
                    // With no ORDER BY, the notes arrive in whatever order the server returns
                    // them.
                    vSql += "  where Clifor = @Codigo ";

                    command.CommandText = vSql;
                    command.Parameters.Add(new SqlParameter("@Codigo", clifor.Codigo));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CliForAnotacao vAnotacao = new CliForAnotacao();

                            // Numero and Data are converted from their text forms with Parse. A
                            // null or non-numeric value throws here and aborts the whole read
                            // through the catch below.
                            vAnotacao.Numero = Int32.Parse(reader["Numero"].ToString());
                            vAnotacao.Data = DateTime.Parse(reader["Data"].ToString());
                            vAnotacao.Observacao = reader["Observacao"].ToString();

                            clifor.Anotacoes.Add(vAnotacao);
                        }

                    }

                }
                catch (Exception e)
                {
                    throw new Exception("CliforDAL - Falha na leitura de anotações de clifor. \n" + e.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// Verifica se existe o número da anotação informada
        /// </summary>
        /// <param name="clifor"></param>
        /// <param name="numero"></param>
        /// <returns></returns>
        public static bool VerSeExisteAnotacao(string clifor, int numero)
        {
            // The result is false only when no note has this number for the informed CliFor.
            bool retorno = true;

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                try
                {

                    conn.Open();

                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;
                    // The count covers the pair of CliFor code and note number. Duplicated pairs
                    // still give true.
                    command.CommandText = "select count(*) from CliforAnotacoes where Clifor = @Codigo and Numero = @Numero; ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", clifor));
                    command.Parameters.Add(new SqlParameter("@Numero", numero));
                    int valor = (int)command.ExecuteScalar();
                    if (valor == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CliforDAL - Falha em ver se existe de anotações de clifor. \n" + e.Message);
                }

                return retorno;
            }
        }
    }
}

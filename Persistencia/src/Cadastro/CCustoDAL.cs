/*
 * Reads and writes cost centers in the CCustos table and the per-product balances kept for them in
 * ProdutosCCustos, through Microsoft.Data.SqlClient. The write paths Incluir, Alterar and Excluir
 * check their input with Consistir and Existe first, run one statement and then record the action
 * through LoggDAL.Incluir. Balance changes all end in the four-argument Deslocamento, which
 * creates a zero row when none exists and then adds a signed quantity to it. The other
 * Deslocamento overloads pass one shared command to it, so several changes commit or fail
 * together. Methods given a SqlCommand run on the caller's connection and transaction; the others
 * open their own from RegraNegocio.Conexao. Failures are rethrown as a new Exception carrying a
 * module prefix and the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.WMS;
using System.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Holds no state: every member is static. Each call either opens a fresh connection or works
    /// on a command handed in by the caller.
    /// </summary>
    public class CCustoDAL
    {
        /// <summary>
        /// Fills the given object in place and returns "" when the code exists, or a not-found
        /// message. It opens a connection only to hand a command to the two-argument overload.
        /// </summary>
        public static string Ler(CCusto ccusto)
        {
            string Retorno = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                Retorno = Ler(ccusto, command);
                return Retorno;
            }
        }

        /// <summary>
        /// Works on the caller's command and overwrites its CommandText and parameters, so the
        /// caller must set them again before reusing it. Because the caller's transaction stays on
        /// the command, the read sees rows written earlier in that transaction.
        /// </summary>
        public static string Ler(CCusto ccusto, SqlCommand command)
        {
            string Retorno = "";
            try
            {
                string select = "";

                // The lookup is by key and limited to one row, so the read loop below runs once at
                // most.
                select += " select top 1 ";
                select += " Codigo, ";
                select += " Nome, ";
                select += " NomeReduzido, ";
                select += " Endereco, ";
                select += " Bairro, ";
                select += " Cidade, ";
                select += " CEP, ";
                select += " Estado, ";
                select += " Pais, ";
                select += " Status, ";
                select += " Armazenador, ";
                // Any status other than 'A', NULL included, reads as 'Inativo'. GetLista instead
                // passes unknown codes through unchanged.
                select += "  case";
                select += "   when Status = 'A' then 'Ativo'";
                select += "   else 'Inativo' ";
                select += "  end as StatusNome, ";
                select += " Filial, ";
                select += " Tipo, ";
                // Codes outside A, P, T and S come back as their own value. For example, a stored
                // 'X' gives TipoNome 'X'.
                select += "  case";
                select += "   when Tipo = 'A' then 'Administrativo'";
                select += "   when Tipo = 'P' then 'Produtivo'";
                select += "   when Tipo = 'T' then 'Terceiros'";
                select += "   when Tipo = 'S' then 'Segregador'";
                select += "   else Tipo ";
                select += "  end as TipoNome, ";
                select += " Responsavel, ";
                select += " Contato, ";
                select += " Telefone, ";
                select += " Limite, ";
                select += " EnderecoWMS ";

                select += "   from CCustos ";
                select += "  where Codigo = @Codigo ";

                command.CommandText = select;
                // The command may already hold parameters from an earlier statement, and a
                // repeated "@Codigo" would make the statement fail.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", ccusto.Codigo));
                bool encontrou = false;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        encontrou = true;
                        // Codigo is replaced with the stored value, trimmed, so the caller's key
                        // is normalised once a row is found.
                        ccusto.Codigo = reader["Codigo"].ToString().Trim();
                        ccusto.Nome = reader["Nome"].ToString().Trim();
                        ccusto.NomeReduzido = reader["NomeReduzido"].ToString().Trim();
                        ccusto.Estado = reader["Estado"].ToString().Trim();
                        ccusto.Status = reader["Status"].ToString().Trim();
                        ccusto.Tipo = reader["Tipo"].ToString().Trim();
                        ccusto.TipoNome = reader["TipoNome"].ToString().Trim();
                        ccusto.Armazenador = reader["Armazenador"].ToString().Trim();
                        ccusto.StatusNome = reader["StatusNome"].ToString().Trim();
                        ccusto.CodFilial = reader["Filial"].ToString().Trim();
                        ccusto.Responsavel = reader["Responsavel"].ToString().Trim();
                        ccusto.Contato = reader["Contato"].ToString().Trim();
                        ccusto.Telefone = reader["Telefone"].ToString().Trim();
                        // Limite must hold a value. A NULL becomes an empty string, decimal.Parse
                        // rejects it, and the catch below rethrows the error with the module
                        // prefix.
                        ccusto.Limite = decimal.Parse(reader["Limite"].ToString().Trim());
                        // Unlike most fields, EnderecoWMS is kept untrimmed.
                        ccusto.EnderecoWMS = reader["EnderecoWMS"].ToString();
                        // Variante gets the address columns exactly as stored. Endereco, a few
                        // lines below, gets the same columns trimmed, and Estado is also copied to
                        // ccusto.Estado.
                        ccusto.Variante.Logradouro = reader["Endereco"].ToString();
                        ccusto.Variante.Bairro = reader["Bairro"].ToString();
                        ccusto.Variante.Cidade = reader["Cidade"].ToString();
                        ccusto.Variante.CEP = reader["CEP"].ToString();
                        ccusto.Variante.Estado = reader["Estado"].ToString();
                        ccusto.Variante.Pais = reader["Pais"].ToString();
                        ccusto.Endereco.Logradouro = reader["Endereco"].ToString().Trim();
                        ccusto.Endereco.Bairro = reader["Bairro"].ToString().Trim();
                        ccusto.Endereco.Cidade = reader["Cidade"].ToString().Trim();
                        ccusto.Endereco.CEP = reader["CEP"].ToString().Trim();
                        ccusto.Endereco.Estado = reader["Estado"].ToString().Trim();
                        ccusto.Endereco.Pais = reader["Pais"].ToString().Trim();
                    }
                }
                // When the code is not found, nothing on the object is changed and the caller gets
                // the message instead of an exception.
                if (!encontrou)
                {
                    Retorno = "Não existe o Centro de Custo " + ccusto.Codigo;
                }
            }
            catch (System.Exception ex)
            {
                // Only the inner message is kept. The original exception object and its stack
                // trace are not attached.
                throw new System.Exception("CCustoDAL - Falha na leitura de C de Custo. \n" + ex.Message);
            }
            return Retorno;
        }

        /// <summary>
        /// Returns true for one or more matching rows and false for none. It uses its own
        /// connection, so it does not see uncommitted rows from a caller's transaction.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool Retorno = true;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    command.CommandText = "select count(*) from CCustos where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // SQL Server returns count(*) as int, so unboxing straight to int matches the
                    // scalar type.
                    int count = (int)command.ExecuteScalar();
                    if (count == 0)
                    {
                        Retorno = false;
                    }
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("CCustoDAL - Falha na consistência de centro de custo. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Order of checks: field validation through Consistir, then the duplicate check, then the
        /// insert, then a log entry with action "INCL". Invalid input raises an exception rather
        /// than a returned message, and success returns "".
        /// </summary>
        public static string Incluir(CCusto ccusto)
        {
            string Retorno = Consistir(ccusto);
            // A non-empty result holds one line per failed field, all joined in the exception
            // text.
            if (!Retorno.Equals(""))
            {
                throw new System.Exception("CCustoDAL - Erros detectados.\n" + Retorno);
            }
            // The duplicate check runs on its own connection before the insert connection below is
            // opened.
            if (Existe(ccusto.Codigo))
            {
                throw new System.Exception("CCustoDAL - Já existe o centro de custo. ");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        // The connection opens inside the try, so a connection failure is also
                        // reported as an inclusion failure.
                        connection.Open();
                        string insert = "";
                        insert += " insert into CCustos ( ";
                        insert += " Codigo, ";
                        insert += " Nome, ";
                        insert += " NomeReduzido, ";
                        insert += " Endereco, ";
                        insert += " Bairro, ";
                        insert += " Cidade, ";
                        insert += " CEP, ";
                        insert += " Estado, ";
                        insert += " Pais, ";
                        insert += " Status, ";
                        insert += " Tipo, ";
                        insert += " Armazenador, ";
                        insert += " Filial, ";
                        insert += " Responsavel, ";
                        insert += " Contato, ";
                        insert += " Telefone, ";
                        insert += " Limite, ";
                        insert += " EnderecoWMS ";
                        insert += " ) Values ( ";
                        insert += " @Codigo, ";
                        insert += " @Nome, ";
                        insert += " @NomeReduzido, ";
                        insert += " @Endereco, ";
                        insert += " @Bairro, ";
                        insert += " @Cidade, ";
                        insert += " @CEP, ";
                        insert += " @Estado, ";
                        insert += " @Pais, ";
                        insert += " @Status, ";
                        insert += " @Tipo, ";
                        insert += " @Armazenador, ";
                        insert += " @Filial, ";
                        insert += " @Responsavel, ";
                        insert += " @Contato, ";
                        insert += " @Telefone, ";
                        insert += " @Limite, ";
                        insert += " @EnderecoWMS ";
                        insert += " ) ";
                        command.CommandText = insert;
                        command.Parameters.Clear();
                        // Each placeholder in the statement needs a parameter of the same name
                        // here. The address columns come from Endereco, not Variante.
                        command.Parameters.Add(new SqlParameter("@Codigo", ccusto.Codigo));
                        command.Parameters.Add(new SqlParameter("@Nome", ccusto.Nome));
                        command.Parameters.Add(new SqlParameter("@NomeReduzido", ccusto.NomeReduzido));
                        command.Parameters.Add(new SqlParameter("@Endereco", ccusto.Endereco.Logradouro));
                        command.Parameters.Add(new SqlParameter("@Bairro", ccusto.Endereco.Bairro));
                        command.Parameters.Add(new SqlParameter("@Cidade", ccusto.Endereco.Cidade));
                        command.Parameters.Add(new SqlParameter("@CEP", ccusto.Endereco.CEP));
                        command.Parameters.Add(new SqlParameter("@Estado", ccusto.Endereco.Estado));
                        command.Parameters.Add(new SqlParameter("@Pais", ccusto.Endereco.Pais));
                        command.Parameters.Add(new SqlParameter("@Status", ccusto.Status));
                        command.Parameters.Add(new SqlParameter("@Tipo", ccusto.Tipo));
                        command.Parameters.Add(new SqlParameter("@Armazenador", ccusto.Armazenador));
                        command.Parameters.Add(new SqlParameter("@Filial", ccusto.CodFilial));
                        command.Parameters.Add(new SqlParameter("@Responsavel", ccusto.Responsavel));
                        command.Parameters.Add(new SqlParameter("@Contato", ccusto.Contato));
                        command.Parameters.Add(new SqlParameter("@Telefone", ccusto.Telefone));
                        // Limite, Pais and EnderecoWMS reach the table without going through any
                        // checker in Consistir.
                        command.Parameters.Add(new SqlParameter("@Limite", ccusto.Limite));
                        command.Parameters.Add(new SqlParameter("@EnderecoWMS", ccusto.EnderecoWMS));
                        command.ExecuteNonQuery();
                        // The log entry records table "CCusto", the code, and action "INCL".
                        LoggDAL.Incluir("CCusto", ccusto.Codigo, "INCL", "");
                    }
                    catch (System.Exception ex)
                    {
                        throw new System.Exception("CCustoDAL - Falha na inclusão de C Custo. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Same flow as Incluir, but it requires the code to exist already and logs "ALTE". It
        /// returns Retorno, which is "" once the checks have passed.
        /// </summary>
        public static string Alterar(CCusto ccusto)
        {
            string Retorno = Consistir(ccusto);
            if (!Retorno.Equals(""))
            {
                throw new System.Exception("CCusto - Erros detectados. \n" + Retorno);
            }
            if (!Existe(ccusto.Codigo))
            {
                throw new System.Exception("CCusto - Não existe o centro de custo. ");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        string update = "";
                        update += " update CCustos set ";
                        update += " Nome = @Nome, ";
                        update += " NomeReduzido = @NomeReduzido, ";
                        update += " Endereco = @Endereco, ";
                        update += " Bairro = @Bairro, ";
                        update += " Cidade = @Cidade, ";
                        update += " CEP = @CEP, ";
                        update += " Estado = @Estado, ";
                        update += " Pais = @Pais, ";
                        update += " Status = @Status, ";
                        update += " Tipo = @Tipo, ";
                        update += " Armazenador = @Armazenador, ";
                        update += " Filial = @Filial, ";
                        update += " Responsavel = @Responsavel, ";
                        update += " Contato = @Contato, ";
                        update += " Telefone = @Telefone, ";
                        update += " Limite = @Limite, ";
                        update += " EnderecoWMS = @EnderecoWMS ";
                        // Codigo appears only in the where clause, so this method cannot rename a
                        // cost center. The three-argument Alterar moves references to another code
                        // instead.
                        update += " where Codigo = @Codigo ";
                        command.CommandText = update;
                        command.Connection = connection;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", ccusto.Codigo));
                        command.Parameters.Add(new SqlParameter("@Nome", ccusto.Nome));
                        command.Parameters.Add(new SqlParameter("@NomeReduzido", ccusto.NomeReduzido));
                        command.Parameters.Add(new SqlParameter("@Endereco", ccusto.Endereco.Logradouro));
                        command.Parameters.Add(new SqlParameter("@Bairro", ccusto.Endereco.Bairro));
                        command.Parameters.Add(new SqlParameter("@Cidade", ccusto.Endereco.Cidade));
                        command.Parameters.Add(new SqlParameter("@CEP", ccusto.Endereco.CEP));
                        command.Parameters.Add(new SqlParameter("@Estado", ccusto.Endereco.Estado));
                        command.Parameters.Add(new SqlParameter("@Pais", ccusto.Endereco.Pais));
                        command.Parameters.Add(new SqlParameter("@Status", ccusto.Status));
                        command.Parameters.Add(new SqlParameter("@Tipo", ccusto.Tipo));
                        command.Parameters.Add(new SqlParameter("@Armazenador", ccusto.Armazenador));
                        command.Parameters.Add(new SqlParameter("@Filial", ccusto.CodFilial));
                        command.Parameters.Add(new SqlParameter("@Responsavel", ccusto.Responsavel));
                        command.Parameters.Add(new SqlParameter("@Contato", ccusto.Contato));
                        command.Parameters.Add(new SqlParameter("@Telefone", ccusto.Telefone));
                        command.Parameters.Add(new SqlParameter("@Limite", ccusto.Limite));
                        command.Parameters.Add(new SqlParameter("@EnderecoWMS", ccusto.EnderecoWMS));
                        command.ExecuteNonQuery();
                        // The log entry is written only after the update has run without error.
                        LoggDAL.Incluir("CCusto", ccusto.Codigo, "ALTE", "");
                    }
                    catch (System.Exception ex)
                    {
                        throw new System.Exception("CCusto - Falha na alteração de C Custo. \n" + ex.Message);
                    }
                    return Retorno;
                }
            }
        }

        /// <summary>
        /// Only existence is checked; no field validation runs before the delete. Rows in other
        /// tables that refer to this code are left untouched; the three-argument Alterar with
        /// excluir set moves them first.
        /// </summary>
        public static string Excluir(CCusto cc)
        {
            string Retorno = "";
            if (!Existe(cc.Codigo))
            {
                throw new System.Exception("CCusto - Não existe o centro de custo. ");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        connection.Open();
                        command.CommandText = " delete from CCustos where Codigo = @Codigo ";
                        command.Parameters.Add(new SqlParameter("@Codigo", cc.Codigo));
                        command.ExecuteNonQuery();
                        // The log entry records action "EXCL" for the removed code.
                        LoggDAL.Incluir("CCusto", cc.Codigo, "EXCL", "");
                    }
                    catch (System.Exception ex)
                    {
                        throw new System.Exception("CCusto - Falha na exclusão de C de Custo. \n" + ex.Message);
                    }
                    return Retorno;
                }
            }
        }

        /// <summary>
        /// Runs every field checker and joins their messages. For example, a blank Nome and Status
        /// "X" give two lines, "Nome inválido. " and "Status inválido.X", and all fields valid give
        /// "".
        /// </summary>
        public static string Consistir(CCusto cc)
        {
            string Retorno = "";
            try
            {
                // Each checker ends its message with Environment.NewLine, so the joined text has
                // one failure per line.
                Retorno += ConsistirCodigo(cc.Codigo);
                Retorno += ConsistirNome(cc.Nome);
                Retorno += ConsistirNomeReduzido(cc.NomeReduzido);
                // The address checks read Endereco, the trimmed copy that Ler fills, not Variante.
                Retorno += ConsistirEndereco(cc.Endereco.Logradouro);
                Retorno += ConsistirBairro(cc.Endereco.Bairro);
                Retorno += ConsistirCidade(cc.Endereco.Cidade);
                Retorno += ConsistirCEP(cc.Endereco.CEP);
                Retorno += ConsistirEstado(cc.Endereco.Estado);
                Retorno += ConsistirStatus(cc.Status);
                Retorno += ConsistirTipo(cc.Tipo);
                Retorno += ConsistirArmazenador(cc.Armazenador);
                // This is the only check here that queries the database, through FilialDAL.Existe.
                Retorno += ConsistirFilial(cc.CodFilial);
                Retorno += ConsistirResponsavel(cc.Responsavel);
                Retorno += ConsistirContato(cc.Contato);
                Retorno += ConsistirTelefone(cc.Telefone);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("CCusto - Falha na conferência de C de Custo. \n" + ex.Message);
            }
            return Retorno;
        }

        /// <summary>
        /// The helper's own message is thrown away; only whether it came back empty matters. A
        /// failure is reported with the field label and the value, for example "Id inválido. ABC"
        /// followed by a newline.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            string Retorno = "";
            if (Modelo._Util.Util.ConsistirAlfa(codigo, 16) != "")
            {
                Retorno = "Id inválido. " + codigo + Environment.NewLine;
            }
            return Retorno;
        }

        public static string ConsistirNome(string x)
        {
            // ConsistirAlfa is called with a limit of 40, and any non-empty answer is replaced by
            // the field message.
            string Retorno = Modelo._Util.Util.ConsistirAlfa(x, 40);
            if (Retorno != "") Retorno = "Nome inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirNomeReduzido(string x)
        {
            // Same pattern as Nome, with a limit of 15.
            string Retorno = Modelo._Util.Util.ConsistirAlfa(x, 15);
            if (Retorno != "") Retorno = "Nome Reduzido inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirEndereco(string x)
        {
            // This and the following address fields use ConsistirAlfaBranco instead of
            // ConsistirAlfa; the limit here is 60.
            string Retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 60);
            if (Retorno != "") Retorno = "Logradouro inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirBairro(string x)
        {
            // The limit is 35, the same as Cidade.
            string Retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 35);
            if (Retorno != "") Retorno = "Bairro inválido.  " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirCidade(string x)
        {
            // Checked with ConsistirAlfaBranco, limit 35.
            string Retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 35);
            if (Retorno != "") Retorno = "Cidade inválida. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirCEP(string x)
        {
            // The CEP is checked as text with a limit of 10, with no numeric check here.
            string Retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 10);
            if (Retorno != "") Retorno = "CEP inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirEstado(string x)
        {
            // IsEstado returns a boolean, so its result is turned into the message directly.
            if (Modelo._Util.Util.IsEstado(x)) return "";
            else return "Estado inválido. " + x + Environment.NewLine;
        }

        public static string ConsistirStatus(string x)
        {
            // The allowed codes go in as a pipe-separated list, "A|I", the same two values the
            // status captions elsewhere in this class use.
            string Retorno = Modelo._Util.Util.ConsistirFaixa(x, "A|I");
            if (Retorno != "") Retorno = "Status inválido." + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirTipo(string x)
        {
            // The allowed types come from CCusto.Tipos, not from a literal here. Ler has captions
            // only for A, P, T and S.
            string Retorno = Modelo._Util.Util.ConsistirFaixa(x, CCusto.Tipos);
            if (Retorno != "") Retorno = "Tipo inválido." + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirArmazenador(string x)
        {
            // The allowed values come from CCusto.ArmazenadoresValidos. GetArmazenadores and
            // ConsistirEnderecoDeslocamento treat "S" as a storing center.
            string Retorno = Modelo._Util.Util.ConsistirFaixa(x, CCusto.ArmazenadoresValidos);
            if (Retorno != "") Retorno = "Armazenador inválido." + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirFilial(string x)
        {
            string Retorno = "";
            Retorno = "";
            // Valid only when FilialDAL.Existe finds the branch code.
            if (!FilialDAL.Existe(x)) Retorno = "Filial inválida. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirResponsavel(string x)
        {
            string Retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 24);
            if (Retorno != "") Retorno = "Responsável inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirContato(string x)
        {
            string Retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 24);
            if (Retorno != "") Retorno = "Contato inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirTelefone(string x)
        {
            string Retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 48);
            if (Retorno != "") Retorno = "Telefone inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// Takes the limit as text, range 0 to 999999999, with 2 passed as the precision argument.
        /// Consistir does not call it, so callers must run it themselves before parsing.
        /// </summary>
        public static string ConsistirLimite(string x)
        {
            string Retorno = Modelo._Util.Util.ConsistirNum(x, 2, 0M, 999999999M);
            if (Retorno != "") Retorno = "Limite de gasto inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        public static string ConsistirEnderecoWMS(string x)
        {
            // Limit 23. Consistir does not call this either.
            string Retorno = Modelo._Util.Util.ConsistirAlfaBranco(x, 23);
            if (Retorno != "") Retorno = "Endereço WMS inválido. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// Loads the whole cost center through Ler, on a connection of its own. It passes only if
        /// the center exists and its Armazenador is exactly "S" after trimming.
        /// </summary>
        public static string ConsistirEnderecoDeslocamento(string x)
        {
            CCusto cc = new CCusto();
            cc.Codigo = x;
            string Retorno = Ler(cc);
            if (Retorno != "")
            {
                // Ler returned a not-found message, so the storing flag is not looked at.
                return "C de Custo de deslocamento inválido. " + x + Environment.NewLine;
            }
            else if (!cc.Armazenador.Equals("S"))
            {
                // Any stored value other than "S" fails, including "N".
                return "C de Custo de deslocamento não é armazenador - inválido. " + x + Environment.NewLine;
            }
            // Retorno is "" here because Ler found the row.
            return Retorno;
        }

        /// <summary>
        /// Loads the product through ProdutoDAL.Ler and then requires Natureza "M" and Estocavel
        /// "S", checked in that order so that only the first failure is reported.
        /// </summary>
        public static string ConsistirProdutoDeslocamento(string x)
        {
            Produto pd = new Produto();
            pd.Codigo = x;
            string Retorno = ProdutoDAL.Ler(pd);
            // A non-empty return from ProdutoDAL.Ler is treated as not found.
            if (Retorno != "")
            {
                return "Produto de deslocamento inválido. " + x + Environment.NewLine;
            }
            else if (!pd.Natureza.Equals("M"))
            {
                // Natureza must equal "M" exactly; the comparison is ordinal and case-sensitive.
                return "Produto de deslocamento não é material - inválido. " + x + Environment.NewLine;
            }
            else if (!pd.Estocavel.Equals("S"))
            {
                // Reached only when Natureza is "M".
                return "Produto de deslocamento não é estocável - inválido. " + x + Environment.NewLine;
            }
            return Retorno;
        }

        public static string ConsistirQuantidadeDeslocamento(string x)
        {
            // The lower bound is 0.0001, so a quantity of 0 is rejected while 0.0001 passes. 8 is
            // passed as the precision argument.
            string Retorno = Modelo._Util.Util.ConsistirNum(x, 8, 0.0001M, 999999999M);
            if (Retorno != "") Retorno = "Quantidade de deslocamento inválida. " + x + Environment.NewLine;
            return Retorno;
        }

        /// <summary>
        /// Builds a dropdown of active centers only, labelled "Nome &lt;Codigo&gt;". For example,
        /// Nome "Almoxarifado " and Codigo "AX" give "Almoxarifado &lt;AX&gt;", with value "AX".
        /// </summary>
        public static DataSet GetCombo()
        {
            DataSet Retorno = new DataSet();
            PesquisaDAL.Pesquisar(" select " +
                                  "     (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome, " +
                                  "     rtrim(Codigo) as Codigo " +
                                  "  from CCustos "+
                                  " where Status = 'A' "+
                                  " order by Codigo ",
                                  Retorno);
            return Retorno;
        }

        /// <summary>
        /// Lists every center of one branch, whatever its status, using the same label format as
        /// the parameterless overload.
        /// </summary>
        public static DataSet GetCombo(string filial)
        {
            DataSet Retorno = new DataSet();
            string sql = " select" +
                         "    (trim(Nome) + ' <' + trim(Codigo) + '>') as Nome," +
                         "    trim(Codigo) as Codigo" +
                         "  from CCustos" +
                         "  where ";
            // The branch code is spliced into the SQL text with each single quote doubled, so a
            // value such as O'B becomes 'O''B'. A null filial fails at Trim before any query runs.
            sql += " Filial = '" + filial.Trim().Replace("'", "''") + "'";
            sql += " order by Codigo ";
            PesquisaDAL.Pesquisar(sql, Retorno);
            return Retorno;
        }

        /// <summary>
        /// Lists only centers with Armazenador 'S'. The default "" means no branch filter, so
        /// storing centers of all branches are returned.
        /// </summary>
        public static DataSet GetArmazenadores(string filial = "")
        {
            DataSet Retorno = new DataSet();
            string sql = " select" +
                         "    (rtrim(Nome) + ' <' + rtrim(Codigo) + '>') as Nome," +
                         "    rtrim(Codigo) as Codigo" +
                         "  from CCustos" +
                         "  where Armazenador = 'S' ";
            // The branch filter is added only for a non-empty value, with quotes doubled as in
            // GetCombo.
            if (filial != "") sql += " and Filial = '" + filial.Trim().Replace("'", "''") + "'";
            sql += " order by Codigo ";
            PesquisaDAL.Pesquisar(sql, Retorno);
            return Retorno;
        }

        /// <summary>
        /// Returns a light list for grids: only Codigo, Nome and a translated Armazenador are
        /// filled on each CCusto; the other properties keep their defaults.
        /// </summary>
        public static IList<CCusto> GetTable()
        {
            string select = "";
            IList<CCusto> Retorno = new List<CCusto>();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // 'S' and 'N' become 'Sim' and 'Não'; any other value, NULL included, is
                    // returned as stored.
                    select += @" select
       Codigo,  
       Nome, 
       case
          when Armazenador = 'S' then 'Sim'
          when Armazenador = 'N' then 'Não'
          else Armazenador
       end as Armazenador
  from CCustos ";
                    command.CommandText = select;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CCusto cc = new CCusto();
                            // ConverteParaString is used here instead of ToString().Trim() as in
                            // Ler.
                            cc.Codigo = Modelo._Util.Util.ConverteParaString(reader["Codigo"]);
                            cc.Nome = Modelo._Util.Util.ConverteParaString(reader["Nome"]);
                            cc.Armazenador = Modelo._Util.Util.ConverteParaString(reader["Armazenador"]);
                            Retorno.Add(cc);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("CCustoDAL - Falha na leitura de coleção de c de custos. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Lists every cost center holding a non-zero balance of the given product, with each
        /// center's name.
        /// </summary>
        public static IList<ProdutoCCusto> GetProdutos(string produto)
        {
            string select = "";
            IList<ProdutoCCusto> Retorno = new List<ProdutoCCusto>();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // The comma join keeps only balance rows whose center still exists in CCustos.
                    // Negative balances count as non-zero and are returned.
                    select += @" select
       ProdutosCCustos.CCusto,
       CCustos.Nome as CCustoNome,
       ProdutosCCustos.Saldo
  from ProdutosCCustos, CCustos
 where ProdutosCCustos.Produto = @Produto
   and CCustos.Codigo = ProdutosCCustos.CCusto
   and ProdutosCCustos.Saldo <> 0";
                    command.CommandText = select;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produto));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ProdutoCCusto ccprodu = new ProdutoCCusto();
                            ccprodu.CodCCusto = reader["CCusto"].ToString().Trim();
                            ccprodu.CCustoNome = reader["CCustoNome"].ToString().Trim();
                            // Each ProdutoCCusto gets CodCCusto, CCustoNome and Saldo. The product
                            // code is not set on it.
                            ccprodu.Saldo = decimal.Parse(reader["Saldo"].ToString());
                            Retorno.Add(ccprodu);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("CCustoDAL - Falha na leitura de coleção de c de custos por produto. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// The counterpart of GetProdutos: lists the products with a non-zero balance in one cost
        /// center, with each product's name.
        /// </summary>
        public static IList<ProdutoCCusto> GetSaldos(string ccusto)
        {
            string select = "";
            IList<ProdutoCCusto> Retorno = new List<ProdutoCCusto>();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // The join with Produtos drops balance rows whose product code is not in
                    // Produtos.
                    select = @" select
       ProdutosCCustos.Produto,  
       Produtos.Nome as ProdutoNome, 
       ProdutosCCustos.Saldo
  from ProdutosCCustos, Produtos
 where ProdutosCCustos.CCusto = @CCusto
   and Produtos.Codigo = ProdutosCCustos.Produto
   and ProdutosCCustos.Saldo <> 0";
                    command.CommandText = select;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CCusto", ccusto));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ProdutoCCusto prodcc = new ProdutoCCusto();
                            // Fills CodProduto and ProdutoNome; the cost center is not set,
                            // because every row belongs to the requested one.
                            prodcc.CodProduto = reader["Produto"].ToString().Trim();
                            prodcc.ProdutoNome = reader["ProdutoNome"].ToString().Trim();
                            prodcc.Saldo = decimal.Parse(reader["Saldo"].ToString());
                            Retorno.Add(prodcc);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("CCustoDAL - Falha na leitura de lista de produtos no ccusto. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Lists all centers, active or not, with trimmed text columns, ordered by code.
        /// </summary>
        public static DataSet GetLista()
        {
            DataSet Retorno = new DataSet();
            // Status captions here leave unknown codes unchanged, unlike Ler, which calls them
            // 'Inativo'.
            PesquisaDAL.Pesquisar("select " +
                                          "   rtrim(Codigo) as Codigo, " +
                                          "   rtrim(Nome) as Nome, " +
                                          "   rtrim(Filial) as Filial, " +
                                          "   case " +
                                          "    when Status = 'A' then 'Ativo' " +
                                          "    when Status = 'I' then 'Inativo' " +
                                          "    else Status " +
                                          "   end as Status, " +
                                          "   rtrim(Responsavel) as Responsavel " +
                                          " from CCustos " +
                                          " order by Codigo ",
                                          Retorno);
            return Retorno;
        }

        /// <summary>
        /// Returns three values: [0] the highest code in CCustos, [1] the code on the newest Logg
        /// row for table 'CCusto', and [2] the first code after the given one. A lookup with no row
        /// leaves its entry null.
        /// </summary>
        public static string[] GetProximo(string codigo)
        {
            // Slot 0 always gets a value, because of the coalesce; slots 1 and 2 can stay null.
            string[] Retorno = new string[3];
            string sql = "";
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    connection.Open();
                    // With no cost centers, coalesce turns the NULL max into "", so slot 0 is ""
                    // and not null.
                    sql = " select coalesce(max(CCustos.Codigo), '') as Codigo from CCustos ";
                    command.CommandText = sql;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Retorno[0] = reader["Codigo"].ToString();
                        }
                    }

                    // "Newest" means the highest Logg.Numero among rows whose Tabela is 'CCusto',
                    // whatever the action.
                    sql = " select Logg.Codigo ";
                    sql += " from Logg ";
                    sql += " where Logg.Numero in  ";
                    sql += " (select max(Logg.Numero) from Logg where Tabela = 'CCusto') ";
                    command.CommandText = sql;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Retorno[1] = reader["Codigo"].ToString();
                        }
                    }

                    // Order follows the database's string comparison, not numeric order. For
                    // example, with codes "1", "10" and "2" and input "1", the next code is "10".
                    sql = " select top 1 CCustos.Codigo from CCustos where CCustos.Codigo > @Codigo order by CCustos.Codigo ";
                    command.CommandText = sql;
                    command.Parameters.Clear();
                    // The parameter is set only for this third statement, since the first two take
                    // none.
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo.Trim()));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Retorno[2] = reader["Codigo"].ToString();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("CCustoDAL - Falha na leitura do ccusto seguinte. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Moves every reference from the old cost-center code to the new one across the listed
        /// tables in one transaction. When excluir is true, it then deletes the old center. The new
        /// code must already exist.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            // Existe is called with nova as given, while the updates below store it upper-cased
            // and trimmed.
            if (!Existe(nova))
            {
                throw new System.Exception("CCustoDAL - Novo ccusto inválido");
            }
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    command.Connection = connection;
                    // Every update and the optional delete share this transaction; nothing is
                    // committed until all of them have run.
                    SqlTransaction transaction = connection.BeginTransaction();
                    command.Transaction = transaction;
                    try
                    {
                        // The new code is stored upper-cased and trimmed; the old code is only
                        // trimmed before matching.
                        command.CommandText = "update ProdutosCCustos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        // Each update clears and sets both parameters again, even though the
                        // values stay the same.
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update CaixaLancamentos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update ComprasSolicitacoes set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update ContRateiosCCustos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update MV set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update MVInternos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PatBens set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PatBensHistDepreciacoes set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PcpEngenhariasFases set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PcpEngenhariasInsumos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PcpEquipamentos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PcpOSFases set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PcpOSInsumos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update Pedidos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update PedidosInternos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update Contas set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update WmsEnderecos set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        command.CommandText = "update WmsCCDocas set CCusto = @Nova where CCusto = @Antiga ";
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        command.ExecuteNonQuery();

                        // The delete comes after all the updates, so none of the listed tables
                        // still refers to the old code when its row is removed.
                        if (excluir)
                        {
                            // Only "@Antiga" is used by this statement.
                            command.CommandText = "delete from CCustos where Codigo = @Antiga ";
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                            command.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                            command.ExecuteNonQuery();
                        }
                        // Commit is reached only if every statement succeeded. When one throws,
                        // the catch rethrows and disposing the connection discards the uncommitted
                        // changes.
                        transaction.Commit();
                    }
                    catch (System.Exception ex)
                    {
                        throw new System.Exception("CCustoDAL - Falha na alteração global de CCusto. \n" + ex.Message);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns a product's balance in one cost center. It sums matching rows, so a missing row
        /// gives 0 rather than an error.
        /// </summary>
        public static decimal GetSaldo(string ccusto, string produto)
        {
            decimal Retorno;
            Retorno = 0;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    // coalesce(sum(Saldo), 0) turns "no rows" into 0. The sum also covers more
                    // than one matching row.
                    command.CommandText = "select coalesce(sum(Saldo), 0) from ProdutosCCustos where CCusto = @CCusto and Produto = @Produto ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CCusto", ccusto));
                    command.Parameters.Add(new SqlParameter("@Produto", produto));
                    // The unboxing cast assumes the scalar comes back as a decimal.
                    Retorno = (decimal)command.ExecuteScalar();
                }
                catch (System.Exception ex)
                {
                    throw new System.Exception("CCustoDAL - Falha em apropriar o saldo do produto no c de custo. \n" + ex.Message);
                }
                return Retorno;
            }
        }

        /// <summary>
        /// Transfers a quantity of one product from the origin center to the destination center.
        /// Both changes share one transaction, so either both balances change or neither does.
        /// </summary>
        public static void Deslocamento(WCCDeslocamento deslocamento)
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Transaction = transaction;
                        // Credits the destination first. For example, a transfer of 5 adds 5 to
                        // the destination.
                        Deslocamento(deslocamento.Destino.Codigo, deslocamento.Produto.Codigo, deslocamento.Quantidade, command);
                        // Then debits the origin by the negated quantity, in the example -5. A
                        // failure here rolls back the credit as well, because Commit is never
                        // reached.
                        Deslocamento(deslocamento.Origem.Codigo, deslocamento.Produto.Codigo, decimal.Negate(deslocamento.Quantidade), command);
                        // Commit runs only if both calls returned. Leaving the using block without
                        // a commit ends the transaction without saving.
                        transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a signed quantity to the balance row for (product, center), creating a zero row
        /// first if none exists. It runs on the caller's command, so it joins the caller's
        /// connection and transaction and never commits by itself.
        /// </summary>
        public static void Deslocamento(string ccusto, string produto, decimal quantidade, SqlCommand command)
        {
            decimal Saldo;
            Saldo = 0;
            try
            {
                // Reads the current balance only to learn whether the row exists. The value
                // written is computed in SQL below.
                string select = "select top 1 " +
                                "      Saldo  " +
                                " from ProdutosCCustos " +
                                "where Produto = @Produto " +
                                "  and CCusto = @CCusto ";
                command.CommandText = select;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produto.Trim()));
                command.Parameters.Add(new SqlParameter("@CCusto", ccusto.Trim()));
                bool encontrou = false;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        encontrou = true;
                        Saldo = decimal.Parse(reader["Saldo"].ToString());
                    }
                }
                // Without this insert the update below would match no row and the quantity would
                // be lost without any error.
                if (!encontrou)
                {
                    // Cria o saldo zerado para depois atualizar
                    Saldo = 0;
                    // The new row starts at zero, so a first entry of 4 leaves a balance of
                    // exactly 4 after the update.
                    select = "insert into ProdutosCCustos ( " +
                             "  Produto, " +
                             "  CCusto, " +
                             "  Saldo " +
                             ") values ( " +
                             "  @Produto, " +
                             "  @CCusto, " +
                             "  '0' " +
                             ") ";
                    command.CommandText = select;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Produto", produto.Trim()));
                    command.Parameters.Add(new SqlParameter("@CCusto", ccusto.Trim()));
                    command.ExecuteNonQuery();
                }
                // The new balance is worked out in SQL with Saldo = Saldo + @Quantidade on a single
                // row. Example: read 10, quantidade -3, so 7 is written.
                Saldo = Saldo + quantidade;
                // update top (1) changes at most one row, matching the single row the read above
                // looked for.
                select = "update top (1) ProdutosCCustos set " +
                         "      Saldo = Saldo + @Quantidade " +
                         "where Produto = @Produto " +
                         "  and CCusto = @CCusto ";
                command.CommandText = select;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", produto.Trim()));
                command.Parameters.Add(new SqlParameter("@CCusto", ccusto.Trim()));
                command.Parameters.Add(new SqlParameter("@Quantidade", quantidade));
                command.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("CCustoDAL - Falha no deslocamento por c custo. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Applies a movement's material items to the balances of its cost center in a transaction
        /// of its own. Fato starting with "E" adds each item's QuantidadeReal, "S" subtracts it,
        /// and any other Fato changes nothing.
        /// </summary>
        public static void Deslocamento(Modelo.Cadastro.MV mv)
        {
            // A movement with TipoNota "S" is skipped whole, before any connection is opened.
            if (mv.TipoNota.Equals("S")) return;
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
                            // All items share the one command and transaction, so a failure on any
                            // item undoes the items already applied.
                            foreach (MVItem item in mv.Itens)
                            {
                                // Only products with Natureza "M" change a balance; the rest are
                                // skipped.
                                if (item.Produto.Natureza.Equals("M"))
                                {
                                    // For example, a Fato starting with "E" with items of 2 and 3
                                    // units adds 2 and 3. Starting with "S" it subtracts them.
                                    if (mv.Fato.StartsWith("E"))
                                    {
                                        Deslocamento(mv.CodCCusto, item.Produto.Codigo, item.QuantidadeReal, command);
                                    }
                                    if (mv.Fato.StartsWith("S"))
                                    {
                                        Deslocamento(mv.CodCCusto, item.Produto.Codigo, decimal.Negate(item.QuantidadeReal), command);
                                    }
                                }
                            }
                            // Commit runs after the whole loop, so the movement is applied either
                            // entirely or not at all.
                            transaction.Commit();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("CCustoDAL - Falha no deslocamento transacional por movomentação. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Same rules as the overload above, but on the caller's command. It joins the caller's
        /// transaction and leaves the commit to the caller.
        /// </summary>
        public static void Deslocamento(Modelo.Cadastro.MV mv, SqlCommand command)
        {
            try
            {
                // The TipoNota check sits inside the try here, but it returns before any statement
                // runs, just as in the other overload.
                if (mv.TipoNota.Equals("S")) return;
                foreach (MVItem item in mv.Itens)
                {
                    if (item.Produto.Natureza.Equals("M"))
                    {
                        if (mv.Fato.StartsWith("E"))
                        {
                            Deslocamento(mv.CodCCusto, item.Produto.Codigo, item.QuantidadeReal, command);
                        }
                        if (mv.Fato.StartsWith("S"))
                        {
                            Deslocamento(mv.CodCCusto, item.Produto.Codigo, decimal.Negate(item.QuantidadeReal), command);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("CCustoDAL - Falha no deslocamento transacional por movomentação. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Lists the stock of the address's cost center (its CodCCusto) that is still free to
        /// distribute; each suggested move enters that center. That is the balance
        /// minus the quantities already held in open maps (Status 'A' with flow NV, CC, SP or AR)
        /// for the same product and center. Example: Saldo 10 with 4 in open maps gives 6. Only
        /// rows with a free amount above zero and products with Lote = 'N' are returned, ordered by
        /// product code and then by free amount.
        /// </summary>
        public static System.Collections.Generic.List<WMSMV> Distribuicao(WMSEndereco endereco)
        {
            string sql = "";
            System.Collections.Generic.List<WMSMV> Retorno = new System.Collections.Generic.List<WMSMV>();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    try
                    {
                        // The free amount is computed twice, once for the output column and once
                        // in the where clause, because a select-list alias cannot be used in
                        // WHERE.
                        sql = " select " +
                              "    ProdutosCCustos.CCusto, " +
                              "    Produtos.Codigo, " +
                              "    Produtos.Nome,  " +
                              "    ProdutosCCustos.Saldo - " +
                              "	  (select coalesce(sum(WMSmapasItens.Quantidade), 0) " +
                              "       from WMSMapasItens, WMSMapas  " +
                              "      where WMSMapas.Status =  'A'  " +
                              "        and WMSMapas.Numero = WMSMapasItens.Mapa " +
                              "		and WMSMapas.Fluxo in ('NV','CC','SP', 'AR') " +
                              "        and WMSMapasItens.Produto = Produtos.Codigo " +
                              "        and WMSMapas.CCusto = ProdutosCCustos.CCusto " +
                              "     )  as Saldo " +
                              "  from ProdutosCCustos, Produtos " +
                              " where ProdutosCCustos.CCusto = @CCusto " +
                              "   and ProdutosCCustos.Saldo - " +
                              "	     (select coalesce(sum(WMSmapasItens.Quantidade), 0) " +
                              "          from WMSMapasItens, WMSMapas  " +
                              "         where WMSMapas.Status =  'A'  " +
                              "           and WMSMapas.Numero = WMSMapasItens.Mapa " +
                              "		   and WMSMapas.Fluxo in ('NV','CC','SP', 'AR') " +
                              "           and WMSMapasItens.Produto = Produtos.Codigo " +
                              "           and WMSMapas.CCusto = ProdutosCCustos.CCusto " +
                              "        )  > 0 " +
                              "  and Produtos.Codigo = ProdutosCCustos.Produto " +
                              "  and Produtos.Lote   = 'N' " +
                              " order by 2, 4 ";
                        // "order by 2, 4" is positional: column 2 is Produtos.Codigo and column 4
                        // is the computed Saldo, so reordering the select list changes the sort.
                        command.CommandText = sql;
                        command.Parameters.Clear();
                        // The center comes from the address, trimmed; the address code itself is
                        // used only on the results.
                        command.Parameters.Add(new SqlParameter("@CCusto", endereco.CodCCusto.Trim()));
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                WMSMV itemMV = new WMSMV();
                                // Each suggestion is stamped with the local time at which it was
                                // read.
                                itemMV.Data = DateTime.Now;
                                itemMV.EnderecoSaida.Codigo = endereco.Codigo;
                                // The given address is set as the exit address, and the row's
                                // center, always the requested one, as the center of the entry
                                // address. The quantity is the full free amount.
                                itemMV.EnderecoEntrada.CodCCusto = reader["CCusto"].ToString();
                                itemMV.Produto.Codigo = reader["Codigo"].ToString();
                                itemMV.Produto.Nome = reader["Nome"].ToString();
                                itemMV.Quantidade = decimal.Parse(reader["Saldo"].ToString());
                                Retorno.Add(itemMV);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        throw new System.Exception("CCustoDAL - Falha na captura para distribuição de estoque por C de Custo. \n" + ex.Message);
                    }
                    return Retorno;
                }
            }
        }
    }
}

/*
 * Reads, validates, inserts, updates and deletes rows of the Carteiras table, and supplies wallet
 * lists for selection controls. Each database method opens its own SqlConnection from
 * RegraNegocio.Conexao, so calls share no connection; the global Alterar overload is the one place
 * that uses a transaction. Incluir and Alterar run Consistir first, then Existe, then the
 * PermissaoDAL check, and only then write the row and add an entry through LoggDAL; Excluir skips
 * field validation but keeps the existence and permission steps. The Consistir helpers each return
 * "" when a field passes, or one line of message text ending in a newline, and Consistir joins
 * those lines. Database failures are rethrown as a plain Exception whose message starts with
 * "CarteiraDAL -".
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.Cadastro
{
    /// <summary>
    /// Has only static members and holds no state of its own, so every call reads
    /// RegraNegocio.Conexao and Comum.RegraSeguranca at the moment it runs.
    /// </summary>
    public class CarteiraDAL
    {
        /// <summary>
        /// Fills the passed Carteira in place from the row whose Codigo equals carteira.Codigo. It
        /// returns "" when the row is found and "Não existe a carteira" when it is not; in that
        /// case no property is assigned and the object is left as it was. Only SqlException is
        /// wrapped, and conn.Open runs before the try, so a failure to connect is not wrapped.
        /// </summary>
        public static string Ler(Carteira carteira)
        {
            var erro = "";
            // The using block disposes the connection on every exit path, including the early
            // return for a missing wallet.
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    var instrucaoSQL = "";
                    instrucaoSQL += " select top 1 ";
                    instrucaoSQL += " Codigo, ";
                    instrucaoSQL += " Nome, ";
                    instrucaoSQL += " NomeReduzido, ";
                    instrucaoSQL += " CNPJ, ";
                    instrucaoSQL += " InscEst, ";
                    instrucaoSQL += " TipoDoc, ";
                    instrucaoSQL += " Doc,  ";
                    instrucaoSQL += " Endereco, ";
                    instrucaoSQL += " Bairro, ";
                    instrucaoSQL += " Cidade, ";
                    instrucaoSQL += " CEP, ";
                    instrucaoSQL += " Estado,  ";
                    instrucaoSQL += " Pais, ";
                    instrucaoSQL += " Pessoa, ";
                    // The CASE columns turn one-letter codes into display labels. Any Pessoa other
                    // than 'F', NULL included, becomes 'Jurídica'. Any Tipo outside C, T, B, R, X
                    // and A becomes 'SPC', so an unexpected letter still gets a label instead of
                    // NULL.
                    instrucaoSQL += " case";
                    instrucaoSQL += "   when Pessoa = 'F' then 'Física'";
                    instrucaoSQL += " else  'Jurídica' ";
                    instrucaoSQL += " end as PessoaNome, ";
                    instrucaoSQL += " Status as Status, ";
                    instrucaoSQL += " case";
                    instrucaoSQL += "   when Status = 'A' then 'Ativo'";
                    instrucaoSQL += "   else 'Inativo' ";
                    instrucaoSQL += " end as StatusNome, ";
                    instrucaoSQL += " Tipo, ";
                    instrucaoSQL += " case";
                    instrucaoSQL += "   when Tipo = 'C' then 'Carteira' ";
                    instrucaoSQL += "   when Tipo = 'T' then 'Tesouraria' ";
                    instrucaoSQL += "   when Tipo = 'B' then 'Banco' ";
                    instrucaoSQL += "   when Tipo = 'R' then 'Cobrador' ";
                    instrucaoSQL += "   when Tipo = 'X' then 'Caixa' ";
                    instrucaoSQL += "   when Tipo = 'A' then 'Advogado' ";
                    instrucaoSQL += "   else 'SPC' ";
                    instrucaoSQL += " end as TipoNome, ";
                    instrucaoSQL += " Telefone, ";
                    instrucaoSQL += " Celular, ";
                    instrucaoSQL += " Fax, ";
                    instrucaoSQL += " EMail, ";
                    instrucaoSQL += " ModeloDefault, ";
                    instrucaoSQL += " CodigoMunicipio ";
                    instrucaoSQL += "   from Carteiras ";
                    instrucaoSQL += "  where Codigo = @Codigo ";
                    cmd.CommandText = instrucaoSQL;
                    // The code is sent as a parameter rather than pasted into the SQL text, so
                    // quotes in a code cannot change the statement.
                    cmd.Parameters.Add(new SqlParameter("@Codigo", carteira.Codigo));
                    // Because of top 1, the loop body runs at most once; the flag only records
                    // whether that single row existed.
                    var maisRegistros = false;
                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            maisRegistros = true;
                            // Every column goes through Util.ConverteParaString before it is
                            // assigned. carteira.Endereco must already be a non-null object,
                            // because its members are set directly; if it is null, the first
                            // address assignment throws NullReferenceException.
                            carteira.Codigo = Util.ConverteParaString(dr["Codigo"]);
                            carteira.Nome = Util.ConverteParaString(dr["Nome"]);
                            carteira.NomeReduzido = Util.ConverteParaString(dr["NomeReduzido"]);
                            carteira.CNPJ = Util.ConverteParaString(dr["CNPJ"]);
                            carteira.InscEst = Util.ConverteParaString(dr["InscEst"]);
                            carteira.Doc = Util.ConverteParaString(dr["Doc"]);
                            carteira.TipoDoc = Util.ConverteParaString(dr["TipoDoc"]);
                            carteira.Endereco.Logradouro = Util.ConverteParaString(dr["Endereco"]);
                            carteira.Endereco.Bairro = Util.ConverteParaString(dr["Bairro"]);
                            carteira.Endereco.Cidade = Util.ConverteParaString(dr["Cidade"]);
                            carteira.Endereco.CEP = Util.ConverteParaString(dr["CEP"]);
                            carteira.Endereco.Estado = Util.ConverteParaString(dr["Estado"]);
                            carteira.Endereco.Pais = Util.ConverteParaString(dr["Pais"]);
                            carteira.Pessoa = Util.ConverteParaString(dr["Pessoa"]);
                            carteira.PessoaNome = Util.ConverteParaString(dr["PessoaNome"]);
                            carteira.Status = Util.ConverteParaString(dr["Status"]);
                            carteira.StatusNome = Util.ConverteParaString(dr["StatusNome"]);
                            carteira.Tipo = Util.ConverteParaString(dr["Tipo"]);
                            carteira.TipoNome = Util.ConverteParaString(dr["TipoNome"]);
                            carteira.Endereco.Telefone = Util.ConverteParaString(dr["Telefone"]);
                            carteira.CodModelo = Util.ConverteParaString(dr["ModeloDefault"]);
                            carteira.Endereco.CodigoMunicipio = Util.ConverteParaString(dr["CodigoMunicipio"]);
                        }
                    }
                    // A missing row is reported through the return value, not an exception, so
                    // callers must check for a non-empty string.
                    if (!maisRegistros)
                    {
                        return "Não existe a carteira";
                    }
                }
                catch (SqlException ex)
                {
                    throw new Exception("CarteiraDAL - Falha na leitura de carteira. \n" + ex.Message);
                }
                return erro;
            }
        }

        /// <summary>
        /// Returns true when at least one Carteiras row has exactly this Codigo. Failures while
        /// running the query are wrapped in an Exception; a failure in conn.Open happens before the
        /// try and reaches the caller unwrapped.
        /// </summary>
        public static bool Existe(string codigo)
        {
            var existe = true;
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    cmd.CommandText = "select count(*) from Carteiras where Codigo = @Codigo ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // count(*) comes back from SQL Server as an int, so the direct cast works. For
                    // example, zero matching rows set existe to false, while one or two rows leave
                    // it true.
                    var temp = (int)cmd.ExecuteScalar();
                    if (temp == 0)
                    {
                        existe = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("CarteiraDAL - Falha na consistência de carteira. \n" + ex.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// The order of checks matters. Field validation runs first, so a malformed code is
        /// reported before any database round trip. Then Existe rejects a duplicate, then the
        /// "Tabelas"/"INCL" permission is checked, and only after all three does the insert run.
        /// Each failure throws, so a call that returns always returns "".
        /// </summary>
        public static string Incluir(Carteira carteira)
        {
            var errosValidacao = Consistir(carteira);
            // Consistir returns the joined messages of every failing field, so the exception lists
            // all problems at once. For example, a bad Nome and a bad CEP give two lines after
            // "Erros detectados.".
            if (!errosValidacao.Equals(""))
            {
                throw new Exception("CarteiraDAL - Erros detectados.\n" + errosValidacao);
            }
            if (Existe(carteira.Codigo))
            {
                throw new Exception("CarteiraDAL - Já existe a carteira.");
            }
            // Permission is asked for the area "Tabelas" with the operation code "INCL". Alterar
            // and Excluir use "ALTE" and "EXCL", the same codes that are later handed to LoggDAL.
            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "INCL"))
            {
                throw new Exception("CarteiraDAL - Operação negada.");
            }
            // Unlike Ler, Open happens inside the try here, so connection failures also get the
            // inclusion-failure wrapper.
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                // The using declaration disposes the command when the enclosing block ends, before
                // the connection is disposed.
                using var cmd = conn.CreateCommand();
                try
                {
                    conn.Open();
                    var instrucaoSQL = "";
                    instrucaoSQL += " insert into Carteiras ( ";
                    instrucaoSQL += " Codigo, ";
                    instrucaoSQL += " Nome,  ";
                    instrucaoSQL += " NomeReduzido, ";
                    instrucaoSQL += " CNPJ,  ";
                    instrucaoSQL += " InscEst, ";
                    instrucaoSQL += " TipoDoc, ";
                    instrucaoSQL += " Doc,  ";
                    instrucaoSQL += " Endereco, ";
                    instrucaoSQL += " Bairro, ";
                    instrucaoSQL += " Cidade, ";
                    instrucaoSQL += " CEP, ";
                    instrucaoSQL += " Estado, ";
                    instrucaoSQL += " Pais, ";
                    instrucaoSQL += " Pessoa, ";
                    instrucaoSQL += " Status, ";
                    instrucaoSQL += " Tipo, ";
                    instrucaoSQL += " Telefone, ";
                    instrucaoSQL += " Celular, ";
                    instrucaoSQL += " Fax, ";
                    instrucaoSQL += " EMail, ";
                    instrucaoSQL += " ModeloDefault, ";
                    instrucaoSQL += " CodigoMunicipio ";
                    instrucaoSQL += " ) Values ( ";
                    instrucaoSQL += " @Codigo, ";
                    instrucaoSQL += " @Nome, ";
                    instrucaoSQL += " @NomeReduzido, ";
                    instrucaoSQL += " @CNPJ, ";
                    instrucaoSQL += " @InscEst, ";
                    instrucaoSQL += " @TipoDoc, ";
                    instrucaoSQL += " @Doc, ";
                    instrucaoSQL += " @Endereco, ";
                    instrucaoSQL += " @Bairro, ";
                    instrucaoSQL += " @Cidade, ";
                    instrucaoSQL += " @CEP, ";
                    instrucaoSQL += " @Estado, ";
                    instrucaoSQL += " @Pais, ";
                    instrucaoSQL += " @Pessoa, ";
                    instrucaoSQL += " @Status, ";
                    instrucaoSQL += " @Tipo,  ";
                    instrucaoSQL += " @Telefone, ";
                    // Celular, Fax and EMail are written as literal empty strings; no Carteira
                    // property feeds these three columns.
                    instrucaoSQL += " '', ";
                    instrucaoSQL += " '', ";
                    instrucaoSQL += " '', ";
                    instrucaoSQL += " @ModeloDefault,  ";
                    instrucaoSQL += " @CodigoMunicipio ";
                    instrucaoSQL += " ) ";
                    cmd.CommandText = instrucaoSQL;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", carteira.Codigo));
                    cmd.Parameters.Add(new SqlParameter("@Nome", carteira.Nome));
                    cmd.Parameters.Add(new SqlParameter("@NomeReduzido", carteira.NomeReduzido));
                    cmd.Parameters.Add(new SqlParameter("@CNPJ", carteira.CNPJ));
                    cmd.Parameters.Add(new SqlParameter("@InscEst", carteira.InscEst));
                    cmd.Parameters.Add(new SqlParameter("@TipoDoc", carteira.TipoDoc));
                    cmd.Parameters.Add(new SqlParameter("@Doc", carteira.Doc));
                    cmd.Parameters.Add(new SqlParameter("@Endereco", carteira.Endereco.Logradouro));
                    cmd.Parameters.Add(new SqlParameter("@Bairro", carteira.Endereco.Bairro));
                    cmd.Parameters.Add(new SqlParameter("@Cidade", carteira.Endereco.Cidade));
                    cmd.Parameters.Add(new SqlParameter("@CEP", carteira.Endereco.CEP));
                    cmd.Parameters.Add(new SqlParameter("@Estado", carteira.Endereco.Estado));
                    cmd.Parameters.Add(new SqlParameter("@Pais", carteira.Endereco.Pais));
                    cmd.Parameters.Add(new SqlParameter("@Pessoa", carteira.Pessoa));
                    cmd.Parameters.Add(new SqlParameter("@Status", carteira.Status));
                    cmd.Parameters.Add(new SqlParameter("@Tipo", carteira.Tipo));
                    cmd.Parameters.Add(new SqlParameter("@Telefone", carteira.Endereco.Telefone));
                    cmd.Parameters.Add(new SqlParameter("@ModeloDefault", carteira.CodModelo));
                    cmd.Parameters.Add(new SqlParameter("@CodigoMunicipio", carteira.Endereco.CodigoMunicipio));
                    // The log entry is written only after the insert has succeeded. If
                    // LoggDAL.Incluir throws, the inserted row stays, and the error surfaces with
                    // the inclusion-failure message.
                    cmd.ExecuteNonQuery();
                    LoggDAL.Incluir("Carteira", carteira.Codigo, "INCL", "");
                }
                catch (Exception ex)
                {
                    throw new Exception("CarteiraDAL - Falha na inclusão de carteira. \n" + ex.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// Follows the same sequence as Incluir, but requires the code to already exist and checks
        /// the "ALTE" permission. Codigo appears only in the WHERE clause, so this method never
        /// changes a wallet's code; the string overload further down moves references from one code
        /// to another.
        /// </summary>
        public static string Alterar(Carteira carteira)
        {
            var errosValidacao = Consistir(carteira);
            if (!errosValidacao.Equals(""))
            {
                throw new Exception("CarteiraDAL - Erros detectados.\n" + errosValidacao);
            }
            if (!Existe(carteira.Codigo))
            {
                throw new Exception("CarteiraDAL - Não existe a carteira.");
            }
            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "ALTE"))
            {
                throw new Exception("CarteiraDAL - Operação negada.");
            }
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using var cmd = conn.CreateCommand();
                try
                {
                    conn.Open();
                    var instrucaoSQL = "";
                    instrucaoSQL += " update Carteiras set ";
                    instrucaoSQL += " Nome = @Nome, ";
                    instrucaoSQL += " NomeReduzido = @NomeReduzido, ";
                    instrucaoSQL += " CNPJ = @CNPJ, ";
                    instrucaoSQL += " InscEst = @InscEst, ";
                    instrucaoSQL += " TipoDoc = @TipoDoc, ";
                    instrucaoSQL += " Doc = @Doc, ";
                    instrucaoSQL += " Endereco = @Endereco, ";
                    instrucaoSQL += " Bairro = @Bairro, ";
                    instrucaoSQL += " Cidade = @Cidade, ";
                    instrucaoSQL += " CEP = @CEP, ";
                    instrucaoSQL += " Estado = @Estado, ";
                    instrucaoSQL += " Pais = @Pais, ";
                    instrucaoSQL += " Pessoa = @Pessoa, ";
                    instrucaoSQL += " Status = @Status, ";
                    instrucaoSQL += " Tipo = @Tipo, ";
                    instrucaoSQL += " Telefone = @Telefone, ";
                    // Fax, Celular and EMail are reset to empty strings on every update, whatever
                    // they held before.
                    instrucaoSQL += " Fax = @Fax, ";
                    instrucaoSQL += " Celular = @Celular, ";
                    instrucaoSQL += " EMail = @EMail, ";
                    instrucaoSQL += " CodigoMunicipio = @CodigoMunicipio, ";
                    instrucaoSQL += " ModeloDefault = @ModeloDefault ";
                    instrucaoSQL += " where Codigo = @Codigo ";
                    cmd.CommandText = instrucaoSQL;
                    cmd.Connection = conn;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Codigo", carteira.Codigo));
                    cmd.Parameters.Add(new SqlParameter("@Nome", carteira.Nome));
                    cmd.Parameters.Add(new SqlParameter("@NomeReduzido", carteira.NomeReduzido));
                    cmd.Parameters.Add(new SqlParameter("@CNPJ", carteira.CNPJ));
                    cmd.Parameters.Add(new SqlParameter("@InscEst", carteira.InscEst));
                    cmd.Parameters.Add(new SqlParameter("@TipoDoc", carteira.TipoDoc));
                    cmd.Parameters.Add(new SqlParameter("@Doc", carteira.Doc));
                    cmd.Parameters.Add(new SqlParameter("@Endereco", carteira.Endereco.Logradouro));
                    cmd.Parameters.Add(new SqlParameter("@Bairro", carteira.Endereco.Bairro));
                    cmd.Parameters.Add(new SqlParameter("@Cidade", carteira.Endereco.Cidade));
                    cmd.Parameters.Add(new SqlParameter("@CEP", carteira.Endereco.CEP));
                    cmd.Parameters.Add(new SqlParameter("@Estado", carteira.Endereco.Estado));
                    cmd.Parameters.Add(new SqlParameter("@Pais", carteira.Endereco.Pais));
                    cmd.Parameters.Add(new SqlParameter("@Pessoa", carteira.Pessoa));
                    cmd.Parameters.Add(new SqlParameter("@Status", carteira.Status));
                    cmd.Parameters.Add(new SqlParameter("@Tipo", carteira.Tipo));
                    cmd.Parameters.Add(new SqlParameter("@Telefone", carteira.Endereco.Telefone));
                    cmd.Parameters.Add(new SqlParameter("@Fax", ""));
                    cmd.Parameters.Add(new SqlParameter("@Celular", ""));
                    cmd.Parameters.Add(new SqlParameter("@EMail", ""));
                    cmd.Parameters.Add(new SqlParameter("@ModeloDefault", carteira.CodModelo));
                    cmd.Parameters.Add(new SqlParameter("@CodigoMunicipio", carteira.Endereco.CodigoMunicipio));
                    cmd.ExecuteNonQuery();
                    // As in Incluir, the log call comes after the update has run, and any
                    // exception from it is reported as an alteration failure.
                    LoggDAL.Incluir("Carteira", carteira.Codigo, "ALTE", "");
                }
                catch (Exception ex)
                {
                    throw new Exception("CarteiraDAL - Falha na alteração de carteira. \n" + ex.Message);
                }
                // errosValidacao must be "" here, because any non-empty value was thrown at the
                // start of the method.
                return errosValidacao;
            }
        }

        /// <summary>
        /// Deletes by code after the existence check and the "EXCL" permission check; no field
        /// validation runs. Only the Carteiras row is deleted. Rows in the other tables that hold
        /// this code are untouched; the global Alterar with excluir true moves those references
        /// before deleting.
        /// </summary>
        public static string Excluir(string codCarteira)
        {
            var retorno = "";
            if (!Existe(codCarteira))
            {
                throw new Exception("CarteiraDAL - Não existe a carteira.");
            }
            if (!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "EXCL"))
            {
                throw new Exception("CarteiraDAL - Operação negada.");
            }
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using var cmd = conn.CreateCommand();
                try
                {
                    conn.Open();
                    cmd.CommandText = " delete from Carteiras where Codigo = @Codigo ";
                    cmd.Parameters.Add(new SqlParameter("@Codigo", codCarteira));
                    cmd.ExecuteNonQuery();
                    LoggDAL.Incluir("Carteira", codCarteira, "EXCL", "");
                }
                catch (Exception ex)
                {
                    retorno = "Falha";
                    throw new Exception("CarteiraDAL - Falha na exclusão de carteira. \n" + ex.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Runs each field check in a fixed order and concatenates the results, so an empty return
        /// means every check passed. Exceptions thrown inside the helpers are rewrapped here. For
        /// example, a null InscEst makes Trim throw in ConsistirInscricao, and the caller sees
        /// "Falha na consistência de carteira".
        /// </summary>
        public static string Consistir(Carteira carteira)
        {
            var erro = "";
            try
            {
                erro += ConsistirCodigo(carteira.Codigo);
                erro += ConsistirNome(carteira.Nome);
                erro += ConsistirNomeReduzido(carteira.NomeReduzido);
                erro += ConsistirPessoa(carteira.Pessoa);
                erro += ConsistirStatus(carteira.Status);
                erro += ConsistirTipo(carteira.Tipo);
                // Whether an inscription is valid depends on the state, so Endereco.Estado is
                // passed along. The state is also checked on its own below, so an invalid state
                // can produce both messages.
                erro += ConsistirInscricao(carteira.InscEst, carteira.Endereco.Estado);
                erro += ConsistirTipoDoc(carteira.TipoDoc);
                erro += ConsistirDoc(carteira.Doc);
                erro += ConsistirEndereco(carteira.Endereco.Logradouro);
                erro += ConsistirBairro(carteira.Endereco.Bairro);
                erro += ConsistirCidade(carteira.Endereco.Cidade);
                erro += ConsistirCEP(carteira.Endereco.CEP);
                erro += ConsistirEstado(carteira.Endereco.Estado);
                erro += ConsistirMunicipio(carteira.Endereco.CodigoMunicipio);
                erro += ConsistirTelefone(carteira.Endereco.Telefone);
                erro += ConsistirModelo(carteira.CodModelo);
            }
            catch (Exception ex)
            {
                throw new Exception("CarteiraDAL - Falha na consistência de carteira. \n" + ex.Message);
            }
            return erro;
        }

        /// <summary>
        /// The code passes only when Util.ConsistirAlfa returns "" for a limit of 16. The rejected
        /// value is echoed in the message so that the joined text shows which input failed.
        /// </summary>
        public static string ConsistirCodigo(string codigo)
        {
            var erro = "";
            if (Util.ConsistirAlfa(codigo, 16) != "")
            {
                erro = "Código inválido.. " + codigo + Environment.NewLine;
            }
            return erro;
        }

        /// <summary>
        /// The number passed to Util.ConsistirAlfa is the limit for the field: 40 for the name and
        /// 15 for the short name below.
        /// </summary>
        public static string ConsistirNome(string nome)
        {
            var erro = "";
            if (!Util.ConsistirAlfa(nome, 40).Equals(""))
                erro = "Nome inválido " + nome + Environment.NewLine;
            return erro;
        }

        public static string ConsistirNomeReduzido(string nomeReduzido)
        {
            var erro = "";
            if (!Util.ConsistirAlfa(nomeReduzido, 15).Equals(""))
                erro = "Nome reduzido inválido " + nomeReduzido + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// The accepted values come from Carteira.Pessoas through Util.ConsistirFaixa; any
        /// non-empty result from that call counts as a failure.
        /// </summary>
        public static string ConsistirPessoa(string pessoa)
        {
            var erro = "";
            if (Util.ConsistirFaixa(pessoa, Carteira.Pessoas) != "")
                erro = "Espécie de pessoa inválida " + pessoa + Environment.NewLine;
            return erro;
        }

        public static string ConsistirStatus(string status)
        {
            var erro = "";
            if (Util.ConsistirFaixa(status, Carteira.Statuss) != "")
                erro = "Status inválido " + status + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Tipo is checked against Carteira.Tipos. Ler's CASE names C, T, B, R, X and A and labels
        /// every other value 'SPC'.
        /// </summary>
        public static string ConsistirTipo(string tipo)
        {
            var erro = "";
            if (Util.ConsistirFaixa(tipo, Carteira.Tipos) != "")
                erro = "Tipo inválido " + tipo + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// An empty CNPJ is accepted without checking; any other value is accepted only if
        /// Util.IsCnpj returns true. A null argument throws at the Equals call.
        /// </summary>
        public static string ConsistirCNPJ(string cnpj)
        {
            var erro = "";
            if (!cnpj.Equals(""))
            {
                if (!Util.IsCnpj(cnpj))
                {
                    erro = "CNPJ inválido " + cnpj + Environment.NewLine;
                }
            }
            return erro;
        }

        /// <summary>
        /// A blank value, or "ISENTO" in any case and with any surrounding spaces, is accepted
        /// without further checking. For example, " isento " trims and uppercases to "ISENTO" and
        /// passes. Any other value goes to Util.IsInscricao untrimmed, together with the state.
        /// </summary>
        public static string ConsistirInscricao(string insc, string estado)
        {
            var erro = "";
            if (!insc.Trim().Equals(""))
            {
                if (!insc.Trim().ToUpper().Equals("ISENTO"))
                {
                    if (!Util.IsInscricao(insc, estado))
                    {
                        erro = "Inscrição inválida " + insc + Environment.NewLine;
                    }
                }
            }
            return erro;
        }

        /// <summary>
        /// Uses Util.ConsistirAlfaBranco with a limit of 100; any non-empty result rejects the
        /// address.
        /// </summary>
        public static string ConsistirEMail(string email)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(email, 100).Equals(""))
                erro = "EMail inválido " + email + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// The document-type code is limited to 3 through Util.ConsistirAlfaBranco, and the
        /// document number below to 14.
        /// </summary>
        public static string ConsistirTipoDoc(string tipoDoc)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(tipoDoc, 3).Equals(""))
                erro = "Tipo de documento inválido " + tipoDoc + Environment.NewLine;
            return erro;
        }

        public static string ConsistirDoc(string doc)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(doc, 14).Equals(""))
                erro = "Documento inválido " + doc + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// The address fields use Util.ConsistirAlfaBranco with limits of 40 for the street, 35 for
        /// the district and the city, and 10 for the CEP.
        /// </summary>
        public static string ConsistirEndereco(string endereco)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(endereco, 40).Equals(""))
                erro = "Endereço inválido " + endereco + Environment.NewLine;
            return erro;
        }

        public static string ConsistirBairro(string bairro)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(bairro, 35).Equals(""))
                erro = "Bairro inválido " + bairro + Environment.NewLine;
            return erro;
        }


        public static string ConsistirCidade(string cidade)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(cidade, 35).Equals(""))
                erro = "Cidade inválida " + cidade + Environment.NewLine;
            return erro;
        }

        public static string ConsistirCEP(string cep)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(cep, 10).Equals(""))
                erro = "CEP inválido " + cep + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Returns directly instead of building up erro. Util.IsEstado alone decides, and a false
        /// result names the rejected value.
        /// </summary>
        public static string ConsistirEstado(string estado)
        {
            if (Util.IsEstado(estado))
                return "";
            else
                return "Sigla estado inválida " + estado + Environment.NewLine;
        }

        /// <summary>
        /// The municipality code, read and written as CodigoMunicipio, is limited to 7 through
        /// Util.ConsistirAlfaBranco.
        /// </summary>
        public static string ConsistirMunicipio(string municipio)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(municipio, 7).Equals(""))
                erro = "Município inválido " + municipio + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Telefone, Celular and Fax share the same limit of 24.
        /// </summary>
        public static string ConsistirTelefone(string telefone)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(telefone, 24).Equals(""))
                erro = "Telefone inválido " + telefone + Environment.NewLine;
            return erro;
        }

        public static string ConsistirCelular(string celular)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(celular, 24).Equals(""))
                erro = "Celular inválido " + celular + Environment.NewLine;
            return erro;
        }

        public static string ConsistirFax(string fax)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(fax, 24).Equals(""))
                erro = "Fax inválido " + fax + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Checks CodModelo, which is stored in the ModeloDefault column, against a limit of 25.
        /// </summary>
        public static string ConsistirModelo(string modelo)
        {
            var erro = "";
            if (!Util.ConsistirAlfaBranco(modelo, 25).Equals(""))
                erro = "Modelo inválido " + modelo + Environment.NewLine;
            return erro;
        }

        /// <summary>
        /// Moves every reference to wallet "antiga" over to "nova" in CPGParcelas, PedidosParcelas,
        /// Clifor, Contas and CNABContratos, and when excluir is true it also deletes the old
        /// wallet row. Only the new code is validated. Its existence, the old code and the caller's
        /// permission are not checked here. The statements run in one transaction, so if one fails,
        /// none of the tables keep the new code.
        /// </summary>
        public static string Alterar(string antiga, string nova, bool excluir)
        {
            // The new code is validated as given, before the ToUpper and Trim applied when it is
            // written. For example, "cx02" is checked as "cx02" and stored as "CX02".
            var erro = ConsistirCodigo(nova);
            if (!erro.Equals(""))
            {
                throw new Exception("CarteiraDAL - Nova carteira inválida");
            }
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using var cmd = conn.CreateCommand();
                conn.Open();
                cmd.Connection = conn;
                // Every command below is bound to this transaction. Commit is the last step in the
                // try, so an exception jumps to the catch before it is reached; the uncommitted
                // work then ends when the using block disposes the connection.
                var trans = conn.BeginTransaction();
                cmd.Transaction = trans;
                try
                {
                    cmd.CommandText = "update CPGParcelas set Carteira = @Nova where Carteira = @Antiga ";
                    cmd.Parameters.Clear();
                    // The new code is uppercased and trimmed, the old one only trimmed. For
                    // example, antiga "cx01 " searches for "cx01", and nova " cx02" writes "CX02".
                    cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "update PedidosParcelas set Carteira = @Nova where Carteira = @Antiga ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "update Clifor set Carteira = @Nova where Carteira = @Antiga ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "update Contas set Carteira = @Nova where Carteira = @Antiga ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "update CNABContratos set Carteira = @Nova where Carteira = @Antiga ";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                    cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                    cmd.ExecuteNonQuery();
                    // The old Carteiras row is removed in the same transaction, after every
                    // reference to it has been moved.
                    if (excluir)
                    {
                        cmd.CommandText = "delete from Carteiras where Codigo = @Antiga ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Nova", nova.ToUpper().Trim()));
                        cmd.Parameters.Add(new SqlParameter("@Antiga", antiga.Trim()));
                        cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    throw new Exception("CarteiraDAL - Falha na alteração global de carteira. \n" + ex.Message);
                }
                // erro must be "" at this point, because a non-empty result from ConsistirCodigo
                // threw at the start.
                return erro;
            }
        }

        /// <summary>
        /// The Nome column joins the trimmed name and code. For example, name "Caixa Geral" with
        /// code "CX01" displays as "Caixa Geral &lt;CX01&gt;", while Codigo is returned untrimmed
        /// as the value column. PesquisaDAL.Pesquisar fills a new DataSet, which is returned.
        /// </summary>
        public static DataSet GetCombo()
        {
            var dsCombo = new DataSet();
            const string selectSql = " select    (rtrim(Carteiras.Nome) + ' <' + rtrim(Carteiras.codigo) + '>')  as Nome,    Codigo as Codigo  from Carteiras  order by Codigo ";
            PesquisaDAL.Pesquisar(selectSql, dsCombo, null);
            return dsCombo;
        }

        /// <summary>
        /// Lists only wallets that appear in at least one CNABContratos row; distinct collapses the
        /// repeated rows that the join gives a wallet with several contracts. Here both columns are
        /// trimmed on both sides and Nome reads as code first, for example "CX01 - Caixa Geral".
        /// There is no order by, so the row order is left to the server.
        /// </summary>
        public static DataSet GetComboComContratos()
        {
            var dsCombo = new DataSet();
            const string selectSql = 
                "select distinct\r\n    rtrim(ltrim(Carteiras.Codigo)) as Codigo, \r\n    rtrim(ltrim(Carteiras.Codigo)) + ' - ' + rtrim(ltrim(Carteiras.Nome)) as Nome\r\nfrom Carteiras\r\ninner join CNABContratos on CNABContratos.Carteira = Carteiras.Codigo";
            PesquisaDAL.Pesquisar(selectSql, dsCombo, null);
            return dsCombo;
        }

        /// <summary>
        /// Puts a 'Todas' row with an empty code in front of the same rows GetCombo returns. The
        /// order by applies to the whole union, so the position of that row is set by its empty
        /// code like any other row.
        /// </summary>
        public static DataSet GetComboTodas()
        {
            var dsCombo = new DataSet();
            const string selectSql = " select 'Todas' as nome, '' as Codigo " +
                                     " union all" +
                                     "  select    (rtrim(Carteiras.Nome) + ' <' + rtrim(Carteiras.codigo) + '>')  as Nome,    Codigo as Codigo  from Carteiras  order by Codigo ";
            PesquisaDAL.Pesquisar(selectSql, dsCombo, null);
            return dsCombo;
        }

        /// <summary>
        /// Returns the first Codigo in sort order, or the text "Não existe a carteira" when the
        /// table has no rows. Both come back as a plain string, so callers tell them apart by
        /// comparing against that text. As in Ler, only SqlException is wrapped, and Open runs
        /// outside the try.
        /// </summary>
        public static string GetPrimeiro()
        {
            var codigo = "";
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.Connection = conn;
                try
                {
                    var instrucaoSQL = "";
                    instrucaoSQL += " select top 1 Codigo from Carteiras order by Codigo ";
                    cmd.CommandText = instrucaoSQL;
                    var maisRegistros = false;
                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            maisRegistros = true;
                            codigo = dr["Codigo"].ToString();
                        }
                    }
                    if (!maisRegistros)
                    {
                        return "Não existe a carteira";
                    }
                }
                catch (SqlException ex)
                {
                    throw new Exception("CarteiraDAL - Falha na leitura de carteira default. \n" + ex.Message);
                }
                return codigo;
            }
        }
    }
}

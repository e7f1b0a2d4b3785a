/*
 * Provides static, call-by-call access to a SQL Server database through Microsoft.Data.SqlClient,
 * for user records, their login credentials and tokens, per-user and per-company settings, company
 * records, and reads from client databases reached by a caller-supplied connection string. Most
 * methods open their own connection from RegraNegocio.ConexaoCalteTorAPI, run parameterized SQL,
 * map rows through Util conversion helpers and rethrow failures as a new Exception carrying the
 * inner message. Four insert helpers open nothing: they clear and reuse the caller's SqlCommand,
 * so Cadastrar, RedefineLogin and CadastrarEmpresa can run several statements in one transaction.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.API.Bradatro.CalteTorAPI;
using Modelo.API.SegurancaBase;
using System.Data;
using Modelo._Util;
using Modelo.Configuracao;

namespace Persistencia.API
{
    /// <summary>
    /// Declares no fields, so calls share no state. Each call either builds its own connection or
    /// borrows a command from its caller. The only common input is the connection string read from
    /// RegraNegocio.
    /// </summary>
    public static class CalteTorAPIDAL
    {
        #region Usuario
        /// <summary>
        /// Inserts a user, then its login row, then its settings row, all in one transaction on one
        /// connection. The generated Id is read back from the OUTPUT clause and passed to both
        /// helpers, which overwrite the shared command's text and parameters. Returns the same
        /// object with Id filled in. If any step throws, Commit is never reached, so the disposed
        /// transaction discards all three inserts. The error then resurfaces wrapped with the
        /// method name.
        /// </summary>
        public static UsuarioCalteTorAPI Cadastrar(UsuarioCalteTorAPI usuario,
                                             LoginCalteTorAPI login)
        {
            // A null user is refused before any database work. A null login is not checked here,
            // but CadastrarLogin throws for it later, inside the transaction.
            if (usuario == null)
                throw new Exception("Parametro usuario nulo ou em branco.");

            // Runs on a separate connection before the transaction below exists. It sits outside
            // this method's try, so its exceptions reach the caller unwrapped. Existe throws for a
            // null or blank e-mail, so such an address stops here.
            if (Existe(usuario.EMail))
                throw new Exception("Usuário cadastrado com email " + usuario.EMail + ".");

            try
            {
                // OUTPUT INSERTED.Id makes the insert return the new row's Id as a one-row result.
                // That is why ExecuteScalar reads it below rather than ExecuteNonQuery.
                string strConexao = $@"
                        INSERT INTO USUARIOS (
                                EmpresaCNPJ 
                                , VendedorCodigo 
                                , Nome 
                                , CPF 
                                , Telefone 
                                , Email 
                                , Funcao 
                                , DataCadastro 
                                , Status 
                                )  output INSERTED.Id Values (
                                 @EmpresaCNPJ 
                                 , @VendedorCodigo 
                                 , @Nome 
                                 , @CPF 
                                 , @Telefone 
                                 , @Email 
                                 , @Funcao 
                                 , @DataCadastro 
                                 , @Status 
                                 ) ";

                // The connection must be open before BeginTransaction can be called. That is why
                // Open comes first here, while the read-only methods open just before executing.
                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    connection.Open();
                    // The transaction covers the user insert plus both helper inserts, because the
                    // helpers receive and reuse the same command bound to it.
                    using (SqlTransaction transacao = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            // SqlClient requires a command on a connection with a pending local
                            // transaction to carry that transaction. Without this assignment,
                            // ExecuteScalar would throw.
                            command.Transaction = transacao;
                            command.CommandText = strConexao;

                            // Only EmpresaCNPJ tolerates null here, becoming DBNull. Codigo, Nome,
                            // CPF, Telefone, EMail, Funcao and Status are trimmed directly, so
                            // each must be non-null or a NullReferenceException is thrown and
                            // wrapped by the catch.
                            command.Parameters.Add(new SqlParameter("@EmpresaCNPJ", (object)usuario.EmpresaCNPJ?.Trim() ?? System.DBNull.Value));
                            // The model's Codigo is stored in the VendedorCodigo column. The read
                            // methods below map that column back to Codigo.
                            command.Parameters.Add(new SqlParameter("@VendedorCodigo", usuario.Codigo.Trim()));
                            command.Parameters.Add(new SqlParameter("@Nome", usuario.Nome.Trim()));
                            command.Parameters.Add(new SqlParameter("@CPF", usuario.CPF.Trim()));
                            command.Parameters.Add(new SqlParameter("@Telefone", usuario.Telefone.Trim()));
                            command.Parameters.Add(new SqlParameter("@Email", usuario.EMail.Trim()));
                            command.Parameters.Add(new SqlParameter("@Funcao", usuario.Funcao.Trim()));
                            command.Parameters.Add(new SqlParameter("@DataCadastro", usuario.DataCadastro));
                            command.Parameters.Add(new SqlParameter("@Status", usuario.Status.Trim()));

                            // ExecuteScalar returns the OUTPUT value. Util.ConverteParaInteiro
                            // turns it into the int that both following calls write as the Usuario
                            // column.
                            usuario.Id = Util.ConverteParaInteiro(command.ExecuteScalar());

                            // CadastrarLogin clears this command's parameters and replaces its
                            // text, so the user insert must already have run. It throws for a null
                            // login, a zero Id, or a missing hash or salt. Any of these aborts the
                            // whole transaction.
                            CadastrarLogin(login, usuario.Id, command);

                            // Copies list sizes and theme from the company's
                            // ConfiguracoesEmpresasUsuarios row with INSERT ... SELECT. When the
                            // CNPJ has no such row, zero rows are inserted without error, and the
                            // user is left with no settings row.
                            CadastrarConfiguracaoUsuario(usuario.Id, usuario.EmpresaCNPJ, command);

                            // Commit comes only after all three statements succeed. Until then
                            // nothing of this registration is committed.
                            transacao.Commit();
                            return usuario;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is carried into the new exception, so the inner exception's type
                // and stack trace do not reach the caller.
                throw new Exception("Erro ao executar método CadastrarUsuario." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Overwrites every column of the user row matched by Id with the object's values,
        /// DataCadastro included. Fields meant to stay unchanged must therefore be loaded first,
        /// for example through Ler(int), and sent back as they were. Returns the same object
        /// without checking how many rows changed.
        /// </summary>
        public static UsuarioCalteTorAPI Alterar(UsuarioCalteTorAPI usuario)
        {
            if (usuario == null)
                throw new Exception("Parametro usuario nulo ou em branco.");

            // Existe(int) throws for Id 0 before querying, so an object that was never saved fails
            // with that message. This check is outside the try, so its error is not wrapped here.
            if (!Existe(usuario.Id))
                throw new Exception($"Não existe usuário cadastrado com Id {usuario.Id}.");

            try
            {
                string strConexao = $@" 
                    UPDATE USUARIOS SET 
                        EmpresaCNPJ = @EmpresaCNPJ 
                        , VendedorCodigo = @VendedorCodigo 
                        , Nome = @Nome 
                        , CPF = @CPF 
                        , Telefone = @Telefone 
                        , Email = @Email 
                        , Funcao = @Funcao 
                        , DataCadastro = @DataCadastro 
                        , Status = @Status 
                 WHERE Id = @Id ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        // Parameters bind by name, so the order in which they are added to the
                        // collection does not matter to the UPDATE.
                        command.Parameters.Add(new SqlParameter("@Id", usuario.Id));
                        command.Parameters.Add(new SqlParameter("@EmpresaCNPJ", usuario.EmpresaCNPJ?.Trim()));
                        command.Parameters.Add(new SqlParameter("@VendedorCodigo", usuario.Codigo.Trim()));
                        command.Parameters.Add(new SqlParameter("@Nome", usuario.Nome.Trim()));
                        command.Parameters.Add(new SqlParameter("@CPF", usuario.CPF.Trim()));
                        command.Parameters.Add(new SqlParameter("@Telefone", usuario.Telefone.Trim()));
                        command.Parameters.Add(new SqlParameter("@Email", usuario.EMail.Trim()));
                        command.Parameters.Add(new SqlParameter("@Funcao", usuario.Funcao.Trim()));
                        command.Parameters.Add(new SqlParameter("@DataCadastro", usuario.DataCadastro));
                        command.Parameters.Add(new SqlParameter("@Status", usuario.Status.Trim()));

                        // The connection opens only after the parameters are built, so it stays
                        // open just for the one ExecuteNonQuery. The affected-row count is
                        // discarded.
                        connection.Open();
                        command.ExecuteNonQuery();
                        return usuario;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método Alterar." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Looks up one user by e-mail, joined to empresas on CNPJ. A user whose EmpresaCNPJ has no
        /// matching company row is therefore not returned, and the default object described below
        /// comes back instead. When several rows match, the loop keeps the last one read.
        /// </summary>
        public static UsuarioCalteTorAPI Ler(string emailUsuario)
        {
            try
            {
                string strConexao = $@" 
                        select 
                            usuarios.Id as UsuarioId
                            , usuarios.VendedorCodigo as VendedorCodigo
                            , usuarios.Nome as UsuarioNome
                            , usuarios.CPF as UsuarioCPF
                            , usuarios.Telefone as UsuarioTelefone
                            , usuarios.Email as UsuarioEmail
                            , usuarios.DataCadastro as UsuarioDataCadastro
                            , usuarios.Status as UsuarioStatus
                            , usuarios.Funcao as UsuarioFuncao
                            , usuarios.EmpresaCNPJ as EmpresaCNPJ
                            , empresas.Nome as EmpresaNome
                            , empresas.BancoNome as BancoNome
                        from 
                            usuarios 
                        inner join empresas on empresas.cnpj =  usuarios.EmpresaCNPJ
                        where 
                            usuarios.Email = @EmailUsuario ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@EmailUsuario", emailUsuario));

                        connection.Open();

                        // CommandBehavior.SingleResult limits the reader to the first result set
                        // only; it does not limit rows, so the loop below still visits every
                        // match.
                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return null;

                            // If no row matches, this returns an empty UsuarioCalteTorAPI, not null.
                            // Callers must check Id (0) to detect "not found".
                            UsuarioCalteTorAPI usuario = new UsuarioCalteTorAPI();

                            while (reader.Read())
                            {
                                // A fresh object per row means that, with duplicate e-mails, the
                                // last row wins in full, rather than leaving fields mixed from
                                // different rows.
                                usuario = new UsuarioCalteTorAPI();
                                usuario.Id = Util.ConverteParaInteiro(reader["UsuarioId"]);
                                usuario.Codigo = Util.ConverteParaString(reader["VendedorCodigo"]);
                                usuario.Nome = Util.ConverteParaString(reader["UsuarioNome"]);
                                usuario.CPF = Util.ConverteParaString(reader["UsuarioCPF"]);
                                usuario.Telefone = Util.ConverteParaString(reader["UsuarioTelefone"]);
                                usuario.EMail = Util.ConverteParaString(reader["UsuarioEmail"]);
                                usuario.DataCadastro = Util.ConverteParaData(reader["UsuarioDataCadastro"]);
                                usuario.Status = Util.ConverteParaString(reader["UsuarioStatus"]);
                                usuario.Funcao = Util.ConverteParaString(reader["UsuarioFuncao"]);
                                usuario.EmpresaCNPJ = Util.ConverteParaString(reader["EmpresaCNPJ"]);
                                // EmpresaNome joins BancoNome, a spaced hyphen and empresas.Nome.
                                // For example, BancoNome 'BASE1' and Nome 'Loja Centro' give
                                // 'BASE1 - Loja Centro'. Each side is whatever
                                // Util.ConverteParaString returns for its column.
                                usuario.EmpresaNome = Util.ConverteParaString(reader["BancoNome"]) + " - " + Util.ConverteParaString(reader["EmpresaNome"]);
                            }
                            return usuario;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método Ler." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Uses the same query, mapping and not-found behaviour as the e-mail overload, keyed on Id
        /// instead. An Id with no user, or with a user whose company row is missing, yields a new
        /// UsuarioCalteTorAPI with default fields rather than null.
        /// </summary>
        public static UsuarioCalteTorAPI Ler(int idUsuario)
        {
            try
            {
                string strConexao = $@" 
                        select 
                            usuarios.Id as UsuarioId
                            , usuarios.VendedorCodigo as VendedorCodigo
                            , usuarios.Nome as UsuarioNome
                            , usuarios.CPF as UsuarioCPF
                            , usuarios.Telefone as UsuarioTelefone
                            , usuarios.Email as UsuarioEmail
                            , usuarios.DataCadastro as UsuarioDataCadastro
                            , usuarios.Status as UsuarioStatus
                            , usuarios.Funcao as UsuarioFuncao
                            , usuarios.EmpresaCNPJ as EmpresaCNPJ
                            , empresas.Nome as EmpresaNome
                            , empresas.BancoNome as BancoNome
                        from 
                            usuarios 
                        inner join empresas on empresas.cnpj =  usuarios.EmpresaCNPJ
                        where 
                            usuarios.Id = @IdUsuario ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@IdUsuario", idUsuario));

                        connection.Open();

                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return null;

                            UsuarioCalteTorAPI usuario = new UsuarioCalteTorAPI();

                            // Each matching row replaces the object, so only the last row read is
                            // returned if the Id were ever duplicated.
                            while (reader.Read())
                            {
                                usuario = new UsuarioCalteTorAPI();
                                usuario.Id = Util.ConverteParaInteiro(reader["UsuarioId"]);
                                usuario.Codigo = Util.ConverteParaString(reader["VendedorCodigo"]);
                                usuario.Nome = Util.ConverteParaString(reader["UsuarioNome"]);
                                usuario.CPF = Util.ConverteParaString(reader["UsuarioCPF"]);
                                usuario.Telefone = Util.ConverteParaString(reader["UsuarioTelefone"]);
                                usuario.EMail = Util.ConverteParaString(reader["UsuarioEmail"]);
                                usuario.DataCadastro = Util.ConverteParaData(reader["UsuarioDataCadastro"]);
                                usuario.Status = Util.ConverteParaString(reader["UsuarioStatus"]);
                                usuario.Funcao = Util.ConverteParaString(reader["UsuarioFuncao"]);
                                usuario.EmpresaCNPJ = Util.ConverteParaString(reader["EmpresaCNPJ"]);
                                usuario.EmpresaNome = Util.ConverteParaString(reader["BancoNome"]) + " - " + Util.ConverteParaString(reader["EmpresaNome"]);
                            }
                            return usuario;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método Ler." + Environment.NewLine + ex.Message);
            }
        }



        /// <summary>
        /// Returns users joined to their companies, filtered to Status 'A' unless exibirInativos is
        /// true, so the default call lists only active users. The inner join drops users whose
        /// EmpresaCNPJ has no matching empresas row, whatever the filter.
        /// </summary>
        public static List<UsuarioCalteTorAPI> Listar(bool exibirInativos = false, bool carregarConfigs = false)
        {
            try
            {
                // The WHERE clause is appended by concatenation, but it holds only a literal, so
                // no caller value enters the SQL text. With exibirInativos true, the query has no
                // WHERE at all.
                string strConexao = $@" 
                        select 
                            usuarios.Id as UsuarioId
                            , usuarios.VendedorCodigo as VendedorCodigo
                            , usuarios.Nome as UsuarioNome
                            , usuarios.CPF as UsuarioCPF
                            , usuarios.Telefone as UsuarioTelefone
                            , usuarios.Email as UsuarioEmail
                            , usuarios.DataCadastro as UsuarioDataCadastro
                            , usuarios.Status as UsuarioStatus
                            , usuarios.Funcao as UsuarioFuncao
                            , usuarios.EmpresaCNPJ as EmpresaCNPJ
                            , empresas.Nome as EmpresaNome
                            , empresas.BancoNome as BancoNome
                        from 
                            usuarios 
                        inner join empresas on empresas.cnpj =  usuarios.EmpresaCNPJ
                        " + (!exibirInativos ? $@" WHERE usuarios.Status = 'A' " : "") + @" ";

                // Created before the connection opens, so a successful call returns a list, empty
                // when no row matches, and never null.
                List<UsuarioCalteTorAPI> usuarios = new List<UsuarioCalteTorAPI>();

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        connection.Open();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader == null)
                                return new List<UsuarioCalteTorAPI>();

                            while (reader.Read())
                            {
                                // Each row gets its own object before it is added, so list entries
                                // never share an instance.
                                UsuarioCalteTorAPI usuario = new UsuarioCalteTorAPI();

                                usuario.Id = Util.ConverteParaInteiro(reader["UsuarioId"]);
                                usuario.Codigo = Util.ConverteParaString(reader["VendedorCodigo"]);
                                usuario.Nome = Util.ConverteParaString(reader["UsuarioNome"]);
                                usuario.CPF = Util.ConverteParaString(reader["UsuarioCPF"]);
                                usuario.Telefone = Util.ConverteParaString(reader["UsuarioTelefone"]);
                                usuario.EMail = Util.ConverteParaString(reader["UsuarioEmail"]);
                                usuario.DataCadastro = Util.ConverteParaData(reader["UsuarioDataCadastro"]);
                                usuario.Status = Util.ConverteParaString(reader["UsuarioStatus"]);
                                usuario.Funcao = Util.ConverteParaString(reader["UsuarioFuncao"]);
                                usuario.EmpresaCNPJ = Util.ConverteParaString(reader["EmpresaCNPJ"]);
                                usuario.EmpresaNome = Util.ConverteParaString(reader["BancoNome"]) + " - " + Util.ConverteParaString(reader["EmpresaNome"]);
                                usuarios.Add(usuario);
                            }

                            return usuarios;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método Listar." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Answers three questions in one query: the user's Id, whether Status is 'A', and whether
        /// the login's DataVerificacao is set. The inner join to LoginsUsuarios makes a user
        /// without a login row look exactly like an unknown e-mail, (0, false, false). The loop
        /// returns on its first pass, so only the first row read counts.
        /// </summary>
        public static (int IdUsuario, bool Ativo, bool EmailConfirmado) ExisteAtivo(string emailUsuario)
        {
            try
            {

                string strConexao = $@" 
                                SELECT Id 
                                        , LoginsUsuarios.DataVerificacao 
                                        , Status 
                                FROM   usuarios 
                                    INNER JOIN LoginsUsuarios on LoginsUsuarios.usuario = usuarios.Id 
                                WHERE  Email = @EmailUsuario 
                                        ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@EmailUsuario", emailUsuario));

                        connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return (0, false, false);

                            while (reader.Read())
                            {
                                int id = Util.ConverteParaInteiro(reader["Id"]);
                                // Uses C# ordinal string equality against 'A'. Only exactly 'A'
                                // yields true; 'a', 'I' or an empty value yield false.
                                bool status = "A" == Util.ConverteParaString(reader["Status"]);
                                // A login counts as confirmed as soon as DataVerificacao holds any
                                // value; the date itself is not compared. ConfirmarCadastroUsuario
                                // is the method here that writes it.
                                bool emailConfirmado = System.DBNull.Value == reader["DataVerificacao"] ? false : true;
                                return (id, status, emailConfirmado);
                            }
                            // Reached only when the query yields no row. The Id of 0 tells the
                            // caller the e-mail is unknown or has no login.
                            return (0, false, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método ExisteAtivo." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Counts users whose Email equals the argument, under the database collation, and reports
        /// true for one or more. Cadastrar uses it to refuse a second registration with the same
        /// address. The check runs on its own connection, before Cadastrar's transaction begins.
        /// </summary>
        public static bool Existe(string emailUsuario)
        {
            // Null, empty or whitespace-only input throws before the try, so this message reaches
            // the caller unwrapped.
            if (Util.StringVaziaNulaEmBranco(emailUsuario))
                throw new Exception("Parametro emailUsuario nulo ou em branco.");

            try
            {
                string strConexao = $@" 
                        SELECT Count(Email) 
                        FROM   usuarios 
                        WHERE  Email = @EmailUsuario 
                        ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@EmailUsuario", emailUsuario));

                        connection.Open();

                        // ExecuteScalar returns the single COUNT value. The conversion gives an
                        // int, so the check below is a plain greater-than-zero test.
                        int retorno = Util.ConverteParaInteiro(command.ExecuteScalar());

                        if (retorno > 0)
                            return true;

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método ExisteAtivo." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Uses the same counting approach, keyed on Id. Id 0 is refused up front. COUNT(Email)
        /// skips NULLs, so a user row whose Email is NULL counts as 0 and the method returns false
        /// for that Id.
        /// </summary>
        public static bool Existe(int idUsuario)
        {
            if (idUsuario == 0)
                throw new Exception("Parametro idUsuario não pode ser 0.");

            try
            {
                string strConexao = $@" 
                        SELECT Count(Email) 
                        FROM   usuarios 
                        WHERE  Id = @IdUsuario 
                        ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@IdUsuario", idUsuario));

                        connection.Open();

                        int retorno = Util.ConverteParaInteiro(command.ExecuteScalar());

                        if (retorno > 0)
                            return true;

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método ExisteAtivo." + Environment.NewLine + ex.Message);
            }
        }
        #endregion

        #region Usuario Login
        /// <summary>
        /// Returns the stored password hash and salt for a user Id through out parameters. An Id
        /// with no login row leaves both null. A column holding DBNull also gives null, because the
        /// 'as byte[]' cast yields null instead of throwing.
        /// </summary>
        public static void LerSenha(int idUsuario, out byte[] senhaCriptografada, out byte[] salt)
        {
            try
            {
                string strConexao = $@" 
                        SELECT 
                        SenhaHash 
                        ,SenhaSalt
                        FROM   LoginsUsuarios 
                        WHERE  Usuario = @IdUsuario 
                        ";

                // Out parameters must be assigned before the method returns normally. Setting them
                // before any database work covers both the early return and the no-row case.
                senhaCriptografada = null;
                salt = null;

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;

                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@IdUsuario", idUsuario));

                        connection.Open();

                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return;

                            while (reader.Read())
                            {
                                // Hash and salt are assigned in the same iteration, so with
                                // duplicate login rows for one Id the returned pair always comes
                                // from the same row, the last one read.
                                senhaCriptografada = reader["SenhaHash"] as byte[];
                                salt = reader["SenhaSalt"] as byte[];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método ConsultaSenha." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Inserts the login row for a user through a command supplied by the caller, which already
        /// carries the connection and, in the callers here, the transaction. Everything the caller
        /// had set on the command is discarded first. Returns true whenever the insert completes;
        /// failures surface as exceptions, not as false.
        /// </summary>
        public static bool CadastrarLogin(LoginCalteTorAPI login,
                                          int idUsuario,
                                          SqlCommand command)
        {
            // These checks run before the try, so their messages are not wrapped by this method.
            // In Cadastrar they are wrapped once by that method's catch.
            if (login == null)
                throw new Exception($"Necessário informar dados de login do usuario Id {idUsuario}.");

            if (idUsuario == 0)
                throw new Exception($"Parametro idUsuario não pode ser 0.");

            // Only hash and salt are required. Every token and date field may be null and is sent
            // as DBNull below.
            if (login.SenhaHash == null || login.SenhaSalt == null)
                throw new Exception("SenhaHash, SenhaSalt, TokenVerificacao devem estar preenchidos.");

            try
            {
                string strConexao = $@" 
                    INSERT INTO LoginsUsuarios (  
                        Usuario 
                        , Login 
                        , SenhaHash 
                        , SenhaSalt 
                        , TokenVerificacao 
                        , DataVerificacao 
                        , TokenAlteracaoSenha 
                        , DataExpiracaoTokenAlteracaoSenha 
                        , RefreshToken 
                        , DataExpiracaoRefreshToken 
                        ) Values (  
                          @Usuario 
                        , @Login 
                        , @SenhaHash 
                        , @SenhaSalt 
                        , @TokenVerificacao 
                        , @DataVerificacao 
                        , @TokenAlteracaoSenha 
                        , @DataExpiracaoTokenAlteracaoSenha 
                        , @RefreshToken 
                        , @DataExpiracaoRefreshToken 
                        ) ";

                // Clearing is needed because the command still holds the previous statement's
                // parameters, such as the nine values of Cadastrar's user insert.
                command.Parameters.Clear();

                command.CommandText = strConexao;
                // Overwrites the login object's UsuarioId with the Id passed in, so after the call
                // the caller's object reflects the user it was saved under.
                login.UsuarioId = idUsuario;
                command.Parameters.Add(new SqlParameter("@Usuario", login.UsuarioId));
                command.Parameters.Add(new SqlParameter("@Login", login.Login));
                command.Parameters.Add(new SqlParameter("@SenhaHash", login.SenhaHash));
                command.Parameters.Add(new SqlParameter("@SenhaSalt", login.SenhaSalt));
                // A null value on a SqlParameter means no value was supplied, so each absent token
                // or date is sent as DBNull to store SQL NULL.
                command.Parameters.Add(new SqlParameter("@TokenVerificacao", login.TokenVerificacao == null ? System.DBNull.Value : (object)login.TokenVerificacao));
                command.Parameters.Add(new SqlParameter("@DataVerificacao", !login.DataVerificacao.HasValue ? System.DBNull.Value : (object)login.DataVerificacao));
                command.Parameters.Add(new SqlParameter("@TokenAlteracaoSenha", login.TokenAlteracaoSenha == null ? System.DBNull.Value : (object)login.TokenAlteracaoSenha));
                // This parameter is mapped to DBNull like the others.
                command.Parameters.Add(new SqlParameter("@DataExpiracaoTokenAlteracaoSenha", login.DataExpiracaoTokenAlteracaoSenha == null ? System.DBNull.Value : (object)login.DataExpiracaoTokenAlteracaoSenha));
                command.Parameters.Add(new SqlParameter("@RefreshToken", login.RefreshToken == null ? System.DBNull.Value : (object)login.RefreshToken));
                command.Parameters.Add(new SqlParameter("@DataExpiracaoRefreshToken", !login.DataExpiracaoRefreshToken.HasValue ? System.DBNull.Value : (object)login.DataExpiracaoRefreshToken));
                // ExecuteScalar still runs the insert. With no result set it returns null, and
                // that return is ignored.
                command.ExecuteScalar();

                return true;

            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método CadastrarUsuario." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Replaces a user's login by deleting that Id's rows from LoginsUsuarios and inserting the
        /// new one through CadastrarLogin, on the same command and transaction. If CadastrarLogin
        /// throws, Commit is skipped and the delete is discarded together with the failed insert.
        /// </summary>
        public static bool RedefineLogin(LoginCalteTorAPI login,
                                                int idUsuario)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    string deleteStrConexao = $@" Delete 
                                                    FROM   LoginsUsuarios 
                                                    WHERE  Usuario = @Usuario ";

                    // Opened before BeginTransaction, which needs an open connection.
                    connection.Open();
                    using (SqlTransaction transacao = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transacao;
                            command.CommandText = deleteStrConexao;
                            command.Parameters.Add(new SqlParameter("@Usuario", idUsuario));

                            int rows = command.ExecuteNonQuery();
                            if (rows == 0)
                                transacao.Rollback();

                            // CadastrarLogin replaces the delete's text and clears its @Usuario
                            // parameter before adding its own, so nothing from the delete carries
                            // over into the insert.
                            bool dadosCadastrados = CadastrarLogin(login,
                                                                   idUsuario,
                                                                   command);
                            if (!dadosCadastrados)
                                transacao.Rollback();

                            transacao.Commit();
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método LimparLogin." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Deletes every login row for the Id. Returns true when at least one row was removed, and
        /// false without error for an Id with no login. The transaction wraps only this single
        /// statement.
        /// </summary>
        public static bool LimparLogin(int idUsuario)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    string deleteStrConexao = $@" Delete 
                                                FROM   LoginsUsuarios 
                                                WHERE  Usuario = @Usuario ";

                    connection.Open();
                    using (SqlTransaction transacao = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transacao;
                            command.CommandText = deleteStrConexao;
                            command.Parameters.Add(new SqlParameter("@Usuario", idUsuario));

                            int rows = command.ExecuteNonQuery();
                            transacao.Commit();
                            return rows > 0 ? true : false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método LimparLogin." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when a login row has this login, exactly this reset token, and an
        /// expiry at or after the current time. A wrong token, an expired token or a NULL expiry
        /// all count zero rows, giving false. Blank arguments throw before the query runs.
        /// </summary>
        public static bool PodeAlterarSenha(string login, string tokenAlteracaoSenha)
        {
            if (Util.StringVaziaNulaEmBranco(login) || Util.StringVaziaNulaEmBranco(tokenAlteracaoSenha))
                throw new Exception("Parametros login, TokenAlteracaoSenha nulo ou em branco.");

            try
            {
                string strConexao = $@" 
                        SELECT Count(Usuario)
                        FROM   LoginsUsuarios
                        WHERE  Login = @login
                        and TokenAlteracaoSenha = @TokenAlteracaoSenha
                        and DataExpiracaoTokenAlteracaoSenha >= @DataExpiracao
                        ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@login", login));
                        command.Parameters.Add(new SqlParameter("@TokenAlteracaoSenha", tokenAlteracaoSenha));
                        // DateTime.Now is the application's local clock, so the stored expiry is
                        // compared in that clock. Because the test is >=, an expiry equal to the
                        // moment of the check still passes.
                        command.Parameters.Add(new SqlParameter("@DataExpiracao", DateTime.Now));

                        connection.Open();

                        int retorno = Util.ConverteParaInteiro(command.ExecuteScalar());

                        if (retorno > 0)
                            return true;

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método ExisteAtivo." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Writes the new hash and salt for the login and clears the reset token and its expiry in
        /// the same UPDATE. After this, PodeAlterarSenha no longer matches that token. Returns true
        /// without checking whether any row matched the login.
        /// </summary>
        public static bool AlterarSenha(string login, byte[] senhaCriptografada, byte[] salt)
        {
            if (Util.StringVaziaNulaEmBranco(login) || senhaCriptografada == null || salt == null)
                throw new Exception("Parametros nulos ou em branco.");

            try
            {
                string strConexao = $@" 
                        UPDATE LoginsUsuarios SET 
                        SenhaHash = @SenhaHash 
                        , SenhaSalt = @SenhaSalt 
                        , TokenAlteracaoSenha = @TokenAlteracaoSenha 
                        , DataExpiracaoTokenAlteracaoSenha = @DataExpiracaoTokenAlteracaoSenha 
                 WHERE Login = @Login";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@Login", login));
                        command.Parameters.Add(new SqlParameter("@SenhaHash", senhaCriptografada));
                        command.Parameters.Add(new SqlParameter("@SenhaSalt", salt));
                        command.Parameters.Add(new SqlParameter("@TokenAlteracaoSenha", System.DBNull.Value));
                        command.Parameters.Add(new SqlParameter("@DataExpiracaoTokenAlteracaoSenha", System.DBNull.Value));

                        connection.Open();

                        command.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método Alterar." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Reads the stored refresh token and its expiry for a login into a TokenAPI whose Token is
        /// left null. Returns null when no row matches; when several match, the last one read is
        /// returned. Checking the expiry is left to the caller.
        /// </summary>
        public static TokenAPI LerRefreshTokenLogin(string login)
        {
            if (Util.StringVaziaNulaEmBranco(login))
                throw new Exception("Parametros nulos ou em branco.");

            try
            {
                string strConexao = @" 
                    SELECT 
                        RefreshToken,
                        DataExpiracaoRefreshToken
                    FROM 
                        LoginsUsuarios
                    WHERE Login = @Login";

                TokenAPI dadosToken = null;
                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@Login", login));

                        connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return null;

                            while (reader.Read())
                            {
                                dadosToken = new TokenAPI();
                                dadosToken.Token = null;
                                // A NULL RefreshToken converts to whatever Util.ConverteParaString
                                // returns for DBNull. An object is still returned for a login
                                // whose token was removed through RemoveRefreshTokenLogin.
                                dadosToken.RefreshToken = Util.ConverteParaString(reader["RefreshToken"]);
                                dadosToken.DataExpiracaoRefreshToken = Util.ConverteParaData(reader["DataExpiracaoRefreshToken"]);
                            }
                        }
                    }
                }

                return dadosToken;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método Alterar." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Clears one login's refresh token and expiry by passing a null TokenAPI, which
        /// GravaRefreshTokenLogin turns into DBNull for both columns. Blank logins are refused
        /// here, because GravaRefreshTokenLogin would treat them as every login.
        /// </summary>
        public static bool RemoveRefreshTokenLogin(string login)
        {
            if (Util.StringVaziaNulaEmBranco(login))
                throw new Exception("Parametros nulos ou em branco.");

            try
            {
                return GravaRefreshTokenLogin(login, null);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método GravaRefreshTokenLogin." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Passes a null login, which makes GravaRefreshTokenLogin omit its WHERE clause.
        /// RefreshToken and its expiry are then set to NULL on every row of LoginsUsuarios.
        /// </summary>
        public static bool RemoveTodosRefreshTokensLogin()
        {
            try
            {
                return GravaRefreshTokenLogin(null, null);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método GravaRefreshTokenLogin." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Stores a refresh token and expiry for one login, or for every login when the login is
        /// null, empty or whitespace. A null TokenAPI, a null RefreshToken or an expiry without a
        /// value each store NULL in their column. Returns true however many rows changed.
        /// </summary>
        public static bool GravaRefreshTokenLogin(string login, TokenAPI dadosToken)
        {
            try
            {
                object refreshToken = dadosToken != null && dadosToken.RefreshToken != null ? (object)dadosToken.RefreshToken : System.DBNull.Value;
                object datarefreshToken = dadosToken != null && dadosToken.DataExpiracaoRefreshToken.HasValue ? (object)dadosToken.DataExpiracaoRefreshToken : System.DBNull.Value;
                
                // This choice alone sets the scope of the UPDATE. For login 'vendas01' it filters
                // to that row; for an empty login the statement reaches the whole table.
                string where = Util.StringVaziaNulaEmBranco(login) ? "" : " WHERE Login = @Login ";

                string strConexao = $@" 
                        UPDATE LoginsUsuarios SET 
                        RefreshToken = @RefreshToken 
                        , DataExpiracaoRefreshToken = @DataExpiracaoRefreshToken 
                 " + where + @" ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        // @Login is always added, even when the WHERE was omitted; SQL Server
                        // accepts an unused parameter. DBNull fills it when the login is null.
                        command.Parameters.Add(new SqlParameter("@Login", (object)login ?? System.DBNull.Value));
                        command.Parameters.Add(new SqlParameter("@RefreshToken", refreshToken));
                        command.Parameters.Add(new SqlParameter("@DataExpiracaoRefreshToken", datarefreshToken));

                        connection.Open();

                        command.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método GravaRefreshTokenLogin." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Confirms an account in two steps on one connection. It first counts login rows matching
        /// the e-mail and verification token. Only if at least one matches does it stamp
        /// DataVerificacao with the current time on those rows. Returns false, writing nothing,
        /// when the pair does not match.
        /// </summary>
        public static bool ConfirmarCadastroUsuario(string tokenConfirmacao, string emailUsuario)
        {
            if (Util.StringVaziaNulaEmBranco(tokenConfirmacao) || Util.StringVaziaNulaEmBranco(emailUsuario))
                throw new Exception("Parametros tokenConfirmacao e emailUsuario nulo ou em branco.");

            try
            {
                string strConexao = $@" 
                        SELECT Count(Usuario) 
                        FROM   LoginsUsuarios 
                        WHERE  Login = @EmailUsuario and TokenVerificacao = @TokenVerificacao 
                        ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // The command comes from connection.CreateCommand, so it is already bound
                        // to the connection without the explicit assignment used elsewhere.
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@EmailUsuario", emailUsuario));
                        command.Parameters.Add(new SqlParameter("@TokenVerificacao", tokenConfirmacao));

                        connection.Open();

                        int retorno = Util.ConverteParaInteiro(command.ExecuteScalar());

                        if (retorno > 0)
                        {
                            // The UPDATE repeats the same e-mail and token filter, so only rows
                            // that passed the count are stamped. The token is not cleared, so
                            // confirming again with it succeeds and moves the date forward.
                            strConexao = @" 
                                UPDATE LoginsUsuarios 
                                     SET DataVerificacao = @DataVerificacao 
                                     WHERE Login = @EmailUsuario and TokenVerificacao = @TokenVerificacao 
                                ";

                            command.CommandText = strConexao;

                            // The collection is rebuilt so the UPDATE gets @DataVerificacao
                            // alongside the two filter values it shares with the count.
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@EmailUsuario", emailUsuario));
                            command.Parameters.Add(new SqlParameter("@TokenVerificacao", tokenConfirmacao));
                            command.Parameters.Add(new SqlParameter("@DataVerificacao", DateTime.Now));
                            command.ExecuteScalar();

                            return true;
                        }
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método ExisteAtivo." + Environment.NewLine + ex.Message);
            }
        }
        #endregion

        #region Configuracoes Usuario
        /// <summary>
        /// Creates a user's settings row on the caller's command with INSERT ... SELECT from the
        /// company's ConfiguracoesEmpresasUsuarios row. The seven Atualizacao columns start at 0,
        /// while list sizes and Tema are copied from the company. A CNPJ with no company settings
        /// inserts zero rows, and one with several inserts several, neither raising an error.
        /// </summary>
        public static bool CadastrarConfiguracaoUsuario(int idUsuario,
                                                        string cnpjEmpresa,
                                                        SqlCommand command)
        {

            // Only Id 0 is refused. The check is outside the try, so its message is not wrapped by
            // this method.
            if (idUsuario == 0)
                throw new Exception("Parametro idUsuario nulo ou em branco.");

            try
            {
                string strConexao = $@" 
                   INSERT INTO ConfiguracoesUsuarios ( 
                    Usuario 
                   , AtualizacaoCliente 
                   , AtualizacaoConfiguracoes 
                   , AtualizacaoEstoque 
                   , AtualizacaoFinanceiro 
                   , AtualizacaoPedido 
                   , AtualizacaoPrecos 
                   , AtualizacaoProduto 
                   , ItensListaClientes 
                   , ItensListaPedidos 
                   , ItensListaProdutos 
                   , Tema 
                   ) SELECT 
                    @Usuario 
                    , 0 
                    , 0 
                    , 0 
                    , 0 
                    , 0 
                    , 0 
                    , 0 
                    , ConfiguracoesEmpresasUsuarios.ItensListaClientes 
                    , ConfiguracoesEmpresasUsuarios.ItensListaPedidos 
                    , ConfiguracoesEmpresasUsuarios.ItensListaProdutos 
                    , ConfiguracoesEmpresasUsuarios.Tema 
                 FROM ConfiguracoesEmpresasUsuarios 
                 WHERE ConfiguracoesEmpresasUsuarios.EmpresaCNPJ = @EmpresaCNPJ  ";

                // The command still holds the parameters of the login insert that Cadastrar ran
                // just before, so they must be dropped before @Usuario is added.
                command.Parameters.Clear();

                command.CommandText = strConexao;

                command.Parameters.Add(new SqlParameter("@Usuario", idUsuario));
                command.Parameters.Add(new SqlParameter("@EmpresaCNPJ", cnpjEmpresa));

                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método CadastrarConfiguracao." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Overwrites all eleven editable settings of one user, keyed on UsuarioId: Tema, three
        /// list sizes and seven Atualizacao values. Values not meant to change should come from
        /// LerConfiguracoesUsuario first. Returns true even when the user has no settings row.
        /// </summary>
        public static bool AlterarConfiguracaoUsuario(ConfigsUsuarioCalteTorAPI configUsuario)
        {
            if (configUsuario == null)
                throw new Exception("Parametro Config nulo ou em branco.");

            if (configUsuario.UsuarioId == 0)
                throw new Exception("Parametro idUsuario nulo ou em branco.");

            try
            {
                string strConexao = $@" UPDATE ConfiguracoesUsuarios SET 
                    Tema = @Tema 
                    , ItensListaClientes = @ItensListaClientes 
                    , ItensListaPedidos = @ItensListaPedidos 
                    , ItensListaProdutos = @ItensListaProdutos 
                    , AtualizacaoCliente = @AtualizacaoCliente 
                    , AtualizacaoConfiguracoes = @AtualizacaoConfiguracoes 
                    , AtualizacaoEstoque = @AtualizacaoEstoque 
                    , AtualizacaoFinanceiro = @AtualizacaoFinanceiro 
                    , AtualizacaoPedido = @AtualizacaoPedido 
                    , AtualizacaoPrecos = @AtualizacaoPrecos 
                    , AtualizacaoProduto = @AtualizacaoProduto 
             WHERE Usuario = @Usuario";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@Usuario", configUsuario.UsuarioId));
                        command.Parameters.Add(new SqlParameter("@Tema", configUsuario.Tema));
                        command.Parameters.Add(new SqlParameter("@ItensListaClientes", configUsuario.ItensListaClientes));
                        command.Parameters.Add(new SqlParameter("@ItensListaPedidos", configUsuario.ItensListaPedidos));
                        command.Parameters.Add(new SqlParameter("@ItensListaProdutos", configUsuario.ItensListaProdutos));
                        command.Parameters.Add(new SqlParameter("@AtualizacaoCliente", configUsuario.AtualizacaoCliente));
                        command.Parameters.Add(new SqlParameter("@AtualizacaoConfiguracoes", configUsuario.AtualizacaoConfiguracoes));
                        command.Parameters.Add(new SqlParameter("@AtualizacaoEstoque", configUsuario.AtualizacaoEstoque));
                        command.Parameters.Add(new SqlParameter("@AtualizacaoFinanceiro", configUsuario.AtualizacaoFinanceiro));
                        command.Parameters.Add(new SqlParameter("@AtualizacaoPedido", configUsuario.AtualizacaoPedido));
                        command.Parameters.Add(new SqlParameter("@AtualizacaoPrecos", configUsuario.AtualizacaoPrecos));
                        command.Parameters.Add(new SqlParameter("@AtualizacaoProduto", configUsuario.AtualizacaoProduto));

                        connection.Open();

                        command.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método AlterarConfiguracao." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Reads a user's settings by e-mail through a join on Usuarios. With no match it returns
        /// the default-constructed object, not null. The SELECT lists columns in lower case while
        /// the reader asks for mixed case; SqlDataReader falls back to a case-insensitive name
        /// lookup when no exact match exists.
        /// </summary>
        public static ConfigsUsuarioCalteTorAPI LerConfiguracoesUsuario(string emailUsuario)
        {
            try
            {
                string strConexao = $@" 
                        SELECT 
                            usuario,
                            tema,
                            itenslistaclientes,
                            itenslistapedidos,
                            itenslistaprodutos,
                            atualizacaocliente,
                            atualizacaoconfiguracoes,
                            atualizacaoestoque,
                            atualizacaofinanceiro,
                            atualizacaopedido,
                            atualizacaoprecos,
                            atualizacaoproduto
                        FROM
                            configuracoesusuarios
                        INNER JOIN Usuarios on Usuarios.Id = ConfiguracoesUsuarios.Usuario
                        WHERE 
                            Usuarios.EMail = @EmailUsuario";

                // Built before the query so a missing row still yields an object. Every row read
                // fills this same instance, so with several rows the last one overwrites each
                // field.
                ConfigsUsuarioCalteTorAPI config = new ConfigsUsuarioCalteTorAPI();

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = strConexao;
                        command.Parameters.Add(new SqlParameter("@EmailUsuario", emailUsuario));
                        connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return null;

                            while (reader.Read())
                            {
                                config.UsuarioId = Util.ConverteParaInteiro(reader["Usuario"]);
                                config.ItensListaProdutos = Util.ConverteParaInteiro(reader["ItensListaProdutos"]);
                                config.ItensListaClientes = Util.ConverteParaInteiro(reader["ItensListaClientes"]);
                                config.ItensListaPedidos = Util.ConverteParaInteiro(reader["ItensListaPedidos"]);
                                config.Tema = Util.ConverteParaString(reader["Tema"]);
                                config.AtualizacaoEstoque = Util.ConverteParaInteiro(reader["AtualizacaoEstoque"]);
                                config.AtualizacaoPrecos = Util.ConverteParaInteiro(reader["AtualizacaoPrecos"]);
                                config.AtualizacaoProduto = Util.ConverteParaInteiro(reader["AtualizacaoProduto"]);
                                config.AtualizacaoCliente = Util.ConverteParaInteiro(reader["AtualizacaoCliente"]);
                                config.AtualizacaoPedido = Util.ConverteParaInteiro(reader["AtualizacaoPedido"]);
                                config.AtualizacaoFinanceiro = Util.ConverteParaInteiro(reader["AtualizacaoFinanceiro"]);
                                config.AtualizacaoConfiguracoes = Util.ConverteParaInteiro(reader["AtualizacaoConfiguracoes"]);
                            }
                        }
                    }
                }

                return config;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método Ler." + Environment.NewLine + ex.Message);
            }
        }
        #endregion

        #region Conexoes
        /// <summary>
        /// Inserts a company, then its user-facing default settings, then its company settings, all
        /// in one transaction on one command. Both settings objects are built from the CNPJ alone
        /// through their constructors, so their remaining values are those the constructors set.
        /// Any failure skips Commit, and none of the three inserts persists.
        /// </summary>
        public static EmpresaCalteTorAPIBase CadastrarEmpresa(EmpresaCalteTorAPIBase empresa)
        {
            if (empresa == null)
                throw new Exception("Parametro Empresa nulo ou em branco.");

            try
            {
                string strConexao = $@" 
                        INSERT INTO EMPRESAS (  
                                CNPJ 
                                , Nome 
                                , BancoNome 
                                , FilialCodigo 
                                , DataCadastro 
                                , Email 
                                , Status 
                                ) Values (  
                                  @CNPJ 
                                , @Nome 
                                , @BancoNome 
                                , @FilialCodigo 
                                , @DataCadastro 
                                , @Email 
                                , @Status 
                                ) ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    connection.Open();
                    using (SqlTransaction transacao = connection.BeginTransaction())
                    {
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transacao;
                            command.CommandText = strConexao;
                            command.Parameters.Add(new SqlParameter("@CNPJ", empresa.CNPJ?.Trim()));
                            command.Parameters.Add(new SqlParameter("@Nome", empresa.Nome?.Trim()));
                            command.Parameters.Add(new SqlParameter("@BancoNome", empresa.BancoNome?.Trim()));
                            command.Parameters.Add(new SqlParameter("@FilialCodigo", empresa.FilialCodigo?.Trim()));
                            command.Parameters.Add(new SqlParameter("@DataCadastro", empresa.DataCadastro));
                            command.Parameters.Add(new SqlParameter("@Email", empresa.Email?.Trim()));
                            command.Parameters.Add(new SqlParameter("@Status", empresa.Status?.Trim()));

                            // The company insert runs first, because the helpers below clear and
                            // reuse this command for their own statements.
                            command.ExecuteNonQuery();

                            // Each helper throws when the CNPJ is blank, which also abandons the
                            // company insert through the uncommitted transaction.
                            CadastrarConfiguracaoEmpresaUsuario(new ConfigsEmpresaUsuarioCalteTorAPI(empresa.CNPJ), command);
                            CadastrarConfiguracaoEmpresa(new ConfigsEmpresaCalteTorAPI(empresa.CNPJ), command);

                            transacao.Commit();
                            return empresa;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método CadastrarEmpresa." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Updates the company found by CNPJ. The same parameter feeds both SET and WHERE, so the
        /// CNPJ itself cannot change through this method. Returns true whether or not a row
        /// matched.
        /// </summary>
        public static bool AlterarEmpresa(EmpresaCalteTorAPIBase empresa)
        {
            if (empresa == null)
                throw new Exception("Parametro Empresa nulo ou em branco.");

            try
            {
                string strConexao = $@" 
                        UPDATE EMPRESAS SET 
                        CNPJ = @CNPJ 
                        , Nome = @Nome 
                         , BancoNome = @BancoNome 
                        , FilialCodigo = @FilialCodigo 
                        , DataCadastro = @DataCadastro 
                        , Email = @Email 
                        , Status = @Status 
                 FROM   empresas 
                 WHERE CNPJ = @CNPJ ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@CNPJ", empresa.CNPJ?.Trim()));
                        command.Parameters.Add(new SqlParameter("@Nome", empresa.Nome?.Trim()));
                        command.Parameters.Add(new SqlParameter("@BancoNome", empresa.BancoNome?.Trim()));
                        command.Parameters.Add(new SqlParameter("@FilialCodigo", empresa.FilialCodigo?.Trim()));
                        command.Parameters.Add(new SqlParameter("@DataCadastro", empresa.DataCadastro));
                        command.Parameters.Add(new SqlParameter("@Email", empresa.Email?.Trim()));
                        command.Parameters.Add(new SqlParameter("@Status", empresa.Status?.Trim()));

                        connection.Open();

                        command.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método AlterarEmpresa." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the EMPRESAS row with the trimmed CNPJ and returns true even when nothing was
        /// deleted. The statement names only EMPRESAS.
        /// </summary>
        public static bool ExcluirEmpresa(EmpresaCalteTorAPIBase empresa)
        {
            if (empresa == null)
                throw new Exception("Parametro Empresa nulo ou em branco.");

            try
            {
                string strConexao = $@" DELETE FROM EMPRESAS WHERE CNPJ = @CNPJ ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@CNPJ", empresa.CNPJ?.Trim()));

                        connection.Open();

                        command.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método AlterarEmpresa." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Counts companies whose CNPJ equals the argument as passed, without trimming, and returns
        /// true for one or more.
        /// </summary>
        public static bool ExisteEmpresa(string cnpj)
        {
            try
            {
                string strConexao = $@" 
                        SELECT COUNT(CNPJ) 
                        FROM   empresas 
                        WHERE CNPJ = @CNPJ ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@CNPJ", cnpj));

                        connection.Open();
                        int retorno = Util.ConverteParaInteiro(command.ExecuteScalar());
                        if (retorno > 0)
                            return true;

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método LerEmpresa." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// The CNPJ "11111111111111" never reaches the database. It gets an EmpresaCalteTorAPIBase
        /// built with the constructor flag true. So callers receive that object even when no such
        /// row exists in empresas.
        /// </summary>
        public static EmpresaCalteTorAPIBase LerEmpresa(string cnpj)
        {
            if(cnpj == "11111111111111")
                return new EmpresaCalteTorAPIBase(true);
                
            try
            {
                string strConexao = $@" SELECT 
                        CNPJ 
                        , Nome 
                        , BancoNome 
                        , FilialCodigo 
                        , DataCadastro 
                        , Email 
                        , Status
                 FROM   empresas 
                 WHERE CNPJ = @CNPJ ";

                // Stays null unless a row is read, so an unknown CNPJ returns null here. The user
                // and settings reads instead return default objects.
                EmpresaCalteTorAPIBase empresa = null;

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@CNPJ", cnpj));

                        connection.Open();

                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return null;

                            // Each row replaces the object, so duplicate CNPJ rows leave only the
                            // last one read.
                            while (reader.Read())
                            {
                                empresa = new EmpresaCalteTorAPIBase();
                                empresa.CNPJ = Util.ConverteParaString(reader["CNPJ"]);
                                empresa.Nome = Util.ConverteParaString(reader["Nome"]);
                                empresa.BancoNome = Util.ConverteParaString(reader["BancoNome"]);
                                empresa.FilialCodigo = Util.ConverteParaString(reader["FilialCodigo"]);
                                empresa.DataCadastro = Util.ConverteParaData(reader["DataCadastro"]);
                                empresa.Email = Util.ConverteParaString(reader["Email"]);
                                empresa.Status = Util.ConverteParaString(reader["Status"]);
                            }
                        }
                    }
                }
                return empresa;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método LerEmpresa." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Lists companies, only Status 'A' by default, and all of them when the flag is false. The
        /// flag's sense is the reverse of ListarCodigoNomeEmpresas, where true means inactive ones
        /// are included.
        /// </summary>
        public static List<EmpresaCalteTorAPIBase> ListarEmpresas(bool exibirSomenteAtivas = true)
        {
            try
            {
                string strConexao = $@" 
                        SELECT CNPJ 
                        , Nome 
                        , BancoNome 
                        , FilialCodigo 
                        , DataCadastro 
                        , Email 
                        , Status 
                FROM   empresas 
                " + (exibirSomenteAtivas ? " WHERE Status = 'A' " : "") + @" ";

                // A successful call always returns a list, empty when no company qualifies.
                List<EmpresaCalteTorAPIBase> empresas = new List<EmpresaCalteTorAPIBase>();

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        connection.Open();

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader == null)
                                return new List<EmpresaCalteTorAPIBase>();

                            while (reader.Read())
                            {
                                EmpresaCalteTorAPIBase empresa = new EmpresaCalteTorAPIBase();
                                empresa.CNPJ = Util.ConverteParaString(reader["CNPJ"]);
                                empresa.Nome = Util.ConverteParaString(reader["Nome"]);
                                empresa.BancoNome = Util.ConverteParaString(reader["BancoNome"]);
                                empresa.FilialCodigo = Util.ConverteParaString(reader["FilialCodigo"]);
                                empresa.DataCadastro = Util.ConverteParaData(reader["DataCadastro"]);
                                empresa.Email = Util.ConverteParaString(reader["Email"]);
                                empresa.Status = Util.ConverteParaString(reader["Status"]);

                                empresas.Add(empresa);
                            }

                            return empresas;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método ListarCodigoNomeEmpresas." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Returns CNPJ and name pairs as CodigoDescricaoModelo, with the CNPJ as code and Nome as
        /// description. With the default false, only Status 'A' companies appear.
        /// </summary>
        public static List<CodigoDescricaoModelo> ListarCodigoNomeEmpresas(bool exibirInativas = false)
        {
            try
            {
                string strConexao = $@" 
                        SELECT CNPJ 
                        , Nome 
                FROM   empresas 
                " + (!exibirInativas ? " WHERE Status = 'A' " : "") + @" ";

                List<CodigoDescricaoModelo> empresas = new List<CodigoDescricaoModelo>();

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        connection.Open();

                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return new List<CodigoDescricaoModelo>();

                            while (reader.Read())
                            {
                                empresas.Add(new CodigoDescricaoModelo(codigo: Util.ConverteParaString(reader["CNPJ"]),
                                                                       descricao: Util.ConverteParaString(reader["Nome"])));
                            }

                            return empresas;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método ListarCodigoNomeEmpresas." + Environment.NewLine + ex.Message);
            }
        }
        #endregion

        #region Configuracoes Conexao
        /// <summary>
        /// Inserts the per-company defaults that later seed each new user's settings through
        /// CadastrarConfiguracaoUsuario. It runs on the command and transaction of
        /// CadastrarEmpresa. Validation sits outside the try, so blank-CNPJ messages are wrapped
        /// only by the caller.
        /// </summary>
        public static bool CadastrarConfiguracaoEmpresaUsuario(ConfigsEmpresaUsuarioCalteTorAPI configEmpresa,
                                                               SqlCommand command)
        {
            if (configEmpresa == null)
                throw new Exception("Parametro Config nulo ou em branco.");

            if (Util.StringVaziaNulaEmBranco(configEmpresa.EmpresaCNPJ))
                throw new Exception("Parametro CNPJEMPRESA nulo ou em branco.");

            try
            {
                string strConexao = $@" 
                    INSERT INTO ConfiguracoesEmpresasUsuarios (  
                    EmpresaCNPJ 
                    , BloqueiaAlteracoesConfiguracoes 
                    , BloqueiaClientes 
                    , VendeSemEstoque 
                    , OcultaPrecosCadastroProdutos 
                    , ExibePrecosSomentePedido 
                    , OcultaEstoque 
                    , ProdutoPelaTabelaCliente 
                    , ItensListaProdutos 
                    , ItensListaClientes 
                    , ItensListaPedidos 
                    , Tema 
                    , PermiteDefinirVendedorNoPedido 
                    ) VALUES(  
                      @EmpresaCNPJ 
                    , @BloqueiaAlteracoesConfiguracoes 
                    , @BloqueiaClientes 
                    , @VendeSemEstoque 
                    , @OcultaPrecosCadastroProdutos 
                    , @ExibePrecosSomentePedido 
                    , @OcultaEstoque 
                    , @ProdutoPelaTabelaCliente 
                    , @ItensListaProdutos 
                    , @ItensListaClientes 
                    , @ItensListaPedidos 
                    , @Tema 
                    , @PermiteDefinirVendedorNoPedido 
                           ) ";

                // The command still carries the company insert's parameters, which must be dropped
                // before this statement's thirteen are added.
                command.Parameters.Clear();

                command.CommandText = strConexao;

                command.Parameters.Add(new SqlParameter("@EmpresaCNPJ", configEmpresa.EmpresaCNPJ));
                command.Parameters.Add(new SqlParameter("@BloqueiaAlteracoesConfiguracoes", configEmpresa.BloqueiaAlteracoesConfiguracoes));
                command.Parameters.Add(new SqlParameter("@BloqueiaClientes", configEmpresa.BloqueiaClientes));
                command.Parameters.Add(new SqlParameter("@VendeSemEstoque", configEmpresa.VendeSemEstoque));
                command.Parameters.Add(new SqlParameter("@OcultaPrecosCadastroProdutos", configEmpresa.OcultaPrecosCadastroProdutos));
                command.Parameters.Add(new SqlParameter("@ExibePrecosSomentePedido", configEmpresa.ExibePrecosSomentePedido));
                command.Parameters.Add(new SqlParameter("@OcultaEstoque", configEmpresa.OcultaEstoque));
                command.Parameters.Add(new SqlParameter("@ProdutoPelaTabelaCliente", configEmpresa.ProdutoPelaTabelaCliente));
                command.Parameters.Add(new SqlParameter("@ItensListaProdutos", configEmpresa.ItensListaProdutos));
                command.Parameters.Add(new SqlParameter("@ItensListaClientes", configEmpresa.ItensListaClientes));
                command.Parameters.Add(new SqlParameter("@ItensListaPedidos", configEmpresa.ItensListaPedidos));
                command.Parameters.Add(new SqlParameter("@Tema", configEmpresa.Tema));
                command.Parameters.Add(new SqlParameter("@PermiteDefinirVendedorNoPedido", configEmpresa.PermiteDefinirVendedorNoPedido));
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método CadastrarConfiguracao." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Overwrites every company-level user setting for the CNPJ. Existing users keep their own
        /// ConfiguracoesUsuarios rows. Only users created afterwards copy the new list sizes and
        /// theme through CadastrarConfiguracaoUsuario.
        /// </summary>
        public static bool AlterarConfiguracaoEmpresaUsuario(ConfigsEmpresaUsuarioCalteTorAPI configEmpresa)
        {
            if (configEmpresa == null)
                throw new Exception("Parametro Config nulo ou em branco.");

            if (Util.StringVaziaNulaEmBranco(configEmpresa.EmpresaCNPJ))
                throw new Exception("Parametro CNPJEMPRESA nulo ou em branco.");    

            try
            {
                string strConexao = $@" UPDATE ConfiguracoesEmpresasUsuarios SET  
                     BloqueiaAlteracoesConfiguracoes = @BloqueiaAlteracoesConfiguracoes 
                    , BloqueiaClientes = @BloqueiaClientes 
                    , VendeSemEstoque = @VendeSemEstoque 
                    , OcultaPrecosCadastroProdutos = @OcultaPrecosCadastroProdutos 
                    , ExibePrecosSomentePedido = @ExibePrecosSomentePedido 
                    , OcultaEstoque = @OcultaEstoque 
                    , ProdutoPelaTabelaCliente = @ProdutoPelaTabelaCliente 
                    , ItensListaProdutos = @ItensListaProdutos 
                    , ItensListaClientes = @ItensListaClientes 
                    , ItensListaPedidos = @ItensListaPedidos 
                    , PermiteDefinirVendedorNoPedido = @PermiteDefinirVendedorNoPedido 
                    , Tema = @Tema 
                 WHERE EmpresaCNPJ = @EmpresaCNPJ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@EmpresaCNPJ", configEmpresa.EmpresaCNPJ));
                        command.Parameters.Add(new SqlParameter("@BloqueiaAlteracoesConfiguracoes", configEmpresa.BloqueiaAlteracoesConfiguracoes));
                        command.Parameters.Add(new SqlParameter("@BloqueiaClientes", configEmpresa.BloqueiaClientes));
                        command.Parameters.Add(new SqlParameter("@VendeSemEstoque", configEmpresa.VendeSemEstoque));
                        command.Parameters.Add(new SqlParameter("@OcultaPrecosCadastroProdutos", configEmpresa.OcultaPrecosCadastroProdutos));
                        command.Parameters.Add(new SqlParameter("@ExibePrecosSomentePedido", configEmpresa.ExibePrecosSomentePedido));
                        command.Parameters.Add(new SqlParameter("@OcultaEstoque", configEmpresa.OcultaEstoque));
                        command.Parameters.Add(new SqlParameter("@ProdutoPelaTabelaCliente", configEmpresa.ProdutoPelaTabelaCliente));
                        command.Parameters.Add(new SqlParameter("@ItensListaProdutos", configEmpresa.ItensListaProdutos));
                        command.Parameters.Add(new SqlParameter("@ItensListaClientes", configEmpresa.ItensListaClientes));
                        command.Parameters.Add(new SqlParameter("@ItensListaPedidos", configEmpresa.ItensListaPedidos));
                        command.Parameters.Add(new SqlParameter("@PermiteDefinirVendedorNoPedido", configEmpresa.PermiteDefinirVendedorNoPedido));
                        command.Parameters.Add(new SqlParameter("@Tema", configEmpresa.Tema));

                        connection.Open();

                        command.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método AlterarConfiguracao." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Reads the company-level user settings by CNPJ into a pre-built object. With no row, that
        /// default object is returned, not null; with several rows, the last one fills it.
        /// Flag-like columns are read as strings and list sizes as integers.
        /// </summary>
        public static ConfigsEmpresaUsuarioCalteTorAPI LerConfiguracoesEmpresaUsuario(string CNPJEmpresa)
        {
            try
            {

                string strConexao = $@" select 
                     EmpresaCNPJ  
                   , BloqueiaAlteracoesConfiguracoes  
                   , BloqueiaClientes  
                   , VendeSemEstoque  
                   , OcultaPrecosCadastroProdutos  
                   , ExibePrecosSomentePedido  
                   , OcultaEstoque  
                   , ProdutoPelaTabelaCliente  
                   , ItensListaProdutos  
                   , ItensListaClientes  
                   , ItensListaPedidos  
                   , PermiteDefinirVendedorNoPedido  
                   , Tema 
                   FROM ConfiguracoesEmpresasUsuarios 
                   WHERE EmpresaCNPJ = @EmpresaCNPJ";

                ConfigsEmpresaUsuarioCalteTorAPI config = new ConfigsEmpresaUsuarioCalteTorAPI();

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = strConexao;
                        command.Parameters.Add(new SqlParameter("@EmpresaCNPJ", CNPJEmpresa));
                        connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return null;

                            while (reader.Read())
                            {
                                config.EmpresaCNPJ = Util.ConverteParaString(reader["EmpresaCNPJ"]);
                                config.BloqueiaAlteracoesConfiguracoes = Util.ConverteParaString(reader["BloqueiaAlteracoesConfiguracoes"]);
                                config.BloqueiaClientes = Util.ConverteParaString(reader["BloqueiaClientes"]);
                                config.VendeSemEstoque = Util.ConverteParaString(reader["VendeSemEstoque"]);
                                config.OcultaPrecosCadastroProdutos = Util.ConverteParaString(reader["OcultaPrecosCadastroProdutos"]);
                                config.ExibePrecosSomentePedido = Util.ConverteParaString(reader["ExibePrecosSomentePedido"]);
                                config.OcultaEstoque = Util.ConverteParaString(reader["OcultaEstoque"]);
                                config.ProdutoPelaTabelaCliente = Util.ConverteParaString(reader["ProdutoPelaTabelaCliente"]);
                                config.ItensListaProdutos = Util.ConverteParaInteiro(reader["ItensListaProdutos"]);
                                config.ItensListaClientes = Util.ConverteParaInteiro(reader["ItensListaClientes"]);
                                config.ItensListaPedidos = Util.ConverteParaInteiro(reader["ItensListaPedidos"]);
                                config.PermiteDefinirVendedorNoPedido = Util.ConverteParaString(reader["PermiteDefinirVendedorNoPedido"]);
                                config.Tema = Util.ConverteParaString(reader["Tema"]);
                            }
                        }
                    }
                }
                return config;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método Ler." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Inserts the company's configuration row on the caller's command, inside the transaction
        /// of CadastrarEmpresa. The statement fills sixteen columns, the CNPJ plus fifteen
        /// settings.
        /// </summary>
        public static bool CadastrarConfiguracaoEmpresa(ConfigsEmpresaCalteTorAPI configEmpresa,
                                                        SqlCommand command)
        {
            if (configEmpresa == null)
                throw new Exception("Parametro Config nulo ou em branco.");

            if (Util.StringVaziaNulaEmBranco(configEmpresa.EmpresaCNPJ))
                throw new Exception("Parametro CNPJEMPRESA nulo ou em branco.");

            // The SQL text is built before the try. Only the command work below is wrapped with
            // this method's name.
            string strConexao = $@" INSERT INTO ConfiguracoesEmpresas (   
                    EmpresaCNPJ  
                   ,CliforCarteira  
                   ,CliforCategoriaCredito  
                   ,CliforGrupoPreco  
                   ,CliforGrupoImposto  
                   ,PedidoOPeracao  
                   ,PedidoFato  
                   ,PedidoNatureza  
                   ,PedidoCentroCusto  
                   ,PedidoTipo 
                   ,InativaProdutoSemPreco  
                   ,TabelaPrecoPadrao  
                   ,ProdutosPrecosTabelaPrecos 
                   ,ExportaParaMobile  
                   ,ExportaParaEcommerce  
                   ,ExportaParaNFCE  
               ) VALUES(   
                    @EmpresaCNPJ  
                   ,@CliforCarteira  
                   ,@CliforCategoriaCredito  
                   ,@CliforGrupoPreco  
                   ,@CliforGrupoImposto  
                   ,@PedidoOPeracao  
                   ,@PedidoFato  
                   ,@PedidoNatureza  
                   ,@PedidoCentroCusto  
                   ,@PedidoTipo 
                   ,@InativaProdutoSemPreco  
                   ,@TabelaPrecoPadrao  
                   ,@ProdutosPrecosTabelaPrecos 
                   ,@ExportaParaMobile  
                   ,@ExportaParaEcommerce  
                   ,@ExportaParaNFCE  
                      ) ";
            try
            {

                // Required, because the command still holds the parameters of the insert that
                // CadastrarConfiguracaoEmpresaUsuario ran on it just before.
                command.Parameters.Clear();

                command.CommandText = strConexao;

                command.Parameters.Add(new SqlParameter("@EmpresaCNPJ", configEmpresa.EmpresaCNPJ));
                command.Parameters.Add(new SqlParameter("@CliforCarteira", configEmpresa.CliforCarteira));
                command.Parameters.Add(new SqlParameter("@CliforCategoriaCredito", configEmpresa.CliforCategoriaCredito));
                command.Parameters.Add(new SqlParameter("@CliforGrupoPreco", configEmpresa.CliforGrupoPreco));
                command.Parameters.Add(new SqlParameter("@CliforGrupoImposto", configEmpresa.CliforGrupoImposto));
                command.Parameters.Add(new SqlParameter("@PedidoOPeracao",     configEmpresa.PedidoOPeracao));
                command.Parameters.Add(new SqlParameter("@PedidoFato", configEmpresa.PedidoFato));
                command.Parameters.Add(new SqlParameter("@PedidoNatureza", configEmpresa.PedidoNatureza));
                command.Parameters.Add(new SqlParameter("@PedidoCentroCusto", configEmpresa.PedidoCentroCusto));
                command.Parameters.Add(new SqlParameter("@PedidoTipo", configEmpresa.PedidoTipo));
                command.Parameters.Add(new SqlParameter("@InativaProdutoSemPreco", configEmpresa.InativaProdutoSemPreco));
                command.Parameters.Add(new SqlParameter("@TabelaPrecoPadrao", configEmpresa.TabelaPrecoPadrao));
                command.Parameters.Add(new SqlParameter("@ProdutosPrecosTabelaPrecos", configEmpresa.ProdutosPrecosTabelaPrecos));
                command.Parameters.Add(new SqlParameter("@ExportaParaMobile", configEmpresa.ExportaParaMobile));
                command.Parameters.Add(new SqlParameter("@ExportaParaEcommerce", configEmpresa.ExportaParaEcommerce));
                command.Parameters.Add(new SqlParameter("@ExportaParaNFCE", configEmpresa.ExportaParaNFCE));
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método CadastrarConfiguracaoEmpresa." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Overwrites all fifteen configuration columns for the CNPJ with the object's values; the
        /// CNPJ only locates the row. Returns true whether or not a row matched.
        /// </summary>
        public static bool AlterarConfiguracaoEmpresa(ConfigsEmpresaCalteTorAPI configEmpresa)
        {
            if (configEmpresa == null)
                throw new Exception("Parametro Config nulo ou em branco.");

            if (Util.StringVaziaNulaEmBranco(configEmpresa.EmpresaCNPJ))
                throw new Exception("Parametro CNPJEMPRESA nulo ou em branco.");

            try
            {
                string strConexao = $@" UPDATE ConfiguracoesEmpresas SET   
                    CliforCarteira = @CliforCarteira  
                   ,CliforCategoriaCredito = @CliforCategoriaCredito  
                   ,CliforGrupoPreco = @CliforGrupoPreco  
                   ,CliforGrupoImposto = @CliforGrupoImposto  
                   ,PedidoOPeracao = @PedidoOPeracao  
                   ,PedidoFato = @PedidoFato  
                   ,PedidoNatureza = @PedidoNatureza  
                   ,PedidoCentroCusto = @PedidoCentroCusto  
                   ,PedidoTipo = @PedidoTipo 
                   ,InativaProdutoSemPreco = @InativaProdutoSemPreco  
                   ,TabelaPrecoPadrao = @TabelaPrecoPadrao  
                   ,ProdutosPrecosTabelaPrecos = @ProdutosPrecosTabelaPrecos  
                   ,ExportaParaMobile = @ExportaParaMobile  
                   ,ExportaParaEcommerce = @ExportaParaEcommerce  
                   ,ExportaParaNFCE = @ExportaParaNFCE 
                 WHERE EmpresaCNPJ = @EmpresaCNPJ";

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.Connection = connection;
                        command.CommandText = strConexao;

                        command.Parameters.Add(new SqlParameter("@EmpresaCNPJ", configEmpresa.EmpresaCNPJ));
                        command.Parameters.Add(new SqlParameter("@CliforCarteira", configEmpresa.CliforCarteira));
                        command.Parameters.Add(new SqlParameter("@CliforCategoriaCredito", configEmpresa.CliforCategoriaCredito));
                        command.Parameters.Add(new SqlParameter("@CliforGrupoPreco", configEmpresa.CliforGrupoPreco));
                        command.Parameters.Add(new SqlParameter("@CliforGrupoImposto", configEmpresa.CliforGrupoImposto));
                        command.Parameters.Add(new SqlParameter("@PedidoOPeracao", configEmpresa.PedidoOPeracao));
                        command.Parameters.Add(new SqlParameter("@PedidoFato", configEmpresa.PedidoFato));
                        command.Parameters.Add(new SqlParameter("@PedidoNatureza", configEmpresa.PedidoNatureza));
                        command.Parameters.Add(new SqlParameter("@PedidoCentroCusto", configEmpresa.PedidoCentroCusto));
                        command.Parameters.Add(new SqlParameter("@PedidoTipo", configEmpresa.PedidoTipo));
                        command.Parameters.Add(new SqlParameter("@InativaProdutoSemPreco", configEmpresa.InativaProdutoSemPreco));
                        command.Parameters.Add(new SqlParameter("@TabelaPrecoPadrao", configEmpresa.TabelaPrecoPadrao));
                        command.Parameters.Add(new SqlParameter("@ProdutosPrecosTabelaPrecos", configEmpresa.ProdutosPrecosTabelaPrecos));
                        command.Parameters.Add(new SqlParameter("@ExportaParaMobile", configEmpresa.ExportaParaMobile));
                        command.Parameters.Add(new SqlParameter("@ExportaParaEcommerce", configEmpresa.ExportaParaEcommerce));
                        command.Parameters.Add(new SqlParameter("@ExportaParaNFCE", configEmpresa.ExportaParaNFCE));

                        connection.Open();

                        command.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método AlterarConfiguracao." + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Follows the same pattern as the other settings reads. A pre-built
        /// ConfigsEmpresaCalteTorAPI is returned even when no row matches. Every column, including
        /// those named like flags, is read as a string.
        /// </summary>
        public static ConfigsEmpresaCalteTorAPI LerConfiguracoesEmpresa(string CNPJEmpresa)
        {
            try
            {
                string strConexao = $@" SELECT   
                     EmpresaCNPJ  
                   ,CliforCarteira  
                   ,CliforCategoriaCredito  
                   ,CliforGrupoPreco  
                   ,CliforGrupoImposto  
                   ,PedidoOPeracao  
                   ,PedidoFato  
                   ,PedidoNatureza  
                   ,PedidoCentroCusto  
                   ,PedidoTipo 
                   ,InativaProdutoSemPreco  
                   ,TabelaPrecoPadrao  
                   ,ProdutosPrecosTabelaPrecos  
                   ,ExportaParaMobile  
                   ,ExportaParaEcommerce  
                   ,ExportaParaNFCE  
                   FROM ConfiguracoesEmpresas  
                   WHERE             EmpresaCNPJ = @EmpresaCNPJ";

                ConfigsEmpresaCalteTorAPI config = new ConfigsEmpresaCalteTorAPI();

                using (SqlConnection connection = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        command.CommandText = strConexao;
                        command.Parameters.Add(new SqlParameter("@EmpresaCNPJ", CNPJEmpresa));
                        connection.Open();
                        using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
                        {
                            if (reader == null)
                                return null;

                            while (reader.Read())
                            {
                                config.EmpresaCNPJ = Util.ConverteParaString(reader["EmpresaCNPJ"]);
                                config.CliforCarteira = Util.ConverteParaString(reader["CliforCarteira"]);
                                config.CliforCategoriaCredito = Util.ConverteParaString(reader["CliforCategoriaCredito"]);
                                config.CliforGrupoPreco = Util.ConverteParaString(reader["CliforGrupoPreco"]);
                                config.CliforGrupoImposto = Util.ConverteParaString(reader["CliforGrupoImposto"]);
                                config.PedidoOPeracao = Util.ConverteParaString(reader["PedidoOPeracao"]);
                                config.PedidoFato = Util.ConverteParaString(reader["PedidoFato"]);
                                config.PedidoNatureza = Util.ConverteParaString(reader["PedidoNatureza"]);
                                config.PedidoCentroCusto = Util.ConverteParaString(reader["PedidoCentroCusto"]);
                                config.PedidoTipo = Util.ConverteParaString(reader["PedidoTipo"]);
                                config.InativaProdutoSemPreco = Util.ConverteParaString(reader["InativaProdutoSemPreco"]);
                                config.TabelaPrecoPadrao = Util.ConverteParaString(reader["TabelaPrecoPadrao"]);
                                config.ProdutosPrecosTabelaPrecos = Util.ConverteParaString(reader["ProdutosPrecosTabelaPrecos"]);
                                config.ExportaParaMobile = Util.ConverteParaString(reader["ExportaParaMobile"]);
                                config.ExportaParaEcommerce = Util.ConverteParaString(reader["ExportaParaEcommerce"]);
                                config.ExportaParaNFCE = Util.ConverteParaString(reader["ExportaParaNFCE"]);
                            }
                        }
                    }
                }
                return config;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao executar método Ler." + Environment.NewLine + ex.Message);
            }
        }
        #endregion

        #region Banco Cliente
        /// <summary>
        /// Lista bancos do servidor
        /// </summary>
        /// <returns>Retorna lista dos nomes do banco de dados</returns>
        public static List<string> ListarBancosClientes()
        {
            // The list starts with an empty string, so the first entry is always blank and the
            // database names follow. For a server holding databases a and b, the result is '',
            // 'A', 'B'.
            List<string> lstBancos = new List<string>();
            lstBancos.Add("");
            try
            {
                // Uses the main connection string. sys.databases then lists every database that
                // login can see, system databases included, each upper-cased below.
                using (SqlConnection con = new SqlConnection(RegraNegocio.ConexaoCalteTorAPI))
                {
                    con.Open();

                    using (SqlCommand cmd = new SqlCommand("SELECT name from sys.databases", con))
                    {
                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                lstBancos.Add(Util.ConverteParaString(dr[0]).ToUpper());
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure, including a failed connection, returns null instead of throwing,
                // unlike the methods above. Callers must therefore test for null.
                return null;
            }
            return lstBancos;
        }

        /// <summary>
        /// Classe anonima que retorna na Lista os dados das filiais do cliente
        /// </summary>
        /// <param name="stringConexaoBancoCliente">String conexao com o banco do cliente</param>
        /// <returns>Lista de filiais</returns>
        public static List<object> ListarFiliaisCliente(string stringConexaoBancoCliente)
        {
            // Connects to the client database named by the caller's connection string, not the
            // main one. Each branch comes back as an anonymous object with Codigo, CNPJ and Nome.
            // As those types are anonymous inside List<object>, callers reach the properties
            // through means such as serialization or reflection.
            try
            {
                var lstFiliaisCliente = new List<object>();

                using (SqlConnection sqlConnection = new SqlConnection(stringConexaoBancoCliente))
                {
                    sqlConnection.Open();
                    using (SqlCommand cmd = new SqlCommand(@"SELECT filiais.Codigo, filiais.Nome, filiais.CNPJ from filiais", sqlConnection))
                    {
                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                lstFiliaisCliente.Add(new
                                {
                                    Codigo = Util.ConverteParaString(dr["Codigo"]),
                                    CNPJ = Util.ConverteParaString(dr["CNPJ"]),
                                    Nome = Util.ConverteParaString(dr["Nome"])
                                });
                            }
                        }
                    }
                }

                return lstFiliaisCliente;
            }
            catch (Exception)
            {
                // Errors are swallowed. Null means failure, while an empty list means the query
                // ran and found no branches.
                return null;
            }
        }

        /// <summary>
        /// Lista vendedores do cliente
        /// </summary>
        /// <param name="stringConexaoBancoCliente">String conexao com o banco do cliente</param>
        /// <returns>Em caso de erros, retorna null</returns>
        public static List<VendedorResumidoCalteTorAPI> ListarVendedoresCliente(string stringConexaoBancoCliente, string cnpjFilial)
        {
            try
            {
                // Selects active sellers (Status 'A') whose branch, joined on its code, has the
                // given CNPJ. A CNPJ matching no branch gives an empty list rather than null.
                string strlConexao =
                        @" SELECT 
                        v.Codigo  
                       , v.Nome   
                       , v.Celular   
                       , v.EMail  
                       FROM Vendedores v  
                       INNER JOIN Filiais f on f.codigo = v.filial and f.CNPJ = @CNPJFilial  
                       WHERE v.Status = 'A'  
                       ";

                List<VendedorResumidoCalteTorAPI> lstVendedoresCliente = new List<VendedorResumidoCalteTorAPI>();

                using (SqlConnection sqlConnection = new SqlConnection(stringConexaoBancoCliente))
                {
                    using (SqlCommand cmd = new SqlCommand(strlConexao, sqlConnection))
                    {
                        cmd.Parameters.Add(new SqlParameter("@CNPJFilial", cnpjFilial));
                        // Opened after the parameter is set. Any failure in opening or reading
                        // becomes a null return through the catch below.
                        sqlConnection.Open();
                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                lstVendedoresCliente.Add(new
                                VendedorResumidoCalteTorAPI()
                                {
                                    Codigo = Util.ConverteParaString(dr["Codigo"]),
                                    Nome = Util.ConverteParaString(dr["Nome"]),
                                    Celular = Util.ConverteParaString(dr["Celular"]),
                                    EMail = Util.ConverteParaString(dr["EMail"])
                                });
                            }
                        }
                    }
                }

                return lstVendedoresCliente;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Preenche no usuario o codigo e nivel de liberacao de um vendedor no banco do cliente
        /// </summary>
        /// <param name="stringConexaoBancoCliente">Conexao no banco do cliente</param>
        /// <param name="codigoVendedor">Codigo do vendedor</param>
        /// <param name="usuarioAPI">Usuario que recebe o operador e a liberacao</param>
        /// <returns>Null caso ocorra erros, lista vazia caso corra tudo bem</returns>
        public static List<object> RetornaUsuarioLiberacao(string stringConexaoBancoCliente, string codigoVendedor, UsuarioCalteTorAPI usuarioAPI)
        {
            // Looks up in the client database the operator linked to a seller, plus that
            // operator's clearance, and writes both onto usuarioAPI as a side effect. A seller
            // with no linked operator leaves Operador and Liberacao as they were. A null
            // usuarioAPI only fails once a row is read, and that failure also becomes null.
            string strlConexao = @"select 
	                                Usuarios.Codigo, 
	                                RegrasSeguranca.Liberacao
                                from Usuarios 
                                inner join RegrasSeguranca on RegrasSeguranca.Codigo = Usuarios.RegraSeguranca
                                inner join UsuariosVendedores on UsuariosVendedores.Usuario = Usuarios.Codigo
                                where UsuariosVendedores.Vendedor = @Vendedor          
                                ";
            try
            {
                var lstLiberacaoUsuario = new List<object>();

                using (SqlConnection sqlConnection = new SqlConnection(stringConexaoBancoCliente))
                {
                    sqlConnection.Open();
                    using (SqlCommand cmd = new SqlCommand(strlConexao, sqlConnection))
                    {
                        cmd.Parameters.Add(new SqlParameter("@Vendedor", codigoVendedor));
                        using (IDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // Both values are overwritten on each row, so with several linked
                                // operators only the last row read remains on usuarioAPI.
                                usuarioAPI.Operador = Util.ConverteParaString(dr["Codigo"]);
                                usuarioAPI.Liberacao = Util.ConverteParaString(dr["Liberacao"]);
                            }
                        }
                    }
                }

                return lstLiberacaoUsuario;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}

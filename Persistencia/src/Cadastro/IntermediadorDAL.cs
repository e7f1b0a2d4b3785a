/*
 * Reads, checks, inserts, updates and deletes rows of the Intermediadores table, and builds the
 * list and combo data sets for it, each call on its own SQL Server connection from
 * RegraNegocio.Conexao. Incluir, Alterar and Excluir run the same gate in turn before touching the
 * table: field validation through Consistir (except in Excluir), a row-existence test through
 * Existe, then a permission check through PermissaoDAL. After each successful write, a row is
 * added to the audit log through LoggDAL.Incluir. Database errors inside the try blocks are
 * rethrown as a new Exception whose text starts with the class name and ends with the inner
 * message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using Modelo;
namespace Persistencia.Cadastro {

    /// <summary>Data Access Layer class for Intermediador</summary>
    public class IntermediadorDAL  {

        /// <summary>Carrega um registro de intermediador</summary>
        public static bool Ler(Intermediador intermediador) {
            // Starts as true and is only turned false when the query returns no row, so a missing
            // record is reported by the return value, not by an exception.
            bool carregou = true;

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                // Open runs outside the try, so a connection failure reaches the caller unwrapped,
                // without the "IntermediadorDAL" prefix.
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try {
                    // The lookup key is the Id already set on the object passed in; "top 1" limits
                    // the result to at most one row, so the loop below runs zero or one time.
                    string scriptLernItens = "" +
                        " select top 1 "+
                        " Codigo, "+
                        " Nome, "+
                        " Login, "+
                        " CNPJ "+
                        " from Intermediadores "+
                        " where Codigo = @Codigo ";

                    command.CommandText = scriptLernItens;
                    command.Parameters.Add(new SqlParameter("@Codigo", intermediador.Id));
                    bool encontrou = false;
                    using(SqlDataReader dataReader = command.ExecuteReader()) {
                        while(dataReader.Read()) {
                            encontrou = true;
                            // The loaded values overwrite the fields of the caller's object in
                            // place; when no row matches, every field, Id included, keeps what the
                            // caller put there.
                            intermediador.Id = dataReader["Codigo"].ToString();
                            intermediador.Nome = (string)dataReader["Nome"].ToString();
                            intermediador.Login = (string)dataReader["Login"].ToString();
                            intermediador.CNPJ = (string)dataReader["CNPJ"].ToString();
                        }
                    }

                    if(!encontrou) {
                        carregou = false;
                    }

                } catch(Exception e) {
                    // Only the inner message is carried over into the new exception text, prefixed
                    // with the class name and a line break.
                    throw new Exception("IntermediadorDAL - Falha na leitura de intermediador. \n" + e.Message);
                }
                return carregou;
            }
        }


        /// <summary>Verificar a existencia de um intermediador pelo código</summary>
        public static bool Existe(string codigo) {
            // Answers through count(*), so any number of rows with the same Codigo counts as
            // existing; only a count of zero gives false.
            bool existe = true;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try {
                    command.CommandText = "select count(*) from Intermediadores where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // The count(*) result comes back as an Int32 boxed in an object, which is why
                    // the direct cast to int is used.
                    int numeroRegistros = (int)command.ExecuteScalar();

                    if(numeroRegistros == 0) {
                        existe = false;
                    }
                } catch(Exception e) {
                    throw new Exception("IntermediadorDAL - Falha na leitura rápida de intermediador. \n" + e.Message);
                }
                return existe;
            }
        }


        /// <summary>Verificar a existencia de um intermediador pelo código usando uma transação</summary>
        public static bool Existe(string codigo, SqlCommand command) {
            // Reuses the caller's command, so the query runs on whatever connection and
            // transaction the caller attached to it, and the command's text and parameters are
            // replaced by this query.
            bool existe = true;
            try {
                command.CommandText = "select count(*) from Intermediadores where Codigo = @Codigo ";
                // Clearing first drops any parameters left from the caller's previous use of the
                // same command, so only @Codigo is sent.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                int numeroRegistros = (int)command.ExecuteScalar();

                if(numeroRegistros == 0) {
                    existe = false;
                }
            } catch(Exception e) {
                throw new Exception("IntermediadorDAL - Falha na leitura rápida de intermediador com transação. \n" + e.Message);
            }
            return existe;
        }

        /// <summary>Inclui uma intermediador</summary>
        public static string Incluir(Intermediador intermediador) {
            // Consistir returns an empty string when every field passes, or one message line per
            // failing field; any non-empty text aborts the insert before the database is queried.
            string erro = Consistir(intermediador);
            if(!erro.Equals("")) {
                throw new Exception("IntermediadorDAL - Erros detectados.\n" + erro);
            }

            // This existence check runs on its own connection before the insert opens another, so
            // the insert below is the first write made by this method.
            if(Existe(intermediador.Id)) {
                throw new Exception("IntermediadorDAL - Já existe o intermediador.");
            }

            // Permission is checked against the "Tabelas" area with the "INCL" operation code; the
            // same codes are later written to the log for the insert.
            if(!PermissaoDAL.PodeOperar(Comum.RegraSeguranca, "Tabelas", "INCL")) {
                throw new Exception("IntermediadorDAL - Operação negada.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using(SqlCommand command = connection.CreateCommand()) {
                    try {
                        connection.Open();
                        string scriptIncluirhecho =
                            " insert into Intermediadores ( "+
                            " Codigo, "+
                            " Nome, "+
                            " Login, "+
                            " CNPJ "+
                            " ) Values ( "+
                            " @Codigo, "+
                            " @Nome, "+
                            " @Login, "+
                            " @CNPJ "+
                            " )";
    
                        command.CommandText = scriptIncluirhecho;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", intermediador.Id));
                        command.Parameters.Add(new SqlParameter("@Nome",   intermediador.Nome));
                        command.Parameters.Add(new SqlParameter("@Login",   intermediador.Login));
                        command.Parameters.Add(new SqlParameter("@CNPJ",   intermediador.CNPJ));
                        command.ExecuteNonQuery();

                        // The log row goes through LoggDAL.Incluir, which opens its own
                        // connection, so it is not part of the insert; if it throws, the inserted
                        // row stays and the error is rethrown with the inclusion-failure prefix.
                        LoggDAL.Incluir("Intermediador", intermediador.Id, "INCL", "");
    
                    }
                    catch (Exception e) {
                        throw new Exception("IntermediadorDAL - Falha na inclusão de intermediador. \n" + e.Message);
                    }
                }
            }
            // Success returns an empty string; every failure path above throws instead of
            // returning text.
            return "";
        }


        /// <summary>Alterar um intermediador</summary>
        public static string Alterar(Intermediador intermediador) {
            // Same validation, existence and permission sequence as Incluir, except the record
            // must already exist and the permission code is "ALTE".
            string erro = Consistir(intermediador);
            if(!erro.Equals("")) {
                throw new Exception("IntermediadorDAL - Erros detectados.\n" + erro);
            }

            if(!Existe(intermediador.Id)) {
                throw new Exception("IntermediadorDAL - Intermediador não existe.");
            }

            if(!PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "ALTE")) {
                throw new Exception("IntermediadorDAL - Operação negada.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using(SqlCommand command = connection.CreateCommand()) {
                    connection.Open();

                    try {
                        // Codigo is only used in the WHERE clause, so an update can change Nome,
                        // Login and CNPJ but never the key.
                        string scriptUpdatehecho = "" +
                            " update Intermediadores set "+
                            " Nome = @Nome, "+
                            " Login = @Login,"+
                            " CNPJ = @CNPJ "+
                            " where Codigo = @Codigo ";


                        command.CommandText = scriptUpdatehecho;
                        command.Connection = connection;
                        command.Parameters.Add(new SqlParameter("@Codigo",   intermediador.Id));
                        command.Parameters.Add(new SqlParameter("@Nome",     intermediador.Nome));
                        command.Parameters.Add(new SqlParameter("@Login",    intermediador.Login));
                        command.Parameters.Add(new SqlParameter("@CNPJ",     intermediador.CNPJ));
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("Intermediador", intermediador.Id, "ALTE", "");


                    }
                    catch (Exception e) {
                        throw new Exception("IntermediadorDAL - Falha na alteração de intermediador. \n" + e.Message);
                    }
                    // At this point erro is always empty, since a non-empty validation result
                    // threw earlier, so the method returns "" on success.
                    return erro;
                }

            }
        }


        /// <summary>Excluir um intermediador</summary>
        public static string Excluir(Intermediador intermediador) {

            // Excluir runs no field validation; it only needs the Id of the object to exist.
            string erro = "";
            if(!Existe(intermediador.Id)) {
                throw new Exception("IntermediadorDAL - Não existe o intermediador.");
            }
            // Refuses the delete when UtilPersistencia.PodeExcluir reports that the
            // Intermediadores code is referenced elsewhere, before any permission check or
            // connection is made.
            if(!Persistencia._Util.UtilPersistencia.PodeExcluir("Intermediadores", intermediador.Id, null)) {
                throw new Exception("IntermediadorDAL - Não pode ser excluído - Há referência em outra tabela. ");
            }
            if(!PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "EXCL")) {
                throw new Exception("IntermediadorDAL - Operação negada.");
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using(SqlCommand command = connection.CreateCommand()) {
                    connection.Open();

                    string script = " delete from Intermediadores where Codigo = @Codigo ";

                    try {
                        command.CommandText = script;
                        command.Parameters.Add(new SqlParameter("@Codigo", intermediador.Id));
                        command.ExecuteNonQuery();

                        LoggDAL.Incluir("Intermediador", intermediador.Id, "EXCL", "");

                    }
                    catch (Exception e) {
                        // The Id is trimmed only for the error text; the delete itself used the
                        // untrimmed value as the parameter.
                        throw new Exception("IntermediadorDAL - Falha na exclusão de intermediador com código " + intermediador.Id.Trim()+ "\n" + e.Message);
                    }
                    return erro;
                }
            }
        }


        /// <summary>Método que consiste as regras de entrada de dados de intermediador</summary>
        public static string Consistir(Intermediador intermediador) {

            // Every field is checked even after an earlier one fails, so the result lists all
            // problems at once; for example an invalid code and an invalid CNPJ give two lines,
            // the "Código inválido." line first, each ending in Environment.NewLine.
            string mensagem = "";
            mensagem += ConsistirCodigo(intermediador.Id);
            mensagem += ConsistirNome(intermediador.Nome);
            mensagem += ConsistirLogin(intermediador.Login);
            mensagem += ConsistirCNPJ(intermediador.CNPJ);

            return mensagem;
        }

        /// <summary>Método que consiste as regras de entrada dos dados de intermediador</summary>
        public static string ConsistirCodigo(string x) {
            string mensagem = "";
            // A non-empty result from Util.ConsistirAlfa is treated as failure; 16 is the limit
            // passed for the code, and the same helper gets 40 for Nome and 60 for Login below.
            if(Modelo._Util.Util.ConsistirAlfa(x, 16) != "") {
                // The rejected value itself is echoed in the message after the label.
                mensagem = "Código inválido. " + x + Environment.NewLine;
            }
            return mensagem;
        }
        /// <summary>Método que consiste as regras de entrada dos dados de intermediador</summary>
        public static string ConsistirNome(string x) {
            string mensagem = "";
            if(Modelo._Util.Util.ConsistirAlfa(x, 40) != "") mensagem = "Nome invalido. " + x + Environment.NewLine;
            return mensagem;
        }
        /// <summary>Método que consiste as regras de entrada dos dados de intermediador</summary>
        public static string ConsistirLogin(string x) {
            string mensagem = "";
            if(Modelo._Util.Util.ConsistirAlfa(x, 60) != "") mensagem = "Login invalido. " + x + Environment.NewLine;
            return mensagem;
        }
        /// <summary>Método que consiste as regras de entrada dos dados de intermediador</summary>
        public static string ConsistirCNPJ(string x) {
            string mensagem = "";
            // The CNPJ check uses Util.IsCnpj instead of a length limit, so it rejects any value
            // that helper does not accept.
            if(!Modelo._Util.Util.IsCnpj(x)) {
                mensagem = "CNPJ inválido. " + x + Environment.NewLine;
            }
            return mensagem;
        }


        /// <summary>Carrega uma coleção intermediador</summary>
        public static IList<Intermediador> GetTable() {

            // Returns an empty list, not null, when the table has no rows.
            IList<Intermediador> lista = new List<Intermediador>();

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                connection.Open();

                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try {
                    // Unlike Ler, there is no WHERE or top clause, so every row is loaded, sorted
                    // by Codigo.
                    string scriptSelecthecho    = "" +
                        " select " +
                        " Codigo, " +
                        " Nome, " +
                        " Login, " +
                        " CNPJ " +
                        " from Intermediadores " +
                        " order by Codigo ";

                    command.CommandText = scriptSelecthecho;

                    using(var dataReader = command.ExecuteReader()) {
                        while(dataReader.Read()) {
                            // A new object is created per row, so the list entries share no state
                            // with one another.
                            Intermediador intermediador = new Intermediador();

                            intermediador.Id = (string)dataReader["Codigo"].ToString();
                            intermediador.Nome = (string)dataReader["Nome"].ToString();
                            intermediador.Login = (string)dataReader["Login"].ToString();
                            intermediador.CNPJ = (string)dataReader["CNPJ"].ToString();
                            lista.Add(intermediador);
                        }
                    }
                }
                catch(Exception e) {
                    throw new Exception("IntermediadorDAL - Falha na coleta de intermediadors. \n" + e.Message);
                }
            }
            return lista;
        }

        /// <summary>Carrega um dataset para usar como fonte do combo</summary>
        public static DataSet GetCombo() {
            DataSet ds = new DataSet();
            // The display column joins the trimmed name and code, so Nome "Loja A  " with Codigo
            // "01" shows as "Loja A [01]"; Codigo stays untrimmed as the value column.
            // PesquisaDAL.Pesquisar receives the query and the DataSet to fill.
            PesquisaDAL.Pesquisar(
                " select " +
                "   (TRIM(Nome) + ' [' + TRIM(Codigo) + ']') as Nome, " +
                "   Codigo as Codigo " +
                " from Intermediadores " +
                " order by Codigo "
                , ds);
            return ds;
        }

        /// <summary>Carrega um dataset para usar como fonte do combo com a opção nenhum</summary>
        public static DataSet GetComboNenhum() {
            DataSet ds = new DataSet();
            // The union adds one extra row, labelled 'Nenhum', with an empty Codigo; the ORDER BY
            // applies to the whole union, and since an empty string sorts before the other codes,
            // that row normally comes first. Union also merges rows that are identical in both
            // columns.
            PesquisaDAL.Pesquisar(
                " select " +
                "   (TRIM(Nome) + ' [' + TRIM(Codigo) + ']') as Nome, " +
                "   Codigo as Codigo " +
                " from Intermediadores " +
                " union " +
                " select " +
                "   'Nenhum' as Nome, " +
                "   '' as Codigo " +
                " order by Codigo "
                , ds);
            return ds;
        }
    }
}

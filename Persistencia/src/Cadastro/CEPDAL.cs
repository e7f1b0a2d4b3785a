/*
 * Reads, validates, inserts, updates and deletes rows of the CEP table, and fills that table from
 * the Clifor table. Every public method except one opens its own connection from
 * RegraNegocio.Conexao; the Ler overload that takes a command runs on whatever connection and
 * transaction the caller set on it. Incluir and Alterar follow one order: Consistir builds an
 * error text from the per-field validators, Existe checks the key on a separate connection, then a
 * one-statement transaction runs and, after commit, LoggDAL records the action. Excluir skips the
 * Consistir step. CriaCEPCliFor chains these pieces by reading candidate rows first and then
 * calling Existe and Incluir for each.
 */
using System;
using System.Collections.Generic;
using Modelo.Cadastro;
using Modelo._Util;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;

namespace Persistencia.Cadastro
{
    public class CEPDAL
    {
        /// <summary>
        /// Wraps the command-based overload with a fresh connection. The connection is opened
        /// outside the try, so a failure to open is not rewrapped. Errors from the inner call
        /// arrive already prefixed, so a failure message carries both the "leitura conectada" and
        /// the "leitura de CEP" texts.
        /// </summary>
        public static string Ler(CEP cep)
        {
            string Msg = "";
            using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                objConnection.Open();
                SqlCommand sqlCommand = objConnection.CreateCommand();
                sqlCommand.Connection = objConnection;

                try
                {
                    Msg = Ler(cep, sqlCommand);
                }
                catch (Exception e)
                {
                    throw new Exception("CEPDAL - Falha na leitura conectada de CEP. \n" + e.Message);
                }

                return Msg;
            }
        }

        /// <summary>
        /// Fills the given CEP in place and returns "" when found, or a "Não existe" message when
        /// not found; a missing row is not an exception. Taking the command lets a caller run this
        /// lookup inside its own connection or transaction.
        /// </summary>
        public static string Ler(CEP cep, SqlCommand command)
        {
            string Msg = "";

            try
            {
                // The left join with coalesce keeps a CEP row whose CodMunicipio has no Municipios
                // match, giving NomeMunicipio an empty string instead of NULL.
                string sql = " select top 1 \r\n   CEP.CEP, " +
                             "\r\n   CEP.Logradouro, " +
                             "\r\n   CEP.Cidade, " +
                             "\r\n   CEP.Bairro, " +
                             "\r\n   CEP.UF, " +
                             "\r\n   CEP.Pais,\r\n   CEP.CodMunicipio,\r\n   coalesce(Municipios.Nome, '') as NomeMunicipio\r\n  from CEP\r\n       left join Municipios\r\n         on Municipios.Codigo = CEP.CodMunicipio\r\n where CEP.CEP = @Id ";

                command.CommandText = sql;
                // Clearing is needed because the caller's command may still hold parameters from
                // an earlier statement, and a second @Id would break the query.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Id", cep.Id.Trim()));

                bool encontrado = false;
                using (SqlDataReader dataReader = command.ExecuteReader())
                {
                    // "top 1" limits this loop to at most one pass; the flag below is what tells
                    // found from not found.
                    while (dataReader.Read())
                    {
                        encontrado = true;
                        // On a match the Id is replaced by the stored key, trimmed and uppercased.
                        // The not-found message below instead shows the Id exactly as the caller
                        // passed it.
                        cep.Id = dataReader["CEP"].ToString().Trim().ToUpper();
                        cep.Logradouro = dataReader["Logradouro"].ToString().Trim();
                        // Cidade is taken from the joined municipality name and not from the
                        // CEP.Cidade column, so a CEP without a matching municipality comes back
                        // with an empty Cidade.
                        cep.Cidade = dataReader["NomeMunicipio"].ToString();
                        cep.Bairro = dataReader["Bairro"].ToString();
                        cep.Estado = dataReader["UF"].ToString();
                        cep.Pais = dataReader["Pais"].ToString();
                        cep.CodMunicipio = dataReader["CodMunicipio"].ToString().Trim();
                        cep.NomeMunicipio = dataReader["NomeMunicipio"].ToString().Trim();
                    }
                }

                if (!encontrado)
                {
                    Msg = "Não existe o CEP " + cep.Id;
                }
            }
            catch (Exception e)
            {
                throw new Exception("CEPDAL - Falha na leitura de CEP. \n" + e.Message);
            }

            return Msg;
        }

        /// <summary>
        /// Returns false only when the count is zero, so duplicate keys still read as true. Callers
        /// use this as a precondition before writing, and each call opens a separate connection
        /// outside any caller transaction.
        /// </summary>
        public static bool Existe(string codCEP)
        {
            bool retorno = true;

            using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                objConnection.Open();
                SqlCommand command = objConnection.CreateCommand();
                command.Connection = objConnection;

                try
                {
                    command.CommandText = "select count(*) from CEP where CEP = @Id ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Id", codCEP));

                    // count(*) in SQL Server returns int, so the unboxing cast matches the scalar
                    // type.
                    int tem = (int)command.ExecuteScalar();
                    if (tem == 0)
                    {
                        retorno = false;
                    }
                }
                catch (Exception e)
                {
                    throw new Exception("CEPDAL - Falha na ver se existe do CEP. \n" + e.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// The returned message is always "" on success, because any validation text causes a throw
        /// before the insert. Callers learn of every failure through exceptions whose text starts
        /// with "CEPDAL".
        /// </summary>
        public static string Incluir(CEP cep)
        {
            string msg = Consistir(cep);
            if (!msg.Equals(""))
            {
                throw new Exception("CEPDAL - Erros detectados.\n" + msg);
            }

            // The duplicate check happens on its own connection before this method's transaction
            // begins.
            if (Existe(cep.Id))
            {
                throw new Exception("CEPDAL - Já existe o CEP.");
            }

            using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                objConnection.Open();

                // If anything throws before Commit, disposing the uncommitted SqlTransaction rolls
                // the insert back.
                using (SqlTransaction trans = objConnection.BeginTransaction())
                {

                    using (SqlCommand sqlCommand = objConnection.CreateCommand())
                    {
                        sqlCommand.Transaction = trans;

                        try
                        {
                            string sql = " insert into CEP ( \r\n   CEP, " +
                                         "\r\n   Logradouro, " +
                                         "\r\n   Cidade,\r\n   Bairro,\r\n   UF,\r\n   Pais,\r\n   CodMunicipio\r\n ) Values ( \r\n   @CEP, " +
                                         "\r\n   @Logradouro, " +
                                         "\r\n   @Cidade,\r\n   @Bairro,\r\n   @UF,\r\n   @Pais,\r\n   @CodMunicipio\r\n ) ";

                            sqlCommand.CommandText = sql;
                            sqlCommand.Parameters.Clear();
                            // Every field is trimmed before storage, so the Id saved here can
                            // differ from an untrimmed cep.Id that Existe checked above.
                            sqlCommand.Parameters.Add(new SqlParameter("@CEP", cep.Id.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@Logradouro", cep.Logradouro.Trim()));
                            // The Cidade column is written from cep.Cidade, the same value that
                            // Consistir validated.
                            sqlCommand.Parameters.Add(new SqlParameter("@Cidade", cep.Cidade.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@Bairro", cep.Bairro.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@UF", cep.Estado.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@Pais", cep.Pais.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@CodMunicipio", cep.CodMunicipio.Trim()));

                            sqlCommand.ExecuteNonQuery();

                            trans.Commit();

                            // Logging runs after the commit but still inside the try. If it
                            // throws, the caller sees an inclusion failure even though the row is
                            // already stored.
                            LoggDAL.Incluir("CEP", cep.Id, "INCL", "");
                        }
                        catch (Exception e)
                        {
                            throw new Exception("CEPDAL - Falha na inclusão de cep. \n" + e.Message);
                        }
                    }
                }
            }

            return msg;
        }

        public static string Alterar(CEP cep)
        {
            string msg = Consistir(cep);
            if (!msg.Equals(""))
            {
                throw new Exception("CEPDAL - Erros detectados.\n" + msg);
            }

            if (!Existe(cep.Id))
            {
                throw new Exception("CEPDAL - Não existe a cep.");
            }

            using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                objConnection.Open();

                using (SqlTransaction trans = objConnection.BeginTransaction())
                {

                    using (SqlCommand sqlCommand = objConnection.CreateCommand())
                    {
                        sqlCommand.Transaction = trans;

                        try
                        {
                            string sql = " update CEP set  \r\n   Logradouro = @Logradouro, " +
                                         "\r\n   Cidade = @Cidade,\r\n   Bairro = @Bairro,\r\n   UF = @UF,\r\n   Pais = @Pais,\r\n   CoDMunicipio = @CodMunicipio\r\n where CEP = @Id ";

                            sqlCommand.CommandText = sql;
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Id", cep.Id.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@Logradouro", cep.Logradouro.Trim()));
                            // As in Incluir, Cidade is stored from cep.Cidade.
                            sqlCommand.Parameters.Add(new SqlParameter("@Cidade", cep.Cidade.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@Bairro", cep.Bairro.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@UF", cep.Estado.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@Pais", cep.Pais.Trim()));
                            sqlCommand.Parameters.Add(new SqlParameter("@CodMunicipio", cep.CodMunicipio.Trim()));

                            // If the row disappears between Existe and this statement, the update
                            // affects zero rows and no error is raised.
                            sqlCommand.ExecuteNonQuery();

                            trans.Commit();

                            LoggDAL.Incluir("CEP", cep.Id, "ALTE", "");
                        }
                        catch (Exception e)
                        {
                            throw new Exception("CEPDAL - Falha na alteração de cep. \n" + e.Message);
                        }

                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Deletion skips Consistir; only existence is checked. The Id is passed untrimmed here,
        /// unlike in Incluir and Alterar.
        /// </summary>
        public static string Excluir(CEP cep)
        {
            string msg = "";

            if (!Existe(cep.Id))
            {
                throw new Exception("CEPDAL - Não existe o cep.");
            }

            using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                objConnection.Open();

                using (SqlTransaction trans = objConnection.BeginTransaction())
                {

                    using (SqlCommand sqlCommand = objConnection.CreateCommand())
                    {
                        sqlCommand.Transaction = trans;

                        try
                        {
                            string sql = " delete from CEP where CEP = @Id ";

                            sqlCommand.CommandText = sql;
                            sqlCommand.Parameters.Clear();
                            sqlCommand.Parameters.Add(new SqlParameter("@Id", cep.Id));
                            sqlCommand.ExecuteNonQuery();

                            trans.Commit();

                            LoggDAL.Incluir("CEP", cep.Id, "EXCL", "");
                        }
                        catch (Exception e)
                        {
                            throw new Exception("CEPDAL - Falha na exclusão de cep. \n" + e.Message);
                        }

                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Each validator returns "" or one line ending in Environment.NewLine, so the result lists
        /// every failing field. For example, a bad Estado and a bad Pais give two lines, and ""
        /// means the CEP passed all checks.
        /// </summary>
        public static string Consistir(CEP cep)
        {
            string msg = "";

            msg += ConsistirId(cep.Id);
            msg += ConsistirLogradouro(cep.Logradouro);
            msg += ConsistirCidade(cep.Cidade);
            msg += ConsistirBairro(cep.Bairro);
            msg += ConsistirEstado(cep.Estado);
            msg += ConsistirPais(cep.Pais);
            msg += ConsistirMunicipio(cep.CodMunicipio);

            return msg;
        }

        /// <summary>
        /// A non-empty result from Util.ConsistirAlfa marks failure. Its own text is dropped and
        /// replaced by a message that includes the offending value.
        /// </summary>
        public static string ConsistirId(string id)
        {
            string ret = Util.ConsistirAlfa(id, 40);
            if (ret != "")
            {
                ret = "Id de CEP inválido. " + id + Environment.NewLine;
            }
            return ret;
        }

        public static string ConsistirLogradouro(string x)
        {
            string ret = Util.ConsistirAlfa(x, 60);
            if (!ret.Equals(""))
            {
                ret = "Logradouro Inválido. " + x + Environment.NewLine;
            }
            return ret;
        }

        public static string ConsistirCidade(string x)
        {
            // Cidade and Bairro use Util.ConsistirAlfaBranco, a different check from the
            // ConsistirAlfa used for Id and Logradouro.
            string ret = Util.ConsistirAlfaBranco(x, 60);
            if (!ret.Equals(""))
            {
                ret = "Cidade inválido. " + x + Environment.NewLine;
            }
            return ret;
        }

        public static string ConsistirBairro(string x)
        {
            string ret = Util.ConsistirAlfaBranco(x, 60);
            if (!ret.Equals(""))
            {
                ret = "Bairro inválido. " + x + Environment.NewLine;
            }
            return ret;
        }

        public static string ConsistirEstado(string x)
        {
            string ret = "";
            // Estado, Pais and the municipality code are validated by lookup through EstadoDAL,
            // PaisDAL and MunicipioDAL, not by format.
            if (!EstadoDAL.Existe(x))
            {
                ret = "Estado inválido. " + x + Environment.NewLine;
            }
            return ret;
        }

        public static string ConsistirPais(string x)
        {
            string ret = "";
            if (!PaisDAL.Existe(x))
            {
                ret = "País inválido. " + x + Environment.NewLine;
            }
            return ret;
        }

        public static string ConsistirMunicipio(string x)
        {
            string ret = "";
            if (!MunicipioDAL.Existe(x))
            {
                ret = "Código município inválido. " + x + Environment.NewLine;
            }
            return ret;
        }

        /// <summary>
        /// Opens a connection but runs no query in its try block, so it returns "".
        /// </summary>
        public static string GetCombo()
        {
            string msg = "";
            using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                objConnection.Open();
                SqlCommand sqlCommand = objConnection.CreateCommand();
                sqlCommand.Connection = objConnection;

                try
                {
                }
                catch (Exception e)
                {
                    throw new Exception("CEPDAL - Falha na leitura de combo de cep. \n" + e.Message);
                }

                return msg;
            }
        }

        /// <summary>
        /// Builds CEP rows from Clifor records whose CEP is not yet in the CEP table. Candidates
        /// are collected while the reader is open and inserted only after it and its connection are
        /// closed; each insertion then opens its own connection.
        /// </summary>
        public static void CriaCEPCliFor()
        {
            IList<CEP> lista = new List<CEP>();
            string consistir = "";

            try
            {
                using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
                {
                    objConnection.Open();
                    SqlCommand sqlCommand = objConnection.CreateCommand();
                    sqlCommand.Connection = objConnection;
                    // "not in (select CEP from CEP)" only filters against rows that existed before
                    // this run. Several Clifor records that share one new CEP are all returned.
                    string sql = "select CEP, " +
                        "\r\n       Endereco, " +
                        "\r\n       Cidade, " +
                        "\r\n       Bairro, " +
                        "\r\n       Estado, " +
                        "\r\n       Pais, " +
                        "\r\n       CodigoMunicipio " +
                        "\r\n  from Clifor " +
                        "\r\n where Clifor.CEP not in (select CEP from CEP) ";
                    sqlCommand.CommandText = sql;

                    using (SqlDataReader dr = sqlCommand.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            CEP cep = new CEP();

                            cep.Id = dr["CEP"].ToString().Trim().ToUpper().Trim();
                            // The address is cut to 40 characters before validation. An empty
                            // address becomes "Indefinido" on the next line instead of being left
                            // blank.
                            cep.Logradouro = Util.Truncar(dr["Endereco"].ToString().Trim(), 40);
                            cep.Cidade = dr["Cidade"].ToString().Trim();
                            cep.Bairro = dr["Bairro"].ToString().Trim();
                            cep.Estado = dr["Estado"].ToString().Trim();
                            cep.Pais = dr["Pais"].ToString().Trim();
                            if (cep.Logradouro == "")
                                cep.Logradouro = "Indefinido";

                            // The municipality code is the one the Clifor row holds (its name is
                            // Cidade), so each row's ConsistirMunicipio check runs on that code.
                            cep.CodMunicipio = dr["CodigoMunicipio"].ToString().Trim();
                            // A row that fails any check is skipped without error, so invalid
                            // Clifor data simply produces no CEP.
                            consistir = Consistir(cep);
                            if (consistir == "")
                                lista.Add(cep);
                        }
                    }
                }

                foreach (CEP cep in lista)
                {
                    // This repeated Existe check lets only the first of several Clifor rows with
                    // the same CEP be inserted. Without it, Incluir would throw on the second one
                    // and stop the loop.
                    if (!Existe(cep.Id))
                        Incluir(cep);
                }
            }
            catch (Exception e)
            {
                // Unlike the other methods, this message also appends the inner stack trace.
                throw new Exception("CEPDAL - Falha na criação de CEP a partir do CliFor. \n" + e.Message + "\n" + e.StackTrace);
            }
        }
    }
}

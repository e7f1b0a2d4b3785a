/*
 * Reads, validates and writes business rules kept as code and value pairs in RegrasNegocios, with
 * optional per-group values in RegrasNegociosGrupos. It then copies the stored values into static
 * members of RegraNegocio and Generico. The read methods (Ler, LerSingular, Existe, ListaRegras,
 * both GetTable overloads) each open a connection from RegraNegocio.Conexao and close it on
 * return. Alterar and GravarGrupo first run Consistir and write only when it returns an empty
 * string, inside their own transaction. Alterar then calls Carga, so the static settings follow
 * each committed base value; GravarGrupo does not reload them. Failures are rethrown as a plain
 * Exception whose message starts with "RegraNegocioDAL - " and ends with the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo.Financeiro;
using Persistencia.Cadastro;
using Persistencia.Financeiro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;

namespace Persistencia.Configuracao
{
    /// <summary>
    /// Static-only data access class with no instance state. The state shared with the rest of the
    /// program is the static members of RegraNegocio and Generico that Carga fills.
    /// </summary>
    public class RegraNegocioDAL
    {
        /// <summary>
        /// Fills the given RegraNegocio in place from the base table and reports the outcome as a
        /// string: "" when a row with regra.Codigo exists, otherwise a "Não existe regra de
        /// negócio" message that includes the code. Callers read the result from the object they
        /// passed in, not from the return value.
        /// </summary>
        public static string Ler(RegraNegocio regra)
        {
            string ret = "";

            // The connection is opened outside the try, so a failure to connect reaches the caller
            // as the original exception rather than the wrapped "Falha na leitura" message.
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand comando = connection.CreateCommand();
                comando.Connection = connection;

                try
                {
                    string sql = @"select top 1 
      Codigo, 
      Valor, 
      Denominacao 
 from RegrasNegocios 
where Codigo = @Codigo ";

                    comando.CommandText = sql;
                    // Codigo is bound as a parameter exactly as given, without trimming.
                    // LerSingular trims it before binding.
                    comando.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));

                    bool temRow = false;

                    // "top 1" limits the result to one row, so the loop runs at most once. The
                    // flag only records whether that row was found.
                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            temRow = true;

                            // Codigo is overwritten with the stored value, so the caller's object
                            // ends up holding the database's form of the code.
                            regra.Codigo = reader["Codigo"].ToString();
                            regra.Valor = reader["Valor"].ToString();
                            regra.Denominacao = reader["Denominacao"].ToString();

                        } //fim de while                   
                    } // fim using

                    // When no row is found the object keeps whatever Valor and Denominacao it
                    // already had. Only the returned message tells the caller the lookup failed.
                    if (temRow == false)
                    {
                        ret = "Não existe regra de negócio " + regra.Codigo;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during the query is rethrown with this prefix, and only
                    // ex.Message is kept. The inner exception object and its stack trace are not
                    // attached.
                    throw new Exception("RegraNegocioDAL - Falha na leitura de regra de negócio. \n" + ex.Message);
                }

                return ret;
            }
        }

        /// <summary>
        /// Reads one rule as seen by the group in regra.Grupo. The group's own value from
        /// RegrasNegociosGrupos wins when present, otherwise the base value is used. Returns "" on
        /// success or a "Não existe" message, and fills Codigo, Denominacao and Valor in place like
        /// Ler.
        /// </summary>
        public static string LerSingular(RegraNegocio regra)
        {
            string ret = "";

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                try
                {
                    connection.Open();
                    SqlCommand comando = connection.CreateCommand();
                    comando.Connection = connection;

                    // The left join keeps the base row even when the group has no override.
                    // coalesce then picks the group's Valor when the joined row exists and its
                    // value is not null. Example: base Valor "30" with a group row "15" gives
                    // "15"; with no group row it gives "30".
                    string sql = @"select top 1 
      RegrasNegocios.Codigo, 
      rtrim(RegrasNegocios.Denominacao) as Denominacao, 
      coalesce(rtrim(RegrasNegociosGrupos.Valor), rtrim(RegrasNegocios.Valor)) as Valor 
 from RegrasNegocios 
      left join RegrasNegociosGrupos on RegrasNegociosGrupos.Codigo = RegrasNegocios.Codigo 
            and RegrasNegociosGrupos.Grupo  = @Grupo 
where RegrasNegocios.Codigo = @Codigo ";

                    comando.CommandText = sql;
                    // Both parameters are trimmed before binding, so padded input such as
                    // "PrazoAVista  " still matches. A null Codigo or Grupo throws here, and the
                    // catch below wraps it.
                    comando.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo.Trim()));
                    comando.Parameters.Add(new SqlParameter("@Grupo", regra.Grupo.Trim()));

                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        bool ok = false;

                        // Denominacao and Valor come back already right-trimmed by the SQL, unlike
                        // Ler, which returns the raw column text.
                        while (reader.Read())
                        {
                            ok = true;
                            regra.Codigo = reader["Codigo"].ToString();
                            regra.Denominacao = reader["Denominacao"].ToString();
                            regra.Valor = reader["Valor"].ToString();
                        }

                        // An empty result means the base code does not exist. A missing group row
                        // alone never reaches this branch, because the left join still returns the
                        // base row.
                        if (ok == false)
                        {
                            ret = "Não existe o regra de negócio singular. ";
                        }
                    } // fim using
                }
                catch (Exception ex)
                {
                    throw new Exception("RegraNegocioDAL - Falha na leitura singular de regra de negócio. \n" + ex.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns true when at least one row in RegrasNegocios has the given code and false when
        /// the count is zero. The code is compared as passed, without trimming.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool ret = true;

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand comando = connection.CreateCommand();
                comando.Connection = connection;

                try
                {
                    // count(*) always returns exactly one row, even when nothing matches, so
                    // ExecuteScalar never yields an empty result here.
                    comando.CommandText = @"select count(*) from RegrasNegocios where Codigo = @Codigo ";

                    comando.Parameters.Clear();
                    comando.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // SQL Server's count(*) is typed int, so the direct cast matches the scalar's
                    // runtime type.
                    int regKey = (int)comando.ExecuteScalar();

                    // ret starts as true and is cleared only on a zero count, so any positive
                    // count (one or duplicates) reports existence.
                    if (regKey == 0)
                    {
                        ret = false;
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RegraNegocioDAL - Falha em ver se existe de regra de negócio. \n" + ex.Message);
                }

                return ret;
            }
        }

        //----------------------------------------------------------------------------------------
        public static List<RegraNegocio> ListaRegras(List<string> listaCodigos)
        {
            // Base column list. The WHERE clause is appended below once the number of codes is
            // known.
            const string SELECT =
                " SELECT Codigo         , " +
                "        Valor         , " +
                "        Denominacao  " +
                " FROM   RegrasNegocios ";

            try
            {
                // A null or empty list returns an empty list without touching the database. An IN
                // clause with nothing inside would not be valid SQL.
                if (listaCodigos == null || listaCodigos.Count == 0) return new List<RegraNegocio>();

                var parametros = new List<string>();

                // One placeholder is generated per requested code. Example: three codes give
                // @Codigo0, @Codigo1 and @Codigo2, keeping every value a bound parameter instead
                // of text spliced into the SQL.
                for (int index = 0; index < listaCodigos.Count; index++)
                {
                    parametros.Add("@Codigo" + index);
                }

                // Example with two codes: the final text ends with "WHERE Codigo in
                // (@Codigo0,@Codigo1)". Rows come back in whatever order the database chooses,
                // since no ORDER BY is added.
                string comandoSql = SELECT + $" WHERE Codigo in ({string.Join(",", parametros)}) ";

                var lista = new List<RegraNegocio>();

                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand comando = connection.CreateCommand())
                {
                    comando.Connection = connection;

                    comando.CommandText = comandoSql;

                    for (int index = 0; index < listaCodigos.Count; index++)
                    {
                        // Parameters are added in the same index order as the placeholders, so
                        // parametros[i] always pairs with listaCodigos[i]. A null entry is sent as
                        // "" so the parameter still carries a value.
                        comando.Parameters.Add(new SqlParameter(parametros[index], listaCodigos[index] ?? ""));
                    }

                    // The connection is opened only after the command is fully built. The using
                    // blocks close it on every return path.
                    connection.Open();
                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        if (reader is null)
                        {
                            return lista;
                        }

                        // Codes not found are simply absent from the result. Duplicate codes in
                        // the input do not duplicate rows, because IN matches each stored row
                        // once.
                        while (reader.Read())
                        {
                            RegraNegocio item = new RegraNegocio();

                            // Column values go through Util.ConverteParaString rather than
                            // ToString, unlike the other readers in this class.
                            item.Codigo = Util.ConverteParaString(reader["Codigo"]);
                            item.Valor = Util.ConverteParaString(reader["Valor"]);
                            item.Denominacao = Util.ConverteParaString(reader["Denominacao"]);

                            lista.Add(item);
                        }

                        return lista;
                    }
                }
            }
            catch (Exception ex)
            {
                // The whole method, including building the SQL, sits inside this catch, so any
                // failure is rethrown with this prefix and the inner message.
                throw new Exception("RegraNegocioDAL - Erro ao executar método ListaRegra." + Environment.NewLine + ex.Message);
            }
        }

        //----------------------------------------------------------------------------------------
        public static string Alterar(List<RegraNegocio> listaRegras)
        {
            //----------------------------------------------------------------------------------------
            if (listaRegras == null || listaRegras.Count == 0)
                return "RegraNegocioDAL - Lista de regras nula ou sem valores.";

            // Collects one message block per failed rule. An empty string after the loop means
            // every rule was saved.
            var erroInterno = "";

            // Rules are saved one by one, and each call to Alterar(RegraNegocio) uses its own
            // connection and transaction. A failure therefore does not undo rules already
            // committed earlier in the list, and the loop keeps going with the next rule.
            for (int index = 0; index < listaRegras.Count; index++)
            {
                try
                {
                    // Each successful call also runs Carga, so the static settings are reloaded
                    // once per saved rule, not once per list.
                    Alterar(listaRegras[index]);
                }
                catch (Exception ex)
                {
                    // Numbering is one-based for the user. Example: if the second of three rules
                    // fails validation, the text gets "Falha na edição da regra 2 <Codigo> -
                    // <Denominacao>." followed by the exception message on the next line.
                    erroInterno +=
                        Environment.NewLine +
                        $"Falha na edição da regra {index + 1} " +
                        $"{listaRegras[index].Codigo} - {listaRegras[index].Denominacao}." +
                        Environment.NewLine +
                        ex.Message;
                }
            }

            // With no failures, "" is returned; otherwise the collected messages get a single
            // summary header. Callers must check the returned string, because this overload
            // reports problems instead of throwing.
            erroInterno = Util.StringVaziaNulaEmBranco(erroInterno) ? "" :
                $"RegraNegocioDAL - Erros ao carregar lista de regras. {Environment.NewLine} {erroInterno}.";
            return erroInterno;
        }

        //----------------------------------------------------------------------------------------
        public static void Alterar(RegraNegocio regra)
        {
            // Holds the validation result. Any non-empty value aborts the update before the UPDATE
            // statement runs.
            string msgErro = "";

            try
            {
                // Everything, including validation and the reload in Carga, runs inside this try,
                // so any failure leaves the method as one wrapped "Falha na edição" exception.
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    connection.Open();

                    // The transaction wraps the single UPDATE. If an exception is thrown before
                    // Commit, disposing the uncommitted SqlTransaction rolls it back, so nothing
                    // is written.
                    using (SqlTransaction trans = connection.BeginTransaction())
                    {
                        using (SqlCommand comando = connection.CreateCommand())
                        {
                            // CreateCommand already ties the command to this connection. It still
                            // needs the transaction set explicitly, because SqlClient rejects
                            // commands on a connection with a pending transaction unless they are
                            // enlisted in it.
                            comando.Transaction = trans;

                            //--------------------------------------------------------------------------
                            // consiste
                            //--------------------------------------------------------------------------

                            msgErro = Consistir(regra);

                            // Validation runs before any SQL. An invalid Valor (for example a
                            // non-numeric PrazoAVista) raises here, and the transaction is
                            // disposed without Commit.
                            if (msgErro != "")
                            {
                                throw new Exception("RegraNegocioDAL - Erros de consistência detectados. \n" + msgErro);
                            }

                            string sql = "";

                            //--------------------------------------------------------------------------
                            // instrução de update
                            //--------------------------------------------------------------------------

                            sql = " update RegrasNegocios set  ";
                            // Only Valor is updated. Codigo is the key and Denominacao is left as
                            // stored.
                            sql += " Valor = @Valor  ";
                            sql += " where Codigo = @Codigo ";

                            comando.CommandText = sql; // prepara o comando SQL

                            // Parameters are cleared so the command starts empty before binding
                            // the two values for this statement.
                            comando.Parameters.Clear();
                            comando.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                            comando.Parameters.Add(new SqlParameter("@Valor", regra.Valor));
                            // ExecuteNonQuery's row count is ignored, so an unknown Codigo updates
                            // nothing and still proceeds to commit, log and reload without error.
                            comando.ExecuteNonQuery(); //executa o comando no banco dados

                            //--------------------------------------------------------------------------
                        } // using comando

                        // Commit comes before logging and reloading, so the new value is already
                        // stored even if either of the next two calls throws.
                        trans.Commit();         // Efetua as alterações no banco de dados
                        // The log entry records the trimmed code and the new trimmed value under
                        // the action "ALTE".
                        LoggDAL.Incluir("RegraNegocio", regra.Codigo.Trim(), "ALTE", regra.Valor.Trim()); // loga

                        // Reloads every static setting from RegrasNegocios so code reading
                        // RegraNegocio and Generico sees the value just committed. A parse failure
                        // inside Carga surfaces as this method's exception even though the update
                        // is already committed.
                        Carga();    // recarrega as variáveis.

                        return;
                    } // using
                } //using
            }
            catch (Exception ex)
            {
                // Wraps validation, SQL and reload failures alike, keeping only the inner message
                // text.
                throw new Exception("RegraNegocioDAL - Falha na edição de regra de negócio. \n" + ex.Message);
            }
        }

        //----------------------------------------------------------------------------------------
        public static void GravarGrupo(RegraNegocio regra)
        {
            // Writes one group's value for a rule by deleting any existing (Codigo, Grupo) row and
            // inserting a fresh one, both in a single transaction. With Grupo "" no SQL runs, the
            // empty transaction is still committed and a log entry is still written.
            string msgErro = "";

            try
            {
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    connection.Open();
                    // Delete and insert share this transaction. If the insert fails, the delete is
                    // rolled back too, so the group never loses its old value halfway through.
                    using (SqlTransaction trans = connection.BeginTransaction())
                    {
                        using (SqlCommand comando = connection.CreateCommand())
                        {
                            comando.Transaction = trans;

                            //--------------------------------------------------------------------------
                            // consiste
                            //--------------------------------------------------------------------------
                            //  Código do Grupo "" significa regra normal do sistema.

                            msgErro = Consistir(regra);

                            // The same Consistir used for base values applies here. A group value
                            // for PrazoAVista or PercMaxDescRecebimento must therefore pass the
                            // same numeric range checks.
                            if (!msgErro.Equals(""))
                            {
                                throw new Exception("RegraNegocioDAL - Erros de consistência detectados. \n" + msgErro);
                            }

                            string sql = "";

                            //--------------------------------------------------------------------------
                            // deleta a linha
                            //--------------------------------------------------------------------------

                            if (!regra.Grupo.Equals(""))
                            {
                                // Removing the old row first keeps at most one row per (Codigo,
                                // Grupo). GetTable(grupo) relies on this, because its correlated
                                // subquery would fail if it found two rows.
                                sql += " delete from RegrasNegociosGrupos ";
                                sql += " where Codigo = @Codigo  ";
                                sql += "   and Grupo = @Grupo  ";
                            }

                            comando.CommandText = sql; // prepara o comando SQL
                            // Both parameters are bound even when sql is empty. They are only sent
                            // to the server when the text is executed below.
                            comando.Parameters.Clear();
                            comando.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                            comando.Parameters.Add(new SqlParameter("@Grupo", regra.Grupo));
                            // This executes the text built above, and is skipped when Grupo is ""
                            // because no text was built.
                            if (!sql.Equals(""))
                                comando.ExecuteNonQuery(); //executa o comando no banco dados

                            //--------------------------------------------------------------------------
                            // instrução de insert
                            //--------------------------------------------------------------------------

                            sql = "";

                            // The insert is built under the same non-empty Grupo test as the
                            // delete, so either both statements run or neither does.
                            if (!regra.Grupo.Equals(""))
                            {
                                sql += " insert into RegrasNegociosGrupos ( ";
                                sql += " Codigo,  ";
                                sql += " Grupo, ";
                                sql += " Valor ";
                                sql += " ) values ( ";
                                sql += " @Codigo, ";
                                sql += " @Grupo, ";
                                sql += " @Valor ";
                                sql += " ) ";
                            }

                            // The command is reused for the insert. Clearing the parameters drops
                            // the delete's bindings before the three new ones are added.
                            comando.CommandText = sql; // prepara o comando SQL
                            comando.Parameters.Clear();
                            comando.Parameters.Add(new SqlParameter("@Codigo", regra.Codigo));
                            comando.Parameters.Add(new SqlParameter("@Grupo", regra.Grupo));
                            comando.Parameters.Add(new SqlParameter("@Valor", regra.Valor));
                            // Skipped for an empty Grupo, matching the delete above.
                            if (!sql.Equals(""))
                                comando.ExecuteNonQuery(); //executa o comando no banco dados
                        } // using comando

                        // Commit makes the delete and insert visible together. Carga is not
                        // called, since it reads only RegrasNegocios and group values never reach
                        // the static settings.
                        trans.Commit();         // Efetua as alterações no banco de dados
                        // The log call passes empty strings for the key and value, so the entry
                        // records only that an "INCL" on RegraNegocio happened.
                        LoggDAL.Incluir("RegraNegocio", "", "INCL", "");       // loga
                        return;

                    }  // using
                } // using
            }
            catch (Exception ex)
            {
                // Any failure, including a null Grupo reaching Equals, is rethrown with this
                // prefix.
                throw new Exception("RegraNegocioDAL - Falha na inclusão de regra de negócio. \n" + ex.Message);
            }
        }

        /// <summary>
        /// Runs every check that applies to the rule and joins their messages. Each failed check
        /// adds one line ending in a newline, so "" means valid and several problems give several
        /// lines.
        /// </summary>
        public static string Consistir(Modelo.Configuracao.RegraNegocio regra)
        {
            string msgErro = "";

            // The code format is always checked first, whatever the rule.
            msgErro += ConsistirCodigo(regra.Codigo);

            // Rule-specific range checks are picked by exact, case-sensitive comparison with the
            // stored code. A code with different case or padding skips them.
            if (regra.Codigo == "PrazoAVista")
            {
                msgErro += ConsistirPrazoAVista(regra.Valor);
            }

            if (regra.Codigo == "PercMaxDescRecebimento")
            {
                msgErro += ConsistirPercMaxDescRecebimento(regra.Valor);
            }

            // The flag "A" always selects the text check, so every value, numeric rules included,
            // must also pass the 250-character alfa validation.
            msgErro += ConsistirValor("A", regra.Valor);

            // Checks that default-entity rules point to existing records and that fixed-choice
            // rules hold an allowed letter.
            msgErro += ConsistirIniciantes(regra);

            return msgErro;
        }
        /// <summary>
        /// Returns "" for a valid code, otherwise an "Id inválido" line that includes the raw
        /// input.
        /// </summary>
        public static string ConsistirCodigo(string x)
        {
            string ret = "";

            // After trimming, the code must be 1 to 25 ASCII letters or digits. Example:
            // "PrazoAVista" passes, while "Prazo-AVista" (hyphen), "" (empty) and a 26-character
            // code fail. A null argument throws instead of returning a message.
            if (!Regex.IsMatch(x.Trim(), @"(^[0-9A-Za-z]{1,25}$)"))
            {
                ret = "Id inválido. " + x + System.Environment.NewLine;
            }

            return ret;
        }
        /// <summary>
        /// Picks the numeric check for flag "N" and the text check for any other flag. Util's
        /// validators return "" when the value is acceptable, and any other result becomes this
        /// method's one-line message.
        /// </summary>
        public static string ConsistirValor(string flag, string x)
        {
            string ret = "";

            // Numeric rules are validated with a size argument of 8.
            if (flag.Equals("N"))
            {
                if (!Util.ConsistirNum(x, 8).Equals(""))
                    ret = "Valor numérico inválido. " + x + System.Environment.NewLine;
            }
            else
            {
                // Text values are validated with a length argument of 250, matching the call made
                // from Consistir for every rule.
                if (!Util.ConsistirAlfaBranco(x, 250).Equals(""))
                    ret = "Valor alfa inválido. " + x + System.Environment.NewLine;
            }

            return ret;
        }
        /// <summary>
        /// Validates the PrazoAVista value. Carga later reads this rule with int.Parse, so a stored
        /// value that does not parse there stops the whole reload.
        /// </summary>
        public static string ConsistirPrazoAVista(string x)
        {
            string ret = "";

            // Any non-empty result from Util.ConsistirNum with these arguments (0, 0, 99999999)
            // marks the value invalid.
            if (Util.ConsistirNum(x, 0, 0, 99999999) != "")
            {
                ret = "Número de dias para operação ser considerada como a vista inválido. " + x + System.Environment.NewLine;
            }

            return ret;
        }
        /// <summary>
        /// Validates PercMaxDescRecebimento. Carga reads this rule with decimal.Parse into
        /// RegraNegocio.PercMaxDescRecebimento.
        /// </summary>
        public static string ConsistirPercMaxDescRecebimento(string x)
        {
            string ret = "";

            // Same pattern as PrazoAVista, with 100 as the last argument in place of 99999999.
            if (Util.ConsistirNum(x, 0, 0, 100) != "")
            {
                ret = "Perc máximo de desconto no recebimento inválido. " + x + System.Environment.NewLine;
            }

            return ret;
        }
        /// <summary>
        /// For rules whose value names a default record, the record is read through that entity's
        /// DAL, and a non-empty result from Ler is treated as "not found". Rules whose value is a
        /// fixed choice are compared against the allowed letters. Returns "" when nothing is wrong.
        /// </summary>
        public static string ConsistirIniciantes(Modelo.Configuracao.RegraNegocio regra)
        {
            string ret = "";

            //------------------------------------------------------------------------------
            if (regra.Codigo.Equals("InicialCatCredito"))
            {
                // Only the code is filled in. The DAL's Ler populates the rest of the object,
                // which is then discarded, since only its return string matters here.
                CatCredito m = new CatCredito();
                m.Codigo = regra.Valor.Trim();
                // The DAL's own message is replaced below by a line that names this rule's meaning
                // and the raw value.
                ret = CatCreditoDAL.Ler(m);
                // Codes are distinct, so at most one branch assigns ret in a given call. Later
                // branches use plain assignment, not +=.
                if (!ret.Equals(""))
                {
                    ret = "Categoria de crédito inválida. " + regra.Valor + System.Environment.NewLine;
                }
            }

            //------------------------------------------------------------------------------
            if (regra.Codigo.Equals("InicialCarteira"))
            {
                Carteira m = new Carteira();
                m.Codigo = regra.Valor.Trim();
                ret = CarteiraDAL.Ler(m);
                if (!ret.Equals(""))
                {
                    ret = "Carteira inválida. " + regra.Valor + System.Environment.NewLine;
                }
            }

            //------------------------------------------------------------------------------
            if (regra.Codigo.Equals("InicialCCusto"))
            {
                CCusto m = new CCusto();
                m.Codigo = regra.Valor.Trim();
                ret = CCustoDAL.Ler(m);
                if (!ret.Equals(""))
                {
                    ret = "C de Custo inválido. " + regra.Valor + System.Environment.NewLine;
                }
            }

            //------------------------------------------------------------------------------
            if (regra.Codigo.Equals("InicialCliente"))
            {
                CliFor m = new CliFor();
                m.Codigo = regra.Valor.Trim();
                ret = CliforDAL.Ler(m);
                if (!ret.Equals(""))
                {
                    ret = "Cliente inválido. " + regra.Valor + System.Environment.NewLine;
                }
            }

            //------------------------------------------------------------------------------
            if (regra.Codigo.Equals("InicialFornecedor"))
            {
                CliFor m = new CliFor();
                m.Codigo = regra.Valor.Trim();
                ret = CliforDAL.Ler(m);
                if (!ret.Equals(""))
                {
                    ret = "Fornecedor inválido. " + regra.Valor + System.Environment.NewLine;
                }
            }

            //------------------------------------------------------------------------------
            if (regra.Codigo.Equals("InicialComprador"))
            {
                Vendedor m = new Vendedor();
                m.Codigo = regra.Valor.Trim();
                ret = VendedorDAL.Ler(m);
                if (!ret.Equals(""))
                {
                    ret = "Comprador inválido. " + regra.Valor + System.Environment.NewLine;
                }
            }

            //------------------------------------------------------------------------------
            if (regra.Codigo.Equals("InicialContaCaixa"))
            {
                Caixa m = new Caixa();
                m.Codigo = regra.Valor.Trim();
                ret = CaixaDAL.Ler(m);
                if (!ret.Equals(""))
                {
                    ret = "Caixa inválida. " + regra.Valor + System.Environment.NewLine;
                }
            }

            // Only this comparison trims the rule code before testing. The other branches here
            // compare the code as given.
            if (regra.Codigo.Trim().Equals("PedidoVendaLiberacao"))
            {
                string check = regra.Valor.Trim();

                // The value must be exactly one upper-case letter S, P or C after trimming.
                // Lower-case "s" is rejected, even though Carga upper-cases this value when
                // loading it.
                if (
                    check != "S" &&
                    check != "P" &&
                    check != "C"
                )
                {
                    ret = "PedidoVendaLiberacao deve ser S (Liberado), P (Pendente) ou C (Checar preço e atraso). " + regra.Valor + System.Environment.NewLine;
                }
            }

            // Same pattern as PedidoVendaLiberacao, with S, N or P as the accepted values.
            if (regra.Codigo.Equals("InicialSolicitLiberacao"))
            {
                string check = regra.Valor.Trim();

                if (
                    check != "S" &&
                    check != "N" &&
                    check != "P"
                )
                {
                    ret = "Liberação inicial de solicitação deve ser P (Pendente), S (Liberada) ou N (Não Liberada). " + regra.Valor + System.Environment.NewLine;
                }
            }

            // An empty string here means the referenced record exists or the choice is allowed, or
            // that the code matched none of the branches.
            return ret;
        }

        //----------------------------------------------------------------------------------------
        public static IList<RegraNegocio> GetTable()    // pega todas as regras singular, não grupo
        {
            // Lists every base rule ordered by Codigo, ignoring group values. An empty table gives
            // an empty list.
            IList<RegraNegocio> li = new List<RegraNegocio>();

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand comando = connection.CreateCommand();
                comando.Connection = connection;

                try
                {
                    string sql = "";
                    comando.Parameters.Clear();
                    // rtrim removes trailing blanks from Valor and Denominacao in SQL, while
                    // Codigo is trimmed in C# below.
                    sql += " select RegrasNegocios.Codigo, ";
                    sql += " rtrim(RegrasNegocios.Valor) as Valor, ";
                    sql += " rtrim(RegrasNegocios.Denominacao) as Denominacao ";
                    sql += " from RegrasNegocios ";
                    sql += " order by Codigo ";
                    comando.CommandText = sql;

                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            RegraNegocio m = new RegraNegocio();
                            // Codigo gets a full Trim, removing leading blanks too, so the codes
                            // match the form Carga compares against.
                            m.Codigo = reader["Codigo"].ToString().Trim();
                            m.Valor = reader["Valor"].ToString();
                            m.Denominacao = reader["Denominacao"].ToString();
                            li.Add(m);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RegraNegocioDAL - Falha na coleta de regra de negócios. \n" + ex.Message);
                }

                return li;
            }
        }

        //----------------------------------------------------------------------------------------
        public static IList<RegraNegocio> GetTable(string grupo) // pega todas as regras singular ou de grupo
        {
            // Lists every base rule ordered by Codigo with the value as seen by one group. The
            // group's value is used where present, otherwise the base value.
            IList<RegraNegocio> li = new List<RegraNegocio>();

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand comando = connection.CreateCommand();
                comando.Connection = connection;

                try
                {
                    string sql = "";
                    sql += " select RegrasNegocios.Codigo, ";
                    sql += " rtrim(RegrasNegocios.Valor) as Valor, ";
                    // The correlated subquery returns the group's value for each rule, and
                    // coalesce turns "no row" or a null value into the marker "??????". The
                    // subquery must find at most one row per (Codigo, Grupo), which GravarGrupo
                    // keeps by deleting before it inserts.
                    sql += " coalesce((select Valor ";
                    sql += "             from RegrasNegociosGrupos ";
                    sql += "            where RegrasNegociosGrupos.Codigo = RegrasNegocios.Codigo ";
                    sql += "              and RegrasNegociosGrupos.Grupo = @Grupo), '??????') ";
                    sql += "            as  ValorGrupo, ";
                    sql += " rtrim(RegrasNegocios.Denominacao) as Denominacao ";
                    sql += " from RegrasNegocios ";
                    sql += " order by 1 ";

                    comando.CommandText = sql;
                    comando.Parameters.Clear();
                    // Grupo is trimmed before binding. A group that has no rows at all yields base
                    // values for every rule.
                    comando.Parameters.Add(new SqlParameter("@Grupo", grupo.Trim()));

                    using (SqlDataReader reader = comando.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            RegraNegocio m = new RegraNegocio();
                            m.Codigo = reader["Codigo"].ToString().Trim();
                            // Unlike the base Valor, the group value is not rtrimmed by the SQL,
                            // so trailing blanks stored with it come back as they are.
                            m.Valor = reader["ValorGrupo"].ToString();

                            // The marker means no group value exists, so the base value takes its
                            // place. Example: base "30" with no group row gives "30", and a group
                            // row "15" gives "15". A group value stored literally as "??????"
                            // would also fall back to the base.
                            if (m.Valor.Equals("??????"))
                            {
                                m.Valor = reader["Valor"].ToString();
                            }

                            m.Denominacao = reader["Denominacao"].ToString();

                            li.Add(m);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("RegraNegocioDAL - Falha na coleta de regra de negócios por grupo. \n" + ex.Message);
                }

                return li;
            }
        }
        //----------------------------------------------------------------------------------------
        public static void Carga()
        {
            // Copies every stored rule into static members of RegraNegocio and Generico. It is
            // called after each committed Alterar, and it needs PesquisaDAL to return the rows as
            // the first table of the DataSet.
            DataSet DS = new DataSet();
            DS.Clear();

            // Only the base table is read, so group values never reach the static settings.
            string sql = @" select  
       Codigo, 
       Valor 
  from RegrasNegocios 
  order by Codigo";

            // Any failure, including a number that fails to parse, aborts the rest of the loop.
            // Statics set for rows already processed (ordered by Codigo) keep their new values,
            // and later ones keep their old values.
            try
            {
                // The query runs through PesquisaDAL with a null third argument and fills DS.
                // Tables[0] below assumes it added a result table.
                Persistencia.Cadastro.PesquisaDAL.Pesquisar(sql, DS, null);
                DataTable dTable = DS.Tables[0];

                // Each row is tested against every known code below. Codes with no matching block
                // are ignored, and a missing row leaves its static member unchanged.
                for (int a = 0; a < dTable.Rows.Count; a++)
                {
                    DataRow dRow = dTable.Rows[a];

                    // Trimming and upper-casing the stored code makes the comparisons below
                    // case-insensitive. Example: a stored "prazoavista " becomes "PRAZOAVISTA" and
                    // matches "PrazoAVista".ToUpper().
                    string cod = dRow["Codigo"].ToString().Trim().ToUpper();
                    // Values are trimmed once here. Most blocks also upper-case them, while
                    // numeric rules go straight to decimal.Parse or int.Parse, which use the
                    // current culture and throw on text that does not parse.
                    string valor = dRow["Valor"].ToString().Trim();

                    // This block has no statements. The InicialCarteira value is assigned further
                    // down, where Generico.Carteira is set.
                    if (cod == "InicialCarteira".ToUpper().Trim())
                    {
                        // esta sendo carregada por outro no EVENTO
                    }

                    //------------------------------------------------------------------------------
                    if (cod == "Reforma".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.Reforma = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "CliforDuplicidadeCNPJCPF".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.CliforDuplicidadeCNPJCPF = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ClienteInativo".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.MovCliInativo = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "CCustoXFilial".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.CCustoXFilial = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ContabilidadeReal".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.ContabReal = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ContabilidadeReclass".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.ContabTipoReclassificacao = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ContabilidadeVinculo".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.ContabVinculo = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "CPagarLiberacao".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.LiberacaoCPagar = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "CReceberTaxaJuros".ToUpper().Trim())
                        Generico.JurosAoDia = decimal.Parse(valor);

                    //------------------------------------------------------------------------------
                    if (cod == "PercMaxDescRecebimento".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.PercMaxDescRecebimento = decimal.Parse(valor);

                    //------------------------------------------------------------------------------
                    if (cod == "DadosCheques".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.ComplCheque = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "CodProdutoNFe".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.CodProdutoNFe = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "DanfeNomeCodigo".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.CodNomeCliNFe = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "DanfeNomeNomeExtra".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.NomeNomeExtraNFe = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "DanfeImpostoPresumido".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.PresumidoDanfe = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "FornecedorQualidadeMinima".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.QualidadeMinima = decimal.Parse(valor);

                    //------------------------------------------------------------------------------
                    if (cod == "FornecedorQualidadePedir".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.Qualificacao = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "FundoTela".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.FundoDeTela = valor.Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "Logomarca".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.Logomarca = valor.Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ImpostosArredondamento".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.ArredondaImpostos = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "NfeDiretorio".ToUpper().Trim())
                        RegraNegocio.DiretorioNFe = valor.Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "EnderecoAPINFe".ToUpper().Trim())
                        RegraNegocio.EnderecoAPINFe = valor.Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "PedidoCompraLiberacao".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.PedLiberacaoCompra = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "PedidoReservaEstoque".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.Reserva = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "PedidoRetencsoEstoque".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.RetemEstoque = decimal.Parse(valor);

                    //------------------------------------------------------------------------------
                    if (cod == "PedidoVendaLiberacao".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.PedidoVendaLiberacao = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "PedidoExpressoFinanceiro".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.PedExpressoFinanceiro = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "PrecoPdv".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.PrecoPdv = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "PrecoNeutralizadoST".ToUpper().Trim())
                    {
                        // Like most text settings, the value is stored upper-cased. FundoTela,
                        // Logomarca, NfeDiretorio and EnderecoAPINFe are only trimmed, so they
                        // keep their original case.
                        Modelo.Configuracao.RegraNegocio.PrecoNeutralizado = valor.ToUpper().Trim();
                    }

                    //------------------------------------------------------------------------------
                    if (cod == "PrecoAlteracao".ToUpper().Trim())
                        Modelo.Configuracao.RegraNegocio.PrecoAlteracao = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ProducaoAjuste".ToUpper())
                        Modelo.Configuracao.RegraNegocio.ProducaoAjuste = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ProdutoInativo".ToUpper())
                        Modelo.Configuracao.RegraNegocio.MovPrInativo = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ProdutoLoteQuarentena".ToUpper())
                        RegraNegocio.LoteQuarentena = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ProdutoSaldoNegativo".ToUpper())
                        Modelo.Configuracao.RegraNegocio.SaldoNegativo = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ProdutoSaldoVerificacao".ToUpper())
                        Modelo.Configuracao.RegraNegocio.SaldoVerificacao = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ProdutoSaldoPedido".ToUpper())
                        Modelo.Configuracao.RegraNegocio.PedAceitacao = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "SenhaTentativas".ToUpper())
                        Modelo.Configuracao.RegraNegocio.ChancesSenhaErrada = decimal.Parse(valor);

                    //------------------------------------------------------------------------------
                    if (cod == "WMS".ToUpper())
                        Modelo.Configuracao.RegraNegocio.SistemaWMS = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCatCredito".ToUpper().Trim())
                        Generico.CatCredito = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCarteira".ToUpper().Trim())
                        Generico.Carteira = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCCusto".ToUpper().Trim())
                        Generico.CCusto = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCliente".ToUpper().Trim())
                        Generico.Cliente = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialComprador".ToUpper().Trim())
                        Generico.Comprador = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialContaCaixa".ToUpper().Trim())
                        Generico.ContaCaixa = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialContabilConta".ToUpper().Trim())
                        Generico.Conta = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialContabilPlano".ToUpper().Trim())
                        Generico.Plano = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCPG".ToUpper().Trim())
                        Generico.CPG = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCfopEntDentro".ToUpper())
                        Generico.CfopEntDentro = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCfopEntFora".ToUpper())
                        Generico.CfopEntFora = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCfopSaiDentro".ToUpper())
                        Generico.CfopSaiDentro = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCfopSaiFora".ToUpper())
                        Generico.CfopSaiFora = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCfopSTFDentro".ToUpper())
                        Generico.CfopSTFDentro = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCfopSTFFora".ToUpper())
                        Generico.CfopSTFFora = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialETFDentro".ToUpper())
                        Generico.CfopETFDentro = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCfopETFFora".ToUpper())
                        Generico.CfopETFFora = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialEquipe".ToUpper())
                        Generico.Equipe = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialEspecie".ToUpper())
                        Generico.Especie = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialEspecieNota".ToUpper())
                        Generico.EspecieNota = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialFornecedor".ToUpper())
                        Generico.Fornecedor = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialGrupoImposto".ToUpper())
                        Generico.GrupoImpostos = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialCodTributacao".ToUpper())
                        Generico.CodTributacao = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialGrupoPreco".ToUpper())
                        Generico.GrupoPrecos = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialModeloBoleto".ToUpper())
                        Generico.ModeloBoleto = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialModeloNF".ToUpper())
                        Generico.ModeloNota = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialModeloNFServico".ToUpper())
                        Generico.ModeloNotaServico = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialModeloPedido".ToUpper())
                        Generico.ModeloPedido = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialNatureza".ToUpper())
                        Generico.Natureza = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialNaturezaEntrada".ToUpper())
                        Generico.NaturezaEntrada = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialNaturezaSaida".ToUpper())
                        Generico.NaturezaSaida = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialProdutoGrupo".ToUpper())
                        Generico.CategoriaProduto = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialProdutoLote".ToUpper())
                        Generico.Lote = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialProdutoMarca".ToUpper())
                        Generico.Marca = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialProdutoUnidade".ToUpper())
                        Generico.Unidade = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialProdutoPrazo".ToUpper())
                        Generico.PrazoEntrega = decimal.Parse(valor);

                    //------------------------------------------------------------------------------
                    if (cod == "InicialSolicitLiberacao".ToUpper())
                        Generico.SolicitLiberacao = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialSerieNFe".ToUpper())
                        Generico.SerieNFe = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialSerieNFCe".ToUpper())
                        Generico.SerieNFCe = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialSerieInterna".ToUpper())
                        Generico.SerieInterna = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialTerritorio".ToUpper())
                        Generico.Territorio = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialOperacao".ToUpper())
                        Generico.Operacao = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialOperacaoEntrada".ToUpper())
                        Generico.OperacaoEntrada = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialOperacaoSaida".ToUpper())
                        Generico.OperacaoSaida = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialTransportadora".ToUpper())
                        Generico.Transportadora = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialTexto".ToUpper())
                        Generico.Texto = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialVendedor".ToUpper())
                        Generico.Vendedor = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "InicialPosPedido".ToUpper())
                        Generico.PosicaoPedido = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "VrLimiteDeducao".ToUpper())
                        RegraNegocio.VrLimiteDeducao = decimal.Parse(valor);

                    //------------------------------------------------------------------------------
                    if (cod == "PrazoAVista".ToUpper())
                        RegraNegocio.PrazoAVista = int.Parse(valor);

                    //------------------------------------------------------------------------------
                    if (cod == "ProdutoNomeEditavel".ToUpper())
                        RegraNegocio.ProdutoNomeEditavel = valor.ToUpper().Trim();

                    //------------------------------------------------------------------------------
                    if (cod == "ProdutoEscolhaSimilar".ToUpper())
                        RegraNegocio.ProdutoEscolhaSimilar = valor.ToUpper().Trim();
                }

                // The DataSet is released only after the loop finishes without throwing.
                DS.Dispose();
            }
            catch (Exception ex)
            {
                // Wraps query and parse failures alike. Alterar in turn wraps this message,
                // because it calls Carga after committing.
                throw new Exception("RegraNegocioDAL - Falha na carga.\n" + ex.Message);
            }
        }
        //----------------------------------------------------------------------------------------
    }
}

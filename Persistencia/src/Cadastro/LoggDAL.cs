/*
 * Writes and reads rows of the Logg audit table, in which each row records a user, a server
 * timestamp, a table name, a record code, an operation and a free-text complement. Other
 * data-access classes add entries through the static Incluir, whose overload taking a SqlCommand
 * lets the insert join the caller's connection and transaction. The remaining methods read entries
 * back, either by number, by table, code and operation, by position after a given number for a set
 * of tables, or by a date range, and they count or remove entries older than a date. Each method
 * builds its SQL text inline with named parameters and wraps database errors in a new Exception
 * carrying the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Cadastro;
using System;
using System.Collections.Generic;
using System.Linq;
using Modelo.Configuracao;
using Persistencia.Base;

namespace Persistencia.Cadastro {

    /// <summary>Data Access Layer class for Logg</summary>
    public class LoggDAL : PersistenciaBase<Logg> {

        /// <summary>Carrega apenas um registro de logg</summary>
        public string Ler(int numero, Logg logg) {
            // Unlike the static readers, this lookup is an instance method and reports a missing
            // row as text rather than a bool: an empty string means found.
            string mensagem = "";

            using SqlConnection connection = new SqlConnection(RegraNegocio.Conexao);
            try {
                connection.Open();

                // The command is bound to the connection by hand, and it is not disposed by a
                // using statement, unlike the connection.
                SqlCommand comand = new SqlCommand();
                string script = "";
                script += " select top 1  ";
                script += " Numero, ";
                script += " Usuario, ";
                script += " Edicao,  ";
                script += " Tabela, ";
                script += " Codigo,  ";
                script += " Operacao, ";
                script += " Complemento ";
                script += "   from Logg ";
                script += "  where Numero = @Numero ";
                comand.CommandText = script;
                comand.Connection = connection;
                SqlParameter parameterNumero = new SqlParameter("@Numero", numero);
                comand.Parameters.Add(parameterNumero);
                bool lido = false;

                using(SqlDataReader dataReader = comand.ExecuteReader()) {
                    while(dataReader.Read()) {
                        lido = true;
                        // Values are converted through their string form, so Edicao depends on
                        // DateTime.Parse reading the text the driver produced under the current
                        // culture.
                        logg.Numero = int.Parse(dataReader["Numero"].ToString());
                        logg.Usuario = dataReader["Usuario"].ToString().Trim();
                        logg.Edicao = DateTime.Parse(dataReader["Edicao"].ToString());
                        logg.Tabela = dataReader["Tabela"].ToString().Trim();
                        logg.Codigo = dataReader["Codigo"].ToString().Trim();
                        logg.Operacao = dataReader["Operacao"].ToString().Trim();
                        logg.Complemento = dataReader["Complemento"].ToString().Trim();

                    }
                }

                // When no row matches, the logg object keeps its previous values and only the
                // message signals the miss.
                if(!lido) {
                    mensagem = "Não existe o log. ";
                }

            }
            catch(Exception e) {
                throw new Exception("LoggDAL - Falha na leitura de logg.\n" + e.Message);
            }
            return mensagem;
        }

        /// <summary>Carrega apenas um registro de logg</summary>
        public static string Ler(Logg logg, string tabela, int id, string operacao) {
            // Finds the first entry for a table, record code and operation, and fills only Numero
            // and Existe; the other fields of logg are not touched.
            string mensagem = "";

            using SqlConnection connection = new SqlConnection(RegraNegocio.Conexao);
            try {
                connection.Open();

                SqlCommand comand = new SqlCommand();
                string script = "";
                script += " select top 1  ";
                script += " Numero ";
                script += "   from Logg ";
                script += "  where Tabela = @Tabela ";
                script += "    and Codigo = @Codigo ";
                script += "    and Operacao = @Operacao ";
                comand.CommandText = script;
                comand.Connection = connection;
                comand.Parameters.Clear();
                comand.Parameters.Add(new SqlParameter("@Tabela",    tabela.Trim()));
                // The numeric id is sent as its string form, since the Codigo column holds text.
                comand.Parameters.Add(new SqlParameter("@Codigo",     id.ToString().Trim()));
                comand.Parameters.Add(new SqlParameter("@Operacao",   operacao.Trim()));
                bool lido = false;

                using(SqlDataReader dataReader = comand.ExecuteReader()) {
                    while(dataReader.Read()) {
                        lido = true;
                        logg.Numero = int.Parse(dataReader["Numero"].ToString());
                        // Existe is set only when a row is found; on a miss it is left as it was,
                        // and the returned message is the signal.
                        logg.Existe = true;
                    }
                }

                if(!lido) {
                    mensagem = "Não existe o log. ";
                }
            }
            catch(Exception e) {
                throw new Exception("LoggDAL - Falha na leitura de logg.\n" + e.Message);
            }
            return mensagem;
        }

        /// <summary>Lê ultimo numero do logg</summary>
        public static int LerUltimoNumeroLogg() {

            // Returns the highest Numero in the table; the only shown use of the result is for
            // callers to pass it back later to ListarPorTela as the starting point.
            try {
                using SqlConnection connection = new SqlConnection(RegraNegocio.Conexao);
                using SqlCommand comand = new SqlCommand();
                string script = "";
                script += " select Max(Numero) ";
                script += "   from Logg ";
                comand.CommandText = script;
                comand.Connection = connection;
                connection.Open();
                object numero = comand.ExecuteScalar();
                // A null scalar gives 0; a database NULL from MAX over an empty table arrives as
                // DBNull instead and is passed on to Util.ConverteParaInteiro.
                if (numero == null) return 0;
                return Modelo._Util.Util.ConverteParaInteiro(numero);
            }
            catch (Exception ex) {
                throw new Exception("LoggDAL - Falha na leitura de logg.\n" + ex.Message);
            }
        }

        /// <summary>Lê dados de logg por listaTelas. Retorna apenas telas dentro da lista com numero superior ao ultimoNumeroProcessado</summary>
        public static string ListarPorTela(List<string> listaTelas, long ultimoNumeroProcessado, List<Logg> listaLoggs) {
            string mensagem = "";

            // Builds one placeholder per table name, so ["Pedido", "Cliente"] becomes
            // "@Tela0,@Tela1", and the names are bound as parameters below instead of being pasted
            // into the SQL. An empty list yields an empty IN list, which the server rejects, and
            // the error comes back wrapped.
            string stringlistaTelas  = string.Join(',', listaTelas.Select((x, i) => "@Tela" + i).ToList());

            try
            {
                using SqlConnection connection = new SqlConnection(RegraNegocio.Conexao);
                using SqlCommand comand = new SqlCommand();
                string script = "";
                script += " select  ";
                script += " Numero, ";
                script += " Usuario, ";
                script += " Edicao,  ";
                script += " Tabela, ";
                script += " Codigo,  ";
                script += " Operacao, ";
                script += " Complemento ";
                script += "   from Logg ";
                script += "  where Numero > @UltimoNumeroProcessado  ";
                // Both sides are lower-cased and the column is trimmed, so a table stored as
                // "Pedido  " matches the caller's "pedido" or "PEDIDO".
                script += "  and lower(trim(Tabela)) in (" + stringlistaTelas + ")  ";
                // Only insert, update and delete entries (the codes written as INCL, ALTE and
                // EXCL) are returned; LIMPEZA and other operations are skipped.
                script += "   and lower(trim(Operacao)) in ('incl', 'alte', 'excl')   ";
                // Ascending order lets a caller process entries in sequence and keep the last
                // Numero seen as the next ultimoNumeroProcessado.
                script += "  order by Numero ASC   ";
                comand.CommandText = script;
                comand.Connection = connection;
                SqlParameter parameterNumero = new SqlParameter("@UltimoNumeroProcessado", ultimoNumeroProcessado);
                comand.Parameters.Add(parameterNumero);
                for (int i = 0; i < listaTelas.Count; i++) {
                    // Parameter i here matches placeholder i in the IN list built above, and the
                    // value is lower-cased to match the lower() applied to the column.
                    comand.Parameters.Add(new SqlParameter("@Tela" + i, listaTelas[i].ToLower()));
                }
                connection.Open();

                using (SqlDataReader dataReader = comand.ExecuteReader()) {

                    bool lido = false;
                    while (dataReader.Read()) {
                        lido = true;
                        Logg logg = new Logg();
                        // Numero is parsed as long here, while Ler parses it as int.
                        logg.Numero = long.Parse(dataReader["Numero"].ToString());
                        logg.Usuario = dataReader["Usuario"].ToString().Trim();
                        logg.Edicao = DateTime.Parse(dataReader["Edicao"].ToString());
                        logg.Tabela = dataReader["Tabela"].ToString().Trim();
                        logg.Codigo = dataReader["Codigo"].ToString().Trim();
                        logg.Operacao = dataReader["Operacao"].ToString().Trim();
                        logg.Complemento = dataReader["Complemento"].ToString().Trim();
                        // Entries are appended to the caller's list, which is not cleared first,
                        // so repeated calls accumulate.
                        listaLoggs.Add(logg);
                    }

                    if (!lido) {
                        // An empty result is not an error: the method returns this message and
                        // leaves the list unchanged.
                        mensagem = "Não existe o log. ";
                    }
                }

                return mensagem;
            }
            catch (Exception e) {
                throw new Exception("LoggDAL - Falha na leitura de logg.\n" + e.Message);
            }
        }

        /// <summary>Lê dados de logg por operação</summary>
        public static List<Logg> ListarLogEmailsEnviados(DateTime dataInicial, DateTime dataFinal) {
            string script = "";
            script += " select  ";
            script += " Numero, ";
            script += " Usuario, ";
            script += " Edicao,  ";
            script += " Tabela, ";
            script += " Codigo,  ";
            script += " Operacao, ";
            script += " Complemento ";
            script += "   from Logg ";
            script += "  where ";
            // BETWEEN includes both ends; the parameters below widen the given dates through
            // Util.DataInicioDia and Util.DataFimDia and send them as formatted strings.
            script += "  Edicao between @DataInicial and @DataFinal  "; 
            // Only entries written under table 'emailservico', code 'executaenvio' and operation
            // 'erro' or 'sucesso' are selected, each compared lower-cased and trimmed.
            script += "  and lower(trim(Tabela)) = 'emailservico'  ";
            script += "  and lower(trim(Codigo)) = 'executaenvio'  ";
            script += "   and lower(trim(Operacao)) in ('erro', 'sucesso')   ";
            script += "  order by Numero ASC   ";
                    
            List<Logg> lista = new List<Logg>();

            try
            {
                using SqlConnection connection = new SqlConnection(RegraNegocio.Conexao);
                using SqlCommand command = new SqlCommand();
                command.CommandText = script;
                command.Connection = connection;
                command.Parameters.Add(new SqlParameter("@DataInicial", Modelo._Util.Util.DataInicioDia(dataInicial).ToString(Modelo._Util.Util.FormatoCurtoDataInternacionalSemTraco())));
                command.Parameters.Add(new SqlParameter("@DataFinal", Modelo._Util.Util.DataFimDia(dataFinal).ToString(Modelo._Util.Util.FormatoDataHoraInternacionalSemTraco())));
                connection.Open();

                using SqlDataReader? dataReader = command.ExecuteReader();
                // If the reader is null, an empty list is returned instead of looping.
                if (dataReader is null) return new List<Logg>();

                while (dataReader.Read()) {
                    Logg logg = new Logg();
                    // Unlike the other readers, these fields go through the Util.ConverteParaX
                    // helpers instead of ToString and Parse.
                    logg.Numero = Modelo._Util.Util.ConverteParaInteiro64(dataReader["Numero"]);
                    logg.Usuario = Modelo._Util.Util.ConverteParaString(dataReader["Usuario"]);
                    logg.Edicao = Modelo._Util.Util.ConverteParaData(dataReader["Edicao"]);
                    logg.Tabela = Modelo._Util.Util.ConverteParaString(dataReader["Tabela"]);
                    logg.Codigo = Modelo._Util.Util.ConverteParaString(dataReader["Codigo"]);
                    logg.Operacao = Modelo._Util.Util.ConverteParaString(dataReader["Operacao"]);
                    // Line breaks in the complement become "<br/>", so the text can be shown as
                    // HTML lines.
                    logg.Complemento = Modelo._Util.Util.ConverteParaString(dataReader["Complemento"]).Replace(Environment.NewLine, "<br/>");
                    lista.Add(logg);
                }

                return lista;
            }
            catch (Exception e) {
                throw new Exception("LoggDAL - Falha na leitura de logg ListarLogEmailsEnviados.\n" + e.Message);
            }
        }


        /// <summary>Inclusão de um log</summary>
        public static string Incluir(string tabela, string codigo, string operacao, string complemento = "") {
            // Validation failures come back as the returned text instead of an exception, so a
            // caller that ignores the return value, as IntermediadorDAL does, writes no entry and
            // gets no error.
            string mensagem = Consistir(tabela, codigo, operacao, complemento);
            if(mensagem != "") {
                return mensagem;
            }

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using(SqlCommand command = connection.CreateCommand()) {
                    try {
                        connection.Open();
                        // Delegates the insert to the command overload, so both paths share the
                        // same SQL and parameters.
                        Incluir(tabela, codigo, operacao, complemento, command);
                    }
                    catch(Exception e) {
                        throw new Exception("LogDAL - Falha na inclusão de logg. \n" + e.Message);
                    }
                    // An empty string means the entry was written.
                    return "";
                }
            }
        }


        /// <summary>Inclusão de um log com command</summary>
        public static string Incluir(string tabela, string codigo, string operacao, string complemento, SqlCommand command) {

            // Runs on the caller's command, so the entry is written inside whatever connection and
            // transaction that command carries; its previous text and parameters are replaced.
            try {
                string script = "";
                script += " insert into Logg ( ";
                script += " Usuario, ";
                script += " Edicao,  ";
                script += " Tabela,  ";
                script += " Codigo,  ";
                script += " Operacao, ";
                script += " Complemento ";
                script += " ) values ( ";
                script += " @Usuario, ";
                // The timestamp comes from the database server's getDate(), not the client clock,
                // and the user comes from Comum.CodUsuario, not from the arguments.
                script += " getDate(), ";
                script += " @Tabela,  ";
                script += " @Codigo,  ";
                script += " @Operacao,  ";
                script += " @Complemento  ";
                script += " ) ";

                command.CommandText = script;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Usuario",    Comum.CodUsuario.Trim()));
                command.Parameters.Add(new SqlParameter("@Tabela",    tabela.Trim()));
                command.Parameters.Add(new SqlParameter("@Operacao",    operacao.Trim()));
                command.Parameters.Add(new SqlParameter("@Codigo",    codigo.Trim()));
                // Every text argument is trimmed before it is stored, so any null argument would
                // fail at Trim.
                command.Parameters.Add(new SqlParameter("@Complemento", complemento.Trim()));
                command.ExecuteNonQuery();
            }
            catch(Exception e) {
                throw new Exception("LogDAL - Falha na inclusão de logg com command. \n" + e.Message);
            }
            return "";
        }


        /// <summary>Método que consiste as regras de entrada de dados de Logg</summary>
        public static string Consistir(Logg log) {
            // Checks a Logg object by passing its table, code, operation and complement to the
            // overload below.
            return Consistir(log.Tabela, log.Codigo, log.Operacao , log.Complemento);
        }


        /// <summary>Método que consiste as regras de entrada de dados de Logg</summary>
        public static string Consistir(string tabela, string codigo, string operacao, string complemento) {
            string mensagem = "";
            // The first check assigns and the others append, so the result is the concatenation of
            // the four helpers' messages and is empty only when all pass; the limits are 36 for
            // table and code, 16 for operation and 8000 for the complement. The table name goes
            // through ConsistirAlfa while the other three use ConsistirAlfaBranco.
            mensagem =  Modelo._Util.Util.ConsistirAlfa(tabela, 36);
            mensagem += Modelo._Util.Util.ConsistirAlfaBranco(codigo, 36);
            mensagem += Modelo._Util.Util.ConsistirAlfaBranco(operacao, 16);
            mensagem += Modelo._Util.Util.ConsistirAlfaBranco(complemento, 8000);
            return mensagem;
        }


        /// <summary>Limpeza de um log</summary>
        public static string Limpar(DateTime data) {

            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using(SqlCommand command = connection.CreateCommand()) {
                    try {

                        connection.Open();
                        command.CommandText = " delete from Logg " +
                                              " where Edicao < @Data ";
                        // The cutoff is sent as a yyyyMMdd date string with no time part, so
                        // Edicao < @Data deletes every entry before the start of that day and
                        // keeps entries from that day on.
                        command.Parameters.Add(new SqlParameter("@Data", data.ToString("yyyyMMdd")));
                        command.ExecuteNonQuery();
                    }
                    catch(Exception e) {
                        throw new Exception("LogDAL - Falha na limpeza de logg. \n" + e.Message);
                    }
                    // The cleanup is logged only after the delete succeeded, on a new connection,
                    // so it is the first entry written after the removal and is not itself
                    // deleted.
                    Incluir("Logg", "Coleção", "LIMPEZA", "Limpeza de logg anteriores a " + data.ToString("dd/MM/yyyy"));
                    return "";
                }
            }
        }


        /// <summary>Conta numero de logg menores que uma data</summary>
        public static int Contar(DateTime data) {
            // Uses the same midnight cutoff as Limpar, so it counts the rows Limpar would delete
            // for the same date.
            int regs = 0;
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
                using(SqlCommand command = connection.CreateCommand()) {
                    try {
                        connection.Open();
                        command.CommandText = " select count(*) from Logg " +
                                              " where Edicao < @Data ";
                        command.Parameters.Add(new SqlParameter("@Data", data.ToString("yyyyMMdd")));
                        regs = (int)command.ExecuteScalar();
                    }
                    catch(Exception e) {
                        throw new Exception("LogDAL - Falha na contagem de logg. \n" + e.Message);
                    }
                    return regs;
                }
            }
        }
    }
}

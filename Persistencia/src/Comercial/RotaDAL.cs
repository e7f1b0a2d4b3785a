/*
 * Reads and writes the Rotas table in SQL Server for the Rota model, and reads route links to
 * transportadoras, vendedores and CEP ranges. Every method except the Ler overload that takes a
 * command opens its own connection from RegraNegocio.Conexao and disposes it on return. Incluir
 * and Alterar first run Consistir, then Existe, and only then write the row and record a log entry
 * through Cadastro.LoggDAL. Existe opens its own connection, so the check and the write run as
 * separate statements on separate connections. Database errors are rethrown as plain exceptions
 * whose message starts with "RotaDAL -" and ends with the inner message.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using Modelo.Configuracao;
using Modelo._Util;

namespace Persistencia.Comercial {

    public class RotaDAL {

        /// <summary>
        /// Looks up rota.Id and fills the rest of the same object. It returns an empty string when
        /// the route is found and a "Não existe a rota." message when it is not; only database
        /// errors throw.
        /// </summary>
        public static string Ler(Modelo.Comercial.Rota rota) {

            string retorno = "";
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try {
                    // The command is new here, so adding @Codigo in the overload cannot clash with
                    // an earlier parameter.
                    retorno = RotaDAL.Ler(rota, command);
                }
                catch (Exception ex) {
                    // A failure inside the overload is already wrapped there, so the caller sees
                    // both "RotaDAL -" prefixes, one after the other.
                    throw new Exception("RotaDAL - Falha na leitura de rota.\n" + ex.Message);
                }

                return retorno;
            }
        }

        public static string Ler(Modelo.Comercial.Rota rota, SqlCommand command) {

            string retorno = "";
            try {

                string cmd = "";
                cmd += " select ";
                cmd += " Rotas.Codigo, ";
                cmd += " Rotas.Nome, ";
                cmd += " Rotas.CEPInicial, ";
                cmd += " Rotas.CEPFinal, ";
                cmd += " Rotas.Observacao ";
                cmd += "   from Rotas ";
                cmd += "  where Rotas.Codigo = @Codigo ";

                command.CommandText = cmd;
                
                // The code is sent as given, without trimming, unlike Existe, which trims it.
                command.Parameters.Add(new SqlParameter("@Codigo", rota.Id));

                // If more than one row matched, each Read overwrites the fields, so the values of
                // the last row are kept.
                bool retornou = false;
                using (SqlDataReader dr = command.ExecuteReader()) {
                    while (dr.Read()) {
                        retornou = true;
                        // The object is changed in place and every value is trimmed, including Id,
                        // which is replaced by the stored code.
                        rota.Id = dr["Codigo"].ToString().Trim();
                        rota.Nome = dr["Nome"].ToString().Trim();
                        rota.Inicio = dr["CEPInicial"].ToString().Trim();
                        rota.Fim = dr["CEPFinal"].ToString().Trim();
                        rota.Observacao = dr["Observacao"].ToString().Trim();
                    }
                }

                // When nothing matched, the model keeps the values it came in with. For Id "R01"
                // the caller receives "Não existe a rota. R01".
                if (!retornou) {
                    retorno = "Não existe a rota. " + rota.Id;
                }
            }
            catch (Exception ex) {
                throw new Exception("RotaDAL - Falha na leitura de rota..\n" + ex.Message);
            }

            return retorno;
        }

        /// <summary>
        /// Counts the rows with the trimmed code and returns false only when the count is zero. A
        /// null argument makes Trim throw before the try, so that error is not wrapped.
        /// </summary>
        public static bool Existe(string rota) {

            bool retorno = true;
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try {

                    command.CommandText = "select count(*) from Rotas where Codigo = @Codigo ";

                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", rota.Trim()));

                    // count(*) comes back from SQL Server as an int, which is why the direct cast
                    // works.
                    int cont = (int)command.ExecuteScalar();
                    if (cont == 0) {
                        retorno = false;
                    }
                }
                catch (Exception ex) {
                    throw new Exception("RotaDAL - Falha em ver se existe de rota. \n"+ex.Message);
                }

                return retorno;
            }
        }

        /// <summary>
        /// The order is validate, check for a duplicate, insert, then log. Validation errors are
        /// joined into one exception message, and success always returns an empty string.
        /// </summary>
        public static string Incluir(Modelo.Comercial.Rota rota) {

            string retorno = RotaDAL.Consistir(rota);
            if (!retorno.Equals(""))
                throw new Exception("RotaDAL - Erros detectados.\n" + retorno);

            // Existe runs after Consistir, so the code it checks has already passed the
            // uppercase-only pattern.
            if (RotaDAL.Existe(rota.Id)) {
                throw new Exception("RotaDAL - Já existe a rota.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = con.CreateCommand()) {
                    con.Open();
                    try {
                        string cmd = "";
                        cmd += " insert into Rotas ( ";
                        cmd += " Codigo, ";
                        cmd += " Nome, ";
                        cmd += " CEPInicial, ";
                        cmd += " CEPFinal, ";
                        cmd += " Observacao ";
                        cmd += " ) Values ( ";
                        cmd += " @Codigo, ";
                        cmd += " @Nome, ";
                        cmd += " @CEPInicial, ";
                        cmd += " @CEPFinal, ";
                        cmd += " @Observacao ";
                        cmd += " ) ";

                        command.CommandText = cmd;
                        command.Parameters.Clear();
                        // Because ConsistirCodigo rejects lowercase letters, ToUpper leaves a
                        // validated code unchanged. For example, "r01" is refused before this
                        // point and "R01" is stored as is.
                        command.Parameters.Add(new SqlParameter("@Codigo", rota.Id.Trim().ToUpper()));
                        command.Parameters.Add(new SqlParameter("@Nome", rota.Nome.Trim()));
                        command.Parameters.Add(new SqlParameter("@CEPInicial", rota.Inicio.Trim()));
                        command.Parameters.Add(new SqlParameter("@CEPFinal", rota.Fim.Trim()));
                        command.Parameters.Add(new SqlParameter("@Observacao", rota.Observacao.Trim()));

                        command.ExecuteNonQuery();
                        // The log call sits inside the try, so a logging failure is reported as an
                        // inclusion failure even though the insert has already run.
                        Cadastro.LoggDAL.Incluir("Rotas", rota.Id, "INCL", "");
                    }
                    catch (Exception ex) {
                        throw new Exception("RotaDAL - Falha na inclusão de rota. \n" + ex.Message);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Requires the route to exist and keeps its code. Codigo is used only in the where clause,
        /// so this method cannot rename a route.
        /// </summary>
        public static string Alterar(Modelo.Comercial.Rota rota) {

            string retorno = RotaDAL.Consistir(rota);
            if (!retorno.Equals(""))
                throw new Exception("RotaDAL - Erros detectados.\n" + retorno);

            if (!RotaDAL.Existe(rota.Id)) {
                throw new Exception("RotaDAL - Não existe a rota.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = con.CreateCommand()) {
                    con.Open();
                    try {
                        string cmd = "";
                        cmd += " update Rotas  set ";
                        cmd += " Nome = @Nome, ";
                        cmd += " CEPInicial = @CEPInicial, ";
                        cmd += " CEPFinal = @CEPFinal, ";
                        cmd += " Observacao = @Observacao ";
                        cmd += " where Codigo = @Codigo ";

                        command.CommandText = cmd;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", rota.Id.Trim().ToUpper()));
                        command.Parameters.Add(new SqlParameter("@Nome", rota.Nome.Trim()));
                        command.Parameters.Add(new SqlParameter("@CEPInicial", rota.Inicio.Trim()));
                        command.Parameters.Add(new SqlParameter("@CEPFinal", rota.Fim.Trim()));
                        command.Parameters.Add(new SqlParameter("@Observacao", rota.Observacao.Trim()));

                        command.ExecuteNonQuery();
                        command.Parameters.Clear();
                        Cadastro.LoggDAL.Incluir("Rotas", rota.Id, "ALTE", "");
                    }
                    catch (Exception ex) {
                        throw new Exception("RotaDAL - Falha na alteração de rota. \n" + ex.Message);
                    }
                    // The value is the empty string here, because a non-empty validation result
                    // has already thrown above.
                    return retorno;
                }
            }
        }

        /// <summary>
        /// Skips Consistir and only checks that the route exists. The delete uses the trimmed code
        /// without uppercasing it, and the log entry follows in the same try.
        /// </summary>
        public static string Excluir(Modelo.Comercial.Rota rota) {

            string retorno = "";
            if (!RotaDAL.Existe(rota.Id)) {
                throw new Exception("RotaDAL - Não existe a rota.");
            }

            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand command = con.CreateCommand()) {
                    con.Open();
                    try {
                        string cmd = "";
                        cmd += " delete from Rotas ";
                        cmd += " where Codigo = @Codigo ";

                        command.CommandText = cmd;
                        command.Parameters.Clear();
                        command.Parameters.Add(new SqlParameter("@Codigo", rota.Id.Trim()));
                        command.ExecuteNonQuery();
                        Cadastro.LoggDAL.Incluir("Rotas", rota.Id, "EXCL", "");
                    }
                    catch (Exception ex) {
                        throw new Exception("RotaDAL - Falha na exclusão de rota. \n" + ex.Message);
                    }

                    return retorno;
                }
            }
        }

        /// <summary>
        /// Joins the messages of the five field checks, and each message ends with a newline. Two
        /// bad fields give "Código inválido. x" and "Nome inválido. y" on separate lines. An empty
        /// result means every field passed.
        /// </summary>
        public static string Consistir(Modelo.Comercial.Rota rota) {

            string retorno = "";
            try {
                // A null Id makes Trim throw inside ConsistirCodigo, and the catch turns that into
                // a consistency failure.
                retorno += RotaDAL.ConsistirCodigo(rota.Id);
                retorno += RotaDAL.ConsistirNome(rota.Nome);
                retorno += RotaDAL.ConsistirInicio(rota.Inicio);
                retorno += RotaDAL.ConsistirFim(rota.Fim);
                retorno += RotaDAL.ConsistirObservacao(rota.Observacao);
            }
            catch (Exception ex) {
                throw new Exception("RotaDAL - Falha na consistência de rota. \n" + ex.Message);
            }
            return retorno;
        }

        public static string ConsistirCodigo(string codigo) {

            string retorno = "";
            // After trimming, the code must be 1 to 16 characters, each a digit or an uppercase
            // letter A to Z. "R01" passes, while "r01", "R-01", an empty code and a 17-character
            // code fail.
            if (!Regex.IsMatch(codigo.Trim(), "(^[0-9A-Z]{1,16}$)")) {
                retorno = "Código inválido. " + codigo + Environment.NewLine;
            }
            return retorno;
        }

        public static string ConsistirNome(string x) {

            // Any non-empty result from Util.ConsistirAlfa is replaced by a fixed message that
            // carries the rejected value, so the helper's own text is dropped.
            string retorno = Util.ConsistirAlfa(x, 40);
            if (!retorno.Equals(""))
                retorno = "Nome inválido. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirInicio(string x) {

            // Inicio and Fim use ConsistirAlfaBranco with 10, whereas Nome uses ConsistirAlfa. The
            // result is rewritten with the same message pattern.
            string retorno = Util.ConsistirAlfaBranco(x, 10);
            if (!retorno.Equals(""))
                retorno = "Início inválido. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirFim(string x) {

            string retorno = Util.ConsistirAlfaBranco(x, 10);
            if (!retorno.Equals(""))
                retorno = "Fim inválido. " + x + Environment.NewLine;
            return retorno;
        }

        public static string ConsistirObservacao(string x) {

            // Observacao uses ConsistirAlfaBranco with 120, and a failure is reported with the
            // rejected text.
            string retorno = Util.ConsistirAlfaBranco(x, 120);
            if (!retorno.Equals(""))
                retorno = "Observação inválida. " + x + Environment.NewLine;
            return retorno;
        }

        /// <summary>
        /// Returns the Nome and Codigo columns, ordered by code, filled by PesquisaDAL.Pesquisar,
        /// with null passed as its third argument.
        /// </summary>
        public static DataSet GetCombo() {

            DataSet ds = new DataSet();

            string cmd = "";
            cmd += " select ";
            cmd += "   Nome as Nome, ";
            cmd += "   Codigo as Codigo ";
            cmd += " from Rotas ";
            cmd += " order by Codigo ";

            Persistencia.Cadastro.PesquisaDAL.Pesquisar(cmd, ds, null);

            return ds;
        }

        /// <summary>
        /// Loads every route ordered by code. Unlike Ler, the values are not trimmed, and a table
        /// with no rows gives an empty list.
        /// </summary>
        public static IList<Modelo.Comercial.Rota> GetTable() {

            IList<Modelo.Comercial.Rota> lista = new List<Modelo.Comercial.Rota>();
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try {
                    string cmd = "";
                    cmd += " select  ";
                    cmd += " Codigo,  ";
                    cmd += " Nome,  ";
                    cmd += " CEPInicial, ";
                    cmd += " CEPFinal,  ";
                    cmd += " Observacao  ";
                    cmd += " from Rotas ";
                    cmd += " order by Codigo ";
                    command.CommandText = cmd;
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        while (dr.Read()) {
                            Modelo.Comercial.Rota rt = new Modelo.Comercial.Rota();
                            // A NULL column reaches ToString as DBNull and becomes an empty
                            // string.
                            rt.Id = dr["Codigo"].ToString();
                            rt.Nome = dr["Nome"].ToString();
                            rt.Inicio = dr["CEPInicial"].ToString();
                            rt.Fim = dr["CEPFinal"].ToString();
                            rt.Observacao = dr["Observacao"].ToString();
                            lista.Add(rt);
                        }
                    }
                }
                catch (Exception ex) {
                    throw new Exception("RotaDAL - Falha na coleta de Rotas. \n" + ex.Message);
                }

                return lista;
            }
        }

        /// <summary>
        /// Returns the route with the lowest code. When the table is empty, the fields keep the
        /// values of a newly constructed Rota.
        /// </summary>
        public static Modelo.Comercial.Rota GetPrimeira() {

            Modelo.Comercial.Rota rt = new Modelo.Comercial.Rota();
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try {
                    string cmd = "";
                    cmd += " select  top 1 ";
                    cmd += " Codigo,  ";
                    cmd += " Nome,  ";
                    cmd += " CEPInicial, ";
                    cmd += " CEPFinal,  ";
                    cmd += " Observacao  ";
                    cmd += " from Rotas ";
                    cmd += " order by Codigo ";
                    command.CommandText = cmd;
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        // The query is limited to one row, so this loop runs at most once.
                        while (dr.Read()) {
                            rt.Id = dr["Codigo"].ToString();
                            rt.Nome = dr["Nome"].ToString();
                            rt.Inicio = dr["CEPInicial"].ToString();
                            rt.Fim = dr["CEPFinal"].ToString();
                            rt.Observacao = dr["Observacao"].ToString();
                        }
                    }
                }
                catch (Exception ex) {
                    throw new Exception("RotaDAL - Falha na coleta de Rotas. \n" + ex.Message);
                }

                return rt;
            }
        }

        /// <summary>
        /// Returns every route and transportadora pair across all routes, ordered by transportadora
        /// code. The join in the where clause drops links whose transportadora row does not exist.
        /// </summary>
        public static IList<Modelo.Comercial.RotaTransportadora> GetTransportadoras() {

            IList<Modelo.Comercial.RotaTransportadora> lista = new List<Modelo.Comercial.RotaTransportadora>();
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try {
                    string cmd = "";
                    cmd += " select  ";
                    cmd += " RotasTransportadoras.Rota as Rota,  ";
                    cmd += " Transportadoras.Codigo as Transportadora,  ";
                    cmd += " Transportadoras.Nome as Nome,  ";
                    cmd += " Transportadoras.Peso as Peso  ";
                    cmd += " from RotasTransportadoras, Transportadoras ";
                    cmd += " where Transportadoras.Codigo = RotasTransportadoras.Transportadora ";
                    cmd += " order by Transportadoras.Codigo ";
                    command.CommandText = cmd;
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        while (dr.Read()) {
                            Modelo.Comercial.RotaTransportadora rt = new Modelo.Comercial.RotaTransportadora();
                            rt.IdRota = dr["Rota"].ToString();
                            rt.IdTransportadora = dr["Transportadora"].ToString();
                            rt.NomeTransportadora = dr["Nome"].ToString();
                            // A NULL Peso becomes an empty string and makes decimal.Parse throw,
                            // which the catch reports as a failure to collect transportadoras.
                            rt.Capacidade = decimal.Parse(dr["Peso"].ToString());
                            lista.Add(rt);
                        }
                    }
                }
                catch (Exception ex) {
                    throw new Exception("RotaDAL - Falha na coleta de transportadoras  em rotas. \n" + ex.Message);
                }

                return lista;
            }
        }

        /// <summary>
        /// Lists every route and vendedor pair, ordered by route code and then vendedor code. The
        /// inner joins leave out links whose route or vendedor row is missing.
        /// </summary>
        public static List<Modelo.Comercial.RotaVendedor> GetVendedores() {
            List<Modelo.Comercial.RotaVendedor> lista = new List<Modelo.Comercial.RotaVendedor>();
            string cmd = @"select 
    RotasVendedores.Rota as RotaId,  
    Rotas.Nome as RotaNome,  
    Vendedores.Codigo as VendedorId,  
    Vendedores.Nome as VendedorNome,  
    Vendedores.Telefone as VendedorTelefone,  
    Vendedores.Email as VendedorEmail
from RotasVendedores
inner join Rotas on Rotas.Codigo = RotasVendedores.Rota
inner join Vendedores on Vendedores.Codigo = RotasVendedores.Vendedor
order by Rotas.Codigo, Vendedores.Codigo";
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                con.Open();
                // Unlike the other readers, this one also disposes the command through its own
                // using block.
                using (SqlCommand command = con.CreateCommand()) {
                    command.Connection = con;
                    try {
                        command.CommandText = cmd;
                        using (SqlDataReader dr = command.ExecuteReader()) {
                            while (dr.Read()) {
                                Modelo.Comercial.RotaVendedor rt = new Modelo.Comercial.RotaVendedor();
                                // Every column goes through Util.ConverteParaString instead of
                                // ToString.
                                rt.IdRota = Util.ConverteParaString(dr["RotaId"]);
                                rt.NomeRota = Util.ConverteParaString(dr["RotaNome"]);
                                rt.IdVendedor = Util.ConverteParaString(dr["VendedorId"]);
                                rt.NomeVendedor = Util.ConverteParaString(dr["VendedorNome"]);
                                rt.TelefoneVendedor = Util.ConverteParaString(dr["VendedorTelefone"]);
                                rt.EmailVendedor = Util.ConverteParaString(dr["VendedorEmail"]);
                                lista.Add(rt);
                            }
                        }
                    }
                    catch (Exception ex) {
                        throw new Exception("RotaDAL - Falha na coleta de vendedores em rotas. \n" + ex.Message);
                    }
                }
                return lista;
            }
        }

        /// <summary>
        /// Finds the route whose RotasCEPs range holds the trimmed CEP. BETWEEN includes both ends,
        /// so a CEP equal to Inicio or to Fim matches.
        /// </summary>
        public static string GetRotaCEP(string cep) {

            Modelo.Comercial.Rota rt = new Modelo.Comercial.Rota();
            using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao)) {
                con.Open();
                SqlCommand command = con.CreateCommand();
                command.Connection = con;
                try {
                    string cmd = "";
                    cmd += " select top 1 ";
                    cmd += "       Rota  ";
                    cmd += "  from RotasCEPs ";
                    cmd += " where @CEP between Inicio and Fim ";
                    // When ranges overlap, top 1 with this ordering picks the smallest route code
                    // among the matches.
                    cmd += " order by Rota ";
                    command.CommandText = cmd;
                    command.Parameters.Add(new SqlParameter("@CEP", cep.Trim()));
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        while (dr.Read()) {
                            rt.Id = dr["Rota"].ToString();
                        }
                    }
                }
                catch (Exception ex) {
                    throw new Exception("RotaDAL - Falha na busca de rota pelo CEP. \n" + ex.Message);
                }

                // With no matching range, the method returns the Id of a newly constructed Rota,
                // not an error.
                return rt.Id;
            }
        }

        /// <summary>
        /// All other members are static, so this empty constructor is not needed to use them.
        /// </summary>
        public RotaDAL() {
        }
    }
}

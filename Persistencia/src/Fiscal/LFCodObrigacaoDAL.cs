/*
 * Reads and writes rows of the LFCodObrigacoes table, each a Codigo and a Descricao, on SQL
 * Server, and builds lists and a combo DataSet from it. The public single-record methods validate
 * input, check existence and permission, open their own connection, and hand the SQL work to an
 * overload that takes a ready SqlCommand, then write a log entry. Those overloads open no
 * connection and check nothing, so Atualizar can run many of them on one command inside a single
 * transaction. Every failure is rethrown as a new Exception whose message is a class-prefixed text
 * followed by the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Fiscal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Persistencia.Fiscal
{
    public class LFCodObrigacaoDAL
    {
        /// <summary>
        /// Fills the passed object in place from the row with the same Codigo and returns true, or
        /// returns false and leaves the object untouched when no row matches; values are copied
        /// untrimmed, unlike in Listar.
        /// </summary>
        public static bool Ler(LFCodObrigacao LFCodObrigacao)
        {
            bool _retorno = true;

            // The connection string comes from Modelo.Configuracao.RegraNegocio.Conexao, as in
            // every method here that opens a connection.
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string _sql = "";
                    _sql += " select ";
                    _sql += " Codigo, ";
                    _sql += " Descricao ";
                    _sql += " from LFCodObrigacoes ";
                    _sql += " where Codigo = @Codigo ";
                    command.CommandText = _sql;
                    command.Parameters.Add(new SqlParameter("@Codigo", LFCodObrigacao.Codigo));
                    bool _bTemRegistro = false;
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            _bTemRegistro = true;
                            LFCodObrigacao.Codigo = dr["Codigo"].ToString();
                            LFCodObrigacao.Descricao = dr["Descricao"].ToString();
                        }
                    }
                    // The flag is set only inside the read loop, so an empty result is the only
                    // way to get false.
                    if (!_bTemRegistro) { _retorno = false; }
                }
                catch (Exception ex)
                { throw new Exception("LFCodObrigacaoDAL - Falha na leitura de LFCodObrigacao. \n" + ex.Message); }
                return _retorno;
            }
        }
        /// <summary>
        /// Returns false only when the count is zero; any count of one or more gives true.
        /// </summary>
        public static bool Existe(string codigo)
        {
            bool _retorno = true;

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    command.CommandText = "select count(*) from LFCodObrigacoes where Codigo = @Codigo ";
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@Codigo", codigo));
                    // COUNT(*) yields a SQL int, so the direct cast to int matches the scalar's
                    // type.
                    int loc = (int)command.ExecuteScalar();
                    if (loc == 0) { _retorno = false; }
                }
                catch (Exception ex)
                { throw new Exception("LFCodObrigacaoDAL - Falha na leitura rápida de LFCodObrigacao. \n" + ex.Message); }
                return _retorno;
            }
        }
        /// <summary>
        /// Returns every row in no stated order, with both fields trimmed, or an empty list when
        /// the table has no rows.
        /// </summary>
        public static List<LFCodObrigacao> Listar()
        {
            try
            {
                List<LFCodObrigacao> resultado = new List<LFCodObrigacao>();
                string _sql = "";
                _sql += "select Codigo, Descricao ";
                _sql += "from LFCodObrigacoes ";
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = _sql;
                        connection.Open();
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                LFCodObrigacao obj = new LFCodObrigacao();
                                // A SQL NULL arrives as DBNull, whose ToString gives an empty
                                // string, so the field ends up empty rather than null.
                                obj.Codigo = reader["Codigo"]?.ToString().Trim() ?? "";
                                obj.Descricao = reader["Descricao"]?.ToString().Trim() ?? "";
                                resultado.Add(obj);
                            }
                        }
                    }
                }
                return resultado;
            }
            catch (Exception ex)
            { throw new Exception("LFCodObrigacaoDAL - Falha na lista de LFCodObrigacao. \n" + ex.Message); }
        }
        /// <summary>
        /// Checks run in this order: field consistency, duplicate code, then the INCL permission on
        /// "Tabelas"; the first that fails throws, and nothing is written. Returns an empty string
        /// on success.
        /// </summary>
        public static string Incluir(LFCodObrigacao LFCodObrigacao)
        {
            string retorno = Consistir(LFCodObrigacao);
            if (retorno != "") { throw new Exception("LFCodObrigacaoDAL - Erros detectados.\n" + retorno); }

            if (Existe(LFCodObrigacao.Codigo)) { throw new Exception("LFCodObrigacaoDAL - Já existe o LFCodObrigacao."); }

            if (!Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "INCL")) { throw new Exception("LFCodObrigacaoDAL - Operação negada."); }

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        // The insert runs with no transaction, so it is already executed when the
                        // log call runs; a failure in the log call is reported as an inclusion
                        // failure even though the row was written.
                        Incluir(LFCodObrigacao, command);
                        Cadastro.LoggDAL.Incluir("LFCodObrigacao", LFCodObrigacao.Codigo, "INCL", "");
                    }
                    catch (Exception ex)
                    { throw new Exception("LFCodObrigacaoDAL - Falha na inclusão de LFCodObrigacao. \n" + ex.Message); }
                }
            }
            return "";
        }
        /// <summary>
        /// The caller must supply a command whose connection is open and whose Transaction is set
        /// if one is pending; clearing the parameters first lets the same command be reused call
        /// after call, as Atualizar does.
        /// </summary>
        public static string Incluir(LFCodObrigacao LFCodObrigacao, SqlCommand command)
        {
            try
            {
                string _sql = "";
                _sql += " insert into LFCodObrigacoes ( ";
                _sql += " Codigo, ";
                _sql += " Descricao ";
                _sql += " ) Values ( ";
                _sql += " @Codigo, ";
                _sql += " @Descricao ";
                _sql += " )";
                command.CommandText = _sql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", LFCodObrigacao.Codigo));
                command.Parameters.Add(new SqlParameter("@Descricao", LFCodObrigacao.Descricao));

                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            { throw new Exception("LFCodObrigacaoDAL - Falha na inclusão interna de LFCodObrigacao. \n" + ex.Message); }
            return "";
        }
        /// <summary>
        /// Same order as Incluir, except the row must already exist and the permission asked for is
        /// ALTE; the returned string is empty when it gets past the checks.
        /// </summary>
        public static string Alterar(LFCodObrigacao LFCodObrigacao)
        {
            string retorno = "";
            retorno += Consistir(LFCodObrigacao);
            if (retorno != "") { throw new Exception("LFCodObrigacaoDAL - Erros detectados.\n" + retorno); }

            if (!Existe(LFCodObrigacao.Codigo)) { throw new Exception("LFCodObrigacaoDAL - LFCodObrigacao não existe."); }

            if (!Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "ALTE")) { throw new Exception("LFCodObrigacaoDAL - Operação negada."); }

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        Alterar(LFCodObrigacao, command);
                        Cadastro.LoggDAL.Incluir("LFCodObrigacao", LFCodObrigacao.Codigo, "ALTE", "");
                    }
                    catch (Exception ex)
                    { throw new Exception("LFCodObrigacaoDAL - Falha na alteração de LFCodObrigacao. \n" + ex.Message); }
                    return retorno;
                }
            }            
        }
        /// <summary>
        /// Only Descricao is updated; Codigo is used solely to find the row, so a code cannot be
        /// changed through this method.
        /// </summary>
        public static string Alterar(LFCodObrigacao LFCodObrigacao, SqlCommand command)
        {
            string retorno = "";
            try
            {
                string _sql = "";
                _sql += " update LFCodObrigacoes set ";
                _sql += " Descricao = @Descricao ";
                _sql += " where Codigo = @Codigo ";

                command.CommandText = _sql;
                command.Parameters.Clear();

                command.Parameters.Add(new SqlParameter("@Codigo", LFCodObrigacao.Codigo));
                command.Parameters.Add(new SqlParameter("@Descricao", LFCodObrigacao.Descricao));

                command.ExecuteNonQuery();

            }
            catch (Exception ex)
            { throw new Exception("LFCodObrigacaoDAL - Falha na alteração interna de LFCodObrigacao. \n" + ex.Message); }
            return retorno;
        }
        /// <summary>
        /// No field validation here; it requires the row to exist, asks
        /// UtilPersistencia.PodeExcluir whether other tables refer to this code, and then checks
        /// the EXCL permission, throwing at the first that fails.
        /// </summary>
        public static string Excluir(LFCodObrigacao LFCodObrigacao)
        {
            string retorno = "";
            if (!Existe(LFCodObrigacao.Codigo)) { throw new Exception("LFCodObrigacaoDAL - Não existe o LFCodObrigacao."); }


            if (!Persistencia._Util.UtilPersistencia.PodeExcluir("LFCodObrigacao", LFCodObrigacao.Codigo, null)) { throw new Exception("LFCodObrigacaoDAL - Não pode ser excluído - Há referência em outra tabela. "); }


            if (!Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "EXCL")) { throw new Exception("LFCodObrigacaoDAL - Operação negada."); }

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    connection.Open();
                    try
                    {
                        Excluir(LFCodObrigacao, command);
                        Cadastro.LoggDAL.Incluir("LFCodObrigacao", LFCodObrigacao.Codigo, "EXCL", "");
                    }
                    catch (Exception ex)
                    { throw new Exception("LFCodObrigacaoDAL - Falha na exclusão de LFCodObrigacao com código " + LFCodObrigacao.Codigo.Trim() + "\n" + ex.Message); }
                    return retorno;
                }
            }            
        }
        /// <summary>
        /// Same contract as the other command overloads: the caller owns the connection and any
        /// transaction.
        /// </summary>
        public static string Excluir(LFCodObrigacao LFCodObrigacao, SqlCommand command)
        {
            string retorno = "";
            try
            {
                command.CommandText = "delete from LFCodObrigacoes where Codigo = @Codigo ";
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Codigo", LFCodObrigacao.Codigo));

                command.ExecuteNonQuery();
                
            }
            catch (Exception ex)
            { throw new Exception("LFCodObrigacaoDAL - Falha na exclusão interna de LFCodObrigacao com código " + LFCodObrigacao.Codigo.Trim() + "\n" + ex.Message); }
            return retorno;
        }
        /// <summary>
        /// Makes the table match the passed list: codes present in both get their description
        /// updated when it differs, codes only in the list are inserted, and codes only in the
        /// table are deleted. Example: table {001 "A", 002 "B"} and list {001 "a", 003 "C"} gives
        /// no update for 001, since descriptions are compared ignoring case, an insert of 003 and a
        /// delete of 002.
        /// </summary>
        public static string Atualizar(IList<LFCodObrigacao> LFCodObrigacao)
        {
            string retorno = "";
            // Verifica consistencia do passado.
            foreach (var item in LFCodObrigacao)
            {
                // The throw sits inside the loop, so validation stops at the first invalid item
                // and the message names only that item.
                if (LFCodObrigacaoDAL.Consistir(item) != "")
                {
                    retorno += "LFCodObrigacaoDAL - Erros no LFCodObrigacao " + item.Codigo;
                }
                if (retorno != "") { throw new Exception("LFCodObrigacaoDAL - Erros detectados na atualização.\n" + retorno); }
            }

            // The current rows are read on a separate connection before the transaction opens.
            IList<LFCodObrigacao> atuais = GetTable();

            // The three permissions are fetched once up front but enforced only when an operation
            // of that kind is needed, so a list identical to the table needs none of them.
            bool _podeIncluir = Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "INCL");
            bool _podeAlterar = Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "ALTE");
            bool _podeExcluir = Cadastro.PermissaoDAL.PodeOperar(Modelo.Cadastro.Comum.RegraSeguranca, "Tabelas", "EXCL");

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    using (SqlCommand command = connection.CreateCommand())
                    {
                        // Commands on a connection with a pending transaction must carry that
                        // transaction, or SQL Server rejects them.
                        command.Transaction = transaction;
                        bool _exite = false;
                        try
                        {
                            // Inclusões e alteracoes.
                            foreach (var item in LFCodObrigacao)
                            {
                                // Reset for each item because the flag is declared outside the
                                // loop and shared with the deletion pass.
                                _exite = false;
                                bool _diferente = false;
                                foreach (var atu in atuais)
                                {
                                    // Codes match after trimming and upper-casing, so " 001" and
                                    // "001" are the same entry here.
                                    if (item.Codigo.Trim().ToUpper() == atu.Codigo.Trim().ToUpper())
                                    {
                                        _exite = true;
                                        // A change only in letter case or surrounding spaces
                                        // counts as no change and is not written.
                                        if (item.Descricao.Trim().ToUpper() != atu.Descricao.Trim().ToUpper()) _diferente = true;
                                        break;
                                    }
                                }
                                if (_exite)
                                {
                                    if (_diferente)
                                    {
                                        if (!_podeAlterar) { throw new Exception("LFCodObrigacaoDAL - Operação negada."); }
                                        LFCodObrigacaoDAL.Alterar(item, command);
                                    }
                                }
                                if (!_exite)
                                {
                                    if (!_podeIncluir) { throw new Exception("LFCodObrigacaoDAL - Operação negada."); }
                                    LFCodObrigacaoDAL.Incluir(item, command);
                                }
                            }
                            // Exclusões
                            foreach (var item in atuais)
                            {
                                _exite = false;
                                foreach (var x in LFCodObrigacao)
                                {
                                    if (x.Codigo.Trim().ToUpper() == item.Codigo.Trim().ToUpper())
                                    {
                                        _exite = true;
                                        break;
                                    }
                                }
                                if (!_exite)
                                {
                                    if (!_podeExcluir) { throw new Exception("LFCodObrigacaoDAL - Operação negada."); }
                                    LFCodObrigacaoDAL.Excluir(item, command);
                                }
                            }
                            // Any exception before this point skips Commit; disposing the
                            // uncommitted transaction then rolls back every insert, update and
                            // delete of this call.
                            transaction.Commit();
                            // One log entry with an empty code covers the whole batch and is
                            // written only after a successful commit.
                            Cadastro.LoggDAL.Incluir("LFCodObrigacao", "", "ALTE", "");
                        }
                        catch (Exception ex)
                        { throw new Exception("LFCodObrigacaoDAL - Falha na atualização de LFCodObrigacao.\n" + ex.Message); }
                        return retorno;

                    }
                }
            }
        }
        /// <summary>
        /// Concatenates the code and description messages; an empty result means the object is
        /// valid.
        /// </summary>
        public static string Consistir(LFCodObrigacao LFCodObrigacao)
        {
            string _Alerta = "";

            _Alerta += ConsistirCodigo(LFCodObrigacao.Codigo);
            _Alerta += ConsistirDescricao(LFCodObrigacao.Descricao);
            return _Alerta;
        }
        public static string ConsistirCodigo(string codigo) 
        {
            string _Alerta = "";
            // The trimmed code must be exactly three digits: " 045 " passes, while "45", "0045"
            // and "A01" fail. A null code makes Trim throw.
            if (!Regex.IsMatch(codigo.Trim(),"^[0-9]{3}$")) 
            {
                _Alerta = "Código inválido. " + codigo + Environment.NewLine;
            }            
            return _Alerta; 
        }
        public static string ConsistirDescricao(string x)
        {
            string _Alerta = "";
            // Any non-empty result from Modelo._Util.Util.ConsistirAlfa, called with the value and
            // 180, marks the description invalid.
            if (Modelo._Util.Util.ConsistirAlfa(x, 180) != "") _Alerta = "Descricao invalido. " + x + Environment.NewLine;
            return _Alerta;
        }

        // ---------------
        // Lista da tabela
        // ---------------

        public static System.Collections.Generic.IList<LFCodObrigacao> GetTable()
        {
            // Returns every row ordered by Codigo with untrimmed values; Atualizar uses it as the
            // snapshot of current rows.
            System.Collections.Generic.IList<LFCodObrigacao> _Resultado = new List<LFCodObrigacao>();
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                connection.Open();
                SqlCommand command = connection.CreateCommand();
                command.Connection = connection;
                try
                {
                    string _sql = "";
                    _sql += " select  ";
                    _sql += " Codigo,  ";
                    _sql += " Descricao  ";
                    _sql += " from LFCodObrigacoes ";
                    _sql += " order by Codigo ";
                    command.CommandText = _sql;
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            LFCodObrigacao loc = new LFCodObrigacao();
                            loc.Codigo = dr["Codigo"].ToString();
                            loc.Descricao = dr["Descricao"].ToString();
                            _Resultado.Add(loc);
                        }
                    }
                }
                catch (Exception ex)
                { throw new Exception("LFCodObrigacaoDAL - Falha na coleta de LFCodObrigacao. \n" + ex.Message); }
                return _Resultado;
            }
        }

        // O DataSet combo deve ter duas colunas, nesta ordem: Descricao, Código.
        
        public static System.Data.DataSet GetCombo()
        {
            // Column order follows the comment above: the first column joins trimmed code and
            // description with a space, e.g. "001" and "Ajuste" give "001 Ajuste", and the second
            // is the raw code.
            DataSet _Resultado = new DataSet();

            string _sql = "";
            _sql += " select TRIM(Codigo) + ' ' + TRIM(Descricao) as Descricao,  Codigo as Codigo  from LFCodObrigacoes ";
            _sql += " order by Codigo ";

            // PesquisaDAL.Pesquisar runs the query and fills the DataSet passed to it, which is
            // then returned.
            Cadastro.PesquisaDAL.Pesquisar(_sql, _Resultado, null);

            return _Resultado;
        }

    }
}

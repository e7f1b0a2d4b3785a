/*
 * Static data-access methods for operators in the PcpOperadores table and their links to notes in
 * PcpMVOperadores, plus weight and volume reports built from the MV and MVItens tables. Each
 * method opens its own SqlConnection from RegraNegocio.Conexao and runs one parameterized command.
 * Any error is rethrown as a plain Exception whose message starts with "PcpOperadorDAL - ". Status
 * methods follow one convention: an empty string means success or "exists", and a non-empty string
 * carries a message. Existe and ExisteVinculo use that inverted sense, so callers test == "" to
 * mean "already there". Incluir and Alterar validate with Consistir, then check existence on a
 * separate connection, then write.
 */
using Modelo.Producao;
using Modelo.Cadastro;
using Persistencia.Financeiro;
using System;
using Modelo.Configuracao;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Persistencia.Cadastro;
using Persistencia._Util;
using Modelo.Fiscal;
using Persistencia.Fiscal;

namespace Persistencia.Producao
{
    /// <summary>
    /// Every method is static and the class holds no fields, so calls share no state apart from the
    /// database.
    /// </summary>
    public class PcpOperadorDAL
    {
        // Ler operador
        public static string Ler(PcpOperador operador)
        {
            // Returns "" when the operator is found; in that case the passed object is filled in
            // place. Only operador.Id is read from the argument.
            string Retorno = "";

            
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                Conn.Open();
                SqlCommand cmd = Conn.CreateCommand();
                cmd.Connection = Conn;
                try
                {
                    string cmdTexto = "";
                    cmdTexto += " select top 1  ";
                    cmdTexto += "      Id, ";
                    cmdTexto += "      Nome, ";
                    cmdTexto += "      Funcao, ";
                    cmdTexto += "      PercComissao ";
                    cmdTexto += " from PcpOperadores ";
                    cmdTexto += "  where Id = @Id ";
                    cmd.CommandText = cmdTexto;
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Id", operador.Id));

                    bool dcPreenchido = false;
                    using (SqlDataReader Reader = cmd.ExecuteReader())
                    {
                        // Because of "top 1" this loop runs at most once, and dcPreenchido records
                        // whether it ran at all.
                        while (Reader.Read())
                        {
                            dcPreenchido = true;
                            operador.Existe = true;
                            operador.Nome = Reader["Nome"].ToString();
                            operador.Funcao = Reader["Funcao"].ToString();
                            // The value goes through text and back, using the current culture both
                            // ways. A NULL column becomes an empty string, which decimal.Parse
                            // rejects, and the catch below rewraps that error.
                            operador.PercComissao = decimal.Parse(Reader["PercComissao"].ToString());
                        }
                    }
                    // A missing operator is not an error here: Existe is set false and the message
                    // is returned instead of thrown.
                    if (dcPreenchido == false)
                    {
                        operador.Existe = false;
                        Retorno = "Não existe operador " + operador.Id;
                    }
                }
                catch (Exception Ex)
                {
                    // Only the inner exception's message is carried over. Its type and stack trace
                    // are not attached to the new exception.
                    throw new Exception("PcpOperadorDAL - Falha na leitura de operador. \n" + Ex.Message);
                }
                return Retorno;
            }
        }// Ler operador 

        // Ver se a operador existe
        public static string Existe(string codigo)
        {
            // Inverted sense: "" means at least one row with this Id exists, and a message means
            // none does. Incluir, Alterar and Excluir depend on that meaning.
            string Retorno = "";
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                Conn.Open();
                SqlCommand cmd = Conn.CreateCommand();
                cmd.Connection = Conn;
                try
                {
                    cmd.CommandText = "select count(*) from PcpOperadores where Id = @Id";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Id", codigo));
                    // In SQL Server count(*) yields an int, so the direct cast from the scalar
                    // object holds.
                    int nPesquisa = (int)cmd.ExecuteScalar();
                    if (nPesquisa == 0)
                    {
                        Retorno = "Não existe a operador " + codigo;
                    }
                }
                catch (Exception Ex)
                {
                    throw new Exception("PcpOperadorDAL - Falha na leitura de ver se existe de operador. \n" + Ex.Message);
                }
                return Retorno;
            }
        }// Ver se a operador existe

        // Ver se o vinculo existe
        public static string ExisteVinculo(string operador, int nota)
        {
            // Same convention as Existe, applied to a link row keyed by operator code plus note
            // sequence number.
            string Retorno = "";
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                Conn.Open();
                SqlCommand cmd = Conn.CreateCommand();
                cmd.Connection = Conn;
                try
                {
                    cmd.CommandText = "select count(*) from PcpMVOperadores where Operador = @Operador and Nota = @Nota";
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add(new SqlParameter("@Operador", operador));
                    cmd.Parameters.Add(new SqlParameter("@Nota", nota));
                    int nPesquisa = (int)cmd.ExecuteScalar();
                    if (nPesquisa == 0)
                    {
                        Retorno = "Não existe o vínculo";
                    }
                }
                catch (Exception Ex)
                {
                    throw new Exception("PcpOperadorDAL - Falha na leitura de vínculo. \n" + Ex.Message);
                }
                return Retorno;
            }
        }// Ver se o vinculo existe

        // Ler lista do dataset
        public static IList<PcpMVOperador> GetVinculosOperadores(PcpOperador operador)
        {
            // Lists the notes linked to one operator whose emission date is on or after
            // operador.DataPosterior. Each item gets the note label, its date, and its item weight
            // and volume totals.
            IList<PcpMVOperador> razao = new List<PcpMVOperador>();
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                Conn.Open();
                SqlCommand cmd = Conn.CreateCommand();
                cmd.Connection = Conn;
                try
                {
                    string cmdTexto = "";
                    cmdTexto += " select ";
                    cmdTexto += "       PcpOperadores.Id, ";
                    cmdTexto += "       PcpOperadores.Nome, ";
                    cmdTexto += "       coalesce(MV.DataEmissao, getdate()) as DataEmissao, ";
                    // Builds a readable note label from Seq followed by a bracket with Filial,
                    // Serie and Numero. For example, Seq 15, Filial "01", Serie "1" and Numero 230
                    // give "15[01 1 230] ". The trims strip the padding that str() adds to
                    // numbers.
                    cmdTexto += "       (trim(str(MV.Seq)) + '[' + trim(MV.Filial) + ' ' + trim(MV.Serie) + ' ' + trim(str(MV.Numero)) + '] ') as Nota, ";
                    // Correlated subqueries total MVItens per note. coalesce turns a note with no
                    // items into 0 instead of NULL, which keeps decimal.Parse below from failing.
                    cmdTexto += "       coalesce((select sum(MVItens.Peso) ";
                    cmdTexto += "          from MVItens ";
                    cmdTexto += "         where MVItens.SeqNota = MV.Seq ";
                    cmdTexto += "       ), 0) as Peso, ";
                    cmdTexto += "       coalesce((select sum(MVItens.Volume)  ";
                    cmdTexto += "          from MVItens ";
                    cmdTexto += "         where MVItens.SeqNota = MV.Seq ";
                    cmdTexto += "       ), 0) as Volume ";
                    // Comma joins with conditions in the WHERE clause: note to link, operator to
                    // link, then restricted to one operator.
                    cmdTexto += "  from PcpMVOperadores, MV, PcpOperadores ";
                    cmdTexto += " where MV.Seq = PcpMVOperadores.Nota ";
                    cmdTexto += "   and MV.DataEmissao >= @DataPosterior ";
                    cmdTexto += "   and PcpOperadores.Id = PcpMVOperadores.Operador ";
                    cmdTexto += "   and PcpOperadores.Id = @Operador ";
                    cmd.CommandText = cmdTexto;
                    cmd.Parameters.Clear();
                    // .Date drops the time part, so notes issued at any hour of the starting day
                    // are included.
                    cmd.Parameters.Add(new SqlParameter("@DataPosterior", operador.DataPosterior.Date));
                    cmd.Parameters.Add(new SqlParameter("@Operador", operador.Id));
                    using (SqlDataReader Reader = cmd.ExecuteReader())
                    {
                        while (Reader.Read())
                        {
                            // Operador and Nota are written into directly, so both must already be
                            // non-null right after new().
                            PcpMVOperador item = new();
                            item.Operador.Id = Reader["Id"].ToString();
                            item.Operador.Nome = Reader["Nome"].ToString();
                            item.Nota.NotaCompleta = Reader["Nota"].ToString();
                            // The date is parsed back from its text form in the current culture,
                            // the same culture that produced the text.
                            item.Nota.DataEmissao = DateTime.Parse(Reader["DataEmissao"].ToString());
                            item.Peso = decimal.Parse(Reader["Peso"].ToString());
                            item.Volume = decimal.Parse(Reader["Volume"].ToString());
                            razao.Add(item);
                        } // Reader
                    } // using 
                }
                catch (Exception Ex)
                {
                    throw new Exception("PcpOperadorDAL - Falha na leitura de lista de vínculos. \n" + Ex.Message);
                }
                return razao;
            }
        } // Ler lista do dataset

        // Ler lista da apuração
        public static IList<PcpMVOperador> GetApuracoes(PcpOperador operador)
        {
            // Returns one row per operator in PcpOperadores, because the outer query has no WHERE.
            // Each row holds the weight and volume of items on that operator's linked notes with
            // status 'N' inside the date range, optionally limited by branch and product category.
            // An operator with nothing matching gets 0 for both totals.
            IList<PcpMVOperador> razao = new List<PcpMVOperador>();
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                Conn.Open();
                SqlCommand cmd = Conn.CreateCommand();
                cmd.Connection = Conn;
                try
                {
                    string cmdTexto = "";
                    cmdTexto += " select  ";
                    cmdTexto += "      PcpOperadores.Id,  ";
                    cmdTexto += "      PcpOperadores.Nome,  ";
                    cmdTexto += "      PcpOperadores.Funcao,  ";
                    cmdTexto += "      coalesce((select sum(MVItens.Peso) ";
                    cmdTexto += " \t              from MVItens, MV, Produtos ";
                    // The IN subquery is correlated with the outer PcpOperadores row, so each
                    // operator only sums items of notes linked to it.
                    cmdTexto += " \t             where MV.Seq in (select Nota  ";
                    cmdTexto += " \t                                from  PcpMVOperadores  ";
                    cmdTexto += "    \t\t\t\t\t           where PcpMVOperadores.Operador = PcpOperadores.Id) ";
                    // BETWEEN includes both ends. DataInferior and DataSuperior are passed with
                    // their time parts, unlike the .Date truncation in GetVinculosOperadores.
                    cmdTexto += "\t               and MV.DataEmissao between @DataInferior and @DataSuperior ";
                    cmdTexto += "\t               and MV.Status = 'N' ";
                    // A blank list is treated like "*", which means no branch filter. Any other
                    // value appends the clause that UtilPersistencia.GetWhere builds for
                    // MV.Filial. FiliaisLista must not be null for Trim to work.
                    string lista = operador.FiliaisLista.Trim();
                    if (lista == "") lista = "*";
                    if (lista != "*")
                    {
                        cmdTexto += UtilPersistencia.GetWhere("MV.Filial", lista);
                    }
                    cmdTexto += "\t               and MVItens.SeqNota = MV.Seq ";
                    cmdTexto += "                 and Produtos.Codigo = MVItens.Produto ";
                    // The same rule applies to categories: blank or "*" adds nothing, and anything
                    // else filters Produtos.Categoria through GetWhere.
                    lista = operador.CategoriasLista.Trim();
                    if (lista == "") lista = "*";
                    if (lista != "*")
                    {
                        cmdTexto += UtilPersistencia.GetWhere("Produtos.Categoria", lista);
                    }
                    cmdTexto += "\t  ), 0) as Peso,  ";
                    // The Volume subquery repeats every Peso filter. Both subqueries must be
                    // changed together, or the two totals will describe different item sets.
                    cmdTexto += "     coalesce((select sum(MVItens.Volume) ";
                    cmdTexto += "\t             from MVItens, MV, Produtos ";
                    cmdTexto += "\t            where MV.Seq in (select Nota  ";
                    cmdTexto += "\t                               from PcpMVOperadores  ";
                    cmdTexto += "\t\t\t\t\t\t          where PcpMVOperadores.Operador = PcpOperadores.Id) ";
                    cmdTexto += "\t               and MV.DataEmissao between @DataInferior and @DataSuperior ";
                    cmdTexto += "\t               and MV.Status = 'N' ";
                    // lista was overwritten with the category list above, so the branch list is
                    // read again before being reused.
                    lista = operador.FiliaisLista.Trim();
                    if (lista == "") lista = "*";
                    if (lista != "*")
                    {
                        cmdTexto += UtilPersistencia.GetWhere("MV.Filial", lista);
                    }
                    cmdTexto += "\t               and MVItens.SeqNota = MV.Seq ";
                    cmdTexto += "                 and Produtos.Codigo = MVItens.Produto ";
                    lista = operador.CategoriasLista.Trim();
                    if (lista == "") lista = "*";
                    if (lista != "*")
                    {
                        cmdTexto += UtilPersistencia.GetWhere("Produtos.Categoria", lista);
                    }
                    cmdTexto += "\t  ), 0) as Volume ";
                    // No ORDER BY is given, so the order of rows is whatever SQL Server returns.
                    cmdTexto += " from PcpOperadores ";
                    cmd.CommandText = cmdTexto;
                    cmd.Parameters.Clear();
                    // Both subqueries refer to the same two parameters, so each is added only
                    // once.
                    cmd.Parameters.Add(new SqlParameter("@DataInferior", operador.DataInferior));
                    cmd.Parameters.Add(new SqlParameter("@DataSuperior", operador.DataSuperior));
                    using (SqlDataReader Reader = cmd.ExecuteReader())
                    {
                        while (Reader.Read())
                        {
                            PcpMVOperador item = new();                            
                            item.Operador.Id = Reader["Id"].ToString();
                            item.Operador.Nome = Reader["Nome"].ToString();
                            item.Operador.Funcao = Reader["Funcao"].ToString();
                            item.Peso = decimal.Parse(Reader["Peso"].ToString());
                            item.Volume = decimal.Parse(Reader["Volume"].ToString());
                            razao.Add(item);
                        } // while reader
                    } // using reader
                }
                catch (Exception Ex)
                {
                    throw new Exception("PcpOperadorDAL - Falha na apuração. \n" + Ex.Message);
                }
                return razao;
            }
        }// Ler lista

        // Incluir operador
        public static string Incluir(PcpOperador operador)
        {
            // Validation errors are thrown rather than returned. After this check Retorno is "",
            // so a successful insert returns "".
            string Retorno = Consistir(operador);
            if (Retorno != "")
            {
                throw new Exception("PcpOperadorDAL - Erros detectados. \n" + Retorno);
            }
            // Existe returning "" means the Id is already present, so a duplicate is rejected
            // before the insert.
            if (PcpOperadorDAL.Existe(operador.Id) == "")
            {
                throw new Exception("PcpOperadorDAL - Já existe a operador.");
            }
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = Conn.CreateCommand())
                {
                    try
                    {
                        // Open sits inside the try, so connection failures are also wrapped in the
                        // inclusion message.
                        Conn.Open();
                        string cmdTexto = "";
                        cmdTexto += " insert into PcpOperadores ( ";
                        cmdTexto += " Id, ";
                        cmdTexto += " Nome, ";
                        cmdTexto += " Funcao, ";
                        cmdTexto += " PercComissao ";
                        cmdTexto += " ) values ( ";
                        cmdTexto += " @Id,  ";
                        cmdTexto += " @Nome, ";
                        cmdTexto += " @Funcao, ";
                        cmdTexto += " @PercComissao ";
                        cmdTexto += " ) ";
                        cmd.CommandText = cmdTexto;
                        cmd.Parameters.Clear();

                        cmd.Parameters.Add(new SqlParameter("@Id", operador.Id));
                        cmd.Parameters.Add(new SqlParameter("@Nome", operador.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Funcao", operador.Funcao));
                        cmd.Parameters.Add(new SqlParameter("@PercComissao", operador.PercComissao));

                        // The log entry is written after the insert runs. If logging throws, the
                        // catch reports a failed inclusion even though the row was already
                        // inserted.
                        cmd.ExecuteNonQuery();

                        //Gravar no log
                        LoggDAL.Incluir("Funcao", operador.Id.ToString(), "INCL", "");
                    }
                    catch (Exception Ex)
                    {
                        throw new Exception("PcpOperadorDAL - Falha na inclusão de operador. \n" + Ex.Message);
                    }
                    return Retorno;
                }
            }
        }// incluir operador

        // Alterar operador
        public static string Alterar(PcpOperador operador)
        {
            // Same flow as Incluir: validation errors are thrown, and a successful update returns
            // "".
            string Retorno = Consistir(operador);
            if (Retorno != "")
            {
                throw new Exception("PcpOperadorDAL - Erros detectados. \n" + Retorno);
            }
            // A non-empty result from Existe means no row has this Id, so there is nothing to
            // update.
            if (PcpOperadorDAL.Existe(operador.Id) != "")
            {
                throw new Exception("PcpOperadorDAL - Não existe a operador.");
            }
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = Conn.CreateCommand())
                {
                    try
                    {
                        Conn.Open();
                        string cmdTexto = "";
                        cmdTexto += " update PcpOperadores set ";
                        cmdTexto += " Nome = @Nome, ";
                        cmdTexto += " Funcao = @Funcao, ";
                        cmdTexto += " PercComissao = @PercComissao ";
                        // Id is used only as the key, so this method cannot change an operator's
                        // Id.
                        cmdTexto += " where Id = @Id ";
                        cmd.CommandText = cmdTexto;
                        cmd.Connection = Conn;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Id", operador.Id));
                        cmd.Parameters.Add(new SqlParameter("@Nome", operador.Nome));
                        cmd.Parameters.Add(new SqlParameter("@Funcao", operador.Funcao));
                        cmd.Parameters.Add(new SqlParameter("@PercComissao", operador.PercComissao));

                        // After the update the log entry is written with action "ALTE"; a logging
                        // failure is reported as a failed alteration.
                        cmd.ExecuteNonQuery();

                        //Gravar no log
                        LoggDAL.Incluir("Funcao", operador.Id.ToString(), "ALTE", "");
                    }
                    catch (Exception Ex)
                    {
                        throw new Exception("PcpOperadorDAL - Falha na alteração de operador. \n" + Ex.Message);
                    }
                    return Retorno;
                }
            }
        }// alterar operador

        // Excluir operador
        public static string Excluir(PcpOperador operador)
        {
            // Excluir has no Consistir step; it only needs the Id to exist.
            string Retorno = "";
            try
            {
                // This check sits inside the outer try, so its "Não existe" exception is itself
                // rewrapped under the exclusion-failure message.
                if (PcpOperadorDAL.Existe(operador.Id) != "")
                {
                    throw new Exception("PcpOperadorDAL - Não existe a operador.");
                }
                using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = Conn.CreateCommand())
                    {
                        Conn.Open();
                        cmd.CommandText = " delete from PcpOperadores where Id = @Id ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Id", operador.Id));
                        // Only the PcpOperadores row is deleted here. This method does not touch
                        // rows in PcpMVOperadores for this Id.
                        cmd.ExecuteNonQuery();
                        //Gravar no log
                        LoggDAL.Incluir("Funcao", operador.Id.ToString(), "EXCL", "");
                        
                        // Returning from inside the using blocks still disposes the command and
                        // the connection.
                        return Retorno;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw new Exception("PcpOperadorDAL - Falha na exclusão de operador. \n" + Ex.Message);
            }
        } // excluir operador

        // Desvincular uma nota
        public static string Desvincular(string operador, int nota)
        {
            // Unlike the operator insert, update and delete, linking and unlinking write no log
            // entry.
            string Retorno = "";
            // A non-empty result means no link exists for this operator and note pair, so the
            // delete is refused.
            if (PcpOperadorDAL.ExisteVinculo(operador, nota) != "")
            {
                throw new Exception("PcpOperadorDAL - Não existe o vinculo.");
            }
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = Conn.CreateCommand())
                {
                    try
                    {
                        Conn.Open();
                        // The delete matches both keys, so other operators' links to the same note
                        // stay in place.
                        cmd.CommandText = " delete from PcpMVOperadores where Nota = @Nota and Operador = @Operador ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Nota", nota));
                        cmd.Parameters.Add(new SqlParameter("@Operador", operador));
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception Ex)
                    {
                        throw new Exception("PcpOperadorDAL - Falha na desvinculação. \n" + Ex.Message);
                    }
                    return Retorno;
                }
            }
        } // excluir vinculo

        // Vincular uma nota
        public static string Vincular(string operador, int nota)
        {
            string Retorno = "";
            // A "" result means the pair is already linked, so a duplicate link is rejected.
            if (PcpOperadorDAL.ExisteVinculo(operador, nota) == "")
            {
                throw new Exception("PcpOperadorDAL - Já existe o vínculo.");
            }
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = Conn.CreateCommand())
                {
                    try
                    {
                        Conn.Open();
                        // The only check beforehand is that this link is absent. Nothing in this
                        // method looks up the operator or the note.
                        cmd.CommandText = " insert into PcpMVOperadores (Nota, Operador) values (@Nota, @Operador) ";
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(new SqlParameter("@Nota", nota));
                        cmd.Parameters.Add(new SqlParameter("@Operador", operador));
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception Ex)
                    {
                        throw new Exception("PcpOperadorDAL - Falha na vinculação. \n" + Ex.Message);
                    }
                    return Retorno;
                }
            }
        } // vincular nota

        // Consistir operador
        public static string Consistir(PcpOperador operador)
        {
            // Runs all four checks and concatenates their messages. Each message ends with a
            // newline, so the caller sees every error at once. An empty result means the operator
            // is valid.
            string Retorno = "";
            Retorno += ConsistirId(operador.Id);
            Retorno += ConsistirNome(operador.Nome);
            Retorno += ConsistirFuncao(operador.Funcao);
            // The percentage is turned into text in the current culture before the numeric check.
            Retorno += ConsistirPercComissao(operador.PercComissao.ToString());
            return Retorno;
        } // Consistir operador

        // Consistir Id
        public static string ConsistirId(string codigo)
        {
            string Retorno = "";
            // Any non-empty result from ConsistirAlfa marks the value invalid, and the value is
            // echoed back. For example, Id "X" yields "Id inválido. X" followed by a newline.
            if (Modelo._Util.Util.ConsistirAlfa(codigo, 16) != "") Retorno = "Id inválido. " + codigo + Environment.NewLine;
            return Retorno;
        }// Consistir Id

        // Consistir Nome
        public static string ConsistirNome(string nome)
        {
            string Retorno = "";
            // Same pattern as ConsistirId, with 40 passed to ConsistirAlfa instead of 16.
            if (Modelo._Util.Util.ConsistirAlfa(nome, 40) != "") Retorno = "Nome inválido. " + nome + Environment.NewLine;
            return Retorno;
        }// Consistir Nome

        // Consistir Funcao
        public static string ConsistirFuncao(string funcao)
        {
            string Retorno = "";
            // Same pattern again: a non-empty result from ConsistirAlfa with 40 rejects the
            // function text.
            if (Modelo._Util.Util.ConsistirAlfa(funcao, 40) != "") Retorno = "Função inválida. " + funcao + Environment.NewLine;
            return Retorno;
        }// Consistir Funcao

        // Consistir PercComissao
        public static string ConsistirPercComissao(string percComissao)
        {
            string Retorno = "";
            // Only whether ConsistirNum returns an empty string matters here. The rejected text is
            // appended to the message.
            if (Modelo._Util.Util.ConsistirNum(percComissao, 4, 0, 100) != "") Retorno = "Percentual de comissão inválido. " + percComissao + Environment.NewLine;
            return Retorno;
        }// Consistir PercComissao

        //Ler lista
        public static IList<PcpOperador> GetTable()
        {
            // Loads every operator, ordered by Id, with the same column mapping as Ler.
            IList<PcpOperador> razao = new List<PcpOperador>();
            using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
            {
                Conn.Open();
                // The command is new, so it has no parameters to clear and none are added.
                SqlCommand cmd = Conn.CreateCommand();
                cmd.Connection = Conn;
                try
                {
                    string cmdTexto = "";
                    cmdTexto += " select  ";
                    cmdTexto += " Id,  ";
                    cmdTexto += " Nome,  ";
                    cmdTexto += " Funcao, ";
                    cmdTexto += " PercComissao  ";
                    cmdTexto += " from PcpOperadores ";
                    cmdTexto += " order by Id ";
                    cmd.CommandText = cmdTexto;
                    using (SqlDataReader Reader = cmd.ExecuteReader())
                    {
                        while (Reader.Read())
                        {
                            PcpOperador item = new PcpOperador();
                            item.Id = Reader["Id"].ToString();
                            item.Nome = Reader["Nome"].ToString();
                            item.Funcao = Reader["Funcao"].ToString();
                            // Same text round trip as in Ler: a NULL percentage makes
                            // decimal.Parse throw, and the catch below rewraps it.
                            item.PercComissao = decimal.Parse(Reader["PercComissao"].ToString());
                            razao.Add(item);
                        } // while reader
                    } // using reader
                }
                catch (Exception Ex)
                {
                    throw new Exception("PcpOperadorDAL - Falha na coleta de funções. \n" + Ex.Message);
                }
                return razao;
            }
        }// get todos operadores

        //Ler combo
        public static DataSet GetCombo()
        {
            // The query and the DataSet are handed to PesquisaDAL.Pesquisar with null as its third
            // argument, and the same DataSet is returned afterward.
            DataSet ds = new DataSet();
            string cmdTexto = "";
            cmdTexto += " select ";
            // RTRIM drops trailing padding so the names and codes shown in a list carry no
            // trailing blanks.
            cmdTexto += " RTRIM(Nome) as Nome, ";
            cmdTexto += " RTRIM(Id) as Codigo ";
            cmdTexto += " from PcpOperadores ";
            // "order by 2" sorts by the second selected column, the trimmed Id aliased as Codigo.
            cmdTexto += " order by 2 ";
            PesquisaDAL.Pesquisar(cmdTexto, ds, null);
            return ds;
        }// Ler combo
    }
}

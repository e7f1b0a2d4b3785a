/*
 * Reads, validates and writes product lot records (ProdutosLotes), their per-branch rows
 * (ProdutosLotesFiliais) and their event records (ProdutosLotesApontamentos) in SQL Server, and
 * also builds lot listings and movement-trace queries over the MV tables. Most operations come in
 * two forms. One takes only model objects, opens its own connection and, for writes, a
 * transaction, then logs through LoggDAL after commit. The other takes a SqlCommand so callers can
 * chain several writes inside one transaction. Validation methods return accumulated message text,
 * where empty means valid; the write wrappers turn any non-empty text into an exception. Database
 * failures are rethrown as System.Exception with a "ProdutoLoteDAL -" prefix.
 */
namespace Persistencia.Cadastro {
    using Microsoft.Data.SqlClient;
    using Modelo.Cadastro;
    using Modelo.Configuracao;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Stateless static data-access class. Every member is static, and nothing is shared between
    /// calls except the connection string read from RegraNegocio.Conexao. A lot's Entradas are
    /// expected to be split across QLiberada, QQuarentena and QBloqueada. Events move quantity
    /// between those three buckets, and Saldo and QDisponivel are derived in memory whenever a row
    /// is read.
    /// </summary>
    public class ProdutoLoteDAL {

        /// <summary>
        /// Convenience overload for callers without a command. It opens a connection with no
        /// transaction and delegates to Ler(lote, command). The passed lote is filled in place, and
        /// the return value is "" when the row was found or a not-found message otherwise. The
        /// connection is disposed when the using block ends, even though the return happens inside
        /// it.
        /// </summary>
        public static string Ler(ProdutoLote lote) {
            string msg = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                msg = Ler(lote, command);
                return msg;
            }
        }

        /// <summary>
        /// Loads one ProdutosLotes row identified by lote.CodProduto and lote.CodLote into the same
        /// object. It overwrites the command's text and parameters, so a command reused inside a
        /// caller's transaction keeps no earlier query. A missing row is reported through the
        /// returned message, not thrown. Any database or parse error is rethrown with the prefixed
        /// text.
        /// </summary>
        public static string Ler(ProdutoLote lote, SqlCommand command)
        {
            string msg = "";
            try {
                string stringSql = "";
                stringSql += " select top 1 ";
                stringSql += "   ProdutosLotes.Produto, ";
                stringSql += "   ProdutosLotes.Lote, ";
                stringSql += "   ProdutosLotes.Descricao, ";
                stringSql += "   ProdutosLotes.OrdemUso, ";
                stringSql += "   ProdutosLotes.VaiParaNFe, ";
                stringSql += "   ProdutosLotes.LoteFabricante, ";
                // Fornecedor, SerieNota and NumeroNota may be NULL because Parametrizar writes
                // NULL for blank or zero values. Coalescing them here to '' and 0 lets the
                // ToString and int.Parse calls below work on every row.
                stringSql += "   coalesce(ProdutosLotes.Fornecedor, '') as Fornecedor, ";
                stringSql += "   coalesce(ProdutosLotes.SerieNota, '') as SerieNota, ";
                stringSql += "   coalesce(ProdutosLotes.NumeroNota, 0) as NumeroNota, ";
                stringSql += "   ProdutosLotes.DataFabricacao, ";
                stringSql += "   ProdutosLotes.DataValidade, ";
                stringSql += "   ProdutosLotes.FatorCorrecao, ";
                stringSql += "   ProdutosLotes.Entradas, ";
                stringSql += "   ProdutosLotes.Saidas, ";
                stringSql += "   ProdutosLotes.QLiberada, ";
                stringSql += "   ProdutosLotes.QQuarentena, ";
                stringSql += "   ProdutosLotes.QBloqueada ";
                stringSql += "   from ProdutosLotes ";
                stringSql += "  where ProdutosLotes.Produto  = @CodProduto ";
                stringSql += "    and ProdutosLotes.Lote     = @NumeroLote ";
                command.CommandText = stringSql;
                // Clearing is required because the same command may still hold parameters from an
                // earlier statement in the caller's transaction. Otherwise duplicate parameter
                // names would make the next execution fail.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@CodProduto", lote.CodProduto));
                command.Parameters.Add(new SqlParameter("@NumeroLote", lote.CodLote));

                bool existe = false;
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    // The query uses top 1, so this loop runs at most once. Its only extra role is
                    // setting existe so the not-found branch below can tell an empty result apart.
                    while (dr.Read())
                    {
                        existe = true;
                        // Only the product code, lot code and description are trimmed. The other
                        // text fields keep whatever trailing spaces the column returns, so
                        // comparisons on OrdemUso or VaiParaNFe elsewhere see the raw stored
                        // value.
                        lote.CodProduto = dr["Produto"].ToString().Trim();
                        lote.CodLote = dr["Lote"].ToString().Trim();
                        lote.Descricao = dr["Descricao"].ToString().Trim();
                        lote.OrdemUso = dr["OrdemUso"].ToString();
                        lote.VaiParaNFe = dr["VaiParaNFe"].ToString();
                        lote.LoteFabricante = dr["LoteFabricante"].ToString();
                        lote.Fornecedor = dr["Fornecedor"].ToString();
                        lote.SerieNota = dr["SerieNota"].ToString();
                        // Dates and decimals round-trip through text. DateTime.Parse and
                        // decimal.Parse use the current culture, the same culture the reader's
                        // ToString produced the text with, so the values parse back unchanged on
                        // one machine.
                        lote.NumeroNota = int.Parse(dr["NumeroNota"].ToString());
                        lote.DataFabricacao = DateTime.Parse(dr["DataFabricacao"].ToString());
                        lote.DataValidade = DateTime.Parse(dr["DataValidade"].ToString());
                        lote.FatorCorrecao = decimal.Parse(dr["FatorCorrecao"].ToString());
                        lote.Entradas = decimal.Parse(dr["Entradas"].ToString());
                        lote.Saidas = decimal.Parse(dr["Saidas"].ToString());
                        lote.QLiberada = decimal.Parse(dr["QLiberada"].ToString());
                        lote.QQuarentena = decimal.Parse(dr["QQuarentena"].ToString());
                        lote.QBloqueada = decimal.Parse(dr["QBloqueada"].ToString());
                        // Derived values are not read from the row. For example, Entradas 100 and
                        // Saidas 30 give Saldo 70. If QLiberada is 20, QDisponivel is 20 - 30 =
                        // -10, which the clamp below turns into 0, so available quantity is never
                        // reported negative.
                        lote.Saldo = lote.Entradas - lote.Saidas;
                        lote.QDisponivel = lote.QLiberada - lote.Saidas;
                        if (lote.QDisponivel < 0) {
                            lote.QDisponivel = 0;
                        }
                    }
                }

                // Not-found is a normal result here: the caller gets the message and the lote
                // object keeps the keys it was called with. The return inside the try does not
                // pass through the catch.
                if (!existe) {
                    msg = "ProdutoLoteDAL - Não existe lote " + lote.CodLote + " do produto " + lote.CodProduto;
                    return msg;
                }
            }
            catch (System.Exception e) {
                // Whatever failed, the caller sees a plain System.Exception whose message is this
                // prefix, a newline and the original message. The original exception object is not
                // attached.
                throw new System.Exception("ProdutoLoteDAL - Falha na leitura de lote de produto. \n" + e.Message);
            }
            return msg;
        }

        /// <summary>
        /// Branch-level counterpart of Ler(ProdutoLote, SqlCommand). It loads the single
        /// ProdutosLotesFiliais row for product, lot and branch into the given object. Only the
        /// quantity columns exist at this level, and it follows the same found, not-found and error
        /// conventions.
        /// </summary>
        public static string Ler(ProdutoLoteFilial lote, SqlCommand command)
        {
            string msg = "";
            try
            {
                string stringSql = "";
                stringSql += " select top 1 ";
                stringSql += "   ProdutosLotesFiliais.Produto, ";
                stringSql += "   ProdutosLotesFiliais.Lote, ";
                stringSql += "   ProdutosLotesFiliais.Filial, ";
                stringSql += "   ProdutosLotesFiliais.Entradas, ";
                stringSql += "   ProdutosLotesFiliais.Saidas, ";
                stringSql += "   ProdutosLotesFiliais.QLiberada, ";
                stringSql += "   ProdutosLotesFiliais.QQuarentena, ";
                stringSql += "   ProdutosLotesFiliais.QBloqueada ";
                stringSql += "   from ProdutosLotesFiliais ";
                stringSql += "  where ProdutosLotesFiliais.Produto  = @CodProduto ";
                // Branch rows are keyed by all three of product, lot and branch. Leaving out the
                // Filial condition would let top 1 return an arbitrary branch's quantities.
                stringSql += "    and ProdutosLotesFiliais.Lote     = @CodLote ";
                stringSql += "    and ProdutosLotesFiliais.Filial   = @CodFilial ";
                command.CommandText = stringSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@CodProduto", lote.CodProduto));
                command.Parameters.Add(new SqlParameter("@CodLote", lote.CodLote));
                command.Parameters.Add(new SqlParameter("@CodFilial", lote.CodFilial));

                bool existe = false;
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        existe = true;
                        lote.CodProduto = dr["Produto"].ToString().Trim();
                        lote.CodLote = dr["Lote"].ToString().Trim();
                        lote.CodFilial = dr["Filial"].ToString().Trim();
                        lote.Entradas = decimal.Parse(dr["Entradas"].ToString());
                        lote.Saidas = decimal.Parse(dr["Saidas"].ToString());
                        lote.QLiberada = decimal.Parse(dr["QLiberada"].ToString());
                        lote.QQuarentena = decimal.Parse(dr["QQuarentena"].ToString());
                        lote.QBloqueada = decimal.Parse(dr["QBloqueada"].ToString());
                        lote.Saldo = lote.Entradas - lote.Saidas;
                        // Same derivation as at lot level, stored in Disponivel on this type. For
                        // example, QLiberada 50 and Saidas 20 give 30, while QLiberada 10 and
                        // Saidas 20 give -10, which is reset to 0.
                        lote.Disponivel = lote.QLiberada - lote.Saidas;
                        if (lote.Disponivel < 0) {
                            lote.Disponivel = 0;
                        }
                    }
                }

                if (!existe)
                {
                    msg = "ProdutoLoteDAL - Não existe lote na filial " + lote.CodLote + " do produto " + lote.CodProduto;
                    return msg;
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception("ProdutoLoteDAL - Falha na leitura de lote na filial de produto. \n" + e.Message);
            }
            return msg;
        }

        /// <summary>
        /// Returns whether at least one ProdutosLotes row matches. It uses its own connection,
        /// outside any caller transaction, so it cannot see rows inserted by an uncommitted
        /// transaction on another connection. Both inputs are trimmed before the query, so " L1 "
        /// is looked up as "L1".
        /// </summary>
        public static bool Existe(string CodProduto, string codLote) {
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    string stringSql =
                        " select count(*) \r\n" +
                        "   from ProdutosLotes  \r\n" +
                        "  where ProdutosLotes.Produto = @CodProduto \r\n" +
                        "    and ProdutosLotes.Lote = @CodLote ";

                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", CodProduto.Trim()));
                    command.Parameters.Add(new SqlParameter("@CodLote", codLote.Trim()));
                    // count(*) comes back from SQL Server as an int, so the direct cast holds. Any
                    // non-zero count, including duplicates, leaves existe true.
                    int conta = (int)command.ExecuteScalar();
                    if (conta == 0) {
                        existe = false;
                    }
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha em ver se existe de lote de produto. \n" + e.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Branch-level existence check on ProdutosLotesFiliais, keyed by product, lot and branch,
        /// all trimmed. Like Existe, it opens its own connection and returns false only when the
        /// count is zero.
        /// </summary>
        public static bool VerSeExiste(string codProduto, string codLote, string codFilial)
        {
            bool existe = true;
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    string stringSql = "";
                    stringSql += " select count(*) ";
                    stringSql += " from ProdutosLotesFiliais  ";
                    stringSql += " where ProdutosLotesFiliais.Produto = @CodProduto ";
                    stringSql += "   and ProdutosLotesFiliais.Lote = @CodLote ";
                    stringSql += "   and ProdutosLotesFiliais.Filial = @CodFilial ";

                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto.Trim()));
                    command.Parameters.Add(new SqlParameter("@CodLote", codLote.Trim()));
                    command.Parameters.Add(new SqlParameter("@CodFilial", codFilial.Trim()));
                    int conta = (int)command.ExecuteScalar();
                    if (conta == 0)
                    {
                        existe = false;
                    }
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("ProdutoLoteDAL - Falha em ver se existe de lote na filial de produto. \n" + e.Message);
                }
                return existe;
            }
        }

        /// <summary>
        /// Public insert path, in this order: field validation, a duplicate check on a separate
        /// connection, then the insert inside a new transaction, commit, and a log entry.
        /// Validation failures and duplicates are thrown before any connection for the insert is
        /// opened.
        /// </summary>
        public static string Incluir(ProdutoLote lote) {
            string msg = Consistir(lote);
            if (!msg.Equals("")) {
                throw new System.Exception("ProdutoLoteDAL - Erros encontrados no lote a incluir. \n" + msg);
            }

            // This check runs before the transaction opens and on a different connection. It
            // rejects a lot only if the row is already committed, or visible to that separate
            // read.
            if (Existe(lote.CodProduto, lote.CodLote)) {
                throw new System.Exception("ProdutoLoteDAL - Lote a incluir já existe. ");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                // If Incluir(lote, command) throws, the using blocks dispose the transaction
                // without a commit, and SqlTransaction.Dispose rolls the insert back.
                using (SqlTransaction transaction = conn.BeginTransaction()) {
                    using (SqlCommand command = conn.CreateCommand()) {
                        command.Transaction = transaction;
                        msg = Incluir(lote, command);
                        transaction.Commit();
                        // The log call runs after Commit, so the lot row is already stored
                        // whatever happens in LoggDAL. The log key is the trimmed product code, a
                        // space and the lot code as given.
                        LoggDAL.Incluir("Lote", lote.CodProduto.Trim() + " " + lote.CodLote, "INCL", "");
                        // The message from the inner Incluir is discarded. Success is always
                        // reported as "", and failures arrive as exceptions.
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one ProdutosLotes row using the caller's command and transaction. The five
        /// quantity columns are written as literal '0', so a new lot always starts with zero
        /// Entradas, Saidas and bucket quantities, whatever the lote object holds. Parametrizar
        /// still supplies those quantity parameters, but this statement does not reference them.
        /// </summary>
        public static string Incluir(ProdutoLote lote, SqlCommand command) {
            try {
                string stringSql = "";
                stringSql += " insert into ProdutosLotes ( ";
                stringSql += " Produto, ";
                stringSql += " Lote, ";
                stringSql += " Descricao, ";
                stringSql += " OrdemUso, ";
                stringSql += " VaiParaNFe, ";
                stringSql += " LoteFabricante, ";
                stringSql += " Fornecedor, ";
                stringSql += " SerieNota, ";
                stringSql += " NumeroNota, ";
                stringSql += " DataFabricacao, ";
                stringSql += " DataValidade, ";
                stringSql += " FatorCorrecao, ";
                stringSql += " Entradas, ";
                stringSql += " Saidas, ";
                stringSql += " QLiberada, ";
                stringSql += " QQuarentena, ";
                stringSql += " QBloqueada ";
                stringSql += " ) Values ( ";
                stringSql += " @Produto, ";
                stringSql += " @Lote, ";
                stringSql += " @Descricao, ";
                stringSql += " @OrdemUso, ";
                stringSql += " @VaiParaNFe, ";
                stringSql += " @LoteFabricante, ";
                stringSql += " @Fornecedor, ";
                stringSql += " @SerieNota, ";
                stringSql += " @NumeroNota, ";
                stringSql += " @DataFabricacao, ";
                stringSql += " @DataValidade, ";
                stringSql += " @FatorCorrecao, ";
                stringSql += " '0', ";
                stringSql += " '0', ";
                stringSql += " '0', ";
                stringSql += " '0', ";
                stringSql += " '0' ";
                stringSql += ")";
                command.CommandText = stringSql;
                // Parametrizar clears the command's parameters first, so it must run after
                // CommandText is set and right before execution, as here.
                Parametrizar(command, lote);
                command.ExecuteNonQuery();
            }
            catch (System.Exception e) {
                throw new System.Exception("ProdutoLoteDAL - Falha na inclusão de lote de produto. \n" + e.Message);
            }
            return "";
        }

        /// <summary>
        /// Public update path: validate, require that the lot exists (checked on its own
        /// connection), then update inside a transaction, commit and log with the ALTE action. The
        /// returned text is whatever the inner Alterar returns, which is "" on success.
        /// </summary>
        public static string Alterar(ProdutoLote lote) {
            string msg = Consistir(lote);
            if (!msg.Equals("")) {
                throw new System.Exception("ProdutoLoteDAL - Erros encontrados no lote. " + msg);
            }

            if (!Existe(lote.CodProduto, lote.CodLote)) {
                throw new System.Exception("ProdutoLoteDAL - Não existe o lote a ser alterado. " + msg);
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                using (SqlTransaction transaction = conn.BeginTransaction()) {
                    using (SqlCommand command = conn.CreateCommand()) {
                        command.Transaction = transaction;
                        msg = Alterar(lote, command);
                        transaction.Commit();
                        LoggDAL.Incluir("Lote", lote.CodProduto + " " + lote.CodLote, "ALTE", "");
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the matching ProdutosLotes row with the object's values,
        /// quantities included, so the stored buckets become exactly what the caller sends. Produto
        /// and Lote are set from the same parameters the where clause matches on, so this method
        /// cannot change a lot's key. A non-matching key updates zero rows without an error.
        /// </summary>
        public static string Alterar(ProdutoLote lote, SqlCommand command) {
            string msg = "";
            try {
                string stringSql = "";
                stringSql += " update ProdutosLotes set ";
                stringSql += " Produto = @Produto, ";
                stringSql += " Lote = @Lote, ";
                stringSql += " Descricao = @Descricao, ";
                stringSql += " OrdemUso = @OrdemUso, ";
                stringSql += " VaiParaNFe = @VaiParaNFe, ";
                stringSql += " LoteFabricante = @LoteFabricante, ";
                stringSql += " Fornecedor = @Fornecedor, ";
                stringSql += " SerieNota = @SerieNota, ";
                stringSql += " NumeroNota = @NumeroNota, ";
                stringSql += " DataFabricacao = @DataFabricacao, ";
                stringSql += " DataValidade = @DataValidade, ";
                stringSql += " FatorCorrecao = @FatorCorrecao, ";
                stringSql += " Entradas = @Entradas, ";
                stringSql += " Saidas = @Saidas, ";
                stringSql += " QLiberada = @QLiberada, ";
                stringSql += " QQuarentena = @QQuarentena, ";
                stringSql += " QBloqueada = @QBloqueada ";
                stringSql += " where Produto = @Produto ";
                stringSql += "   and Lote    = @Lote ";
                command.CommandText = stringSql;
                Parametrizar(command, lote);
                command.ExecuteNonQuery();
            }
            catch (System.Exception e) {
                throw new System.Exception("ProdutoLoteDAL - Falha na alteração de lote de produto. \n" + e.Message);
            }
            return msg;
        }

        /// <summary>
        /// Updates one branch row's quantities and then rebuilds the lot header from all of its
        /// branch rows. Both statements run on the caller's command, so within one transaction the
        /// header and branch rows change together or not at all.
        /// </summary>
        public static string Alterar(ProdutoLoteFilial lote, SqlCommand command)
        {
            string msg = "";
            try
            {
                string stringSql = "";
                stringSql += " update ProdutosLotesFiliais set ";
                stringSql += " Entradas = @Entradas, ";
                stringSql += " Saidas = @Saidas, ";
                stringSql += " QLiberada = @QLiberada, ";
                stringSql += " QQuarentena = @QQuarentena, ";
                stringSql += " QBloqueada = @QBloqueada ";
                stringSql += " where Produto = @Produto ";
                stringSql += "   and Lote    = @Lote ";
                stringSql += "   and Filial  = @Filial ";
                command.CommandText = stringSql;
                // The first statement uses eight parameters, including @Filial. The parameter list
                // is rebuilt from scratch because the command may carry parameters from a previous
                // call.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", lote.CodProduto));
                command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote));
                command.Parameters.Add(new SqlParameter("@Filial", lote.CodFilial));
                command.Parameters.Add(new SqlParameter("@Entradas", lote.Entradas));
                command.Parameters.Add(new SqlParameter("@Saidas", lote.Saidas));
                command.Parameters.Add(new SqlParameter("@QLiberada", lote.QLiberada));
                command.Parameters.Add(new SqlParameter("@QQuarentena", lote.QQuarentena));
                command.Parameters.Add(new SqlParameter("@QBloqueada", lote.QBloqueada));
                command.ExecuteNonQuery();

                // Runs after the branch update so the sums already include the new values. For
                // example, if branch A holds QLiberada 3 and branch B holds 7, the header's
                // QLiberada becomes 10. With no branch rows at all, coalesce makes every header
                // total 0, not NULL.
                stringSql = "";
                stringSql += " update ProdutosLotes set ";
                stringSql += " Entradas = (select coalesce(sum(Entradas), 0) from ProdutosLotesFiliais where Produto = @Produto and Lote = @Lote), ";
                stringSql += " Saidas = (select coalesce(sum(Saidas), 0) from ProdutosLotesFiliais where Produto = @Produto and Lote = @Lote), ";
                stringSql += " QLiberada = (select coalesce(sum(QLiberada), 0) from ProdutosLotesFiliais where Produto = @Produto and Lote = @Lote), ";
                stringSql += " QQuarentena = (select coalesce(sum(QQuarentena), 0) from ProdutosLotesFiliais where Produto = @Produto and Lote = @Lote), ";
                stringSql += " QBloqueada = (select coalesce(sum(QBloqueada), 0) from ProdutosLotesFiliais where Produto = @Produto and Lote = @Lote) ";
                stringSql += " where Produto = @Produto ";
                stringSql += "   and Lote    = @Lote ";
                command.CommandText = stringSql;
                // The rollup references only @Produto and @Lote, so the list is cleared and
                // rebuilt with just those two. Without the clear, the parameters left over from
                // the branch update would still be attached.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", lote.CodProduto));
                command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote));
                command.ExecuteNonQuery();
            }
            catch (System.Exception e)
            {
                throw new System.Exception("ProdutoLoteDAL - Falha na alteração de lote de produto. \n" + e.Message);
            }
            return msg;
        }

        /// <summary>
        /// Public wrapper that records a lot event and applies its quantity move in one
        /// transaction. It validates the event fields, requires the lot to exist, then commits and
        /// logs with ALTE and "Apontamento".
        /// </summary>
        public static string Apontamentos(ProdutoLoteApontamento din) {
            string msg = Consistir(din);
            if (!msg.Equals("")) {
                throw new System.Exception("ProdutoLoteDAL - Erros encontrados no lote. " + msg);
            }

            if (!Existe(din.CodProduto, din.CodLote)) {
                throw new System.Exception("ProdutoLoteDAL - Não existe o lote a ser alterado. " + msg);
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                using (SqlTransaction transaction = conn.BeginTransaction()) {
                    using (SqlCommand command = conn.CreateCommand()) {
                        command.Transaction = transaction;
                        msg = Apontamentos(din, command);
                        transaction.Commit();
                        LoggDAL.Incluir("Lote", din.CodProduto + " " + din.CodLote, "ALTE", "Apontamento");
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the event row, then for transfer events shifts quantity between buckets on
        /// ProdutosLotes using the caller's command. Both statements share the transaction supplied
        /// with the command, so an error in the update leaves no orphan event row once the caller
        /// rolls back.
        /// </summary>
        public static string Apontamentos(ProdutoLoteApontamento din, SqlCommand command) {
            string msg = "";
            try {
                string stringSql = "";

                stringSql += " insert into ProdutosLotesApontamentos ( ";
                stringSql += " Produto,";
                stringSql += " Lote,";
                stringSql += " Evento, ";
                stringSql += " Data, ";
                stringSql += " Quantidade, ";
                stringSql += " Descricao, ";
                stringSql += " MotivoNConformidade ";
                stringSql += " ) values ( ";
                stringSql += " @Produto,";
                stringSql += " @Lote,";
                stringSql += " @Evento, ";
                // The event date comes from getdate(), the database server's clock, not from the
                // object. MotivoNConformidade is always inserted as NULL by this method.
                stringSql += " getdate(), ";
                stringSql += " @Quantidade, ";
                stringSql += " @Descricao, ";
                stringSql += " null ";
                stringSql += " ) ";
                command.CommandText = stringSql;
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", din.CodProduto));
                command.Parameters.Add(new SqlParameter("@Lote", din.CodLote));
                command.Parameters.Add(new SqlParameter("@Evento", din.Evento));
                command.Parameters.Add(new SqlParameter("@Quantidade", din.Quantidade));
                command.Parameters.Add(new SqlParameter("@Descricao", din.Descricao));
                command.ExecuteNonQuery();
                // LD and IN events are recorded only. They return before any quantity update, so
                // the lot's buckets stay as they were.
                if (din.Evento.Equals("LD")) {
                    return "";
                }

                if (din.Evento.Equals("IN")) {
                    return "";
                }

                // The update is assembled from whichever event branch matches, and each branch
                // ends with a comma. The fixed assignment "Produto = @Produto" appended afterwards
                // closes that chain. For an event code that matches none of the six branches, it
                // is the only assignment, so the statement stays valid and changes nothing.
                stringSql = "";
                stringSql += " update ProdutosLotes set ";
                // Each branch moves Quantidade from one bucket to another, leaving Entradas
                // untouched. For example, QL with Quantidade 5 on a lot holding QQuarentena 10 and
                // QLiberada 20 leaves QQuarentena 5 and QLiberada 25. The sum of the three buckets
                // is unchanged, which keeps the first rule of ConsistirCoerencia true.
                if (din.Evento.Equals("QL")) {                  // De quarentena para liberado
                    stringSql += " QQuarentena = QQuarentena - @Quantidade, ";
                    stringSql += " QLiberada = QLiberada + @Quantidade, ";
                }
                if (din.Evento.Equals("QB")) {                  // De quarentena para bloqueado
                    stringSql += " QQuarentena = QQuarentena - @Quantidade, ";
                    stringSql += " QBloqueada = QBloqueada + @Quantidade, ";
                }
                if (din.Evento.Equals("LQ")) {                  // De liberado para quarentena
                    stringSql += " QLiberada = QLiberada - @Quantidade, ";
                    stringSql += " QQuarentena = QQuarentena + @Quantidade, ";
                }
                if (din.Evento.Equals("LB")) {                  // De liberado para bloqueado
                    stringSql += " QLiberada = QLiberada - @Quantidade, ";
                    stringSql += " QBloqueada = QBloqueada + @Quantidade, ";
                }
                if (din.Evento.Equals("BL")) {                  // De bloqueado para liberado
                    stringSql += " QBloqueada = QBloqueada - @Quantidade, ";
                    stringSql += " QLiberada = QLiberada + @Quantidade, ";
                }
                if (din.Evento.Equals("BQ")) {                  // De bloqueado para quarentena
                    stringSql += " QBloqueada = QBloqueada - @Quantidade, ";
                    stringSql += " QQuarentena = QQuarentena + @Quantidade, ";
                }
                stringSql += " Produto       = @Produto ";
                stringSql += " where Produto = @Produto ";
                stringSql += "   and Lote    = @Lote ";
                command.CommandText = stringSql;
                // The insert's parameters are replaced with the three this update needs.
                // @Quantidade appears twice in the SQL but needs only one parameter.
                command.Parameters.Clear();
                command.Parameters.Add(new SqlParameter("@Produto", din.CodProduto));
                command.Parameters.Add(new SqlParameter("@Lote", din.CodLote));
                command.Parameters.Add(new SqlParameter("@Quantidade", din.Quantidade));
                command.ExecuteNonQuery();
            }
            catch (System.Exception e) {
                throw new System.Exception("ProdutoLoteDAL - Falha na criação de apontamento de lote de produto. \n" + e.Message);
            }
            return msg;
        }

        /// <summary>
        /// Wrapper for an event that may carry a movement note. It validates both the event and the
        /// note, requires the lot to exist, and runs Apontamento(din, nota, command) in one
        /// transaction. The event and the note therefore commit together. Logging happens after
        /// commit.
        /// </summary>
        public static string Apontamento(ProdutoLoteApontamento din, MV nota) {
            string msg = Consistir(din);
            if (!msg.Equals("")) {
                throw new System.Exception("ProdutoLoteDAL - Erros encontrados no lote.\n" + msg);
            }

            // MVDAL.Consistir checks the note for every event code, even though the note is
            // written only for IN. An invalid note therefore blocks any event sent through this
            // wrapper.
            msg = MVDAL.Consistir(nota);
            if (!msg.Equals("")) {
                throw new System.Exception("ProdutoLoteDAL - Erros encontrados na nota para incineração do lote.\n" + msg);
            }

            if (!Existe(din.CodProduto, din.CodLote)) {
                throw new System.Exception("ProdutoLoteDAL - Não existe o lote a ser alterado. " + msg);
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                using (SqlTransaction transaction = conn.BeginTransaction()) {
                    using (SqlCommand command = conn.CreateCommand()) {
                        command.Transaction = transaction;
                        msg = Apontamento(din, nota, command);
                        transaction.Commit();
                        LoggDAL.Incluir("Lote", din.CodProduto + " " + din.CodLote, "ALTE", "Apontamento");
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Records the event through Apontamentos on the same command. Only when the event is IN
        /// does it also insert the note with MVDAL.Incluir. For IN, Apontamentos has already
        /// returned after the event insert, so no bucket quantities change.
        /// </summary>
        public static string Apontamento(ProdutoLoteApontamento din, MV nota, SqlCommand command) {
            string msg = "";
            try {
                // The text returned by Apontamentos is not used. Its failures surface as
                // exceptions, which the catch below wraps a second time with this method's prefix.
                Apontamentos(din, command);
                if (!din.Evento.Equals("IN")) {
                    return "";
                }
                else {
                    msg = MVDAL.Incluir(nota, command);
                }
            }
            catch (System.Exception e) {
                throw new System.Exception("ProdutoLoteDAL - Falha na criação de apontamento de lote de produto. \n" + e.Message);
            }
            return msg;
        }

        /// <summary>
        /// Deletes the ProdutosLotes row for the lot's product and code after confirming on a
        /// separate connection that it exists. The delete and commit run inside the try, so any
        /// failure up to and including the log call surfaces with the deletion-failure prefix. Only
        /// the ProdutosLotes row is deleted by this method.
        /// </summary>
        public static string Excluir(ProdutoLote local) {
            string msg = "";
            if (!Existe(local.CodProduto, local.CodLote)) {
                throw new System.Exception("Não existe o lote a ser excluído. ");
            }

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                using (SqlTransaction transaction = conn.BeginTransaction()) {
                    using (SqlCommand command = conn.CreateCommand()) {
                        command.Transaction = transaction;
                        try {
                            string stringSql = "";
                            stringSql += " delete from ProdutosLotes ";
                            stringSql += " where Produto = @CodProduto ";
                            stringSql += "   and Lote    = @Codigo ";
                            command.CommandText = stringSql;
                            command.Parameters.Clear();
                            command.Parameters.Add(new SqlParameter("@CodProduto", local.CodProduto));
                            command.Parameters.Add(new SqlParameter("@Codigo", local.CodLote));
                            command.ExecuteNonQuery();
                            transaction.Commit();
                            LoggDAL.Incluir("Lote", local.CodProduto.Trim() + " " + local.CodLote, "EXCL", "");
                        }
                        catch (System.Exception e) {
                            throw new System.Exception("ProdutoLoteDAL - Falha na exclusão de lote de produto. \n" + e.Message);
                        }
                        return msg;
                    }
                }
            }
        }

        /// <summary>
        /// Validates a list of lots and, when every lot passes, compares the sum of their balances
        /// with the product's stored Saldo. Each lot's own messages are written to its Divergencia
        /// so a caller can show per-lot problems. The return value is all messages joined together.
        /// </summary>
        public static string ConsistirLista(IList<ProdutoLote> lista) {
            string msg = "";
            Produto produto = new Produto();
            decimal soma = 0;
            foreach (ProdutoLote lote in lista) {
                string msgLote = "";
                lote.Divergencia = "";
                // Codigo is overwritten on every pass, so the product read after the loop is the
                // one named by the last lot in the list. The balance comparison assumes all lots
                // belong to that product.
                produto.Codigo = lote.CodProduto;
                msgLote += Consistir(lote);
                if (msgLote == "") {
                    // Only lots with no validation message add to the sum. For example, a lot with
                    // Entradas 100 and Saidas 30 adds 70.
                    soma += lote.Entradas - lote.Saidas;
                }
                // Divergencia is reset above and then set here, so a lot that passes ends with ""
                // and stale text from an earlier run does not remain.
                lote.Divergencia = msgLote;
                msg += msgLote;
            }

            // The product comparison runs only when no lot produced a message, because a partial
            // sum would be meaningless. For example, lots with balances 70 and 30 give 100. If the
            // product's Saldo is 100, nothing is added; if it is 95, the mismatch message is
            // appended.
            if (msg == "") {
                ProdutoDAL.Ler(produto);
                if (produto.Saldo != soma) {
                    msg += "Soma dos saldos dos lotes diferente do saldo do produto.";
                }
            }
            return msg;
        }

        /// <summary>
        /// Runs every field check and concatenates their messages, each ending in a newline, so a
        /// caller sees all problems at once rather than only the first. Numeric and date values are
        /// passed as ToString text because the helper validators take strings.
        /// </summary>
        public static string Consistir(ProdutoLote lote) {
            string msg = "";
            msg += ConsistirProdutoLote(lote.CodProduto);
            msg += ConsistirNumeroLote(lote.CodLote);
            msg += ConsistirEntradas(lote.Entradas.ToString());
            msg += ConsistirDataValidade(lote.DataValidade.ToString());
            msg += ConsistirDescricao(lote.Descricao);
            msg += ConsistirFatorCorrecao(lote.FatorCorrecao.ToString());
            msg += ConsistirQLiberada(lote.QLiberada.ToString());
            msg += ConsistirQQuarentena(lote.QQuarentena.ToString());
            msg += ConsistirQBloqueada(lote.QBloqueada.ToString());
            msg += ConsistirOrdemUso(lote.OrdemUso);
            msg += ConsistirVaiParaNFe(lote.VaiParaNFe);
            msg += ConsistirLoteFabricante(lote.LoteFabricante);
            msg += ConsistirFornecedor(lote.Fornecedor);
            msg += ConsistirSerieNota(lote.SerieNota);
            msg += ConsistirNumeroNota(lote.NumeroNota.ToString());
            // The cross-field coherence rules run only when every single field passed, so a bad
            // number is not also reported as an imbalance.
            if (msg == "") {
                msg += ConsistirCoerencia(lote);
            }
            return msg;
        }

        /// <summary>
        /// Validates an event before it is recorded: product and lot code, description, quantity,
        /// and an event code that must be one of ProdutoLoteApontamento.EventosValidos.
        /// </summary>
        public static string Consistir(ProdutoLoteApontamento din) {
            string msg = "";
            msg += ConsistirProdutoLote(din.CodProduto);
            msg += ConsistirNumeroLote(din.CodLote);
            msg += ConsistirDescricao(din.Descricao);
            msg += ConsistirQApontamento(din.Quantidade.ToString());
            msg += ConsistirEvento(din.Evento);
            return msg;
        }

        /// <summary>
        /// Accepts a product code only if ProdutoDAL.Existe finds it. The message quotes the
        /// trimmed code and ends with a newline like the other validators.
        /// </summary>
        public static string ConsistirProduto(string x) {
            string msg = "";
            if (!ProdutoDAL.Existe(x)) msg = "Produto inválido. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Reads the product with a trimmed, upper-cased code. It reports two separate problems: a
        /// failed read (whose message is kept and extended), and a product whose Lote flag is not
        /// "S". The second check runs even when the read failed, so an unknown code can produce
        /// both messages.
        /// </summary>
        public static string ConsistirProdutoLote(string x) {
            string msg = "";
            Produto produto = new Produto();
            produto.Codigo = x.Trim().ToUpper();
            msg = ProdutoDAL.Ler(produto);
            if (msg != "") {
                msg += "Código de produto inválido. " + x.Trim() + System.Environment.NewLine;
            }
            if (produto.Lote != "S") {
                msg += "Este produto não tem controle de lote. " + x.Trim() + System.Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// The lot code is accepted when Util.ConsistirAlfa, called with 25, returns empty. Any
        /// non-empty result rejects it, and the message shows the untrimmed code.
        /// </summary>
        public static string ConsistirNumeroLote(string codigo) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirAlfa(codigo, 25) != "") msg = "Código inválido. " + codigo + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Accepts a branch code only if FilialDAL.Existe finds it.
        /// </summary>
        public static string ConsistirFilial(string x) {
            string msg = "";
            if (!FilialDAL.Existe(x)) msg = "Filial inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Two-stage date check: first the text must pass Util.ConsistirData; then, unless the
        /// parsed year is 1900, it must also pass the range check called with 10000 and 20000. For
        /// example, a value in the year 1900 is accepted after the format check alone.
        /// </summary>
        public static string ConsistirDataValidade(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirData(x) != "") {
                return msg = "Data de validade não formatada. " + x.Trim() + System.Environment.NewLine;
            }
            else {
                // The year comparison is done on the formatted "yyyy" text of the parsed date, not
                // on DateTime.Year. The result is the same, since both give the four-digit year.
                if (!DateTime.Parse(x).ToString("yyyy").Equals("1900")) {
                    if (Modelo._Util.Util.ConsistirData(x, 10000, 20000) != "") msg = "Data de validade inválida. " + x.Trim() + System.Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// An empty motive is valid and skips the lookup. Any other value must exist according to
        /// Producao.PcpMotivoDAL.Existe.
        /// </summary>
        public static string ConsistirMotivoNaoConformidade(string x) {
            string msg = "";
            if (!x.Equals("")) {
                if (!Producao.PcpMotivoDAL.Existe(x)) msg = "Motivo de não conformidade inválido. " + x.Trim() + System.Environment.NewLine;
            }
            return msg;
        }

        /// <summary>
        /// The description is checked with Util.ConsistirAlfaBranco and the argument 1800. Any
        /// non-empty helper result marks it invalid.
        /// </summary>
        public static string ConsistirDescricao(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 1800) != "") msg = "Descrição inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Same two-stage rule as the expiry date, including the exemption of dates in 1900 from
        /// the range check, applied to the manufacturing date with its own message.
        /// </summary>
        public static string ConsistirDataFabricacao(string x) {
            string msg = "";
            if (!Modelo._Util.Util.ConsistirData(x).Equals("")) {
                return msg = "Data de fabricação não formatada. " + x.Trim() + System.Environment.NewLine;
            }
            else {
                if (!DateTime.Parse(x).ToString("yyyy").Equals("1900")) {
                    if (Modelo._Util.Util.ConsistirData(x, 10000, 20000) != "") msg = "Data de fabricação inválida. " + x.Trim() + System.Environment.NewLine;
                }
            }
            return msg;
        }

        /// <summary>
        /// The correction factor is checked by Util.ConsistirNum with 8, 0.001 and 9999. Only the
        /// helper's verdict matters: a non-empty return rejects it.
        /// </summary>
        public static string ConsistirFatorCorrecao(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0.001M, 9999) != "") msg = "Fator de correção inválido. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// This and the next five quantity validators all make the same ConsistirNum call, with 8,
        /// 0 and 99999999, and differ only in their message text. A change to the accepted range
        /// must be repeated in each of them.
        /// </summary>
        public static string ConsistirEntradas(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 99999999) != "") msg = "Quantidade de entrada inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirSaidas(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 99999999) != "") msg = "Quantidade de saída inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirQLiberada(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 99999999) != "") msg = "Quantidade liberada inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirQQuarentena(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 99999999) != "") msg = "Quantidade em quarentena inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirQBloqueada(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 99999999) != "") msg = "Quantidade bloqueada inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirQApontamento(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(x, 8, 0, 99999999) != "") msg = "Quantidade apontamento inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// OrdemUso is validated with ConsistirAlfaBranco and 16. GetTable and the expiry lists
        /// sort by this text column, so its format decides lot order.
        /// </summary>
        public static string ConsistirOrdemUso(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 16) != "") msg = "Ordem de uso inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// The flag must match one of the pipe-separated options handed to Util.ConsistirFaixa,
        /// here S and N.
        /// </summary>
        public static string ConsistirVaiParaNFe(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, "S|N") != "") msg = "Indicador de vai para NFe inválido. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// The allowed codes come from ProdutoLoteApontamento.EventosValidos. Any code accepted
        /// there but not handled by a branch in Apontamentos is recorded without a quantity change.
        /// </summary>
        public static string ConsistirEvento(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirFaixa(x, ProdutoLoteApontamento.EventosValidos) != "") msg = "Evento inválido. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Cross-field rules for a lot's quantities, each adding its own message. For example,
        /// Entradas 100 with QLiberada 60, QQuarentena 30 and QBloqueada 10 passes the sum rule.
        /// With Saidas 70 it then fails the second rule, because 60 &lt; 70; with Saidas 120 it
        /// fails both the second and the third.
        /// </summary>
        public static string ConsistirCoerencia(ProdutoLote lote) {
            string msg = "";
            if (lote.Entradas != (lote.QLiberada + lote.QQuarentena + lote.QBloqueada)) {
                msg += "Soma de liberado + quarentena + bloqueado diferente da entrada. ";
            }
            if (lote.QLiberada < lote.Saidas) {
                msg += "Quantidade liberada menor que a quantidade de saída. ";
            }
            if (lote.Saidas > lote.Entradas) {
                msg += "Quantidade de saída maior que a quantidade de entrada. ";
            }
            return msg;
        }

        /// <summary>
        /// The supplier lot code, supplier code and invoice series are free-text fields, each
        /// checked with ConsistirAlfaBranco under its own argument (32, 16 and 6). Blank values
        /// reach Parametrizar, which stores blank Fornecedor and SerieNota as NULL.
        /// </summary>
        public static string ConsistirLoteFabricante(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 32) != "") msg = "Lote do fabricante inválido. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirFornecedor(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 16) != "") msg = "Código do fornecedor inválido. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        public static string ConsistirSerieNota(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirAlfaBranco(x, 6) != "") msg = "Série inválida. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Checked with ConsistirNum(x, 0, 0, 999999999). A NumeroNota of 0 is the value
        /// Parametrizar writes as NULL and the readers coalesce back to 0.
        /// </summary>
        public static string ConsistirNumeroNota(string x) {
            string msg = "";
            if (Modelo._Util.Util.ConsistirNum(x, 0, 0, 999999999) != "") msg = "Número da nota inválido. " + x.Trim() + System.Environment.NewLine;
            return msg;
        }

        /// <summary>
        /// Fills the command with every column parameter a ProdutosLotes insert or update may use.
        /// It clears first, so it must be called after CommandText is set and before execution.
        /// Parameters a statement does not reference are simply unused.
        /// </summary>
        public static void Parametrizar(SqlCommand command, ProdutoLote lote) {
            command.Parameters.Clear();
            command.Parameters.Add(new SqlParameter("@Lote", lote.CodLote));
            command.Parameters.Add(new SqlParameter("@Produto", lote.CodProduto));
            command.Parameters.Add(new SqlParameter("@Descricao", lote.Descricao));
            command.Parameters.Add(new SqlParameter("@OrdemUso", lote.OrdemUso));
            command.Parameters.Add(new SqlParameter("@VaiParaNFe", lote.VaiParaNFe));
            command.Parameters.Add(new SqlParameter("@LoteFabricante", lote.LoteFabricante));
            // Blank Fornecedor or SerieNota and a zero NumeroNota are stored as NULL. The coalesce
            // calls in the read queries turn them back into "" and 0, so the object reads back as
            // it was written. For example, SerieNota "  " is stored as NULL and read back as "".
            if (lote.Fornecedor.Trim().Equals("")) {
                command.Parameters.Add(new SqlParameter("@Fornecedor", DBNull.Value));
            }
            else {
                command.Parameters.Add(new SqlParameter("@Fornecedor", lote.Fornecedor.Trim()));
            }
            if (lote.SerieNota.Trim().Equals("")) {
                command.Parameters.Add(new SqlParameter("@SerieNota", DBNull.Value));
            }
            else {
                command.Parameters.Add(new SqlParameter("@SerieNota", lote.SerieNota.Trim()));
            }
            if (lote.NumeroNota == 0) {
                command.Parameters.Add(new SqlParameter("@NumeroNota", DBNull.Value));
            }
            else {
                command.Parameters.Add(new SqlParameter("@NumeroNota", lote.NumeroNota));
            }
            command.Parameters.Add(new SqlParameter("@DataFabricacao", lote.DataFabricacao));
            command.Parameters.Add(new SqlParameter("@DataValidade", lote.DataValidade));
            command.Parameters.Add(new SqlParameter("@FatorCorrecao", lote.FatorCorrecao));
            command.Parameters.Add(new SqlParameter("@Entradas", lote.Entradas));
            command.Parameters.Add(new SqlParameter("@Saidas", lote.Saidas));
            command.Parameters.Add(new SqlParameter("@QLiberada", lote.QLiberada));
            command.Parameters.Add(new SqlParameter("@QQuarentena", lote.QQuarentena));
            command.Parameters.Add(new SqlParameter("@QBloqueada", lote.QBloqueada));
        }

        /// <summary>
        /// Looks up the greatest Lote value stored for the product, or the empty string when it has
        /// none, and returns what Util.Aproximar makes of it. The product code is trimmed first.
        /// </summary>
        public static string GetProximo(string codigo) {
            string retorno = "";
            string stringSql = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    stringSql = " select coalesce(max(Lote), '') as Lote ";
                    stringSql += "  from ProdutosLotes ";
                    stringSql += " where Produto = @CodProduto ";
                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codigo.Trim()));
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        while (dr.Read()) {
                            retorno = Modelo._Util.Util.Aproximar(dr["Lote"].ToString());
                        }
                    }
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha na leitura de lote seguinte. \n" + e.Message);
                }
                return retorno;
            }
        }

        /// <summary>
        /// Sums the Saldo column stored on ProdutosLotes for the product, unlike the readers, which
        /// derive Saldo in memory. When the product has no lots, sum yields NULL and coalesce
        /// substitutes '00000', which SQL Server converts to the numeric result type. That value
        /// then parses as 0.
        /// </summary>
        public static decimal GetSaldo(string codProduto) {
            decimal saldo = 0;
            string stringSql = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    stringSql += " select coalesce(sum(Saldo), '00000') as Saldo ";
                    stringSql += "   from ProdutosLotes ";
                    stringSql += "  where ProdutosLotes.Produto = @CodProduto ";
                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto.Trim()));
                    saldo = decimal.Parse(command.ExecuteScalar().ToString());
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha na busca de saldo de lotes de um produto.\n" + e.Message);
                }
            }
            return saldo;
        }

        /// <summary>
        /// Makes sure the product has a lot coded "AUTOMATICO", creating it on first use. It goes
        /// through the public Incluir, so the same validation, duplicate check, transaction and log
        /// apply. A failure in any of them is rethrown with this method's prefix.
        /// </summary>
        public static void GetAutomatico(string codProduto) {
            // Returning early when the lot already exists makes repeated calls harmless. Only the
            // first call for a product inserts.
            if (Existe(codProduto, "AUTOMATICO")) {
                return;
            }

            try {
                ProdutoLote lote = new ProdutoLote();
                lote.CodProduto = codProduto;
                lote.CodLote = "AUTOMATICO";
                lote.Descricao = "Gerado automaticamente";
                // OrdemUso is a fixed literal for every automatic lot. Since lot listings sort by
                // this column, all automatic lots share one position in that order.
                lote.OrdemUso = "299912012359";
                // Expiry is set twenty years from today's date, with the time cut off. For
                // example, a call during the year 2030 gives a validity in 2050.
                lote.DataValidade = DateTime.Now.Date.AddYears(20);
                Incluir(lote);
            }
            catch (System.Exception e) {
                throw new System.Exception("ProdutoLoteDAL - Falha na busca de lote automático.\n" + e.Message);
            }
        }

        /// <summary>
        /// Sums the stored Disponivel column for the product's lots. It uses the same
        /// NULL-to-'00000' fallback as GetSaldo, so a product with no lots returns 0.
        /// </summary>
        public static decimal GetDisponivel(string codProduto) {
            decimal disponivel = 0;
            string stringSql = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    stringSql += " select coalesce(sum(Disponivel), '00000') as Saldo ";
                    stringSql += "   from ProdutosLotes ";
                    stringSql += "  where ProdutosLotes.Produto = @CodProduto ";
                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto.Trim()));
                    disponivel = decimal.Parse(command.ExecuteScalar().ToString());
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha na busca de disponível de lotes de um produto.\n" + e.Message);
                }
            }
            return disponivel;
        }

        /// <summary>
        /// Returns the lots' total Saldo minus the product's own saldo; a non-zero result is the
        /// amount the two disagree by. For example, lots totalling 120 against a product saldo of
        /// 100 give 20, and lots totalling 80 give -20. If no product row matches, the subtraction
        /// is NULL, ExecuteScalar yields DBNull, and decimal.Parse fails on its empty text, so the
        /// method throws.
        /// </summary>
        public static decimal GetAjuste(string codProduto) {
            decimal ajuste = 0;
            string stringSql = "";
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    stringSql += " select ( ";
                    stringSql += " select coalesce(sum(Saldo), '00000') as Saldo ";
                    stringSql += "   from ProdutosLotes ";
                    stringSql += "  where ProdutosLotes.Produto = @CodProduto ";
                    stringSql += " ) - ( ";
                    stringSql += " select saldo  ";
                    stringSql += "   from Produtos ";
                    stringSql += "  where Produtos.Codigo = @CodProduto ";
                    stringSql += " ) ";
                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto.Trim()));
                    ajuste = decimal.Parse(command.ExecuteScalar().ToString());
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha na verificação da necessidade de ajuste de lotes de um produto.\n" + e.Message);
                }
            }
            return ajuste;
        }

        /// <summary>
        /// Lists every lot of one product, joined to Produtos for the name, ordered by OrdemUso.
        /// Each row goes through the same mapping and Saldo and QDisponivel derivation as Ler. The
        /// product code is passed untrimmed, unlike in Existe, so it must match the stored value as
        /// given.
        /// </summary>
        public static IList<ProdutoLote> GetTable(string codProduto) {
            IList<ProdutoLote> lista = new List<ProdutoLote>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    string stringSql =
                        " select \r\n" +
                        "   Produtos.Nome, \r\n" +
                        "   Produtos.Fracao, \r\n" +
                        "   ProdutosLotes.Produto, \r\n" +
                        "   ProdutosLotes.Lote as Lote, \r\n" +
                        "   ProdutosLotes.Descricao, \r\n" +
                        "   ProdutosLotes.OrdemUso, \r\n" +
                        "   ProdutosLotes.VaiParaNFe, \r\n" +
                        "   ProdutosLotes.LoteFabricante, \r\n" +
                        "   coalesce(ProdutosLotes.Fornecedor, '') as Fornecedor, \r\n" +
                        "   coalesce(ProdutosLotes.SerieNota, '') as SerieNota, \r\n" +
                        "   coalesce(ProdutosLotes.NumeroNota, 0) as NumeroNota, \r\n" +
                        "   ProdutosLotes.DataFabricacao, \r\n" +
                        "   ProdutosLotes.DataValidade, \r\n" +
                        "   ProdutosLotes.FatorCorrecao, \r\n" +
                        "   ProdutosLotes.Entradas, \r\n" +
                        "   ProdutosLotes.Saidas, \r\n" +
                        "   ProdutosLotes.QLiberada, \r\n" +
                        "   ProdutosLotes.QQuarentena, \r\n" +
                        "   ProdutosLotes.QBloqueada \r\n" +
                        "   from ProdutosLotes, Produtos \r\n" +
                        "  where ProdutosLotes.Produto = @CodProduto \r\n" +
                        "    and Produtos.Codigo       = ProdutosLotes.Produto \r\n" +
                        "  order by ProdutosLotes.OrdemUso";
                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        while (dr.Read()) {
                            ProdutoLote lote = new ProdutoLote();
                            lote.CodProduto = dr["Produto"].ToString().Trim();
                            lote.CodLote = dr["Lote"].ToString().Trim();
                            lote.Descricao = dr["Descricao"].ToString().Trim();
                            lote.OrdemUso = dr["OrdemUso"].ToString();
                            lote.VaiParaNFe = dr["VaiParaNFe"].ToString();
                            lote.LoteFabricante = dr["LoteFabricante"].ToString();
                            lote.Fornecedor = dr["Fornecedor"].ToString();
                            lote.SerieNota = dr["SerieNota"].ToString();
                            lote.NumeroNota = int.Parse(dr["NumeroNota"].ToString());
                            lote.DataFabricacao = DateTime.Parse(dr["DataFabricacao"].ToString());
                            lote.DataValidade = DateTime.Parse(dr["DataValidade"].ToString());
                            lote.FatorCorrecao = decimal.Parse(dr["FatorCorrecao"].ToString());
                            lote.Entradas = decimal.Parse(dr["Entradas"].ToString());
                            lote.Saidas = decimal.Parse(dr["Saidas"].ToString());
                            lote.QLiberada = decimal.Parse(dr["QLiberada"].ToString());
                            lote.QQuarentena = decimal.Parse(dr["QQuarentena"].ToString());
                            lote.QBloqueada = decimal.Parse(dr["QBloqueada"].ToString());
                            lote.Saldo = lote.Entradas - lote.Saidas;
                            lote.QDisponivel = lote.QLiberada - lote.Saidas;
                            if (lote.QDisponivel < 0) {
                                lote.QDisponivel = 0;
                            }
                            // ProdutoNome comes from the joined Produtos row. The join also means
                            // a lot whose product row is missing is left out of the list.
                            lote.ProdutoNome = dr["Nome"].ToString();
                            lista.Add(lote);
                        }
                    }
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha na coleta de lotes do produto. \n" + e.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// Lists every movement line that carried the given lot of the given product, oldest first,
        /// as rastro records for a trace view. Each record gives the note's date, an identifier
        /// built from sequence, series and number, the branch and agent names with their codes, the
        /// movement type, the operation, the quantity and, for production consumption, the lot that
        /// was produced.
        /// </summary>
        public static IList<ProdutoLoteRastro> GetRastro(string codProduto, string codLote) {
            IList<ProdutoLoteRastro> lista = new List<ProdutoLoteRastro>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    // Nota joins Seq, trimmed Serie and Numero with spaces: Seq 15, Serie "1 " and
                    // Numero 230 give "15 1 230". Agente is chosen by Fato: for SAI or ENT it is
                    // the Clifor name and code, for SIN or EIN the cost-centre name and code, and
                    // otherwise an empty string. Destino is the first product and lot found on a
                    // SIN note linked through MVInternos as this note's production, or "" when
                    // there is none.
                    string stringSql =
                        " select \r\n" +
                        "   MV.DataEmissao as Data,\r\n" +
                        "   ((trim(str(MV.Seq))) + ' ' + rtrim(MV.Serie) + ' ' + (trim(str(MV.Numero)))) as Nota, \r\n" +
                        "   ((select top 1 rtrim(Nome) from Filiais where Filiais.Codigo = MV.Filial) + ' ' + MV.Filial) as Filial, \r\n" +
                        "   case\r\n" +
                        "       when MV.Fato = 'SAI' or MV.Fato = 'ENT' then ((select top 1 rtrim(Nome) from Clifor where Clifor.Codigo = MVClifor.Clifor) + ' ' + MVClifor.Clifor)\r\n" +
                        "       when MV.Fato = 'SIN' or MV.Fato = 'EIN' then ((select top 1 rtrim(Nome) from CCustos where CCustos.Codigo = MV.CCusto) + ' ' + MV.CCusto)\r\n" +
                        "       else ''\r\n" +
                        "   end as Agente,\r\n" +
                        "   MV.Fato as Fato, \r\n" +
                        "   ((select top 1 rtrim(Nome) from Operacoes where Operacoes.Codigo = MV.Operacao) + ' ' + MV.Operacao) as Operacao,  \r\n" +
                        "   MVLotes.Quantidade as Quantidade,\r\n" + "\r\n" +
                        "   coalesce((select top 1 ('Produto: ' + rtrim(MVL.Produto) + ' Lote:' + rtrim(MVL.Lote))\r\n" +
                        "        from MVLotes MVL\r\n" +
                        "       inner join MVItens MVI\r\n" +
                        "       on MVI.Seq = MVL.SeqItem\r\n" +

                        "    inner join MVInternos\r\n" +
                        "       on MVInternos.SeqNota = MVI.SeqNota\r\n" +
                        "      and MVInternos.SeqMVProducao = MV.Seq\r\n" +

                        "    inner join MV MVX\r\n" +
                        "       on MVX.Seq = MVInternos.SeqMVProducao\r\n" +
                        "      and MVX.Fato = 'SIN'\r\n" +

                        "    inner join MVItens as Produzido\r\n" +
                        "       on Produzido.SeqNota = MVX.Seq\r\n" +

                        "    inner join MVLotes as LoteProduzido\r\n" +
                        "       on LoteProduzido.SeqItem = Produzido.Seq), '') as Destino\r\n" + "\r\n" +

                        "   from MVLotes\r\n" +
                        "       inner join MVItens \r\n" +
                        "          on MVITens.Seq = MVLotes.SeqItem\r\n" +
                        "         and MVItens.Produto = @CodProduto\r\n" +
                        "        left join MV \r\n" +
                        "          on MV.Seq = MVItens.SeqNota\r\n" +
                        "        left join MVClifor\r\n" +
                        "          on MVClifor.SeqNota = MV.Seq\r\n" +
                        "  where MVLotes.Lote = @CodLote \r\n" +
                        "  order by MV.DataEmissao, MV.Seq ";
                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    // The product filter sits on MVItens in the join, and the lot filter on
                    // MVLotes in the where clause. The left joins keep lot lines even when no MV
                    // or MVClifor row matches.
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
                    command.Parameters.Add(new SqlParameter("@CodLote", codLote));
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        while (dr.Read()) {
                            ProdutoLoteRastro rastro = new ProdutoLoteRastro();
                            // Data is parsed from the text form of DataEmissao, Nota and Filial
                            // are trimmed, and Agente, Fato, Operacao and Destino are kept as
                            // returned.
                            rastro.Data = DateTime.Parse(dr["Data"].ToString());
                            rastro.Nota = dr["Nota"].ToString().Trim();
                            rastro.Filial = dr["Filial"].ToString().Trim();
                            rastro.Agente = dr["Agente"].ToString();
                            rastro.Fato = dr["Fato"].ToString();
                            rastro.Operacao = dr["Operacao"].ToString();
                            rastro.Quantidade = decimal.Parse(dr["Quantidade"].ToString());
                            rastro.Destino = dr["Destino"].ToString();
                            lista.Add(rastro);
                        }
                    }
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha na coleta de rastros lotes do produto. \n" + e.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// Lists what went into making a lot: starting from the lot's lines on EIN notes, it
        /// follows MVInternos to the linked production note MVX and returns every lot line of MVX.
        /// Each line gives its product, lot and the item's QuantidadeReal, ordered by MVX's date
        /// and sequence.
        /// </summary>
        public static IList<ProdutoLoteRastro> GetConstituicao(string codProduto, string codLote) {
            IList<ProdutoLoteRastro> lista = new List<ProdutoLoteRastro>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    // Unlike GetRastro, the product filter here is on MVLotes.Produto. All joins
                    // are inner, so a lot with no EIN note or no MVInternos link yields an empty
                    // list.
                    string stringSql =
                        " select \r\n" +
                        "    MVX.DataEmissao as Data,\r\n" +
                        "    ((trim(str(MVX.Seq))) + ' ' + rtrim(MVX.Serie) + ' ' + (trim(str(MVX.Numero)))) as Nota, \r\n" +
                        "    ((select top 1 rtrim(Nome) from Filiais where Filiais.Codigo = MVX.Filial) + ' ' + MVX.Filial) as Filial, \r\n" +
                        "    ((select top 1 rtrim(Nome) from CCustos where CCustos.Codigo = MVX.CCusto) + ' ' + MVX.CCusto) as CCusto,\r\n" +
                        "    MVL.Produto as Produto,\r\n" +
                        "	MVL.Lote as Lote,\r\n" +
                        "    MVI.QuantidadeReal as Quantidade\r\n" + "\r\n" +
                        " from MVLotes\r\n" +
                        "      inner join MVItens \r\n" +
                        "         on MVItens.Seq = MVLotes.SeqItem\r\n" +
                        "      inner join MV \r\n" +
                        "         on MV.Seq = MVItens.SeqNota\r\n" +
                        "		and MV.Fato = 'EIN'\r\n" +
                        "	  inner join MVInternos\r\n" +
                        "	     on MVInternos.SeqNota = MV.Seq\r\n" +
                        "	  inner join MV MVX\r\n" +
                        "	     on MVX.Seq = MVInternos.SeqMVProducao\r\n" +
                        "      inner join MVItens MVI\r\n" +
                        "         on MVI.SeqNota = MVX.Seq\r\n" +
                        "	  inner join MVLotes MVL\r\n" +
                        "	     on MVL.SeqItem = MVI.Seq\r\n" + "\r\n" +
                        "where MVLotes.Lote = @CodLote\r\n" +
                        "  and MVLotes.Produto = @CodProduto\r\n" +
                        "order by MVX.DataEmissao, MVX.Seq \r\n";
                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", codProduto));
                    command.Parameters.Add(new SqlParameter("@CodLote", codLote));
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            ProdutoLoteRastro rastro = new ProdutoLoteRastro();
                            rastro.Data = DateTime.Parse(dr["Data"].ToString());
                            rastro.Nota = dr["Nota"].ToString().Trim();
                            rastro.Filial = dr["Filial"].ToString().Trim();
                            // This record type has no cost-centre field, so the cost-centre name
                            // and code are carried in Agente.
                            rastro.Agente = dr["CCusto"].ToString();
                            rastro.Produto = dr["Produto"].ToString();
                            rastro.Lote = dr["Lote"].ToString();
                            // The quantity is the production note item's QuantidadeReal, read per
                            // lot line of that item. An item split across several lots therefore
                            // repeats the same quantity on each line.
                            rastro.Quantidade = decimal.Parse(dr["Quantidade"].ToString());
                            lista.Add(rastro);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("ProdutoLoteDAL - Falha na coleta de constituição de  lotes do produto. \n" + e.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// Finds lots across all products that break the first two ConsistirCoerencia rules in SQL:
        /// bucket sum different from Entradas, or QLiberada below Saidas. They are ordered by
        /// OrdemUso descending and mapped exactly like GetTable.
        /// </summary>
        public static IList<ProdutoLote> GetTableIncoerentes() {
            IList<ProdutoLote> lista = new List<ProdutoLote>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    string stringSql =
                        " select \r\n" +
                        "      Produtos.Nome, \r\n" +
                        "      Produtos.Fracao, \r\n" +
                        "      ProdutosLotes.Produto, \r\n" +
                        "      ProdutosLotes.Lote as Lote, \r\n" +
                        "      ProdutosLotes.Descricao, \r\n" +
                        "      ProdutosLotes.OrdemUso, \r\n" +
                        "      ProdutosLotes.VaiParaNFe, \r\n" +
                        "      ProdutosLotes.LoteFabricante, \r\n" +
                        "      coalesce(ProdutosLotes.Fornecedor, '') as Fornecedor, \r\n" +
                        "      coalesce(ProdutosLotes.SerieNota, '') as SerieNota, \r\n" +
                        "      coalesce(ProdutosLotes.NumeroNota, 0) as NumeroNota, \r\n" +
                        "      ProdutosLotes.DataFabricacao, \r\n" +
                        "      ProdutosLotes.DataValidade, \r\n" +
                        "      ProdutosLotes.FatorCorrecao, \r\n" +
                        "      ProdutosLotes.Entradas, \r\n" +
                        "      ProdutosLotes.Saidas, \r\n" +
                        "      ProdutosLotes.QLiberada, \r\n" +
                        "      ProdutosLotes.QQuarentena, \r\n" +
                        "      ProdutosLotes.QBloqueada \r\n" +
                        " from ProdutosLotes, Produtos \r\n" +
                        "where Produtos.Codigo       = ProdutosLotes.Produto \r\n" +
                        "  and (ProdutosLotes.Entradas <> (ProdutosLotes.QLiberada + ProdutosLotes.QQuarentena + ProdutosLotes.QBloqueada)\r\n" +
                        "   or  ProdutosLotes.QLiberada < ProdutosLotes.Saidas)\r\n" +
                        "order by ProdutosLotes.OrdemUso desc ";
                    // The command was just created and this query takes no parameters, so no
                    // Parameters.Clear is needed.
                    command.CommandText = stringSql;
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        while (dr.Read()) {
                            ProdutoLote lote = new ProdutoLote();
                            lote.CodProduto = dr["Produto"].ToString().Trim();
                            lote.CodLote = dr["Lote"].ToString().Trim();
                            lote.Descricao = dr["Descricao"].ToString().Trim();
                            lote.OrdemUso = dr["OrdemUso"].ToString();
                            lote.VaiParaNFe = dr["VaiParaNFe"].ToString();
                            lote.LoteFabricante = dr["LoteFabricante"].ToString();
                            lote.Fornecedor = dr["Fornecedor"].ToString();
                            lote.SerieNota = dr["SerieNota"].ToString();
                            lote.NumeroNota = int.Parse(dr["NumeroNota"].ToString());
                            lote.DataFabricacao = DateTime.Parse(dr["DataFabricacao"].ToString());
                            lote.DataValidade = DateTime.Parse(dr["DataValidade"].ToString());
                            lote.FatorCorrecao = decimal.Parse(dr["FatorCorrecao"].ToString());
                            lote.Entradas = decimal.Parse(dr["Entradas"].ToString());
                            lote.Saidas = decimal.Parse(dr["Saidas"].ToString());
                            lote.QLiberada = decimal.Parse(dr["QLiberada"].ToString());
                            lote.QQuarentena = decimal.Parse(dr["QQuarentena"].ToString());
                            lote.QBloqueada = decimal.Parse(dr["QBloqueada"].ToString());
                            lote.Saldo = lote.Entradas - lote.Saidas;
                            lote.QDisponivel = lote.QLiberada - lote.Saidas;
                            if (lote.QDisponivel < 0) {
                                lote.QDisponivel = 0;
                            }
                            lote.ProdutoNome = dr["Nome"].ToString();
                            lista.Add(lote);
                        }
                    }
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha na coleta de lotes incoerentes do produto. \n" + e.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// Lists lots of every product whose expiry falls before ten days from the server's current
        /// time and whose stored Saldo is non-zero. Lots already expired are therefore included.
        /// The order is OrdemUso descending.
        /// </summary>
        public static IList<ProdutoLote> GetTableVencidos() {
            IList<ProdutoLote> lista = new List<ProdutoLote>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    string stringSql =
                        " select \r\n" +
                        "      Produtos.Nome, \r\n" +
                        "      Produtos.Fracao, \r\n" +
                        "      ProdutosLotes.Produto, \r\n" +
                        "      ProdutosLotes.Lote as Lote, \r\n" +
                        "      ProdutosLotes.Descricao, \r\n" +
                        "      ProdutosLotes.OrdemUso, \r\n" +
                        "      ProdutosLotes.VaiParaNFe, \r\n" +
                        "      ProdutosLotes.LoteFabricante, \r\n" +
                        "      coalesce(ProdutosLotes.Fornecedor, '') as Fornecedor, \r\n" +
                        "      coalesce(ProdutosLotes.SerieNota, '') as SerieNota, \r\n" +
                        "      coalesce(ProdutosLotes.NumeroNota, 0) as NumeroNota, \r\n" +
                        "      ProdutosLotes.DataFabricacao, \r\n" +
                        "      ProdutosLotes.DataValidade, \r\n" +
                        "      ProdutosLotes.FatorCorrecao, \r\n" +
                        "      ProdutosLotes.Entradas, \r\n" +
                        "      ProdutosLotes.Saidas, \r\n" +
                        "      ProdutosLotes.QLiberada, \r\n" +
                        "      ProdutosLotes.QQuarentena, \r\n" +
                        "      ProdutosLotes.QBloqueada \r\n" +
                        " from ProdutosLotes, Produtos \r\n" +
                        "where Produtos.Codigo       = ProdutosLotes.Produto \r\n" +
                        "  and ProdutosLotes.DataValidade < (dateadd(DAY, 10, getDate()))\r\n" +
                        "  and ProdutosLotes.Saldo <> 0\r\n" +
                        "order by ProdutosLotes.OrdemUso desc ";
                    command.CommandText = stringSql;
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        while (dr.Read()) {
                            ProdutoLote lote = new ProdutoLote();
                            lote.CodProduto = dr["Produto"].ToString().Trim();
                            lote.CodLote = dr["Lote"].ToString().Trim();
                            lote.Descricao = dr["Descricao"].ToString().Trim();
                            lote.OrdemUso = dr["OrdemUso"].ToString();
                            lote.VaiParaNFe = dr["VaiParaNFe"].ToString();
                            lote.LoteFabricante = dr["LoteFabricante"].ToString();
                            lote.Fornecedor = dr["Fornecedor"].ToString();
                            lote.SerieNota = dr["SerieNota"].ToString();
                            lote.NumeroNota = int.Parse(dr["NumeroNota"].ToString());
                            lote.DataFabricacao = DateTime.Parse(dr["DataFabricacao"].ToString());
                            lote.DataValidade = DateTime.Parse(dr["DataValidade"].ToString());
                            lote.FatorCorrecao = decimal.Parse(dr["FatorCorrecao"].ToString());
                            lote.Entradas = decimal.Parse(dr["Entradas"].ToString());
                            lote.Saidas = decimal.Parse(dr["Saidas"].ToString());
                            lote.QLiberada = decimal.Parse(dr["QLiberada"].ToString());
                            lote.QQuarentena = decimal.Parse(dr["QQuarentena"].ToString());
                            lote.QBloqueada = decimal.Parse(dr["QBloqueada"].ToString());
                            lote.Saldo = lote.Entradas - lote.Saidas;
                            lote.QDisponivel = lote.QLiberada - lote.Saidas;
                            if (lote.QDisponivel < 0) {
                                lote.QDisponivel = 0;
                            }
                            lote.ProdutoNome = dr["Nome"].ToString();
                            lista.Add(lote);
                        }
                    }
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha na coleta de lotes incoerentes do produto. \n" + e.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// Lists lots with a non-zero stored Saldo whose expiry lies between two dates, optionally
        /// narrowed to product and lot filters. The results are ordered by product code, then lot.
        /// </summary>
        public static IList<ProdutoLote> GetTableVencidos(string produtosLista, string lotesLista, DateTime dataInf, DateTime dataSup)
        {
            IList<ProdutoLote> lista = new List<ProdutoLote>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try
                {
                    string stringSql =
                        " select \r\n" +
                        "      Produtos.Nome, \r\n" +
                        "      Produtos.Fracao, \r\n" +
                        "      ProdutosLotes.Produto, \r\n" +
                        "      ProdutosLotes.Lote as Lote, \r\n" +
                        "      ProdutosLotes.Descricao, \r\n" +
                        "      ProdutosLotes.OrdemUso, \r\n" +
                        "      ProdutosLotes.VaiParaNFe, \r\n" +
                        "      ProdutosLotes.LoteFabricante, \r\n" +
                        "      coalesce(ProdutosLotes.Fornecedor, '') as Fornecedor, \r\n" +
                        "      coalesce(ProdutosLotes.SerieNota, '') as SerieNota, \r\n" +
                        "      coalesce(ProdutosLotes.NumeroNota, 0) as NumeroNota, \r\n" +
                        "      ProdutosLotes.DataFabricacao, \r\n" +
                        "      ProdutosLotes.DataValidade, \r\n" +
                        "      ProdutosLotes.FatorCorrecao, \r\n" +
                        "      ProdutosLotes.Entradas, \r\n" +
                        "      ProdutosLotes.Saidas, \r\n" +
                        "      ProdutosLotes.QLiberada, \r\n" +
                        "      ProdutosLotes.QQuarentena, \r\n" +
                        "      ProdutosLotes.QBloqueada \r\n" +
                        " from ProdutosLotes, Produtos \r\n" +
                        "where Produtos.Codigo       = ProdutosLotes.Produto ";
                    // The dates are written into the SQL as text and compared with between, which
                    // includes both ends. The filters below are also appended as text returned by
                    // Util.GetWhere rather than as parameters.
                    stringSql += "  and ProdutosLotes.DataValidade between '" + dataInf.ToString("yyyMMdd") + "' and '" + dataSup.ToString("yyyyMMdd") + "' ";
                    stringSql += "  and ProdutosLotes.Saldo <> 0  ";
                    // A blank filter is treated the same as "*", and either one means no
                    // condition. Any other value becomes a clause built by Util.GetWhere for that
                    // column.
                    string filtro = produtosLista.Trim();
                    if (filtro == "") filtro = "*";
                    if (filtro != "*") {
                        stringSql += Modelo._Util.Util.GetWhere("Produtos.Codigo", filtro);
                    }
                    filtro = lotesLista.Trim();
                    if (filtro == "") filtro = "*";
                    if (filtro != "*") {
                        stringSql += Modelo._Util.Util.GetWhere("ProdutosLotes.Lote", filtro);
                    }
                    stringSql += " order by Produtos.Codigo, ProdutosLotes.Lote  ";

                    command.CommandText = stringSql;
                    using (SqlDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            ProdutoLote lote = new ProdutoLote();
                            lote.CodProduto = dr["Produto"].ToString().Trim();
                            lote.ProdutoNome = dr["Nome"].ToString().Trim();
                            lote.CodLote = dr["Lote"].ToString().Trim();
                            lote.Descricao = dr["Descricao"].ToString().Trim();
                            lote.OrdemUso = dr["OrdemUso"].ToString();
                            lote.VaiParaNFe = dr["VaiParaNFe"].ToString();
                            lote.LoteFabricante = dr["LoteFabricante"].ToString();
                            lote.Fornecedor = dr["Fornecedor"].ToString();
                            lote.SerieNota = dr["SerieNota"].ToString();
                            lote.NumeroNota = int.Parse(dr["NumeroNota"].ToString());
                            lote.DataFabricacao = DateTime.Parse(dr["DataFabricacao"].ToString());
                            lote.DataValidade = DateTime.Parse(dr["DataValidade"].ToString());
                            lote.FatorCorrecao = decimal.Parse(dr["FatorCorrecao"].ToString());
                            lote.Entradas = decimal.Parse(dr["Entradas"].ToString());
                            lote.Saidas = decimal.Parse(dr["Saidas"].ToString());
                            lote.QLiberada = decimal.Parse(dr["QLiberada"].ToString());
                            lote.QQuarentena = decimal.Parse(dr["QQuarentena"].ToString());
                            lote.QBloqueada = decimal.Parse(dr["QBloqueada"].ToString());
                            lote.Saldo = lote.Entradas - lote.Saidas;
                            lote.QDisponivel = lote.QLiberada - lote.Saidas;
                            if (lote.QDisponivel < 0)
                            {
                                lote.QDisponivel = 0;
                            }
                            // ProdutoNome was already set trimmed above. This second, untrimmed
                            // assignment is the value the caller gets.
                            lote.ProdutoNome = dr["Nome"].ToString();
                            lista.Add(lote);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("ProdutoLoteDAL - Falha na coleta de lotes com validade até certa data. \n" + e.Message);
                }
                return lista;
            }
        }

        /// <summary>
        /// Returns the lot's event records, highest Seq first. Known event codes are translated by
        /// the SQL into readable labels, and codes without a label come back as stored. Each record
        /// carries only Seq, Evento, Data, Quantidade and Descricao.
        /// </summary>
        public static IList<ProdutoLoteApontamento> GetApontamentos(ProdutoLote lote) {
            IList<ProdutoLoteApontamento> lista = new List<ProdutoLoteApontamento>();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                conn.Open();
                SqlCommand command = conn.CreateCommand();
                command.Connection = conn;
                try {
                    string stringSql = "";
                    stringSql += " select ";
                    stringSql += "   Seq, ";
                    // The CASE maps each two-letter code to its label, for example QL to
                    // "Quarentena --> Liberado" and IN to "Incineração / Destruição". Adding an
                    // event type means adding its label here, or its raw code will show.
                    stringSql += "   case ";
                    stringSql += "   when Evento = 'LQ' then 'Liberado --> Quarentena' ";
                    stringSql += "   when Evento = 'LB' then 'Liberado --> Bloqueado' ";
                    stringSql += "   when Evento = 'QL' then 'Quarentena --> Liberado' ";
                    stringSql += "   when Evento = 'QB' then 'Quarentena --> Bloqueado' ";
                    stringSql += "   when Evento = 'BL' then 'Bloqueado --> Liberado' ";
                    stringSql += "   when Evento = 'BQ' then 'Bloqueado --> Quarentena' ";
                    stringSql += "   when Evento = 'EF' then 'Entrada Fornecedor' ";
                    stringSql += "   when Evento = 'EC' then 'Entrada Cliente' ";
                    stringSql += "   when Evento = 'EI' then 'Entrada Interna' ";
                    stringSql += "   when Evento = 'ET' then 'Entrada Transferência' ";
                    stringSql += "   when Evento = 'SC' then 'Saída Cliente' ";
                    stringSql += "   when Evento = 'SF' then 'Saída Fornecedor' ";
                    stringSql += "   when Evento = 'SI' then 'Saída Interna' ";
                    stringSql += "   when Evento = 'ST' then 'Saída Transferência' ";
                    stringSql += "   when Evento = 'LD' then 'Laudo' ";
                    stringSql += "   when Evento = 'IN' then 'Incineração / Destruição' ";
                    stringSql += "   else Evento ";
                    stringSql += "   end as Evento, ";
                    stringSql += "   Data, ";
                    stringSql += "   Quantidade, ";
                    stringSql += "   Descricao ";
                    stringSql += "   From ProdutosLotesApontamentos";
                    stringSql += "  where Produto = @CodProduto ";
                    stringSql += "    and Lote    = @CodLote ";
                    stringSql += "  order by Seq desc ";
                    command.CommandText = stringSql;
                    command.Parameters.Clear();
                    command.Parameters.Add(new SqlParameter("@CodProduto", lote.CodProduto));
                    command.Parameters.Add(new SqlParameter("@CodLote", lote.CodLote));
                    using (SqlDataReader dr = command.ExecuteReader()) {
                        while (dr.Read()) {
                            ProdutoLoteApontamento apontamento = new ProdutoLoteApontamento();
                            apontamento.Seq = int.Parse(dr["Seq"].ToString());
                            // Evento here holds the translated label, not the two-letter code, for
                            // every code the CASE knows. These records therefore carry different
                            // Evento text from what Apontamentos expects as input.
                            apontamento.Evento = dr["Evento"].ToString();
                            apontamento.Data = DateTime.Parse(dr["Data"].ToString());
                            apontamento.Quantidade = decimal.Parse(dr["Quantidade"].ToString());
                            apontamento.Descricao = dr["Descricao"].ToString().Trim();
                            lista.Add(apontamento);
                        }
                    }
                }
                catch (System.Exception e) {
                    throw new System.Exception("ProdutoLoteDAL - Falha na coleta de apontamentos de lote do produto. \n" + e.Message);
                }
                return lista;
            }
        }

    }
}

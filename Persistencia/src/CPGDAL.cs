/*
 * Stores and retrieves payment terms in the CPG table and their parcel rows in CPGParcelas, and
 * checks a term before it is written. Incluir and Alterar first call Consistir, whose per-field
 * helpers each return one message line per failed check. They then call Existe on a separate
 * connection, write header and parcels inside one transaction, and record the operation through
 * LoggDAL. Ler fills a caller's object from two queries run one after the other on a single
 * command. Lista, ListaAPartir and ListaPdv each read one joined, code-sorted result set and group
 * consecutive rows into one term per code. ListaAPartirLogg, ListaAPartir and ListaPdv take a
 * starting Logg number, so a caller can resume after the entries it already handled.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo._Util;
using Modelo.API.V1;
using Modelo.Cadastro;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Text.RegularExpressions;

namespace
    Persistencia.Cadastro
{
    /// <summary>
    /// This is the data access for payment terms (CPG) and their parcels (CPGParcelas). Every
    /// method opens its own connection from RegraNegocio.Conexao, and failures are rethrown as
    /// plain Exceptions prefixed with the layer name.
    /// </summary>
    public class
   CPGDAL
    {
        #region Métodos de Leitura
        /// <summary>
        /// This convenience overload opens a connection and delegates to the command overload. The
        /// connection is disposed when the using block ends.
        /// </summary>
        public static string
            Ler(
                CondicaoPagamento
                    cpg)
        {
            // The result starts empty and is replaced by whatever the command overload returns, so
            // a found term yields "" and a missing one yields the "Não existe." text. This
            // overload has no catch of its own, so a failure to open the connection reaches the
            // caller unwrapped, without the CPGDAL prefix that the command overload adds to its
            // own failures.
            string
                m =
                    "";
            // The connection exists only for the duration of this using block. Nothing read
            // through it survives the return except the values copied into cpg, so the caller
            // never holds a live database resource after Ler finishes.
            using (SqlConnection
                   q =
                       new
                            SqlConnection(
                                RegraNegocio
                                    .
                                    Conexao))
            {
                // The connection must be open before the command overload runs, because that
                // overload executes its readers directly and never opens or checks the connection
                // itself.
                q
                    .
                    Open(
                        );
                // The command is created here and handed down, so the command overload can run
                // both of its SELECT statements on the same connection one after the other.
                SqlCommand
                    s =
                        q
                            .
                            CreateCommand(
                                );
                // CreateCommand already binds the command to q. Assigning Connection again leaves
                // the same connection in place, and no transaction is attached, so both reads run
                // outside any transaction.
                s
                        .
                        Connection
                    =
                    q;
                // Both SELECTs of the command overload run on this one command in sequence. The
                // first reader is disposed before the second query starts, which is what lets a
                // single connection serve both of them without needing several active result sets
                // at once.
                m
                    =
                    Ler(
                        cpg,
                        s);
                return
                    m;
            }
        }

        /// <summary>
        /// This fills cpg in place from its Codigo. It returns "" if found, or "Não existe.
        /// &lt;code&gt;" if not; a missing term is not an exception. The caller's command is
        /// reused, and its text and parameters are replaced.
        /// </summary>
        public static string
            Ler(
                CondicaoPagamento
                    cpg,
                        SqlCommand
                            command)
        {
            // m stays "" unless the header query returns no row; it is the only value the method
            // returns on a normal exit, since every failure leaves through the catch below as an
            // exception.
            string
                m =
                    "";
            try
            {
                // The header SELECT is built by appending fragments to q. Each fragment ends in a
                // space or a comma, so the joined text stays valid SQL, and the only value that
                // enters the statement from outside is the @Codigo parameter.
                string
                    q =
                        "";
                // The column order here does not matter to the loop below, because every value is
                // fetched by column name rather than by position.
                q
                    +=
                    " select ";
                q
                    +=
                    "    CPG.Codigo, ";
                q
                    += "    CPG.Nome, ";
                q
                    += "    CPG.Tipo, ";
                // An unknown type code is shown as 'Parcelada', so TipoNome never comes back
                // empty.
                q
                    += "    case ";
                // Each known type letter gets its own label here. The labels are derived entirely
                // in SQL, so the C# side never needs its own mapping from letter to text.
                q
                    += "      when CPG.Tipo = 'P' then 'Parcelada' ";
                q
                    += "      when CPG.Tipo = 'F' then 'Financiamento' ";
                q
                    += "      when CPG.Tipo = 'L' then 'Livre de Débito' ";
                q
                    += "      when CPG.Tipo = 'E' then 'Expressa' ";
                q
                    += "    else 'Parcelada' ";
                q
                    += "    end as TipoNome, ";
                q
                    += "    CPG.PercNegociacao, ";
                q
                    += "    CPG.PercEntrada, ";
                q
                    += "    CPG.NumPrestacoes, ";
                q
                    += "    CPG.DiaVencimento, ";
                q
                    += "    CPG.TaxaCredito, ";
                q
                    += "    CPG.XComissao, ";
                q
                    += "    CPG.Status, ";
                // The status CASE follows the same pattern as the type CASE: 'A' and 'I' have
                // their own labels, and any other or NULL status is labelled 'Ativa'.
                q
                    += "    case";
                q
                    += "       when CPG.Status = 'A' then 'Ativa' ";
                q += "       when CPG.Status = 'I' then 'Inativa' ";
                q
                    += "       else 'Ativa' ";
                q
                    += "    end as StatusNome, ";
                // ValorMinimo is the last selected column and has no trailing comma, because the
                // FROM clause follows directly.
                q
                    +=
                    "    CPG.ValorMinimo ";
                q += " from CPG ";
                // The code is compared exactly as the caller passed it, without trimming. SQL
                // Server ignores trailing spaces in = comparisons of character data, so "A1 " and
                // "A1" still match the same row.
                q += " where CPG.Codigo = @Codigo ";
                command
                        .
                        CommandText
                    =
                    q;
                // Parameters are cleared before the first add, so a command reused from an earlier
                // call carries no stale @Codigo or extra parameter into this SELECT.
                command
                    .
                    Parameters
                    .
                    Clear(
                        );

                // The parameter type is inferred from the string value, and the same @Codigo name
                // is later rebound for the parcel query with the trimmed code.
                command
                    .
                    Parameters
                    .
                    Add(
                        new
                            SqlParameter(
                                "@Codigo",
                                    cpg
                                        .
                                        Codigo));
                // flagExiste records whether the header SELECT returned any row. It is the only
                // signal used to build the "Não existe" message, however many parcels are read
                // later.
                bool
                    flagExiste =
                        false;
                // The header reader must be disposed at the end of this block, before the same
                // command is reused for the parcel query. Without multiple active result sets, a
                // second ExecuteReader on a connection with an open reader fails.
                using (SqlDataReader
                       reader =
                           command
                               .
                               ExecuteReader(
                                   ))

                {
                    // Parcels are cleared before reading, so a failed header read never leaves
                    // stale parcels from an earlier term on the object.
                    cpg
                        .
                        Parcelas
                        .
                        Clear(
                            );
                    // Codigo is matched against the key, so at most one row is expected. If
                    // several rows came back, each would overwrite the same fields and the values
                    // of the last row would remain on cpg.
                    while (reader
                           .
                           Read(
                               )
                           )
                    {
                        flagExiste =
                            true;
                        // Codigo is overwritten with the trimmed stored value, and the parcel
                        // query below uses this trimmed code.
                        cpg
                                .
                                Codigo
                            =
                                reader[
                                    "Codigo"].ToString()
                                             .Trim();
                        // Text columns are trimmed because fixed-width storage pads them with
                        // spaces. A NULL text column becomes "" through DBNull's ToString, so
                        // these string fields never end up null.
                        cpg
                                .
                                Nome
                            =
                                reader[
                                    "Nome"].ToString()
                                           .Trim();
                        // Tipo keeps the raw letter. Consistir later checks that letter against
                        // CondicaoPagamento.Tipos, and it also decides whether the parcel rates of
                        // this term must add up to 100.
                        cpg
                                .
                                Tipo
                            =
                                reader[
                                    "Tipo"].ToString()
                                           .Trim();
                        // TipoNome is the label computed by the CASE above. Since the CASE has an
                        // else branch, the label is always one of the four fixed texts.
                        cpg
                                .
                                TipoNome
                            =
                                reader[
                                    "TipoNome"].ToString()
                                               .Trim();
                        // decimal.Parse on ToString() depends on the current culture, and it
                        // throws on a NULL column because DBNull gives "".
                        cpg
                                .
                                PercNegociacao
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "PercNegociacao"].ToString());
                        // Each numeric column goes through its string form and back. The reader's
                        // value is printed and parsed under the same current culture, so a value
                        // like 12.5 makes the round trip in any culture, whatever its decimal
                        // separator.
                        cpg
                                .
                                PercEntrada
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "PercEntrada"].ToString());
                        // int.Parse accepts only integer text, so the string form of these columns
                        // must carry no decimal separator. Any parse failure is caught below and
                        // wrapped with the read-failure prefix.
                        cpg
                                .
                                NumPrestacoes
                            =
                                int
                                    .
                                    Parse(
                                        reader[
                                            "NumPrestacoes"].ToString());
                        // DiaVencimento is loaded as stored. Consistir holds it to 1 to 31 before
                        // writing, so values written through this class stay within that range.
                        cpg
                                .
                                DiaVencimento
                            =
                                int
                                    .
                                    Parse(
                                        reader[
                                            "DiaVencimento"].ToString());
                        // TaxaCredito follows the same parse path as the percentages above;
                        // Consistir allows it a wider range, up to 9999.
                        cpg
                                .
                                TaxaCredito
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "TaxaCredito"].ToString());
                        // The header XComissao is read back as stored. Incluir writes the literal
                        // 1 into it and Alterar never touches it, so through this class it keeps
                        // its insert-time value.
                        cpg
                                .
                                XComissao
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "XComissao"].ToString());
                        // Status keeps the raw letter, trimmed, which Consistir later checks
                        // against CondicaoPagamento.Statuss.
                        cpg
                                .
                                Status
                            =
                                reader[
                                    "Status"].ToString()
                                            .Trim();
                        // Fields are assigned one at a time. A parse failure partway through
                        // leaves cpg with the fields already set, plus an empty parcel list, when
                        // the exception reaches the caller.
                        cpg
                                .
                                ValorMinimo
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "ValorMinimo"].ToString());
                    }
                }
                // q is reassigned rather than appended to, so the parcel SELECT starts from empty
                // text. The header statement is no longer needed, because its reader is already
                // closed.
                q
                    =
                    "  select ";
                // The parcel code is selected under the alias Codigo, the same name the loop below
                // reads into CodCPG.
                q
                    +=
                    "    CPGParcelas.Codigo as Codigo, ";
                q
                    +=
                    "    CPGParcelas.Parcela as Parcela, ";
                q
                    +=
                    "    case ";
                // FormaContagem passes through a CASE that maps every unknown or NULL value to
                // 'EM'. The parcel object therefore never holds a counting code outside the four
                // listed ones, even if the stored row does.
                q
                    += "      when CPGParcelas.FormaContagem = 'EM' then 'EM' ";
                q
                    += "      when CPGParcelas.FormaContagem = 'IM' then 'IM' ";
                q
                    += "      when CPGParcelas.FormaContagem = 'FM' then 'FM' ";
                q
                    += "      when CPGParcelas.FormaContagem = 'FQ' then 'FQ' ";
                q
                    += "      else 'EM' ";
                q
                    += "    end as FormaContagem, ";
                q
                    += "    case ";
                // The label CASE uses the same conditions as the code CASE above, so each code
                // stays paired with its label. A NULL counting mode gets both 'EM' and 'Dias da
                // Emissão'.
                q
                    += "      when CPGParcelas.FormaContagem = 'EM' then 'Dias da Emissão' ";
                q
                    += "      when CPGParcelas.FormaContagem = 'IM' then 'Dias do Início do Mês' ";
                q
                    += "      when CPGParcelas.FormaContagem = 'FM' then 'Dias Fora do Mês' ";
                q
                    += "      when CPGParcelas.FormaContagem = 'FQ' then 'Dias Fora da Quinzena' ";
                q
                    += "      else 'Dias da Emissão' ";
                q
                    += "    end as FormaContagemNome, ";
                // Dias, Taxa and Variacao are selected without coalesce, so a NULL in any of them
                // reaches the parse calls below as "".
                q
                    +=
                    "    CPGParcelas.Dias as Dias, ";
                q
                    +=
                    "    CPGParcelas.Taxa as Taxa, ";
                q
                    += "    CPGParcelas.Variacao as Variacao, ";
                // A missing fixed date comes back as 1900-01-01, the marker that Alterar turns
                // back into NULL.
                q
                    += "    coalesce(CPGParcelas.DataFixa, '1900-01-01') as DataFixa, ";
                // FlagPaga is selected raw, next to its label CASE; the raw letter is what gets
                // written back when the term is changed.
                q
                    += "    CPGParcelas.FlagPaga as FlagPaga, ";
                q
                    += "    case ";
                // The label is 'Sim' only for 'S'. Any other value, NULL included, is labelled
                // 'Não', while the raw FlagPaga read below keeps whatever was stored, or "" for
                // NULL.
                q
                    += "      when CPGParcelas.FlagPaga = 'S' then 'Sim' ";
                q
                    += "      when CPGParcelas.FlagPaga = 'N' then 'Não' ";
                q
                    += "      else 'Não' ";
                q
                    += "    end as FlagPagaNome, ";
                // Carteira and Especie are selected as plain codes; the loop later resolves each
                // of them into a full object through its own DAL class.
                q
                    +=
                    "    CPGParcelas.Carteira as Carteira, ";
                q
                    +=
                    "    CPGParcelas.Especie as Especie, ";
                // The parcel XComissao is selected here, but the loop below never copies it into
                // the parcel object, so the parcel keeps its constructor value for that field.
                q
                    +=
                    "    CPGParcelas.XComissao as XComissao, ";
                // The unconditional discount is read back as stored. Both write paths force it to
                // 0, so rows written through this class read back as 0.
                q
                    += "    CPGParcelas.DescIncondicional as DescIncondicional, ";
                q
                    += "    CPGParcelas.DiasPermanencia as DiasPermanencia, ";
                q
                    += "    CPGParcelas.TaxaPermanencia as TaxaPermanencia, ";
                q
                    +=
                    "    CPGParcelas.TaxaAdminist as TaxaAdminist, ";
                q
                    += "    CPGParcelas.FormaReajuste as FormaReajuste, ";
                q
                    += "    case ";
                // Unknown or NULL adjustment modes are labelled 'Parcela Não Indexada', while the
                // raw FormaReajuste is kept exactly as stored.
                q
                    += "      when CPGParcelas.FormaReajuste = 'NN' then 'Parcela Não Indexada' ";
                q
                    += "      when CPGParcelas.FormaReajuste = 'SF' then 'Parcela Indexada no Faturamento' ";
                q
                    += "      when CPGParcelas.FormaReajuste = 'SP' then 'Parcela Indexada no Pagamento' ";
                q
                    += "      else 'Parcela Não Indexada' ";
                q
                    += "    end as FormaReajusteNome, ";
                // Indice is selected without coalesce. A NULL index, which Alterar writes for an
                // empty one, becomes "" through ToString in the loop.
                q
                    +=
                    "    CPGParcelas.Indice as Indice, ";
                q
                    +=
                    "    CPGParcelas.PercMulta as PercMulta, ";
                // Bandeira is the last selected column and has no trailing comma, because the FROM
                // clause follows.
                q
                    +=
                    "    CPGParcelas.Bandeira as Bandeira ";
                q += " from CPGParcelas ";
                // The parcel rows are filtered by cpg.Codigo as it stands now, which is the
                // trimmed code from the header row if one was found, or the caller's original
                // value otherwise.
                q += " where CPGParcelas.Codigo = @Codigo ";
                // The parcels are ordered by their stored number, which is zero-padded text, so
                // "002" sorts before "010".
                q
                    += " order by CPGParcelas.Parcela ";
                command
                        .
                        CommandText
                    =
                    q;
                // The header's @Codigo is still attached to the command, so the list is cleared
                // before the parcel query binds its own value.
                command
                    .
                    Parameters
                    .
                    Clear(
                        );

                // The parameter is rebuilt rather than reused, because the first @Codigo carried
                // the caller's untrimmed input while this one carries the trimmed code from the
                // header row.
                command
                    .
                    Parameters
                    .
                    Add(
                        new
                            SqlParameter(
                                "@Codigo",
                                    cpg
                                        .
                                        Codigo));
                // The parcel reader runs on the same command and connection as the header read.
                // The lookups made for each row use their own calls and do not touch this command.
                using (SqlDataReader
                       reader =
                           command
                               .
                               ExecuteReader(
                                   ))

                {
                    // Clearing right before filling makes the list hold exactly the rows of this
                    // query, in query order, so ParcelaInt below matches list positions 1..n.
                    cpg
                        .
                        Parcelas
                        .
                        Clear(
                            );
                    // ParcelaInt is renumbered 1..n in that order, independent of gaps in the
                    // stored numbers, e.g. stored 001, 003, 007 give 1, 2, 3.
                    int i = 0;
                    // Each row of this loop is one stored parcel; a term without parcels gives no
                    // row, and its list stays empty.
                    while (reader
                           .
                           Read(
                               )
                           )
                    {
                        // Each row gets a fresh parcel object, so no field leaks from the previous
                        // row. The code assumes the constructor provides Especie and Carteira
                        // objects, because their Codigo is assigned below without any null check.
                        CondicaoPagamentoParcela
                            cpgp =
                                new
                                    CondicaoPagamentoParcela(
                                        );
                        // CodCPG repeats the term code on every parcel, so a parcel taken out of
                        // the list still knows which term it belongs to.
                        cpgp
                                .
                                CodCPG
                            =
                                reader[
                                    "Codigo"].ToString()
                                             .Trim();
                        // Parcela keeps the stored text, normally three zero-padded digits such as
                        // "007". ParcelaInt, set next, is only the row position.
                        cpgp
                                .
                                Parcela
                            =
                                reader[
                                    "Parcela"].ToString()
                                              .Trim();
                        // renumera
                        i++;
                        // With stored parcels "001", "005" and "009", ParcelaInt comes out as 1, 2
                        // and 3 in turn.
                        cpgp
                                .
                                ParcelaInt
                            =
                                i;
                        // FormaContagem is always one of EM, IM, FM or FQ here, because of the
                        // CASE with its 'EM' default in the query.
                        cpgp
                                .
                                FormaContagem
                            =
                                reader[
                                    "FormaContagem"].ToString()
                                                    .Trim();
                        cpgp
                                .
                                FormaContagemNome
                            =
                                reader[
                                    "FormaContagemNome"].ToString()
                                                        .Trim();
                        // Dias must parse as an integer; Consistir holds it to 0 through 10000
                        // before any write.
                        cpgp
                                .
                                Dias
                            =
                                int
                                    .
                                    Parse(
                                        reader[
                                            "Dias"].ToString());
                        // Taxa is this parcel's share of the total. For a 'P' term, Consistir
                        // requires these shares to add up to exactly 100 across all parcels.
                        cpgp
                                .
                                Taxa
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "Taxa"].ToString());
                        cpgp
                                .
                                DescIncondicional
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "DescIncondicional"].ToString());
                        // Variacao is parsed from text like the other decimals; Consistir allows
                        // it from -100 to +100.
                        cpgp
                                .
                                Variacao
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "Variacao"].ToString());
                        // DiasPermanencia is parsed as an integer and is checked by Consistir
                        // against the range 0 to 1000.
                        cpgp
                                .
                                DiasPermanencia
                            =
                                int
                                    .
                                    Parse(
                                        reader[
                                            "DiasPermanencia"].ToString());
                        // The TaxaPermanencia column is read into PercJuros. Insert and update
                        // write PercJuros back to the same column.
                        cpgp
                                .
                                PercJuros
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "TaxaPermanencia"].ToString());
                        // TaxaAdminist and PercMulta are percentages that Consistir caps at 100.
                        cpgp
                                .
                                TaxaAdminist
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "TaxaAdminist"].ToString());
                        // FormaReajuste keeps the raw stored code, which Consistir checks against
                        // CondicaoPagamentoParcela.FormasReajustes.
                        cpgp
                                .
                                FormaReajuste
                            =
                                reader[
                                    "FormaReajuste"].ToString()
                                                    .Trim();
                        cpgp
                                .
                                FormaReajusteNome
                            =
                                reader[
                                    "FormaReajusteNome"].ToString()
                                                        .Trim();
                        // An index stored as NULL arrives here as "", matching the empty value
                        // that Alterar turns into NULL on write.
                        cpgp
                                .
                                Indice
                            =
                                reader[
                                    "Indice"].ToString()
                                            .Trim();
                        // PercMulta is selected without coalesce, so a NULL would make this
                        // decimal.Parse throw and abort the read into the catch below.
                        cpgp
                                .
                                PercMulta
                            =
                                decimal
                                    .
                                    Parse(
                                        reader[
                                            "PercMulta"].ToString());
                        // DataFixa arrives already coalesced to 1900-01-01 when NULL, so
                        // DateTime.Parse always receives a date string. It parses under the
                        // current culture, the same culture the value was printed in.
                        cpgp
                                .
                                DataFixa
                            =
                                DateTime
                                    .
                                    Parse(
                                        reader[
                                            "DataFixa"].ToString());
                        // FlagPaga is stored raw, so the parcel keeps the exact letter that
                        // Consistir checks against CondicaoPagamentoParcela.FlagPagas.
                        cpgp
                                .
                                FlagPaga
                            =
                                reader[
                                    "FlagPaga"].ToString()
                                             .Trim();
                        cpgp
                                .
                                FlagPagaNome
                            =
                                reader[
                                    "FlagPagaNome"].ToString()
                                                 .Trim();
                        // Bandeira has no NULL handling in the query, so a NULL column simply
                        // becomes "" here, which the blank-allowing check in Consistir accepts.
                        cpgp
                                .
                                Bandeira
                            =
                                reader[
                                    "Bandeira"].ToString()
                                             .Trim();

                        // Only the code is set on the Especie object before EspecieDAL.Ler
                        // receives it, so that call works from the trimmed code of this row.
                        cpgp
                                .
                                Especie
                                .
                                Codigo
                            =
                                reader[
                                    "Especie"].ToString()
                                            .Trim();
                        // Each parcel reads its payment type and wallet with extra queries on
                        // other connections, so a term with n parcels costs 2n more round trips.
                        EspecieDAL
                            .Ler(
                                cpgp
                                .
                                Especie);

                        // The wallet code is set the same way, and CarteiraDAL.Ler then receives
                        // the object carrying just that code.
                        cpgp
                                .
                                Carteira
                                .
                                Codigo
                            =
                                reader[
                                    "Carteira"].ToString()
                                                    .Trim();
                        // The wallet is resolved after the payment type, each through its own DAL
                        // call keyed by the trimmed code from this row.
                        CarteiraDAL
                            .Ler(
                                cpgp
                                .
                                Carteira);
                        // A parcel is appended only after both of its lookups succeed. An
                        // exception in either one aborts the whole read, and the parcels added so
                        // far stay on cpg.
                        cpg
                            .
                            Parcelas
                            .
                            Add(
                                cpgp);
                    }
                }
                // This is decided by the header query only. A missing term with leftover parcel
                // rows would still report "Não existe" but would have parcels filled in.
                if (flagExiste == false)
                {
                    // The message includes cpg.Codigo, which here is still the caller's untrimmed
                    // value, because no header row overwrote it.
                    m = "Não existe. " + cpg.Codigo;
                }
            }
            catch (System.Exception ex)
            {
                // The original exception is kept only as text, so its type and stack are lost to
                // the caller.
                throw
                    new
                        System
                            .
                            Exception(
                                "CPGDAL - Falha na leitura de condição de pagamento. \n" + ex.Message);
            }
            // The method returns only after the catch, so its only normal outcomes are "" or the
            // not-found text; every failure leaves as an exception instead.
            return
                m;
        }
        #endregion

        #region Métodos de Existe
        // existe
        public static bool
            Existe(
                string
                    codigo)
        {
            // The result starts true, so only a count of exactly zero reports absence.
            bool
                m =
                    true;

            // Existe opens a fresh connection on each call, so when Incluir, Alterar or Excluir
            // call it, the check does not join their later transaction.
            using (SqlConnection
                   q =
                       new
                            SqlConnection(
                                RegraNegocio
                                    .
                                    Conexao))
            {

                // The connection is opened outside the try block, so a failure to open is not
                // wrapped with the CPGDAL prefix and reaches the caller as the original exception.
                q.Open();
                SqlCommand
                    s =
                        q
                            .
                            CreateCommand(
                                );
                // CreateCommand already sets this connection; the explicit assignment changes
                // nothing.
                s.Connection
                    =
                    q;

                try
                {
                    // count(*) always returns one row, so ExecuteScalar yields a number even when
                    // no term matches: 0 for a missing code.
                    s
                            .
                            CommandText
                        =
                        "select count(*) from CPG where Codigo = @Codigo ";
                    s
                        .
                        Parameters
                        .
                        Clear(
                            );

                    // The code is bound as a parameter exactly as it was passed in.
                    s
                        .
                        Parameters
                        .
                        Add(
                            new
                                SqlParameter(
                                    "@Codigo",
                                        codigo));

                    // count(*) returns int on SQL Server, so this unboxing cast matches it.
                    var
                        x =
                            (int)
                            s
                                .
                                ExecuteScalar(
                                    );

                    // A count greater than one is treated the same as a count of one: the term
                    // exists.
                    if (x == 0)
                    {
                        m = false;
                    }
                }
                catch (System.Exception ex)
                {
                    // Only failures of the query itself are wrapped here; the result is decided
                    // entirely by the count.
                    throw
                        new
                            System
                                .
                                Exception(
                                    "CPGDAL - Falha em ver se existe de condição de pagamento. \n" + ex.Message);
                }
                // Returning inside the using block still disposes the connection, so the caller
                // gets a plain bool and no open resources.
                return
                    m;
            }
        }
        #endregion

        #region Métodos de Incluir
        // incluir
        public static string
            Incluir(
                CondicaoPagamento
                    cpg)
        {
            // The validation runs before the existence check and before any connection is opened,
            // so invalid input never touches the database.
            string
                x =
                    Consistir(
                        cpg);
            // A non-empty validation text aborts the insert through an exception. The text is
            // passed on after the prefix, so the caller can show every problem found by Consistir
            // at once.
            if (!x
                    .
                    Equals(
                        ""))
                throw
                    new
                        System
                            .
                            Exception(
                                "CPGDAL - Erros detectados.\n" + x);



            // The existence check runs on its own connection, outside the insert transaction. A
            // term created in between is not caught here and would fail on the insert itself.
            if (Existe(
                    cpg
                        .
                        Codigo))
            {
                // A duplicate code is rejected before any write, so a second Incluir with the same
                // code changes nothing and leaves no log entry.
                throw
                    new
                        System
                            .
                            Exception(
                                "CPGDAL - Já existe a condição.");
            }

            // Header and parcels share one connection and one transaction, so they are stored
            // together or not at all.
            using (SqlConnection
                   y =
                       new
                            SqlConnection(
                                RegraNegocio
                                    .
                                    Conexao))
            {
                // The connection opens only after validation and the existence check have passed,
                // so rejected input never holds a connection while it waits.
                y.Open();
                // BeginTransaction without arguments uses read committed, so other sessions under
                // that level do not see these rows until Commit.
                using (SqlTransaction
                       transaction =
                           y.BeginTransaction(

                   ))
                {
                    using (SqlCommand
                           command =
                               y.CreateCommand(

                       ))
                    {
                        // Every command on a connection with an open transaction must carry that
                        // transaction, or SqlClient refuses to execute it.
                        command.Transaction
                            =
                            transaction;

                        try
                        {
                            string
                                q =
                                    "";
                            // The column list names eleven columns, but only ten parameters are
                            // bound below, because the XComissao position in VALUES is filled by a
                            // literal.
                            q += " insert into CPG ( ";
                            q
                                += " Codigo, ";
                            q
                                += " Nome, ";
                            q
                                += " Tipo, ";
                            q
                                += " PercNegociacao, ";
                            q
                                += " PercEntrada, ";
                            q
                                += " NumPrestacoes, ";
                            q
                                += " DiaVencimento, ";
                            q
                                += " TaxaCredito, ";
                            q
                                += " XComissao, ";
                            q
                                += " Status,  ";
                            q
                                +=
                                " ValorMinimo ";
                            q
                                += " ) Values ( ";
                            // Placeholders must match the column list position by position. SQL
                            // Server binds parameters by name, so the order of the Add calls below
                            // does not matter, but the order inside VALUES does.
                            q += " @Codigo, ";
                            q
                                += " @Nome, ";
                            q
                                += " @Tipo, ";
                            q
                                += " @PercNegociacao, ";
                            q
                                += " @PercEntrada, ";
                            q
                                += " @NumPrestacoes, ";
                            q
                                += " @DiaVencimento, ";
                            q
                                += " @TaxaCredito, ";
                            // The header commission multiplier is always inserted as the literal
                            // '1', never from cpg.XComissao.
                            q
                                += " '1', ";
                            q
                                += " @Status, ";
                            q
                                +=
                                " @ValorMinimo ";
                            q += " ) ";
                            // The command text is set once for the header; the parcel loop later
                            // replaces it on the same command.
                            command
                                    .
                                    CommandText
                                =
                                q;
                            // The command is new, so its parameter list starts empty; the clear
                            // only keeps this step independent of what came before.
                            command
                                .
                                Parameters
                                .
                                Clear(
                                    );

                            // The header code is stored exactly as given. Consistir checked a
                            // trimmed copy of it against 1 to 6 digits or uppercase letters.
                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@Codigo",
                                                cpg
                                                    .
                                                    Codigo));

                            // Nome is sent untrimmed. Consistir checked it through
                            // Util.ConsistirAlfa with a limit argument of 40.
                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@Nome",
                                                cpg
                                                    .
                                                    Nome));

                            // Tipo is sent raw; Consistir has already matched it against
                            // CondicaoPagamento.Tipos.
                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@Tipo",
                                                cpg
                                                    .
                                                    Tipo));

                            // Percentages go in as decimal parameters, so no culture-dependent
                            // formatting touches them on the way in, unlike the ToString and Parse
                            // path used when reading.
                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@PercNegociacao",
                                                cpg
                                                    .
                                                    PercNegociacao));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@PercEntrada",
                                                cpg
                                                    .
                                                    PercEntrada));

                            // NumPrestacoes and DiaVencimento go in as integers, already held to
                            // 0–9999 and 1–31 by Consistir.
                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@NumPrestacoes",
                                                cpg
                                                    .
                                                    NumPrestacoes));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@DiaVencimento",
                                                cpg
                                                    .
                                                    DiaVencimento));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@TaxaCredito",
                                                cpg
                                                    .
                                                    TaxaCredito));

                            // Status is sent raw; it was matched against CondicaoPagamento.Statuss
                            // before this method opened its connection.
                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@Status",
                                                cpg
                                                    .
                                                    Status));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@ValorMinimo",
                                                cpg
                                                    .
                                                    ValorMinimo));

                            // The header row is written before any parcel, so the term row is
                            // already in place when its parcels are stored under the same code.
                            command
                                .
                                ExecuteNonQuery(
                                    );
                            // Parcels are inserted in list order inside the same transaction as
                            // the header. If any parcel fails, the whole inclusion rolls back when
                            // the transaction is disposed without commit.
                            for (int i = 0;
                                 i <
                                 cpg
                                 .
                                 Parcelas
                                 .
                                 Count;
                                 i++)
                            {
                                // q is reset for each parcel. The statement text is the same on
                                // every pass; only the parameter values change.
                                q
                                    =
                                    "";
                                // The parcel insert names nineteen columns and nineteen
                                // placeholders, one parameter per column, all bound below for the
                                // current index i.
                                q
                                    +=
                                    " insert into CPGParcelas ( ";
                                q
                                    += " Codigo, ";
                                q
                                    += " Parcela, ";
                                q
                                    += " FormaContagem, ";
                                q
                                    += " Dias, ";
                                q
                                    += " Taxa, ";
                                q
                                    += " Variacao, ";
                                q
                                    += " DataFixa, ";
                                q
                                    += " FlagPaga, ";
                                q
                                    += " Carteira, ";
                                q
                                    += " Especie, ";
                                q
                                    += " XComissao, ";
                                q
                                    += " DescIncondicional, ";
                                q
                                    += " DiasPermanencia, ";
                                q
                                    += " TaxaPermanencia, ";
                                q
                                    += " TaxaAdminist, ";
                                q
                                    += " FormaReajuste, ";
                                q
                                    +=
                                    " Indice, ";
                                q
                                    += " PercMulta, ";
                                q
                                    +=
                                    " Bandeira ";
                                // The VALUES list mirrors the column list in order; adding a
                                // column means adding it in both places and binding a parameter of
                                // the same name.
                                q
                                    +=
                                    " ) values ( ";
                                q
                                    +=
                                    " @Codigo, ";
                                q
                                    += " @Parcela, ";
                                q
                                    += " @FormaContagem, ";
                                q
                                    += " @Dias, ";
                                q
                                    += " @Taxa, ";
                                q
                                    += " @Variacao, ";
                                q
                                    += " @DataFixa, ";
                                q
                                    += " @FlagPaga, ";
                                q
                                    +=
                                    " @Carteira,  ";
                                q
                                    +=
                                    " @Especie,  ";
                                q
                                    += " @XComissao, ";
                                q
                                    += " @DescIncondicional, ";
                                q
                                    += " @DiasPermanencia, ";
                                q
                                    += " @TaxaPermanencia, ";
                                q
                                    += " @TaxaAdminist, ";
                                q
                                    += " @FormaReajuste, ";
                                q
                                    += " @Indice, ";
                                q
                                    += " @PercMulta, ";
                                q
                                    += " @Bandeira ";
                                q
                                    += " ) ";
                                // Before binding, the commission multiplier and
                                // unconditional discount are overwritten on the caller's own
                                // parcel objects. Whatever the form held for these two is
                                // neither stored nor kept in memory.
                                cpg
                                    .
                                    Parcelas[i].XComissao = 1;
                                cpg
                                    .
                                    Parcelas[i].DescIncondicional = 0;
                                // The text is set after the two object fields were overwritten and
                                // before any binding, so the forced values of 1 and 0 are the ones
                                // sent.
                                command.CommandText
                                    =
                                    q;
                                // Clearing is needed here, because the same command already ran
                                // the header insert and any earlier parcels; leftover parameters
                                // would clash with these names.
                                command
                                    .
                                    Parameters
                                    .
                                    Clear(
                                        );

                                // @Codigo comes from the header, not from the parcel's CodCPG, so
                                // every parcel is stored under the term being inserted, whatever
                                // CodCPG held.
                                command
                                    .
                                    Parameters
                                    .
                                    Add(new
                                            SqlParameter(
                                                "@Codigo",
                                                    cpg.Codigo));
                                // The parsed number is used only to format the stored value.
                                int parcinteiro = 0;
                                try
                                {
                                    // int.Parse accepts surrounding spaces, so " 7 " becomes 7,
                                    // but a blank or non-numeric number such as "1a" throws here.
                                    parcinteiro = int.Parse(cpg.Parcelas[i].Parcela);
                                }
                                catch (System.Exception ex)
                                {
                                    // The inner exception survives only as text. The outer catch
                                    // wraps this message again, so the caller sees both prefixes,
                                    // one inside the other.
                                    throw
                                        new System
                                                .
                                                Exception(
                                                    "CPGDAL - falha ao converter número da parcela." +
                                                    cpg
                                                        .
                                                        Parcelas[i].Parcela + " \n" + ex.Message);
                                }

                                // The parcel number is stored zero-padded to three digits, e.g.
                                // "7" becomes "007" and "12" becomes "012". A value over 999 keeps
                                // all its digits, e.g. 1234 gives "1234". A non-numeric entry
                                // fails int.Parse and aborts the whole insert.
                                command
                                    .
                                    Parameters
                                    .
                                    Add(
                                        new
                                            SqlParameter(
                                                "@Parcela",
                                                    parcinteiro.ToString(
                                                            "000")));
                                // FormaContagem is sent raw; Consistir already checked it against
                                // CondicaoPagamentoParcela.FormasContagens through
                                // Util.ConsistirFaixa.
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@FormaContagem",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    FormaContagem));
                                // Dias, Taxa and Variacao are typed from their .NET values, so no
                                // text conversion happens here. Their ranges were checked by
                                // Consistir before the transaction began.
                                command
                                    .
                                    Parameters
                                    .
                                    Add(
                                        new
                                            SqlParameter(
                                                "@Dias",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        Dias));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@Taxa",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    Taxa));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@Variacao",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    Variacao));
                                // The fixed date goes through Util.GetDBNull, while Alterar
                                // compares it with 1900-01-01. Both paths must map "no date" to
                                // NULL in the same way.
                                command
                                    .
                                    Parameters
                                    .
                                    Add(
                                        new
                                            SqlParameter(
                                                "@DataFixa",
                                                    Util
                                                        .
                                                        GetDBNull(cpg.Parcelas[i]
                                                            .
                                                            DataFixa)));
                                // FlagPaga is sent raw; it was checked against
                                // CondicaoPagamentoParcela.FlagPagas before the connection was
                                // opened.
                                command
                                    .
                                    Parameters
                                    .
                                    Add(
                                        new
                                            SqlParameter(
                                                "@FlagPaga",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        FlagPaga));
                                // Only the codes of the wallet and the payment type are stored;
                                // none of the other fields of those objects reach this table.
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@Carteira",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    Carteira.Codigo));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@Especie",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    Especie.Codigo));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@XComissao",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    XComissao));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@DescIncondicional",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    DescIncondicional));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@DiasPermanencia",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    DiasPermanencia));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@TaxaPermanencia",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    PercJuros));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@TaxaAdminist",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    TaxaAdminist));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@FormaReajuste",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    FormaReajuste));
                                // Indice passes through Util.GetDBNull, while Alterar turns an
                                // empty Indice into DBNull.Value itself. A change in either place
                                // must keep the two paths in step.
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@Indice",
                                                Util.GetDBNull(cpg.Parcelas[i]
                                                    .
                                                    Indice)));
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@PercMulta",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    PercMulta));
                                // Bandeira is sent as given. Consistir held it to the
                                // blank-allowing check with a limit argument of 18.
                                command.Parameters.Add(
                                    new
                                        SqlParameter(
                                            "@Bandeira",
                                                cpg.Parcelas[
                                                        i]
                                                    .
                                                    Bandeira));
                                // Each parcel executes as soon as it is bound. A failure on a
                                // later parcel leaves the earlier ones uncommitted in the
                                // transaction, and the exception then abandons them all.
                                command.ExecuteNonQuery(
                                    );
                            }
                            // The log entry is written after commit, through its own call. If
                            // logging throws, the term and its parcels stay stored, but the caller
                            // still gets the failure message.
                            transaction.
                                Commit(
                                    );
                            // The log call passes the table name 'CPG', the code and the operation
                            // 'INCL'. ListaAPartirLogg, ListaPdv and ListaAPartir later find
                            // changes by these same table and operation values.
                            LoggDAL.Incluir(
                                "CPG",
                                cpg
                                    .
                                    Codigo,
                                "INCL",
                                "");
                        }
                        catch (System
                                   .
                                   Exception
                                       ex)
                        {
                            // The rethrow happens inside the transaction's using block, so the
                            // transaction is disposed while the exception leaves, after the
                            // parcels were either committed or abandoned.
                            throw
                                new
                                    System
                                        .
                                        Exception(
                                            "CPGDAL - Falha na inclusão de condição de pagamento. \n" + ex.Message);
                        }
                        // Success returns "", and every failure throws, so the returned value
                        // never carries an error message.
                        return
                            "";
                    }
                }
            }
        }
        #endregion

        #region Métodos de Alterar
        // alterar
        public static string
            Alterar(
                CondicaoPagamento
                    cpg)
        {
            // Validation runs before the existence check, so changing a missing term with invalid
            // data reports the data errors first, not the absence.
            string
                x =
                    Consistir(
                        cpg);
            if (!x
                    .
                    Equals(
                        ""))
                throw
                    new
                        System
                            .
                            Exception(
                                "CPGDAL - Erros detectados.\n" + x);
            // The existence check runs on its own connection before the transaction opens, so its
            // answer is not held by the writes that follow.
            if (Existe(
                    cpg
                        .
                        Codigo) ==
                false)
            {
                throw
                    new
                        System
                            .
                            Exception(
                                "CPGDAL - Não existe a condição.");
            }
            string
                q =
                    "";

            using (SqlConnection
                   y =
                       new
                            SqlConnection(
                                RegraNegocio
                                    .
                                    Conexao))
            {
                // The connection opens only after validation and the existence check succeed.
                y.Open();
                using (SqlTransaction
                       transaction =
                           y.BeginTransaction(

                   ))
                {
                    // One command runs the header update, the parcel delete and every re-insert,
                    // all inside the same transaction.
                    using (SqlCommand
                           command =
                               y.CreateCommand(

                       ))
                    {
                        command.Transaction
                            =
                            transaction;

                        try
                        {
                            // s holds each SQL statement in turn: first the header update, then
                            // one parcel insert per kept parcel.
                            string
                                s =
                                    "";
                            // alterar
                            s += " update CPG  set ";
                            s
                                +=
                                " Nome = @Nome, ";
                            s
                                +=
                                " Tipo = @Tipo, ";
                            s
                                +=
                                " PercNegociacao = @PercNegociacao, ";
                            s
                                +=
                                " PercEntrada = @PercEntrada, ";
                            s
                                +=
                                " NumPrestacoes = @NumPrestacoes, ";
                            s
                                +=
                                " DiaVencimento = @DiaVencimento, ";
                            s
                                +=
                                " TaxaCredito = @TaxaCredito, ";
                            // The update leaves XComissao alone, so the header multiplier keeps
                            // whatever value was inserted.
                            s
                                +=
                                " Status = @Status, ";
                            s
                                +=
                                " ValorMinimo = @ValorMinimo ";
                            // Codigo appears only in the WHERE clause, so Alterar cannot change
                            // the key itself; changing a code means Excluir followed by Incluir.
                            s
                                +=
                                " where Codigo = @Codigo ";
                            command.CommandText
                                =
                                s;
                            command
                                .
                                Parameters
                                .
                                Clear(
                                    );
                            // @Codigo is added first, but SQL Server binds by name, so its
                            // position in the collection has no effect.
                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@Codigo",
                                                cpg
                                                    .
                                                    Codigo));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@Nome",
                                                cpg
                                                    .
                                                    Nome));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@Tipo",
                                                cpg
                                                    .
                                                    Tipo));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@PercNegociacao",
                                                cpg
                                                    .
                                                    PercNegociacao));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@PercEntrada",
                                                cpg
                                                    .
                                                    PercEntrada));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@NumPrestacoes",
                                                cpg
                                                    .
                                                    NumPrestacoes));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@DiaVencimento",
                                                cpg
                                                    .
                                                    DiaVencimento));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@TaxaCredito",
                                                cpg
                                                    .
                                                    TaxaCredito));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@Status",
                                                cpg
                                                    .
                                                    Status));

                            command
                                .
                                Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@ValorMinimo",
                                                cpg
                                                    .
                                                    ValorMinimo));
                            // The affected-row count is not examined, so the parcel rewrite that
                            // follows runs regardless of how many header rows the update touched.
                            command
                                .
                                ExecuteNonQuery(
                                    );
                            // eliminar a parcela
                            command.Parameters
                                .Clear(
                                    );
                            // All parcels are deleted and re-inserted rather than matched. After a
                            // change, the stored parcels are exactly the ones in cpg.Parcelas that
                            // are not blank.
                            command.CommandText
                                =
                                " delete from CPGParcelas " +
                                " where CPGParcelas.Codigo = @Codex ";
                            // The delete uses its own parameter name, @Codex, so it cannot be
                            // confused with the header's @Codigo.
                            command.Parameters
                                .
                                Add(
                                    new
                                        SqlParameter(
                                            "@Codex",
                                                cpg
                                                    .
                                                    Codigo));
                            // Deleting every parcel inside the transaction means that a failure in
                            // any re-insert rolls the delete back too, so the old parcels survive
                            // a failed change.
                            command
                                .
                                ExecuteNonQuery(
                                    );
                            // After the delete, the parameter list is emptied so the first parcel
                            // insert starts with no leftovers.
                            command.Parameters
                                .Clear(
                                    );

                            for (int i = 0;
                                 i <
                                 cpg
                                 .
                                 Parcelas
                                 .
                                 Count;
                                 i++)
                            {
                                // A parcel with an empty number is skipped here, so blank grid
                                // rows are dropped on a change. Incluir has no such skip, so the
                                // same row there fails int.Parse.
                                if (cpg
                                        .
                                        Parcelas[i]
                                        .
                                        Parcela
                                        .
                                        Equals(
                                            "") ==
                                    false)
                                {
                                    // The insert text is rebuilt for each kept parcel. The code
                                    // placeholder here is @Codalt, where Incluir uses @Codigo.
                                    s
                                        =
                                        "";
                                    s
                                        +=
                                        " insert into CPGParcelas ( ";
                                    s
                                        +=
                                        " Codigo,  ";
                                    s
                                        +=
                                        " Parcela, ";
                                    s
                                        +=
                                        " FormaContagem, ";
                                    s
                                        +=
                                        " Dias, ";
                                    s
                                        +=
                                        " Taxa, ";
                                    s
                                        +=
                                        " Variacao, ";
                                    s
                                        +=
                                        " DataFixa, ";
                                    s
                                        += " FlagPaga, ";
                                    s
                                        +=
                                        " Carteira, ";
                                    s
                                        +=
                                        " Especie,  ";

                                    s
                                        += " XComissao, ";
                                    s
                                        +=
                                        " DescIncondicional, ";
                                    s
                                        +=
                                        " DiasPermanencia,  ";
                                    s
                                        +=
                                        " TaxaPermanencia,  ";
                                    s
                                        +=
                                        " TaxaAdminist,  ";
                                    s
                                        += " FormaReajuste, ";
                                    s
                                        += " Indice, ";
                                    s
                                        += " PercMulta, ";
                                    s
                                        +=
                                        " Bandeira ";
                                    s
                                        +=
                                        " ) values ( ";
                                    // The placeholders line up with the column list above. Incluir
                                    // and Alterar insert the same nineteen columns in the same
                                    // order, so both paths store parcels alike.
                                    s
                                        +=
                                        " @Codalt, ";
                                    s
                                        +=
                                        " @Parcela, ";
                                    s
                                        +=
                                        " @FormaContagem, ";
                                    s
                                        +=
                                        " @Dias, ";
                                    s
                                        +=
                                        " @Taxa, ";
                                    s
                                        +=
                                        " @Variacao,  ";
                                    s
                                        +=
                                        " @DataFixa, ";
                                    s
                                        += " @FlagPaga, ";
                                    s
                                        += " @Carteira, ";
                                    s
                                        += " @Especie, ";

                                    s
                                        +=
                                        " @XComissao, ";
                                    s
                                        +=
                                        " @DescIncondicional,  ";
                                    s
                                        +=
                                        " @DiasPermanencia, ";
                                    s
                                        +=
                                        " @TaxaPermanencia, ";
                                    s
                                        +=
                                        " @TaxaAdminist, ";
                                    s
                                        +=
                                        " @FormaReajuste, ";
                                    s
                                        +=
                                        " @Indice, ";
                                    s
                                        += " @PercMulta, ";
                                    s
                                        +=
                                        " @Bandeira ";
                                    s
                                        += " ) ";
                                    // As in Incluir, the commission multiplier and discount
                                    // on the caller's parcel objects are overwritten before
                                    // binding.
                                    cpg
                                        .Parcelas[i].XComissao = 1;
                                    cpg
                                        .Parcelas[i].DescIncondicional = 0;
                                    q
                                        =
                                        cpg.Parcelas[i].Parcela + " " + cpg.Parcelas[i].FormaContagem + " " + i.ToString();
                                    // The text is set for every parcel, because the same command
                                    // ran the delete just before the first one.
                                    command.CommandText
                                        =
                                        s;
                                    // Parameters are cleared both before binding and after
                                    // executing, so each insert starts with exactly its own
                                    // nineteen values.
                                    command.Parameters.Clear(
                                        );
                                    int parcinteiro = 0;
                                    try
                                    {
                                        // Blank numbers were filtered out above, so a failure here
                                        // means text int.Parse cannot read, such as "A".
                                        parcinteiro = int.Parse(cpg.Parcelas[i].Parcela);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new System
                                                .
                                                Exception(
                                                    "CPGDAL - falha ao converter número da parcela." +
                                                    cpg
                                                        .
                                                        Parcelas[i]
                                                        .
                                                        Parcela + " \n" + ex.Message);
                                    }

                                    // Zero-padding to three digits makes the stored text order
                                    // match numeric order up to 999, which the text ordering of
                                    // parcels in Ler and ListaAPartir relies on.
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@Parcela",
                                                    parcinteiro.ToString(
                                                            "000")));
                                    // The stored parcels always take the header code, whatever
                                    // each parcel's CodCPG holds.
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@Codalt",
                                                    cpg
                                                        .
                                                        Codigo));

                                    // FormaContagem is sent raw, exactly as Consistir checked it.
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@FormaContagem",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        FormaContagem));
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@Dias",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        Dias));
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@Taxa",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        Taxa));
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@Variacao",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        Variacao));

                                    // A date whose text form is 01/01/1900 is stored as NULL. This
                                    // is the reverse of the coalesce to '1900-01-01' used when
                                    // reading, so the 1900 date works as the "no fixed date"
                                    // marker.
                                    if (cpg
                                            .
                                            Parcelas[i]
                                            .
                                            DataFixa
                                            .
                                            ToString(
                                                "dd/MM/yyyy") ==
                                        "01/01/1900")
                                    {
                                        command.Parameters
                                            .Add(
                                                new
                                                    SqlParameter(
                                                        "@DataFixa",
                                                            DBNull.Value));
                                    }
                                    else
                                    {
                                        // Any other date is sent as a DateTime parameter. The test
                                        // compares formatted text with no time, so 1900-01-01 with
                                        // a time part also counts as no date.
                                        command.Parameters
                                            .Add(
                                                new
                                                    SqlParameter(
                                                        "@DataFixa",
                                                            cpg.Parcelas[i]
                                                                .
                                                                DataFixa));
                                    }

                                    // FlagPaga is sent raw; it was checked against
                                    // CondicaoPagamentoParcela.FlagPagas before the transaction
                                    // opened.
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@FlagPaga",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        FlagPaga));
                                    // Only the wallet and payment-type codes are stored, as in
                                    // Incluir.
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@Carteira",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        Carteira.Codigo));
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@Especie",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        Especie.Codigo));

                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@XComissao",
                                                    cpg
                                                        .
                                                        Parcelas[
                                                            i]
                                                        .
                                                        XComissao));
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@DescIncondicional",
                                                    cpg
                                                        .
                                                        Parcelas[
                                                            i]
                                                        .
                                                        DescIncondicional));
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@DiasPermanencia",
                                                    cpg
                                                        .
                                                        Parcelas[
                                                            i]
                                                        .
                                                        DiasPermanencia));
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@TaxaPermanencia",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        PercJuros));
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@TaxaAdminist",
                                                    cpg
                                                        .
                                                        Parcelas[
                                                            i]
                                                        .
                                                        TaxaAdminist));
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@FormaReajuste",
                                                    cpg
                                                        .
                                                        Parcelas[
                                                            i]
                                                        .
                                                        FormaReajuste));
                                    // An empty index is stored as NULL rather than as an empty
                                    // string. Reads turn NULL back into "".
                                    if (cpg
                                            .
                                            Parcelas[i]
                                            .
                                            Indice
                                            .
                                            Equals(
                                                "") ==
                                        true)
                                    {
                                        command.Parameters
                                            .Add(
                                                new
                                                    SqlParameter(
                                                        "@Indice",
                                                            DBNull.Value));
                                    }
                                    else
                                    {
                                        // A non-empty index is sent as text; Consistir checked it
                                        // through Util.ConsistirAlfaBranco with a limit argument
                                        // of 16.
                                        command.Parameters
                                            .Add(
                                                new
                                                    SqlParameter(
                                                        "@Indice",
                                                            cpg.Parcelas[i]
                                                                .
                                                                Indice));
                                    }

                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@PercMulta",
                                                    cpg
                                                        .
                                                        Parcelas[
                                                            i]
                                                        .
                                                        PercMulta));
                                    // Bandeira is the last parameter bound before the insert runs.
                                    command.Parameters.Add(
                                        new
                                            SqlParameter(
                                                "@Bandeira",
                                                    cpg.Parcelas[
                                                            i]
                                                        .
                                                        Bandeira));
                                    // Each kept parcel is inserted at once. A failure stops the
                                    // loop, and the exception leaves the transaction uncommitted,
                                    // delete included.
                                    command
                                        .
                                        ExecuteNonQuery(
                                            );
                                    // Clearing after each execution means a blank parcel skipped
                                    // on the next pass leaves nothing behind either.
                                    command.Parameters
                                        .Clear(
                                            );
                                }
                            }
                            // Commit covers the header update, the delete and every re-insert
                            // together, so a reader never sees the term with half of its new
                            // parcels.
                            transaction.
                                Commit(
                                    );
                            // As in Incluir, the 'ALTE' log entry is written only after commit.
                            LoggDAL.Incluir(
                                "CPG",
                                cpg
                                    .
                                    Codigo,
                                "ALTE",
                                "");
                        }
                        catch (System
                                   .
                                   Exception
                                       ex)
                        {
                            // Only the message text is kept. If the failure came before Commit,
                            // the transaction is disposed uncommitted as this exception leaves the
                            // using blocks.
                            throw
                                new
                                    System
                                        .
                                        Exception(
                                            "CPGDAL - Falha na alteração de condição de pagamento. \n" + ex.Message);
                        }
                        // x is empty here, since any validation text made the method throw above.
                        // Success therefore returns "".
                        return
                            x;
                    }
                }
            }
        }
        #endregion

        #region Métodos de Excluir
        //excluir
        public static string
            Excluir(
                CondicaoPagamento
                    cpg)
        {
            // m is never changed afterwards, so the method returns "" whenever it returns at all.
            string
                m =
                    "";

            // A missing code is reported as an exception, not through the returned string, which
            // is always "" on success.
            if (Existe(
                    cpg
                        .
                        Codigo) ==
                false)
            {
                throw
                    new
                        System
                            .
                            Exception(
                                "CPGDAL - Não existe a condição.");
            }

            // The deletion runs on a new connection, separate from the one Existe used.
            using (SqlConnection
                   q =
                       new
                            SqlConnection(
                                RegraNegocio
                                    .
                                    Conexao))
            {
                // The connection opens only after Existe confirmed the code.
                q.Open();
                using (SqlTransaction
                       transaction =
                           q.BeginTransaction(

                   ))
                {
                    using (SqlCommand
                           command =
                               q.CreateCommand(

                       ))
                    {
                        // The command must carry the transaction for both deletes to run under it.
                        command.Transaction
                            =
                            transaction;

                        try
                        {
                            // The parcels are deleted before the header, so no parcel row is left
                            // pointing at a term that no longer exists.
                            command.
                                    CommandText
                                =
                                " delete " +
                                " from CPGParcelas " +
                                " where Codigo = @Codigo ";
                            // The parcel delete binds @Codigo once; the list is then cleared and
                            // the same parameter added again before the header delete.
                            command.Parameters.Add(
                                new
                                    SqlParameter(
                                        "@Codigo",
                                            cpg
                                                .
                                                Codigo));
                            command
                                .
                                ExecuteNonQuery(
                                    );

                            // The text is switched before the parameters are cleared. Both
                            // statements use the same @Codigo name, so the order of these two
                            // steps does not matter.
                            command
                                .
                                CommandText
                                =
                                " delete " +
                                " from CPG " +
                                " where Codigo = @Codigo ";
                            command.Parameters
                                .
                                Clear(
                                    );
                            command.Parameters.Add(
                                new
                                    SqlParameter(
                                        "@Codigo",
                                            cpg
                                                .
                                                Codigo));
                            // The affected-row count of the header delete is not examined.
                            command
                                .
                                ExecuteNonQuery(
                                    );

                            // Here the log entry is written inside the transaction, before commit.
                            // A logging failure abandons the whole deletion.
                            LoggDAL.Incluir(
                                "CPG",
                                cpg
                                    .
                                    Codigo,
                                "EXCL",
                                cpg
                                    .
                                    Codigo);
                            // Unlike Incluir and Alterar, the log call here passes the code again
                            // as its last argument. Commit runs only when that call returned.
                            transaction.
                                Commit(
                                    );
                        }
                        catch (System
                                   .
                                   Exception
                                       ex)
                        {
                            // The wrapping happens while still inside the transaction block, so
                            // the transaction is disposed without commit as the exception leaves.
                            throw
                                new
                                    System
                                        .
                                        Exception(
                                            "CPGDAL - Falha na exclusão de condição de pagamento. \n" + ex.Message);
                        }
                        return
                            m;
                    }
                }
            }
        }
        #endregion

        #region Métodos de Consistir
        // consistir
        public static string
            Consistir(
                CondicaoPagamento
                    cpg)
        {
            // This returns the messages of every failed check, joined one per line, or "" when the
            // term is valid.
            string
                m =
                    "";
            // The try also covers checks that query the database through EspecieDAL and
            // CarteiraDAL, so a lookup failure surfaces as an exception, not as validation text.
            try
            {
                // The first check assigns rather than appends, which starts the message; each
                // later check appends its own line or nothing.
                m =
                    ConsistirCodigo(
                        cpg.Codigo);
                // The header checks run in a fixed order (code, type, name, status, then the
                // numbers), so the joined text lists problems in that order.
                m
                    +=
                    ConsistirTipo(
                        cpg.Tipo);
                m
                    +=
                    ConsistirNome(
                        cpg.Nome);
                m
                    +=
                    ConsistirStatus(
                        cpg.Status);
                // Numbers are turned into text because the Util helpers take strings. The text
                // uses the current culture, e.g. 12.5 becomes "12,5" under a comma-decimal
                // culture.
                m
                    +=
                    ConsistirPercNegociacao(
                        cpg.PercNegociacao.ToString());
                m
                    +=
                    ConsistirValorMinimo(
                        cpg.ValorMinimo.ToString());
                m
                    +=
                    ConsistirPercEntrada(
                        cpg.PercEntrada.ToString());
                // NumPrestacoes is checked from 0 to 9999, with a lower bound of 0.
                m
                    +=
                    ConsistirNumPrest(
                        cpg.NumPrestacoes.ToString());
                // The due day goes through the same helper with bounds 1 and 31.
                m
                    +=
                    ConsistirDiaVencPrest(
                        cpg.DiaVencimento.ToString());
                m
                    +=
                    ConsistirTaxaCredito(
                        cpg.TaxaCredito.ToString());
                // Every parcel is checked. All messages are joined, one per line, so the caller
                // sees every error at once.
                for (int i = 0;
                     i <
                     cpg.Parcelas
                         .Count;
                     i++)
                {
                    // Each parcel appends its own messages. For three parcels that each fail one
                    // check, three lines are added, in parcel order.
                    m
                        +=
                        ConsistirParcelas(
                            cpg.Parcelas[i]);
                }
                // The parcel-rate total is checked only when every field check passed. The user
                // first fixes field errors, then sees the total error.
                if (m.Equals(
                        ""))
                {
                    // Tipo is compared case-sensitively to "P"; only that exact letter triggers
                    // the sum rule.
                    if (cpg
                            .
                            Tipo
                            .
                            Equals(
                                "P"))
                    {
                        // acumulaTaxa is a decimal, so the shares add exactly, with no binary
                        // rounding drift.
                        decimal
                            acumulaTaxa;
                        acumulaTaxa
                            =
                            0;
                        for (int i =
                                 0;
                             i <
                             cpg
                                 .
                                 Parcelas
                                 .
                                 Count;
                             i++)
                        {
                            // Summing in list order: shares of 50, 30 and 20 give 100 and pass,
                            // while 50, 30 and 19.99 give 99.99 and fail.
                            acumulaTaxa
                                +=
                                cpg
                                    .
                                    Parcelas[i]
                                    .
                                    Taxa;
                        }
                        // For 'P' (instalment) terms, the parcel rates must add up to exactly 100,
                        // with no rounding tolerance. 33.3333 + 33.3333 + 33.3334 passes; 33.3333
                        // × 3 = 99.9999 fails. Other types skip this check, and a 'P' term with no
                        // parcels sums to 0 and fails.
                        if (acumulaTaxa !=
                            100)
                        {
                            // This assignment replaces rather than appends, which is only correct
                            // because m is empty at this point.
                            m =
                                "Soma das taxas das parcelas diferente de 100%. " +
                                Environment
                                    .
                                    NewLine;
                        }
                    }
                }
            }
            catch (System
                       .
                       Exception
                           ex)
            {
                // Validation problems come back as text, but failures inside the checks
                // themselves, such as a lookup error, become exceptions with this prefix.
                throw
                    new
                        System
                            .
                            Exception(
                                "CPGDAL - Falha na consistência de condição de pagamento. \n" + ex.Message);
            }
            return
                m;
        }
        /// <summary>
        /// This checks one parcel and returns its messages, or "" when the parcel is valid. The
        /// wallet and payment-type checks query the database.
        /// </summary>
        public static string
            ConsistirParcelas(
                CondicaoPagamentoParcela
                    parc)
        {
            string
                m =
                    "";
            try
            {
                // Parcela is checked as entered, before the zero-padding that Incluir and Alterar
                // apply.
                m
                    +=
                    ConsistirParcela(
                        parc.Parcela);
                // FormaContagem is checked against the allowed list before the numbers of the
                // parcel.
                m
                    +=
                    ConsistirFormaContagem(
                        parc.FormaContagem);
                // Numbers are checked from their culture-formatted text, as in Consistir.
                m
                    +=
                    ConsistirDias(
                        parc.Dias.ToString());
                m
                    +=
                    ConsistirTaxa(
                        parc.Taxa.ToString());
                // The variation check reuses a range helper named for input quantity; only its
                // bounds matter here.
                m
                    +=
                    ConsistirQuantidadeInsumo(
                        parc.Variacao.ToString());
                m
                    +=
                    ConsistirFlagPaga(
                        parc.FlagPaga);
                // The code assumes Carteira and Especie are objects, because their Codigo is read
                // without any null check.
                m
                    +=
                    ConsistirCarteira(
                        parc
                            .
                            Carteira
                            .
                            Codigo);
                m
                    +=
                    ConsistirEspecie(
                        parc
                            .
                            Especie
                            .
                            Codigo);
                m
                    +=
                    ConsistirDiasPermanencia(
                        parc.DiasPermanencia
                            .ToString());
                // PercJuros is checked with the permanence-rate bounds because it is stored in the
                // TaxaPermanencia column.
                m
                    +=
                    ConsistirTaxaPermanencia(
                        parc.PercJuros
                            .ToString());
                // TaxaAdminist and PercMulta are both held to 0–100 by their helpers.
                m
                    +=
                    ConsistirTaxaAdminist(
                        parc.TaxaAdminist
                            .ToString());
                m
                    +=
                    ConsistirFormaReajuste(
                        parc.FormaReajuste);
                // Indice and Bandeira use the blank-allowing helper with their own length
                // arguments.
                m
                    +=
                    ConsistirIndice(
                        parc.Indice);
                m
                    +=
                    ConsistirMulta(
                        parc.PercMulta
                            .ToString());
                m
                    +=
                    ConsistirBandeira(
                        parc.Bandeira);
            }
            catch (System
                       .
                       Exception
                       ex)
            {
                // The inner message is embedded, so when Consistir catches this it wraps it again
                // under its own prefix.
                throw
                    new
                        System
                            .
                            Exception(
                                "CPGDAL - Falha na consistência de parcela de condição de pagamento. \n" + ex.Message);
            }
            return
                m;
        }

        // consistir código
        public static string
            ConsistirCodigo(
                string
                    codigo)
        {
            // m stays "" for a valid code. A bad code gives one message line ending in
            // Environment.NewLine, like every other check.
            string
                m =
                    "";
            // A code must be 1 to 6 characters, only digits or uppercase letters, after trimming.
            // "ab12" is rejected and "AB12" is accepted.
            if (Regex
                    .
                    IsMatch(
                        codigo.Trim(
                        ),
                        @"(^[0-9A-Z]{1,6}$)") ==
                false)
            {
                // The message shows the code untrimmed, as received.
                m =
                    "Código inválido. " +
                    codigo +
                    Environment
                        .
                        NewLine;
            }
            return
                m;
        }

        // consistir Nome
        public static string
            ConsistirNome(
                string
                    x)
        {
            // Util.ConsistirAlfa's own message is discarded and replaced by a fixed text plus the
            // value; only whether it returned something non-empty matters. The same pattern holds
            // for every helper call below.
            string
                m =
                    Util
                        .
                        ConsistirAlfa(
                            x,
                            40);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Nome inválido. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistirTipo
        public static string
            ConsistirTipo(
                string
                    x)
        {
            // The allowed letters come from CondicaoPagamento.Tipos. The read queries label only
            // P, F, L and E, so any other allowed letter would be shown as 'Parcelada' when read.
            string
                m =
                    Util
                        .
                        ConsistirFaixa(
                            x,
                            CondicaoPagamento
                                .Tipos);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    " Tipo inválido " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Status
        public static string
            ConsistirStatus(
                string
                    x)
        {
            // The allowed status letters come from CondicaoPagamento.Statuss. The read queries
            // label only 'A' and 'I' and treat any other letter as 'Ativa'.
            string
                m =
                    Util
                        .
                        ConsistirFaixa(
                            x,
                            CondicaoPagamento
                                .Statuss);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    " Status inválido " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Perc Negociação
        public static string
            ConsistirPercNegociacao(
                string
                    x)
        {
            // The negotiation percentage may be negative, down to -100, for a discount, or up to
            // +100 for a surcharge.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            4,
                            -100,
                            100);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Percentual de negociação inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Valor Mínimo do Financiamento
        public static string
            ConsistirValorMinimo(
                string
                    x)
        {
            // The bounds of 0 and 99999999 keep the minimum value from being negative.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            2,
                            0,
                            99999999);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Valor Mínimo inválido. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Perc Entrada
        public static string
            ConsistirPercEntrada(
                string
                    x)
        {
            // The down payment is a percentage from 0 to 100.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            4,
                            0,
                            100);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Valor Mínimo inválido. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Num de Prestações
        public static string
            ConsistirNumPrest(
                string
                    x)
        {
            // This range check accepts zero instalments, since the lower bound passed is 0.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            0,
                            0,
                            9999);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Número de Prestações inválido. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Dia de Vencimento das Prestações
        public static string
            ConsistirDiaVencPrest(
                string
                    x)
        {
            // The due day must be a calendar day, from 1 to 31.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            0,
                            1,
                            31);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Dia do Vencimento inválido. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Taxa de Crédito
        public static string
            ConsistirTaxaCredito(
                string
                    x)
        {
            // The credit rate is allowed up to 9999, well above the cap of 100 used for the
            // percentage fields.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            8,
                            0,
                            9999);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Taxa de Crédito inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Parcela
        public static string
            ConsistirParcela(
                string
                    x)
        {
            // Zero passes this range check, but on insert it becomes "000".
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            0,
                            0,
                            9999);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Parcela inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Taxa
        public static string
            ConsistirTaxa(
                string
                    x)
        {
            // The lower bound of 0.0001 rejects a zero rate, so each parcel must carry some share
            // of the total.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            8,
                            0.0001M,
                            100);
            // Together with the sum rule in Consistir, each parcel of a 'P' term must carry
            // between 0.0001 and 100, so a single-parcel 'P' term must be exactly 100.
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Taxa para divisão das parcelas inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Forma da Contagem
        public static string
            ConsistirFormaContagem(
                string
                    x)
        {
            // The allowed codes come from CondicaoPagamentoParcela.FormasContagens. The read CASE
            // maps only EM, IM, FM and FQ, so any other allowed code would come back as 'EM'.
            string
                m =
                    Util
                        .
                        ConsistirFaixa(
                            x,
                            CondicaoPagamentoParcela
                                .
                                FormasContagens);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Forma de contagem inválida " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Dias para Contagem da Parcela
        public static string
            ConsistirDias(
                string
                    x)
        {
            // The day offset of a parcel may be from 0 to 10000.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            0,
                            0,
                            10000);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Dias inválido. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Quantiade de Insumo
        public static string
            ConsistirQuantidadeInsumo(
                string
                    x)
        {
            // The value variation allows -100 to +100.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            8,
                            -100,
                            100);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Variação do valor inválido. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Flag de Parcela Paga
        public static string
            ConsistirFlagPaga(
                string
                    x)
        {
            // The allowed flags come from CondicaoPagamentoParcela.FlagPagas; the read CASE labels
            // only 'S' as 'Sim'.
            string
                m =
                    Util
                        .
                        ConsistirFaixa(
                            x,
                            CondicaoPagamentoParcela
                                .
                                FlagPagas);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Indicador de parcela paga inválido " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        /// <summary>
        /// Checks that a payment-type code exists, returning one message line or "".
        /// </summary>
        public static string
            ConsistirEspecie(
                string
                    x)
        {
            string
                m =
                    "";
            // The payment type code must already exist through EspecieDAL, so each parcel check
            // costs one database lookup.
            if (EspecieDAL
                    .
                    Existe(
                        x) ==
                false)
                m =
                    "Espécie inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        /// <summary>
        /// The test is left entirely to CarteiraDAL.Existe, and the code is passed exactly as held
        /// on the parcel's Carteira object.
        /// </summary>
        public static string
            ConsistirCarteira(
                string
                    x)
        {
            string
                m =
                    "";
            // The wallet is checked the same way, with one lookup per parcel.
            if (CarteiraDAL
                    .
                    Existe(
                        x) ==
                false)
                m =
                    "Carteira inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Dias Permanencia
        public static string
            ConsistirDiasPermanencia(
                string
                    x)
        {
            // The permanence days may be from 0 to 1000.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            0,
                            0,
                            1000);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Dias de Permanência inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Taxa de Permanência
        public static string
            ConsistirTaxaPermanencia(
                string
                    x)
        {
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            8,
                            0,
                            100);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Taxa de Permanência inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Taxa Administrativa
        public static string
            ConsistirTaxaAdminist(
                string
                    x)
        {
            // The administrative rate is held to the same 0-to-100 range as the other percentage
            // fields of a parcel.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            4,
                            0,
                            100);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Taxa Administrativa inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir Forma de Reajustamento
        public static string
            ConsistirFormaReajuste(
                string
                    x)
        {
            // The allowed codes come from CondicaoPagamentoParcela.FormasReajustes. Reads label
            // NN, SF and SP and treat any other code as 'Parcela Não Indexada'.
            string
                m =
                    Util
                        .
                        ConsistirFaixa(
                            x,
                            CondicaoPagamentoParcela
                                .
                                FormasReajustes);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    " Forma de reajuste inválida " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }
        // consistir índice de reajuste
        public static string
            ConsistirIndice(
                string
                    x)
        {
            // The index may be blank, up to 16 characters.
            string
                m =
                    Util
                        .
                        ConsistirAlfaBranco(
                            x,
                            16);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Índice inválido. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }

        // consistir percentual de multa por atraso
        public static string
            ConsistirMulta(
                string
                    x)
        {
            // The late-payment percentage is capped at 100.
            string
                m =
                    Util
                        .
                        ConsistirNum(
                            x,
                            4,
                            0,
                            100);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    "Percentual de multa inválido. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }
        // consistir bandeira
        public static string
            ConsistirBandeira(
                string
                    x)
        {
            // The card brand may be blank, up to 18 characters.
            string
                m =
                    Util
                        .
                        ConsistirAlfaBranco(
                            x,
                            18);
            if (!m
                    .
                    Equals(
                        ""))
                m =
                    " Bandeira inválida. " +
                    x +
                    Environment
                        .
                        NewLine;
            return
                m;
        }
        #endregion

        #region Métodos de Pesquisa
        /// <summary>
        /// Returns every term, with no status filter, as a DataSet for combo boxes, sorted by code.
        /// </summary>
        public static DataSet
            GetCombo(
                )
        {
            // PesquisaDAL.Pesquisar fills the DataSet. The null third argument passes no
            // parameters, which this query does not need.
            DataSet
                m =
                    new
                        DataSet(
                            );
            // Each entry is shown as "code - name", with both trimmed, e.g. "A1 - À vista", while
            // the bound value is the trimmed code.
            PesquisaDAL
                .Pesquisar(
                    " select " +
                    "   rtrim(Codigo) + ' - ' + rtrim(Nome) as Nome, " +
                    "   rtrim(Codigo) as Codigo " +
                    " from CPG " +
                    " order by Codigo ",
                        m,
                            null);
            return
                m;
        }
        #endregion

        #region Método para indicar a variação de valor
        /// <summary>
        /// Returns one term's negotiation percentage, or 0 when the code matches no row.
        /// </summary>
        public static decimal
            GetVariacao(
                string
                    codigo)
        {
            decimal
                m;
            // m starts at 0 and is replaced only by a successful query.
            m =
                0;
            using (SqlConnection
                   q =
                       new
                            SqlConnection(
                                RegraNegocio
                                    .
                                    Conexao))
            {
                // As in Existe, Open runs outside the try, so connection errors reach the caller
                // unwrapped.
                q.Open();
                SqlCommand
                    s =
                        q
                            .
                            CreateCommand(
                                );
                s.Connection
                    =
                    q;
                try
                {
                    // The sum is used only so that an unknown code gives 0 instead of NULL. Codigo
                    // is the key, so the sum covers at most one row.
                    s
                            .
                            CommandText
                        =
                        "select coalesce(sum(PercNegociacao), 0) from CPG where Codigo = @Codigo";
                    s
                        .
                        Parameters
                        .
                        Clear(
                            );

                    // Here the code is trimmed before the lookup, unlike in Existe.
                    s
                        .
                        Parameters
                        .
                        Add(
                            new
                                SqlParameter(
                                    "@Codigo",
                                        codigo
                                            .
                                            Trim(
                                                )));

                    // Because of the coalesce, the scalar is never DBNull and this cast does not
                    // fail for an unknown code.
                    m =
                        (decimal)
                        s
                            .
                            ExecuteScalar(
                                );
                }
                catch
                    (System
                         .
                         Exception
                             ex)
                {
                    // Query failures are wrapped; an unknown code is not a failure and yields 0.
                    throw
                        new
                            System
                                .
                                Exception(
                                    "CPGDAL - Falha em apurar % de variação da negociação. \n" + ex.Message);
                }
            }
            return
                m;
        }
        #endregion

        #region Métodos de Listas
        /// <summary>
        /// Turns credit rules into term codes and returns the matching terms with their parcels.
        /// </summary>
        public static
            List<CondicaoPagamento>
            Lista(
                List<
                    RegraCreditoCPG>
                    listaRegraCreditoCPG)
        {
            // Only the CPG codes of the credit rules are used. Duplicate codes are kept and only
            // repeat a parameter in the IN list.
            List<string>
                listaCodigosCPG =
                    (List<
                        string>
                        )
                        listaRegraCreditoCPG
                            .
                            Select(
                                x =>
                                    x
                                        .
                                        CodigoCPG)
                            .
                            ToList(
                                );
            // This forwards to the overload below. An empty rule list therefore returns all terms,
            // not none.
            return
                Lista(
                    listaCodigosCPG);
        }
        /// <summary>
        /// Loads terms and their parcels with one joined query, optionally limited to the given
        /// codes, and groups the rows by term.
        /// </summary>
        public static
            List<CondicaoPagamento>
            Lista(
                List<
                    string>
                    listaCodigosCPG =
                        null)
        {
            // Every failure inside, parse and lookup errors included, is rethrown with the message
            // shown in the catch.
            try
            {
                using (SqlConnection
                       q =
                           new
                                SqlConnection(
                                    RegraNegocio
                                        .
                                        Conexao))
                {
                    // listaTodos collects finished terms in the order their codes appear in the
                    // sorted result.
                    List<
                            CondicaoPagamento
                        >
                        listaTodos =
                            new
                                List<
                                    CondicaoPagamento
                                >(
                                    );
                    // This TipoNome mapping labels 'E' as 'Especial', while Ler labels it
                    // 'Expressa'. The two texts differ for the same code.
                    string
                        s =
                            "select " +
                            "   CPG.Codigo, " +
                            "   CPG.Nome, " +
                            "   CPG.Tipo, " +
                            "   case" +
                            "   when CPG.Tipo = 'P' then 'Parcelada' " +
                            "   when CPG.Tipo = 'F' then 'Financiamento' " +
                            "   when CPG.Tipo = 'L' then 'Livre de Débito' " +
                            "   when CPG.Tipo = 'E' then 'Especial' " +
                            "   else 'Parcelada' " +
                            "   end as TipoNome, " +
                            "   CPG.PercNegociacao, " +
                            "   CPG.PercEntrada, " +
                            "   CPG.NumPrestacoes, " +
                            "   CPG.DiaVencimento, " +
                            "   CPG.TaxaCredito, " +
                            "   CPG.XComissao, " +
                            "   CPG.Status, " +
                            "   case" +
                            "   when CPG.Status = 'A' then 'Ativa' " +
                            "   when CPG.Status = 'I' then 'Inativa' " +
                            "   else 'Ativa' " +
                            "   end as StatusNome, " +
                            "   CPG.ValorMinimo, " +
                            "   coalesce(CPGParcelas.Codigo, ' ') as CodigoParcela, " +
                            "   coalesce(CPGParcelas.Parcela, ' ') as Parcela, " +
                            "   case" +
                            "   when CPGParcelas.FormaContagem = 'EM' then 'EM' " +
                            "   when CPGParcelas.FormaContagem = 'IM' then 'IM' " +
                            "   when CPGParcelas.FormaContagem = 'FM' then 'FM' " +
                            "   when CPGParcelas.FormaContagem = 'FQ' then 'FQ' " +
                            "   else 'EM' " +
                            "   end as FormaContagem, " +
                            "   case" +
                            "   when CPGParcelas.FormaContagem = 'EM' then 'Dias da Emissão' " +
                            "   when CPGParcelas.FormaContagem = 'IM' then 'Dias do Início do Mês' " +
                            "   when CPGParcelas.FormaContagem = 'FM' then 'Dias Fora do Mês' " +
                            "   when CPGParcelas.FormaContagem = 'FQ' then 'Dias Fora da Quinzena' " +
                            "   else 'Dias da Emissão' " +
                            "   end as FormaContagemNome, " +
                            "   coalesce(CPGParcelas.Dias, 0) as Dias, " +
                            "   coalesce(CPGParcelas.Taxa, 0) as Taxa, " +
                            "   coalesce(CPGParcelas.Variacao, 0) as Variacao, " +
                            "   coalesce(CPGParcelas.DataFixa, '1900-01-01') as DataFixa, " +
                            "   coalesce(CPGParcelas.FlagPaga, 'N') as FlagPaga, " +
                            "   case" +
                            "   when CPGParcelas.FlagPaga = 'S' then 'Sim' " +
                            "   when CPGParcelas.FlagPaga = 'N' then 'Não' " +
                            "   else 'Não' " +
                            "   end as FlagPagaNome, " +
                            "   coalesce(CPGParcelas.Carteira, '') as Carteira, " +
                            "   coalesce(CPGParcelas.Especie, '') as Especie, " +
                            "   coalesce(CPGParcelas.XComissao, 0) as XComissao, " +
                            "   coalesce(CPGParcelas.DescIncondicional, 0) as DescIncondicional, " +
                            "   coalesce(CPGParcelas.DiasPermanencia, 0) as DiasPermanencia, " +
                            "   coalesce(CPGParcelas.TaxaPermanencia, 0) as TaxaPermanencia, " +
                            "   coalesce(CPGParcelas.TaxaAdminist, 0) as TaxaAdminist, " +
                            "   coalesce(CPGParcelas.FormaReajuste, 'NN') as FormaReajuste, " +
                            "   case" +
                            "   when CPGParcelas.FormaReajuste = 'NN' then 'Parcela Não Indexada' " +
                            "   when CPGParcelas.FormaReajuste = 'SF' then 'Parcela Indexada no Faturamento' " +
                            "   when CPGParcelas.FormaReajuste = 'SP' then 'Parcela Indexada no Pagamento' " +
                            "   else 'Parcela Não Indexada' " +
                            "   end as FormaReajusteNome, " +
                            "   coalesce(CPGParcelas.Indice, '') as Indice, " +
                            "   coalesce(CPGParcelas.PercMulta, 0) as PercMulta, " +
                            "   coalesce(CPGParcelas.Bandeira, '') as Bandeira " +
                            "   from CPG " +
                            "       left join CPGParcelas " +
                            "               on CPGParcelas.Codigo = CPG.Codigo ";
                    // Parcel columns in the query above are coalesced because the left join yields
                    // NULLs for a term without parcels; header columns are not, since every row
                    // has a CPG row. parametrosCodigos stays empty when no filter is given.
                    List<SqlParameter>
                        parametrosCodigos =
                            new
                                List<SqlParameter>(
                                    );
                        // A null or empty list means no filter, and every term is returned.
                        if (listaCodigosCPG != null && listaCodigosCPG.Count > 0)
                        {
                            // nomesParametros collects the generated names in the same order as
                            // the parameters, so the IN list and the parameter collection line up.
                            List<string> nomesParametros = new List<string>();
                            for (int p = 0; p < listaCodigosCPG.Count; p++)
                            {
                                // Names run @CodigoCPG0, @CodigoCPG1 and so on. SQL Server allows
                                // at most 2100 parameters per command, which bounds how many codes
                                // one call can filter on.
                                string nomeParametro = "@CodigoCPG" + p.ToString();
                                nomesParametros.Add(nomeParametro);
                                // There is one named parameter per code, e.g. three codes give "in
                                // (@CodigoCPG0,@CodigoCPG1,@CodigoCPG2)". A null entry is sent as
                                // an empty string, which matches no code.
                                parametrosCodigos.Add(new SqlParameter(nomeParametro, listaCodigosCPG[p] ?? ""));
                            }
                            // The codes go in as parameters, never as text. Only the generated
                            // parameter names are spliced into the SQL.
                            s = s + "\r\nwhere\r\n    CPG.Codigo in (" + string.Join(",", nomesParametros) + ")";
                        }
                    // The rows are sorted by term code so that the change-of-code grouping below
                    // sees each term as one contiguous block.
                    s
                        += "order by CPG.Codigo, CPGParcelas.Codigo ";
                    // The command is built while the connection is still closed; it is opened just
                    // before execution.
                    using (SqlCommand
                           command =
                               q.CreateCommand(
                                   )
                    )
                    {
                        command
                            .
                            Connection
                        =
                        q;
                        command
                                .
                                CommandText
                            =
                            s;
                        // AddRange adds the code parameters, or none when there is no filter.
                        command
                            .
                            Parameters
                            .
                            AddRange(
                                parametrosCodigos.ToArray());
                        q.Open();
                        using (SqlDataReader
                               reader =
                                   command
                                       .
                                       ExecuteReader(
                                           ))
                        {
                            if (reader !=
                                null)
                            {
                                int
                                    i =
                                        0;
                                // codigoAnt starts as "", so the very first row opens a new term.
                                string
                                    codigoAnt =
                                        "";
                                CondicaoPagamento
                                    CondicaoPagamentoAtual =
                                        new
                                            CondicaoPagamento(
                                                );
                                while (reader
                                       .
                                       Read(
                                           )
                                )
                                {
                                    // codigo is compared as returned by Util.ConverteParaString,
                                    // without trimming; grouping depends only on consecutive rows
                                    // carrying the same value.
                                    string
                                        codigo =
                                            Util
                                                .
                                                ConverteParaString(
                                                    reader[
                                                        "Codigo"]);
                                    string
                                        parcela =
                                            Util
                                                .
                                                ConverteParaString(
                                                    reader[
                                                        "CodigoParcela"]);
                                    if (codigo !=
                                        codigoAnt)
                                    {
                                        // The empty starter object is skipped here. A real term
                                        // always has at least one parcel row, because the left
                                        // join gives a blank one when none exist.
                                        if (CondicaoPagamentoAtual
                                                .
                                                Parcelas
                                                .
                                                Count >
                                            0)
                                            listaTodos
                                                .
                                                Add(
                                                    CondicaoPagamentoAtual);
                                        // A new term is built from the first row of its block. The
                                        // header fields repeat on every row of the block, so they
                                        // are read once.
                                        CondicaoPagamentoAtual =
                                            new
                                                CondicaoPagamento(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                Codigo
                                            =
                                            reader[
                                                "Codigo"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                Nome
                                            =
                                            reader[
                                                "Nome"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                Tipo
                                            =
                                            reader[
                                                "Tipo"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                TipoNome
                                            =
                                            reader[
                                                "TipoNome"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        // Header numbers have no coalesce, so a NULL header column
                                        // would make this parse throw and abort the whole list.
                                        CondicaoPagamentoAtual
                                                .
                                                PercNegociacao
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "PercNegociacao"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                PercEntrada
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "PercEntrada"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                NumPrestacoes
                                            =
                                            int
                                                .
                                                Parse(
                                                    reader[
                                                        "NumPrestacoes"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                DiaVencimento
                                            =
                                            int
                                                .
                                                Parse(
                                                    reader[
                                                        "DiaVencimento"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                TaxaCredito
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "TaxaCredito"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                XComissao
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "XComissao"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                Status
                                            =
                                            reader[
                                                "Status"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                ValorMinimo
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "ValorMinimo"].ToString());
                                        // The renumbering counter restarts for each term, so
                                        // ParcelaInt counts 1..n within the term.
                                        i = 0;
                                    }
                                    // codigoAnt is updated on every row, so each comparison looks
                                    // only at the row just before it.
                                    codigoAnt = codigo;
                                    // Every row becomes one parcel, including the blank row from
                                    // the left join for a term without parcels; that parcel has
                                    // Parcela "" and zero values.
                                    CondicaoPagamentoParcela
                                        CondicaoPagamentoParcelaAtual =
                                            new
                                                CondicaoPagamentoParcela(
                                                    );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            CodCPG
                                        =
                                        reader[
                                            "CodigoParcela"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Parcela
                                        =
                                        reader[
                                            "Parcela"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    // renumera
                                    i++;
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            ParcelaInt
                                        =
                                        i;
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FormaContagem
                                        =
                                        reader[
                                            "FormaContagem"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FormaContagemNome
                                        =
                                        reader[
                                            "FormaContagemNome"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Dias
                                        =
                                        int
                                            .
                                            Parse(
                                                reader[
                                                    "Dias"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Taxa
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "Taxa"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            DescIncondicional
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "DescIncondicional"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Variacao
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "Variacao"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            DiasPermanencia
                                        =
                                        int
                                            .
                                            Parse(
                                                reader[
                                                    "DiasPermanencia"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            PercJuros
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "TaxaPermanencia"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            TaxaAdminist
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "TaxaAdminist"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FormaReajuste
                                        =
                                        reader[
                                            "FormaReajuste"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FormaReajusteNome
                                        =
                                        reader[
                                            "FormaReajusteNome"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Indice
                                        =
                                        reader[
                                            "Indice"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            PercMulta
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "PercMulta"].ToString());
                                    // DataFixa is parsed from coalesced text, so a NULL date
                                    // becomes 1 January 1900, the same value Ler produces.
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            DataFixa
                                        =
                                        DateTime
                                            .
                                            Parse(
                                                reader[
                                                    "DataFixa"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FlagPaga
                                        =
                                        reader[
                                            "FlagPaga"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FlagPagaNome
                                        =
                                        reader[
                                            "FlagPagaNome"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Bandeira
                                        =
                                        reader[
                                            "Bandeira"].ToString(
                                                )
                                            .
                                            Trim(
                                                );

                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Especie
                                            .
                                            Codigo
                                        =
                                        reader[
                                            "Especie"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    // The lookups run for every row, blank rows included, in which
                                    // case they receive an empty code.
                                    EspecieDAL
                                        .Ler(
                                            CondicaoPagamentoParcelaAtual
                                            .
                                            Especie);

                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Carteira
                                            .
                                            Codigo
                                        =
                                        reader[
                                            "Carteira"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CarteiraDAL
                                        .Ler(CondicaoPagamentoParcelaAtual
                                            .
                                            Carteira);
                                    // The parcel joins the current term, which this row either
                                    // just created or carried over from the row before.
                                    CondicaoPagamentoAtual
                                        .
                                        Parcelas.Add(
                                            CondicaoPagamentoParcelaAtual);
                                }
                                // The last term read is added after the loop, since the loop only
                                // adds a term when the next code begins. With no rows, nothing is
                                // added.
                                if (CondicaoPagamentoAtual
                                        .
                                        Parcelas
                                        .
                                        Count >
                                    0)
                                    listaTodos
                                        .
                                        Add(
                                            CondicaoPagamentoAtual);
                            }
                            else
                                return
                                    new
                                        List<
                                            CondicaoPagamento
                                        >(
                                            );
                        }
                    }
                    // The list holds one entry per distinct code, in result order; a filtered call
                    // simply leaves out codes that have no CPG row.
                    return
                        listaTodos;
                }
            }
            catch (System
                       .
                       Exception
                       ex)
            {
                // This message names another class, so searches for "CPGDAL" in logs will not find
                // failures of this list.
                throw
                    new
                        System
                            .
                            Exception(
                                "RegraCreditoDAL - Falha na Lista." +
                                Environment
                                    .
                                    NewLine +
                                ex.Message);
            }
        }
        #endregion

        #region Métodos de Integração
        /// <summary>
        /// This returns the distinct codes of terms changed after the given log number. The out
        /// value gets the highest log number, so the next call can start from it.
        /// </summary>
        public static
            List<
                string>
            ListaAPartirLogg(
                    long ultimoNumeroProcessado,
                            out long
                                ultimoNumeroAtualizar)
            {
            // listaRetorno keeps codes in the order the server returns them; DISTINCT does not fix
            // any order.
            List<
                    string
                >
                listaRetorno =
                    new
                        List<
                                string
                            >(
                                );
            // If the query fails before the maximum is read, the out value stays equal to the
            // input, so the caller does not advance past unprocessed entries.
            ultimoNumeroAtualizar
                =
                ultimoNumeroProcessado;
            // This is spliced into the SQL text as a quoted literal list, not passed as a
            // parameter. It must stay a fixed constant with its own quotes.
            string
                tabelasPesquisar =
                    "'CPG'";
            // Only codes from the 'CPG' table with an insert, change or delete operation are
            // listed. Table and operation are compared trimmed and lower-case, so stored case and
            // padding do not matter. DISTINCT returns a code changed several times only once.
            string
                codigosSQL =
                    "select  DISTINCT " +
                    "	Logg.Codigo AS Codigo " +
                    "from  " +
                    "	Logg " +
                    "where   " +
                    "	Logg.Numero > @UltimoNumeroProcessado  " +
                    "	and Logg.Codigo  <> ''  " +
                    "	and Logg.Codigo is not null  " +
                    "	and lower(trim(Logg.Tabela)) in (" +
                    tabelasPesquisar +
                    ")  " +
                    "	and lower(trim(Logg.Operacao)) in ('incl', 'alte', 'excl')   ";
            // maxSQL covers the whole Logg table, not only 'CPG' entries, so the returned number
            // can also move past entries of other tables.
            string
                maxSQL =
                    "select  " +
                    "	Max(Logg.Numero) as Numero " +
                    "from Logg";
            try
            {
                using (SqlConnection
                       connection =
                           new
                                SqlConnection(
                                    RegraNegocio
                                        .
                                        Conexao))
                {
                    // One bare command is given the connection and runs both queries in sequence.
                    using (SqlCommand
                           command =
                               new
                                    SqlCommand(
                                        )
                    )
                    {
                        command
                            .
                            Connection
                        =
                        connection;
                        command
                                .
                                CommandText
                            =
                            maxSQL;
                        command
                            .
                            Parameters
                            .
                            Add(
                                new
                                    SqlParameter(
                                        "@UltimoNumeroProcessado",
                                            ultimoNumeroProcessado));
                        connection.
                            Open(
                                );
                        // The highest log number is read before the changed codes are listed. An
                        // entry written between the two queries can be in this list and also be
                        // picked up again on the next run, starting from this maximum. It is never
                        // lost. An empty log table gives whatever ConverteParaInteiro makes of a
                        // null.
                        ultimoNumeroAtualizar
                            =
                            Util
                                .
                                ConverteParaInteiro(
                                    command
                                        .
                                        ExecuteScalar(
                                            ));
                        // The command switches to the code query; the parameters are cleared and
                        // @UltimoNumeroProcessado is bound again with the same input value.
                        command
                                .
                                CommandText
                            =
                            codigosSQL;
                        command
                            .
                            Parameters
                            .
                            Clear(
                                );
                        command
                            .
                            Parameters
                            .
                            Add(
                                new
                                    SqlParameter(
                                        "@UltimoNumeroProcessado",
                                            ultimoNumeroProcessado));
                        // Each row yields one code through Util.ConverteParaString, without
                        // trimming.
                        using (SqlDataReader
                               reader =
                                   command
                                       .
                                       ExecuteReader(
                                           ))
                        {
                            while (reader
                                   .
                                   Read(
                                       )
                            )
                            {
                                listaRetorno
                                    .
                                    Add(
                                        Util
                                            .
                                            ConverteParaString(
                                                reader[
                                                    "Codigo"]));
                            }
                        }
                    }
                }
            }
            catch (System
                       .
                       Exception
                       ex)
            {
                // If the code query fails after the maximum was read, this throw replaces the
                // return, while the out value already holds the new maximum.
                throw
                    new
                        System
                            .
                            Exception(
                                "LoggDAL - Falha na leitura de ListaRegrasCreditoAPartirLogg.\n" +
                                ex
                                    .
                                    Message);
            }
            return
                listaRetorno;
        }
        /// <summary>
        /// This builds the point-of-sale sync payload. One CondPagPdvAPI per term, with its
        /// parcels.
        /// </summary>
        public static
            List<
                CondPagPdvAPI>
            ListaPdv(
                    long ultimoRegistroProcessado =
                        0)
        {
            // Any exception below is wrapped, and no partial list is returned.
            try
            {
                using (SqlConnection
                    conexao =
                        new
                            SqlConnection(
                                RegraNegocio
                                    .
                                    Conexao))
                {
                    // listaPdv collects one entry per term code, in the order the query returns
                    // them.
                    List<
                            CondPagPdvAPI
                        >
                        listaPdv =
                            new
                                List<
                                    CondPagPdvAPI
                                >(
                                    );
                    // consulta is built from empty text in one of two forms, chosen by
                    // ultimoRegistroProcessado.
                    string
                        consulta =
                            "";
                    // Zero means a full load: every term linked to the 'PDV' credit rule, with its
                    // parcels. Any other value returns only terms changed in the log after that
                    // number.
                    if (ultimoRegistroProcessado ==
                        0)
                    {
                        // The full load uses only inner joins, so terms without parcels are left
                        // out.
                        consulta
                            +=
                            "select Cpg.Codigo, Cpg.Nome, CpgP.Parcela, CpgP.Especie, CpgP.Dias, ";
                        consulta
                            +=
                            "Coalesce(CpgP.DataFixa, '1900-01-01') DataFixa, ";
                        consulta
                            +=
                            " CpgP.Taxa, CpgP.DescIncondicional, CpgP.TaxaPermanencia, CpgP.FlagPaga ";
                        consulta
                            +=
                            " from Cpg inner join CPGParcelas CpgP on CpgP.Codigo = cpg.Codigo ";
                        // Only terms linked to the credit rule 'PDV' are sent to the point of
                        // sale.
                        consulta
                            +=
                            " inner join RegrasCreditoCPG rcpg  on rcpg.CPG = cpg.Codigo and rcpg.regra = 'PDV' ";
                        // Sorting by term code keeps each term's rows together, which the grouping
                        // below needs. The second key repeats the first, so parcel order within a
                        // term is left to the server.
                        consulta
                            +=
                            "order by CPG.Codigo, CpgP.Codigo ";
                    }
                    else
                    {
                        // This is the incremental branch. A term deleted since the last run still
                        // appears, with Nome 'EXCLUIDO' and zero or empty parcel fields, because
                        // the log side is left-joined. The receiver can then learn of the
                        // deletion.
                        consulta
                            +=
                            "select Lg.Codigo, Coalesce(Cpg.Nome, 'EXCLUIDO') Nome, Coalesce(CpgP.Parcela, '') Parcela, ";
                        // Each coalesce gives a fixed fallback, so the rows of a deleted term
                        // still parse below.
                        consulta
                            +=
                            " Coalesce(CpgP.Especie, '') Especie, Coalesce(CpgP.Dias, 0) Dias, ";
                        // A missing fixed date here becomes the current server time, not the 1900
                        // marker used in the full load.
                        consulta
                            +=
                            " Coalesce(CpgP.DataFixa, GETDATE()) DataFixa, Coalesce(CpgP.Taxa, 0) Taxa, ";
                        consulta
                            +=
                            " Coalesce(CpgP.DescIncondicional, 0) DescIncondicional, Coalesce(CpgP.TaxaPermanencia, 0) TaxaPermanencia, ";
                        consulta
                            +=
                            " Coalesce(CpgP.FlagPaga, 'N') FlagPaga ";
                        consulta
                            +=
                            " FROM(SELECT Numero, Tabela, Codigo, Operacao, ";
                        // The log rows are numbered per table and code, newest first. With rn = 1
                        // in the outer query, each code appears once, with its latest operation
                        // only, however many times it changed.
                        consulta
                            +=
                            " ROW_NUMBER() OVER(PARTITION BY Tabela, Codigo ORDER BY Numero DESC) as rn ";
                        // Here the table is compared exactly as 'CPG', while the operation is
                        // trimmed and lower-cased; ListaAPartirLogg trims and lower-cases both.
                        consulta
                            +=
                            " FROM Logg WHERE Tabela = 'CPG' ";
                        consulta
                            +=
                            " and lower(trim(Operacao)) in ('incl', 'alte', 'excl') ";
                        // Only log numbers above the given one are considered.
                        consulta
                            +=
                            " and Numero > @UltimoRegistroProcessado) AS Lg LEFT JOIN ";
                        consulta
                            +=
                            " (Cpg inner join CPGParcelas CpgP on CpgP.Codigo = cpg.Codigo ";
                        // The inner joins sit inside the parenthesis, so a term not linked to the
                        // 'PDV' rule behaves like a deleted one. It still comes back from the log
                        // with the 'EXCLUIDO' placeholders.
                        consulta
                            +=
                            " inner join RegrasCreditoCPG rcpg  on rcpg.CPG = cpg.Codigo and rcpg.regra = 'PDV') ON Lg.Codigo = CPG.Codigo WHERE rn = 1 ";
                        // The ordering by log number first keeps the codes of each term together
                        // only because rn = 1 leaves one log row per code.
                        consulta
                            +=
                            " order by LG.NUMERO, CPG.Codigo, CpgP.Codigo ";
                    }
                    using (SqlCommand
                           command =
                               conexao.CreateCommand(
                                   )
                    )
                    {
                        command
                            .
                            Connection
                        =
                        conexao;
                        command
                                .
                                CommandText
                            =
                            consulta;
                        // The parameter is added in both branches, though only the incremental
                        // query refers to it.
                        command
                            .
                            Parameters
                            .
                            Add(
                                new
                                    SqlParameter(
                                        "@UltimoRegistroProcessado",
                                            ultimoRegistroProcessado));
                        // The connection opens only once the command text and parameter are ready.
                        conexao.
                            Open(
                                );
                        using (SqlDataReader
                               reader =
                                   command
                                       .
                                       ExecuteReader(
                                           ))
                        {
                            if (reader !=
                                null)
                            {
                                // chaveAnterior starts empty, which marks that no term has been
                                // started yet.
                                string
                                    chaveAnterior =
                                        "";
                                // nomeAnterior carries the previous row's name, because the header
                                // is filled only when its group closes, after the next code is
                                // already read.
                                string
                                    nomeAnterior =
                                        "";
                                // condpag is the term being filled. Its header fields are set only
                                // when it is flushed, so while rows are read it holds only
                                // parcels.
                                CondPagPdvAPI
                                    condpag =
                                        new
                                            CondPagPdvAPI(
                                                );
                                while (reader
                                       .
                                       Read(
                                           )
                                )
                                {
                                    // codigo is trimmed, so padded codes still group together.
                                    string
                                        codigo =
                                            reader[
                                                    "Codigo"]
                                                .
                                                ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                    // A finished group is emitted only when the code changes and a
                                    // previous code exists. The very first row therefore never
                                    // flushes the empty starter object. Rows must arrive sorted by
                                    // code, or one term would be split into several entries.
                                    if (codigo !=
                                            chaveAnterior &&
                                        chaveAnterior !=
                                        "")
                                    {
                                        // Sequencial and Codigo of the header both take the code
                                        // of the group just finished, not the code of the row now
                                        // being read.
                                        condpag
                                                .
                                                Sequencial
                                            =
                                            chaveAnterior;

                                        condpag
                                                .
                                                Codigo
                                            =
                                            chaveAnterior;

                                        condpag
                                                .
                                                Nome
                                            =
                                            nomeAnterior;

                                        listaPdv
                                            .
                                            Add(
                                                condpag);

                                        // A fresh object starts the new group, which the current
                                        // row then begins filling.
                                        condpag =
                                            new
                                                CondPagPdvAPI(
                                                    );
                                    }
                                    // Each row becomes one parcel. In the incremental query a
                                    // deleted term yields one parcel with empty Parcela, so its
                                    // key becomes e.g. "A1/".
                                    CondPagParcelaPdvAPI
                                        condpagparc =
                                            new
                                                CondPagParcelaPdvAPI(
                                                    );
                                    condpagparc
                                            .
                                            CondPag
                                        =
                                        reader[
                                                "Codigo"]
                                            .
                                            ToString(
                                                )
                                            .
                                            Trim(
                                                );

                                    condpagparc
                                            .
                                            Parcela
                                        =
                                        reader[
                                                "Parcela"]
                                            .
                                            ToString(
                                                )
                                            .
                                            Trim(
                                                );

                                    // The parcel key joins the term code and the parcel number,
                                    // e.g. code "A1" with parcel "003" gives "A1/003".
                                    condpagparc
                                            .
                                            Sequencial
                                        =
                                                        condpagparc
                                                        .
                                                        CondPag +
                                                        "/" +
                                                        condpagparc
                                                        .
                                                        Parcela;


                                    condpagparc
                                            .
                                            Especie
                                        =
                                        reader[
                                                "Especie"]
                                            .
                                            ToString(
                                                )
                                            .
                                            Trim(
                                                );

                                    // These numbers are parsed from culture-formatted text; in the
                                    // incremental branch they are coalesced to 0, so a deleted
                                    // term parses cleanly.
                                    condpagparc
                                            .
                                            Dias
                                        =
                                        int
                                            .
                                            Parse(
                                                reader[
                                                    "Dias"].ToString());

                                    condpagparc
                                            .
                                            DataFixa
                                        =
                                        DateTime
                                            .
                                            Parse(
                                                reader[
                                                    "DataFixa"].ToString());

                                    // The parcel's share of the total is sent as PercParcela,
                                    // taken from the Taxa column.
                                    condpagparc
                                            .
                                            PercParcela
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "Taxa"].ToString());

                                    condpagparc
                                            .
                                            PercDescIncond
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "DescIncondicional"].ToString());

                                    // The TaxaPermanencia column is sent as PercPermanencia.
                                    condpagparc
                                            .
                                            PercPermanencia
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "TaxaPermanencia"].ToString());

                                    // Every parcel sent to the point of sale is marked with the
                                    // outgoing nature, whatever the term is.
                                    condpagparc
                                            .
                                            Natureza
                                        =
                                        Generico
                                            .
                                            NaturezaSaida;

                                    // The flag is passed through without trimming, unlike the
                                    // other text columns.
                                    condpagparc
                                            .
                                            GerarPago
                                        =
                                        reader[
                                            "FlagPaga"].ToString(
                                                );
                                    condpag
                                        .
                                        Parcelas.Add(
                                            condpagparc);
                                    // The key is taken from the row just read, after the flush
                                    // check, so the next row compares against this term.
                                    chaveAnterior
                                        =
                                        reader[
                                                "Codigo"]
                                            .
                                            ToString(
                                                )
                                            .
                                            Trim(
                                                );

                                    // The name is overwritten on every row. All rows of a term
                                    // carry the same name, so at flush time it is that term's
                                    // name.
                                    nomeAnterior
                                        =
                                        reader[
                                                "Nome"]
                                            .
                                            ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                }
                                // This flushes the last group, which the loop never emits. The
                                // parcel-count guard means an empty result set adds nothing.
                                if (condpag
                                        .
                                        Parcelas
                                        .
                                        Count >
                                    0)
                                {
                                    // The last group receives its header from the values left by
                                    // the final row.
                                    condpag
                                            .
                                            Sequencial
                                        =
                                        chaveAnterior;

                                    condpag
                                            .
                                            Codigo
                                        =
                                        chaveAnterior;

                                    condpag
                                            .
                                            Nome
                                        =
                                        nomeAnterior;

                                    listaPdv
                                        .
                                        Add(
                                            condpag);
                                }
                            }
                            else
                                return
                                    new
                                        List<
                                            CondPagPdvAPI
                                        >(
                                            );
                        }
                    }
                    return
                        listaPdv;
                }
            }
            catch (System
                       .
                       Exception
                       ex)
            {
                // The same prefix is used here.
                throw
                    new
                        System
                            .
                            Exception(
                                "RegraCreditoDAL - Falha na ListaPdv." +
                                Environment
                                    .
                                    NewLine +
                                ex.Message);
            }
        }
        /// <summary>
        /// This returns full terms changed after the given log number, each in its latest state, or
        /// with placeholders if it was deleted.
        /// </summary>
        public static
            List<
                CondicaoPagamento>
            ListaAPartir(
                    long ultimoNumeroProcessado,
                        out long
                            ultimoNumeroAtualizar)
        {
            // The out value is set to the input before any work and is raised below to the
            // highest log number read.
            ultimoNumeroAtualizar
                =
                ultimoNumeroProcessado;
            // The try covers connection, query, parsing and lookups. On failure the out value may
            // already have been raised for rows read before the error.
            try
            {
                using (SqlConnection
                       databaseConnection =
                           new
                                SqlConnection(
                                    RegraNegocio
                                        .
                                        Conexao))
                {
                    // listaTodos gathers finished terms in the order of their codes.
                    List<
                            CondicaoPagamento
                        >
                        listaTodos =
                            new
                                List<
                                    CondicaoPagamento
                                >(
                                    );
                    // Every term column is wrapped in coalesce, because a term deleted after its
                    // log entry has no CPG row. Such a term comes back with Nome 'EXCLUIDO',
                    // Status 'I' and zero amounts instead of failing the parses below.
                    string
                        contextQuery =
                            "select" +
                            "   LG.NUMERO," +
                            "   LG.Codigo, " +
                            "   Coalesce(CPG.Nome,'EXCLUIDO') Nome, " +
                            "   Coalesce(CPG.Tipo,'') Tipo, " +
                            "   case" +
                            "   when CPG.Tipo = 'P' then 'Parcelada' " +
                            "   when CPG.Tipo = 'F' then 'Financiamento' " +
                            "   when CPG.Tipo = 'L' then 'Livre de Débito' " +
                            "   when CPG.Tipo = 'E' then 'Especial' " +
                            "   else 'Parcelada' " +
                            "   end as TipoNome, " +
                            "   Coalesce(CPG.PercNegociacao,0) PercNegociacao, " +
                            "   Coalesce(CPG.PercEntrada,0) PercEntrada, " +
                            "   Coalesce(CPG.NumPrestacoes,0) NumPrestacoes, " +
                            "   Coalesce(CPG.DiaVencimento,0) DiaVencimento, " +
                            "   Coalesce(CPG.TaxaCredito,0) TaxaCredito, " +
                            "   Coalesce(CPG.XComissao,0) XComissao, " +
                            "   Coalesce(CPG.Status,'I') Status, " +
                            "   case" +
                            "   when CPG.Status = 'A' then 'Ativa' " +
                            "   when CPG.Status = 'I' then 'Inativa' " +
                            "   else 'Ativa' " +
                            "   end as StatusNome, " +
                            "   Coalesce(CPG.ValorMinimo,0) ValorMinimo, " +
                            "   coalesce(CPGParcelas.Codigo, ' ') as CodigoParcela, " +
                            "   coalesce(CPGParcelas.Parcela, ' ') as Parcela, " +
                            "   case" +
                            "   when CPGParcelas.FormaContagem = 'EM' then 'EM' " +
                            "   when CPGParcelas.FormaContagem = 'IM' then 'IM' " +
                            "   when CPGParcelas.FormaContagem = 'FM' then 'FM' " +
                            "   when CPGParcelas.FormaContagem = 'FQ' then 'FQ' " +
                            "   else 'EM' " +
                            "   end as FormaContagem, " +
                            "   case" +
                            "   when CPGParcelas.FormaContagem = 'EM' then 'Dias da Emissão' " +
                            "   when CPGParcelas.FormaContagem = 'IM' then 'Dias do Início do Mês' " +
                            "   when CPGParcelas.FormaContagem = 'FM' then 'Dias Fora do Mês' " +
                            "   when CPGParcelas.FormaContagem = 'FQ' then 'Dias Fora da Quinzena' " +
                            "   else 'Dias da Emissão' " +
                            "   end as FormaContagemNome, " +
                            "   coalesce(CPGParcelas.Dias, 0) as Dias, " +
                            "   coalesce(CPGParcelas.Taxa, 0) as Taxa, " +
                            "   coalesce(CPGParcelas.Variacao, 0) as Variacao, " +
                            "   coalesce(CPGParcelas.DataFixa, '1900-01-01') as DataFixa, " +
                            "   coalesce(CPGParcelas.FlagPaga, 'N') as FlagPaga, " +
                            "   case" +
                            "   when CPGParcelas.FlagPaga = 'S' then 'Sim' " +
                            "   when CPGParcelas.FlagPaga = 'N' then 'Não' " +
                            "   else 'Não' " +
                            "   end as FlagPagaNome, " +
                            "   coalesce(CPGParcelas.Carteira, '') as Carteira, " +
                            "   coalesce(CPGParcelas.Especie, '') as Especie, " +
                            "   coalesce(CPGParcelas.XComissao, 0) as XComissao, " +
                            "   coalesce(CPGParcelas.DescIncondicional, 0) as DescIncondicional, " +
                            "   coalesce(CPGParcelas.DiasPermanencia, 0) as DiasPermanencia, " +
                            "   coalesce(CPGParcelas.TaxaPermanencia, 0) as TaxaPermanencia, " +
                            "   coalesce(CPGParcelas.TaxaAdminist, 0) as TaxaAdminist, " +
                            "   coalesce(CPGParcelas.FormaReajuste, 'NN') as FormaReajuste, " +
                            "   case" +
                            "   when CPGParcelas.FormaReajuste = 'NN' then 'Parcela Não Indexada' " +
                            "   when CPGParcelas.FormaReajuste = 'SF' then 'Parcela Indexada no Faturamento' " +
                            "   when CPGParcelas.FormaReajuste = 'SP' then 'Parcela Indexada no Pagamento' " +
                            "   else 'Parcela Não Indexada' " +
                            "   end as FormaReajusteNome, " +
                            "   coalesce(CPGParcelas.Indice, '') as Indice, " +
                            "   coalesce(CPGParcelas.PercMulta, 0) as PercMulta, " +
                            "   coalesce(CPGParcelas.Bandeira, '') as Bandeira ";
                    // The inner query keeps the 'CPG' log rows with an insert, change or delete
                    // operation.
                    contextQuery
                        +=
                        " FROM  (SELECT Numero, Tabela, Codigo, Operacao, ";
                    // Numbering per table and code, newest first, together with rn = 1 below,
                    // keeps only the latest log entry of each code.
                    contextQuery
                        +=
                        " ROW_NUMBER() OVER(PARTITION BY Tabela, Codigo ORDER BY Numero DESC) as rn ";
                    contextQuery
                        +=
                        " FROM Logg WHERE Tabela = 'CPG' ";
                    contextQuery
                        +=
                        " and lower(trim(Operacao)) in ('incl', 'alte', 'excl') ";
                    // Only entries after the given number are read; with input 500, log numbers
                    // 501 and up.
                    contextQuery
                        +=
                        " and Numero > @UltimoNumeroProcessado";
                    // The parcels are left-joined inside the term join. A term with no parcels
                    // still yields one row, with blank parcel code and zero values.
                    contextQuery
                        +=
                        " ) AS Lg LEFT JOIN (CPG left join CPGParcelas on CPGParcelas.Codigo = CPG.Codigo )";
                    // The outer left join keeps every logged code even when its CPG row is gone,
                    // which is what lets deleted terms appear.
                    contextQuery
                        +=
                        " ON Lg.Codigo = CPG.Codigo ";
                    // The rows are sorted by code, so the change-of-code grouping below sees the
                    // rows of one code together.
                    contextQuery
                        +=
                        " WHERE rn = 1 ";
                    // Within a term, rows come by stored parcel text, e.g. "001" then "002", so
                    // ParcelaInt follows that order.
                    contextQuery
                        +=
                        " order by Lg.Codigo, CPGParcelas.Parcela ";
                    using (SqlCommand
                           command =
                               databaseConnection
                                   .
                                   CreateCommand(
                                       )
                    )
                    {
                        command
                            .
                            Connection
                        =
                        databaseConnection;
                        command
                                .
                                CommandText
                            =
                            contextQuery;
                        // The single parameter carries the starting log number.
                        command
                            .
                            Parameters
                            .
                            Add(
                                new
                                    SqlParameter(
                                        "@UltimoNumeroProcessado",
                                            ultimoNumeroProcessado));
                        databaseConnection
                            .
                            Open(
                                );
                        using (SqlDataReader
                               reader =
                                   command
                                       .
                                       ExecuteReader(
                                           ))
                        {
                            if (reader !=
                                null)
                            {
                                // contador is the parcel's position within the current term.
                                int
                                    contador =
                                        0;
                                // chaveAnterior starts as "", so the first row begins a new term.
                                string
                                    chaveAnterior =
                                        "";
                                CondicaoPagamento
                                    CondicaoPagamentoAtual =
                                        new
                                            CondicaoPagamento(
                                                );
                                while (reader
                                       .
                                       Read(
                                           )
                                )
                                {
                                    // codigo comes from the log side, since the query selects
                                    // LG.Codigo; for a deleted term it is still the logged code.
                                    string
                                        codigo =
                                            Util
                                                .
                                                ConverteParaString(
                                                    reader[
                                                        "Codigo"]);
                                    //coluna codigo Cpg
                                    string
                                        parcela =
                                            Util
                                                .
                                                ConverteParaString(
                                                    reader[
                                                        "CodigoParcela"]);
                                    //codigo CPGParcelas
                                    if (codigo !=
                                        chaveAnterior)
                                    {
                                        // The starter object has no parcels, so the first code
                                        // switch does not add it. Every real group gets at least
                                        // one row and so at least one parcel, even if blank,
                                        // before it is added.
                                        if (CondicaoPagamentoAtual
                                                .
                                                Parcelas
                                                .
                                                Count >
                                            0)
                                            listaTodos
                                                .
                                                Add(
                                                    CondicaoPagamentoAtual);
                                        // Header fields come from the first row of each code block
                                        // and are not read again for later rows of the same code.
                                        CondicaoPagamentoAtual =
                                            new
                                                CondicaoPagamento(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                Codigo
                                            =
                                            reader[
                                                "Codigo"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                Nome
                                            =
                                            reader[
                                                "Nome"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                Tipo
                                            =
                                            reader[
                                                "Tipo"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                TipoNome
                                            =
                                            reader[
                                                "TipoNome"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                PercNegociacao
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "PercNegociacao"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                PercEntrada
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "PercEntrada"].ToString());
                                        // For a deleted term, NumPrestacoes and DiaVencimento come
                                        // back as 0, which parse without error.
                                        CondicaoPagamentoAtual
                                                .
                                                NumPrestacoes
                                            =
                                            int
                                                .
                                                Parse(
                                                    reader[
                                                        "NumPrestacoes"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                DiaVencimento
                                            =
                                            int
                                                .
                                                Parse(
                                                    reader[
                                                        "DiaVencimento"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                TaxaCredito
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "TaxaCredito"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                XComissao
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "XComissao"].ToString());
                                        CondicaoPagamentoAtual
                                                .
                                                Status
                                            =
                                            reader[
                                                "Status"].ToString(
                                                    )
                                                .
                                                Trim(
                                                    );
                                        CondicaoPagamentoAtual
                                                .
                                                ValorMinimo
                                            =
                                            decimal
                                                .
                                                Parse(
                                                    reader[
                                                        "ValorMinimo"].ToString());
                                        contador =
                                            0;
                                    }
                                    // The key is updated on every row, before the log number is
                                    // checked.
                                    chaveAnterior
                                        =
                                        codigo;
                                    // Each row carries the log number of its code's latest entry,
                                    // repeated on every parcel row of that code.
                                    long
                                        numeroLogg =
                                            Convert.ToInt64(
                                                reader[
                                                    "NUMERO"]);
                                    // The out value becomes the largest log number among the rows;
                                    // with input 500 and rows at 503 and 510 it ends at 510, and
                                    // with no rows it stays 500.
                                    if (numeroLogg >
                                        ultimoNumeroAtualizar)
                                        ultimoNumeroAtualizar =
                                            numeroLogg;
                                    // Each row becomes a parcel; a deleted term, or one without
                                    // parcels, yields a single blank parcel with zero values.
                                    CondicaoPagamentoParcela
                                        CondicaoPagamentoParcelaAtual =
                                            new
                                                CondicaoPagamentoParcela(
                                                    );
                                    // CodCPG comes from CodigoParcela, which is " " trimmed to ""
                                    // when the term has no parcel row.
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            CodCPG
                                        =
                                        reader[
                                            "CodigoParcela"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Parcela
                                        =
                                        reader[
                                            "Parcela"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    //renumera
                                    contador++;
                                    // The counter restarts at each new code. ParcelaInt is then 1,
                                    // 2, 3… in row order, not the stored parcel number.
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            ParcelaInt
                                        =
                                            contador;
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FormaContagem
                                        =
                                        reader[
                                            "FormaContagem"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FormaContagemNome
                                        =
                                        reader[
                                            "FormaContagemNome"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Dias
                                        =
                                        int
                                            .
                                            Parse(
                                                reader[
                                                    "Dias"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Taxa
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "Taxa"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            DescIncondicional
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "DescIncondicional"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Variacao
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "Variacao"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            DiasPermanencia
                                        =
                                        int
                                            .
                                            Parse(
                                                reader[
                                                    "DiasPermanencia"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            PercJuros
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "TaxaPermanencia"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            TaxaAdminist
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "TaxaAdminist"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FormaReajuste
                                        =
                                        reader[
                                            "FormaReajuste"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FormaReajusteNome
                                        =
                                        reader[
                                            "FormaReajusteNome"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Indice
                                        =
                                        reader[
                                            "Indice"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            PercMulta
                                        =
                                        decimal
                                            .
                                            Parse(
                                                reader[
                                                    "PercMulta"].ToString());
                                    // The coalesced 1900-01-01 marks a missing date, as in Ler and
                                    // Lista.
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            DataFixa
                                        =
                                        DateTime
                                            .
                                            Parse(
                                                reader[
                                                    "DataFixa"].ToString());
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FlagPaga
                                        =
                                        reader[
                                            "FlagPaga"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            FlagPagaNome
                                        =
                                        reader[
                                            "FlagPagaNome"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Bandeira
                                        =
                                        reader[
                                            "Bandeira"].ToString(
                                                )
                                            .
                                            Trim(
                                                );

                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Especie
                                            .
                                            Codigo
                                        =
                                        reader[
                                            "Especie"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    // The lookups run for every row; a deleted term's blank parcel
                                    // passes empty codes to them.
                                    EspecieDAL
                                        .Ler(
                                            CondicaoPagamentoParcelaAtual
                                            .
                                            Especie);

                                    CondicaoPagamentoParcelaAtual
                                            .
                                            Carteira
                                            .
                                            Codigo
                                        =
                                        reader[
                                            "Carteira"].ToString(
                                                )
                                            .
                                            Trim(
                                                );
                                    CarteiraDAL
                                        .Ler(CondicaoPagamentoParcelaAtual
                                            .
                                            Carteira);
                                    CondicaoPagamentoAtual
                                        .
                                        Parcelas.Add(
                                            CondicaoPagamentoParcelaAtual);
                                }
                                // The last group is added after the loop when it holds parcels, so
                                // with no rows at all the list stays empty.
                                if (CondicaoPagamentoAtual
                                        .
                                        Parcelas
                                        .
                                        Count >
                                    0)
                                    listaTodos
                                        .
                                        Add(
                                            CondicaoPagamentoAtual);
                            }
                            else
                                return
                                    new
                                        List<
                                            CondicaoPagamento
                                        >(
                                            );
                        }
                    }
                    // Each code appears once, because rn = 1 keeps one log row per code and that
                    // code's rows are contiguous after sorting.
                    return
                        listaTodos;
                }
            }
            catch (System
                       .
                       Exception
                       ex)
            {
                // The message text is the same one Lista uses.
                throw
                    new
                        System
                            .
                            Exception(
                                "RegraCreditoDAL - Falha na Lista." +
                                Environment
                                    .
                                    NewLine +
                                ex.Message);
            }
        }
        #endregion
    }
}

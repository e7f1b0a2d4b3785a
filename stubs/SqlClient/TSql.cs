// Stand-in for Microsoft.Data.SqlClient: turns the T-SQL the data layer sends into PostgreSQL.
// Own code written from the callers' SQL. It splits a batch into statements and, in each, rewrites
// [name], N'..', table hints (UPDLOCK as FOR UPDATE), TOP n (UPDATE TOP n too), CONVERT/CAST types, SCOPE_IDENTITY(), OUTPUT INSERTED,
// the date-part words of DATEADD/DATEDIFF/DATEPART, isnull, IIF, LIKE (case-insensitive as SQL Server's
// default collation, as are the text columns: citext), COUNT (int, as SQL Server) and the T-SQL DDL
// types and computed columns; @name parameters become $n.
// What PostgreSQL can define itself (+ on text, getdate, len, charindex...) is in Preparo.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Microsoft.Data.SqlClient
{
    /// <summary>
    /// Translates a T-SQL batch into PostgreSQL statements by working on tokens, not text. Traduzir
    /// tokenizes the batch and Separar cuts it into statements. Each statement then goes through a
    /// chain of rewriting passes before Montar prints it and numbers its parameters. DECLARE and
    /// SET of local variables emit nothing; their types and expressions are kept for the rest of
    /// the batch and spliced in as casts wherever the variable appears. Each pass takes and returns
    /// a token list, and some rely on an earlier pass, so their order in Traduzir matters.
    /// </summary>
    internal enum TipoToken { Nome, NomeQuoted, Texto, Parametro, Numero, Simbolo }

    internal sealed class Token
    {
        public TipoToken Tipo;
        public string Texto;
        public Token(TipoToken tipo, string texto) { Tipo = tipo; Texto = texto; }
        /// <summary>
        /// Only plain names and symbols can match a keyword. A quoted name such as [select], or a
        /// literal 'AS', is never taken for one. The comparison ignores case, so "as", "As" and
        /// "AS" all match.
        /// </summary>
        public bool E(string palavra) => (Tipo == TipoToken.Nome || Tipo == TipoToken.Simbolo) && string.Equals(Texto, palavra, StringComparison.OrdinalIgnoreCase);
        public override string ToString() => Texto;
    }

    /// <summary>One PostgreSQL statement, its parameter names in $n order.</summary>
    internal sealed class Instrucao
    {
        public string Sql;
        public List<string> Parametros = new List<string>();
    }

    /// <summary>
    /// Keeps no state between calls. The variable dictionaries of a batch are locals of Traduzir,
    /// so one call's DECLAREs never reach another call.
    /// </summary>
    internal static class TSql
    {
        // Words PostgreSQL reserves that SQL Server lets stand as plain column names.
        static readonly HashSet<string> ReservadasPg = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "limit", "analyse", "analyze", "array", "do", "only", "returning", "window", "leading", "trailing",
          "both", "placing", "symmetric", "asymmetric", "variadic", "lateral", "initially", "deferrable",
          "localtime", "localtimestamp", "user", "order", "desc", "asc", "group", "end", "default", "check",
          "column", "table", "select", "where", "from", "to", "when", "then", "case", "else", "on", "in", "is",
          "as", "and", "or", "not", "null", "all", "any", "some", "primary", "references", "unique", "union",
          "using", "with", "offset", "fetch", "constraint", "create", "current_date", "current_time",
          "current_timestamp", "current_user", "session_user", "distinct", "except", "false", "true", "for",
          "foreign", "grant", "having", "into", "intersect", "natural", "collate" };

        // Reserved in PostgreSQL only: as plain names in T-SQL they are quoted.
        static readonly HashSet<string> SoPg = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "limit", "returning", "analyse", "analyze", "do", "window", "array", "leading", "trailing",
          "both", "placing", "symmetric", "asymmetric", "variadic", "lateral", "initially", "deferrable", "localtime", "localtimestamp" };

        /// <summary>
        /// Table-hint words. Normalizar drops a whole parenthesised group whose first word is one
        /// of these, whether it follows WITH or comes right after a table name.
        /// </summary>
        static readonly HashSet<string> Dicas = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "nolock", "rowlock", "updlock", "readpast", "holdlock", "tablock", "tablockx", "xlock", "paglock",
          "readuncommitted", "readcommitted", "serializable", "repeatableread", "nowait" };

        /// <summary>
        /// Maps each date-part spelling, full or abbreviated, to one word, which Funcoes passes as
        /// a text argument. PostgreSQL has no DATEADD of its own, so the rewritten call needs a
        /// database function of that name that takes the part as text. An unknown part is passed
        /// lowercased as written.
        /// </summary>
        static readonly Dictionary<string, string> PartesData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["year"] = "year", ["yy"] = "year", ["yyyy"] = "year", ["quarter"] = "quarter", ["qq"] = "quarter", ["q"] = "quarter",
            ["month"] = "month", ["mm"] = "month", ["m"] = "month", ["dayofyear"] = "dayofyear", ["dy"] = "dayofyear", ["y"] = "dayofyear",
            ["day"] = "day", ["dd"] = "day", ["d"] = "day", ["week"] = "week", ["wk"] = "week", ["ww"] = "week",
            ["weekday"] = "weekday", ["dw"] = "weekday", ["hour"] = "hour", ["hh"] = "hour", ["minute"] = "minute", ["mi"] = "minute",
            ["n"] = "minute", ["second"] = "second", ["ss"] = "second", ["s"] = "second", ["millisecond"] = "millisecond", ["ms"] = "millisecond"
        };

        // CONVERT(varchar, date, style): the styles the data layer uses, as to_char patterns.
        static readonly Dictionary<int, string> Estilos = new Dictionary<int, string>
        {
            [103] = "DD/MM/YYYY", [3] = "DD/MM/YY", [101] = "MM/DD/YYYY", [104] = "DD.MM.YYYY", [105] = "DD-MM-YYYY",
            [112] = "YYYYMMDD", [111] = "YYYY/MM/DD", [102] = "YYYY.MM.DD", [23] = "YYYY-MM-DD", [108] = "HH24:MI:SS",
            [114] = "HH24:MI:SS:MS", [120] = "YYYY-MM-DD HH24:MI:SS", [121] = "YYYY-MM-DD HH24:MI:SS.MS",
            [126] = "YYYY-MM-DD\"T\"HH24:MI:SS.MS", [20] = "YYYY-MM-DD HH24:MI:SS", [21] = "YYYY-MM-DD HH24:MI:SS.MS"
        };

        /// <summary>Spellings of the names in the SQL text, so result columns keep the case the code asks for.</summary>
        public static void ColetarNomes(string sql, Dictionary<string, string> nomes)
        {
            // PostgreSQL folds unquoted names to lower case, so the keys are lowercased and the
            // first spelling met wins. For example, "SELECT CodItem FROM x" stores coditem →
            // CodItem. Parameters, literals and symbols are not recorded.
            foreach (var t in Tokenizar(sql))
                if ((t.Tipo == TipoToken.Nome || t.Tipo == TipoToken.NomeQuoted) && !nomes.ContainsKey(t.Texto.ToLowerInvariant()))
                    nomes[t.Texto.ToLowerInvariant()] = t.Texto;
        }

        public static List<Instrucao> Traduzir(string sql)
        {
            var lista = new List<Instrucao>();
            // T-SQL local variables: DECLARE @v type and SET @v = expr; later uses get the expression
            var tipos = new Dictionary<string, List<Token>>(StringComparer.OrdinalIgnoreCase);
            // Variable name → expression tokens, as written in DECLARE ... = or SET @v = and never
            // rewritten. A later SET of the same name replaces the expression.
            var valores = new Dictionary<string, List<Token>>(StringComparer.OrdinalIgnoreCase);
            foreach (var inst in Separar(Tokenizar(sql)))
            {
                var toks = inst;
                if (toks.Count == 0) continue;
                // For "DECLARE @a int = 1, @b varchar(10)", Argumentos splits at depth-0 commas
                // from index 1 on. The second part is [@b, varchar, (, 10, )]: j is 1, there is no
                // "=", and the type becomes [varchar, (, 10, )].
                if (toks[0].E("DECLARE") && toks.Count > 2 && toks[1].Tipo == TipoToken.Parametro)
                {
                    foreach (var dec in Argumentos(toks, 1, toks.Count))
                    {
                        if (dec.Count < 2 || dec[0].Tipo != TipoToken.Parametro) continue;
                        // j skips an optional AS after the name. The "=" cannot be at index 0,
                        // which is the parameter, so igual > 0 means there is an initial value.
                        int j = dec[1].E("AS") ? 2 : 1, igual = dec.FindIndex(x => x.E("="));
                        tipos[dec[0].Texto] = dec.GetRange(j, (igual < 0 ? dec.Count : igual) - j);
                        if (igual > 0) valores[dec[0].Texto] = dec.Skip(igual + 1).ToList();
                    }
                    continue;
                }
                // Any SET @v = expr is stored. The stored value is only used for names that also
                // have a DECLAREd type, because the substitution below looks up tipos first.
                if (toks[0].E("SET") && toks.Count > 3 && toks[1].Tipo == TipoToken.Parametro && toks[2].E("="))
                {
                    valores[toks[1].Texto] = toks.Skip(3).ToList();
                    continue;
                }
                // Each use of a declared variable becomes an inline cast. With "DECLARE @d date =
                // getdate()", a later "WHERE x < @d" becomes "WHERE x < CAST((getdate()) AS
                // date)". A declared variable without a value becomes CAST(NULL AS type). The
                // expression is evaluated afresh at each use.
                if (tipos.Count > 0)
                {
                    var troca = new List<Token>();
                    foreach (var k in toks)
                    {
                        if (k.Tipo != TipoToken.Parametro || !tipos.TryGetValue(k.Texto, out var tipo)) { troca.Add(k); continue; }
                        troca.Add(N("CAST")); troca.Add(S("("));
                        if (valores.TryGetValue(k.Texto, out var v)) { troca.Add(S("(")); troca.AddRange(v); troca.Add(S(")")); }
                        else troca.Add(N("NULL"));
                        troca.Add(N("AS")); troca.AddRange(tipo); troca.Add(S(")"));
                    }
                    toks = troca;
                }
                // Session options of SQL Server have no statement here and are dropped. This test
                // runs after substitution, but it only looks at keywords, which substitution
                // leaves alone.
                if (toks[0].E("SET") && toks.Count >= 3 && (toks[1].E("NOCOUNT") || toks[1].E("ANSI_NULLS") || toks[1].E("QUOTED_IDENTIFIER") || toks[1].E("DATEFORMAT") || toks[1].E("LANGUAGE")))
                    continue;
                if (toks[0].E("GO")) continue;
                bool ddl = toks[0].E("CREATE") || toks[0].E("ALTER");
                // The passes run in a set order. Normalizar goes first so that hints and dbo. are
                // gone and simple bracketed names are plain names before the other passes inspect
                // neighbouring tokens. UpdateTop must come before Top, which only removes TOP
                // after SELECT, DISTINCT or ALL. Output must come before ColunasUpdate, which
                // stops at RETURNING, so the moved OUTPUT list is not read as SET targets.
                toks = Normalizar(toks);
                toks = CaseVazio(toks);
                toks = Funcoes(toks);
                toks = UpdateTop(toks);
                toks = Top(toks, 0, toks.Count);
                toks = Output(toks);
                toks = ColunasInsert(toks);
                toks = ColunasUpdate(toks);
                toks = Paginacao(toks);
                // Extra SQL from Ddl, run after the statement that produced it.
                var extra = new List<string>();
                if (ddl) toks = Ddl(toks, extra);
                lista.Add(Montar(toks));
                foreach (var e in extra) lista.Add(new Instrucao { Sql = e });
            }
            return lista;
        }

        // ---------------------------------------------------------------- tokens

        internal static List<Token> Tokenizar(string s)
        {
            var r = new List<Token>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int f = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = f < 0 ? n : f + 2; continue; }
                // A name takes all its letters before this point is reached, so only an N that
                // starts a token gets here. Dropping it turns N'abc' into 'abc'.
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; continue; }
                // The token keeps its quotes and its doubled '' escapes, so Montar can print it
                // unchanged. An unclosed literal runs to the end of the text and gets a closing
                // quote.
                if (c == '\'')
                {
                    var sb = new StringBuilder("'");
                    i++;
                    while (i < n)
                    {
                        if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append("''"); i += 2; continue; } i++; break; }
                        sb.Append(s[i]); i++;
                    }
                    sb.Append('\'');
                    r.Add(new Token(TipoToken.Texto, sb.ToString()));
                    continue;
                }
                // [name] and "name" become NomeQuoted without the delimiters. The first closing ]
                // or " ends the name, or the end of the text when there is none.
                if (c == '[' || c == '"')
                {
                    char fim = c == '[' ? ']' : '"';
                    int f = s.IndexOf(fim, i + 1);
                    if (f < 0) f = n;
                    r.Add(new Token(TipoToken.NomeQuoted, s.Substring(i + 1, f - i - 1)));
                    i = f + 1;
                    continue;
                }
                // @@IDENTITY and other @@ names are plain names, not parameters, so Funcoes can
                // match @@IDENTITY and Montar never numbers them.
                if (c == '@' && i + 1 < n && s[i + 1] == '@')
                {
                    int f = i + 2; while (f < n && (char.IsLetterOrDigit(s[f]) || s[f] == '_')) f++;
                    r.Add(new Token(TipoToken.Nome, s.Substring(i, f - i))); i = f; continue;
                }
                if (c == '@')
                {
                    int f = i + 1; while (f < n && (char.IsLetterOrDigit(s[f]) || s[f] == '_' || s[f] == '#' || s[f] == '$')) f++;
                    r.Add(new Token(TipoToken.Parametro, s.Substring(i, f - i))); i = f; continue;
                }
                // Digits and dots form one number. An exponent is taken only when a digit follows
                // e or the sign after it: 1.5E-3 is one token, while in "1e" the e starts a name.
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int f = i;
                    while (f < n && (char.IsDigit(s[f]) || s[f] == '.')) f++;
                    if (f < n && (s[f] == 'e' || s[f] == 'E') && f + 1 < n && (char.IsDigit(s[f + 1]) || ((s[f + 1] == '-' || s[f + 1] == '+') && f + 2 < n && char.IsDigit(s[f + 2]))))
                    { f += 2; while (f < n && char.IsDigit(s[f])) f++; }
                    r.Add(new Token(TipoToken.Numero, s.Substring(i, f - i))); i = f; continue;
                }
                // A leading # keeps temporary-table names such as #tmp as one token.
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int f = i; while (f < n && (char.IsLetterOrDigit(s[f]) || s[f] == '_' || s[f] == '#' || s[f] == '$')) f++;
                    r.Add(new Token(TipoToken.Nome, s.Substring(i, f - i))); i = f; continue;
                }
                // Two-character operators are kept whole, and everything else becomes a
                // one-character symbol. T-SQL's !< and !> pass through unchanged.
                if (i + 1 < n)
                {
                    string d = s.Substring(i, 2);
                    if (d == "<>" || d == "!=" || d == "<=" || d == ">=" || d == "::" || d == "||" || d == "!<" || d == "!>" || d == "+=" || d == "-=")
                    { r.Add(new Token(TipoToken.Simbolo, d)); i += 2; continue; }
                }
                r.Add(new Token(TipoToken.Simbolo, c.ToString())); i++;
            }
            return r;
        }

        static bool ENome(Token t) => t.Tipo == TipoToken.Nome || t.Tipo == TipoToken.NomeQuoted;

        /// <summary>
        /// Expects t[abre] to be "(". Returns the index of the matching ")", or the last index when
        /// the parentheses never balance, so callers can still take a range.
        /// </summary>
        static int Fecha(List<Token> t, int abre)
        {
            int prof = 0;
            for (int i = abre; i < t.Count; i++)
            {
                if (t[i].E("(")) prof++;
                else if (t[i].E(")")) { prof--; if (prof == 0) return i; }
            }
            return t.Count - 1;
        }

        // A batch without semicolons: a statement starts at a depth-0 INSERT/UPDATE/DELETE, or a SELECT
        // that is not part of a UNION or of INSERT ... SELECT.
        static List<List<Token>> Separar(List<Token> t)
        {
            var res = new List<List<Token>>();
            var atual = new List<Token>();
            int prof = 0;
            bool viuValues = false;
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                // Only depth-0 words can start a statement, so a SELECT inside parentheses never
                // splits the batch.
                if (k.E("(")) prof++;
                if (k.E(")")) prof--;
                if (prof == 0 && k.E(";")) { res.Add(atual); atual = new List<Token>(); viuValues = false; continue; }
                if (prof == 0 && atual.Count > 0 && k.Tipo == TipoToken.Nome)
                {
                    var ini = atual[0];
                    bool dml = ini.E("SELECT") || ini.E("INSERT") || ini.E("UPDATE") || ini.E("DELETE") || ini.E("WITH");
                    var ant = atual[atual.Count - 1];
                    bool novo = false;
                    // After ON or THEN an INSERT/UPDATE/DELETE is part of the statement, as in ON
                    // DELETE CASCADE or a MERGE branch. A statement that opened with WITH keeps
                    // its main DML.
                    if (dml && (k.E("INSERT") || k.E("UPDATE") || k.E("DELETE")) && !ant.E("ON") && !ant.E("THEN") && !ini.E("WITH"))
                        novo = true;
                    else if (dml && k.E("SELECT") && !ant.E("UNION") && !ant.E("ALL") && !ant.E("EXCEPT") && !ant.E("INTERSECT") && !ant.E("(")
                             && !(ini.E("INSERT") && !viuValues) && !(ini.E("WITH") && ant.E(")")))
                        novo = true;
                    else if ((ini.E("DECLARE") || ini.E("SET")) && (k.E("DECLARE") || k.E("SET") || k.E("SELECT") || k.E("INSERT") || k.E("UPDATE") || k.E("DELETE") || k.E("WITH")))
                        novo = true;
                    else if (dml && (k.E("DECLARE") || (k.E("SET") && !ini.E("UPDATE") && i + 1 < t.Count && t[i + 1].Tipo == TipoToken.Parametro)))
                        novo = true;
                    else if (k.E("GO") && (i + 1 == t.Count || !t[i + 1].E(".")))
                    { res.Add(atual); atual = new List<Token>(); viuValues = false; continue; }
                    // For example, "INSERT INTO t VALUES (1) SELECT @@IDENTITY" gives two
                    // statements because VALUES was seen. "INSERT INTO t SELECT ..." stays one
                    // statement, as does "WITH c AS (...) SELECT", where the SELECT follows ")".
                    if (novo) { res.Add(atual); atual = new List<Token>(); viuValues = false; }
                }
                if (prof == 0 && k.E("VALUES")) viuValues = true;
                atual.Add(k);
            }
            res.Add(atual);
            // Empty pieces, as from ";;" or a trailing semicolon, are dropped.
            return res.Where(x => x.Count > 0).ToList();
        }

        // ---------------------------------------------------------------- names, hints, literals

        static List<Token> Normalizar(List<Token> t)
        {
            var r = new List<Token>();
            bool trava = false;
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                if (k.Tipo == TipoToken.NomeQuoted)
                {
                    // A bracketed name made only of letters, digits and _ is unbracketed, so
                    // PostgreSQL folds it like any other name. A reserved one stays quoted but in
                    // lower case. For example, [CodItem] gives CodItem, [Order] gives "order", and
                    // [Cod Item] stays quoted as it is.
                    bool simples = k.Texto.Length > 0 && k.Texto.All(ch => char.IsLetterOrDigit(ch) || ch == '_') && !char.IsDigit(k.Texto[0]);
                    if (simples)
                        k = ReservadasPg.Contains(k.Texto) ? new Token(TipoToken.NomeQuoted, k.Texto.ToLowerInvariant()) : new Token(TipoToken.Nome, k.Texto);
                }
                else if (k.Tipo == TipoToken.Nome && SoPg.Contains(k.Texto))
                    k = new Token(TipoToken.NomeQuoted, k.Texto.ToLowerInvariant());
                // 'alias' after AS is a name
                if (k.Tipo == TipoToken.Texto && r.Count > 0 && r[r.Count - 1].E("AS") && k.Texto.Length >= 2)
                    k = new Token(TipoToken.NomeQuoted, k.Texto.Substring(1, k.Texto.Length - 2).Replace("''", "'"));
                // dbo. prefixes
                if (k.E("dbo") && i + 1 < t.Count && t[i + 1].E(".")) { i++; continue; }
                // table hints: WITH (NOLOCK ...) and (NOLOCK)
                if ((k.E("WITH") && i + 2 < t.Count && t[i + 1].E("(") && Dicas.Contains(t[i + 2].Texto))
                    || (k.E("(") && i + 1 < t.Count && Dicas.Contains(t[i + 1].Texto) && r.Count > 0 && ENome(r[r.Count - 1])))
                {
                    // For the WITH form, Fecha starts at the "(" after WITH. The loop resumes
                    // after the closing ")", so the whole hint group is left out of r.
                    int f = Fecha(t, k.E("(") ? i : i + 1);
                    trava |= t.Skip(i).Take(f - i).Any(x => x.E("UPDLOCK") || x.E("XLOCK"));
                    i = f;
                    continue;
                }
                r.Add(k);
            }
            // SELECT ... WITH (UPDLOCK): the rows read stay locked until the transaction ends
            if (trava && r.Count > 0 && r[0].E("SELECT")) { r.Add(N("FOR")); r.Add(N("UPDATE")); }
            return r;
        }

        // ---------------------------------------------------------------- functions

        static Token N(string s) => new Token(TipoToken.Nome, s);
        static Token S(string s) => new Token(TipoToken.Simbolo, s);

        /// <summary>
        /// Copies tokens while rewriting the calls it recognises. It recurses into the argument
        /// lists it rebuilds, and any other "(" and its contents pass through the loop in turn.
        /// </summary>
        static List<Token> Funcoes(List<Token> t)
        {
            var r = new List<Token>();
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                bool chamada = k.Tipo == TipoToken.Nome && i + 1 < t.Count && t[i + 1].E("(");
                if (chamada && (k.E("isnull") || k.E("coalesce")))
                {
                    // isnull(x, '') and isnull(x, ' '): SQL Server turns the blank into the type of x (0, 1900-01-01 ...)
                    int fecha = Fecha(t, i + 1);
                    var args = Argumentos(t, i + 2, fecha);
                    // Only two arguments whose second is a single blank literal take this path.
                    // isnull(Obs, '') gives sqlclient_vazio(Obs), and isnull(Qtd, ' ') gives
                    // sqlclient_vazio(Qtd, ' ').
                    if (args.Count == 2 && args[1].Count == 1 && args[1][0].Tipo == TipoToken.Texto && args[1][0].Texto.Trim('\'').Trim() == "")
                    {
                        r.Add(N("sqlclient_vazio")); r.Add(S("(")); r.AddRange(Funcoes(args[0]));
                        if (args[1][0].Texto != "''") { r.Add(S(",")); r.Add(args[1][0]); }
                        r.Add(S(")"));
                        i = fecha;
                        continue;
                    }
                    // coalesce(min(x), 0): SQL Server turns the 0 into the type of the column (1900-01-01 for a date)
                    if (args.Count == 2 && args[1].Count == 1 && args[1][0].Tipo == TipoToken.Numero && args[1][0].Texto == "0"
                        && args[0].Count > 2 && (args[0][0].E("min") || args[0][0].E("max")) && Fecha(args[0], 1) == args[0].Count - 1)
                    {
                        r.Add(N("sqlclient_vazio")); r.Add(S("(")); r.AddRange(Funcoes(args[0])); r.Add(S(")"));
                        i = fecha;
                        continue;
                    }
                    // Any other isnull or coalesce is just renamed, and the "(" and arguments that
                    // follow are handled by the loop.
                    r.Add(N("coalesce"));
                    continue;
                }
                // && binds before ||, so @@IDENTITY matches with no parentheses after it.
                // SCOPE_IDENTITY() is numeric in SQL Server, hence the cast of lastval(), which is
                // the session's last sequence value.
                if (chamada && k.E("scope_identity") || k.E("@@IDENTITY"))
                {
                    if (chamada) i = Fecha(t, i + 1);
                    r.AddRange(new[] { N("CAST"), S("("), N("lastval"), S("("), S(")"), N("AS"), N("numeric"), S(")") });
                    continue;
                }
                // Needs the part to be one token, so the comma sits at i + 3. For example,
                // DATEADD(mm, -1, d) gives dateadd('month', -1, d): i += 2 skips "(" and the part,
                // and the loop copies the rest.
                if (chamada && (k.E("DATEADD") || k.E("DATEDIFF") || k.E("DATEPART") || k.E("DATENAME")) && i + 3 < t.Count && t[i + 3].E(","))
                {
                    string parte = PartesData.TryGetValue(t[i + 2].Texto.Trim('\''), out var p) ? p : t[i + 2].Texto.Trim('\'').ToLowerInvariant();
                    r.Add(N(k.Texto.ToLowerInvariant())); r.Add(S("(")); r.Add(new Token(TipoToken.Texto, "'" + parte + "'"));
                    i += 2;
                    continue;
                }
                if (chamada && k.E("CONVERT"))
                {
                    int fecha = Fecha(t, i + 1);
                    var args = Argumentos(t, i + 2, fecha);
                    var tipo = args[0];
                    var expr = Funcoes(args.Count > 1 ? args[1] : new List<Token>());
                    // Tipo gives "varchar" for a bare varchar, so CONVERT(varchar, x) casts
                    // without a length.
                    string tipoPg = Tipo(tipo);
                    int estilo = -1;
                    if (args.Count > 2 && args[2].Count == 1 && args[2][0].Tipo == TipoToken.Numero) estilo = int.Parse(args[2][0].Texto, CultureInfo.InvariantCulture);
                    bool texto = tipoPg.StartsWith("varchar") || tipoPg.StartsWith("char") || tipoPg == "text";
                    bool data = tipoPg == "date" || tipoPg.StartsWith("timestamp");
                    // For example, CONVERT(varchar(10), DtInv, 103) gives CAST(to_char(DtInv,
                    // 'DD/MM/YYYY') AS varchar(10)). A style missing from Estilos falls to the
                    // plain cast below, and so does one given as an expression, because only a
                    // single number token is read.
                    if (estilo >= 0 && Estilos.TryGetValue(estilo, out var fmt) && texto)
                    {
                        r.Add(N("CAST")); r.Add(S("(")); r.Add(N("to_char")); r.Add(S("("));
                        r.AddRange(expr); r.Add(S(",")); r.Add(new Token(TipoToken.Texto, "'" + fmt + "'")); r.Add(S(")"));
                        r.Add(N("AS")); r.Add(N(tipoPg)); r.Add(S(")"));
                    }
                    else if (estilo >= 0 && Estilos.TryGetValue(estilo, out fmt) && data)
                    {
                        r.Add(N("CAST")); r.Add(S("(")); r.Add(N("to_timestamp")); r.Add(S("(")); r.Add(N("CAST")); r.Add(S("("));
                        r.AddRange(expr); r.Add(N("AS")); r.Add(N("text")); r.Add(S(")")); r.Add(S(",")); r.Add(new Token(TipoToken.Texto, "'" + fmt + "'")); r.Add(S(")"));
                        r.Add(N("AS")); r.Add(N(tipoPg)); r.Add(S(")"));
                    }
                    else
                    {
                        r.Add(N("CAST")); r.Add(S("(")); r.AddRange(expr); r.Add(N("AS")); r.Add(N(tipoPg)); r.Add(S(")"));
                    }
                    i = fecha;
                    continue;
                }
                if (chamada && (k.E("CAST") || k.E("TRY_CAST")))
                {
                    int fecha = Fecha(t, i + 1);
                    int prof = 0, asPos = -1;
                    // The last depth-0 AS separates the value from the type, so an AS inside a
                    // nested CAST is not taken.
                    for (int j = i + 2; j < fecha; j++)
                    {
                        if (t[j].E("(")) prof++; else if (t[j].E(")")) prof--;
                        else if (prof == 0 && t[j].E("AS")) asPos = j;
                    }
                    // Without a depth-0 AS nothing is rewritten here. The name then falls through
                    // to the later checks and is copied as written.
                    if (asPos > 0)
                    {
                        // char(n) cuts as SQL Server's does, then is citext as the text columns, so a
                        // CASE can mix it with them (SQL Server's CASE takes varchar over char)
                        string tipoPg = Tipo(t.GetRange(asPos + 1, fecha - asPos - 1));
                        // Tipo turns a bare char into varchar, so only a sized char such as CAST(x
                        // AS char(3)) is wrapped: CAST(CAST(x AS char(3)) AS citext).
                        bool fixo = tipoPg.StartsWith("char");
                        r.Add(N("CAST")); r.Add(S("("));
                        if (fixo) { r.Add(N("CAST")); r.Add(S("(")); }
                        r.AddRange(Funcoes(t.GetRange(i + 2, asPos - i - 2)));
                        r.Add(N("AS")); r.Add(N(tipoPg)); r.Add(S(")"));
                        if (fixo) { r.Add(N("AS")); r.Add(N("citext")); r.Add(S(")")); }
                        i = fecha;
                        continue;
                    }
                }
                if (chamada && (k.E("COUNT") || k.E("COUNT_BIG")))
                {
                    int fecha = Fecha(t, i + 1);
                    // A windowed COUNT(...) OVER is only renamed. A plain COUNT(*) becomes
                    // CAST(count(*) AS int), the int that SQL Server returns. COUNT_BIG is renamed
                    // to PostgreSQL's bigint count.
                    bool janela = fecha + 1 < t.Count && t[fecha + 1].E("OVER");
                    if (!janela && k.E("COUNT"))
                    {
                        r.Add(N("CAST")); r.Add(S("(")); r.Add(N("count"));
                        // The range starts at the "(" and ends at its ")", so the parentheses are
                        // copied along with the arguments.
                        r.AddRange(Funcoes(t.GetRange(i + 1, fecha - i)));
                        r.Add(N("AS")); r.Add(N("int")); r.Add(S(")"));
                        i = fecha;
                        continue;
                    }
                    r.Add(N("count")); continue;
                }
                // CHAR(65) and NCHAR(65) become chr(65).
                if (chamada && (k.E("CHAR") || k.E("NCHAR"))) { r.Add(N("chr")); continue; }
                // TRIM(x) as a function, so that TRIM of a number works as in SQL Server (btrim(numeric) in Preparo)
                if (chamada && k.E("TRIM") && !t.GetRange(i + 2, Fecha(t, i + 1) - i - 2).Any(x => x.E("FROM") || x.E("BOTH") || x.E("LEADING") || x.E("TRAILING")))
                { r.Add(N("btrim")); continue; }
                // IIF(c, a, b): CASE WHEN c THEN a ELSE b END
                if (chamada && k.E("IIF"))
                {
                    // Expects exactly three arguments. With fewer, args[2] throws before anything
                    // is written.
                    int fecha = Fecha(t, i + 1);
                    var args = Argumentos(t, i + 2, fecha);
                    r.Add(N("CASE")); r.Add(N("WHEN")); r.AddRange(Funcoes(args[0])); r.Add(N("THEN")); r.AddRange(Funcoes(args[1]));
                    r.Add(N("ELSE")); r.AddRange(Funcoes(args[2])); r.Add(N("END"));
                    i = fecha;
                    continue;
                }
                // LIKE becomes ILIKE, and NOT LIKE becomes NOT ILIKE the same way.
                if (k.E("LIKE")) { r.Add(N("ILIKE")); continue; }
                r.Add(k);
            }
            return r;
        }

        // CASE ... THEN '' (or ' ') ... THEN <number> END: SQL Server gives 0 (or 1900-01-01) for the '' of a
        // non-text CASE; here the '' branches give NULL and sqlclient_vazio turns NULL into the
        // type's blank value.
        static List<Token> CaseVazio(List<Token> t)
        {
            var r = new List<Token>();
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].E("CASE")) { r.Add(t[i]); continue; }
                int fim = FimCase(t, i);
                // Nested CASEs are handled first by recursing on the body, so each level sees its
                // inner CASEs already rewritten.
                var corpo = CaseVazio(t.GetRange(i + 1, fim - i - 1));
                // values: after THEN/ELSE up to the next WHEN/ELSE at this level
                var valores = new List<(int ini, int fim)>();
                // prof and casos keep a THEN or ELSE inside parentheses or a nested CASE from
                // counting as one of this CASE's values.
                int prof = 0, casos = 0;
                for (int j = 0; j < corpo.Count; j++)
                {
                    var k = corpo[j];
                    if (k.E("(")) prof++; else if (k.E(")")) prof--;
                    else if (k.E("CASE")) casos++; else if (k.E("END")) casos--;
                    if (prof != 0 || casos != 0 || !(k.E("THEN") || k.E("ELSE"))) continue;
                    int f = j + 1, p2 = 0, c2 = 0;
                    for (; f < corpo.Count; f++)
                    {
                        if (corpo[f].E("(")) p2++; else if (corpo[f].E(")")) p2--;
                        else if (corpo[f].E("CASE")) c2++; else if (corpo[f].E("END")) c2--;
                        if (p2 == 0 && c2 == 0 && (corpo[f].E("WHEN") || corpo[f].E("ELSE"))) break;
                    }
                    // Each value is the half-open range [j + 1, f) of the body.
                    valores.Add((j + 1, f));
                }
                // '' or blanks such as ' ' (a text CASE without '' keeps its ' ', as coalesce(x, ' ') does)
                bool vazio(int a, int b) => b - a == 1 && corpo[a].Tipo == TipoToken.Texto && corpo[a].Texto.Trim('\'').Trim() == "";
                bool temVazio = valores.Any(v => vazio(v.ini, v.fim));
                // A value that is not a single literal, such as a number, a column or an
                // expression, makes the CASE non-text. A CASE whose values are all literals, like
                // THEN '' ELSE 'X', is left unchanged.
                bool temOutro = valores.Any(v => !(v.fim - v.ini == 1 && corpo[v.ini].Tipo == TipoToken.Texto));
                if (temVazio && temOutro)
                {
                    var brancos = valores.Where(v => vazio(v.ini, v.fim)).Select(v => corpo[v.ini]).ToList();
                    // CASE WHEN a THEN '' ELSE Qtd END becomes sqlclient_vazio(CASE WHEN a THEN
                    // NULL ELSE Qtd END). When every blank is like ' ', the first one is passed as
                    // a second argument. If any blank is exactly '', no second argument is given.
                    var branco = brancos.All(k => k.Texto != "''") ? brancos[0] : null;
                    foreach (var v in valores.Where(v => vazio(v.ini, v.fim))) corpo[v.ini] = N("NULL");
                    r.Add(N("sqlclient_vazio")); r.Add(S("(")); r.Add(t[i]); r.AddRange(corpo); r.Add(t[fim]);
                    if (branco != null) { r.Add(S(",")); r.Add(branco); }
                    r.Add(S(")"));
                }
                else { r.Add(t[i]); r.AddRange(corpo); if (fim < t.Count) r.Add(t[fim]); }
                i = fim;
            }
            return r;
        }

        static int FimCase(List<Token> t, int ini)
        {
            int casos = 0;
            for (int i = ini; i < t.Count; i++)
            {
                if (t[i].E("CASE")) casos++;
                else if (t[i].E("END")) { casos--; if (casos == 0) return i; }
            }
            return t.Count - 1;
        }

        /// <summary>
        /// Splits [ini, fim) at depth-0 commas and always returns at least one list. An empty "()"
        /// gives one empty argument, so args[0] exists.
        /// </summary>
        static List<List<Token>> Argumentos(List<Token> t, int ini, int fim)
        {
            var res = new List<List<Token>>();
            var atual = new List<Token>();
            int prof = 0;
            for (int j = ini; j < fim; j++)
            {
                if (t[j].E("(")) prof++; else if (t[j].E(")")) prof--;
                if (prof == 0 && t[j].E(",")) { res.Add(atual); atual = new List<Token>(); continue; }
                atual.Add(t[j]);
            }
            res.Add(atual);
            return res;
        }

        /// <summary>A T-SQL type (tokens) as the PostgreSQL type.</summary>
        static string Tipo(List<Token> tipo)
        {
            // An empty token list gives text. The arguments are joined without spaces: the tokens
            // "(", "50", ")" give "(50)", so nvarchar(50) becomes varchar(50) and decimal(18,2)
            // passes through by the default case.
            string nome = tipo.Count > 0 ? tipo[0].Texto.ToLowerInvariant() : "text";
            string args = tipo.Count > 1 ? string.Concat(tipo.Skip(1).Select(x => x.Texto)) : "";
            // max is found anywhere in the arguments, so nvarchar(max) becomes text.
            bool max = args.IndexOf("max", StringComparison.OrdinalIgnoreCase) >= 0;
            switch (nome)
            {
                case "bit": return "boolean";
                case "datetime": case "datetime2": case "smalldatetime": return "timestamp";
                case "datetimeoffset": return "timestamptz";
                case "money": return "numeric(19,4)";
                case "smallmoney": return "numeric(10,4)";
                case "float": return "double precision";
                case "tinyint": return "smallint";
                case "nvarchar": case "varchar": case "sysname": return max ? "text" : (args == "" ? "varchar" : "varchar" + args);
                case "nchar": case "char": return args == "" ? "varchar" : "char" + args;
                case "ntext": case "text": case "xml": case "sql_variant": return "text";
                // T-SQL's timestamp is rowversion, a binary value, so it maps to bytea rather than
                // to PostgreSQL's timestamp.
                case "image": case "varbinary": case "binary": case "rowversion": case "timestamp": return "bytea";
                case "uniqueidentifier": return "uuid";
                case "int": case "integer": return "int";
                default: return nome + args;
            }
        }

        // ---------------------------------------------------------------- TOP n -> LIMIT n

        static List<Token> Top(List<Token> t, int ini, int fim)
        {
            // scope [ini, fim): rewrite inner parenthesised scopes first, then this one
            var r = new List<Token>();
            // Only the first non-PERCENT TOP of a scope sets the limit.
            List<Token> limite = null;
            for (int i = ini; i < fim; i++)
            {
                var k = t[i];
                if (k.E("("))
                {
                    // Clamped so that an unbalanced "(" never reads past this scope's end.
                    int f = Math.Min(Fecha(t, i), fim - 1);
                    r.Add(k);
                    r.AddRange(Top(t, i + 1, f));
                    if (f < fim && t[f].E(")")) r.Add(t[f]);
                    i = f;
                    continue;
                }
                // Only a TOP right after SELECT, DISTINCT or ALL is moved. For example, SELECT TOP
                // 1 a FROM t ORDER BY a becomes SELECT a FROM t ORDER BY a LIMIT 1, and in (SELECT
                // TOP 1 x FROM u) the LIMIT ends up before the ")".
                if (k.E("TOP") && r.Count > 0 && (r[r.Count - 1].E("SELECT") || r[r.Count - 1].E("DISTINCT") || r[r.Count - 1].E("ALL")) && i + 1 < fim)
                {
                    int j = i + 1;
                    List<Token> n;
                    if (t[j].E("(")) { int f = Fecha(t, j); n = t.GetRange(j + 1, f - j - 1); j = f + 1; }
                    else { n = new List<Token> { t[j] }; j++; }
                    // TOP n PERCENT and WITH TIES are removed but set no LIMIT, so that TOP adds
                    // no row limit.
                    bool percent = j < fim && t[j].E("PERCENT");
                    if (percent) j++;
                    if (j < fim && t[j].E("WITH") && j + 1 < fim && t[j + 1].E("TIES")) j += 2;
                    if (!percent && limite == null) limite = n;
                    i = j - 1;
                    continue;
                }
                r.Add(k);
            }
            if (limite != null)
            {
                r.Add(N("LIMIT"));
                r.AddRange(limite);
            }
            return r;
        }

        // UPDATE TOP (n) t SET ... WHERE c -> UPDATE t SET ... WHERE ctid IN (SELECT ctid FROM t WHERE c LIMIT n)
        static List<Token> UpdateTop(List<Token> t)
        {
            // Acts only when TOP directly follows UPDATE.
            if (t.Count < 5 || !t[0].E("UPDATE") || !t[1].E("TOP")) return t;
            int j = 2;
            List<Token> n;
            if (t[j].E("(")) { int f = Fecha(t, j); n = t.GetRange(j + 1, f - j - 1); j = f + 1; }
            else { n = new List<Token> { t[j] }; j++; }
            // w is the first depth-0 WHERE, or the end of the statement when there is none.
            int w = t.Count, prof = 0;
            for (int i = j; i < t.Count; i++)
            {
                if (t[i].E("(")) prof++; else if (t[i].E(")")) prof--;
                else if (prof == 0 && t[i].E("WHERE")) { w = i; break; }
            }
            var r = new List<Token> { t[0] };
            r.AddRange(t.GetRange(j, w - j));
            // t[j] is the first token after TOP (n), used as the table of the subquery. ctid is
            // PostgreSQL's row address. For example, UPDATE TOP (1) fila SET lido = 1 WHERE lido =
            // 0 becomes UPDATE fila SET lido = 1 WHERE ctid IN (SELECT ctid FROM fila WHERE lido =
            // 0 LIMIT 1).
            r.AddRange(new[] { N("WHERE"), N("ctid"), N("IN"), S("("), N("SELECT"), N("ctid"), N("FROM"), t[j] });
            r.AddRange(t.GetRange(w, t.Count - w));
            r.Add(N("LIMIT")); r.AddRange(n); r.Add(S(")"));
            return r;
        }

        // ---------------------------------------------------------------- OUTPUT INSERTED -> RETURNING

        static List<Token> Output(List<Token> t)
        {
            int prof = 0;
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].E("(")) prof++; else if (t[i].E(")")) prof--;
                // Only the first depth-0 OUTPUT is handled, since the method returns after
                // rewriting it.
                if (prof != 0 || !t[i].E("OUTPUT")) continue;
                int j = i + 1, p = 0;
                var lista = new List<Token>();
                for (; j < t.Count; j++)
                {
                    if (t[j].E("(")) p++; else if (t[j].E(")")) p--;
                    if (p == 0 && (t[j].E("VALUES") || t[j].E("SELECT") || t[j].E("DEFAULT") || t[j].E("WHERE") || t[j].E("FROM") || t[j].E("INTO"))) break;
                    // The INSERTED. and DELETED. prefixes are dropped, leaving the bare column.
                    if ((t[j].E("INSERTED") || t[j].E("DELETED")) && j + 1 < t.Count && t[j + 1].E(".")) { j++; continue; }
                    lista.Add(t[j]);
                }
                // The OUTPUT list is cut out and appended at the end. For example, INSERT INTO t
                // (a) OUTPUT INSERTED.Id VALUES (1) becomes INSERT INTO t (a) VALUES (1) RETURNING
                // Id.
                var r = t.Take(i).Concat(t.Skip(j)).ToList();
                r.Add(N("RETURNING"));
                r.AddRange(lista);
                return r;
            }
            return t;
        }

        // INSERT INTO t (t.a, x.t.b) -> INSERT INTO t (a, b)
        static List<Token> ColunasInsert(List<Token> t)
        {
            if (t.Count < 4 || !t[0].E("INSERT")) return t;
            int abre = -1;
            for (int i = 1; i < t.Count; i++)
            {
                // The column list is the first "(" before VALUES or SELECT. Without one, as in
                // INSERT INTO t VALUES (...), the statement is returned unchanged.
                if (t[i].E("(")) { abre = i; break; }
                if (t[i].E("VALUES") || t[i].E("SELECT")) break;
            }
            if (abre < 0) return t;
            int fecha = Fecha(t, abre);
            var r = t.Take(abre + 1).ToList();
            for (int i = abre + 1; i < fecha; i++)
            {
                // A name followed by "." is dropped together with the dot, so only the last part
                // of t.a or x.t.b stays.
                if (ENome(t[i]) && i + 1 < fecha && t[i + 1].E(".")) { i++; continue; }
                r.Add(t[i]);
            }
            r.AddRange(t.Skip(fecha));
            return r;
        }

        // UPDATE t SET t.a = 1, t.b = 2 -> UPDATE t SET a = 1, b = 2
        static List<Token> ColunasUpdate(List<Token> t)
        {
            if (t.Count < 4 || !t[0].E("UPDATE")) return t;
            // PostgreSQL's UPDATE does not take a table name in a SET target, so each target keeps
            // only the last part of its dotted chain.
            int set = t.FindIndex(x => x.E("SET"));
            if (set < 0) return t;
            var r = t.Take(set + 1).ToList();
            int prof = 0;
            bool alvo = true;
            for (int i = set + 1; i < t.Count; i++)
            {
                var k = t[i];
                if (k.E("(")) prof++; else if (k.E(")")) prof--;
                // The first depth-0 WHERE, FROM or RETURNING ends the SET list, and the rest is
                // copied unchanged.
                if (prof == 0 && (k.E("WHERE") || k.E("FROM") || k.E("RETURNING"))) { r.AddRange(t.Skip(i)); break; }
                // alvo is true at the start of each assignment, so only the target is stripped.
                // SET t.a = x.b becomes SET a = x.b.
                if (prof == 0 && k.E(",")) alvo = true;
                else if (alvo && ENome(k))
                {
                    int j = i;
                    while (j + 2 < t.Count && t[j + 1].E(".") && ENome(t[j + 2])) j += 2;
                    r.Add(t[j]);
                    i = j;
                    alvo = false;
                    continue;
                }
                r.Add(k);
            }
            return r;
        }

        // OFFSET x ROWS / FETCH NEXT x ROWS: PostgreSQL wants an expression there in parentheses
        static List<Token> Paginacao(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                // Looks at OFFSET, and at NEXT or FIRST right after FETCH.
                if (!(t[i].E("OFFSET") || ((t[i].E("NEXT") || t[i].E("FIRST")) && i > 0 && t[i - 1].E("FETCH")))) continue;
                int j = i + 1, prof = 0;
                while (j < t.Count && !(prof == 0 && (t[j].E("ROWS") || t[j].E("ROW"))))
                {
                    if (t[j].E("(")) prof++; else if (t[j].E(")")) prof--;
                    // A ")" that closes an outer group ends the search. t[j] is then no ROWS, and
                    // the check below skips it.
                    if (prof < 0) break;
                    j++;
                }
                // A single token, as in OFFSET 10 ROWS, is left as is. OFFSET @p * 10 ROWS becomes
                // OFFSET ( @p * 10 ) ROWS.
                if (j >= t.Count || !(t[j].E("ROWS") || t[j].E("ROW")) || j - i <= 2) continue;
                t.Insert(j, S(")"));
                t.Insert(i + 1, S("("));
                // The list is changed in place. After the two inserts, j + 1 is the added ")", so
                // the loop moves on to ROWS.
                i = j + 1;
            }
            return t;
        }

        // ---------------------------------------------------------------- DDL

        static List<Token> Ddl(List<Token> t, List<string> extra)
        {
            // CREATE TABLE name ( coldef, ... ) [ON PRIMARY ...]
            var r = new List<Token>();
            bool criaTabela = t.Count > 3 && t[0].E("CREATE") && t[1].E("TABLE");
            bool alteraAdd = t.Count > 4 && t[0].E("ALTER") && t[1].E("TABLE");
            var nomes = new List<string>();
            if (criaTabela)
            {
                // The table name is the token before the first "(". It is recorded first, followed
                // by each column name that DefColuna adds.
                int abre = t.FindIndex(x => x.E("("));
                int fecha = Fecha(t, abre);
                nomes.Add(t[abre - 1].Texto);
                r.AddRange(t.Take(abre + 1));
                // Each depth-0 part of the list is a column or a table constraint, and each goes
                // through DefColuna.
                var defs = Argumentos(t, abre + 1, fecha);
                for (int d = 0; d < defs.Count; d++)
                {
                    if (d > 0) r.Add(S(","));
                    r.AddRange(DefColuna(defs[d], nomes));
                }
                r.Add(S(")"));
                // ON [PRIMARY], TEXTIMAGE_ON ... dropped
            }
            else if (alteraAdd)
            {
                // ALTER TABLE t ADD col type becomes ADD COLUMN IF NOT EXISTS, so running it again
                // does not fail. ADD CONSTRAINT, PRIMARY or FOREIGN, and any ALTER without ADD,
                // pass unchanged.
                int add = t.FindIndex(x => x.E("ADD"));
                if (add > 0 && add + 1 < t.Count && !t[add + 1].E("CONSTRAINT") && !t[add + 1].E("PRIMARY") && !t[add + 1].E("FOREIGN"))
                {
                    r.AddRange(t.Take(add + 1));
                    r.Add(N("COLUMN")); r.Add(N("IF")); r.Add(N("NOT")); r.Add(N("EXISTS"));
                    r.AddRange(DefColuna(t.Skip(add + 1).ToList(), nomes));
                }
                else r = t;
            }
            else r = t;
            if (nomes.Count > 0)
                extra.Add("INSERT INTO sqlclient_nomes (nome) SELECT unnest(ARRAY[" + string.Join(",", nomes.Select(x => "'" + x.Replace("'", "''") + "'")) + "]) ON CONFLICT DO NOTHING");
            return r;
        }

        static List<Token> DefColuna(List<Token> d, List<string> nomes)
        {
            if (d.Count == 0) return d;
            // A table constraint keeps its tokens, minus CLUSTERED and NONCLUSTERED.
            if (d[0].E("CONSTRAINT") || d[0].E("PRIMARY") || d[0].E("UNIQUE") || d[0].E("FOREIGN") || d[0].E("CHECK"))
                return d.Where(x => !x.E("CLUSTERED") && !x.E("NONCLUSTERED")).ToList();
            var r = new List<Token> { d[0] };
            nomes.Add(d[0].Texto);
            // computed column name AS (expr): a stored generated column, typed numeric (PostgreSQL
            // wants a type; the schema's computed columns are quantities)
            if (d.Count > 2 && d[1].E("AS"))
            {
                // For example, Total AS (Qtd * VlUnit) becomes Total numeric GENERATED ALWAYS AS
                // (Qtd * VlUnit) STORED.
                r.AddRange(new[] { N("numeric"), N("GENERATED"), N("ALWAYS") });
                r.AddRange(d.Skip(1));
                r.Add(N("STORED"));
                return r;
            }
            int i = 1;
            var tipo = new List<Token>();
            if (i < d.Count) { tipo.Add(d[i]); i++; }
            // The type is the word after the name plus an optional parenthesised size. Everything
            // after it is copied, apart from the cases below.
            if (i < d.Count && d[i].E("(")) { int f = Fecha(d, i); tipo.AddRange(d.GetRange(i, f - i + 1)); i = f + 1; }
            string tipoPg = Tipo(tipo);
            // text columns compare without regard to case, as under SQL Server's default collation
            if (tipoPg.StartsWith("varchar") || tipoPg.StartsWith("char") || tipoPg == "text") tipoPg = "citext";
            r.Add(N(tipoPg));
            for (; i < d.Count; i++)
            {
                if (d[i].E("IDENTITY"))
                {
                    // IDENTITY(seed, step) loses its numbers. BY DEFAULT still lets an INSERT give
                    // its own value.
                    if (i + 1 < d.Count && d[i + 1].E("(")) i = Fecha(d, i + 1);
                    r.AddRange(new[] { N("GENERATED"), N("BY"), N("DEFAULT"), N("AS"), N("IDENTITY") });
                    continue;
                }
                if (d[i].E("CLUSTERED") || d[i].E("NONCLUSTERED")) continue;
                // A bit default such as DEFAULT ((0)) becomes DEFAULT false, and any other number
                // gives true. The parentheses around the number are skipped on both sides.
                if (d[i].E("DEFAULT") && tipoPg == "boolean" && i + 1 < d.Count)
                {
                    int j = i + 1;
                    while (j < d.Count && d[j].E("(")) j++;
                    if (j < d.Count && d[j].Tipo == TipoToken.Numero)
                    {
                        r.Add(N("DEFAULT")); r.Add(N(d[j].Texto == "0" ? "false" : "true"));
                        while (j + 1 < d.Count && d[j + 1].E(")")) j++;
                        i = j;
                        continue;
                    }
                }
                r.Add(d[i]);
            }
            return r;
        }

        // ---------------------------------------------------------------- output text

        static Instrucao Montar(List<Token> t)
        {
            var inst = new Instrucao();
            var sb = new StringBuilder();
            Token ant = null;
            foreach (var k in t)
            {
                // No space goes before ".", ",", ")" or "::", and none after "(", "." or "::". For
                // example, the tokens a . b , ( c ) print as "a.b, (c)".
                if (ant != null && !(k.E(".") || ant.E(".") || k.E(",") || k.E(")") || ant.E("(") || k.E("::") || ant.E("::")))
                    sb.Append(' ');
                switch (k.Tipo)
                {
                    case TipoToken.NomeQuoted:
                        // A quoted name is printed in double quotes, with any " inside doubled.
                        sb.Append('"').Append(k.Texto.Replace("\"", "\"\"")).Append('"');
                        break;
                    case TipoToken.Parametro:
                        // Names match regardless of case, so @a ... @A ... @b prints as $1 ... $1
                        // ... $2.
                        int idx = inst.Parametros.FindIndex(p => string.Equals(p, k.Texto, StringComparison.OrdinalIgnoreCase));
                        if (idx < 0) { inst.Parametros.Add(k.Texto); idx = inst.Parametros.Count - 1; }
                        sb.Append('$').Append(idx + 1);
                        break;
                    default:
                        sb.Append(k.Texto);
                        break;
                }
                ant = k;
            }
            inst.Sql = sb.ToString();
            return inst;
        }
    }
}

// Stand-in for Microsoft.Data.SqlClient: what PostgreSQL can define itself of SQL Server's built-ins
// (+ on text, getdate, len, charindex, dateadd/datediff/datepart, bit compared with 0/1 ...), created
// once in each database the stand-in connects to. Own code.
using System;
using System.Collections.Generic;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    internal static class Preparo
    {
        /// <summary>
        /// Raising this number makes each database whose sqlclient_versao function returns less run
        /// the script again at its next first open in a process, because the number is written into
        /// that function at the end of Script.
        /// </summary>
        const int Versao = 11;

        static readonly HashSet<string> Prontos = new HashSet<string>();

        /// <summary>
        /// In some places these functions do not match SQL Server. getdate returns localtimestamp,
        /// which stays fixed for the whole transaction, while GETDATE is read for each statement.
        /// dateadd and datediff know only full datepart names, so an abbreviation such as mm falls
        /// to the day branch, where SQL Server reads it as month. str pads with lpad, which cuts a
        /// number too long for the width, where STR returns asterisks.
        /// </summary>
        static readonly string Script = @"
CREATE EXTENSION IF NOT EXISTS citext;
CREATE TABLE IF NOT EXISTS sqlclient_nomes (nome varchar(128) PRIMARY KEY);
CREATE OR REPLACE FUNCTION sqlclient_operador(op text, esq text, dir text, func text) RETURNS void LANGUAGE plpgsql AS $$
  begin
    if not exists (select 1 from pg_operator where oprname = op and oprleft = esq::regtype and oprright = dir::regtype) then
      execute format('CREATE OPERATOR %s (LEFTARG = %s, RIGHTARG = %s, FUNCTION = %s)', op, esq, dir, func);
    end if;
  end $$;
CREATE OR REPLACE FUNCTION sqlclient_concat(text, text) RETURNS citext LANGUAGE sql IMMUTABLE STRICT AS 'select ($1 || $2)::citext';
SELECT sqlclient_operador('+', 'text', 'text', 'sqlclient_concat');
CREATE OR REPLACE FUNCTION sqlclient_maisdias(timestamp, integer) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS 'select $1 + $2 * interval ''1 day''';
CREATE OR REPLACE FUNCTION sqlclient_menosdias(timestamp, integer) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS 'select $1 - $2 * interval ''1 day''';
SELECT sqlclient_operador('+', 'timestamp', 'integer', 'sqlclient_maisdias');
SELECT sqlclient_operador('-', 'timestamp', 'integer', 'sqlclient_menosdias');
CREATE OR REPLACE FUNCTION sqlclient_booligual(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'select $1 = ($2 <> 0)';
CREATE OR REPLACE FUNCTION sqlclient_intigual(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'select ($1 <> 0) = $2';
CREATE OR REPLACE FUNCTION sqlclient_booldif(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'select $1 <> ($2 <> 0)';
CREATE OR REPLACE FUNCTION sqlclient_intdif(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'select ($1 <> 0) <> $2';
SELECT sqlclient_operador('=', 'boolean', 'integer', 'sqlclient_booligual');
SELECT sqlclient_operador('=', 'integer', 'boolean', 'sqlclient_intigual');
SELECT sqlclient_operador('<>', 'boolean', 'integer', 'sqlclient_booldif');
SELECT sqlclient_operador('<>', 'integer', 'boolean', 'sqlclient_intdif');
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS 'select localtimestamp';
CREATE OR REPLACE FUNCTION len(text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS 'select length(rtrim($1))';
CREATE OR REPLACE FUNCTION charindex(text, text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS 'select strpos(lower($2), lower($1))';
CREATE OR REPLACE FUNCTION charindex(text, text, integer) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS
  'select case when $3 <= 1 then strpos(lower($2), lower($1)) when strpos(lower(substr($2, $3)), lower($1)) = 0 then 0 else strpos(lower(substr($2, $3)), lower($1)) + $3 - 1 end';
CREATE OR REPLACE FUNCTION space(integer) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'select repeat('' '', $1)';
CREATE OR REPLACE FUNCTION replicate(text, integer) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'select repeat($1, $2)';
CREATE OR REPLACE FUNCTION newid() RETURNS uuid LANGUAGE sql VOLATILE AS 'select gen_random_uuid()';
CREATE OR REPLACE FUNCTION round(double precision, integer) RETURNS double precision LANGUAGE sql IMMUTABLE STRICT AS 'select round($1::numeric, $2)::double precision';
CREATE OR REPLACE FUNCTION year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS 'select extract(year from $1)::int';
CREATE OR REPLACE FUNCTION month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS 'select extract(month from $1)::int';
CREATE OR REPLACE FUNCTION day(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS 'select extract(day from $1)::int';
CREATE OR REPLACE FUNCTION dateadd(text, double precision, timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE STRICT AS $$
  select case $1
    when 'year' then $3 + trunc($2)::int * interval '1 year'
    when 'quarter' then $3 + trunc($2)::int * interval '3 month'
    when 'month' then $3 + trunc($2)::int * interval '1 month'
    when 'week' then $3 + trunc($2)::int * interval '7 day'
    when 'hour' then $3 + trunc($2)::int * interval '1 hour'
    when 'minute' then $3 + trunc($2)::int * interval '1 minute'
    when 'second' then $3 + trunc($2)::int * interval '1 second'
    when 'millisecond' then $3 + trunc($2)::int * interval '1 millisecond'
    else $3 + trunc($2)::int * interval '1 day' end $$;
CREATE OR REPLACE FUNCTION datediff(text, timestamp, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$
  select case $1
    when 'year' then (extract(year from $3) - extract(year from $2))::int
    when 'quarter' then ((extract(year from $3) - extract(year from $2)) * 4 + extract(quarter from $3) - extract(quarter from $2))::int
    when 'month' then ((extract(year from $3) - extract(year from $2)) * 12 + extract(month from $3) - extract(month from $2))::int
    when 'week' then ((($3::date - extract(dow from $3)::int) - ($2::date - extract(dow from $2)::int)) / 7)
    when 'hour' then (extract(epoch from date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600)::int
    when 'minute' then (extract(epoch from date_trunc('minute', $3) - date_trunc('minute', $2)) / 60)::int
    when 'second' then extract(epoch from date_trunc('second', $3) - date_trunc('second', $2))::int
    when 'millisecond' then (extract(epoch from $3 - $2) * 1000)::int
    else ($3::date - $2::date) end $$;
CREATE OR REPLACE FUNCTION datepart(text, timestamp) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS $$
  select case $1 when 'weekday' then extract(dow from $2)::int + 1 when 'dayofyear' then extract(doy from $2)::int
    when 'millisecond' then (extract(milliseconds from $2)::int % 1000) else extract(field from $2)::int end
  from (select $1 as field) f $$;
CREATE OR REPLACE FUNCTION string_split(text, text) RETURNS TABLE(value text) LANGUAGE sql IMMUTABLE STRICT AS 'select unnest(string_to_array($1, $2))';
CREATE OR REPLACE FUNCTION rtrim(numeric) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'select $1::text';
CREATE OR REPLACE FUNCTION ltrim(numeric) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'select $1::text';
CREATE OR REPLACE FUNCTION btrim(numeric) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'select $1::text';
CREATE OR REPLACE FUNCTION str(double precision) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'select lpad(round($1)::text, 10)';
CREATE OR REPLACE FUNCTION str(double precision, integer) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'select lpad(round($1)::text, $2)';
CREATE OR REPLACE FUNCTION str(double precision, integer, integer) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'select lpad(round($1::numeric, $3)::text, $2)';
CREATE OR REPLACE FUNCTION datalength(text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS 'select octet_length($1)';
CREATE OR REPLACE FUNCTION datalength(bytea) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS 'select octet_length($1)';
-- COMPRESS/DECOMPRESS keep the text as UTF-8 bytes (not gzip: nothing outside SQL reads them)
CREATE OR REPLACE FUNCTION compress(text) RETURNS bytea LANGUAGE sql IMMUTABLE STRICT AS 'select convert_to($1, ''UTF8'')';
CREATE OR REPLACE FUNCTION decompress(bytea) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'select convert_from($1, ''UTF8'')';
CREATE OR REPLACE FUNCTION ident_current(text) RETURNS numeric LANGUAGE plpgsql STABLE AS $$
  declare s text; v numeric;
  begin
    select pg_get_serial_sequence(c.oid::regclass::text, a.attname) into s
      from pg_class c join pg_attribute a on a.attrelid = c.oid
     where c.relname = lower($1) and c.relkind = 'r' and a.attidentity <> '' limit 1;
    if s is null then return null; end if;
    execute 'select last_value from ' || s into v;
    return v;
  end $$;
CREATE OR REPLACE FUNCTION sqlclient_vazio(text) RETURNS text LANGUAGE sql IMMUTABLE AS 'select coalesce($1, '''')';
CREATE OR REPLACE FUNCTION sqlclient_vazio(timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'select coalesce($1, ''1900-01-01'')';
CREATE OR REPLACE FUNCTION sqlclient_vazio(date) RETURNS date LANGUAGE sql IMMUTABLE AS 'select coalesce($1, ''1900-01-01'')';
CREATE OR REPLACE FUNCTION sqlclient_vazio(integer) RETURNS integer LANGUAGE sql IMMUTABLE AS 'select coalesce($1, 0)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(bigint) RETURNS bigint LANGUAGE sql IMMUTABLE AS 'select coalesce($1, 0)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'select coalesce($1, 0)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'select coalesce($1, 0)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'select coalesce($1, false)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(bytea) RETURNS bytea LANGUAGE sql IMMUTABLE AS 'select coalesce($1, ''''::bytea)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'select coalesce($1, $2)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(timestamp, text) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'select coalesce($1, ''1900-01-01'')';
CREATE OR REPLACE FUNCTION sqlclient_vazio(date, text) RETURNS date LANGUAGE sql IMMUTABLE AS 'select coalesce($1, ''1900-01-01'')';
CREATE OR REPLACE FUNCTION sqlclient_vazio(integer, text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'select coalesce($1, 0)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(bigint, text) RETURNS bigint LANGUAGE sql IMMUTABLE AS 'select coalesce($1, 0)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(numeric, text) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'select coalesce($1, 0)';
CREATE OR REPLACE FUNCTION sqlclient_vazio(double precision, text) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'select coalesce($1, 0)';
-- SQL Server compares a number with a string by turning the string into a number ('' is 0)
CREATE OR REPLACE FUNCTION sqlclient_num(text) RETURNS numeric LANGUAGE sql IMMUTABLE STRICT AS 'select case when btrim($1) = '''' then 0 else btrim($1)::numeric end';
DO $$
declare t text; o record;
begin
  foreach t in array array['integer', 'bigint', 'numeric', 'smallint'] loop
    for o in select * from (values ('=', 'eq'), ('<>', 'ne'), ('<', 'lt'), ('>', 'gt'), ('<=', 'le'), ('>=', 'ge')) v(op, nome) loop
      execute format('CREATE OR REPLACE FUNCTION sqlclient_%s_%s_t(%s, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS %L',
                     o.nome, replace(t, ' ', ''), t, 'select $1 ' || o.op || ' sqlclient_num($2)');
      execute format('CREATE OR REPLACE FUNCTION sqlclient_%s_t_%s(text, %s) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS %L',
                     o.nome, replace(t, ' ', ''), t, 'select sqlclient_num($1) ' || o.op || ' $2');
      perform sqlclient_operador(o.op, t, 'text', format('sqlclient_%s_%s_t', o.nome, t));
      perform sqlclient_operador(o.op, 'text', t, format('sqlclient_%s_t_%s', o.nome, t));
    end loop;
  end loop;
end $$;
CREATE OR REPLACE FUNCTION sqlclient_versao() RETURNS integer LANGUAGE sql IMMUTABLE AS 'select " + Versao + @"';
";

        static int VersaoDoBanco(NpgsqlConnection conn, NpgsqlTransaction tx)
        {
            using (var cmd = new NpgsqlCommand("select coalesce((select prosrc from pg_proc where proname = 'sqlclient_versao' limit 1), '')", conn, tx))
                return int.TryParse(((string)cmd.ExecuteScalar()).Replace("select", "").Trim(), out int v) ? v : 0;
        }

        /// <summary>Creates the functions once per database (cheap check on later opens).</summary>
        public static void Garantir(NpgsqlConnection conn)
        {
            string chave = conn.Host + ":" + conn.Port + "/" + conn.Database;
            lock (Prontos)
                if (Prontos.Contains(chave)) return;
            // the functions are (re)made when the database has none or an older set of them
            if (VersaoDoBanco(conn, null) < Versao)
            {
                // Unlike SqlClient, which leaves the database as it is, the first open of a
                // database in a process can create the citext extension, a table, functions and
                // operators there. The advisory lock and the second version read inside the
                // transaction let one opener run the script while the others wait and then skip
                // it.
                using (var tx = conn.BeginTransaction())
                {
                    using (var lk = new NpgsqlCommand("select pg_advisory_xact_lock(55432)", conn, tx)) lk.ExecuteNonQuery();
                    if (VersaoDoBanco(conn, tx) < Versao)
                        using (var prep = new NpgsqlCommand(Script, conn, tx)) prep.ExecuteNonQuery();
                    tx.Commit();
                }
            }
            Nomes.Carregar(conn);
            lock (Prontos) Prontos.Add(chave);
        }
    }
}

#!/usr/bin/env bash
# Database stand-in: starts a local PostgreSQL (in place of SQL Server) on localhost:55432, in a folder
# this script makes (initdb on first use), as Debian's postgres user (initdb/postgres refuse root),
# with its socket in that folder. Creates role and database tortavio (password tortavio) when missing
# and loads Persistencia/sql/*.sql through the SqlClient stand-in (Carga.exe).
# Starts nothing when the server already runs. --reset drops the database and loads it again; so
# does a change in the schema files or the stand-in's translation since the last load.
# Folder: $TORTAVIO_PGDIR, default /tmp/tortavio-pg; port: $TORTAVIO_PGPORT, default 55432.
set -e
cd "$(dirname "$0")"
aqui="$(pwd)"
raiz="$(cd ../.. && pwd)"
dir="${TORTAVIO_PGDIR:-/tmp/tortavio-pg}"
porta="${TORTAVIO_PGPORT:-55432}"
bin="$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)"
reset=""
[ "$1" = "--reset" ] && reset=1

# children get no fd 9 (the lock below): the server they start would hold it
como_pg() {
  if [ "$(id -u)" = 0 ]; then su postgres -s /bin/bash -c "$*" 9>&-; else bash -c "$*" 9>&-; fi
}

mkdir -p "$dir"
[ "$(id -u)" = 0 ] && chown postgres:postgres "$dir" && chmod 700 "$dir"
exec 9>"$dir/start.lock"
flock 9
if [ ! -f "$dir/data/PG_VERSION" ]; then
  como_pg "'$bin/initdb' -D '$dir/data' -U postgres -E UTF8 --locale=C.UTF-8 --auth-local=trust --auth-host=scram-sha-256" >"$dir/initdb.log"
fi
if ! como_pg "'$bin/pg_isready' -q -h '$dir' -p $porta"; then
  # not answering: lock files left by a server that was killed are stale
  rm -f "$dir/data/postmaster.pid" "$dir/.s.PGSQL.$porta" "$dir/.s.PGSQL.$porta.lock"
  como_pg "'$bin/pg_ctl' -D '$dir/data' -l '$dir/server.log' -w -o \"-p $porta -k '$dir' -c listen_addresses=localhost\" start" >/dev/null
fi

psql_pg() { como_pg "'$bin/psql' -h '$dir' -p $porta -U postgres -v ON_ERROR_STOP=1 -qAt $*"; }

if [ -z "$(psql_pg "-d postgres -c \"select 1 from pg_roles where rolname = 'tortavio'\"")" ]; then
  psql_pg "-d postgres -c \"create role tortavio login password 'tortavio'\""
fi
marca="$(cat "$raiz"/Persistencia/sql/*.sql "$raiz"/stubs/SqlClient/TSql.cs "$raiz"/stubs/SqlClient/Preparo.cs | md5sum | cut -d' ' -f1)"
[ "$(cat "$dir/carga.md5" 2>/dev/null)" = "$marca" ] || reset=1
if [ -n "$reset" ]; then
  psql_pg "-d postgres -c 'set client_min_messages = warning' -c 'drop database if exists tortavio with (force)'"
fi
if [ -z "$(psql_pg "-d postgres -c \"select 1 from pg_database where datname = 'tortavio'\"")" ]; then
  psql_pg "-d postgres -c 'create database tortavio owner tortavio'"
  # SQL Server turns 0/1 into bit on assignment: let integer go into boolean columns the same way.
  psql_pg "-d tortavio -c \"update pg_cast set castcontext = 'a' where castsource = 'int4'::regtype and casttarget = 'bool'::regtype\""
  exe="$aqui/bin/Debug/net48/Carga.exe"
  if [ ! -f "$exe" ] || [ -n "$(find "$aqui/Carga.cs" "$raiz/stubs/SqlClient" -name '*.cs' -newer "$exe" 2>/dev/null | head -1)" ]; then
    dotnet build "$aqui/Carga.csproj" -nologo -v q >"$dir/carga-build.log" 9>&- || { cat "$dir/carga-build.log"; exit 1; }
  fi
  mono "$exe" "Data Source=localhost,$porta;Initial Catalog=tortavio;User ID=tortavio;Password=tortavio" \
    $(ls "$raiz"/Persistencia/sql/*.sql | sort) 9>&-
  echo "$marca" > "$dir/carga.md5"
fi

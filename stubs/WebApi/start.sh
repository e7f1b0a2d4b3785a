#!/usr/bin/env bash
# Web API stand-in: starts WebApi.exe (stand-in for the DF-e, bank slip and CEP APIs the program
# calls) in the background under mono, on localhost:9000 (DF-e), 9100 (bank slips) and 9200 (CEP),
# the addresses TortaVio/app.config names; builds it first when it is missing or older than
# its sources or data files. Starts nothing when port 9000 already answers.
# Folder: $TORTAVIO_APIDIR, default /tmp/tortavio-api. NF-e XML files put in its recebidas/ are the
# received documents it distributes; it writes autorizadas/, danfe/, eventos/, webapi.log and
# webapi.pid there.
set -e
cd "$(dirname "$0")"
aqui="$(pwd)"
dir="${TORTAVIO_APIDIR:-/tmp/tortavio-api}"
responde() { (exec 3<>/dev/tcp/127.0.0.1/9000) 2>/dev/null; }

mkdir -p "$dir/recebidas"
responde && exit 0
exe="$aqui/bin/Debug/net48/WebApi.exe"
if [ ! -f "$exe" ] || [ -n "$(find "$aqui" -maxdepth 2 \( -name '*.cs' -o -path '*/dados/*' \) -newer "$exe" | head -1)" ]; then
  dotnet build "$aqui/WebApi.csproj" -nologo -v q >"$dir/build.log" || { cat "$dir/build.log"; exit 1; }
fi
nohup mono "$exe" --pasta "$dir" </dev/null >>"$dir/webapi.log" 2>&1 &
echo $! >"$dir/webapi.pid"
for i in $(seq 50); do responde && exit 0; sleep 0.2; done
echo "WebApi did not start; see $dir/webapi.log" >&2
exit 1

#!/usr/bin/env bash
# Starts the web site: fastcgi-mono-server4 behind nginx on 127.0.0.1, until it is stopped.
# The port is PORT (default 8080); the FastCGI port is FASTCGI_PORT (default 9000).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
site=$root/001_Commands2Web/src
run=$root/001_Commands2Web/run
port=${PORT:-8080}
fastcgi_port=${FASTCGI_PORT:-9000}

[ -f "$site/bin/Commands2.Web.dll" ] || dotnet build "$root/Commands2.slnx" -v quiet
[ -f "$site/App_Data/TaskItCommands.db" ] || sqlite3 "$site/App_Data/TaskItCommands.db" < "$site/App_Data/TaskItCommands.sql"

mkdir -p "$run"
sed -e "s|@RUN@|$run|g" -e "s|@SITE@|$site|g" -e "s|@PORT@|$port|g" -e "s|@FASTCGI_PORT@|$fastcgi_port|g" \
    "$root/001_Commands2Web/nginx.conf" > "$run/nginx.conf"

export MONO_IOMAP=all
fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:"$fastcgi_port" > "$run/fastcgi.log" 2>&1 &
fastcgi=$!
nginx -c "$run/nginx.conf" -p "$run" &
web=$!
trap 'kill $fastcgi $web 2>/dev/null' EXIT INT TERM
echo "Serving http://127.0.0.1:$port/ (Ctrl+C stops it)"
wait -n $fastcgi $web

#!/usr/bin/env bash
# Builds everything, makes a fresh database, starts the server for the tests, runs them, and stops
# the server after, whatever the result. The tests' database goes too, so the next start begins afresh.
set -uo pipefail
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/Commands2.slnx" -v quiet || exit 1
database=$root/001_Commands2Web/src/App_Data/TaskItCommands.db
rm -f "$database"

# The port that the tests' App.config names.
PORT=8080 "$root/start-server.sh" > /dev/null &
server=$!
trap 'kill $server 2> /dev/null; wait $server 2> /dev/null; rm -f "$database"' EXIT
for _ in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/Commands2-Web-Services-DataService.svc/GetTaskCategories && break
    sleep 1
done
dotnet test "$root/tests/Commands2.Tests/Commands2.Tests.csproj" --no-build

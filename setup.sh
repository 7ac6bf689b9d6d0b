#!/usr/bin/env bash
# Installs from Debian's packages what a new machine lacks: Mono, its FastCGI server, nginx,
# SQLite (the library and the shell that makes the database) and curl. Does nothing when all is there.
set -euo pipefail
packages="mono-complete mono-fastcgi-server4 nginx-light libsqlite3-0 sqlite3 curl"
missing=$(for p in $packages; do dpkg -s "$p" > /dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing > /dev/null
fi

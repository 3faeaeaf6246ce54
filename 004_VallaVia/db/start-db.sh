#!/usr/bin/env bash
# Starts a private MariaDB for npl_db (own datadir, socket and port on 127.0.0.1) and loads schema.sql.
#   start-db.sh          start (does nothing but make sure npl_db exists if it is already up)
#   start-db.sh stop     stop the instance by the PID in its PID file
#   start-db.sh reload   drop npl_db and load schema.sql again
# Settings: NPL_DB_DIR (default /tmp/npl-mariadb), NPL_DB_PORT (default 23306).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
base="${NPL_DB_DIR:-/tmp/npl-mariadb}"
data="$base/data"
sock="$base/mysqld.sock"
pidfile="$base/mysqld.pid"
port="${NPL_DB_PORT:-23306}"
client=(mariadb --protocol=socket --socket="$sock" -uroot)

running() { [ -f "$pidfile" ] && kill -0 "$(cat "$pidfile")" 2>/dev/null; }

load_schema() {
  "${client[@]}" -e "CREATE DATABASE npl_db CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci"
  if ! "${client[@]}" npl_db < "$here/schema.sql"; then
    "${client[@]}" -e "DROP DATABASE npl_db"
    return 1
  fi
}

case "${1:-start}" in
  stop)
    if running; then
      pid="$(cat "$pidfile")"
      kill "$pid"
      for _ in $(seq 1 60); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    fi
    rm -f "$pidfile"
    exit 0 ;;
  reload)
    running || { echo "MariaDB is not running" >&2; exit 1; }
    "${client[@]}" -e "DROP DATABASE IF EXISTS npl_db"
    load_schema
    exit 0 ;;
  start) ;;
  *) echo "usage: $0 [start|stop|reload]" >&2; exit 2 ;;
esac

if ! running; then
  mkdir -p "$base"
  if [ ! -d "$data/mysql" ]; then
    mariadb-install-db --datadir="$data" --user="$(id -un)" --auth-root-authentication-method=normal \
      --skip-test-db --lower-case-table-names=1 >"$base/install.log" 2>&1
  fi
  # table names and aliases are compared case-insensitively, as on the Windows servers the SQL was written for
  mariadbd --no-defaults --datadir="$data" --socket="$sock" --port="$port" --bind-address=127.0.0.1 \
    --user="$(id -un)" --pid-file="$pidfile.server" --log-error="$base/error.log" \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci --lower-case-table-names=1 >/dev/null 2>&1 &
  echo $! > "$pidfile"
  for _ in $(seq 1 60); do
    "${client[@]}" -e "SELECT 1" >/dev/null 2>&1 && break
    kill -0 "$(cat "$pidfile")" 2>/dev/null || { cat "$base/error.log" >&2; rm -f "$pidfile"; exit 1; }
    sleep 0.5
  done
fi

if ! "${client[@]}" -e "USE npl_db" >/dev/null 2>&1; then
  load_schema
fi
echo "MariaDB up: 127.0.0.1:$port, socket $sock, PID $(cat "$pidfile")"

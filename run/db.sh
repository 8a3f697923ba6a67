#!/usr/bin/env bash
# Starts the project's own MariaDB (Debian's mariadbd) for the plug-in database:
# data in <repo>/.data/mariadb, listening on 127.0.0.1:3307 and on <repo>/.data/mariadb.sock,
# account strokeprotocol/strokeprotocol (all privileges, may create databases).
# Does nothing when it already runs.  `run/db.sh stop` stops it.
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
DATA="$ROOT/.data"
DATADIR="$DATA/mariadb"
SOCK="$DATA/mariadb.sock"
PIDFILE="$DATA/mariadb.pid"
LOG="$DATA/mariadb.log"
PORT="${STROKEPROTOCOL_DB_PORT:-3307}"
ME="$(id -un)"
# NO_NULL_COLLATION_IDS: MySql.Data 6.9 fails to open a connection when SHOW COLLATION lists the
# id-less UCA 14 collations of MariaDB 10.10+ (MySQL bug 109331).
OPTS=(--character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci
      --skip-character-set-client-handshake --lower-case-table-names=1
      --old-mode=UTF8_IS_UTF8MB3,NO_NULL_COLLATION_IDS)

root_sql() { mariadb --no-defaults --protocol=socket -S "$SOCK" -uroot -e "$1"; }
running() { mariadb-admin --no-defaults --protocol=socket -S "$SOCK" -uroot ping >/dev/null 2>&1; }

if [ "${1:-start}" = stop ]; then
  if running; then mariadb-admin --no-defaults --protocol=socket -S "$SOCK" -uroot shutdown; fi
  exit 0
fi

if running; then exit 0; fi

command -v mariadbd >/dev/null || PATH="$PATH:/usr/sbin"
mkdir -p "$DATA"
if [ ! -d "$DATADIR/mysql" ]; then
  mariadb-install-db --no-defaults --user="$ME" --datadir="$DATADIR" \
    --auth-root-authentication-method=socket --auth-root-socket-user="$ME" \
    --skip-test-db "${OPTS[@]}" >"$DATA/install.log" 2>&1 \
    || { cat "$DATA/install.log" >&2; exit 1; }
fi

setsid mariadbd --no-defaults --user="$ME" --datadir="$DATADIR" --socket="$SOCK" \
  --pid-file="$PIDFILE" --bind-address=127.0.0.1 --port="$PORT" --skip-name-resolve \
  --log-error="$LOG" "${OPTS[@]}" </dev/null >/dev/null 2>&1 &

for _ in $(seq 1 120); do
  if running; then break; fi
  sleep 0.5
done
if ! running; then echo "mariadbd did not start, see $LOG" >&2; tail -n 20 "$LOG" >&2 || true; exit 1; fi

root_sql "CREATE USER IF NOT EXISTS 'strokeprotocol'@'127.0.0.1' IDENTIFIED BY 'strokeprotocol';
  CREATE USER IF NOT EXISTS 'strokeprotocol'@'localhost' IDENTIFIED BY 'strokeprotocol';
  GRANT ALL PRIVILEGES ON *.* TO 'strokeprotocol'@'127.0.0.1';
  GRANT ALL PRIVILEGES ON *.* TO 'strokeprotocol'@'localhost';"

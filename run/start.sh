#!/usr/bin/env bash
# Starts the site: the project's MariaDB, fastcgi-mono-server4 for src/ and nginx on 127.0.0.1 (PORT, default 8085).
# Build first (dotnet build src/StrokeProtocol.csproj). Ctrl-C (or SIGTERM) stops what it started.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
port=${PORT:-8085}
fcgi=${FCGI_PORT:-9085}
data=$root/.data
mkdir -p "$data/nginx-$port" "$data/tmp-$port"
db_was_up=$(mariadb-admin --no-defaults -S "$data/mariadb.sock" -uroot ping >/dev/null 2>&1 && echo 1 || echo 0)
bash "$root/run/db.sh"
sed -e "s|@ROOT@|$root|g" -e "s|@DATA@|$data/nginx-$port|g" -e "s|@PORT@|$port|g" -e "s|@FCGI@|$fcgi|g" \
    "$root/run/nginx.conf" > "$data/nginx-$port/nginx.conf"
if [ "$(id -u)" = 0 ]; then sed -i '1i user root;' "$data/nginx-$port/nginx.conf"; fi

SECONDOPINION_STORE="$data/host-store-$port.xml" TMPDIR="$data/tmp-$port" fastcgi-mono-server4 --applications=/:"$root/src" --socket=tcp:127.0.0.1:$fcgi \
    --logfile="$data/fastcgi-$port.log" --loglevels=Standard > "$data/fastcgi-$port.out" 2>&1 &
fpid=$!
nginx -p "$data/nginx-$port" -c "$data/nginx-$port/nginx.conf" -g 'daemon off;' &
npid=$!
stop() {
    trap - EXIT INT TERM
    kill "$npid" "$fpid" 2>/dev/null || true
    wait "$npid" "$fpid" 2>/dev/null || true
    if [ "$db_was_up" = 0 ]; then bash "$root/run/db.sh" stop; fi
    exit 0
}
trap stop EXIT INT TERM

until curl -s -o /dev/null "http://127.0.0.1:$port/"; do sleep 0.5; done
base=http://127.0.0.1:$port
echo "StrokeProtocol is served at $base/"
echo "  Install:          $base/Plugins/StrokeProtocol/Install.aspx"
echo "  New patient:      $base/Plugins/StrokeProtocol/default.aspx?pidt=Root  (or ?pidt=Site&pid=1)"
echo "  Existing patient: $base/Plugins/StrokeProtocol/default.aspx?pidt=Patient&pid=N  (or ?pidt=Referral&pid=N)"
echo "  Open protocol:    $base/Plugins/StrokeProtocol/default.aspx?oid=N"
echo "  NIHSS popout:     $base/Plugins/StrokeProtocol/NIHSSPopout.aspx?oid=N"
echo "  Test page:        $base/Plugins/StrokeProtocol/test.aspx"
echo "  Host store:       $base/host.axd   Delete (host's part): $base/delete.axd?id=N"
echo "Ctrl-C stops it."
wait "$npid"

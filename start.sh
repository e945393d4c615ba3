#!/bin/bash
# Serves the site on http://127.0.0.1:8080/ until Ctrl-C: builds it if needed, then starts the
# SQL Server stand-in (database file $KWIC_DB), fastcgi-mono-server4 and nginx.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
DB=${KWIC_DB:-$ROOT/src/App_Data/kwic.db}
SQLSERVER=stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll
[ -f src/bin/SyveTec.dll ] && [ -f $SQLSERVER ] || dotnet build KWIC.slnx
RUN=$(mktemp -d)
chmod 755 "$RUN"
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$RUN"' EXIT
trap 'exit 0' INT TERM
dotnet $SQLSERVER 1433 "$DB" src/App_Data/schema.sql &
fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 &
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid nginx.pid;
events {}
http {
    access_log off;
    client_body_temp_path body;
    fastcgi_temp_path fastcgi;
    server {
        listen 127.0.0.1:8080;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME $ROOT/src\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -p "$RUN" -c nginx.conf -e "$RUN/error.log" &
echo "Open http://127.0.0.1:8080/SyveTec/KWIC/Home.aspx"
wait

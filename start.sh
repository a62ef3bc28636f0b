#!/usr/bin/env bash
# Builds the library, readies PostgreSQL and serves src/ at http://127.0.0.1:8080/ (fastcgi-mono-server4 behind nginx).
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q src/EvreTix
service postgresql start
runuser -u postgres -- psql -qc "create role evretix login password 'evretix'" 2>/dev/null || true
runuser -u postgres -- createdb -O evretix evretix 2>/dev/null || true
PGPASSWORD=evretix PGOPTIONS=--client-min-messages=warning psql -qh 127.0.0.1 -U evretix evretix -f src/App_Data/schema.sql
pkill -f fastcgi-mono-server4 || true
nginx -c /tmp/evretix-nginx.conf -s stop 2>/dev/null || true
cat > /tmp/evretix-nginx.conf <<CONF
pid /tmp/evretix-nginx.pid;
error_log /tmp/evretix-nginx.log;
events {}
http {
    server {
        listen 127.0.0.1:8080;
        root $PWD/src;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
setsid fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > /tmp/evretix-fastcgi.log 2>&1 < /dev/null &
nginx -c /tmp/evretix-nginx.conf
for i in $(seq 120); do
    curl -sfo /dev/null http://127.0.0.1:8080/stubs/Login.aspx && exit 0
    sleep 1
done
echo "site did not answer; see /tmp/evretix-fastcgi.log" >&2
exit 1

#!/bin/bash
# Builds and starts the site on http://127.0.0.1:8080/: MariaDB with the module's database, the
# stand-in services (stubs/Services.cs) on 127.0.0.1:8081, fastcgi-mono-server4 behind nginx.
# Safe to run again. Run as root.
set -e
cd "$(dirname "$0")"
root=$(pwd)
export MONO_IOMAP=all
dotnet build BelbeNo.Modules.MfStockChart -v q -nologo
dotnet build BelbeNo -v q -nologo
mcs -out:bin/Services.exe stubs/Services.cs

service mariadb start
mariadb -e "CREATE DATABASE IF NOT EXISTS mfstockchart;
  CREATE USER IF NOT EXISTS mfstockchart@localhost IDENTIFIED BY 'mfstockchart';
  GRANT ALL ON mfstockchart.* TO mfstockchart@localhost;"
mariadb mfstockchart < BelbeNo.Modules.MfStockChart/MfStockChart.sql

pkill -f 'Services.exe|fastcgi-mono-server4' || true
[ -f /tmp/site-nginx.pid ] && nginx -c /tmp/site-nginx.conf -s stop || true
sleep 1
setsid mono bin/Services.exe 8081 > /tmp/site-services.log 2>&1 < /dev/null &
http_proxy=http://127.0.0.1:8081 setsid fastcgi-mono-server4 --applications=/:"$root" --socket=tcp:127.0.0.1:9000 \
  > /tmp/site-fastcgi.log 2>&1 < /dev/null &
cat > /tmp/site-nginx.conf <<CONF
daemon off;
pid /tmp/site-nginx.pid;
error_log /tmp/site-nginx.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:8080;
    root $root;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
setsid nginx -c /tmp/site-nginx.conf > /dev/null 2>&1 < /dev/null &
for i in $(seq 60); do
  curl -sf -o /dev/null http://127.0.0.1:8080/stubs/Macro.aspx && { echo "site up on http://127.0.0.1:8080/"; exit 0; }
  sleep 2
done
echo "site did not start; see /tmp/site-*.log" >&2
exit 1

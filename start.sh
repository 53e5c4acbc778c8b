#!/usr/bin/env bash
# Builds the service, starts the stand-ins of stubs/, then fastcgi-mono-server4 behind nginx on 127.0.0.1:8080.
# `./start.sh stop` stops them all.
set -e
cd "$(dirname "$0")"
root=$PWD app=$PWD/src/GETNetPremium_Portal
mkdir -p run/tmp
[ -f run/nginx.pid ] && nginx -p "$root/run" -c "$root/run/nginx.conf" -s stop 2>/dev/null || true
[ -f run/fastcgi.pid ] && kill "$(cat run/fastcgi.pid)" 2>/dev/null || true
rm -f run/fastcgi.pid
if [ "$1" = stop ]; then stubs/start.sh stop; exit 0; fi
dotnet build src -nologo -v q
stubs/start.sh
fastcgi-mono-server4 /applications=/:"$app" /socket=tcp:127.0.0.1:9001 > run/fastcgi.log 2>&1 &
echo $! > run/fastcgi.pid
cat > run/nginx.conf <<CONF
pid $root/run/nginx.pid;
error_log $root/run/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $root/run/tmp;
  server {
    listen 127.0.0.1:8080;
    root $app;
    location / {
      fastcgi_pass 127.0.0.1:9001;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nginx -p "$root/run" -c "$root/run/nginx.conf"
for i in $(seq 150); do (echo > /dev/tcp/127.0.0.1/9001) 2>/dev/null && break; sleep 0.2; done
(echo > /dev/tcp/127.0.0.1/9001) 2>/dev/null || { echo "fastcgi-mono-server4 did not start: see run/fastcgi.log" >&2; exit 1; }
echo "GETNetPremium_Portal: POST http://127.0.0.1:8080/Service1.svc/Nbgetpremium"

#!/bin/bash
# Builds the site, creates its database from the schema when it is missing, and serves src/
# with fastcgi-mono-server4 behind nginx on http://127.0.0.1:PORT/ (8080 unless given) until stopped.
set -e
cd "$(dirname "$0")"
port=${1:-8080}
dotnet build mirenix.csproj -nologo -v q
[ -f src/App_Data/mirenix.db ] || sqlite3 src/App_Data/mirenix.db < src/App_Data/schema.sql
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
user root;
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  server {
    listen 127.0.0.1:$port;
    root $PWD/src;
    charset utf-8;
    location = / { return 302 /index.aspx; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass unix:$run/mono.sock;
    }
  }
}
CONF
fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=unix:"$run/mono.sock" --printlog=false &
trap 'kill $! 2>/dev/null; rm -rf "$run"' EXIT
echo "mirenix: http://127.0.0.1:$port/"
nginx -c "$run/nginx.conf"

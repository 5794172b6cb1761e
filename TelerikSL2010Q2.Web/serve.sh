#!/usr/bin/env bash
# Serves this web project on 127.0.0.1:<port>: Mono's ASP.NET (fastcgi-mono-server4) behind nginx.
# Stops both when it is stopped.
set -eu
port=$1
root=$(cd "$(dirname "$0")" && pwd)
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
user root;
pid $run/nginx.pid;
error_log stderr;
events {}
http {
  access_log off;
  client_max_body_size 0;
  server {
    listen 127.0.0.1:$port;
    root $root;
    location / {
      include /etc/nginx/fastcgi.conf;
      fastcgi_param PATH_INFO "";
      fastcgi_pass unix:$run/fastcgi.sock;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$root" /socket=unix:"$run/fastcgi.sock" &
mono=$!
nginx -c "$run/nginx.conf" &
web=$!
trap 'kill $mono $web; wait; rm -rf "$run"' EXIT
wait

#!/usr/bin/env bash
# Stops what start-web.sh started: nginx and Mono's FastCGI server (by their pid files in
# GALRARO_RUN). PostgreSQL keeps running: the tests use it too.
run=${GALRARO_RUN:-/tmp/galraro-web}

[ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null
if [ -f "$run/fastcgi.pid" ]; then
  pid=$(cat "$run/fastcgi.pid")
  kill "$pid" 2>/dev/null
  for _ in $(seq 10); do kill -0 "$pid" 2>/dev/null || break; sleep 1; done
fi
rm -f "$run/nginx.pid" "$run/fastcgi.pid"
echo "Orçamento web parado."

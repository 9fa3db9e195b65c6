#!/usr/bin/env bash
# Stops what start-atualizador.sh started: the update service and the package server's nginx.
run=${GALRARO_ATUALIZADOR_RUN:-/tmp/galraro-atualizador}
[ -f "$run/atualizador.pid" ] && kill "$(cat "$run/atualizador.pid")" 2>/dev/null
rm -f "$run/atualizador.pid"
[ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null
rm -f "$run/nginx.pid"
exit 0

#!/usr/bin/env bash
# Starts the updater (GalraRo.Atualizador.Jobs, GalraRo.Atualizador.Console, GalraRo.Atualizador.Plugin, GalraRo.Atualizador.Utils, GalraRo.Atualizador.WS) on this machine: the package server, nginx serving the zips of a
# folder on 127.0.0.1, and the update service GalraRo.Atualizador (GalraRo.Atualizador.WS), which under Mono runs as a
# console process, installed in a folder of its own, its BasePath (downloads/, packages/).
# Build first (README). On each start it packs the built console, service and plugins anew as the
# packages GalraRo.Atualizador.Console, GalraRo.Atualizador.WS and GalraRo.Atualizador.Plugins, with
# remoteHost set to the package server; other zips in the package folder are served as they are.
# Settings: GALRARO_ATUALIZADOR_PORT (nginx, default 8090), GALRARO_ATUALIZADOR_RUN (the run folder,
# default /tmp/galraro-atualizador: pacotes/, servico/, ProgramFiles/, logs and pid files),
# ProgramW6432 (the Program Files folder where the Jenkins plugins look for Jenkins/jobs, default
# $run/ProgramFiles). stop-atualizador.sh stops both.
set -euo pipefail
cd "$(dirname "$0")"

porta=${GALRARO_ATUALIZADOR_PORT:-8090}
run=${GALRARO_ATUALIZADOR_RUN:-/tmp/galraro-atualizador}
mkdir -p "$run/pacotes" "$run/servico"
run=$(cd "$run" && pwd)
remoteHost="http://127.0.0.1:$porta/"
ws=GalraRo.Atualizador.WS/bin/Debug
[ -f "$ws/GalraRo.Atualizador.WS.exe" ] && [ -f GalraRo.Atualizador.Console/bin/Debug/GalraRo.Atualizador.Console.exe ] &&
  [ -f GalraRo.Atualizador.Plugin/bin/Debug/GalraRo.Atualizador.Plugin.dll ] || {
  echo "O atualizador não está compilado (veja o README)." >&2; exit 1; }

GALRARO_ATUALIZADOR_RUN=$run ./stop-atualizador.sh >/dev/null 2>&1 || true

# remoteHost of a program's config points at the package server.
apontar() { sed -i "s#key=\"remoteHost\" value=\"[^\"]*\"#key=\"remoteHost\" value=\"$remoteHost\"#" "$1"; }

# The packages: the console's and the service's build folders, the plugins' dll.
pacote() {
  rm -rf "$run/pacote" && cp -r "$2" "$run/pacote" && apontar "$run/pacote/$1.exe.config"
  rm -f "$run/pacotes/$1.zip" && (cd "$run/pacote" && zip -qr "$run/pacotes/$1.zip" .) && rm -rf "$run/pacote"
}
pacote GalraRo.Atualizador.Console GalraRo.Atualizador.Console/bin/Debug
pacote GalraRo.Atualizador.WS "$ws"
rm -f "$run/pacotes/GalraRo.Atualizador.Plugins.zip"
zip -qj "$run/pacotes/GalraRo.Atualizador.Plugins.zip" GalraRo.Atualizador.Plugin/bin/Debug/GalraRo.Atualizador.Plugin.dll

# nginx on 127.0.0.1, serving the package folder.
cat >"$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/nginx-body;
  proxy_temp_path $run/nginx-proxy;
  fastcgi_temp_path $run/nginx-fastcgi;
  uwsgi_temp_path $run/nginx-uwsgi;
  scgi_temp_path $run/nginx-scgi;
  server {
    listen 127.0.0.1:$porta;
    root $run/pacotes;
  }
}
CONF
nginx -c "$run/nginx.conf"

# The service: the build installed in servico/ (downloads/ and packages/ stay), started there.
cp -r "$ws"/. "$run/servico/" && apontar "$run/servico/GalraRo.Atualizador.WS.exe.config"
export ProgramW6432=${ProgramW6432:-$run/ProgramFiles}
(cd "$run/servico" && exec nohup mono GalraRo.Atualizador.WS.exe >>"$run/atualizador.log" 2>&1) &
echo $! >"$run/atualizador.pid"
echo "Pacotes: $remoteHost ($run/pacotes); serviço GalraRo.Atualizador em $run/servico, log $run/atualizador.log"

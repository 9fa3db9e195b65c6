#!/usr/bin/env bash
# Starts the quote web app (GalraRo.Orcamento.Web) on this machine: PostgreSQL (Debian's cluster "main", with the role
# and database of Web.config), its schema and seed (GalraRo.Orcamento.Web/App_Data/*.sql, applied
# again on every start), Mono's FastCGI server on the built site, and nginx on 127.0.0.1.
# Build the site first (README). Settings: GALRARO_PORT (nginx, default 8080), GALRARO_FASTCGI_PORT
# (default 9080), GALRARO_SITE (the site folder, default GalraRo.Orcamento.Web's), GALRARO_RUN (logs and pid files,
# default /tmp/galraro-web). stop-web.sh stops it.
set -euo pipefail
cd "$(dirname "$0")"

porta=${GALRARO_PORT:-8080}
porta_fastcgi=${GALRARO_FASTCGI_PORT:-9080}
site=$(cd "${GALRARO_SITE:-GalraRo.Orcamento.Web}" && pwd)
run=${GALRARO_RUN:-/tmp/galraro-web}
sql=GalraRo.Orcamento.Web/App_Data

[ -f "$site/Global.asax" ] && ls "$site"/bin/*.dll >/dev/null 2>&1 || {
  echo "O site não está compilado em $site/bin (veja o README)." >&2; exit 1; }
mkdir -p "$run"

# jQuery: Debian's libjs-jquery, where the bundles' ~/Scripts/jquery-{version}.js finds it.
jquery=/usr/share/javascript/jquery/jquery.js
mkdir -p "$site/Scripts"
cp "$jquery" "$site/Scripts/jquery-$(sed -n 's/.*jQuery JavaScript Library v\([0-9.]*\).*/\1/p' "$jquery" | head -1).js"

# PostgreSQL, as .ci/run starts it.
pg=$(ls /usr/lib/postgresql | sort -V | tail -1)
pg_lsclusters -h | grep -q "^$pg main " || pg_createcluster "$pg" main >/dev/null
pg_ctlcluster "$pg" main status >/dev/null 2>&1 || pg_ctlcluster "$pg" main start
psql_pg() { (cd / && runuser -u postgres -- psql -qtAX "$@"); }
[ "$(psql_pg -c "select 1 from pg_roles where rolname = 'galraro'")" = 1 ] || psql_pg -c "create role galraro login password 'galraro'"
[ "$(psql_pg -c "select 1 from pg_database where datname = 'galraro'")" = 1 ] || psql_pg -c "create database galraro owner galraro"
PGPASSWORD=galraro PGOPTIONS="-c client_min_messages=warning" \
  psql -qX -v ON_ERROR_STOP=1 -h 127.0.0.1 -U galraro -d galraro -f "$sql/schema.sql" -f "$sql/seed.sql"

./stop-web.sh >/dev/null 2>&1 || true


# Mono's FastCGI server on the site, working in the run folder (GalraRo.Spring.Data DBProviderFactory writes a file
# in the current folder).
(cd "$run" && exec nohup fastcgi-mono-server4 --applications=/:"$site" --socket=tcp:127.0.0.1:"$porta_fastcgi" \
  --logfile="$run/fastcgi.log" --loglevels=Standard >"$run/fastcgi.out" 2>&1) &
echo $! >"$run/fastcgi.pid"

# nginx on 127.0.0.1, passing the requests to the FastCGI server.
cat >"$run/nginx.conf" <<EOF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/nginx-body;
  fastcgi_temp_path $run/nginx-fastcgi;
  proxy_temp_path $run/nginx-proxy;
  uwsgi_temp_path $run/nginx-uwsgi;
  scgi_temp_path $run/nginx-scgi;
  server {
    listen 127.0.0.1:$porta;
    root $site;
    # Not served: the folders IIS keeps hidden (the dlls, the data) and the project's source and build folders.
    location ~ ^/(bin|App_Data|obj|src)/ { return 404; }
    location / {
      fastcgi_pass 127.0.0.1:$porta_fastcgi;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
EOF
nginx -c "$run/nginx.conf"

# The first request starts the application (and compiles the views): wait for it.
for _ in $(seq 60); do
  codigo=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$porta/" || true)
  [ "$codigo" != 000 ] && [ "$codigo" != 502 ] && break
  sleep 1
done
echo "Orçamento web: http://127.0.0.1:$porta/ (HTTP $codigo; logs em $run)"

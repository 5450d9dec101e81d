#!/bin/bash
# Builds and starts the service: PostgreSQL with db/schema.sql, the INEGI stand-in
# (stubs/inegi_catalogo.py), Mono's FastCGI server with src/ as the web root, and nginx on
# http://127.0.0.1:8080/. Run again, it stops what an earlier run started and starts it anew.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=/tmp/wsapi
mkdir -p $RUN
ln -sfn $ROOT/src $RUN/www

dotnet build src/wsApi.csproj -nologo -v q

# Stop what an earlier run left.
[ -f $RUN/nginx.pid ] && nginx -c $ROOT/host/nginx.conf -p $RUN/ -s stop 2>/dev/null || true
for pid in $RUN/inegi.pid $RUN/fastcgi.pid; do
    [ -f $pid ] && kill $(cat $pid) 2>/dev/null || true
done
sleep 1

# PostgreSQL, and the database from the schema when it is missing.
service postgresql start >/dev/null
for i in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
if ! su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname = 'recon'\"" | grep -q 1; then
    su postgres -c "psql -q -c \"CREATE ROLE recon LOGIN PASSWORD 'recon'\"" 2>/dev/null || true
    su postgres -c "createdb -O recon recon"
    PGPASSWORD=recon psql -q -h 127.0.0.1 -U recon -d recon -v ON_ERROR_STOP=1 -f db/schema.sql
fi

python3 stubs/inegi_catalogo.py 8091 > $RUN/inegi.log 2>&1 &
echo $! > $RUN/inegi.pid
fastcgi-mono-server4 /applications=/:$ROOT/src /socket=tcp:127.0.0.1:9000 > $RUN/fastcgi.log 2>&1 &
echo $! > $RUN/fastcgi.pid
nginx -c $ROOT/host/nginx.conf -p $RUN/

# The first request compiles Global.asax and starts the application.
for i in $(seq 90); do
    [ "$(curl -s -o /dev/null -w '%{http_code}' http://127.0.0.1:8080/)" = 200 ] && { echo "wsApi: http://127.0.0.1:8080/"; exit 0; }
    sleep 1
done
echo "wsApi did not answer on http://127.0.0.1:8080/ (logs in $RUN)" >&2
exit 1

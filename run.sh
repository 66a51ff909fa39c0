#!/usr/bin/env bash
# bash run.sh start : install what is missing, build, start MariaDB, Redis and the site on 127.0.0.1
# bash run.sh test  : the same, then load the test data and run the tests
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
SITE=$ROOT/seldeRel
PORT=8088
SQL="mysql --socket=$RUN/mysql.sock -uroot"
mkdir -p "$RUN/nginx"

need=""
for p in mono-fastcgi-server4 libmono-system-web-services4.0-cil libmono-system-web-extensions4.0-cil libmono-system-drawing4.0-cil \
         libmono-system-data4.0-cil libmono-system-transactions4.0-cil libgdiplus nginx-light mariadb-server redis-server; do
  dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "ok installed" || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

dotnet build "$SITE/seldeRel.csproj" -nologo -v q
dotnet build "$ROOT/stubs/WxPayStub/WxPayStub.csproj" -nologo -v q

# MariaDB: its own data folder; the database is made from the schema when it is not there
[ -d "$RUN/mysql/mysql" ] || mysql_install_db --user=root --datadir="$RUN/mysql" >/dev/null
if ! mysqladmin --socket="$RUN/mysql.sock" ping >/dev/null 2>&1; then
  setsid mysqld --user=root --datadir="$RUN/mysql" --socket="$RUN/mysql.sock" --port=3306 --bind-address=127.0.0.1 \
    --skip-name-resolve --character-set-server=utf8mb4 --log-error="$RUN/mysqld.log" >/dev/null 2>&1 < /dev/null &
  for _ in $(seq 60); do mysqladmin --socket="$RUN/mysql.sock" ping >/dev/null 2>&1 && break; sleep 1; done
fi
if ! $SQL -e "use seldeRel" 2>/dev/null; then
  $SQL -e "create database seldeRel character set utf8mb4;
    create user if not exists seldeRel@'127.0.0.1' identified by 'seldeRel';
    grant all on seldeRel.* to seldeRel@'127.0.0.1';"
  $SQL seldeRel < "$ROOT/MySqlDAL/sql/schema.sql"
fi

redis-cli -h 127.0.0.1 -p 6379 ping >/dev/null 2>&1 ||
  redis-server --port 6379 --bind 127.0.0.1 --save '' --daemonize yes --dir "$RUN" --logfile "$RUN/redis.log"

# the stand-in for the WeChat API and the payment gateway (stubs/), started anew
[ -f "$RUN/stub.pid" ] && kill "$(cat "$RUN/stub.pid")" 2>/dev/null && sleep 1
setsid dotnet "$ROOT/stubs/WxPayStub/bin/Debug/net10.0/WxPayStub.dll" 8070 >"$RUN/stub.log" 2>&1 < /dev/null &
echo $! > "$RUN/stub.pid"

# the site: fastcgi-mono-server4 behind nginx, started anew so that it loads this build
[ -f "$RUN/fastcgi.pid" ] && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null && sleep 1
setsid fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:9000 /logfile="$RUN/fastcgi.log" \
  >"$RUN/fastcgi.out" 2>&1 < /dev/null &
echo $! > "$RUN/fastcgi.pid"
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $RUN/nginx/body;
  fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy;
  uwsgi_temp_path $RUN/nginx/uwsgi;
  scgi_temp_path $RUN/nginx/scgi;
  server {
    listen 127.0.0.1:$PORT;
    location / {
      root $SITE;
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
if [ -f "$RUN/nginx.pid" ] && kill -0 "$(cat "$RUN/nginx.pid")" 2>/dev/null; then
  nginx -p "$RUN" -c "$RUN/nginx.conf" -s reload
else
  nginx -p "$RUN" -c "$RUN/nginx.conf"
fi
URL=http://127.0.0.1:$PORT
for _ in $(seq 120); do
  curl -sf "$URL/CustomerWebservice.asmx/NetWorkReques" -d "username=&password=" >/dev/null && break; sleep 1
done
curl -sf "$URL/CustomerWebservice.asmx/NetWorkReques" -d "username=&password=" >/dev/null
echo "site: $URL"

if [ "${1:-start}" = test ]; then
  $SQL seldeRel < "$ROOT/tests/data.sql"
  redis-cli -h 127.0.0.1 -p 6379 flushall >/dev/null
  SITE_URL=$URL STUB_URL=http://127.0.0.1:8070 dotnet test "$ROOT/tests/SiteTests/SiteTests.csproj" -nologo
fi

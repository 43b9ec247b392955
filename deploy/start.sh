#!/usr/bin/env bash
# Starts the back office on http://127.0.0.1:8080/: PostgreSQL and its database, the build, Mono's ASP.NET
# FastCGI server on 127.0.0.1:9000 and nginx in front of it. Ctrl-C stops both servers.
set -euo pipefail
cd "$(dirname "$0")/.."
bash deploy/db.sh
dotnet build src/CORE.BackOffice.UI.csproj -nologo -v q
mkdir -p /tmp/core-nginx
sed "s#WEBROOT#$PWD/src#" deploy/nginx.conf > /tmp/core-nginx/nginx.conf
fastcgi-mono-server4 --applications=/:$PWD/src --socket=tcp:127.0.0.1:9000 --printlog &
trap 'kill $! 2>/dev/null' EXIT
nginx -c /tmp/core-nginx/nginx.conf

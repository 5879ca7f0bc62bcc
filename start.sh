#!/usr/bin/env bash
# Serves the built site (default: src/) on 127.0.0.1:PORT (default 8080) until stopped.
# The event log and the entries file land in the folder it is started from.
# Usage: ./start.sh [PORT] [SITE]
port=${1:-8080}
here=$(dirname "$(readlink -f "$0")")
site=$(readlink -f "${2:-$here/src}")
tmp=$(mktemp -d)
trap exit INT TERM
trap 'kill $mono $nginx 2>/dev/null; wait; rm -rf "$tmp"' EXIT
fastcgi-mono-server4 /applications=/:"$site"/ /socket=unix:"$tmp"/mono.sock & mono=$!
sed -e "s|PORT|$port|; s|SITE|$site|; s|TMP|$tmp|g" "$here/nginx.conf" > "$tmp/nginx.conf"
nginx -c "$tmp/nginx.conf" & nginx=$!
wait -n

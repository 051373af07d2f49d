#!/bin/bash
# Stops what start.sh started: nginx, fastcgi-mono-server4, the mail receiver, the stand-ins and MariaDB.
STATE="/var/lib/permits"
[ -f "$STATE/run/nginx.pid" ] && nginx -c "$STATE/nginx/nginx.conf" -s stop 2>/dev/null
for p in fastcgi smtp GePG SmsGateway CardGateway ExchangeRates VehicleRegistry; do
    [ -f "$STATE/run/$p.pid" ] && kill "$(cat "$STATE/run/$p.pid")" 2>/dev/null
    rm -f "$STATE/run/$p.pid"
done
service mariadb stop >/dev/null
true

#!/bin/bash
# Starts the Permits site on this machine and returns: MariaDB (database, user, schema and seed),
# a mail receiver on loopback, the payment-gateway, SMS-gateway, card-gateway, exchange-rate and vehicle registry stand-ins
# of stubs/ (with the gateway certificates, made at first start), fastcgi-mono-server4 with the site of ../src, and nginx on 127.0.0.1
# with TLS (a self-signed key is made at first start). Stop it all with stop.sh beside this file.
# Needs (Debian): mariadb-server mono-fastcgi-server4 nginx-light mono-devel python3-aiosmtpd, and the .NET SDK to build.
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
SITE="$(cd "$HERE/../src" && pwd)"
STUBS="$(cd "$HERE/../../stubs" && pwd)"
STATE="/var/lib/permits"          # uploads (Web.config FilePath), received mail and SMS, certificates, TLS key, logs, pids
DB=permits DBUSER=permits DBPASS=permits
FCGI=127.0.0.1:9001 SMTP_PORT=587   # the seed points the SMTP settings here; the pages fall back to port 587 too
mkdir -p "$STATE"/{run,logs,tls,nginx,certificates,sms,gepg} "$STATE"/mail/{tmp,new,cur}
for d in Survey Horse Weight Tanesco Notifications Drawings Advg Police Hire Mass Indivisible Transporter Invoices Receipts XML_Sub XML_Sub1 XML_STA XML_Recon ALE; do
    mkdir -p "$STATE/uploads/$d"
done
cp -n "$SITE/App_Data/ISD.json" "$STATE/uploads/"   # dialling codes of the countries Permit/Registration offers
cp -n "$SITE/images/coarm.JPG" "$STATE/uploads/"    # the letterhead the invoice PDFs load from the upload folder
mkdir -p "$SITE/Uploads/Route"   # route survey reports (Admin/Employee/RouteSurvey) go into the site's own folder

running() { [ -f "$STATE/run/$1.pid" ] && kill -0 "$(cat "$STATE/run/$1.pid")" 2>/dev/null; }

# the site's assemblies and the stand-ins
for p in "$HERE/PresentationLayer.Permits.csproj" "$STUBS/GePG/GePG.csproj" "$STUBS/SmsGateway/SmsGateway.csproj" \
         "$STUBS/CardGateway/CardGateway.csproj" "$STUBS/ExchangeRates/ExchangeRates.csproj" "$STUBS/VehicleRegistry/VehicleRegistry.csproj"; do
    dotnet build "$p" -nologo -v q -clp:ErrorsOnly
done

# database (a new one numbers its bills from the start again: the payment-gateway stand-in forgets the bills it kept)
service mariadb start >/dev/null
mysql -uroot -e "USE $DB" 2>/dev/null || rm -f "$STATE"/gepg/*.xml
mysql -uroot <<SQL
CREATE DATABASE IF NOT EXISTS $DB CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS '$DBUSER'@'localhost' IDENTIFIED BY '$DBPASS';
CREATE USER IF NOT EXISTS '$DBUSER'@'127.0.0.1' IDENTIFIED BY '$DBPASS';
GRANT ALL ON $DB.* TO '$DBUSER'@'localhost';
GRANT ALL ON $DB.* TO '$DBUSER'@'127.0.0.1';
SQL
mysql -uroot "$DB" < "$SITE/App_Data/schema.sql"
mysql -uroot "$DB" < "$SITE/App_Data/seed.sql"

# mail receiver: each message lands as a file in $STATE/mail/new
if ! running smtp; then
    setsid /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:$SMTP_PORT -c aiosmtpd.handlers.Mailbox "$STATE/mail" \
        >"$STATE/logs/smtp.log" 2>&1 < /dev/null & echo $! > "$STATE/run/smtp.pid"
fi

# payment gateway certificates (Web.config CertificatePath), as .pfx without a password in the format Mono reads:
# the system's key pair (CN=ALPS) that signs the bills, and the gateway's (CN=GePG) that its stand-in signs with
pfx() { openssl pkcs12 -export -passout pass: -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 "$@"; }
for pair in ALPS:epermitprivate:epermitpublic GePG:gepgprivate:gepgpubliccertificate; do
    IFS=: read -r cn private public <<< "$pair"
    [ -f "$STATE/certificates/$private.pfx" ] && continue
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=$cn" \
        -keyout "$STATE/certificates/$cn.key" -out "$STATE/certificates/$cn.crt" 2>/dev/null
    pfx -inkey "$STATE/certificates/$cn.key" -in "$STATE/certificates/$cn.crt" -out "$STATE/certificates/$private.pfx"
    pfx -nokeys -in "$STATE/certificates/$cn.crt" -out "$STATE/certificates/$public.pfx"
    rm "$STATE/certificates/$cn.key" "$STATE/certificates/$cn.crt"
done

# stand-ins: the payment gateway on 127.0.0.1:8085 (bills in $STATE/gepg), the SMS gateway on 127.0.0.1:8086
# (each message a file in $STATE/sms), the card payment gateway on 127.0.0.1:8088, the exchange-rate service on 127.0.0.1:8089,
# the vehicle registry on 127.0.0.1:8087 (its vehicles in its vehicles.xml)
for s in GePG SmsGateway CardGateway ExchangeRates VehicleRegistry; do
    if ! running $s; then
        setsid mono "$STUBS/$s/bin/Debug/net48/$s.exe" >"$STATE/logs/$s.log" 2>&1 < /dev/null & echo $! > "$STATE/run/$s.pid"
    fi
done

# ASP.NET under Mono, with Mono's managed (polling) file watcher: its inotify watchers, one instance each as the pages
# compile, would take every inotify instance of the user, and other programs (the Club program) could not start
if ! running fastcgi; then
    cd "$SITE"
    MONO_MANAGED_WATCHER=enabled setsid fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:$FCGI \
        >"$STATE/logs/fastcgi.log" 2>&1 < /dev/null & echo $! > "$STATE/run/fastcgi.pid"
    cd - >/dev/null
fi

# nginx: http on 80 (the sign-in page moves to https itself), https on 443
if [ ! -f "$STATE/tls/site.key" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=localhost" \
        -keyout "$STATE/tls/site.key" -out "$STATE/tls/site.crt" 2>/dev/null
fi
cat > "$STATE/nginx/nginx.conf" <<CONF
pid $STATE/run/nginx.pid;
error_log $STATE/logs/nginx-error.log;
events { }
http {
    access_log $STATE/logs/nginx-access.log;
    client_body_temp_path $STATE/nginx/body;
    fastcgi_temp_path $STATE/nginx/fastcgi;
    proxy_temp_path $STATE/nginx/proxy;
    uwsgi_temp_path $STATE/nginx/uwsgi;
    scgi_temp_path $STATE/nginx/scgi;
    include /etc/nginx/mime.types;
    client_max_body_size 50m;
    server {
        listen 127.0.0.1:80;
        listen 127.0.0.1:443 ssl;
        ssl_certificate $STATE/tls/site.crt;
        ssl_certificate_key $STATE/tls/site.key;
        server_name localhost;
        root $SITE;
        location = / { return 302 /Default.aspx; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SERVER_NAME \$host;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass $FCGI;
        }
    }
}
CONF
if running nginx; then nginx -c "$STATE/nginx/nginx.conf" -s reload 2>/dev/null; else nginx -c "$STATE/nginx/nginx.conf"; fi

# wait until the sign-in page answers (the first request compiles the markup)
for i in $(seq 1 120); do
    code=$(curl -ks -o /dev/null -w '%{http_code}' https://127.0.0.1/Default.aspx || true)
    [ "$code" = 200 ] && break
    sleep 1
done
echo "Permits is at https://127.0.0.1/Default.aspx (sign-in page answered $code)"

#!/bin/bash
# Installs and starts Debian's MariaDB and creates the database user that the backend's
# settings file (MelbeVex.Backend.AutoStart/MelbeVexSettings.json) names. Safe to run again.
set -e
DB_USER="${DB_USER:-melbevex}"
DB_PW="${DB_PW:-melbevex}"

if ! command -v mariadbd >/dev/null 2>&1 || ! command -v mariadb >/dev/null 2>&1 || ! command -v xz >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server mariadb-client xz-utils
fi

if ! mariadb-admin ping >/dev/null 2>&1; then
    service mariadb start
fi
for i in $(seq 1 30); do
    mariadb-admin ping >/dev/null 2>&1 && break
    sleep 1
done

# Debian's root logs in through the Unix socket; the backend logs in over TCP on 127.0.0.1.
for host in 127.0.0.1 localhost; do
    mariadb -e "CREATE USER IF NOT EXISTS '${DB_USER}'@'${host}' IDENTIFIED BY '${DB_PW}';
        ALTER USER '${DB_USER}'@'${host}' IDENTIFIED BY '${DB_PW}';
        GRANT ALL PRIVILEGES ON *.* TO '${DB_USER}'@'${host}' WITH GRANT OPTION;"
done
mariadb -e "FLUSH PRIVILEGES;"
# Each backend test starts its own program with its own connection pool, several at once.
mariadb -e "SET GLOBAL max_connections = 1000;"
mariadb -h 127.0.0.1 -u"${DB_USER}" -p"${DB_PW}" -e "SELECT 1" >/dev/null
echo "MariaDB ready on 127.0.0.1:3306, user ${DB_USER}"

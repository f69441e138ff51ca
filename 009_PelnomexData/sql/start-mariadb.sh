#!/usr/bin/env bash
# Starts a private MariaDB on 127.0.0.1:3306 (data under /var/tmp/pelnomex-mariadb, table names
# lower case), then creates database "pelnomex" with user "pelnomex" (password "pelnomex") and
# loads schema.sql and the given extra .sql files into it. Needs Debian's mariadb-server.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
data=/var/tmp/pelnomex-mariadb
sock=$data/mysqld.sock

if ! mariadb-admin --socket="$sock" ping >/dev/null 2>&1; then
    if [ ! -d "$data/mysql" ]; then
        mkdir -p "$data"
        chown mysql:mysql "$data"
        mariadb-install-db --user=mysql --datadir="$data" --lower-case-table-names=1 >/dev/null
    fi
    mariadbd --user=mysql --datadir="$data" --socket="$sock" --pid-file="$data/mysqld.pid" \
        --bind-address=127.0.0.1 --port=3306 --lower-case-table-names=1 \
        --log-error="$data/error.log" >/dev/null 2>&1 &
    for i in $(seq 1 60); do
        mariadb-admin --socket="$sock" ping >/dev/null 2>&1 && break
        sleep 0.5
    done
fi

mariadb --socket="$sock" -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS pelnomex;
CREATE USER IF NOT EXISTS 'pelnomex'@'127.0.0.1' IDENTIFIED BY 'pelnomex';
CREATE USER IF NOT EXISTS 'pelnomex'@'localhost' IDENTIFIED BY 'pelnomex';
GRANT ALL ON pelnomex.* TO 'pelnomex'@'127.0.0.1';
GRANT ALL ON pelnomex.* TO 'pelnomex'@'localhost';
SQL
for f in "$here/schema.sql" "$@"; do
    mariadb --socket="$sock" -uroot pelnomex < "$f"
done

#!/bin/bash
# Stand-in host setup, not part of the product: starts the machine's own PostgreSQL 15 (Debian's
# postgresql package) on 127.0.0.1:5432 as the instrument's database server, sets the password of
# user postgres to "postgres" (the password the settings and tests use), creates database "smi"
# (ConnectionSettings' default) and loads stubs/InstrumentServices/instrument-db.sql into it.
# Run as root; running it again is harmless.
set -e
here="$(cd "$(dirname "$0")/../.." && pwd)"
if ! pg_lsclusters -h | grep -q '^15 main '; then
    pg_createcluster 15 main
fi
if ! pg_lsclusters -h | grep -q '^15 main .* online '; then
    pg_ctlcluster 15 main start
fi
for i in $(seq 30); do
    pg_isready -q -h 127.0.0.1 -p 5432 && break
    sleep 1
done
db=smi
password=postgres
# The statements come on standard input, so psql puts the variables db and password into them.
psql_() { su postgres -c "psql -X -q -v ON_ERROR_STOP=1 -p 5432 -v db=$db -v password=$password $*"; }
echo "ALTER USER postgres PASSWORD :'password'" | psql_
if [ -z "$(echo "SELECT 1 FROM pg_database WHERE datname = :'db'" | psql_ -tA)" ]; then
    echo 'CREATE DATABASE :"db"' | psql_
fi
PGOPTIONS=--client-min-messages=warning psql_ -d "$db" < "$here/stubs/InstrumentServices/instrument-db.sql"
echo "PostgreSQL 15 ready on 127.0.0.1:5432 (database smi, user postgres, password postgres)"

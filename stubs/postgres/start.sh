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
psql_() { su postgres -c "psql -X -q -v ON_ERROR_STOP=1 -p 5432 $*"; }
psql_ "-c \"ALTER USER postgres PASSWORD 'postgres'\""
if [ -z "$(psql_ "-tA -c \"SELECT 1 FROM pg_database WHERE datname = 'smi'\"")" ]; then
    psql_ "-c \"CREATE DATABASE smi\""
fi
PGOPTIONS=--client-min-messages=warning su postgres -c "psql -X -q -v ON_ERROR_STOP=1 -p 5432 -d smi" < "$here/stubs/InstrumentServices/instrument-db.sql"
echo "PostgreSQL 15 ready on 127.0.0.1:5432 (database smi, user postgres, password postgres)"

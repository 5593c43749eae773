#!/usr/bin/env bash
# Starts the local PostgreSQL that stands in for the NRWS database server: installs Debian's
# postgresql when it is missing, starts its cluster, creates the nrws role and database and loads
# the schema. Running it again is harmless. Needs root (apt-get, and the postgres system user).
set -euo pipefail
cd "$(dirname "$0")/.."

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi

version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
pg_lsclusters -h | grep -q "^$version main " || pg_createcluster "$version" main >/dev/null
pg_lsclusters -h | grep -q "^$version main .* online " || pg_ctlcluster "$version" main start
until pg_isready -q -h localhost; do sleep 1; done

as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qAt "$@"; }
[ "$(as_postgres -c "SELECT 1 FROM pg_roles WHERE rolname = 'nrws'")" = 1 ] ||
  as_postgres -c "CREATE ROLE nrws LOGIN PASSWORD 'nrws'"
[ "$(as_postgres -c "SELECT 1 FROM pg_database WHERE datname = 'nrws'")" = 1 ] ||
  as_postgres -c "CREATE DATABASE nrws OWNER nrws"

PGPASSWORD=nrws PGOPTIONS="-c client_min_messages=warning" psql -v ON_ERROR_STOP=1 -q -h localhost -U nrws -d nrws \
  -f src/DataSource/Internal/Nrws/Nrws.sql
echo "NRWS database ready: Host=localhost;Database=nrws;Username=nrws"

#!/usr/bin/env bash
# Starts the local PostgreSQL cluster where it is down, creates the role and database
# directsync (password directsync) and loads the schema. Safe to run again.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! pg_lsclusters -h | grep -q online; then
    pg_ctlcluster "$(pg_lsclusters -h | awk 'NR==1{print $1}')" "$(pg_lsclusters -h | awk 'NR==1{print $2}')" start
fi
psql_pg() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt $*"; }
[ "$(psql_pg "-c \"SELECT 1 FROM pg_roles WHERE rolname='directsync'\"")" = 1 ] ||
    psql_pg "-c \"CREATE ROLE directsync LOGIN PASSWORD 'directsync'\""
[ "$(psql_pg "-c \"SELECT 1 FROM pg_database WHERE datname='directsync'\"")" = 1 ] ||
    psql_pg "-c \"CREATE DATABASE directsync OWNER directsync\""
PGPASSWORD=directsync PGOPTIONS="-c client_min_messages=warning" psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U directsync -d directsync -f "$here/schema.sql"

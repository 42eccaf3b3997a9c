#!/usr/bin/env bash
# Stand-in for the SQL Server that holds the Account database: PostgreSQL, started here, with the role and database made afresh.
set -e
cd "$(dirname "$0")"
command -v pg_ctlcluster > /dev/null || ( apt-get update && apt-get install -y postgresql )
service postgresql start
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
DROP DATABASE IF EXISTS "Account" WITH ( FORCE );
DROP ROLE IF EXISTS login;
CREATE ROLE login LOGIN PASSWORD 'login';
CREATE DATABASE "Account" OWNER login;
SQL
PGPASSWORD=login psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U login -d Account -f Account.sql

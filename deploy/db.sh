#!/usr/bin/env bash
# Starts the local PostgreSQL and creates the database "core" (role core/core) from src/App_Data/schema.sql when missing.
set -euo pipefail
cd "$(dirname "$0")/.."
cluster=$(pg_lsclusters -h | awk 'NR==1{print $1" "$2}')
pg_ctlcluster $cluster start 2>/dev/null || true
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='core'\"" | grep -q 1 ||
  su postgres -c "psql -q -c \"CREATE ROLE core LOGIN PASSWORD 'core';\" -c \"CREATE DATABASE core OWNER core;\""
export PGPASSWORD=core
psql -h 127.0.0.1 -U core core -tAc "SELECT to_regclass('users')" | grep -q users ||
  psql -h 127.0.0.1 -U core core -q -v ON_ERROR_STOP=1 -f src/App_Data/schema.sql

#!/usr/bin/env bash
# Installs Debian's MariaDB when it is missing, starts it when it is not running, and loads 039
# JointProbability's matrices into it (Daldezo.ResumeParse.ResumeParser/sql/resumeFeature.sql). Runs as root.
set -euo pipefail
cd "$(dirname "$0")/.."

if ! command -v mariadbd >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mysqladmin --silent ping >/dev/null 2>&1; then
    service mariadb start >/dev/null
fi
mysql < Daldezo.ResumeParse.ResumeParser/sql/resumeFeature.sql

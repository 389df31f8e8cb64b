#!/usr/bin/env bash
# Starts the service: MariaDB with JointProbability's data (mariadb.sh), the host built (the build puts the
# SQLite data files and dictionaries beside it), then run under Mono in the foreground on this terminal's
# input. Typing "exit" ends it.
set -euo pipefail
cd "$(dirname "$0")/.."

bash 027_DaldezoResumeParseServiceHost/mariadb.sh
dotnet build 027_DaldezoResumeParseServiceHost/Daldezo.ResumeParse.Service.Host.csproj -nologo -v quiet
cd 027_DaldezoResumeParseServiceHost/bin/Debug/net48
exec mono Daldezo.ResumeParse.Service.Host.exe

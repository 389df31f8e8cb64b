#!/usr/bin/env bash
# Starts the service: MariaDB with JointProbability's data (mariadb.sh), the host built (the build puts the
# SQLite data files and dictionaries beside it), then run under Mono in the foreground on this terminal's
# input. Typing "exit" ends it.
set -euo pipefail
cd "$(dirname "$0")/.."

bash Daldezo.ResumeParse.Service.Host/mariadb.sh
dotnet build Daldezo.ResumeParse.Service.Host/Daldezo.ResumeParse.Service.Host.csproj -nologo -v quiet
cd Daldezo.ResumeParse.Service.Host/bin/Debug/net48
exec mono Daldezo.ResumeParse.Service.Host.exe

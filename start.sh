#!/usr/bin/env bash
# Builds what is not built and starts the program under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/St32MultiUpgrade.csproj -nologo -v q
exe=src/bin/Debug/net48/St32MultiUpgrade.exe
if [ -n "${DISPLAY:-}" ]; then
    mono "$exe"
else
    xvfb-run -a mono "$exe"
fi

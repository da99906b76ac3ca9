#!/usr/bin/env bash
# Starts Firmadoc under Mono on the current display, talking to the back-end stand-in (stubs/Backend),
# which it starts first on FIRMADOC_STUB_PORT (5080) and stops when the program closes.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Firmadoc.slnx -v q -nologo
export FIRMADOC_STUB_PORT="${FIRMADOC_STUB_PORT:-5080}"
servidor="http://127.0.0.1:$FIRMADOC_STUB_PORT"
export FIRMADOC_WEB_API_DB="$servidor/WFirmaSQL/api/"
export FIRMADOC_WEB_API_NOTIFICACION="$servidor/WFirmaNotificacion/api/"
export FIRMADOC_FIRMA_APP_JSON="$servidor/update/app.txt"
export FIRMADOC_FIRMA_MSI="$servidor/FirmadocInstaller.msi"
export MONO_IOMAP=all
dotnet stubs/Backend/bin/Debug/net10.0/FirmadocStub.dll > "${TMPDIR:-/tmp}/firmadoc-stub.log" 2>&1 &
stub=$!
trap 'kill $stub' EXIT
until curl -s -o /dev/null "$FIRMADOC_FIRMA_APP_JSON"; do sleep 0.5; done
mono src/bin/Debug/net48/Firmadoc.exe

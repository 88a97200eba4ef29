#!/bin/sh
# Starts the dive log under Mono, after doing the installer's part: the data folder with its
# sync folder, the two databases from the schema when missing, the registry key and, when CUPS
# can be started, the PDF printer queue as the default printer.
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
DATA="/usr/share/Selmerix/Dive Assistant"
mkdir -p "$DATA/sync" "$DATA/templates/images"
[ -f "$DATA/DiveLog.db" ] || sqlite3 "$DATA/DiveLog.db" < "$HERE/schema/DiveLog.sql"
[ -f "$DATA/DiveTables.db" ] || sqlite3 "$DATA/DiveTables.db" < "$HERE/schema/DiveTables.sql"
mkdir -p "/etc/mono/registry/LocalMachine/software/selmerix/dive assistant"
"$HERE/../printer.sh" || true
dotnet build "$HERE/SelmerixDiveAssistant.csproj" -v q -nologo >/dev/null
MONO_IOMAP=all exec mono "$HERE/bin/Debug/net48/SelmerixDiveAssistant.exe" "$@"

#!/bin/sh
# Starts the template builder under Mono, after doing the installer's part: the templates folder
# with its images folder, where the dive log reads templates from, and, when CUPS can be started,
# the PDF printer queue as the default printer (the preview draws through the default printer).
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "/usr/share/Selmerix/Dive Assistant/templates/images"
"$HERE/../printer.sh" || true
dotnet build "$HERE/DiveAssistantTemplateBuilder.csproj" -v q -nologo >/dev/null
MONO_MWF_SCALING=disable MONO_IOMAP=all exec mono "$HERE/bin/Debug/net48/DiveAssistantTemplateBuilder.exe" "$@"

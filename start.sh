#!/bin/sh
# Builds and starts DMX512control in its output folder, where DMX512control.xml lies.
set -e
cd "$(dirname "$0")"
dotnet build src/DMX512control.csproj -v q -nologo
cd src/bin/Debug/net48
MONO_IOMAP=all exec mono DMX512control.exe "$@"

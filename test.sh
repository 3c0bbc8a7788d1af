#!/bin/sh
# Builds the program, the tests and the DMX512 master stand-in, then runs every test under Xvfb.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
exec xvfb-run -a dotnet test tests/DMX512control.Tests.csproj

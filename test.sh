#!/bin/sh
# Builds the program, the tests and the DMX512 master stand-in, then runs every test under Xvfb
# with the stand-in's pty shim loaded.
set -e
cd "$(dirname "$0")"
dotnet build tests/DMX512control.Tests.csproj -v q -nologo
export MONO_IOMAP=all
export LD_PRELOAD="$PWD/stubs/DMX512Master/bin/Debug/net48/ptyshim.so"
exec xvfb-run -a dotnet test tests/DMX512control.Tests.csproj --no-build "$@"

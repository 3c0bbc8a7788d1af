#!/bin/sh
# Builds DMX512control and the DMX512 master stand-in, starts the stand-in on a pseudo-terminal
# (DMX512_PORT, default /tmp/dmx512master; its log goes to dmx512master.log beside the program)
# and then the program in its output folder, where DMX512control.xml lies. Arguments go to the
# stand-in, e.g. --fixtures 2.
set -e
cd "$(dirname "$0")"
dotnet build src/DMX512control.csproj -v q -nologo
dotnet build stubs/DMX512Master/DMX512Master.csproj -v q -nologo
stub="$PWD/stubs/DMX512Master/bin/Debug/net48"
port="${DMX512_PORT:-/tmp/dmx512master}"
cd src/bin/Debug/net48
socat pty,raw,echo=0,link="$port" EXEC:"mono $stub/DMX512Master.exe $*" 2>>dmx512master.log &
socat_pid=$!
trap 'kill $socat_pid 2>/dev/null' EXIT
echo "DMX512 master stand-in on $port (Setup > Open COM port), log: $PWD/dmx512master.log"
LD_PRELOAD="$stub/ptyshim.so" MONO_IOMAP=all mono DMX512control.exe

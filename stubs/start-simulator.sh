#!/bin/bash
# Starts the stand-in for the meter device: builds the pty shim (stubs/ptymodem.so) and the simulator
# if needed, joins two ptys with socat (one linked as a /dev/ttyUSB* name, which Mono's
# SerialPort.GetPortNames lists, the other given to the simulator), and serves the map over that
# serial line and on a loopback TCP port. Stays in the foreground; Ctrl-C stops everything.
# Usage: stubs/start-simulator.sh [MAP [TCP_PORT]]   (defaults: stubs/MeterSimulator/dinrail.map 1502;
#        the port name is /dev/ttyUSB0 as in 001_DinRail/App.config, or $LINK)
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
MAP=$(realpath "${1:-$ROOT/stubs/MeterSimulator/dinrail.map}")
TCP=${2:-1502}
LINK=${LINK:-/dev/ttyUSB0}
SIDE=/tmp/meter-sim-$$
EXE=$ROOT/stubs/MeterSimulator/bin/Debug/net48/MeterSimulator.exe

[ "$ROOT/stubs/ptymodem.so" -nt "$ROOT/stubs/ptymodem.c" ] || gcc -shared -fPIC -o "$ROOT/stubs/ptymodem.so" "$ROOT/stubs/ptymodem.c" -ldl
if [ ! -f "$EXE" ] || [ -n "$(find "$ROOT/stubs/MeterSimulator" -name '*.cs' -newer "$EXE")" ]; then
    dotnet build "$ROOT/stubs/MeterSimulator/MeterSimulator.csproj" > /dev/null
fi

trap 'kill $SIM $SOCAT 2> /dev/null; wait' EXIT
trap 'exit 0' INT TERM
socat pty,raw,echo=0,link="$LINK" pty,raw,echo=0,link="$SIDE" &
SOCAT=$!
for i in $(seq 50); do [ -e "$LINK" ] && [ -e "$SIDE" ] && break; sleep 0.1; done
mono "$EXE" --map "$MAP" --serial "$SIDE" --tcp "$TCP" &
SIM=$!
sleep 1
echo "Serial port: $LINK   TCP: 127.0.0.1:$TCP"
echo "Start the program with: LD_PRELOAD=$ROOT/stubs/ptymodem.so mono $ROOT/001_DinRail/bin/Debug/net48/DinRail.exe"
wait $SIM

#!/bin/bash
# Runs a command with a stand-in for the LPG telemetry unit attached to the serial port /dev/ttyUSB0.
# socat links a pseudo-terminal pair: /dev/ttyUSB0 is the program's end, the other end goes to the
# stand-in (stubs/UnitStandIn, memory from stubs/unit-memory.txt). The command runs with the
# ptyioctl.so stand-in for the modem lines preloaded (LD_PRELOAD, exported to its children).
# Whatever this script starts is stopped at the end, by process id; its exit code is the command's.
# Usage (from anywhere, as root: it makes /dev/ttyUSB0 and writes Mono's HKLM in /etc/mono/registry):
#   bash stubs/with-unit.sh xvfb-run -a dotnet test ConfiguratorLpg.sln
set -u
stubs="$(cd "$(dirname "$0")" && pwd)"
run="$stubs/.run"
mkdir -p "$run"

if [ ! -f "$run/ptyioctl.so" ]; then
    gcc -shared -fPIC -o "$run/ptyioctl.so" "$stubs/ptyioctl.c" -ldl || exit 1
fi
exe="$stubs/UnitStandIn/bin/Debug/net48/UnitStandIn.exe"
if [ ! -f "$exe" ] || [ "$stubs/UnitStandIn/Program.cs" -nt "$exe" ]; then
    dotnet build "$stubs/UnitStandIn/UnitStandIn.csproj" -nologo -v q >&2 || exit 1
fi
# the stand-in runs from a copy, so that a build of the solution may replace the exe meanwhile
cp "$exe" "$run/UnitStandIn.exe"

socat_pid=
unit_pid=
stop() {
    if [ -n "$unit_pid" ]; then kill "$unit_pid" 2>/dev/null; wait "$unit_pid" 2>/dev/null; fi
    if [ -n "$socat_pid" ]; then kill "$socat_pid" 2>/dev/null; wait "$socat_pid" 2>/dev/null; fi
}
trap stop EXIT
trap 'exit 130' INT
trap 'exit 143' TERM

# wait until the pair stands up and the stand-in is listed (each up to 10 s)
wait_for() {
    for _ in $(seq 200); do
        grep -q "$1" "$2" 2>/dev/null && return 0
        kill -0 "$3" 2>/dev/null || break
        sleep 0.05
    done
    echo "with-unit.sh: no '$1' in $2:" >&2
    cat "$2" >&2
    exit 1
}

socat -d -d pty,raw,echo=0,link=/dev/ttyUSB0 pty,raw,echo=0,link="$run/unit" 2>"$run/socat.log" &
socat_pid=$!
wait_for "starting data transfer loop" "$run/socat.log" "$socat_pid"

mono "$run/UnitStandIn.exe" "$run/unit" "$stubs/unit-memory.txt" >"$run/unit.log" 2>&1 &
unit_pid=$!
wait_for "^ready" "$run/unit.log" "$unit_pid"

export LD_PRELOAD="$run/ptyioctl.so${LD_PRELOAD:+:$LD_PRELOAD}"
"$@"
status=$?
unset LD_PRELOAD
exit $status

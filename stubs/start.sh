#!/usr/bin/env bash
# STAND-IN launcher, not part of LaserProtect: runs the program against the scanner simulator
# instead of the real back lidar and front radar. Builds what is missing (the pty ioctl shim, the
# program, the simulator), makes two socat lines (/dev/ttyUSB0 = back lidar, /dev/ttyUSB1 = front
# radar), starts the simulator on their other ends, runs LaserProtect.exe under Mono, and stops
# the simulator and socat when the program exits. Needs root for the /dev links.
# Usage: stubs/start.sh [simulator options, see: mono stubs/ScannerSim/bin/Debug/net48/ScannerSim.exe --help]
# Simulator log: /tmp/laserprotect-sim.log
set -euo pipefail

here=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$here")
shim=$here/bin/ptyshim.so
exe=$root/src/bin/Debug/net48/LaserProtect.exe
sim=$here/ScannerSim/bin/Debug/net48/ScannerSim.exe
back_dev=/dev/ttyUSB0 front_dev=/dev/ttyUSB1
back_end=/tmp/laserprotect-back front_end=/tmp/laserprotect-front
log=/tmp/laserprotect-sim.log

[ "$(id -u)" -eq 0 ] || { echo "start.sh: needs root for the links in /dev" >&2; exit 1; }
for d in "$back_dev" "$front_dev"; do
    if [ -e "$d" ] && [ ! -L "$d" ]; then
        echo "start.sh: $d is a real device; not replacing it" >&2; exit 1
    fi
done

# Build what is missing or older than its sources.
if [ ! -f "$shim" ] || [ "$here/ptyshim.c" -nt "$shim" ]; then
    mkdir -p "$here/bin"
    gcc -shared -fPIC -o "$shim" "$here/ptyshim.c" -ldl
fi
if [ ! -f "$exe" ] || [ -n "$(find "$root/src" -name '*.cs' -newer "$exe" -not -path '*/obj/*' | head -1)" ]; then
    dotnet build "$root/src/LaserProtect.csproj"
fi
if [ ! -f "$sim" ] || [ -n "$(find "$here/ScannerSim" -name '*.cs' -newer "$sim" -not -path '*/obj/*' | head -1)" ]; then
    dotnet build "$here/ScannerSim/ScannerSim.csproj"
fi

pids=()
cleanup() {
    for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done
    for p in "${pids[@]}"; do wait "$p" 2>/dev/null || true; done
}
trap cleanup EXIT
trap 'exit 130' INT TERM

socat pty,raw,echo=0,link="$back_dev" pty,raw,echo=0,link="$back_end" & pids+=($!)
socat pty,raw,echo=0,link="$front_dev" pty,raw,echo=0,link="$front_end" & pids+=($!)
for _ in $(seq 50); do
    [ -e "$back_dev" ] && [ -e "$back_end" ] && [ -e "$front_dev" ] && [ -e "$front_end" ] && break
    sleep 0.1
done
[ -e "$back_end" ] && [ -e "$front_end" ] || { echo "start.sh: socat made no lines" >&2; exit 1; }

mono "$sim" --back "$back_end" --front "$front_end" "$@" 2>"$log" & pids+=($!)
sleep 0.5
kill -0 "${pids[2]}" 2>/dev/null || { cat "$log" >&2; exit 1; }
echo "start.sh: simulator running (log $log); back lidar on $back_dev, front radar on $front_dev"

run=(mono "$exe")
[ -n "${DISPLAY:-}" ] || run=(xvfb-run -a "${run[@]}")   # no display: a virtual one
cd "$(dirname "$exe")"
MONO_IOMAP=all LD_PRELOAD="$shim" "${run[@]}"

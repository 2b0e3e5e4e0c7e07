#!/usr/bin/env bash
# Builds what is not built, starts three simulated STM32 boards (stand-ins, see stubs/) on
# /dev/ttyUSB90..92, the second with Extended Erase, and runs the program with the line library
# preloaded. Arguments start a fourth board on /dev/ttyUSB93 with those simulator options
# (e.g. --silent). The boards end when the program ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/St32MultiUpgrade.csproj -nologo -v q
dotnet build stubs/Stm32BootSim/Stm32BootSim.csproj -nologo -v q
lib=$PWD/stubs/ptyline/libptyline.so
[ "$lib" -nt stubs/ptyline/ptyline.c ] || gcc -shared -fPIC -o "$lib" stubs/ptyline/ptyline.c -ldl
boards=${TMPDIR:-/tmp}/stm32-boards
mkdir -p "$boards"
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT

start_board()
{
    local n=$1
    shift
    socat pty,raw,echo=0,link=/dev/ttyUSB9$n pty,raw,echo=0,link="$boards/board$n" &
    pids+=($!)
    for _ in $(seq 50); do [ -e "$boards/board$n" ] && break; sleep 0.1; done
    mono stubs/Stm32BootSim/bin/Debug/net48/Stm32BootSim.exe --port "$boards/board$n" \
        --flash-file "$boards/board$n.bin" --delay-ms "${BOARD_DELAY_MS:-0}" "$@" > "$boards/board$n.log" &
    pids+=($!)
}

start_board 0
start_board 1 --ext-erase
start_board 2
[ $# -eq 0 ] || start_board 3 "$@"

exe=src/bin/Debug/net48/St32MultiUpgrade.exe
if [ -n "${DISPLAY:-}" ]; then
    LD_PRELOAD=$lib mono "$exe"
else
    xvfb-run -a env LD_PRELOAD="$lib" mono "$exe"
fi

#!/usr/bin/env bash
# Starts the UPS device stand-in (stubs/UpsDevice) in the background on one end of a socat
# pseudo-terminal pair and prints the path of the other end, for the library to open.
# The stand-in logs every frame to device.log beside that path.
# Usage: bash stubs/start-device.sh [values file]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
values=${1:+$(realpath "$1")}
dir=$(mktemp -d)

dotnet build -nologo -v q "$here/UpsDevice" >/dev/null
socat pty,raw,echo=0,link="$dir/ups" pty,raw,echo=0,link="$dir/host" >/dev/null 2>&1 &
until [[ -e $dir/ups && -e $dir/host ]]; do sleep 0.1; done
dotnet run --no-build --project "$here/UpsDevice" -- "$dir/ups" ${values:+"$values"} >"$dir/device.log" 2>&1 &
until grep -q '^open' "$dir/device.log"; do sleep 0.1; done
echo "$dir/host"

#!/usr/bin/env bash
# Builds the example, starts the reader stand-in on a copy of the sample card, points
# Config.xml at it, runs the example on a lock event record (hex, 27 bytes) and stops the
# stand-in.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
event=${1:-010002003412AABBCCDDEEFF010203040506070824013123595821}
bash "$root/stubs/build.sh"
dotnet build "$root/example/Example.csproj" -nologo -v q >/dev/null
out="$root/example/bin/Debug/net48"
work=$(mktemp -d)
cp "$root/stubs/card.txt" "$work/card.txt"
socat pty,raw,echo=0,link="$work/ttyIM1000" EXEC:"$root/stubs/build/im1000_reader $work/card.txt" &
reader=$!
trap 'kill $reader 2>/dev/null; rm -rf "$work"' EXIT
for i in $(seq 50); do [ -e "$work/ttyIM1000" ] && break; sleep 0.1; done
echo "<Settings><IM1000Port>$work/ttyIM1000</IM1000Port><IM1000timeout>1000</IM1000timeout></Settings>" > "$out/Config.xml"
cd "$out"
MONO_IOMAP=all LD_PRELOAD="$root/stubs/build/libptyserial.so" mono CardExample.exe "$event"

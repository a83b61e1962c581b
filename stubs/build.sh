#!/usr/bin/env bash
# Builds the stand-ins into stubs/build: libkernel32.so, libuser32.so, libptyserial.so and
# the im1000_reader program.
set -e
cd "$(dirname "$0")"
mkdir -p build
gcc -shared -fPIC -O2 -o build/libkernel32.so kernel32.c
gcc -shared -fPIC -O2 -o build/libuser32.so user32.c
gcc -shared -fPIC -O2 -o build/libptyserial.so ptyserial.c -ldl
gcc -O2 -o build/im1000_reader im1000_reader.c

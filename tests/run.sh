#!/usr/bin/env bash
# Builds the stand-ins, the three libraries and the tests, then runs the tests under Mono with
# an Xvfb display. Extra arguments go to the xunit console runner.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
bash "$root/stubs/build.sh"
dotnet build "$root/tests/Tests.csproj" -nologo -v q
out="$root/tests/bin/Debug/net48"
# The runner goes beside the tests and runs them in its own domain, so that the application
# folder (ApplicationBase, Application.StartupPath) is the test folder, as for a program.
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* "$out"
export MONO_IOMAP=all
export LD_LIBRARY_PATH="$root/stubs/build${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export LD_PRELOAD="$root/stubs/build/libptyserial.so"
export PATH="$root/stubs:$PATH"
cd "$out"
xvfb-run -a -s "-screen 0 1024x768x24" mono xunit.console.exe LibraryTests.dll -noappdomain "$@"

#!/usr/bin/env bash
# Builds both builds of the program (the WPF one only compiles), the stand-ins and the tests,
# starts Xvfb and the server stand-in, and runs the tests with the xunit console runner under
# Mono. Ends with the line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."

# The WPF build only has to compile.
dotnet build Alt1.csproj -nologo -v q -p:Wpf=true -p:IntermediateOutputPath=obj/wpf/ -p:OutDir=bin/wpf/
dotnet build tests/Alt1.Tests/Alt1.Tests.csproj -nologo -v q
dotnet build stubs/Server/Server.csproj -nologo -v q -o bin/server
dotnet build stubs/GameClient/GameClient.csproj -nologo -v q -o bin/gameclient

export DISPLAY=:97
Xvfb :97 -screen 0 1280x1024x24 >/dev/null 2>&1 &
xvfb=$!
data=$(mktemp -d)
mono bin/server/Server.exe 8085 --data "$data" >/tmp/alt1-server.log 2>&1 &
server=$!
trap 'kill $server $xvfb 2>/dev/null || true; rm -rf "$data"' EXIT
sleep 2

export MONO_IOMAP=all
out=tests/Alt1.Tests/bin/Debug/net48
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
# Mono 6.8 now and then aborts in its own runtime ("double free or corruption" under
# mono_thread_hazardous_try_free) and its crash reporter then hangs; no-gdb-backtrace turns the
# reporter off, so the crash ends the run; a run that the runtime ended, or that ran past its
# time, is run once more.
export MONO_DEBUG=no-gdb-backtrace
set +e
for try in 1 2; do
    rm -f /tmp/alt1-tests.xml
    timeout -k 10 900 mono "$runner" "$out/Alt1.Tests.dll" -noshadow -xml /tmp/alt1-tests.xml "$@"
    rc=$?
    [ $rc -lt 124 ] && break
    echo "the test run ended with $rc (runtime crash or timeout)"
done
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET, sys
r = ET.parse('/tmp/alt1-tests.xml').getroot()
p = sum(int(a.get('passed', 0)) for a in r.iter('assembly'))
f = sum(int(a.get('failed', 0)) + int(a.get('errors', 0)) for a in r.iter('assembly'))
print(f"{p} passed, {f} failed")
sys.exit(1 if f or not p else 0)
PY

#!/usr/bin/env bash
# Builds the whole solution and runs the NUnit tests under Mono (with Xvfb for the UI tests).
# Ends with one line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build GuardTracker.sln -nologo -v:q -clp:ErrorsOnly
export MONO_IOMAP=all LANG=en_US.UTF-8
export HOME="$(mktemp -d)" XDG_CONFIG_HOME= XDG_DATA_HOME=
runner=$(ls ~/.nuget/packages/nunit.consolerunner/3.16.3/tools/nunit3-console.exe 2>/dev/null || ls "${NUGET_PACKAGES:-/root/.nuget/packages}"/nunit.consolerunner/3.16.3/tools/nunit3-console.exe)
result="$(mktemp -d)/TestResult.xml"
status=0
# the GSM modem stand-in's modem-line library lets Mono's SerialPort open its pseudo-terminal
preload="$(bash stubs/GsmModem/run.sh --lib)"
# in process: under Mono the runner's separate agent may quit before it answers the runner's
# stop call, and that lost answer throws away the whole run's results
xvfb-run -a env LD_PRELOAD="$preload" mono "$runner" tests/bin/Debug/RalleLor.GuardTracker.Tests.dll --noheader --inprocess --timeout=120000 --result="$result" || status=$?
python3 - "$result" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    run = ET.parse(sys.argv[1]).getroot()
except (OSError, ET.ParseError):
    run = ET.Element('test-run')
if run.get('passed') is None:
    print(ET.tostring(run, encoding='unicode')[:2000])
print(f"{run.get('passed') or 0} passed, {run.get('failed') or 1} failed")
PY
exit $status

#!/usr/bin/env bash
# Start command for the installer (part 005) on this machine: starts the instrument services
# stand-in (stubs/InstrumentServices) on 127.0.0.1:5180, puts the Windows program stand-ins
# (stubs/bin) first on PATH, and runs CosMxOSSetup.exe under Xvfb with the given arguments
# (e.g. --Quiet true, --Method LatestVersion). INSTRUMENT_STATE sets the stand-in's state, e.g.
# INSTRUMENT_STATE="appState=Running&activeRun=true". Build first: dotnet build TalviTo.slnx
set -u
root="$(cd "$(dirname "$0")/.." && pwd)"
export MONO_IOMAP=all PATH="$root/stubs/bin:$PATH"
mono "$root/stubs/InstrumentServices/bin/Debug/net48/InstrumentServices.exe" 5180 "$root/stubs/InstrumentServices/files" "${INSTRUMENT_STATE:-}" &
services=$!
sleep 1
cd "$root/005_TalviTo/bin/Debug/net48"
xvfb-run -a mono CosMxOSSetup.exe "$@"
rc=$?
kill "$services"
exit $rc

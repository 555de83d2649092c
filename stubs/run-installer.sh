#!/usr/bin/env bash
# Start command for the installer (part 005) on this machine: starts the instrument services
# stand-in (stubs/InstrumentServices) on 127.0.0.1:5180, puts the Windows program stand-ins
# (stubs/bin) first on PATH, registers the instrument's Windows services named in appsettings.json
# stopped (New-Service) in a state folder of this run's own (STUB_BIN_STATE), where the service
# control stand-in (stubs/ServiceProcess) starts them, and runs CosMxOSSetup.exe under Xvfb with the
# given arguments (e.g. --Quiet true, --Method LatestVersion). INSTRUMENT_STATE sets the stand-in's
# state, e.g. INSTRUMENT_STATE="appState=Running&activeRun=true". Build first: dotnet build TalviTo.slnx
set -u
root="$(cd "$(dirname "$0")/.." && pwd)"
export MONO_IOMAP=all PATH="$root/stubs/bin:$PATH" STUB_BIN_STATE="$(mktemp -d)"
mono "$root/stubs/InstrumentServices/bin/Debug/net48/InstrumentServices.exe" 5180 "$root/stubs/InstrumentServices/files" "${INSTRUMENT_STATE:-}" &
services=$!
sleep 1
cd "$root/CosMxOSSetup/bin/Debug/net48"
for name in $(sed -n 's/.*"WindowsServiceName": "\([^"]*\)".*/\1/p' appsettings.json); do
  powershell.exe New-Service -Name "$name" -BinaryPathName "$name.exe" -DisplayName "$name" -StartupType Automatic
done
xvfb-run -a mono CosMxOSSetup.exe "$@"
rc=$?
kill "$services"
rm -rf "$STUB_BIN_STATE"
exit $rc

#!/usr/bin/env bash
# Builds everything in Enterprise.sln and runs every test project under tests/.
# net48 tests run under Mono (mono-devel); MONO_IOMAP lets the code's backslash paths work here.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

dotnet build Enterprise.sln

passed=0; failed=0; status=0
for proj in tests/*/*.csproj; do
    log=$(mktemp)
    set +e
    dotnet test "$proj" --no-build 2>&1 | tee "$log"
    rc=${PIPESTATUS[0]}
    set -e
    [ "$rc" -ne 0 ] && status=1
    p=$(grep -oE 'Passed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
    f=$(grep -oE 'Failed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
    passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
    rm -f "$log"
done
# the Permits tests started the site through its start script: stop it again
bash PresentationLayer/Permits/stop.sh >/dev/null 2>&1 || true
echo "$passed passed, $failed failed"
exit $status

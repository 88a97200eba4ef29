#!/bin/bash
# Builds both programs and runs the tests under Xvfb and Mono; ends with "N passed, N failed".
cd "$(dirname "$0")"
log=$(mktemp)
MONO_IOMAP=all xvfb-run -a dotnet test DiveAssistant.slnx 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
line=$(grep -E "^(Passed|Failed)!" "$log" | tail -1)
passed=$(echo "$line" | sed -n 's/.*Passed: *\([0-9]*\).*/\1/p')
failed=$(echo "$line" | sed -n 's/.*Failed: *\([0-9]*\).*/\1/p')
echo "${passed:-0} passed, ${failed:-0} failed"
exit $rc

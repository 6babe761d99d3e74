#!/usr/bin/env bash
# Builds everything and runs every test; ends with one line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build CALROREX.slnx -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net452/xunit.console.exe)
passed=0; failed=0
for dll in tests/*/bin/Debug/net48/*Tests.dll; do
   out=$(xvfb-run -a mono "$runner" "$dll" -noshadow -parallel none 2>&1); echo "$out"
   line=$(echo "$out" | grep -E '^=== TEST EXECUTION SUMMARY' -A5 | grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+' | tail -1)
   [ -n "$line" ] || { failed=$((failed+1)); continue; }
   read -r total errors fails < <(echo "$line" | grep -oE '[0-9]+' | tr '\n' ' ')
   passed=$((passed+total-fails)); failed=$((failed+fails+errors))
done
if [ -d tests/python ]; then
   out=$(cd tests/python && /usr/bin/python3 -m pytest -q 2>&1); echo "$out"
   p=$(echo "$out" | grep -oE '[0-9]+ passed' | tail -1 | grep -oE '[0-9]+'); f=$(echo "$out" | grep -oE '[0-9]+ (failed|errors?)' | awk '{s+=$1} END {print s+0}')
   passed=$((passed+${p:-0})); failed=$((failed+${f:-0}))
fi
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]

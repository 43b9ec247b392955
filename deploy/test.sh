#!/usr/bin/env bash
# Builds the web project and the tests, prepares the database and runs the tests under Mono with xunit's
# console runner; ends with the line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
bash deploy/db.sh
dotnet build tests/CORE.BackOffice.UI.Tests.csproj -nologo -v q
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472" -name xunit.console.exe)
status=0
(cd tests/bin/Debug/net48 && mono "$runner" CORE.BackOffice.UI.Tests.dll -xml /tmp/core-tests.xml) || status=$?
total=$(grep -o 'total="[0-9]*"' /tmp/core-tests.xml | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' /tmp/core-tests.xml | head -1 | tr -dc 0-9)
echo "$((total - failed)) passed, $failed failed"
exit $status

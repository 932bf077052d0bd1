#!/usr/bin/env bash
# Builds every assembly into bin/, then runs the tests under Mono and prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build FwdSvc2.slnx -nologo -v quiet || exit 1
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
mono "$runner" tests/bin/Tests.dll -parallel none -noshadow -xml tests/bin/results.xml
rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('tests/bin/results.xml').getroot().find('assembly')
print('%d passed, %d failed' % (int(a.get('passed')), int(a.get('failed')) + int(a.get('errors', '0'))))
PY
exit $rc

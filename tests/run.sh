#!/usr/bin/env bash
# Builds the program and its tests, runs the xunit tests under Xvfb and prints "N passed, N failed".
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/SiteLinkMap.Tests/SiteLinkMap.Tests.csproj -nologo -v q -o build/tests
# The program keeps its data files beside its start folder, which under the runner is the runner's own
# folder: a copy in build/ keeps them there.
rm -rf build/runner
cp -r "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" build/runner
rm -f build/results.xml
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x900x24" mono build/runner/xunit.console.exe build/tests/SiteLinkMap.Tests.dll \
    -parallel none -noshadow -xml build/results.xml "$@" || true
python3 - <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    runs = ET.parse("build/results.xml").getroot().findall("assembly")
except (OSError, ET.ParseError):
    print("0 passed, 1 failed"); sys.exit(1)
passed = sum(int(a.get("passed", 0)) for a in runs)
failed = sum(int(a.get("failed", 0)) + int(a.get("errors", 0)) for a in runs)
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed or not passed else 0)
PY

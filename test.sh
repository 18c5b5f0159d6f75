#!/usr/bin/env bash
# Builds the solution and runs the xunit tests on Mono under Xvfb; prints "N passed, N failed".
set -u
cd "$(dirname "$0")"
dotnet build UltraWinDock.sln -c Release -nologo -v q -clp:NoSummary || exit 1
runner=$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
rm -f result.xml
# a window manager gives forms their activation (Form.ActiveForm), which pane activation reads
xvfb-run -a -s "-screen 0 1280x1024x24" bash -c 'openbox >/dev/null 2>&1 & sleep 1;
	mono "$0" tests/bin/Release/net48/Tests.dll -parallel none -noshadow -nologo -xml result.xml' "$runner"
rc=$?
[ -f result.xml ] || { echo "0 passed, 1 failed"; exit 1; }
grep -o '<assembly [^>]*' result.xml | sed -n 's/.* passed="\([0-9]*\)" failed="\([0-9]*\)" skipped="\([0-9]*\)".*/\1 passed, \2 failed, \3 skipped/p'
exit $rc

#!/usr/bin/env bash
# Builds every part in All.sln and runs the tests under Mono (and Xvfb where there is no display),
# with the install laid out as start.sh lays it out.
set -eo pipefail
here=$(cd "$(dirname "$0")" && pwd)
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
export INSTALL_ROOT=${INSTALL_ROOT:-$here/.install}
export MONO_REGISTRY_PATH=$INSTALL_ROOT/registry
dotnet build "$here/All.sln" -v q -nologo
"$here/install/layout.sh" "$INSTALL_ROOT" "$here/bin"
export PATH=$here/stubs/bin:$PATH
# One test project at a time: the browser and viewer tests drive WinForms under Xvfb, whose
# idle-time events come late on a machine loaded with the other projects.
run=(dotnet test "$here/All.sln" --no-build -nologo -m:1)
[ -n "$DISPLAY" ] || run=(xvfb-run -a "${run[@]}")
"${run[@]}" 2>&1 | tee "$INSTALL_ROOT/test.log"
# One closing line for the whole run, summed over the test projects.
grep -E '^(Passed|Failed)!' "$INSTALL_ROOT/test.log" | sed -E 's/.*Failed: *([0-9]+), Passed: *([0-9]+).*/\1 \2/' |
  awk '{f+=$1; p+=$2} END {printf "%d passed, %d failed\n", p, f; exit (f > 0 || p == 0)}'

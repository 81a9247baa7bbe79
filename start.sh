#!/usr/bin/env bash
# Starts one of the two programs under Mono: ./start.sh viewer | ./start.sh report
# (with no display: xvfb-run -a ./start.sh report). Build first: dotnet build All.sln
# Before the start it lays out the install the programs read: the install key's values
# (RegistryItem) in Mono's file registry, the folders they point to, the config files under
# install/ and the native and program stand-ins of stubs/.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=${INSTALL_ROOT:-$here/.install}
bin=$here/bin
export MONO_IOMAP=all
export MONO_REGISTRY_PATH=$root/registry
"$here/install/layout.sh" "$root" "$bin"
export PATH=$here/stubs/bin:$PATH
export LD_LIBRARY_PATH=$bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}
case "${1:-viewer}" in
  viewer) exec mono "$bin/ELSAVIO.Mainframe.exe" "${@:2}" ;;
  report) exec mono "$bin/galtaNix.exe" "${@:2}" ;;
  *) echo "usage: $0 [viewer|report]" >&2; exit 2 ;;
esac

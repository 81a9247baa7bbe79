#!/usr/bin/env bash
# Lays out what the installer leaves on a machine, in its plainest working form:
# HKLM install key values read by RegistryItem (in Mono's file registry under MONO_REGISTRY_PATH),
# the HKCU settings key, the common user folders with their config files, and the native
# stand-ins of stubs/native beside the programs. Usage: layout.sh INSTALL_ROOT BIN_DIR
set -e
here=$(cd "$(dirname "$0")/.." && pwd)
root=$1; bin=$2
common=$root/CommonUser
# Key names as RegistryItem's constants give them (Mono keeps key folders in lower case).
hklm="${MONO_REGISTRY_PATH:-$root/registry}/LocalMachine/software/obnero international/smartoffice"
hkcu="$HOME/.mono/registry/CurrentUser/software/obnero international/smartoffice/currentversion/settings"
mkdir -p "$hklm" "$hkcu" "$common/Config" "$common/Log" "$common/Projects" "$root/Documentation"
cat > "$hklm/values.xml" <<XML
<values>
<value name="BasePath" type="string">$root</value>
<value name="BinariesPath" type="string">$bin</value>
<value name="CommonUserPath" type="string">$common</value>
<value name="TestingPath" type="string">$root/Testing</value>
<value name="CurrentVersion" type="string">5.6</value>
<value name="BuildNumber" type="string">5.6.9554.14231</value>
</values>
XML
[ -f "$hkcu/values.xml" ] || echo "<values/>" > "$hkcu/values.xml"
# Config files the programs read and write: copied once (@CommonUserPath@ made the folder's path),
# the user's copy is kept afterwards.
for f in "$here"/install/Config/*; do
  [ -e "$common/Config/$(basename "$f")" ] || sed "s|@CommonUserPath@|$common|g" "$f" > "$common/Config/$(basename "$f")"
done
# Help > What's new opens the update note (a blank page); Help > Revision history shows the
# history of this build, its commits.
whatsnew="$root/Documentation/Whats new"
mkdir -p "$whatsnew"
cp "$here/install/Documentation/Whats new"/* "$whatsnew/"
git -C "$here" log --date=short --format='%ad  %s' > "$whatsnew/AnalyzerViewerRevisionHistory.txt" 2>/dev/null || true
# Native stand-ins for the Windows DLLs the code calls through P/Invoke (stubs/native).
for c in "$here"/stubs/native/*.c; do
  [ -e "$c" ] || continue
  so="$bin/lib$(basename "$c" .c).so"
  [ "$so" -nt "$c" ] || gcc -shared -fPIC -o "$so" "$c"
done
# The unit table database, made from its SQL script (CALDAZA.Common/install/UnitTable.sql).
ut=$common/Config/UnitTable.db.ut
[ -e "$ut" ] || python3 -c 'import sqlite3,sys; c=sqlite3.connect(sys.argv[1]); c.executescript(open(sys.argv[2]).read()); c.commit()' "$ut" "$here/CALDAZA.Common/install/UnitTable.sql"
# COM registration of the servers that stubs/ stands in for, as their installers leave it
# (HKCR\<ProgId>\CLSID and HKCR\CLSID\{clsid}), from each stand-in's [Guid] and [ProgId].
python3 - "${MONO_REGISTRY_PATH:-$root/registry}/ClassesRoot" "$here/stubs" <<'PY'
import glob, os, re, sys
root, stubs = sys.argv[1], sys.argv[2]
for f in glob.glob(stubs + '/**/*.cs', recursive=True):
    for guid, progid in re.findall(r'\[Guid\("([^"]+)"\)\]\s*\[ProgId\("([^"]+)"\)\]', open(f).read()):
        os.makedirs(os.path.join(root, 'clsid', '{%s}' % guid.lower()), exist_ok=True)
        key = os.path.join(root, progid.lower(), 'clsid')
        os.makedirs(key, exist_ok=True)
        with open(os.path.join(key, 'values.xml'), 'w') as values:
            values.write('<values>\n<value name="" type="string">{%s}</value>\n</values>\n' % guid)
PY

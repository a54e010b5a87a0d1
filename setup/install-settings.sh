#!/bin/bash
# Writes the installation settings the exerciser GUI reads from the registry, pointing at this
# checkout. Run it once before starting the program (the README's start and .ci/run do).
# Needs Mono (mcs, mono). Under Mono, HKEY_LOCAL_MACHINE lives in /etc/mono/registry (root only);
# as another user, export MONO_REGISTRY_PATH=<a writable folder> here and when starting the program.
set -euo pipefail
repo="$(cd "$(dirname "$0")/.." && pwd)"
src="$repo/ExerciserGui/src"

# The key names are the ones the program's code opens; they are read from its sources.
product_key=$(sed -n 's/.*regkeyname = @"\(.*\)";.*/\1/p' "$src/HelperFunctions.cs")
framework_key=$(sed -n 's/.*LocalMachine\.OpenSubKey("\([^"]*\)");.*/\1/p' "$src/MainWindow.cs" | sed 's/\\\\/\\/g')
pattern_key=$(sed -n 's/.*const string REG_KEY = @"\(.*\)";.*/\1/p' "$src/Data/TLPRequest.cs")
[ -n "$product_key" ] && [ -n "$framework_key" ] && [ -n "$pattern_key" ] || { echo "registry key names not found in $src" >&2; exit 1; }

# GUI version and release date: the checkout's commit.
version=$(git -C "$repo" describe --always --dirty 2>/dev/null || echo "Unknown")
date=$(git -C "$repo" log -1 --format=%cd --date=short 2>/dev/null || echo "Unknown")

tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
mcs -nologo -out:"$tmp/WriteSettings.exe" "$repo/setup/WriteSettings.cs"
# - folder of the protocol and pattern definitions (pcie_protocols.xml, pcie_patterns.xml)
# - help file: no compiled help exists; the README stands in so the program finds a file
# - GUI version and release date
# - client framework version: the one of the device stand-in (stubs/AgtDevice), which its host
#   manager also reports
mono "$tmp/WriteSettings.exe" \
	HKLM "$pattern_key" PatternDefinitionDirectory "$repo/XmlParsers/data" \
	HKLM "$product_key" HelpFile "$repo/README.md" \
	HKLM "$product_key" Version "$version" \
	HKLM "$product_key" Date "$date" \
	HKLM "$framework_key" Version "2.0.3.1"

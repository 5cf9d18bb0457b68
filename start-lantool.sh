#!/bin/bash
# Builds the LAN Setting Tool, sets up the host stand-ins (stubs/host-env.sh), starts two printer
# stand-ins on 127.0.0.2 and 127.0.0.3 that the search finds, and runs LANSettingTool.exe on the
# current display. Arguments go to the tool, e.g. ./start-lantool.sh /ja
set -e
cd "$(dirname "$0")"
dotnet build 002_LANSettingTool/LANSettingTool.csproj -nologo -v q
source stubs/host-env.sh
cd out/disc/LANTool
pgrep -f "fpprinter 127.0.0.2 " > /dev/null || ./fpprinter 127.0.0.2 02-00-00-12-34-56 &
pgrep -f "fpprinter 127.0.0.3 " > /dev/null || ./fpprinter 127.0.0.3 02-00-00-AB-CD-EF &
export FP_PRINTER_ADDRESSES="127.0.0.2 127.0.0.3"
exec mono LANSettingTool.exe "$@"

#!/bin/bash
# Builds the LAN Setting Tool, sets up the host stand-ins (stubs/host-env.sh, with the two printer
# stand-ins on 127.0.0.2 and 127.0.0.3) and runs LANSettingTool.exe on the current display.
# Arguments go to the tool, e.g. ./start-lantool.sh /ja
set -e
cd "$(dirname "$0")"
dotnet build LANSettingTool/LANSettingTool.csproj -nologo -v q
source stubs/host-env.sh
cd out/disc/LANTool
exec mono LANSettingTool.exe "$@"

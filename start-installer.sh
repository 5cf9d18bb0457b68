#!/bin/bash
# Builds the FP Printer Installer and its sample disc, sets up the host stand-ins (stubs/host-env.sh)
# and starts Setup.exe on the current display.
set -e
cd "$(dirname "$0")"
dotnet build LANSettingTool/LANSettingTool.csproj -nologo -v q
dotnet build FPPrinterInstaller/Setup.csproj -nologo -v q
source stubs/host-env.sh
cd out/disc/Setup
exec mono Setup.exe "$@"

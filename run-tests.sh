#!/bin/bash
# Builds both programs and runs the xunit tests under Mono, with the host stand-ins of
# stubs/host-env.sh and an X display (Xvfb :99 is started when none is set).
set -e
cd "$(dirname "$0")"
export FP_RUN=${FP_RUN:-$PWD/out/testrun}
source stubs/host-env.sh
if [ -z "$DISPLAY" ]; then
    export DISPLAY=:99
    pgrep -x Xvfb > /dev/null || { Xvfb :99 -screen 0 1024x768x24 > /dev/null 2>&1 & sleep 1; }
fi
dotnet test tests/Tests.csproj "$@"

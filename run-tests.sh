#!/bin/bash
# Builds both programs and runs the xunit tests under Mono, with the host stand-ins of
# stubs/host-env.sh and an X display (Xvfb :99 is started when none is set).
set -e
cd "$(dirname "$0")"
export FP_RUN=${FP_RUN:-$PWD/out/testrun}
source stubs/host-env.sh
if [ -z "$DISPLAY" ]; then
    export DISPLAY=:99
    # -noreset: without it Xvfb resets when its last client leaves and refuses the next for a moment.
    x_up() { python3 -c 'import socket; socket.socket(socket.AF_UNIX).connect("/tmp/.X11-unix/X99")' 2> /dev/null; }
    if ! x_up; then
        Xvfb :99 -noreset -screen 0 1024x768x24 > /dev/null 2>&1 &
        for i in $(seq 100); do x_up && break; sleep 0.1; done
    fi
fi
dotnet test tests/Tests.csproj "$@"

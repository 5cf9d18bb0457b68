# Sourced by the start scripts, the tests and .ci/run: the host parts that Windows always has and
# this machine lacks, all kept in a run folder of our own (FP_RUN, out/run by default).
#  - a Mono registry (MONO_REGISTRY_PATH) seeded with the keys the installer reads: the LPT/COM
#    ports of "Windows NT\CurrentVersion\Ports" and the port monitor key of Print\Monitors;
#  - windir, which Settings reads; MONO_IOMAP=all for the code's backslash paths;
#  - stubs/bin first on PATH (Rundll32.exe) and ComSpec (cmd.sh);
#  - cupsd, the print spooler of this host, started where it is not running;
#  - two printer stand-ins on 127.0.0.2 and 127.0.0.3 for the LAN Setting Tool's search.
FP_ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
export FP_RUN=${FP_RUN:-$FP_ROOT/out/run}
export MONO_REGISTRY_PATH=$FP_RUN/registry
export MONO_IOMAP=all
export windir=$FP_RUN/windows
export ComSpec=$FP_ROOT/stubs/bin/cmd.sh
export FP_REBOOT_LOG=$FP_RUN/reboot-requests.log
export PATH=$FP_ROOT/stubs/bin:$PATH
mkdir -p "$windir"
ports="$MONO_REGISTRY_PATH/LocalMachine/software/microsoft/windows nt/currentversion/ports"
if [ ! -f "$ports/values.xml" ]; then
    mkdir -p "$ports" "$MONO_REGISTRY_PATH/LocalMachine/system/currentcontrolset/control/print/monitors/pr-portmanager port/ports"
    cat > "$ports/values.xml" <<'XML'
<values>
<value name="LPT1:" type="string"></value>
<value name="LPT2:" type="string"></value>
<value name="COM1:" type="string">9600,n,8,1</value>
<value name="COM2:" type="string">9600,n,8,1</value>
<value name="FILE:" type="string"></value>
</values>
XML
fi
if ! pgrep -x cupsd > /dev/null; then
    cupsd
    for _ in 1 2 3 4 5 6 7 8 9 10; do lpstat -r > /dev/null 2>&1 && break; sleep 0.5; done
fi

# Two printer stand-ins for the LAN Setting Tool's search (once the tool is built).
export FP_PRINTER_ADDRESSES=${FP_PRINTER_ADDRESSES:-"127.0.0.2 127.0.0.3"}
if [ -x "$FP_ROOT/out/disc/LANTool/fpprinter" ]; then
    pgrep -f "fpprinter 127.0.0.2 " > /dev/null || "$FP_ROOT/out/disc/LANTool/fpprinter" 127.0.0.2 02-00-00-12-34-56 &
    pgrep -f "fpprinter 127.0.0.3 " > /dev/null || "$FP_ROOT/out/disc/LANTool/fpprinter" 127.0.0.3 02-00-00-AB-CD-EF &
fi

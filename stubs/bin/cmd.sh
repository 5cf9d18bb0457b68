#!/bin/sh
# Stand-in for %ComSpec% (cmd.exe): runs the command line it is given after /c, as
# "cmd.sh /c arp -a" runs "arp -a".
[ "$1" = "/c" ] && shift
exec "$@"

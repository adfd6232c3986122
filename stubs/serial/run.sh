#!/usr/bin/env bash
# Stand-in serial cable: two linked serial ports, /dev/ttyS80 and /dev/ttyS81 (names Mono's
# SerialPort.GetPortNames lists), made of a socat pseudo-terminal pair, with fakemodem.so preloaded so that
# Mono can open them. Runs the command given with the cable in place, then takes the cable away. A cable
# that another run.sh laid and still holds is used as it is, so that the program and the stand-in panel,
# each started with run.sh, are on the same cable:
#   bash stubs/serial/run.sh xvfb-run -a dotnet test tests/MidApp.Tests.csproj
set -u
here=$(cd "$(dirname "$0")" && pwd)
gcc -shared -fPIC -O2 -o "$here/fakemodem.so" "$here/fakemodem.c" -ldl || exit 1
if [ ! -e /dev/ttyS80 ] || [ ! -e /dev/ttyS81 ]; then
  rm -f /dev/ttyS80 /dev/ttyS81
  socat pty,raw,echo=0,link=/dev/ttyS80 pty,raw,echo=0,link=/dev/ttyS81 &
  cable=$!
  trap 'kill $cable 2>/dev/null' EXIT
  for i in $(seq 50); do [ -e /dev/ttyS80 ] && [ -e /dev/ttyS81 ] && break; sleep 0.1; done
fi
LD_PRELOAD="$here/fakemodem.so" "$@"

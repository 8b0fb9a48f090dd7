#!/usr/bin/env bash
# Modbus device stand-in: builds the packet codec stand-in (stubs/GuardTracker.Native) with gcc and serves the
# device (modbus_device.py) on a pseudo-terminal that socat makes.
#   run.sh PORT STATE_DIR ADDRESS IMEI [KEY_HEX]
# PORT becomes a link to the pty, the port of the program's Modbus net; ADDRESS is the device's address on it.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
codec="$here/bin/libGuardTracker.Native.so"
source="$here/../GuardTracker.Native/packet_codec.c"
if [ ! -f "$codec" ] || [ "$source" -nt "$codec" ]; then
  mkdir -p "$here/bin"
  gcc -shared -fPIC -O2 -Wall -fvisibility=hidden -o "$codec.$$" "$source" && mv "$codec.$$" "$codec"
fi
mkdir -p "$2"
echo "Modbus device stand-in, address $3, IMEI $4, on $1 (state in $2)" >&2
exec socat pty,rawer,link="$1" EXEC:"python3 $here/modbus_device.py $codec $2 $3 $4 ${5:-}"

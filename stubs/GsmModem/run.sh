#!/usr/bin/env bash
# GSM modem stand-in: builds the modem-line library (ptymodem.c) with gcc and serves the modem (gsm_modem.py)
# on a pseudo-terminal that socat makes.
#   run.sh --lib             build the library only and print its path (for LD_PRELOAD of the program)
#   run.sh PORT STATE_DIR    serve the modem: PORT becomes a link to the pty, the program's modem port
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
lib="$here/bin/libptymodem.so"
if [ ! -f "$lib" ] || [ "$here/ptymodem.c" -nt "$lib" ]; then
  mkdir -p "$here/bin"
  gcc -shared -fPIC -O2 -Wall -o "$lib.$$" "$here/ptymodem.c" -ldl && mv "$lib.$$" "$lib"
fi
if [ "${1:-}" = "--lib" ]; then
  echo "$lib"
  exit 0
fi
mkdir -p "$2"
echo "GSM modem stand-in on $1 (state in $2); start the program with LD_PRELOAD=$lib" >&2
exec socat pty,rawer,link="$1" EXEC:"python3 $here/gsm_modem.py $2"

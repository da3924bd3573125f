#!/usr/bin/env bash
# The start: serves stubs/ftp with the stand-in bundle server (Debian's pyftpdlib, anonymous and
# read only) on a free local port, points the program at it and runs it; the server stops with it.
set -eu
cd "$(dirname "$0")/.."
port=$(/usr/bin/python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$port" -d stubs/ftp >/dev/null 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
export BUNDLE_SERVER_PATH="ftp://127.0.0.1:$port"
dotnet run --project example -- "$@"

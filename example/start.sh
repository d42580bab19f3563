#!/usr/bin/env bash
# Starts the game for the given number of seconds (20 by default), with the time server stand-in
# beside it on 127.0.0.1:8089. Standard input is the pointer (see Program.cs). The game reaches the
# time server through http_proxy, so the build and its restore run first, without the proxy.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Game.sln -nologo -v q > /dev/null
dotnet stubs/TimeServer/bin/Debug/net10.0/TimeServer.dll 8089 > /dev/null &
server=$!
trap 'kill $server' EXIT
until (exec 3<> /dev/tcp/127.0.0.1/8089) 2> /dev/null; do sleep 0.1; done
http_proxy=http://127.0.0.1:8089 dotnet example/bin/Debug/net10.0/Example.dll "${1:-20}"

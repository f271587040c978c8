#!/usr/bin/env bash
# The start: builds the game and the game server stand-in, starts the server on this machine, then runs
# the game against it: once per command file given (each is a new start of the game, with the same
# server and the same data folder), or once on the terminal's input when no file is given.
set -e
cd "$(dirname "$0")/.."
dotnet build start/Start.csproj -nologo -v q -clp:ErrorsOnly
dotnet build stubs/GameServer/GameServer.csproj -nologo -v q -clp:ErrorsOnly
export GAME_SERVER_HTTP_PORT=${GAME_SERVER_HTTP_PORT:-18080} GAME_SERVER_AUTH_PORT=${GAME_SERVER_AUTH_PORT:-18081} GAME_SERVER_LOBBY_PORT=${GAME_SERVER_LOBBY_PORT:-18082}
export GAME_CONTENT_URL=http://127.0.0.1:$GAME_SERVER_HTTP_PORT/
export GAME_DATA_DIR=${GAME_DATA_DIR:-$(mktemp -d)}
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >&2 &
server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/$GAME_SERVER_LOBBY_PORT) 2>/dev/null; do kill -0 $server; sleep 0.2; done
if [ "$1" = --together ]; then
	# the games of the command files at the same time, as phones side by side: each its own player
	# (GAME_USER_ID counted up from its setting) and data folder, each line it prints headed by its file's name
	shift
	user=${GAME_USER_ID:-1001}
	for commands in "$@"; do
		mkdir -p "$GAME_DATA_DIR/$user"
		GAME_USER_ID=$user GAME_DATA_DIR=$GAME_DATA_DIR/$user dotnet start/bin/Debug/net10.0/Start.dll < "$commands" | sed -u "s|^|$(basename "$commands" .txt)> |" &
		games+=($!)
		user=$((user + 1))
	done
	wait "${games[@]}"
	exit
fi
if [ $# -eq 0 ]; then dotnet start/bin/Debug/net10.0/Start.dll; fi
for commands in "$@"; do echo "== $commands"; dotnet start/bin/Debug/net10.0/Start.dll < "$commands"; done

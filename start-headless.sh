#!/usr/bin/env bash
# Starts the game with no screen and no sound card: a virtual X display, the ALSA null device,
# and the version-check stand-in server on 127.0.0.1, which the game's request reaches through
# http_proxy. The display is 800x480, the size of the game's window, which then fills it: the
# full-screen back buffer takes the display's size, so a click lands where the game draws it.
# Clicks and screenshots go to the display that xvfb-run picks (:99 when free), e.g.
# `xdotool mousemove 304 96 mousedown 1 sleep 0.1 mouseup 1` and `import -window root shot.png`.
set -euo pipefail
cd "$(dirname "$0")"
if [ ! -e /dev/snd ] && [ ! -f "$HOME/.asoundrc" ]; then
    printf 'pcm.!default { type null }\nctl.!default { type hw card 0 }\n' > "$HOME/.asoundrc"
fi
dotnet tool restore
dotnet build stubs/VersionServer/VersionServer.csproj -v:q -nologo
dotnet stubs/VersionServer/bin/Debug/net10.0/VersionServer.dll 8765 stubs/VersionServer/versions.txt &
server=$!
trap 'kill $server' EXIT
sleep 2
http_proxy=http://127.0.0.1:8765 xvfb-run -a -s "-screen 0 800x480x24" dotnet run --project Program.csproj

#!/usr/bin/env bash
# Builds the game and runs every test in a virtual X display. On a machine with no sound card
# the ALSA null device is set up first (NOTES: OpenAL needs a device to load sounds).
set -euo pipefail
cd "$(dirname "$0")/.."
if [ ! -e /dev/snd ] && [ ! -f "$HOME/.asoundrc" ]; then
    printf 'pcm.!default { type null }\nctl.!default { type hw card 0 }\n' > "$HOME/.asoundrc"
fi
dotnet tool restore
xvfb-run -a -s "-screen 0 1024x768x24" dotnet test tests/Tests.csproj --blame-hang-timeout 10m

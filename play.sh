#!/bin/bash
# Starts the game on this machine with the PlayStation Mobile stand-in; the input script comes on
# standard input (see the README). Builds the game if needed, links /Application to the game's
# content and creates /Documents for the saves.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
ln -sfnT "$here/src/Application" /Application
mkdir -p /Documents
dotnet build "$here/src/Tuffy.csproj" -nologo -v q -clp:NoSummary >&2
exec dotnet "$here/src/bin/Debug/net10.0/Tuffy.dll"

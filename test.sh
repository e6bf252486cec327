#!/bin/bash
# Builds the stand-in, the game and the tests, and runs all the tests. Links /Application to the
# game's content and creates /Documents first, as the game opens both.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
ln -sfnT "$here/src/Application" /Application
mkdir -p /Documents
dotnet test "$here/tests/Tuffy.Tests/Tuffy.Tests.csproj" -nologo

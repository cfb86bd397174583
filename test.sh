#!/bin/sh
# Builds the program and its tests, then runs every test under Mono in a virtual display.
set -e
cd "$(dirname "$0")"
command -v mono >/dev/null && command -v xvfb-run >/dev/null || {
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libgdiplus xvfb gcc >/dev/null; }
dotnet build tests/Tests.csproj -nologo -v q
cd tests/bin/Debug/net48
MONO_IOMAP=all xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe Tests.dll -noshadow -parallel none

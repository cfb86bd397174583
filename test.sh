#!/bin/sh
# Builds the program and its tests, then runs every test under Mono in a virtual display.
set -e
cd "$(dirname "$0")"
command -v mono >/dev/null && command -v xvfb-run >/dev/null || {
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libgdiplus xvfb gcc >/dev/null; }
# The printer: CUPS with the cups-pdf printer "PDF" as default; each print lands as a PDF in ~/PDF.
[ -x /usr/lib/cups/backend/cups-pdf ] || {
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq cups printer-driver-cups-pdf >/dev/null; }
lpstat -r 2>/dev/null | grep -q 'scheduler is running' || cupsd
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpadmin -d PDF
dotnet build tests/Tests.csproj -nologo -v q
cd tests/bin/Debug/net48
MONO_IOMAP=all xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe Tests.dll -noshadow -parallel none

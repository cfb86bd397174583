#!/bin/sh
# Stand-in for the laser system's material-selection GUI and its launcher (UILauncher.exe,
# UcpGui.dll), which Print-Select starts; install it as "$ONETOUCH_ROOT/Program Files/ulsdb/
# UILauncher.exe". As the GUI does when the user leaves it, it answers a raised [PRINTJOB] Req
# in the program's UCPGUI.INI with Ack=1 and OK_WAS_PRESSED=1, or 0 when the setting
# ONETOUCH_GUI_ANSWER is Cancel (the user's choice).
ini="${ONETOUCH_ROOT:-$HOME}/ProgramData/ULSDAT/UCPGUI.INI"
ok=1; [ "$ONETOUCH_GUI_ANSWER" = Cancel ] && ok=0
grep -q '^Req=1' "$ini" && sed -i "s/^OK_WAS_PRESSED=.*/OK_WAS_PRESSED=$ok/; s/^Ack=.*/Ack=1/" "$ini"

#!/usr/bin/env bash
# Builds the solution (stand-ins included) and starts the Platform Remover under Mono, under
# Xvfb when there is no display.
set -e
source "$(dirname "${BASH_SOURCE[0]}")/env.sh"
dotnet build "$stubs/../Platform_Remover.sln" -nologo -v q
cd "$stubs/../002_PlatformRemover/src/bin/Debug/net48"
if [ -n "$DISPLAY" ]; then exec mono Platform_Remover.exe; else exec xvfb-run -a -s -noreset mono Platform_Remover.exe; fi

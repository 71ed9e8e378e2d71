#!/bin/sh
# Builds the program if needed and starts it under Mono (see README.md).
# ELRETEC_SIMULATED_METER=1 / ELRETEC_SIMULATED_RECEIVER=1 switch the stand-in devices on.
cd "$(dirname "$0")" || exit 1
dotnet build ElreTec/ElreTec.csproj -v q -nologo || exit 1
# Mono falls back to the invariant culture without a locale; the program writes and reads its
# day files in the user's culture, so give it a real one.
case "${LC_ALL:-${LANG:-C}}" in C|C.*|POSIX) export LANG=en_US.UTF-8 LC_ALL= ;; esac
export MONO_IOMAP=all FONTCONFIG_FILE="$PWD/fonts.conf"
cd ElreTec/bin/Debug/net48 && exec mono ElreTec.exe "$@"

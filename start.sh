#!/bin/sh
# Builds the program if needed and starts it under Mono (see README.md).
# ELRETEC_SIMULATED_METER=1 / ELRETEC_SIMULATED_RECEIVER=1 switch the stand-in devices on.
cd "$(dirname "$0")" || exit 1
dotnet build 001_ElreTec/ElreTec.csproj -v q -nologo || exit 1
export MONO_IOMAP=all FONTCONFIG_FILE="$PWD/fonts.conf"
cd 001_ElreTec/bin/Debug/net48 && exec mono ElreTec.exe "$@"

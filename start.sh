#!/bin/sh
# Builds FSIBKCTRL, installs it into the FSI folder /OPUSFSI_V6 and starts it under Mono.
# The folder's full path must be upper case: Find_OpusFSI_Path upper-cases the program's folder.
set -e
cd "$(dirname "$0")"
dotnet build -c Release src/FSIBKCTRL.csproj
out=src/bin/Release/net48
fsi=/OPUSFSI_V6
mkdir -p $fsi
cp $out/*.exe $out/*.config $out/*.dll $out/*.txt $fsi/
cp $out/fsigencom.dll $fsi/FSIGENCOM.DLL
for f in FSICOM.TXT AIRCRAFT.LOG; do [ -e $fsi/$f ] || cp stubs/$f $fsi/; done
cd $fsi
if [ -n "$DISPLAY" ]; then MONO_IOMAP=all exec mono FSIBKCTRL.exe; fi
MONO_IOMAP=all exec xvfb-run -a mono FSIBKCTRL.exe

#!/usr/bin/env bash
# Starts pseutil as README.md says: the sample site from stubs/ is copied into a run folder
# outside the checkout, the IIS stand-in's applicationHost.config lists it where pseutil reads it,
# and the program runs under Mono (under Xvfb where no display is set).
set -e
root=$(cd "$(dirname "$0")" && pwd)
run=${PSEUTIL_RUN:-/tmp/pseutil}
dotnet build "$root/pseutil.csproj" -nologo -v q

rm -rf "$run"
mkdir -p "$run/wwwroot" "$run/site/bin" ~/Downloads /inetsrv/config
cp -r "$root/stubs/site/." "$run/site/"
sed "s|@RUN@|$run|g" "$root/stubs/applicationHost.config" > /inetsrv/config/applicationHost.config

cd "$run"
export MONO_IOMAP=all
[ -n "$DISPLAY" ] || xvfb=(xvfb-run -a)
"${xvfb[@]}" mono "$root/bin/Debug/net48/pseutil.exe"

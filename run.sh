#!/usr/bin/env bash
# Starts pseutil as README.md says: the sample site from stubs/ is copied into a run folder
# outside the checkout, the IIS stand-in's applicationHost.config lists it where pseutil reads it,
# the SQL Server stand-in runs in the background until the program closes, and the program runs
# under Mono (under Xvfb where no display is set).
set -e
root=$(cd "$(dirname "$0")" && pwd)
run=${PSEUTIL_RUN:-/tmp/pseutil}
for project in pseutil.csproj stubs/SqlServer/SqlServer.csproj; do
    dotnet build "$root/$project" -nologo -v q
done

rm -rf "$run"
mkdir -p "$run/wwwroot" "$run/site/bin" ~/Downloads /inetsrv/config
cp -r "$root/stubs/site/." "$run/site/"
sed "s|@RUN@|$run|g" "$root/stubs/applicationHost.config" > /inetsrv/config/applicationHost.config

# The sample site's database record names this server: 127.0.0.1,14330.
mono "$root/stubs/SqlServer/bin/Debug/net48/SqlServer.exe" 14330 "$run/sqldata" &
trap 'kill $(jobs -p)' EXIT

cd "$run"
export MONO_IOMAP=all
[ -n "$DISPLAY" ] || xvfb=(xvfb-run -a)
"${xvfb[@]}" mono "$root/bin/Debug/net48/pseutil.exe"

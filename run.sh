#!/usr/bin/env bash
# Starts pseutil as README.md says: the sample site from stubs/ is copied into a run folder
# outside the checkout, the IIS stand-in's applicationHost.config lists it where pseutil reads it,
# the SQL Server and vendor services stand-ins run in the background until the program closes,
# and the program runs under Mono (under Xvfb where no display is set).
set -e
root=$(cd "$(dirname "$0")" && pwd)
run=${PSEUTIL_RUN:-/tmp/pseutil}
for project in pseutil.csproj stubs/SqlServer/SqlServer.csproj stubs/VendorServer/VendorServer.csproj; do
    dotnet build "$root/$project" -nologo -v q
done

rm -rf "$run"
mkdir -p "$run/wwwroot" "$run/site/bin" ~/Downloads /inetsrv/config
cp -r "$root/stubs/site/." "$run/site/"
sed "s|@RUN@|$run|g" "$root/stubs/applicationHost.config" > /inetsrv/config/applicationHost.config

# The sample update, newer than the site's version: its description and a pse.dll built here.
mkdir -p "$run/updates/1.1"
cp "$root/stubs/update/update.xml" "$run/updates/1.1/"
echo '[assembly: System.Reflection.AssemblyVersion("1.1.0.0")]' > "$run/updates/pse.cs"
mcs -nologo -target:library -out:"$run/updates/1.1/pse.dll" "$run/updates/pse.cs"

# The sample site's database record names the SQL Server stand-in: 127.0.0.1,14330.
mono "$root/stubs/SqlServer/bin/Debug/net48/SqlServer.exe" 14330 "$run/sqldata" &
mono "$root/stubs/VendorServer/bin/Debug/net48/VendorServer.exe" 18080 "$run/updates" &
trap 'kill $(jobs -p)' EXIT

cd "$run"
export MONO_IOMAP=all http_proxy=http://127.0.0.1:18080
[ -n "$DISPLAY" ] || xvfb=(xvfb-run -a)
"${xvfb[@]}" mono "$root/bin/Debug/net48/pseutil.exe"

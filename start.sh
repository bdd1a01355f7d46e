#!/usr/bin/env bash
# Starts the portal: the stand-in CRM server (stubs/WebData), fastcgi-mono-server4 on PortalAPI
# and nginx, all on 127.0.0.1. `bash start.sh stop` stops them.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
run=$root/.run
mkdir -p "$run"

for p in nginx fastcgi webdata; do
  if [ -f "$run/$p.pid" ]; then kill "$(cat "$run/$p.pid")" 2>/dev/null || true; rm -f "$run/$p.pid"; fi
done
[ "${1:-}" = stop ] && exit 0

if [ ! -f "$root/PortalAPI/bin/PortalAPI.dll" ] || [ ! -f "$root/stubs/WebData/bin/Debug/net48/WebData.exe" ]; then
  dotnet build "$root/Backend.sln"
fi

# The blank image that DocumentUpload sends; written here since git keeps no binary files.
img="$root/PortalAPI/App_Data/Uploads/warning.jpg"
[ -f "$img" ] || echo "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDAAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAgICAj/wAALCAAIAAgBAREA/8QAFAABAAAAAAAAAAAAAAAAAAAAB//EABQQAQAAAAAAAAAAAAAAAAAAAAD/2gAIAQEAAD8Af3//2Q==" | base64 -d > "$img"

mono "$root/stubs/WebData/bin/Debug/net48/WebData.exe" 8091 > "$run/webdata.log" 2>&1 &
echo $! > "$run/webdata.pid"
(cd "$run" && exec fastcgi-mono-server4 /applications=/:"$root/PortalAPI" /socket=tcp:127.0.0.1:9090 > "$run/fastcgi.log" 2>&1) &
echo $! > "$run/fastcgi.pid"
sed "s|@APP@|$root/PortalAPI|g; s|@RUN@|$run|g" "$root/nginx.conf" > "$run/nginx.conf"
nginx -c "$run/nginx.conf"
echo "Portal API: http://127.0.0.1:8090/api/<Name> (stand-in CRM server: http://127.0.0.1:8091/data.svc)"

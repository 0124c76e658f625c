#!/usr/bin/env bash
# Starts the Zoom stand-in (stubs/ZoomApi) with its sample data, runs the example against it for a
# recording id (the sample meeting when none is given), then stops the stand-in.
set -euo pipefail
cd "$(dirname "$0")"
port=${ZOOM_STUB_PORT:-5087}
dotnet build stubs/ZoomApi -nologo -v q >/dev/null
dotnet build example -nologo -v q >/dev/null
dotnet stubs/ZoomApi/bin/Debug/net10.0/ZoomApi.dll "$port" stubs/ZoomApi/sample-data.json >/dev/null &
stub=$!
trap 'kill $stub' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do
    kill -0 $stub
    sleep 0.2
done
ZOOM_API_URL="http://127.0.0.1:$port/v2/" ZOOM_OAUTH_URL="http://127.0.0.1:$port/" \
ZOOM_CLIENT_ID=sample-client-id ZOOM_CLIENT_SECRET=sample-client-secret ZOOM_REFRESH_TOKEN=sample-refresh-token \
    dotnet example/bin/Debug/net10.0/ZoomExample.dll "${1:-85612345678}"

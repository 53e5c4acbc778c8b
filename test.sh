#!/usr/bin/env bash
# Builds the service and the tests, starts the stand-ins of stubs/, runs every test, then stops the stand-ins.
cd "$(dirname "$0")"
stubs/start.sh || exit 1
trap 'stubs/start.sh stop' EXIT
dotnet test tests

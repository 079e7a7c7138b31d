#!/bin/bash
# Builds every part and runs all tests under Mono (PostgreSQL must be up with the schema applied).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Backend.sln -nologo -v q
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/Backend.Tests.dll

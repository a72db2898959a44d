#!/usr/bin/env bash
# Builds everything (MailClient, stubs, tests) and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/MailClient.Tests/MailClient.Tests.csproj -c Release -v q -nologo
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
xvfb-run -a mono "$runner" tests/MailClient.Tests/bin/Release/net48/MailClient.Tests.dll -noappdomain -parallel none "$@"

#!/usr/bin/env bash
# Starts the program under Xvfb with a fresh profile folder (pass arguments such as /themeeditor on).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build 003_MailClient/MailClient.csproj -c Release -v q -nologo
export HOME=${PROFILE_HOME:-$(mktemp -d /tmp/mailclient-profile.XXXXXX)}
export MONO_IOMAP=all
echo "profile folder: $HOME"
exec xvfb-run -a -s "-screen 0 1600x1000x24" mono 003_MailClient/bin/Release/net48/MailClient.exe "$@"

#!/usr/bin/env bash
# Installs what is missing (Mono, Xvfb, the desktop's link opener), builds every part and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xdg-open >/dev/null; then
    SUDO=$(command -v sudo >/dev/null && [ "$(id -u)" != 0 ] && echo sudo || true)
    $SUDO apt-get update
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y mono-complete xvfb xauth xdg-utils
fi
dotnet build Games.sln -nologo
# One process a test class: Mono's X11 layer keeps state (the text caret) across forms, and a form
# disposed in one class has crashed it while another class painted. The tests install the program's data beside
# the console (Application.StartupPath), so each class runs from a fresh copy of it under the test output.
runner=tests/Dratavex.Tests/bin/runner
failed=0
for class in $(grep -ho "public class [A-Za-z]*Tests\b" tests/Dratavex.Tests/*.cs | awk '{print $3}'); do
    rm -rf "$runner" && cp -r ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 "$runner"
    xvfb-run -a mono "$runner/xunit.console.exe" tests/Dratavex.Tests/bin/Debug/net48/Dratavex.Tests.dll -parallel none -class "Dratavex.Tests.$class" || failed=1
done
exit $failed

#!/usr/bin/env bash
# Builds Suite.sln and runs every test under Xvfb, on a clean checkout: installs the Debian
# packages the build and the tests need and starts the services they use.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

packages=(mono-complete xvfb xauth cups printer-driver-cups-pdf mariadb-server fonts-liberation2 poppler-utils xdg-utils xdotool)
missing=()
for p in "${packages[@]}"; do
    dpkg -s "$p" >/dev/null 2>&1 || missing+=("$p")
done
if [ ${#missing[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
fi

# Printer: a default PDF queue for the print and print-preview jobs.
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 1 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF

# Database: a private MariaDB on 127.0.0.1:3306 with the schema of 009_PelnomexData.
009_PelnomexData/sql/start-mariadb.sh

dotnet build Suite.sln
log=$(mktemp)
status=0
timeout 1800 xvfb-run -a dotnet test tests/Tests.csproj --no-build | tee "$log" || status=$?
summary=$(grep -E "^(Passed|Failed)!" "$log" | tail -n 1 || true)
rm -f "$log"
passed=$(sed -n 's/.*Passed: *\([0-9]*\).*/\1/p' <<<"$summary")
failed=$(sed -n 's/.*Failed: *\([0-9]*\).*/\1/p' <<<"$summary")
echo "tests: ${passed:-0} passed, ${failed:-0} failed"
exit $status

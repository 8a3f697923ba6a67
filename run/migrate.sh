#!/usr/bin/env bash
# Brings the plug-in database up to date with its four migrations, the way EF6 users do it without Visual Studio:
# EF6's own command-line tool from the EntityFramework package, `ef6 database update`, run under mono with the
# built StrokeProtocol.dll, StrokeProtocol.Migrations.Configuration (MySql.Data.Entity's SQL generator) and the
# connection DbContextStrokeProtocolPlugin of src/Web.config. Starts the project's MariaDB if needed.
# The tool is the package's tools/netcoreapp3.0 ef6.dll (runs in-process; the tools/net45 ef6.exe cannot run under
# mono, see stubs/System.Linq.Expressions/), put in one folder (.data/ef6) with the plug-in's assemblies and
# Web.config as ef6.dll.config (mono reads the main assembly's config; the tool's --config is not used).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
run=$root/.data/ef6
dotnet build "$root/src/StrokeProtocol.csproj" -nologo -v q
dotnet build "$root/stubs/System.Linq.Expressions/System.Linq.Expressions.csproj" -nologo -v q
ef=$(sed -n 's/.*Include="EntityFramework" Version="\([^"]*\)".*/\1/p' "$root/src/StrokeProtocol.csproj")
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
bash "$root/run/db.sh"
rm -rf "$run" && mkdir -p "$run"
cp "$root"/src/bin/*.dll "$root"/stubs/System.Linq.Expressions/bin/Debug/net48/System.Linq.Expressions.dll \
   "$packages/entityframework/$ef/tools/netcoreapp3.0/any/ef6.dll" "$run/"
cp "$root/src/Web.config" "$run/ef6.dll.config"
cd "$run"
mono ef6.dll database update --assembly StrokeProtocol.dll --migrations-config StrokeProtocol.Migrations.Configuration \
  --connection-string-name DbContextStrokeProtocolPlugin "$@"

#!/bin/sh
# Stand-in for the Liquibase tool's liquibase.bat: runs the Liquibase stand-in beside it.
exec dotnet "$(dirname "$0")/Liquibase.dll" "$@"

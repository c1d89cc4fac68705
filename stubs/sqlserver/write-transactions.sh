#!/usr/bin/env bash
# Stand-in for SQL Server for this project: writes the sample's transactions file (sample-transactions.txt,
# each id encoded with the program's own SSStrCrypt) into the given program folder.
#   write-transactions.sh 001_RecoveryMTData/bin/Debug/net48
set -euo pipefail
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
cd "$1"
grep -v '^#' "$HERE/sample-transactions.txt" | csharp -r:SELROTEC.ACSystem.ACCommon.LegacyUtil.dll -e '
  var crypt = new SELROTEC.ACSystem.ACCommon.LegacyUtil.SSStrCrypt();
  var lines = new System.Collections.Generic.List<string>();
  string line;
  while ((line = System.Console.ReadLine()) != null) lines.Add(crypt.Encode(line));
  System.IO.File.WriteAllLines("transactions", lines.ToArray(), System.Text.Encoding.GetEncoding("shift-jis"));'
echo "transactions written to $(pwd)/transactions"

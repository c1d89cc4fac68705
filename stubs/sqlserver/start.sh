#!/usr/bin/env bash
# Stand-in for SQL Server for this project: starts MariaDB, loads the sample databases and runs the TDS listener.
#
#   start.sh        start (or keep) MariaDB, reload schema-and-sample.sql, build and start the listener
#   start.sh stop   stop the listener (MariaDB keeps running)
#
# Settings: SQLSERVER_STANDIN_PORT (default 14330). Run as root: the listener and the loader
# log in to MariaDB as root over its local socket.
set -euo pipefail

HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
PORT="${SQLSERVER_STANDIN_PORT:-14330}"
RUN="$HERE/run"
PIDFILE="$RUN/standin-$PORT.pid"
LOG="$RUN/standin-$PORT.log"
PROJECT="$HERE/SqlServerStandIn/SqlServerStandIn.csproj"
DLL="$HERE/SqlServerStandIn/bin/Release/net10.0/SqlServerStandIn.dll"

running() {
  [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null
}

port_open() {
  (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null
}

stop() {
  if running; then
    pid="$(cat "$PIDFILE")"
    kill "$pid"
    for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
    echo "stand-in stopped (pid $pid)"
  else
    echo "stand-in not running"
  fi
  rm -f "$PIDFILE"
}

start_mariadb() {
  if mariadb-admin ping >/dev/null 2>&1; then
    return
  fi
  echo "starting MariaDB"
  if [ -x /etc/init.d/mariadb ]; then
    /etc/init.d/mariadb start >/dev/null
  else
    mkdir -p /run/mysqld
    chown mysql:mysql /run/mysqld
    nohup mysqld_safe >/dev/null 2>&1 &
  fi
  for _ in $(seq 60); do
    mariadb-admin ping >/dev/null 2>&1 && return
    sleep 0.5
  done
  echo "MariaDB did not start" >&2
  exit 1
}

if [ "${1:-}" = "stop" ]; then
  stop
  exit 0
fi

mkdir -p "$RUN"
start_mariadb
mariadb --default-character-set=utf8mb4 < "$HERE/schema-and-sample.sql"
echo "sample databases loaded (FXCTRL, FXCOMPANY001..003)"

if running; then
  echo "stand-in already running on 127.0.0.1:$PORT (pid $(cat "$PIDFILE"))"
else
  dotnet build "$PROJECT" -c Release -nologo -v q >"$RUN/build.log" 2>&1 || { cat "$RUN/build.log" >&2; exit 1; }
  nohup dotnet "$DLL" --port "$PORT" >"$LOG" 2>&1 &
  echo $! >"$PIDFILE"
  for _ in $(seq 100); do
    port_open && break
    running || { cat "$LOG" >&2; echo "stand-in failed to start" >&2; exit 1; }
    sleep 0.2
  done
  port_open || { echo "stand-in does not accept connections on 127.0.0.1:$PORT" >&2; exit 1; }
  echo "stand-in listening on 127.0.0.1:$PORT (pid $(cat "$PIDFILE"))"
fi
echo "log: $LOG"

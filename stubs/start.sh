#!/usr/bin/env bash
# Starts the stand-ins of stubs/ on 127.0.0.1 in the background (pid and log files in run/),
# waits until each listens; `stubs/start.sh stop` stops them.
cd "$(dirname "$0")/.."
mkdir -p run
for pidfile in run/sqlserver.pid run/quoteengine.pid run/esb.pid; do
  [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null; rm -f "$pidfile"
done
[ "$1" = stop ] && exit 0
for stub in sqlserver:14330 quoteengine:18064 esb:18065; do
  name=${stub%%:*} port=${stub##*:}
  python3 "stubs/$name.py" --port "$port" > "run/$name.log" 2>&1 &
  echo $! > "run/$name.pid"
  for i in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && continue 2; sleep 0.2; done
  echo "stand-in $name did not start: see run/$name.log" >&2; exit 1
done

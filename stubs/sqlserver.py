#!/usr/bin/env python3
"""Stand-in for the SQL Server that holds the database ABHIESBUtility (not the real server).

It speaks the part of TDS 7.4 that the managed SqlClient shipped with Mono uses, on 127.0.0.1:
PRELOGIN (answering that encryption is not supported, so the connection stays plain; the
connection strings say Encrypt=False), LOGIN7 (any user is let in), SQL batches, RPC by
procedure name and RPC sp_executesql, and result sets back (every column as nvarchar(max)).
The data lives in Python's sqlite3, loaded at start from the project's T-SQL script: its
CREATE TABLE and INSERT batches run as they are, each CREATE PROCEDURE body is kept and run
on a call with the parameters bound. Only the T-SQL that the project's own statements use is
translated: WITH(nolock), TOP n, [ABHIESBUtility].[dbo]. / dbo. prefixes, '+' joining strings,
(MAX) sizes and SET NOCOUNT ON.

Usage: python3 stubs/sqlserver.py [--port 14330] [--script db/ABHIESBUtility.sql]
"""
import argparse
import datetime
import os
import re
import socketserver
import sqlite3
import struct
import threading

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS
PACKET = 4096


class Database:
    def __init__(self, script):
        self.conn = sqlite3.connect(':memory:', check_same_thread=False, isolation_level=None)
        self.lock = threading.Lock()
        self.procs = {}
        with open(script, encoding='utf-8') as f:
            text = f.read()
        for batch in re.split(r'^\s*GO\s*$', text, flags=re.M | re.I):
            m = re.match(r'\s*CREATE\s+PROC(?:EDURE)?\s+(\S+)(.*?)\bAS\b(.*)', batch, re.S | re.I)
            if m:
                body = re.sub(r'^\s*BEGIN\b(.*)\bEND\s*$', r'\1', m.group(3), flags=re.S | re.I)
                self.procs[proc_name(m.group(1))] = body
            elif batch.strip():
                self.conn.executescript(translate(batch))

    def run(self, sql, params):
        """Runs each statement of sql; returns a list of (columns or None, rows, rowcount)."""
        results = []
        with self.lock:
            for stmt in sql.split(';'):
                stmt = translate(stmt)
                if not stmt.strip():
                    continue
                bound = {n: params.get(n.lower()) for n in re.findall(r'@(\w+)', stmt)}
                cur = self.conn.execute(stmt, bound)
                if cur.description:
                    rows = cur.fetchall()
                    results.append(([d[0] for d in cur.description], rows, len(rows)))
                else:
                    results.append((None, [], max(cur.rowcount, 0)))
        return results


def proc_name(name):
    return name.replace('[', '').replace(']', '').split('.')[-1].lower()


def translate(sql):
    sql = re.sub(r'^\s*SET\s+NOCOUNT\s+ON\s*$', '', sql, flags=re.I)
    sql = re.sub(r'WITH\s*\(\s*nolock\s*\)', '', sql, flags=re.I)
    sql = re.sub(r'(\[ABHIESBUtility\]\.)?(\[dbo\]|\bdbo)\.', '', sql, flags=re.I)
    sql = re.sub(r'\(\s*MAX\s*\)', '', sql, flags=re.I)
    sql = re.sub(r"'\s*\+", "' ||", sql)
    sql = re.sub(r"\+\s*'", "|| '", sql)
    top = re.search(r'\bSELECT\s+TOP\s+(\d+)\s+', sql, re.I)
    if top:
        sql = sql[:top.start()] + 'SELECT ' + sql[top.end():].rstrip() + ' LIMIT ' + top.group(1)
    return sql


# ---- TDS encoding ----

def b_varchar(s):
    data = s.encode('utf-16-le')
    return bytes([len(data) // 2]) + data


def us_varchar(s):
    data = s.encode('utf-16-le')
    return struct.pack('<H', len(data) // 2) + data


def envchange(kind, new, old):
    body = bytes([kind]) + new + old
    return b'\xE3' + struct.pack('<H', len(body)) + body


def done(token, status, count):
    return bytes([token]) + struct.pack('<HHQ', status, 0, count)


def error_token(number, message):
    body = struct.pack('<iBB', number, 1, 16) + us_varchar(message) + b_varchar('sqlserver-stand-in') + b_varchar('') + struct.pack('<i', 1)
    return b'\xAA' + struct.pack('<H', len(body)) + body


def result_set(columns, rows):
    out = b'\x81' + struct.pack('<H', len(columns))
    for name in columns:
        out += struct.pack('<IH', 0, 1) + b'\xE7' + struct.pack('<H', 0xFFFF) + COLLATION + b_varchar(name)
    for row in rows:
        out += b'\xD1'
        for value in row:
            if value is None:
                out += struct.pack('<Q', 0xFFFFFFFFFFFFFFFF)
            else:
                data = str(value).encode('utf-16-le')
                out += struct.pack('<Q', len(data)) + (struct.pack('<I', len(data)) + data if data else b'') + struct.pack('<I', 0)
    return out


def results_tokens(results, in_proc):
    out = b''
    for i, (columns, rows, count) in enumerate(results):
        if columns is not None:
            out += result_set(columns, rows)
        more = 0x01 if in_proc or i < len(results) - 1 else 0
        out += done(0xFF if in_proc else 0xFD, more | 0x10, count)
    return out


# ---- TDS decoding of RPC parameters ----

class Reader:
    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, n):
        chunk = self.data[self.pos:self.pos + n]
        self.pos += n
        return chunk

    def unpack(self, fmt):
        return struct.unpack(fmt, self.take(struct.calcsize(fmt)))[0]

    def plp(self):
        if self.unpack('<Q') == 0xFFFFFFFFFFFFFFFF:
            return None
        data = b''
        while True:
            n = self.unpack('<I')
            if n == 0:
                return data
            data += self.take(n)

    def value(self):
        kind = self.unpack('B')
        if kind == 0xE7:  # nvarchar: what AddWithValue sends for a string
            size = self.unpack('<H')
            self.take(5)
            if size == 0xFFFF:
                data = self.plp()
            else:
                n = self.unpack('<H')
                data = None if n == 0xFFFF else self.take(n)
            return None if data is None else data.decode('utf-16-le')
        if kind == 0x6F:  # datetimen: what AddWithValue sends for a DateTime
            self.take(1)
            if self.unpack('B') == 0:
                return None
            days, ticks = struct.unpack('<iI', self.take(8))
            moment = datetime.datetime(1900, 1, 1) + datetime.timedelta(days=days, milliseconds=ticks * 10 / 3)
            return moment.strftime('%Y-%m-%d %H:%M:%S.%f')[:-3]
        raise ValueError('parameter type 0x%02X is not handled by this stand-in' % kind)


def skip_all_headers(data):
    return struct.unpack('<I', data[:4])[0] if len(data) >= 4 else 0


def rpc(db, data):
    r = Reader(data, skip_all_headers(data))
    n = r.unpack('<H')
    if n == 0xFFFF:
        proc_id = r.unpack('<H')
        if proc_id != 10:
            raise ValueError('only sp_executesql is handled among the special procedures, not id %d' % proc_id)
        name = 'sp_executesql'
    else:
        name = proc_name(r.take(n * 2).decode('utf-16-le'))
    r.take(2)  # option flags
    params, values = {}, []
    while r.pos < len(data):
        pname = r.take(r.unpack('B') * 2).decode('utf-16-le')
        r.take(1)  # status flags
        value = r.value()
        values.append(value)
        params[pname.lstrip('@').lower()] = value
    if name == 'sp_executesql':
        return db.run(values[0], params)
    if name not in db.procs:
        raise LookupError("Could not find stored procedure '%s'." % name)
    return db.run(db.procs[name], params)


class Handler(socketserver.BaseRequestHandler):
    def recv_exact(self, n):
        data = b''
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                raise ConnectionError
            data += chunk
        return data

    def read_message(self):
        payload = b''
        while True:
            kind, status, length = struct.unpack('>BBH', self.recv_exact(4))
            self.recv_exact(4)
            payload += self.recv_exact(length - 8)
            if status & 0x01:
                return kind, payload

    def send(self, payload):
        chunks = [payload[i:i + PACKET - 8] for i in range(0, len(payload), PACKET - 8)] or [b'']
        for i, chunk in enumerate(chunks):
            status = 0x01 if i == len(chunks) - 1 else 0
            self.request.sendall(struct.pack('>BBHHBB', 0x04, status, len(chunk) + 8, 0, (i + 1) % 256, 0) + chunk)

    def handle(self):
        db = self.server.db
        try:
            while True:
                kind, data = self.read_message()
                if kind == 0x12:  # PRELOGIN
                    options = [(0, bytes([15, 0, 0x07, 0xD0, 0, 0])), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
                    head, body, offset = b'', b'', len(options) * 5 + 1
                    for token, value in options:
                        head += struct.pack('>BHH', token, offset + len(body), len(value))
                        body += value
                    self.send(head + b'\xFF' + body)
                elif kind == 0x10:  # LOGIN7
                    ack = struct.pack('>BI', 1, 0x74000004) + b_varchar('Microsoft SQL Server') + bytes([15, 0, 0x07, 0xD0])
                    self.send(envchange(1, b_varchar('ABHIESBUtility'), b_varchar('master'))
                              + envchange(7, bytes([5]) + COLLATION, b'\x00')
                              + b'\xAD' + struct.pack('<H', len(ack)) + ack
                              + done(0xFD, 0, 0))
                elif kind in (0x01, 0x03):  # SQL batch, RPC
                    try:
                        if kind == 0x01:
                            sql = data[skip_all_headers(data):].decode('utf-16-le')
                            self.send(results_tokens(db.run(sql, {}), False) or done(0xFD, 0, 0))
                        else:
                            self.send(results_tokens(rpc(db, data), True) + b'\x79' + struct.pack('<i', 0) + done(0xFE, 0, 0))
                    except (sqlite3.Error, LookupError, ValueError, IndexError) as ex:
                        self.send(error_token(50000, str(ex)) + done(0xFE if kind == 0x03 else 0xFD, 0x02, 0))
        except ConnectionError:
            pass


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--port', type=int, default=14330)
    parser.add_argument('--script', default=os.path.join(here, '..', 'db', 'ABHIESBUtility.sql'))
    args = parser.parse_args()
    server = Server(('127.0.0.1', args.port), Handler)
    server.db = Database(args.script)
    server.serve_forever()


if __name__ == '__main__':
    main()

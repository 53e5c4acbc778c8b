#!/usr/bin/env python3
"""Stand-in for the ESB services (not the real ESB): the HR API, the renewal proposal API
(individual and Group) and the renewal details API, answered from stubs/policies.json.

- POST /HRAPI/PolicyWiseRetrieval with {"HRS_POLICYWISE_RETRIEVAL": {"policy_number": ...}}:
  the policy's Health Returns balance and party-wise year and month details;
- GET /Renewal/GetRenewalProposal?policyNumber=... and GET /GroupRenewal/GetRenewalProposal?policyNumber=...:
  the renewed quotes of an individual ("policies") or a Group ("groupPolicies") policy;
- GET /Renewal/GetRenewalDetails?policyNumber=...: the policy's renewed quote numbers.
A policy that the data file does not hold gets responseCode "1001" (the HR API: an Error entry).

Usage: python3 stubs/esb.py [--port 18065] [--data stubs/policies.json]
"""
import argparse
import json
import os
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

NOT_FOUND = {'responseCode': '1001', 'responseMessage': 'Policy not found', 'messages': []}
FOUND = {'responseCode': '0000', 'responseMessage': 'Success', 'messages': []}


class Handler(BaseHTTPRequestHandler):
    def answer(self, data):
        body = json.dumps(data).encode()
        self.send_response(200)
        self.send_header('Content-Type', 'application/json')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        if self.path != '/HRAPI/PolicyWiseRetrieval':
            return self.send_error(404)
        try:
            request = json.loads(self.rfile.read(int(self.headers.get('Content-Length') or 0)))
            number = request['HRS_POLICYWISE_RETRIEVAL']['policy_number']
        except (ValueError, KeyError, TypeError):
            return self.send_error(400, 'Expected HRS_POLICYWISE_RETRIEVAL.policy_number')
        policy = self.server.data['policies'].get(number)
        if policy is None or 'hr_balance_policy_level' not in policy:
            return self.answer({'Error': [{'ErrorCode': '1001', 'ErrorMessage': 'Policy not found'}], 'HRS_POLICYWISE_RETRIEVAL': None})
        fields = ('hr_balance_policy_level', 'cf_health_returns_on_renewal', 'partywise_hr_details')
        self.answer({'Error': [], 'HRS_POLICYWISE_RETRIEVAL': dict({k: policy.get(k) for k in fields}, policy_number=number)})

    def do_GET(self):
        url = urlparse(self.path)
        number = parse_qs(url.query).get('policyNumber', [''])[0]
        book = {'/Renewal/GetRenewalProposal': 'policies', '/GroupRenewal/GetRenewalProposal': 'groupPolicies',
                '/Renewal/GetRenewalDetails': 'policies'}.get(url.path)
        if book is None:
            return self.send_error(404)
        policy = self.server.data[book].get(number)
        key = 'renewalDetails' if url.path == '/Renewal/GetRenewalDetails' else 'renewedQuotes'
        if policy is None:
            return self.answer({'parentPolicyNumber': number, 'renewedQuotes': [], 'response': NOT_FOUND})
        self.answer({'parentPolicyNumber': number, 'renewedQuotes': policy.get(key) or [], 'response': FOUND})


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--port', type=int, default=18065)
    parser.add_argument('--data', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'policies.json'))
    args = parser.parse_args()
    server = ThreadingHTTPServer(('127.0.0.1', args.port), Handler)
    with open(args.data, encoding='utf-8') as f:
        server.data = json.load(f)
    server.serve_forever()


if __name__ == '__main__':
    main()

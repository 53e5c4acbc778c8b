#!/usr/bin/env python3
"""Stand-in for the quote engine (not the real rating engine).

POST /quoteEngine/quote takes the quote-engine request that Newquotereq builds (Request1 as JSON)
and answers response2 as JSON, rated by this simple rule:
- each member: Applicable Sum Insured / 1000 x a rate by the member's Age
  (up to 35: 2.0, 36-45: 3.0, 46-60: 5.0, over 60: 8.0), plus 2 % of the sum insured of each
  optional cover; basePremium is the sum over the members;
- discount: 10 % of basePremium when the basic detail "Employee Discount" is "Y";
- loading: 20 % of the rated amount of each member whose "Is Chronic Disease ?" is "YES";
- tax: 18 % of premiumAfterLoading; premiumAfterTax = premiumAfterLoading + tax.
productCode, sourceName ("Source Code"), quoteStartDate ("Quote Start Date") and policyTenure
("Policy Tenure") come from the request; the quote number is the request's, or a new one
numbered by this engine. A request it can't rate (no members, a member without a numeric sum
insured or age) gets responseCode "500" with a message and zero premiums.

Usage: python3 stubs/quoteengine.py [--port 18064]
"""
import argparse
import itertools
import json
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

RATES = [(35, 2.0), (45, 3.0), (60, 5.0), (200, 8.0)]
QUOTE_NUMBERS = itertools.count(1)


def details(items):
    return {d.get('name'): d.get('value') for d in items or []}


def rate(request):
    basic = details(request.get('basicDetails'))
    members = request.get('members') or []
    if not members:
        raise ValueError('No members to rate in the quote request')
    base = loading = 0.0
    for n, member in enumerate(members, 1):
        info = details(member.get('memberDetails'))
        try:
            sum_insured, age = float(info.get('Applicable Sum Insured')), int(info.get('Age'))
        except (TypeError, ValueError):
            raise ValueError('Member %d has no numeric Applicable Sum Insured or Age' % n)
        amount = sum_insured / 1000 * next(r for limit, r in RATES if age <= limit)
        for cover in member.get('covers') or []:
            cover_si = details(cover.get('coverAttribute')).get('Applicable Sum Insured')
            amount += float(cover_si or 0) * 0.02
        base += amount
        if info.get('Is Chronic Disease ?') == 'YES':
            loading += amount * 0.2
    discount = base * 0.1 if basic.get('Employee Discount') == 'Y' else 0.0
    after_loading = base - discount + loading
    tax = after_loading * 0.18
    return [base, discount, base - discount, loading, after_loading, tax, after_loading + tax]


def quote(request):
    basic = details(request.get('basicDetails'))
    try:
        premiums, code, message = rate(request), '200', 'Success'
    except ValueError as ex:
        premiums, code, message = [0.0] * 7, '500', str(ex)
    names = ['basePremium', 'discount', 'premiumAfterDiscount', 'loading', 'premiumAfterLoading', 'tax', 'premiumAfterTax']
    return {
        'productCode': request.get('productCode'),
        'quoteNumber': request.get('quoteNumber') or 'Q%s%06d' % (request.get('productCode') or '', next(QUOTE_NUMBERS)),
        'sourceName': basic.get('Source Code'),
        'quoteStartDate': basic.get('Quote Start Date'),
        'policyTenure': basic.get('Policy Tenure'),
        'quotePremiumDetails': {k: '%.2f' % v for k, v in zip(names, premiums)},
        'response': {'responseCode': code, 'responseMessage': message, 'messages': None},
    }


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        if self.path != '/quoteEngine/quote':
            return self.send_error(404)
        try:
            request = json.loads(self.rfile.read(int(self.headers.get('Content-Length') or 0)))
        except ValueError:
            return self.send_error(400, 'The body is not JSON')
        body = json.dumps(quote(request)).encode()
        self.send_response(200)
        self.send_header('Content-Type', 'application/json')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument('--port', type=int, default=18064)
    ThreadingHTTPServer(('127.0.0.1', parser.parse_args().port), Handler).serve_forever()


if __name__ == '__main__':
    main()

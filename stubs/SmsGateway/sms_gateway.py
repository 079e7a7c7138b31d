#!/usr/bin/env python3
"""Stand-in for the ClickATell, SMSCountry and Twilio SMS gateways, on a loopback HTTP port.

Each accepted message is appended to OUTFILE as one JSON line {"gateway", "to", "text"}.
Accounts are given as USER:PASSWORD (for Twilio: account SID and auth token). An account given as
USER:PASSWORD:greylist is busy for the first request to each number, as a loaded gateway is:
ClickATell and Twilio answer 503, SMSCountry "SMS message(s) not sent".

    sms_gateway.py PORT OUTFILE USER:PASSWORD[:greylist]...

  GET  /clickatell?user=&password=&api_id=&to=&text=      -> "ID: n" or "ERR: 001, Authentication failed"
  POST /smscountry  User, passwd, mobilenumber, message   -> "Delivery Report Received Successfully." or the gateway's error text
  POST /twilio/Accounts/SID/Messages  From, To, Body, basic credentials -> 201 JSON, or 401 / 400 JSON
"""
import base64
import json
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PORT, OUTFILE = int(sys.argv[1]), sys.argv[2]
ACCOUNTS = {account.split(":")[0]: account.split(":")[1] for account in sys.argv[3:]}
GREYLISTED = {account.split(":")[0] for account in sys.argv[3:] if account.endswith(":greylist")}
lock = threading.Lock()
count = 0
seen = set()


def busy(user, to):
    """True for the first request of a greylisted account to a number."""
    with lock:
        if user not in GREYLISTED or (user, to) in seen:
            return False
        seen.add((user, to))
        return True


def deliver(gateway, to, text):
    global count
    with lock:
        count += 1
        with open(OUTFILE, "a", encoding="utf-8") as out:
            out.write(json.dumps({"gateway": gateway, "to": to, "text": text}) + "\n")
        return count


class Gateway(BaseHTTPRequestHandler):
    def reply(self, status, body, content_type="text/plain"):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def form(self):
        length = int(self.headers.get("Content-Length", 0))
        fields = parse_qs(self.rfile.read(length).decode("utf-8"))
        return {key: values[0] for key, values in fields.items()}

    def do_GET(self):
        url = urlsplit(self.path)
        if url.path != "/clickatell":
            return self.reply(404, "Not found")
        query = {key: values[0] for key, values in parse_qs(url.query).items()}
        if ACCOUNTS.get(query.get("user")) != query.get("password") or "api_id" not in query:
            return self.reply(200, "ERR: 001, Authentication failed")
        if not query.get("to"):
            return self.reply(200, "ERR: 105, Invalid Destination Address")
        if busy(query["user"], query["to"]):
            return self.reply(503, "Service Unavailable")
        self.reply(200, "ID: %d" % deliver("clickatell", query["to"], query.get("text", "")))

    def do_POST(self):
        path = urlsplit(self.path).path
        fields = self.form()
        if path == "/smscountry":
            if fields.get("User") not in ACCOUNTS:
                return self.reply(200, "Invalid User Name")
            if ACCOUNTS[fields["User"]] != fields.get("passwd"):
                return self.reply(200, "Invalid Password!!")
            if not fields.get("mobilenumber"):
                return self.reply(200, "Invalid mobile number(s) given")
            if busy(fields["User"], fields["mobilenumber"]):
                return self.reply(200, "SMS message(s) not sent")
            deliver("smscountry", fields["mobilenumber"], fields.get("message", ""))
            return self.reply(200, "Delivery Report Received Successfully.")
        parts = path.strip("/").split("/")
        if len(parts) == 4 and parts[0] == "twilio" and parts[1] == "Accounts" and parts[3] == "Messages":
            auth = self.headers.get("Authorization", "")
            sid, _, token = base64.b64decode(auth[6:]).decode("utf-8").partition(":") if auth.startswith("Basic ") else ("", "", "")
            if sid != parts[2] or ACCOUNTS.get(sid) != token:
                return self.reply(401, json.dumps({"code": 20003, "message": "Authenticate"}), "application/json")
            if not fields.get("To") or not fields.get("From"):
                return self.reply(400, json.dumps({"code": 21604, "message": "A 'To' and 'From' phone number is required."}), "application/json")
            if busy(sid, fields["To"]):
                return self.reply(503, json.dumps({"code": 20503, "message": "Service Unavailable"}), "application/json")
            n = deliver("twilio", fields["To"], fields.get("Body", ""))
            return self.reply(201, json.dumps({"sid": "SM%032d" % n, "to": fields["To"], "status": "queued"}), "application/json")
        self.reply(404, "Not found")

    def log_message(self, *args):
        pass


ThreadingHTTPServer(("127.0.0.1", PORT), Gateway).serve_forever()

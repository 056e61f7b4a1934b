#!/usr/bin/python3
"""Stand-in SMTP server for trying HUM232U's e-mail window here: not part of the program.

Debian's python3-aiosmtpd on 127.0.0.1 (port 25 unless --port): STARTTLS open to TLS 1.0, which is
all Mono's SmtpClient speaks, any login accepted, and each mail it receives printed.
Its certificate for localhost is made with openssl on the first start (see README).
"""
import argparse
import email
import os
import ssl
import subprocess
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class PrintMail:
    async def handle_DATA(self, server, session, envelope):
        message = email.message_from_bytes(envelope.content)
        body = message.get_payload(decode=True).decode(message.get_content_charset() or "utf-8")
        print("MAIL from %s to %s\nSubject: %s\n%s\nEND" % (envelope.mail_from, " ".join(envelope.rcpt_tos), message["Subject"], body), flush=True)
        return "250 OK"


parser = argparse.ArgumentParser()
parser.add_argument("--port", type=int, default=25)
parser.add_argument("--cert-dir", default="/tmp/hum232u-smtp")
args = parser.parse_args()
cert = os.path.join(args.cert_dir, "localhost.crt")
key = os.path.join(args.cert_dir, "localhost.key")
if not os.path.exists(cert):
    os.makedirs(args.cert_dir, exist_ok=True)
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650", "-subj", "/CN=localhost",
                    "-addext", "subjectAltName=DNS:localhost", "-keyout", key, "-out", cert], check=True, capture_output=True)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers("DEFAULT:@SECLEVEL=0")
context.load_cert_chain(cert, key)
controller = Controller(PrintMail(), hostname="127.0.0.1", port=args.port, tls_context=context,
                        authenticator=lambda server, session, envelope, mechanism, data: AuthResult(success=True))
controller.start()
print("SMTP server on 127.0.0.1:%d" % args.port, flush=True)
try:
    while True:
        time.sleep(3600)
except KeyboardInterrupt:
    controller.stop()

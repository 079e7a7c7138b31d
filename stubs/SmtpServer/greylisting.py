"""Stand-in for an SMTP server that greylists: an aiosmtpd handler (python3-aiosmtpd) that stores mail
in a Maildir like aiosmtpd.handlers.Mailbox, but answers the first attempt of each sender and recipient
pair with 450, as greylisting servers do, and accepts it when the sender tries again.

    PYTHONPATH=stubs/SmtpServer python3 -m aiosmtpd -n -l 127.0.0.1:PORT -c greylisting.Greylisting MAILDIR
"""
from aiosmtpd.handlers import Mailbox


class Greylisting(Mailbox):
    def __init__(self, mail_dir):
        super().__init__(mail_dir)
        self.seen = set()

    async def handle_RCPT(self, server, session, envelope, address, rcpt_options):
        pair = (envelope.mail_from, address)
        if pair not in self.seen:
            self.seen.add(pair)
            return "450 4.2.0 Greylisted, please try again later"
        envelope.rcpt_tos.append(address)
        return "250 OK"

#!/bin/bash
# Starts the notification service with the stand-ins on this machine: the SMS gateway stand-in on 127.0.0.1:8025 and an aiosmtpd
# SMTP server on 127.0.0.1:2525, which keep what they receive in DELIVERED (default ./delivered: sms.jsonl and the Maildir mail/).
# PostgreSQL must be up with the schema and NotificationService/sql/seed.sql applied. Event contexts are read from standard input.
set -euo pipefail
cd "$(dirname "$0")"
DELIVERED="${DELIVERED:-delivered}"
mkdir -p "$DELIVERED"
/usr/bin/python3 stubs/SmsGateway/sms_gateway.py 8025 "$DELIVERED/sms.jsonl" clickuser:clickpass countryuser:countrypass AC1:token &
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$DELIVERED/mail" &
trap 'kill $(jobs -p)' EXIT
sleep 1
mono NotificationService/bin/Debug/NotificationService.exe

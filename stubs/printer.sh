#!/bin/sh
# Printer stand-in: not a printer driver of this program, but Debian's CUPS server with a cups-pdf
# queue named PDF as the default printer, so printing works here and printed pages land as PDF files
# (in ~/PDF or /var/spool/cups-pdf). Without a queue, Mono's printing throws "No printers are installed".
running() { LANG=C lpstat -r 2>/dev/null | grep -q "is running"; }
if ! running; then
    /usr/sbin/cupsd
    for i in 1 2 3 4 5 6 7 8 9 10; do running && break; sleep 1; done
fi
lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF

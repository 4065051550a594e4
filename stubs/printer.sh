#!/bin/sh
# Printer stand-in: not a printer driver of this program, but Debian's CUPS server with a cups-pdf
# queue named PDF as the default printer, so printing works here and printed pages land as PDF files
# (in ~/PDF or /var/spool/cups-pdf). Without a queue, Mono's printing throws "No printers are installed".
if ! pgrep -x cupsd >/dev/null 2>&1; then
    cupsd || /usr/sbin/cupsd
    sleep 2
fi
lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF

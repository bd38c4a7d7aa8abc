#!/usr/bin/env bash
# Installs and starts what the program and its tests need (Debian). Safe to run again.
set -e
cd "$(dirname "$0")"
export DEBIAN_FRONTEND=noninteractive
packages="mariadb-server cups printer-driver-cups-pdf dcmtk libgdcm-cil libgdcm-tools ffmpeg mono-devel libgdiplus xvfb xauth fonts-wqy-zenhei"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update
  apt-get install -y --no-install-recommends $packages
fi

# MariaDB: root with the password of the connection string in FileConfig.xml, database demo and its tables.
service mariadb start || service mariadb restart
password=$(sed 's/&lt;/</g; s/&gt;/>/g; s/&amp;/\&/g' src/FileConfig.xml | sed -n 's/.*password=\([^;]*\);.*/\1/p')
mysql -uroot -p"$password" -h127.0.0.1 -e "SELECT 1" >/dev/null 2>&1 ||
  mysql -uroot -e "ALTER USER root@localhost IDENTIFIED VIA mysql_native_password USING PASSWORD('$password') OR unix_socket; FLUSH PRIVILEGES;"
mysql -uroot -p"$password" -e "CREATE DATABASE IF NOT EXISTS demo DEFAULT CHARSET utf8mb4"
mysql -uroot -p"$password" demo < src/demo.sql

# CUPS with the cups-pdf printer (a print becomes a PDF in ~/PDF) as the default printer.
service cups start || true
for i in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 ||
  lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF

#!/usr/bin/env bash
# Stands in for the certificate authority that issues the users' e.firma (advanced electronic
# signature) certificates: makes a root CA, an issuing CA and, for each user of the stand-in's staff
# directory (../Backend/data/directorio.json), a certificate (.cer, DER) and its private key (.key,
# DER PKCS#8 encrypted with PBES2/des3, password below), plus one expired, one revoked and one
# self-signed ("unknown") certificate for tests. Run it from anywhere: bash stubs/certs/make-certs.sh
# (add --new-ca to also make new CAs; by default existing CA keys and certificates are reused).
# It writes the revoked serial into ../Backend/data/revocados.txt.
set -euo pipefail
cd "$(dirname "$0")"

PASS="Firmadoc2026"
USER_DAYS=7300        # ~20 years
WORK="$(mktemp -d)"
trap 'rm -rf "$WORK"' EXIT

# The users: login (file name), CN, CURP (-> serialNumber), RFC (-> x500UniqueIdentifier), mail.
# They must match ../Backend/data/directorio.json.
USERS=(
  "ana.lopez|ANA MARIA LOPEZ GARCIA|LOGA800115MDFPRN09|LOGA800115K21|ana.lopez@firmas.example"
  "jose.hernandez|JOSE LUIS HERNANDEZ MARTINEZ|HEMJ750623HJCRRS04|HEMJ750623AB4|jose.hernandez@firmas.example"
  "maria.ramirez|MARIA FERNANDA RAMIREZ TORRES|RATF900302MNLMRR01|RATF900302QW7|maria.ramirez@firmas.example"
)
EXPIRED="carlos.sanchez-expirado|CARLOS ALBERTO SANCHEZ RUIZ|SARC850910HDFNZR08|SARC850910TT2|carlos.sanchez@firmas.example"
REVOKED="jose.hernandez-revocado|JOSE LUIS HERNANDEZ MARTINEZ|HEMJ750623HJCRRS04|HEMJ750623AB4|jose.hernandez@firmas.example"
UNKNOWN="desconocido|ANA MARIA LOPEZ GARCIA|LOGA800115MDFPRN09|LOGA800115K21|ana.lopez@firmas.example"

ROOT_SUBJ="/C=MX/O=FIRMAS EJEMPLO/OU=PRUEBAS FIRMADOC/CN=AC RAIZ FIRMADOC PRUEBAS"
ISSUING_SUBJ="/C=MX/O=FIRMAS EJEMPLO/OU=PRUEBAS FIRMADOC/CN=AC EMISORA FIRMADOC PRUEBAS"

# string_mask utf8only makes serialNumber/x500UniqueIdentifier text strings (UTF8String), so that
# BouncyCastle's X509Name.ToString() prints the RFC as plain text and not as #hex.
cat > "$WORK/openssl.cnf" <<EOF
[ req ]
distinguished_name = dn
string_mask        = utf8only
utf8               = yes
[ dn ]
[ v3_root ]
basicConstraints       = critical, CA:TRUE
keyUsage               = critical, keyCertSign, cRLSign
subjectKeyIdentifier   = hash
[ v3_issuing ]
basicConstraints       = critical, CA:TRUE, pathlen:0
keyUsage               = critical, keyCertSign, cRLSign
subjectKeyIdentifier   = hash
authorityKeyIdentifier = keyid:always
[ v3_user ]
basicConstraints       = critical, CA:FALSE
keyUsage               = critical, digitalSignature, nonRepudiation
extendedKeyUsage       = emailProtection, clientAuth
subjectKeyIdentifier   = hash
authorityKeyIdentifier = keyid, issuer
[ ca ]
default_ca = expired_ca
[ expired_ca ]
database        = $WORK/index.txt
new_certs_dir   = $WORK
serial          = $WORK/serial
default_md      = sha256
policy          = any_policy
unique_subject  = no
email_in_dn     = yes
string_mask     = utf8only
x509_extensions = v3_user
[ any_policy ]
commonName           = supplied
serialNumber         = optional
x500UniqueIdentifier = optional
emailAddress         = optional
EOF
export OPENSSL_CONF="$WORK/openssl.cnf"

# A random positive 60-bit serial, as hex; bash prints it in decimal with $((16#...)).
new_serial() { local h; h="$(openssl rand -hex 8)"; echo "1${h:1}"; }
subject_of() { IFS='|' read -r _ cn curp rfc mail <<<"$1"; echo "/CN=$cn/serialNumber=$curp/x500UniqueIdentifier=$rfc/emailAddress=$mail"; }
login_of()   { echo "${1%%|*}"; }

# Writes $1.key (DER, PKCS#8, PBES2 des3 + hmacWithSHA1) from the PEM key $2.
write_key() {
  openssl pkcs8 -topk8 -in "$2" -outform DER -v2 des3 -v2prf hmacWithSHA1 \
    -passout "pass:$PASS" -out "$1.key"
}

# --- CAs -------------------------------------------------------------------------------------
if [[ "${1:-}" == "--new-ca" || ! -f root-ca.key.pem || ! -f issuing-ca.key.pem ]]; then
  echo "making new CAs"
  openssl genrsa -out root-ca.key.pem 3072 2>/dev/null
  openssl req -new -x509 -key root-ca.key.pem -subj "$ROOT_SUBJ" -utf8 -days 9125 -sha256 \
    -set_serial "0x$(new_serial)" -extensions v3_root -outform DER -out root-ca.cer
  openssl genrsa -out issuing-ca.key.pem 3072 2>/dev/null
  openssl req -new -key issuing-ca.key.pem -subj "$ISSUING_SUBJ" -utf8 -out "$WORK/issuing.csr"
  openssl x509 -req -in "$WORK/issuing.csr" -CA root-ca.cer -CAform DER -CAkey root-ca.key.pem \
    -set_serial "0x$(new_serial)" -days 8400 -sha256 -extfile "$OPENSSL_CONF" -extensions v3_issuing \
    -outform DER -out issuing-ca.cer
fi
openssl x509 -in issuing-ca.cer -inform DER -out "$WORK/issuing-ca.pem"

# --- one certificate per user, valid ~20 years -----------------------------------------------
issue() { # $1 = user line; issued by the issuing CA, valid from now on for USER_DAYS
  local login; login="$(login_of "$1")"
  openssl genrsa -out "$WORK/$login.pem" 2048 2>/dev/null
  openssl req -new -key "$WORK/$login.pem" -subj "$(subject_of "$1")" -utf8 -out "$WORK/$login.csr"
  local serial; serial="$(new_serial)"
  openssl x509 -req -in "$WORK/$login.csr" -CA "$WORK/issuing-ca.pem" -CAkey issuing-ca.key.pem \
    -set_serial "0x$serial" -days "$USER_DAYS" -sha256 -extfile "$OPENSSL_CONF" -extensions v3_user \
    -outform DER -out "$login.cer" 2>/dev/null
  write_key "$login" "$WORK/$login.pem"
  echo "$login.cer  serial $((16#$serial))"
  LAST_SERIAL="$((16#$serial))"
}
for u in "${USERS[@]}"; do issue "$u"; done

# --- revoked: a second certificate of a user, listed in the stand-in's revoked serials --------
issue "$REVOKED"
cat > ../Backend/data/revocados.txt <<EOF
# Stands in for the CA's revocation list (CRL/OCSP): one revoked certificate per line, as
# "<serial in decimal, as BouncyCastle prints it> <revocation date yyyy-MM-dd> <reason>".
# Written by stubs/certs/make-certs.sh; lines starting with # are comments.
$LAST_SERIAL $(date -u +%F) keyCompromise
EOF

# --- expired: made by 'openssl ca' with start and end dates in the past ----------------------
login="$(login_of "$EXPIRED")"
: > "$WORK/index.txt"
serial="$(new_serial)"; echo "$serial" > "$WORK/serial"
openssl genrsa -out "$WORK/$login.pem" 2048 2>/dev/null
openssl req -new -key "$WORK/$login.pem" -subj "$(subject_of "$EXPIRED")" -utf8 -out "$WORK/$login.csr"
openssl ca -batch -notext -preserveDN -utf8 -in "$WORK/$login.csr" -cert "$WORK/issuing-ca.pem" \
  -keyfile issuing-ca.key.pem -startdate 20200101000000Z -enddate 20230101000000Z \
  -out "$WORK/$login.crt" 2>/dev/null
openssl x509 -in "$WORK/$login.crt" -outform DER -out "$login.cer"
write_key "$login" "$WORK/$login.pem"
echo "$login.cer  serial $((16#$serial)) (expired)"

# --- unknown: self-signed, claims a user's identity, not issued by the stand-in's CAs ---------
login="$(login_of "$UNKNOWN")"
serial="$(new_serial)"
openssl genrsa -out "$WORK/$login.pem" 2048 2>/dev/null
openssl req -new -x509 -key "$WORK/$login.pem" -subj "$(subject_of "$UNKNOWN")" -utf8 \
  -days "$USER_DAYS" -sha256 -set_serial "0x$serial" -extensions v3_user -outform DER -out "$login.cer"
write_key "$login" "$WORK/$login.pem"
echo "$login.cer  serial $((16#$serial)) (self-signed, unknown issuer)"

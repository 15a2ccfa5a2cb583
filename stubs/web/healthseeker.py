"""Stand-in for the Health Seeker web service of AlriFen.Extension.HealthSeeking: SOAP 1.1
GetInfo(string All) at the host its setting names. A GetInfo call with its SOAPAction and envelope
has its All text stored in a new file of RECEIVED (stubs/web/received/) and is answered with an
empty GetInfoResponse; any other request gets a SOAP fault."""
import os
import time
import xml.etree.ElementTree as ET

HOSTS = ("www.vendor.example",)
PATH = "/alrifen/HealthSeeker/HealthSeeker.asmx"
RECEIVED = os.path.join(os.path.dirname(os.path.abspath(__file__)), "received")
SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
NS = "http://tempuri.org/"
ENVELOPE = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>%%s</soap:Body>'
            '</soap:Envelope>' % SOAP)


def fault(code, text):
    return (500, "text/xml; charset=utf-8", ENVELOPE % (
        "<soap:Fault><faultcode>soap:%s</faultcode><faultstring>%s</faultstring></soap:Fault>" % (code, text)))


def handle(catalogue, host, path, query):
    return fault("Client", "Only POST of GetInfo is served.")


def post(host, path, headers, body):
    if path != PATH:
        return fault("Client", "No service at this path.")
    if headers.get("SOAPAction", "").strip('"') != NS + "GetInfo":
        return fault("Client", "Unknown SOAPAction.")
    try:
        envelope = ET.fromstring(body)
    except ET.ParseError:
        return fault("Client", "The request is not XML.")
    call = envelope.find("{%s}Body/{%s}GetInfo" % (SOAP, NS))
    if envelope.tag != "{%s}Envelope" % SOAP or call is None or call.find("{%s}All" % NS) is None:
        return fault("Client", "The envelope holds no GetInfo with an All element.")
    os.makedirs(RECEIVED, exist_ok=True)
    name = os.path.join(RECEIVED, "healthseeking-%s-%09d.xml" % (time.strftime("%Y%m%d-%H%M%S"), time.time_ns() % 10 ** 9))
    with open(name, "w", encoding="utf-8") as f:
        f.write(call.find("{%s}All" % NS).text or "")
    return (200, "text/xml; charset=utf-8", ENVELOPE % ('<GetInfoResponse xmlns="%s" />' % NS))

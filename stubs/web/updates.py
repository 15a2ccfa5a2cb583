"""The update host of AlriFen.Extension.Update (its four settings on www.updates.example): the
files of one folder, served by their path under it (the folder stands for the host's root), with a 404
for what is not there. The folder is server.py's second argument, by default stubs/web/updates/."""
import mimetypes
import os

HOSTS = ("www.updates.example",)
FOLDER = os.path.join(os.path.dirname(os.path.abspath(__file__)), "updates")


def handle(catalogue, host, path, query):
    name = os.path.join(FOLDER, path.lstrip("/"))
    if not os.path.isfile(name):
        return None
    with open(name, "rb") as f:
        return 200, mimetypes.guess_type(name)[0] or "application/octet-stream", f.read()

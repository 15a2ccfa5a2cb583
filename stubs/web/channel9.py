"""The video site of AlriFen.Channel9Behavior (Channel9Behavior and its script in Sites/AlriFen.xml), in the shapes they parse:
the Videos, Podcasts and Screencasts lists (5 clips a page, ?Page=N), each clip's page with one link per
video of the clip, thumbnails and the video files. The clips of the catalogue, newest first, are dealt
out to the three lists in turn."""
import html
import re

import media

HOSTS = ("channel9.msdn.com",)
SITE = "http://channel9.msdn.com"
PAGE = 5
LISTS = ("Videos", "Podcasts", "Screencasts")
# Each catalogue format is offered as a file of its own kind.
FORMATS = {"h480p": ("WMV (High)", ".wmv"), "h320": ("MP4", ".mp4")}


def e(text):
    return html.escape(text, quote=True)


def clips_of(clips, kind):
    newest = sorted(clips, key=lambda c: c["date"], reverse=True)
    return [c for i, c in enumerate(newest) if LISTS[i % len(LISTS)] == kind]


def media_file(c, v):
    return "%s_%s%s" % (c["slug"], v["format"], FORMATS.get(v["format"], (v["format"], ".wmv"))[1])


def listing(kind, clips, page):
    first = (page - 1) * PAGE
    shown = clips[first:first + PAGE]
    entries = "".join("<div class=\"entry\"><a href=\"/Media/%s/%s\"><img src=\"/Media/Thumbnails/%s.png\" width=\"100\" "
                      "height=\"75\" alt=\"\"></a>\n<h3><a href=\"/Media/%s/%s\">%s</a></h3><p class=\"summary\">%s</p>"
                      "<span class=\"date\">%s</span></div>\n"
                      % (kind, c["slug"], c["slug"], kind, c["slug"], e(c["title"]), e(c["description"]), c["date"])
                      for c in shown)
    more = " <a href=\"?Page=%d\">Next</a>" % (page + 1) if first + PAGE < len(clips) else ""
    paging = "Entries %d - %d of %d%s" % (first + 1, first + len(shown), len(clips), more) if shown else "No entries"
    return ("<html><head><title>%s - Channel 9</title></head><body><h1>%s</h1>\n%s<div class=\"paging\">%s</div>\n"
            "</body></html>\n" % (kind, kind, entries, paging))


def clip_page(kind, c):
    links = "".join("<li><a class=\"media\" href=\"%s/Media/Files/%s\">%s</a></li>\n"
                    % (SITE, media_file(c, v), FORMATS.get(v["format"], (v["format"], ""))[0]) for v in c["videos"])
    return ("<html><head><title>%s - Channel 9</title></head><body>\n<!-- begin main presentation code -->\n"
            "<h1>%s</h1>\n<p class=\"summary\">%s</p><p>%s | %s</p>\n<ul class=\"downloads\">\n%s</ul>\n"
            "<p><a href=\"/Media/%s\">%s</a></p></body></html>\n"
            % (e(c["title"]), e(c["title"]), e(c["description"]), e(c["director"]), c["date"], links, kind, kind))


def handle(clips, host, path, query):
    m = re.match(r"/Media/(Videos|Podcasts|Screencasts)/?$", path)
    if m:
        page = int(query.get("Page", "1") or 1)
        return 200, "text/html; charset=utf-8", listing(m.group(1), clips_of(clips, m.group(1)), max(page, 1))
    m = re.match(r"/Media/(Videos|Podcasts|Screencasts)/(\w+)/?$", path)
    for c in clips_of(clips, m.group(1)) if m else []:
        if c["slug"] == m.group(2):
            return 200, "text/html; charset=utf-8", clip_page(m.group(1), c)
    m = re.match(r"/Media/Thumbnails/(\w+)\.png$", path)
    for c in clips if m else []:
        if c["slug"] == m.group(1):
            return 200, "image/png", media.poster_png(c["poster"], 100, 75)
    m = re.match(r"/Media/Files/([\w.]+)$", path)
    for c in clips if m else []:
        for v in c["videos"]:
            if media_file(c, v) == m.group(1):
                return 200, "video/x-ms-wmv" if m.group(1).endswith(".wmv") else "video/mp4", media.video(m.group(1), v["size"])
    return None

"""The video site of AlriFen.YouTubeBehavior (YoutubeBehavior and its script in Sites/AlriFen.xml), in the shapes they parse:
the RSS feeds (youtube.com/rss/global/<name>.rss), the browse pages (20 clips a page, &p=N), search
results filtered by the query (20 a page, &page=N), watch pages (watch?v=<slug>, also youtube.com/?v=)
whose fullscreenUrl leads to get_video, thumbnails and FLV files. It also answers for the anonymous
proxy (anonymouse.org/cgi-bin/anon-www.cgi/<site URL>) by unwrapping the URL it carries."""
import hashlib
import html
import re
import struct
from datetime import datetime, timedelta
from urllib.parse import quote_plus

import media

HOSTS = ("www.youtube.com", "youtube.com", "img.youtube.com", "anonymouse.org")
BROWSE_PAGE = 20
SEARCH_PAGE = 20


def newest(clips):
    return sorted(clips, key=lambda c: c["date"], reverse=True)


def viewed(clips):
    return sorted(clips, key=lambda c: -c["views"])


def discussed(clips):
    return sorted(clips, key=lambda c: (-len(c["description"]), c["slug"]))


def featured(clips):
    return [c for c in newest(clips) if c["exclusive"] or c["hd"]]


def rated(clips):
    return [c for c in viewed(clips) if c["hd"]]


def linked(clips):
    return sorted(clips, key=lambda c: (-len(c["actors"]), c["title"]))


def within(days, order):
    """The clips dated within `days` of the newest clip, in the given order."""
    def pick(clips):
        last = max(datetime.strptime(c["date"], "%Y-%m-%d") for c in clips)
        return order([c for c in clips if datetime.strptime(c["date"], "%Y-%m-%d") > last - timedelta(days=days)])
    return pick


FEEDS = {"recently_added": newest, "recently_featured": featured, "top_favorites": viewed, "top_rated": rated,
         "top_viewed_today": within(1, viewed), "top_viewed_week": within(7, viewed),
         "top_viewed_month": within(30, viewed), "top_viewed": viewed, "most_discussed_today": within(1, discussed),
         "most_discussed_week": within(7, discussed), "most_discussed_month": within(30, discussed)}
BROWSE = {"mr": newest, "rf": featured, "mf": viewed, "tr": rated, "mp": viewed, "md": discussed, "mrd": linked}


def e(text):
    return html.escape(text, quote=True)


def thumb_url(c):
    return "http://img.youtube.com/vi/%s/default.png" % c["slug"]


def token(c):
    return hashlib.md5(("t:" + c["slug"]).encode("utf-8")).hexdigest()[:16]


def flv(name, size):
    """An FLV-shaped file of `size` bytes: the FLV header, then bytes that follow from the name."""
    return media.video(name, size, b"FLV\x01\x05" + struct.pack(">I", 9) + b"\0\0\0\0")


def rss(name, clips):
    items = ""
    for c in clips:
        date = datetime.strptime(c["date"], "%Y-%m-%d").strftime("%a, %d %b %Y 00:00:00 GMT")
        items += ("<item><author>rss@youtube.com (%s)</author><title>%s</title><link>http://youtube.com/?v=%s</link>"
                  "<description>%s</description><pubDate>%s</pubDate><media:thumbnail url=\"%s\" width=\"130\" "
                  "height=\"97\"/><media:category>%s</media:category><media:credit>%s</media:credit></item>\n") % (
            e(c["director"]), e(c["title"]), c["slug"], e(c["description"]), date, thumb_url(c), e(c["genre"]),
            e(c["director"]))
    return ("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<rss version=\"2.0\" xmlns:media=\"http://search.yahoo.com/mrss/\">"
            "<channel><title>YouTube :: %s</title><link>http://youtube.com/</link>\n%s</channel></rss>\n"
            % (e(name.replace("_", " ").title()), items))


def pager(url, page, pages):
    """The pagingDiv: every page number on its own line (the current one unlinked), Previous and Next."""
    lines = ["Pages:"]
    if page > 1:
        lines.append("<a href=\"%s%d\">Previous</a>" % (url, page - 1))
    for n in range(1, pages + 1):
        lines.append("<span class=\"pagerCurrent\">%d</span>" % n if n == page else "<a href=\"%s%d\">%d</a>" % (url, n, n))
    if page < pages:
        lines.append("<a href=\"%s%d\">Next</a>" % (url, page + 1))
    return "<div class=\"pagingDiv\">%s\n</div>\n" % "\n".join(lines)


def browse(code, clips, page):
    clips = BROWSE[code](clips)
    pages = max(1, (len(clips) + BROWSE_PAGE - 1) // BROWSE_PAGE)
    page = max(page, 1)
    if page > pages:
        return None
    entries = "".join(
        "<DIV class=\"v120WideEntry\"><div class=\"vimg120\"><a href=\"/watch?v=%s\" title=\"%s\"><img src=\"%s\" "
        "class=\"vimg120\"></a></div>\n<DIV class=\"vlshortTitle\"><a href=\"/watch?v=%s\">%s</a></div>\n"
        "<div class=\"vldesc\">%s</div></DIV><!-- end vEntry -->\n"
        % (c["slug"], e(c["title"]), thumb_url(c), c["slug"], e(c["title"]), e(c["description"]))
        for c in clips[(page - 1) * BROWSE_PAGE:page * BROWSE_PAGE])
    return ("<html><head><title>YouTube - Browse</title></head><body>\n<div id=\"browseMain\">\n%s</div>\n%s</body></html>\n"
            % (entries, pager("/browse?s=%s&amp;p=" % code, page, pages)))


def matches(c, words):
    text = " ".join([c["title"], c["description"], c["director"], c["genre"]] + c["actors"]).lower()
    return all(w in text for w in words)


def search(clips, query):
    words = query.get("search_query", "").lower().split()
    found = [c for c in newest(clips) if words and matches(c, words)]
    pages = max(1, (len(found) + SEARCH_PAGE - 1) // SEARCH_PAGE)
    page = max(int(query.get("page", "1") or 1), 1)
    rows = "".join(
        "<table class=\"vTable\"><tr><td><a href=\"/watch?v=%s\" title=\"%s\"><img src=\"%s\" class=\"vimg90\"></a></td>\n"
        "<td><div  class=\"vSnippetTitle\"><a href=\"/watch?v=%s\">%s</a></div>\n<div class=\"vSnippetDesc\">%s</div>"
        "</td></tr></table>\n" % (c["slug"], e(c["title"]), thumb_url(c), c["slug"], e(c["title"]), e(c["description"]))
        for c in found[(page - 1) * SEARCH_PAGE:page * SEARCH_PAGE])
    paging = pager("/results?search_type=search_videos&amp;search_query=%s&amp;page="
                   % quote_plus(query.get("search_query", "")), page, pages) if rows else "<p>No videos found.</p>\n"
    return ("<html><head><title>YouTube - Search</title></head><body>\n<h2>Results for %s</h2>\n%s%s</body></html>\n"
            % (e(query.get("search_query", "")), rows, paging))


def watch(c):
    seconds = 30 + len(c["description"])
    return ("<html><head><title>YouTube - %s</title></head><body>\n<!-- begin main presentation code -->\n<h1>%s</h1>\n"
            "<div id=\"watch-player\"><img src=\"%s\"></div>\n<p>%s</p>\n<p>From: %s | %s</p>\n"
            "<script type=\"text/javascript\">\nvar fullscreenUrl = '/watch_fullscreen?video_id=%s&l=%d&t=%s';\n"
            "</script>\n</body></html>\n" % (e(c["title"]), e(c["title"]), thumb_url(c), e(c["description"]),
                                             e(c["director"]), e(c["genre"]), c["slug"], seconds, token(c)))


def clip(clips, slug):
    return next((c for c in clips if c["slug"] == slug), None)


def handle(clips, host, path, query):
    if host == "anonymouse.org":
        m = re.match(r"/cgi-bin/anon-www\.cgi/+https?:/+([^/]+)(/.*)?$", path)
        if m and m.group(1).lower() in HOSTS and m.group(1).lower() != "anonymouse.org":
            return handle(clips, m.group(1).lower(), m.group(2) or "/", query)
        return None
    if host == "img.youtube.com":
        m = re.match(r"/vi/(\w+)/default\.png$", path)
        c = clip(clips, m.group(1)) if m else None
        return (200, "image/png", media.poster_png(c["poster"], 130, 97)) if c else None
    m = re.match(r"/rss/global/(\w+)\.rss$", path)
    if m and m.group(1) in FEEDS:
        return 200, "application/rss+xml", rss(m.group(1), FEEDS[m.group(1)](clips))
    if path == "/browse" and query.get("s") in BROWSE:
        page_html = browse(query["s"], clips, int(query.get("p", "1") or 1))
        return (200, "text/html; charset=utf-8", page_html) if page_html else None
    if path == "/results":
        return 200, "text/html; charset=utf-8", search(clips, query)
    if path in ("/watch", "/") and "v" in query:
        c = clip(clips, query["v"])
        return (200, "text/html; charset=utf-8", watch(c)) if c else None
    if path == "/get_video":
        c = clip(clips, query.get("video_id", ""))
        if c and query.get("t") == token(c):
            return 200, "video/x-flv", flv(c["slug"] + ".flv", c["videos"][0]["size"])
        return (403, "text/html", "<html><body>Forbidden</body></html>") if c else None
    return None

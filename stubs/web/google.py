"""The video site of AlriFen.GoogleBehavior (GoogleBehavior and its script in Sites/AlriFen.xml), in the shapes they parse:
the RSS feeds (videofeed), the result pages of the categories and of search (videosearch, 10 a page
from start=N, the query's genre:/type: terms and words), the selected videos (videocaptioned, page=N),
the top list (videoranking), the movie-trailers page, clip pages with their .avi/.mp4 download links
and the player's .flv link, thumbnails and the video files. Clips named in YOUTUBE point at a watch
page of the YouTube stand-in instead of a clip page; the top list and the movie-trailers page, whose
rows the script reads only with a link to a clip page, leave them out."""
import html
import re
import zlib
from datetime import datetime
from urllib.parse import quote

import media

HOSTS = ("video.google.com", "vp.video.google.com")
SITE = "http://video.google.com"
PAGE = 10
# Catalogue genres under another name on this site.
GENRES = {"Musical": "music", "Action and Adventure": "action"}
# Clips whose video is on YouTube: their slugs, the watch-page ids of the YouTube stand-in.
YOUTUBE = ("karaoke_kings", "orbit_nine")
FORMATS = (("avi", "video/x-msvideo", 1.0), ("mp4", "video/mp4", 0.75), ("flv", "video/x-flv", 0.5))


def docid(c):
    return str(zlib.crc32(c["slug"].encode("utf-8")))


def by_docid(clips, value):
    return next((c for c in clips if docid(c) == value), None)


def youtube(c):
    return "http://www.youtube.com/watch?v=" + c["slug"] if c["slug"] in YOUTUBE else None


def thumb_url(c):
    return "%s/thumbnails/%s.png" % (SITE, docid(c))


def video_url(c, fmt):
    return "http://vp.video.google.com/videodownload?docid=%s&fmt=%s" % (docid(c), fmt)


def video_size(c, fmt):
    return int(c["videos"][0]["size"] * dict((f, s) for f, _, s in FORMATS)[fmt])


def e(text):
    return html.escape(text, quote=True)


def tags(c):
    genre = GENRES.get(c["genre"], c["genre"].lower().replace(" ", "_"))
    return {"genre:" + genre, "genre:movie_trailer", "type:movie_feature", "site:video.google.com"}


def text(c):
    return " ".join([c["title"], c["description"], c["director"], c["genre"], c["studio"]] + c["actors"]).lower()


def matches(c, query):
    """Every term must hold; "a OR b" holds when either does; "key:value" terms test the clip's tags."""
    groups, join = [], False
    for term in query.lower().split():
        if term == "or":
            join = True
            continue
        if join and groups:
            groups[-1].append(term)
        else:
            groups.append([term])
        join = False
    return bool(groups) and all(any(t in tags(c) if ":" in t else t in text(c) for t in g) for g in groups)


def newest(clips):
    return sorted(clips, key=lambda c: c["date"], reverse=True)


def most_viewed(clips):
    return sorted(clips, key=lambda c: -c["views"])


def rss(title, clips):
    items = ""
    for c in clips:
        date = datetime.strptime(c["date"], "%Y-%m-%d").strftime("%a, %d %b %Y 00:00:00 GMT")
        link = youtube(c) or "%s/videoplay?docid=%s" % (SITE, docid(c))
        contents = "<media:content url=\"%s\" type=\"application/x-shockwave-flash\" medium=\"video\"/>" % e(
            youtube(c) or "%s/googleplayer.swf?docid=%s" % (SITE, docid(c)))
        if not youtube(c):
            contents += "".join("<media:content url=\"%s\" type=\"%s\" medium=\"video\"/>" % (e(video_url(c, f)), t)
                                for f, t, _ in FORMATS)
        items += ("<item><title>%s</title><link>%s</link><guid>%s</guid><pubDate>%s</pubDate><author>%s</author>"
                  "<media:group><media:title>%s</media:title><media:description>%s</media:description>"
                  "<media:thumbnail url=\"%s\" width=\"160\" height=\"120\"/>%s</media:group></item>\n") % (
            e(c["title"]), e(link), e(link), date, e(c["director"]), e(c["title"]), e(c["description"]),
            thumb_url(c), contents)
    return ("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<rss version=\"2.0\" xmlns:media=\"http://search.yahoo.com/mrss/\">"
            "<channel><title>Google Video - %s</title><link>%s/</link>\n%s</channel></rss>\n" % (e(title), SITE, items))


def result_item(c):
    url = youtube(c) or "/videoplay?docid=%s&hl=en" % docid(c)
    return ("<div class=\"SearchResultItem\"><div class=\"Body\"><div class=\"Thumb\"><a href=\"%s\"><img src=\"%s\" "
            "width=\"160\" height=\"120\"></a></div>\n<div class=\"Title\"><a href=\"%s\">%s</a></div>\n<div class=\"Details\">"
            "<div class=\"Url\">%s</div>\n<div class=\"Desc\">%s</div><script>rate('%s');</script></div></div></div>\n"
            % (e(url), thumb_url(c), e(url), e(c["title"]), url, e(c["description"]), docid(c)))


def pager(first, shown, total):
    return "&nbsp;<b>%d</b> - <b>%d</b> of about <b>%d</b>\n" % (first + 1, first + shown, total)


def results(query, clips, start):
    """A category or search page: 10 results from start, the count after the sort box."""
    found = [c for c in newest(clips) if matches(c, query)]
    shown = found[start:start + PAGE]
    count = ("</select>\n<font size=\"-1\">%s</font>" % pager(start, len(shown), len(found))) if shown else \
        "</select>\n<p>No videos matched your search.</p>"
    return ("<html><head><title>%s - Google Video</title></head><body>\n<form><select name=\"so\"><option value=\"0\">"
            "Sort by relevance</option><option value=\"1\">Sort by date</option>%s</form>\n%s</body></html>\n"
            % (e(query), count, "".join(result_item(c) for c in shown)))


def captioned(clips, page):
    """The selected (captioned) videos, 10 a page, the count in a table cell."""
    start = (max(page, 1) - 1) * PAGE
    shown = newest(clips)[start:start + PAGE]
    count = "<td align=\"right\" nowrap><font size=\"-1\">%s</font></td>" % pager(start, len(shown), len(clips)) \
        if shown else "<td>No videos.</td>"
    return ("<html><head><title>Selected videos - Google Video</title></head><body>\n<table><tr><td>Videos with captions"
            "</td>%s</tr></table>\n%s</body></html>\n" % (count, "".join(result_item(c) for c in shown)))


def ranking(clips):
    rows = "".join("<tr><td><div id=\"favicon\">%d</div><img src=\"%s\" width=\"80\" height=\"60\"></td><td align=\"left\">"
                   "<a href=\"/url?docid=%s\">%s</a><br>%s (%d views)</td></tr>         \n"
                   % (i + 1, thumb_url(c), docid(c), e(c["title"]), e(c["description"]), c["views"])
                   for i, c in enumerate([c for c in most_viewed(clips) if not youtube(c)][:100]))
    return ("<html><head><title>Top 100 - Google Video</title></head><body>\n<table class=\"ranking\">\n%s</table>\n"
            "</body></html>\n" % rows)


def movie_trailers(clips):
    blocks = "".join("<div class=\"block\"> <a href=\"/videoplay?docid=%s\"><img src=\"%s\" width=\"128\" height=\"96\"></a>"
                     "<a href=\"/videoplay?docid=%s\">%s</a><br>%s</div>\n"
                     % (docid(c), thumb_url(c), docid(c), e(c["title"]), e(c["description"]))
                     for c in newest(clips) if not youtube(c))
    return ("<html><head><title>Movie Trailers - Google Video</title></head><body>\n<h1>Movie Trailers</h1>\n%s"
            "</body></html>\n" % blocks)


def clip_page(c):
    player = quote(video_url(c, "flv"), safe="")
    return ("<html><head><title>%s - Google Video</title></head><body>\n<h1>%s</h1><p>%s</p>\n"
            "<div id=\"macdownloaddiv\" class=\"download\"><a href=\"%s\">Download for Windows/Mac (.avi)</a></div>\n"
            "<div id=\"ipoddownloaddiv\" class=\"download\"><a href=\"%s\">Video iPod/PSP (.mp4)</a></div>\n"
            "<script>var flashObj = \"<embed src=\\\"/googleplayer.swf?&videoUrl\\u003d%s\\\" id\\u003d\\\"VideoPlayback\\\" "
            "type\\u003d\\\"application/x-shockwave-flash\\\">\";</script>\n</body></html>\n"
            % (e(c["title"]), e(c["title"]), e(c["description"]), e(video_url(c, "avi")), e(video_url(c, "mp4")), player))


def handle(clips, host, path, query):
    if host == "vp.video.google.com":
        c = by_docid(clips, query.get("docid", ""))
        fmt = query.get("fmt", "flv")
        if path == "/videodownload" and c and fmt in ("avi", "mp4", "flv"):
            return 200, dict((f, t) for f, t, _ in FORMATS)[fmt], media.video("%s.%s" % (c["slug"], fmt), video_size(c, fmt))
        return None
    if path == "/videofeed":
        if query.get("type") == "top100new":
            chosen = most_viewed(clips)
        else:
            chosen = [c for c in newest(clips) if matches(c, query.get("q", ""))]
        return 200, "application/rss+xml", rss(query.get("q", "Top 100"), chosen[:int(query.get("num", "100") or 100)])
    if path == "/videosearch":
        return 200, "text/html; charset=utf-8", results(query.get("q", ""), clips, int(query.get("start", "0") or 0))
    if path == "/videocaptioned":
        return 200, "text/html; charset=utf-8", captioned(clips, int(query.get("page", "1") or 1))
    if path == "/videoranking":
        return 200, "text/html; charset=utf-8", ranking(clips)
    if path == "/movietrailers.html":
        return 200, "text/html; charset=utf-8", movie_trailers(clips)
    if path in ("/videoplay", "/videohosted", "/url"):
        c = by_docid(clips, query.get("docid", ""))
        return (200, "text/html; charset=utf-8", clip_page(c)) if c and not youtube(c) else None
    m = re.match(r"/thumbnails/(\d+)\.png$", path)
    c = by_docid(clips, m.group(1)) if m else None
    return (200, "image/png", media.poster_png(c["poster"], 160, 120)) if c else None

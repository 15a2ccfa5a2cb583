"""The trailer site of AlriFen.AppleBehavior (AppleBehavior and its script in Sites/AlriFen.xml), in the shapes they parse:
the RSS feed, the JSON feeds, the main page, the headlines script, genre and studio pages (10 clips a
page, page N > 1 at indexN.html), search results (10 a page from start=N), clip pages with their .mov
links, posters, video files and reference movies."""
import html
import json
import re
from datetime import datetime

import media

HOSTS = ("www.apple.com", "apple.com", "images.apple.com", "movies.apple.com", "searchcgi.apple.com")
WWW = "http://www.apple.com"
PAGE = 10
# Studio names as the toolbar shows them, and their folders under /trailers/ (AppleBehavior.rssfeeds).
STUDIOS = {"20th Century Fox": "fox", "DreamWorks": "dreamworks", "Fine Line Features": "fineline",
           "Focus Features": "focus_features", "Fox Searchlight Pictures": "fox_searchlight",
           "IMAX Corporation": "imax", "Independent": "independent", "Lionsgate": "lions_gate",
           "MGM Studios": "mgm", "Magnolia Pictures": "magnolia", "Miramax Films": "miramax",
           "New Line Cinema": "newline", "Newmarket Films": "newmarket", "Paramount Classics": "paramount_classics",
           "Paramount Pictures": "paramount", "Paramount Vantage": "paramount_vantage", "Picturehouse": "picturehouse",
           "Rogue Pictures": "rogue_pictures", "Sony Pictures": "sony_pictures", "Sony Pictures Classics": "sony",
           "THINKfilm": "thinkfilm", "Touchstone Pictures": "touchstone", "Turner": "turner",
           "Universal Pictures": "universal", "Walt Disney Pictures": "disney", "Warner Bros. Pictures": "wb",
           "Warner Independent Pictures": "warner_independent_pictures", "Weinstein Company": "weinstein"}


def folder(c):
    return STUDIOS.get(c["studio"], "independent")


def genre_folder(name):
    return name.lower().replace(" ", "_")


def page_url(c):
    return "/trailers/%s/%s/" % (folder(c), c["slug"])


def poster_url(c):
    return "http://images.apple.com/trailers/%s/images/%s_poster.png" % (folder(c), c["slug"])


def video_name(c, fmt):
    return "%s-tlr1_%s.mov" % (c["slug"], fmt)


def video_url(c, name):
    return "http://movies.apple.com/movies/%s/%s/%s" % (folder(c), c["slug"], name)


def newest(clips):
    return sorted(clips, key=lambda c: c["date"], reverse=True)


def e(text):
    return html.escape(text, quote=True)


def rss(clips):
    items = ""
    for c in newest(clips):
        date = datetime.strptime(c["date"], "%Y-%m-%d").strftime("%a, %d %b %Y 00:00:00 GMT")
        items += ("<item><title>%s</title><link>%s</link><description>%s</description><pubDate>%s</pubDate>"
                  "<author>%s</author><content:encoded><![CDATA[<img src=\"%s\" width=\"65\" height=\"97\" alt=\"\">"
                  "<p>%s</p>]]></content:encoded></item>\n") % (
            e(c["title"]), WWW + page_url(c), e(c["description"]), date, e(c["studio"]), poster_url(c), e(c["description"]))
    return ("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<rss version=\"2.0\" xmlns:content=\"http://purl.org/rss/1.0/"
            "modules/content/\"><channel><title>Latest Movie Trailers</title><link>%s/trailers/</link>\n%s</channel></rss>\n"
            % (WWW, items))


def entry(c):
    return {"title": c["title"], "releasedate": c["date"], "studio": c["studio"], "poster": poster_url(c),
            "location": page_url(c), "genre": c["genre"], "actors": ", ".join(c["actors"]), "director": c["director"]}


def feed(name, clips):
    """The home page feeds; genres and studios group the clips under their names."""
    if name == "just_added":
        return json.dumps([entry(c) for c in newest(clips)[:12]])
    if name == "exclusive":
        return json.dumps([entry(c) for c in newest(clips) if c["exclusive"]])
    if name == "just_hd":
        return json.dumps([entry(c) for c in newest(clips) if c["hd"]])
    if name == "most_pop":
        return json.dumps([entry(c) for c in sorted(clips, key=lambda c: -c["views"])[:12]])
    key = "genre" if name == "genres" else "studio"
    groups = []
    for group in sorted(set(c[key] for c in clips)):
        groups.append({"name": group, "movies": [entry(c) for c in newest(clips) if c[key] == group]})
    return json.dumps({name: groups})


def main_page(clips):
    added = "".join("<li><a class=\"title\" href=\"%s\"><img src=\"%s\" width=\"65\" height=\"97\">%s</a></li>\n"
                    % (page_url(c), poster_url(c), e(c["title"])) for c in newest(clips)[:8])
    popular = "".join("<dt>%d</dt><dd><a href=\"%s\"><img src=\"%s\" width=\"65\" height=\"97\">%s</a></dd>\n"
                      % (i + 1, page_url(c), poster_url(c), e(c["title"]))
                      for i, c in enumerate(sorted(clips, key=lambda c: -c["views"])[:6]))
    return ("<html><head><title>Movie Trailers</title></head><body>\n<ul class=\"nav\"><li><a href=\"/trailers/genres/\">"
            "Genres</a></li><li><a href=\"/trailers/studios/\">Studios</a></li></ul>\n<h2>Just Added</h2><ul>\n%s</ul>\n"
            "<h2>Most Popular</h2><dl>\n%s</dl>\n</body></html>\n" % (added, popular))


def headlines(clips):
    cells = "".join("document.write('<td><a href=\"%s\"><img src=\"%s\" alt=\"%s\" width=\"65\" height=\"97\"></a></td>');\n"
                    % (WWW + page_url(c), poster_url(c), e(c["title"])) for c in newest(clips)[:6])
    return "document.write('<table><tr>');\n%sdocument.write('</tr></table>');\n" % cells


def listing(title, clips, page):
    """A genre or studio page: 10 clips from the page's place, and its pager."""
    clips = newest(clips)
    first = (page - 1) * PAGE
    shown = clips[first:first + PAGE]
    if not shown and page > 1:
        return None
    cells = "".join("<td class=\"dvd-listing\"><a href=\"%s\"><img src=\"%s\" width=\"65\" height=\"97\" alt=\"\"></a>"
                    "<h5><a href=\"%s\">%s</a></h5><p>%s<br>%s</p></td>\n"
                    % (page_url(c), poster_url(c), page_url(c), e(c["title"]), e(c["studio"]), c["date"]) for c in shown)
    more = " <a href=\"index%d.html\">More</a>" % (page + 1) if first + PAGE < len(clips) else ""
    pager = "<div class=\"pager\">Results: %d-%d of %d%s</div>" % (
        first + 1, first + len(shown), len(clips), more) if shown else "<div class=\"pager\">No results</div>"
    return ("<html><head><title>%s - Movie Trailers</title></head><body><h1>%s</h1>\n<table class=\"listing\"><tr>\n%s"
            "</tr></table>\n%s\n</body></html>\n" % (e(title), e(title), cells, pager))


def matches(c, words):
    text = " ".join([c["title"], c["description"], c["director"], c["genre"], c["studio"]] + c["actors"]).lower()
    return all(w in text for w in words)


def search(clips, query):
    words = query.get("q", "").lower().split()
    found = [c for c in newest(clips) if words and matches(c, words)]
    start = int(query.get("start", "0") or 0)
    shown = found[start:start + PAGE]
    if shown:
        pager = "Results: %d - %d of about %d" % (start + 1, start + len(shown), len(found))
    else:
        pager = "No results"
    rows = "".join("<table bgcolor=\"#ffffff\" width=\"100%%\"><tr><td><font class=\"l12\"> <A Href=\"%s\">%s</a></font>"
                   "<br><font size=\"-1\">%s</font></td></tr></table>\n"
                   % (WWW + page_url(c), e(c["title"]), e(c["description"])) for c in shown)
    return ("<html><head><title>Search Results</title></head><body>\n<table width=\"100%%\"><tr><td>%s</td>"
            "<td align=\"right\"valign=\"bottom\">%s</td></tr></table>\n%s</body></html>\n" % (e(query.get("q", "")), pager, rows))


def clip_page(c):
    links = "".join("<li><a href=\"%s\">Trailer (%s, %d KB)</a></li>\n"
                    % (video_url(c, video_name(c, v["format"])), v["format"], v["size"] // 1024) for v in c["videos"])
    links += "<li><a href=\"%s\">Trailer (reference movie)</a></li>\n" % video_url(c, video_name(c, "ref"))
    return ("<html><head><title>%s - Movie Trailers</title><link rel=\"stylesheet\" href=\"/trailers/style.css\"></head>"
            "<body><h1>%s</h1><img src=\"%s\" width=\"134\" height=\"193\">\n<p>%s | %s | %s</p><p>Director: %s</p>"
            "<p>Starring: %s</p><p>%s</p>\n<ul class=\"trailers\">\n%s</ul>\n<p><a href=\"/trailers/%s/index.html\">%s</a></p>"
            "</body></html>\n" % (e(c["title"]), e(c["title"]), poster_url(c), e(c["studio"]), e(c["genre"]), c["date"],
                                  e(c["director"]), e(", ".join(c["actors"])), e(c["description"]), links, folder(c),
                                  e(c["studio"])))


def handle(clips, host, path, query):
    if host == "searchcgi.apple.com" and path.startswith("/cgi-bin/sp/"):
        return 200, "text/html; charset=utf-8", search(clips, query)
    if host == "images.apple.com":
        if path == "/trailers/rss/newtrailers.rss":
            return 200, "application/rss+xml", rss(clips)
        m = re.match(r"/trailers/home/feeds/(\w+)\.json$", path)
        if m and m.group(1) in ("just_added", "exclusive", "just_hd", "most_pop", "genres", "studios"):
            return 200, "application/json", feed(m.group(1), clips)
        m = re.match(r"/trailers/(\w+)/images/(\w+)_poster\.png$", path)
        for c in clips:
            if m and (folder(c), c["slug"]) == m.groups():
                return 200, "image/png", media.poster_png(c["poster"])
        return None
    if host == "movies.apple.com":
        m = re.match(r"/movies/(\w+)/(\w+)/([\w.-]+)$", path)
        for c in clips:
            if m and (folder(c), c["slug"]) == m.groups()[:2]:
                names = [video_name(c, v["format"]) for v in c["videos"]]
                if m.group(3) == video_name(c, "ref"):
                    return 200, "video/quicktime", media.reference_movie(names)
                for v in c["videos"]:
                    if m.group(3) == video_name(c, v["format"]):
                        return 200, "video/quicktime", media.video(m.group(3), v["size"])
        return None
    if path in ("/trailers/", "/trailers/index.html"):
        return 200, "text/html; charset=utf-8", main_page(clips)
    if path == "/trailers/externalA.js":
        return 200, "application/x-javascript", headlines(clips)
    m = re.match(r"/trailers/(genres/)?(\w+)/index(\d*)\.html$", path)
    if m:
        page = int(m.group(3) or 1)
        if m.group(1):
            chosen = [c for c in clips if genre_folder(c["genre"]) == m.group(2)]
            title = next((c["genre"] for c in chosen), m.group(2))
        else:
            chosen = [c for c in clips if folder(c) == m.group(2)]
            title = next((c["studio"] for c in chosen), m.group(2))
        page_html = listing(title, chosen, page)
        return (200, "text/html; charset=utf-8", page_html) if page_html else None
    m = re.match(r"/trailers/(\w+)/(\w+)/?$", path)
    for c in clips:
        if m and (folder(c), c["slug"]) == m.groups():
            return 200, "text/html; charset=utf-8", clip_page(c)
    return None

"""The movie database site of AlriFen.IMDBBehaviour (IMDBBehaviour, its script in Sites/AlriFen.xml and frmIMDBLinks), in
the shapes they parse: the trailer sections A-Z and Other, the charts, box office lists, now playing
with its areas, the random title, search, title pages, their /trailers pages, player pages (Flash or
QuickTime), posters and video files. Pages are gzip-compressed when the request accepts gzip."""
import html
import random
from urllib.parse import quote

import media

HOSTS = ("www.imdb.com", "us.imdb.com", "imdb.com", "ia.media-imdb.com", "video.imdb.com")
# Chart names as in IMDBBehaviour.rssfeeds, and the catalogue genre each one lists.
GENRES = {"action": "Action and Adventure", "adventure": "Action and Adventure", "comedy": "Comedy",
          "documentary": "Documentary", "drama": "Drama", "family": "Family", "fantasy": "Fantasy",
          "horror": "Horror", "music": "Musical", "musical": "Musical", "romance": "Romance",
          "scifi": "Science Fiction", "thriller": "Thriller"}
AREAS = (("NY", "New York"), ("LA", "Los Angeles"), ("CHI", "Chicago"))


def tt(clips, c):
    return "tt%07d" % (800001 + clips.index(c))


def e(text):
    return html.escape(text, quote=True)


def label(c):
    return "%s (%s)" % (e(c["title"]), c["date"][:4])


def poster_url(clips, c):
    return "http://ia.media-imdb.com/images/M/%s.png" % tt(clips, c)


def video_url(clips, c, v):
    kind = "flv" if v["format"] == c["videos"][0]["format"] else "mov"
    return "http://video.imdb.com/%s/%s/%s_%s.%s" % (kind, tt(clips, c), c["slug"], v["format"], kind)


def by_views(clips):
    return sorted(clips, key=lambda c: -c["views"])


def newest(clips):
    return sorted(clips, key=lambda c: c["date"], reverse=True)


def page(title, body):
    return "<html><head><title>%s</title></head><body>\n<h1>%s</h1>\n%s</body></html>\n" % (title, title, body)


def section(clips, letter):
    """The titles with trailers whose name starts with the letter ("Other": with no letter)."""
    def first(c):
        return c["title"][0].upper() if c["title"][0].isalpha() else "Other"
    rows = "".join("<dd><a href=\"/title/%s/trailers/\">%s</a></dd>\n" % (tt(clips, c), label(c))
                   for c in sorted(clips, key=lambda c: c["title"]) if first(c) == letter)
    return page("Trailers: %s" % letter, "<dl>\n%s</dl>\n" % rows)


def chart(clips, name, popular):
    """Top/bottom, genre, decade and gender charts; awards and years list every title."""
    shown = clips
    if name in GENRES:
        shown = [c for c in clips if c["genre"] == GENRES[name]]
    elif name.endswith("0s"):
        shown = [c for c in clips if c["date"][:3] == name[:3]]
    elif name not in ("top", "bottom", "male", "female", "awards", "years"):
        shown = []
    shown = by_views(shown)[::-1] if name == "bottom" and not popular else by_views(shown)
    font = "<font face=\"Arial, Helvetica, sans-serif\" size=\"-1\">"
    rows = "".join("<tr><td align=\"right\">%s%d.</font></td><td>%s<a href=\"/title/%s/\">%s</a> (%s)</font></td></tr>\n"
                   % (font, i + 1, font, tt(clips, c), e(c["title"]), c["date"][:4]) for i, c in enumerate(shown))
    return page("IMDb Charts: %s" % name, "<table>\n%s</table>\n" % rows)


def box_office(clips, kind):
    """The weekend lists (<big>), the weekly rentals (<b>) and the all-time grosses (<td>)."""
    if kind == "rentals":
        rows = "".join("<tr><td>%d.</td><td><b><a href=\"/title/%s/\">%s</a></b></td></tr>\n"
                       % (i + 1, tt(clips, c), label(c)) for i, c in enumerate(newest(clips)[-10:]))
    elif kind == "alltimegross":
        rows = "".join("<tr><td>%d.</td><td><a href=\"/title/%s/\">%s</a></td><td>$%d,000</td></tr>\n"
                       % (i + 1, tt(clips, c), label(c), c["views"]) for i, c in enumerate(by_views(clips)))
    else:
        rows = "".join("<tr><td>%d.</td><td><big><a href=\"/title/%s/\">%s</a></big></td></tr>\n"
                       % (i + 1, tt(clips, c), label(c)) for i, c in enumerate(by_views(newest(clips)[:10])))
    return page("Box Office", "<table>\n%s</table>\n" % rows)


def now_playing(clips, area):
    """The newest titles (those of one area on an area's page), and the area choice."""
    shown = newest(clips)[:12]
    names = [a for a, _ in AREAS]
    if area in names:
        shown = [c for i, c in enumerate(shown) if i % len(AREAS) == names.index(area)]
    options = "".join("\n      \n      \n      <option value=\"%s\">%s</option>" % a for a in AREAS)
    rows = "".join("<tr><td class=\"movie\"><a href=\"/title/%s/\"><img src=\"%s\" width=\"65\" height=\"97\" alt=\"\"></a>"
                   "</td><td class=\"info\"><a name=\"%s\">%s</a> (%s)</td><td class=\"times\"><p>Fri 7:00 "
                   "<a href=\"/showtimes/title/%s/\">times</a></p></td></tr>\n"
                   % (tt(clips, c), poster_url(clips, c), tt(clips, c), e(c["title"]), c["date"][:4], tt(clips, c))
                   for c in shown)
    return page("Now Playing", "<select name=\"area\">%s\n</select>\n<table>\n%s</table>\n" % (options, rows))


def matches(c, words):
    text = " ".join([c["title"], c["description"], c["director"], c["genre"]] + c["actors"]).lower()
    return all(w in text for w in words)


def search(clips, query):
    words = query.get("q", "").split(";")[0].lower().split()
    found = [c for c in clips if words and matches(c, words)]
    rows = "".join("<tr><TD vAlign=\"top\"><a href=\"/title/%s/\">%s</a> (%s)</td></tr>\n"
                   % (tt(clips, c), e(c["title"]), c["date"][:4]) for c in found)
    return page("IMDb Search", "<p><b>Titles (%d)</b></p>\n<table>\n%s</table>\n" % (len(found), rows)
                if found else "<p>No Matches.</p>\n")


def title_page(clips, c):
    t = tt(clips, c)
    return ("<html><head><title>%s</title></head><body>\n<div id=\"tn15title\"><h1>%s <span>(%s)</span></h1></div>\n"
            "<div class=\"photo\"><a name=\"poster\" href=\"/title/%s/\"><img border=\"0\" alt=\"%s\" src=\"%s\" "
            "height=\"140\" width=\"97\"></a></div>\n<div class=\"info\"><b class=\"ch\">Director:</b> %s<br><br>\n"
            "<b class=\"ch\">Genre:</b> %s<br><br>\n<b class=\"ch\">Plot Outline:</b> %s "
            "<a href=\"/title/%s/trailers\">(view trailer)</a><br><br>\n<b class=\"ch\">Cast:</b> %s<br><br>\n</div>\n"
            "<a href=\"http://pro.imdb.com/title/%s/\">More at IMDb Pro</a>\n</body></html>\n"
            % (label(c), e(c["title"]), c["date"][:4], t, e(c["title"]), poster_url(clips, c), e(c["director"]),
               e(c["genre"]), e(c["description"]), t, e(", ".join(c["actors"])), t))


def trailers_page(clips, c):
    rows = "".join("<div class=\"video\"><a href=\"/rg/trailer/videos/title/%s/vi%d/\" title=\"Trailer\">Trailer (%s)</a></div>\n"
                   % (tt(clips, c), i + 1, v["format"]) for i, v in enumerate(c["videos"]))
    return page("%s - Trailers and Videos" % label(c), rows)


def player_page(clips, c, v):
    """The first format plays in the Flash player, the others in QuickTime."""
    url = video_url(clips, c, v)
    if url.endswith(".flv"):
        body = ("<div id=\"player\"></div>\n<script type=\"text/javascript\">\nvar so = new SWFObject(\"/images/"
                "mediaplayer.swf\", \"mediaplayer\", \"480\", \"360\", \"8\");\nso.addVariable(\"file\", \"%s\");\n"
                "so.write(\"player\");\n</script>\n" % quote(url, safe=""))
    else:
        body = ("<object width=\"480\" height=\"376\"><PARAM NAME=\"src\" VALUE=\"%s\"></object>\n<script type=\"text/"
                "javascript\">QT_WriteOBJECT_XHTML('%s', '480', '376', '');</script>\n" % (url, url))
    return page("%s - %s" % (label(c), v["format"]), body)


def handle(clips, host, path, query):
    titles = {tt(clips, c): c for c in clips}
    parts = [p for p in path.split("/") if p]
    gz = lambda body: (200, "text/html", body, "gzip")
    if host == "ia.media-imdb.com" and len(parts) == 3 and parts[2][:-4] in titles:
        return 200, "image/png", media.poster_png(titles[parts[2][:-4]]["poster"])
    if host == "video.imdb.com" and len(parts) == 3 and parts[1] in titles:
        c = titles[parts[1]]
        for v in c["videos"]:
            if video_url(clips, c, v) == "http://video.imdb.com" + path:
                return 200, "video/x-flv" if path.endswith(".flv") else "video/quicktime", media.video(parts[2], v["size"])
        return None
    if host not in HOSTS[:3]:
        return None
    if path == "/RandomTitle":
        return gz(title_page(clips, random.choice(clips)))
    if parts[:2] == ["Sections", "Trailers"] and len(parts) == 3:
        return gz(section(clips, parts[2]))
    if parts[:1] == ["chart"] and len(parts) == 2:
        return gz(chart(clips, parts[1], query.get("mode") == "popular"))
    if parts in (["Sections", "Awards", "Events"], ["Sections", "Years"]):
        return gz(chart(clips, parts[1].lower(), False))
    if parts[:1] == ["boxoffice"]:
        return gz(box_office(clips, parts[1] if len(parts) > 1 else ""))
    if parts[:1] == ["nowplaying"]:
        return gz(now_playing(clips, parts[1] if len(parts) > 1 else ""))
    if path == "/find":
        return gz(search(clips, query))
    if parts[:1] == ["title"] and len(parts) in (2, 3) and parts[1] in titles:
        c = titles[parts[1]]
        if len(parts) == 2:
            return gz(title_page(clips, c))
        if parts[2] == "trailers":
            return gz(trailers_page(clips, c))
        return None
    if parts[:4] == ["rg", "trailer", "videos", "title"] and len(parts) == 7 and parts[4] in titles and parts[6] == "player":
        c = titles[parts[4]]
        n = int(parts[5][2:]) if parts[5][2:].isdigit() else 0
        if 1 <= n <= len(c["videos"]):
            return gz(player_page(clips, c, c["videos"][n - 1]))
    return None

/*
 * Describes one trailer entry: feed fields such as name, author, description, image, publish date,
 * category and credit, plus a local path, its owning collection and a read-only link list. It also
 * offers URL and link lookups and an XmlDefinition method that returns a string.
 */
namespace AlriFen.Extension
{
    public interface ITrailer
    {
        string Author { get; set; }
        ITrailerCollection Container { get; set; }
        string Description { get; set; }
        bool FindIfLinksExists(string url, string name, string ext);
        string Image { get; set; }
        int IsFoundOnList(string url);
        LinkStructCollection Links { get; }
        string Local { get; set; }
        string Name { get; set; }
        string PubDate { get; set; }
        string Url { get; set; }
        string Category { get; set; }
        string Credit { get; set; }
        string XmlDefinition();
    }
}

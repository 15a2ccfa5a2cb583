/*
 * Pairs a page name with a web behavior; IWebBehavior.ArrangeToolbar returns an array of these and
 * OnToolBarClick receives one back.
 */
namespace AlriFen.Extension
{
    public interface ITreeNode
    {
        string Page { get; set; }
        IWebBehavior WebBehavior { get; set; }
    }
}

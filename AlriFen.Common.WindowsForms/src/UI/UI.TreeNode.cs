using System.Windows.Forms;
using AlriFen.Events;
using AlriFen.Extension;
using AlriFen.Localization;

namespace AlriFen.Common.WindowsForms.UI
{
    /// <summary>
    /// This component is used to make RSS (WEB Gatering Readymade behaviors Available on the 
    /// AlriFen tree. Recently implemented.
    /// </summary>
    public class TreeNode : System.Windows.Forms.TreeNode, ITreeNode
    {
        public TreeNode()
            :base()
        { }
        public TreeNode (string text)
            :base(text)
        { }
        /// <summary>
        /// Serialization constructor passed to the base so the node can be rebuilt from serialized
        /// data.
        /// </summary>
        protected TreeNode(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext context):base(serializationInfo, context)
        {}
        public TreeNode(string text, TreeNode[] children)
			:base(text, children)
		{}
        public TreeNode(string text, int imageIndex, int selectedImageIndex)
			:base(text, imageIndex, selectedImageIndex)
		{}
        public TreeNode( string text, int imageIndex, int selectedImageIndex, TreeNode[] children)
			:base(text, imageIndex, selectedImageIndex,children)
		{}

        /// <summary>
        /// A node carries the behavior and page name it opens, so a tree click can route to that
        /// behavior's page.
        /// </summary>
        private IWebBehavior _WebBehavior;
        /// <summary>
        /// Get/Set The WebBehavior to associate with this Node
        /// </summary>
        public IWebBehavior WebBehavior
        {
            get { return _WebBehavior; }
            set { _WebBehavior = value; }
        }
        private string _strPage;
        /// <summary>
        /// Get/Set The page NAME of the WebBehavior
        /// </summary>
        public string Page
        {
            get { return _strPage; }
            set { _strPage = value; }
        }
    }
}

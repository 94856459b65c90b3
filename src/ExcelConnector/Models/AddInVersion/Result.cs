/*
 * Result joins a page's relative web link (Links.Webui) to its attachment list, reached through
 * Children.Attachment, whose entries carry their upload history.
 */
namespace ExcelConnector.Models.AddInVersion
{
    /// <summary>
    /// One wiki page: its relative web link and its child attachments.
    /// </summary>
    public class Result
    {
        private Links links;
        private Children children;

        public Links _links { get { return links; } set { links = value; } }
        public Children Children { get { return children; } set { children = value; } }
    }

    public class Links
    {
        private string webui;

        public string Webui { get { return webui; } set { webui = value; } }
    }

    public class Children
    {
        private Attachment attachment;

        public Attachment Attachment { get { return attachment; } set { attachment = value; } }
    }
}

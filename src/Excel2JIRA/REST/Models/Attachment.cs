using System;

namespace Excel2JIRA.REST.Models
{
    /// <summary>
    /// One entry of an issue's attachment field; only the file name is read.
    /// </summary>
    public class Attachment
    {
        public String filename { get; set; }
    }
}

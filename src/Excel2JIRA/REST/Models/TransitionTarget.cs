/*
 * Data model with a public id field and a property named to, backed by the private field To.
 */
using System;
using Excel2JIRA.JiraSoapService;

namespace Excel2JIRA.REST.Models
{
    public class TransitionTarget
    {
        public String id;
        private RemoteNamedObject To;

        public RemoteNamedObject to
        {
            get { return To; }
            set { To = value; }
        }
    }
}

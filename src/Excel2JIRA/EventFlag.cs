/*
 * Keeps two boolean flags on one shared static instance, so separate parts of the program read and
 * write the same values.
 */
namespace Excel2JIRA
{
    public class EventFlag
    {
        private static readonly EventFlag instance = new EventFlag();

        public static EventFlag Instance
        {
            get { return instance; }
        }

        private bool eventTriggered;

        public bool EventTriggered
        {
            get { return eventTriggered; }
            set { eventTriggered = value; }
        }

        private bool skipEditEvent = false;

        public bool SkipEditEvent
        {
            get { return skipEditEvent; }
            set { skipEditEvent = value; }
        }

        /// <summary>
        /// Public, so new EventFlag() gets its own flags, separate from those read through
        /// Instance.
        /// </summary>
        public EventFlag()
        {
        }
    }
}

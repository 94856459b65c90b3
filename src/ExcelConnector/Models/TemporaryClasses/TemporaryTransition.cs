/*
 * Wraps a list of transitions, with a shared instance holding an empty list.
 */
using ExcelConnector.Models.Issues.Fields.Patterns;
using System.Collections.Generic;

namespace ExcelConnector.Models.TemporaryClasses
{
    public class TemporaryTransition
    {
        public static TemporaryTransition EMPTY = new TemporaryTransition(new List<Transition>());

        private List<Transition> transitions;

        public List<Transition> Transitions { get { return transitions; } set { transitions = value; } }

        public TemporaryTransition(List<Transition> transitions)
        {
            this.transitions = transitions;
        }
    }
}

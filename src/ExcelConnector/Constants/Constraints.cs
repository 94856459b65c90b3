namespace ExcelConnector.Constants
{
    public class Constraints
    {
        /// <summary>
        /// A project matching the typed text: its key, its name and its position in the full
        /// project list.
        /// </summary>
        public class ProjectMatch<TKey, TName, TIndex>
        {
            public TKey Key { get; }
            public TName Name { get; }
            public TIndex ProjIndex { get; }

            public ProjectMatch(TKey key, TName name, TIndex projIndex)
            {
                Key = key;
                Name = name;
                ProjIndex = projIndex;
            }
        }
    }
}

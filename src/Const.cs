namespace proBrain2048
{
    public class Const
    {
        /// <summary>
        /// Ad units, by the index each panel asks for. The app's real unit ids are not in these
        /// files; these names stand in for them.
        /// </summary>
        public string[] AdList = new string[]
        {
            "ad0", "ad1", "ad2", "ad3", "ad4", "ad5", "ad6", "ad7"
        };
    }
}

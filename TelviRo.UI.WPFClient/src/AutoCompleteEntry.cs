namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// One suggestion of AutoCompleteControl: a name and the path of its picture (may be empty).
    /// </summary>
    public class AutoCompleteEntry
    {
        public AutoCompleteEntry(string name, string picturePath)
        {
            Name = name;
            PicturePath = picturePath;
        }

        public string Name { get; private set; }

        public string PicturePath { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}

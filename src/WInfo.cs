namespace Game
{
    /// <summary>
    /// An item of the catalogue
    /// </summary>
    public class WInfo
    {
        public string key;
        public string type;

        public static WInfo Create(string key, string type)
        {
            WInfo info = new WInfo();
            info.key = key;
            info.type = type;
            return info;
        }
    }
}

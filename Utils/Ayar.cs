namespace Utils
{
    /// <summary>One setting: its value and the type it is read as.</summary>
    public class Ayar
    {
        public string value;
        /// <summary>
        /// getSetting returns only value. type is kept so that saveSettings writes it back.
        /// </summary>
        public string type;

        public Ayar(string value, string type)
        {
            this.value = value;
            this.type = type;
        }
    }
}

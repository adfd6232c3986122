using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DataPreparer
{
    /// <summary>
    /// The panel's effects. convertCommandToCode turns each command of a message into its code character and one
    /// character for each numeric parameter; &lt;graphics|NAME|N&gt; becomes the code, the 4 bytes of the number
    /// that tempDic gives NAME, then N. Codes lie outside 32..127, apart from the colour tags (200, 201) and the
    /// Turkish letters' codes.
    /// </summary>
    public class EffectManager
    {
        /// <summary>
        /// Shared instance. tempDic lives with it, so a picture keeps its number across messages.
        /// </summary>
        public static readonly EffectManager Instance = new EffectManager();

        /// <summary>Picture name (NAME_F_i) -> the number the message carries for it.</summary>
        public Dictionary<string, int> tempDic = new Dictionary<string, int>();

        private readonly List<Effect> effects = new List<Effect>
        {
            new Effect("<return>", 128, 0),
            new Effect("<bold>", 129, 0),
            new Effect("<thin>", 130, 0),
            new Effect("<h|*>", 131, 1),
            new Effect("<brightness|*>", 132, 1),
            new Effect("<PwmNo|*>", 133, 1),
            new Effect("<testbyte|*>", 134, 1),
            new Effect("<animation|*|*>", 135, 2),
            new Effect("<graphics|*|*>", 136, 5)
        };

        private static readonly Effect none = new Effect("", 0, 0);

        public Effect getEffectByCode(byte code)
        {
            // Unknown codes give the shared code-0 effect rather than null, so callers can read
            // e.code directly.
            return effects.Find(e => e.code == code) ?? none;
        }

        public Effect getEffectByCommand(string command)
        {
            return effects.Find(e => e.command == command) ?? none;
        }

        public void convertCommandToCode(ref string s)
        {
            // Matches <name|p1|p2...>, where parameters hold no '|', '<' or '>'. E.g. "<h|3>" is
            // looked up as "<h|*>" and becomes char 131, char 3.
            s = Regex.Replace(s, @"<(\w+)((?:\|[^|<>]*)*)>", m =>
            {
                // "" splits to one empty string, so parameters start at index 1.
                string[] parameters = m.Groups[2].Value.Split('|');
                StringBuilder pattern = new StringBuilder("<" + m.Groups[1].Value);
                for (int i = 1; i < parameters.Length; i++)
                    pattern.Append("|*");
                Effect e = getEffectByCommand(pattern.Append(">").ToString());
                // Unknown commands stay as text.
                if (e.code == 0)
                    return m.Value;

                StringBuilder code = new StringBuilder().Append((char)e.code);
                for (int i = 1; i < parameters.Length; i++)
                {
                    if (e.command == "<graphics|*|*>" && i == 1)
                    {
                        // New names take the next number, starting at 0.
                        if (!tempDic.ContainsKey(parameters[i]))
                            tempDic[parameters[i]] = tempDic.Count;
                        foreach (byte b in BitConverter.GetBytes(tempDic[parameters[i]]))
                            code.Append((char)b);
                        continue;
                    }
                    byte value;
                    // A non-numeric value or one outside 0..255 leaves the whole tag as text.
                    if (!byte.TryParse(parameters[i], out value))
                        return m.Value;
                    code.Append((char)value);
                }
                return code.ToString();
            });
        }
    }
}

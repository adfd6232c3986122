namespace DataPreparer
{
    /// <summary>A panel effect: the command the message holds (e.g. &lt;h|*&gt;) and the code the panel gets.</summary>
    public class Effect
    {
        /// <summary>
        /// Pattern with '*' for each parameter; getEffectByCommand matches it exactly.
        /// </summary>
        public string command;
        /// <summary>
        /// Code 0 means no effect.
        /// </summary>
        public int code;
        /// <summary>Bytes that follow the code.</summary>
        public int parameterCount;

        public Effect(string command, int code, int parameterCount)
        {
            this.command = command;
            this.code = code;
            this.parameterCount = parameterCount;
        }
    }
}

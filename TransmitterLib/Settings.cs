namespace TransmitterLib
{
    public static class Settings
    {
        /// <summary>Data bytes in one packet of the serial protocol.</summary>
        public const int packetSize = 64;
    }
}

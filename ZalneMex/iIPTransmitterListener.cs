namespace ZalneMex
{
    /// <summary>The main window (a Form): prepares the message and sends it to the checked panels.</summary>
    public interface iIPTransmitterListener
    {
        void sendDATAIP();
    }
}

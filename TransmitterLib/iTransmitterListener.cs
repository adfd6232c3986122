using System.IO.Ports;
using Utils;

namespace TransmitterLib
{
    /// <summary>What every transmitter's window is (the serial one adds iComTransmitterListener's calls).</summary>
    public interface iTransmitterListener
    {
    }

    /// <summary>
    /// simTransmitter takes this kind of window, though it stores it only as an
    /// iTransmitterListener.
    /// </summary>
    public interface iComTransmitterListener : iTransmitterListener
    {

        void sendDATA();
        void sendComplete();

    }
}

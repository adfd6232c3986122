using System.IO.Ports;
using Utils;

namespace TransmitterLib
{
    public interface iComTransmitterListener : iTransmitterListener
    {

        void sendDATA();
        void sendComplete();

    }
}

/*
 * Identifies the logger channel each SetLogText call targets, and declares a log-toggle callback.
 */
using System.Windows.Forms;
using Utils;
using System.IO.Ports;

namespace TransmitterLib
{
    public enum LoggerId
    {
        pcIn = 0,
        pcOut = 1,
        simIn = 2,
        simOut = 3,
        log = 4
    }
    public interface iLoggerListener
    {
        void toggleLog();
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;
using ZalneMex;

namespace MidApp.Tests
{
    /// <summary>Network sending to stand-in panels on 127.0.0.1; discovery is pointed there by the settings file.</summary>
    public class NetworkTests
    {
        /// <summary>Plays the main window: sends the message to the checked panels when asked.</summary>
        class App : Form, iIPTransmitterListener
        {
            public IPTransmitterGUI gui = new IPTransmitterGUI();
            /// <summary>
            /// i*3 is cast to a byte, so values past 255 wrap: i = 86 gives 258 and therefore 2.
            /// </summary>
            public List<byte> message = Enumerable.Range(0, 100).Select(i => (byte)(i * 3)).ToList();
            public bool withDialog = true;

            public App()
            {
                Controls.Add(gui);
                Show();
                gui.prepare(this, new LogView(), false);
            }

            public void sendDATAIP()
            {
                // A copy is handed over, so nothing done to the transmitter's list changes
                // message, which the checks compare against.
                gui.byteListToSend = new List<byte>(message);
                if (withDialog)
                    gui.sendWithTMD();
                else
                    gui.sendWithoutTMD();
            }

            public CheckedListBox list { get { return Priv.Get<CheckedListBox>(gui, "listBoxIP"); } }

            public List<string> entries()
            {
                // Each item reads key=parts joined by '_', then '+' if checked or '-' if not, the
                // same form the assertions spell out.
                return list.Items.Cast<KeyValuePair<string, List<string>>>().Select((kv, i) =>
                    kv.Key + "=" + string.Join("_", kv.Value) + (list.GetItemChecked(i) ? "+" : "-")).ToList();
            }
        }

        public NetworkTests()
        {
            Priv.FreshWorkingDirectory();
        }

        /// <summary>
        /// Reads as empty when nothing has been saved yet.
        /// </summary>
        static string ipsDat { get { return File.Exists("ips.dat") ? File.ReadAllText("ips.dat") : ""; } }

        static void add(App app, string ip, string port, string panelNo)
        {
            Priv.Answering(f =>
            {
                AddIPWindow w = f as AddIPWindow;
                if (w != null)
                {
                    w.textBoxIP.Text = ip;
                    w.textBoxPort.Text = port;
                    w.textBoxPanelNo.Text = panelNo;
                    w.DialogResult = DialogResult.OK;
                }
            }, () => Priv.Click(app.gui, "buttonAdd"));
        }

        [Fact]
        public void AddedPanelsAreSavedAndComeBackWithTheirCheckState()
        {
            App app = new App();
            add(app, "127.0.0.1", "47001", "3");
            // The first panel is checked between the two adds, and the reloaded list must still
            // show it checked.
            app.list.SetItemChecked(0, true);
            add(app, "127.0.0.2", "47002", "4");

            App again = new App();
            again.gui.loadIPS();
            // The reloaded list holds the later panel first; each value is the ip, port and panel
            // number.
            Assert.Equal(new[] { "127.0.0.2:47002=127.0.0.2_47002_4-", "127.0.0.1:47001=127.0.0.1_47001_3+" }, again.entries());
        }

        [Fact]
        public void DiscoveryFindsTheStandInPanelWhichIsSavedOnlyOnceChecked()
        {
            using (new StandIn("47011"))
            {
                App app = new App();
                Priv.Click(app.gui, "button2");
                // A discovered panel is listed with a leading '*', unchecked, and is not yet
                // written to ips.dat.
                Assert.Equal(new[] { "*127.0.0.1:47011=127.0.0.1_47011_1-" }, app.entries());
                Assert.DoesNotContain("47011", ipsDat);

                app.list.SetItemChecked(0, true);
                // Once checked, the '*' is gone from the key and the panel is saved.
                Assert.Equal("127.0.0.1:47011", app.entries().Single().Split('=')[0]);
                Assert.Contains("127.0.0.1_47011_1", ipsDat);
            }

            // a panel whose answer, shorter than the buffer, has no closing '/'
            using (UdpClient panel = new UdpClient(new IPEndPoint(IPAddress.Loopback, 65535)))
            {
                new System.Threading.Thread(() =>
                {
                    IPEndPoint from = null;
                    panel.Receive(ref from);
                    // The reply carries the port after '/' with no closing '/', and the entry must
                    // still read port 47012.
                    byte[] answer = Encoding.ASCII.GetBytes("kayanyazi/47012");
                    panel.Send(answer, answer.Length, from);
                }) { IsBackground = true }.Start();
                App app = new App();
                Priv.Click(app.gui, "button2");
                Assert.Contains("*127.0.0.1:47012=127.0.0.1_47012_1-", app.entries());
            }
        }

        [Fact]
        public void SendingWithTheDialogDeliversTheSameBytesToEveryCheckedPanel()
        {
            using (StandIn first = new StandIn("47021"), second = new StandIn("47022"), unchecked_ = new StandIn("47023"))
            {
                // The third entry ends in 0, so it is loaded unchecked and must receive nothing.
                Priv.SavedPanels("127.0.0.1_47021_1_1", "127.0.0.1_47022_1_1", "127.0.0.1_47023_1_0");
                App app = new App();
                app.gui.loadIPS();
                List<ProgressBar> rows = null;
                Priv.Answering(f =>
                {
                    // The progress bars are taken when the dialog is first seen, and Pump then
                    // waits until that dialog has closed.
                    if (f is TransmissionDialog && rows == null)
                        rows = ((TransmissionDialog)f).panel1.Controls.OfType<ProgressBar>().ToList();
                }, () =>
                {
                    Priv.Click(app.gui, "button1");
                    Assert.True(Priv.Pump(() => rows != null && !Application.OpenForms.OfType<TransmissionDialog>().Any()));
                });

                string expected = "DATA 1: " + string.Join(" ", app.message);
                Assert.Equal(new[] { expected }, first.Messages());
                Assert.Equal(new[] { expected }, second.Messages());
                Assert.Empty(unchecked_.Messages());
                Assert.Equal(2, rows.Count);
                // Each checked panel's bar ends at 2, equal to its maximum.
                Assert.All(rows, r => Assert.Equal(2, r.Value));
                Assert.All(rows, r => Assert.Equal(r.Maximum, r.Value));
            }
        }

        [Fact]
        public void SendingWithoutTheDialogDeliversTheBytesAndShowsNoDialog()
        {
            using (StandIn panel = new StandIn("47031"))
            {
                Priv.SavedPanels("127.0.0.1_47031_1_1");
                App app = new App { withDialog = false };
                app.gui.loadIPS();
                bool dialogShown = false;
                // The flag stays true once any TransmissionDialog has shown up on a tick.
                Priv.Answering(f => dialogShown |= f is TransmissionDialog, () =>
                {
                    Priv.Click(app.gui, "button1");
                    Assert.True(Priv.Pump(() => panel.Messages().Count == 1));
                });
                Assert.False(dialogShown);
                Assert.Equal("DATA 1: " + string.Join(" ", app.message), panel.Messages().Single());
            }
        }

        /// <summary>The valid panel's send ends while the alert is still up (read for 1.5 s); the dialog closes
        /// once the alert has gone.</summary>
        [Fact]
        public void EntryWithAnInvalidAddressIsNotSentToAndSaysSoWhileTheOtherIsSent()
        {
            using (StandIn panel = new StandIn("47041"))
            {
                // 300 is not a valid address octet, so only the first entry can be sent to.
                Priv.SavedPanels("127.0.0.1_47041_1_1", "127.0.0.300_47042_1_1");
                App app = new App();
                app.gui.loadIPS();
                TransmissionDialog dialog = null;
                int rowControls = 0;
                // DismissingAlerts waits 1500 ms before closing the alert and recording its text.
                // Pump gives the dialog up to 3 s to be disposed.
                List<string> alerts = Priv.DismissingAlerts(() => Priv.Answering(f =>
                {
                    if (f is TransmissionDialog && dialog == null)
                    {
                        dialog = (TransmissionDialog)f;
                        rowControls = dialog.panel1.Controls.Count;
                    }
                }, () =>
                {
                    Priv.Click(app.gui, "button1");
                    Priv.Pump(() => dialog != null && dialog.IsDisposed, 3000);
                }), 1500);
                Assert.Equal(new[] { "127.0.0.300 alıcısının IP adresi hatalı!" }, alerts);
                Assert.Single(panel.Messages());
                // The dialog's panel holds two controls when it is first seen.
                Assert.Equal(2, rowControls);
                Assert.True(dialog.IsDisposed);
            }
        }
    }
}

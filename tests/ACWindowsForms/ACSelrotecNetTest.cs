/*
 * Tests the LAN connection of ACSelrotecNet against a TcpListener on loopback. Each test writes
 * COMMTYPE.INI with TYPE/LAN set to "1" and a registry key holding the centre's IPAddress and PM
 * for centre code 987, then calls GetSocketConnection. The static constructor fixes the data
 * folder once. Each instance creates that folder, and Dispose removes the INI file and the
 * registry key.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACSystem.ACCommon.LegacyUtil;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.ACWindowsForms
{
    /// <summary>
    /// The router connection: COMMTYPE.INI says LAN, the centre's address comes from the registry, and a
    /// listener on 127.0.0.1 plays the host centre.
    /// </summary>
    public class ACSelrotecNetTest : IDisposable
    {
        /// <summary>
        /// The key lives under HKLM, so the tests need rights to write there; its last part matches
        /// CenterCode 987.
        /// </summary>
        private const string CenterKey = @"SOFTWARE\SELROTEC\Common\CenterInfo\987";
        private static readonly string DataFolder;
        private readonly string _commTypeIni;

        static ACSelrotecNetTest()
        {
            // The data folder sits under the boot drive, which ACSelrotecNet reads once.
            string root = Path.Combine(Path.GetTempPath(), "acnet-" + Guid.NewGuid().ToString("N"));
            string old = Environment.GetEnvironmentVariable("SystemDrive");
            Environment.SetEnvironmentVariable("SystemDrive", root);
            // Read while SystemDrive points at the temp root, so the data folder lands under that
            // root.
            DataFolder = SSCommonFolder.DataFolder;
            // Forces ACSelrotecNet's static initializer to run now, while SystemDrive is
            // redirected, rather than at first use after the variable is restored.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ACSelrotecNet).TypeHandle);
            // If the old value was null, this removes the variable again.
            Environment.SetEnvironmentVariable("SystemDrive", old);
        }

        public ACSelrotecNetTest()
        {
            Directory.CreateDirectory(DataFolder);
            _commTypeIni = Path.Combine(DataFolder, "COMMTYPE.INI");
        }

        public void Dispose()
        {
            File.Delete(_commTypeIni);
            // Passing false means no exception when the key is absent, as happens when a test
            // fails before SetCenter.
            Registry.LocalMachine.DeleteSubKeyTree(CenterKey, false);
        }

        private static void SetCenter(string ip, string pm)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CenterKey))
            {
                key.SetValue("IPAddress", ip);
                key.SetValue("PM", pm);
            }
        }

        [Fact]
        public void RouterConnection_ConnectsToTheCentreFromTheRegistry_AndShowsTheProgressWindow()
        {
            SSIniFile.WriteValue("TYPE", "LAN", "1", _commTypeIni);
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                SetCenter("127.0.0.1", "1");
                using (var net = new ACSelrotecNet { CenterCode = 987, PortNo = ((IPEndPoint)listener.LocalEndpoint).Port })
                {
                    Assert.True(ACSelrotecNet.IsNewNetwork);
                    // The connection waits in the listener's backlog, so accepting it after this
                    // call still works.
                    Assert.True(net.GetSocketConnection());
                    using (Socket host = listener.AcceptSocket())
                    {
                        // Three bytes sent from net.Socket arrive at the accepted socket, which
                        // proves net.Socket is connected to this listener.
                        net.Socket.Send(new byte[] { 1, 2, 3 });
                        var buf = new byte[3];
                        Assert.Equal(3, host.Receive(buf));
                        Assert.Equal(new byte[] { 1, 2, 3 }, buf);
                    }
                    Assert.Equal("127.0.0.1", net.IPAddress);

                    // ShowDialog returns without blocking. DoEvents lets the form show before it
                    // is looked up by type name among the open forms.
                    net.ShowDialog(ACSelrotecNetPictureType.Receive);
                    Application.DoEvents();
                    Form shown = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "ACSelrotecNetForm");
                    Assert.True(shown.Visible);
                    Assert.Equal("受信処理中です", shown.Text);
                    net.ReleaseDialog();
                    Assert.False(shown.Visible);
                    net.Socket.Close();
                    net.LineClose();
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void RouterConnection_ToAnAddressSetByTheCaller_LeavesTheRegistryAddressAside()
        {
            SSIniFile.WriteValue("TYPE", "LAN", "1", _commTypeIni);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                SetCenter("127.0.0.2", "1");
                using (var net = new ACSelrotecNet { CenterCode = 987, IPAddress = "127.0.0.1", PortNo = ((IPEndPoint)listener.LocalEndpoint).Port })
                {
                    Assert.True(net.GetSocketConnection());
                    Assert.Equal("127.0.0.1", net.IPAddress);
                    net.Socket.Close();
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void RouterConnection_NoListener_ReturnsFalse_PmSpreadsOverTheNextHosts()
        {
            SSIniFile.WriteValue("TYPE", "LAN", "1", _commTypeIni);
            SetCenter("127.0.0.10", "3");
            // Nothing listens on port 1, so the connection fails and Socket stays null.
            using (var net = new ACSelrotecNet { CenterCode = 987, PortNo = 1 })
            {
                Assert.False(net.GetSocketConnection());
                Assert.Null(net.Socket);
                Assert.Contains(net.IPAddress, new[] { "127.0.0.10", "127.0.0.11", "127.0.0.12" });
            }
        }
    }
}

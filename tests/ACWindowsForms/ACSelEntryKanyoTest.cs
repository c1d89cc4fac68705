/*
 * Each test instance makes its own temporary root and points the SystemDrive variable at it, so
 * ACSelEntryKanyo finds its data folder TKCSYS there. The constructor seeds tkcusr2.inf and
 * ordinst, and each test adds a CLIENT3.INF or CLIENT2.INF. The Run helper calls Execute and pumps
 * messages until CompleteSelEntryKanyo hands back its arguments. Interactive tests wrap Run in
 * ModalDriver.Run to fill in the input form and the list form. SystemDrive is process-wide state;
 * it stays changed until Dispose restores it and deletes the root.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Util;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.ACWindowsForms
{
    /// <summary>
    /// Client selection from the client-info folder; an empty folder argument means the common data
    /// folder, which lies under the boot drive set here to a temporary folder.
    /// </summary>
    public class ACSelEntryKanyoTest : IDisposable
    {
        /// <summary>
        /// Every fixture file is written in code page 932 rather than the UTF-8 default of
        /// File.WriteAllText.
        /// </summary>
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);
        /// <summary>
        /// The hyphen-free GUID makes the root unique per test instance, so instances never share
        /// fixture files.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "acsel-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured by the field initializer before the constructor body changes the variable. If
        /// it was unset, Dispose passes null back, which removes the variable again.
        /// </summary>
        private readonly string _oldSystemDrive = Environment.GetEnvironmentVariable("SystemDrive");
        private readonly string _data;
        private readonly string _ordinstDir;

        public ACSelEntryKanyoTest()
        {
            // This must come before anything that resolves the data folder from SystemDrive.
            Environment.SetEnvironmentVariable("SystemDrive", _root);
            _data = Path.Combine(_root, "TKCSYS");
            _ordinstDir = Path.Combine(_root, "order");
            Directory.CreateDirectory(_data);
            Directory.CreateDirectory(_ordinstDir);
            // The ordinst text X00123 written next pairs with this JIMUSYOCODE. The mismatch test
            // overwrites ordinst with X99999 to get InvalidJimusyoCodeError.
            File.WriteAllText(Path.Combine(_data, "tkcusr2.inf"), "[USER]\r\nJIMUSYOCODE=123\r\n", Sjis);
            File.WriteAllText(Path.Combine(_ordinstDir, "ordinst"), "X00123", Sjis);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SystemDrive", _oldSystemDrive);
            Directory.Delete(_root, true);
        }

        private void WriteClient3(string text)
        {
            File.WriteAllText(Path.Combine(_data, "CLIENT3.INF"), text, Sjis);
        }

        /// <summary>
        /// Three clients with different product sets. KYUYO is held by 001 and 002, and ZAIMU by
        /// 002 and 003. Tests filtering by KYUYO therefore expect 001 and 002, and the ZAIMU
        /// listing expects 002 and 003.
        /// </summary>
        private const string OrderLayout =
            "[INF]\r\nLAYOUT=ORDER\r\n" +
            "[CLIENT_001]\r\nKANYOCODE=001\r\nKANYONAME=一番商事\r\nPRODUCTS=KYUYO\r\n" +
            "[CLIENT_002]\r\nKANYOCODE=002\r\nKANYONAME=二番工業\r\nPRODUCTS=ZAIMU,KYUYO\r\n" +
            "[CLIENT_003]\r\nKANYOCODE=003\r\nKANYONAME=三番物産\r\nPRODUCTS=ZAIMU\r\n";

        /// <summary>
        /// The fourth Execute argument is always "" here. When checkFile is omitted, it defaults to
        /// a temp path that no test here creates.
        /// </summary>
        private static CompleteSelEntryKanyoEventArgs Run(Control parent, ACClientInfType type, string[] products, string ordinstDir, string checkFile = null)
        {
            CompleteSelEntryKanyoEventArgs done = null;
            // The selector is disposed only after the wait, so the event must arrive inside the
            // loop to be seen.
            using (var sel = new ACSelEntryKanyo())
            {
                sel.CompleteSelEntryKanyo += (s, e) => done = e;
                sel.Execute(parent, type, products, "", checkFile ?? Path.Combine(Path.GetTempPath(), "no-check-file"), ordinstDir);
                // Up to 400 rounds of DoEvents and a 10 ms sleep, about four seconds. If the event
                // never fires, null is returned, and callers fail on Assert.NotNull or on
                // dereferencing it.
                for (int i = 0; i < 400 && done == null; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
            return done;
        }

        [Fact]
        public void OrderLayout_PickingFromTheListRegistersTheChosenClient()
        {
            WriteClient3(OrderLayout);
            using (Form parent = new Form())
            {
                parent.Show();
                string[] listed = null;
                string typedName = null, pickedName = null;
                // The outer Run waits for the input form. Inside its callback, a nested Run opens
                // the list form and drives it, and the outer result is the completed event
                // arguments.
                CompleteSelEntryKanyoEventArgs done = ModalDriver.Run(
                    () => Run(parent, ACClientInfType.New, new[] { "KYUYO" }, _ordinstDir), "ACSelEntryKanyoInputForm", input =>
                    {
                        Control code = input.Controls.Find("kanyoCodeTextBox", true).Single();
                        Control name = input.Controls.Find("kanyoNameTextBox", true).Single();
                        // The code is typed as "1" and validated without moving focus. The test
                        // expects the name box to show client 001's name, so "1" must be matched
                        // to code 001.
                        code.Text = "1";
                        input.ValidateChildren();
                        typedName = name.Text;
                        // Clicking the list button blocks until the list form closes. The lambda
                        // returns 0 only because Run needs a result type.
                        ModalDriver.Run(() =>
                        {
                            ((Button)input.Controls.Find("showListButton", true).Single()).PerformClick();
                            return 0;
                        }, "ACSelEntryKanyoSelForm", list =>
                        {
                            ListView view = ModalDriver.All<ListView>(list).Single();
                            // SubItems[1] holds the name column. Client 003 lacks KYUYO, so only
                            // two rows are expected.
                            listed = view.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                            // Index 1 is the second listed client, 002, whose name the name box
                            // should then show.
                            view.Items[1].Selected = true;
                            ModalDriver.All<Button>(list).Single(b => b.Text == "OK").PerformClick();
                        });
                        pickedName = name.Text;
                        ((Button)input.Controls.Find("okButton", true).Single()).PerformClick();
                    });

                Assert.Equal("一番商事", typedName);
                Assert.Equal(new[] { "一番商事", "二番工業" }, listed);
                Assert.Equal("二番工業", pickedName);
                Assert.NotNull(done);
                Assert.Null(done.Error);
                Assert.False(done.IsCanceled);
                Assert.Equal("002", done.ClientInf.KanyoCode);
                // Client 002 also holds ZAIMU, which the typed code's client lacks. This shows the
                // whole chosen record came back, not only its name.
                Assert.True(done.ClientInf.HasProduct("ZAIMU"));
            }
        }

        [Fact]
        public void NewLayout_SingleClientWithTheProductIsTakenWithoutAsking()
        {
            WriteClient3("[INF]\r\nLAYOUT=NEW\r\n[CLIENT]\r\nKANYOCODE=012\r\nKANYONAME=単独商会\r\nPRODUCTS=ZAIMU\r\n");
            using (Form parent = new Form())
            {
                CompleteSelEntryKanyoEventArgs done = Run(parent, ACClientInfType.New, new[] { "ZAIMU" }, "");
                Assert.Equal("単独商会", done.ClientInf.KanyoName);

                // Same file, but the product is not held. The expected outcome is no client and no
                // error, not a failure.
                done = Run(parent, ACClientInfType.New, new[] { "KYUYO" }, "");
                Assert.Null(done.ClientInf);
                Assert.Null(done.Error);
            }
        }

        [Fact]
        public void NewAndOld_WithOnlyTheOldFile_TakesItsClient()
        {
            // Only the old-format CLIENT2.INF exists, and it has no PRODUCTS entry. The check file
            // is created so that it exists when NewAndOld runs.
            File.WriteAllText(Path.Combine(_data, "CLIENT2.INF"), "[CLIENT]\r\nKANYOCODE=007\r\nKANYONAME=旧式商店\r\n", Sjis);
            string checkFile = Path.Combine(_root, "check");
            File.WriteAllText(checkFile, "");
            using (Form parent = new Form())
            {
                Assert.Equal("旧式商店", Run(parent, ACClientInfType.NewAndOld, new[] { "ZAIMU" }, "", checkFile).ClientInf.KanyoName);
            }
        }

        [Fact]
        public void OrderLayout_OfficeCodeMismatch_IsReportedAsTheError()
        {
            WriteClient3(OrderLayout);
            File.WriteAllText(Path.Combine(_ordinstDir, "ordinst"), "X99999", Sjis);
            using (Form parent = new Form())
            {
                CompleteSelEntryKanyoEventArgs done = Run(parent, ACClientInfType.New, new[] { "KYUYO" }, _ordinstDir);
                // IsType both asserts the exception type and returns it cast, so ErrorType can be
                // read.
                var error = Assert.IsType<ACClientInfException>(done.Error);
                Assert.Equal(ACClientInfErrorType.InvalidJimusyoCodeError, error.ErrorType);
                Assert.Null(done.ClientInf);
            }
        }

        [Fact]
        public void GetKanyoCodeList_ListsTheClientsWithTheProducts()
        {
            WriteClient3(OrderLayout);
            var list = ACSelEntryKanyo.GetKanyoCodeList(ACClientInfType.New, new[] { "ZAIMU" }, "", "", _ordinstDir, null);
            // 001 is excluded for lacking ZAIMU. The keys are expected in code order.
            Assert.Equal(new[] { "002", "003" }, list.Keys.ToArray());
            Assert.Equal("三番物産", list["003"]);
        }
    }
}

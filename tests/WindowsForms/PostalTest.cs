/*
 * xUnit tests cover postal-code lookup: SSInputYubinNo filling a linked address box, its search
 * dialog searched by address and by business name, and the static SSYubin queries. Dialog tests
 * register a callback with Host.OnDialog that fills in and clicks the dialog's named controls.
 * They then click the control's search button while that registration is active.
 */
using System.Reflection;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Util;
using SELROTEC.ACLibrary.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.WindowsForms
{
    public class PostalTest
    {
        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches nested controls by name and casts the first match; an absent name throws an
            // index error.
            return (T)root.Controls.Find(name, true)[0];
        }

        private static Button SearchButton(SSInputYubinNo yubin)
        {
            // Looks only at direct children and returns the first Button, or null if there is
            // none.
            foreach (Control c in yubin.Controls)
                if (c is Button) return (Button)c;
            return null;
        }

        [Fact]
        public void InputYubinNo_LookupFillsTheAddressBox()
        {
            SSInputYubinNo yubin = new SSInputYubinNo();
            TextBox address = new TextBox { Width = 300 };
            yubin.OutPutControl1 = address;
            using (Form f = Host.Show(yubin, address))
            {
                // Focus moves into the code box and then out to the address box, after which the
                // code reads hyphenated and the address is filled.
                yubin.YubinNoTextBox.Focus();
                Host.Pump();
                yubin.YubinNoTextBox.Text = "1000014";
                address.Focus();
                Host.Pump();
                Assert.Equal("100-0014", yubin.YubinNo);
                Assert.Equal("東京都千代田区永田町", address.Text);
            }
        }

        [Fact]
        public void SearchDialog_FindsByAddressAndByBusinessName()
        {
            SSInputYubinNo yubin = new SSInputYubinNo();
            // The search button is shown only through the internal ShowSearchButton.
            typeof(SSInputYubinNo).GetProperty("ShowSearchButton", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(yubin, true);
            TextBox address = new TextBox { Width = 300 };
            yubin.OutPutControl1 = address;
            // Host.Closed is emptied before the dialogs run and must still be empty after both
            // searches.
            Host.Closed.Clear();
            using (Form f = Host.Show(yubin, address))
            {
                using (Host.OnDialog("InternalYubinDialog", dlg =>
                {
                    Find<TextBox>(dlg, "tbxSearch").Text = "渋谷区渋谷";
                    Find<Button>(dlg, "btnSearch").PerformClick();
                    Find<Button>(dlg, "btnOK").PerformClick();
                }))
                    SearchButton(yubin).PerformClick();
                Assert.Equal("150-0002", yubin.YubinNo);
                Assert.Equal("東京都渋谷区渋谷", address.Text);
                address.Text = "";

                using (Host.OnDialog("InternalYubinDialog", dlg =>
                {
                    // With the business option checked, the same search box looks for business
                    // names.
                    Find<RadioButton>(dlg, "radioJigyosyo").Checked = true;
                    Find<TextBox>(dlg, "tbxSearch").Text = "宮内";
                    Find<Button>(dlg, "btnSearch").PerformClick();
                    Find<Button>(dlg, "btnOK").PerformClick();
                }))
                    SearchButton(yubin).PerformClick();
                Assert.Equal("100-8111", yubin.YubinNo);
                Assert.Equal("東京都千代田区千代田１－１", address.Text);
                Assert.Empty(Host.Closed);
            }
        }

        [Fact]
        public void Yubin_LooksUpByCodeAddressAndBusinessName()
        {
            // GetAddress accepts full-width digits and dash, while a three-digit fragment finds
            // nothing.
            Assert.Equal("永田町", SSYubin.GetAddress("１００－００１４")[0].TownNames[0]);
            Assert.Empty(SSYubin.GetAddress("100"));
            // Address text matches with or without the prefecture and with trailing block numbers,
            // but a bare town name finds nothing.
            Assert.Single(SSYubin.FindByAddressText("東京都新宿区新宿"));
            Assert.Single(SSYubin.FindByAddressText("新宿区新宿３丁目１番"));
            Assert.Empty(SSYubin.FindByAddressText("永田町"));
            // The non-public n-gram search is reached by reflection; 宮内庁 finds a business entry
            // while the reversed 内宮 finds none.
            MethodInfo ngram = typeof(SSYubin).GetMethod("FindByJigyosyoNameNGram", BindingFlags.Static | BindingFlags.NonPublic);
            SSAddressInfo[] found = (SSAddressInfo[])ngram.Invoke(null, new object[] { "宮内庁" });
            Assert.True(found[0].IsJigyosyo);
            Assert.Empty((SSAddressInfo[])ngram.Invoke(null, new object[] { "内宮" }));
        }
    }
}

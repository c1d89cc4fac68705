/*
 * Tests ACInputFusen: Execute opens its modal form, and each test works on that form's single text
 * box and its buttons, found by caption, while ModalDriver holds the form open. The asserts check
 * which FusenResult each button gives, when Text is replaced, and how often TextChanged and
 * EnabledDeleteButtonChaged are raised.
 */
using System.Linq;
using System.Windows.Forms;
using SELROTEC.ACSystem.ACCommon.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.ACWindowsForms
{
    public class ACInputFusenTest
    {
        /// <summary>
        /// Execute is passed null, and the form is found by its type name, ACInputFusenForm.
        /// </summary>
        private static FusenResult Run(ACInputFusen fusen, System.Action<Form> act)
        {
            return ModalDriver.Run(() => fusen.Execute(null), "ACInputFusenForm", act);
        }

        /// <summary>
        /// Buttons are matched by their exact caption, so the full-width ＯＫ and half-width ｷｬﾝｾﾙ
        /// must be written exactly as shown.
        /// </summary>
        private static Button ButtonOf(Form f, string text)
        {
            return ModalDriver.All<ACButton>(f).Single(b => b.Text == text);
        }

        [Fact]
        public void Execute_EditAndOk_TakesTheNewTextAndRaisesTextChanged()
        {
            using (var fusen = new ACInputFusen { Text = "前回のメモ" })
            {
                int changed = 0;
                fusen.TextChanged += (s, e) => changed++;
                string shown = null;
                FusenResult result = Run(fusen, f =>
                {
                    TextBox box = ModalDriver.All<ACTextBox>(f).Single();
                    // The box opens with the current Text, and OK copies the edited text back and
                    // raises TextChanged once.
                    shown = box.Text;
                    box.Text = "今回のメモ";
                    ButtonOf(f, "ＯＫ").PerformClick();
                });
                Assert.Equal(FusenResult.OK, result);
                Assert.Equal("前回のメモ", shown);
                Assert.Equal("今回のメモ", fusen.Text);
                Assert.Equal(1, changed);
            }
        }

        [Fact]
        public void Execute_TypedKeysShowInTheBoxAndOkTakesThem()
        {
            using (var fusen = new ACInputFusen())
            {
                string shown = null;
                FusenResult result = Run(fusen, f =>
                {
                    TextBox box = ModalDriver.All<ACTextBox>(f).Single();
                    // Typed keys reach the box, and OK takes them as the new Text.
                    ModalDriver.Type(box, "abc");
                    shown = box.Text;
                    ButtonOf(f, "ＯＫ").PerformClick();
                });
                Assert.Equal(FusenResult.OK, result);
                Assert.Equal("abc", shown);
                Assert.Equal("abc", fusen.Text);
            }
        }

        [Fact]
        public void Delete_ClearsTheText_CancelKeepsIt()
        {
            using (var fusen = new ACInputFusen { Text = "メモ" })
            {
                int changed = 0;
                fusen.TextChanged += (s, e) => changed++;
                FusenResult cancel = Run(fusen, f =>
                {
                    ModalDriver.All<ACTextBox>(f).Single().Text = "書きかけ";
                    // Cancel discards the edit: Text keeps its old value and TextChanged is not
                    // raised.
                    ButtonOf(f, "ｷｬﾝｾﾙ").PerformClick();
                });
                Assert.Equal(FusenResult.Cancel, cancel);
                Assert.Equal("メモ", fusen.Text);
                Assert.Equal(0, changed);

                // The delete button returns Abort, empties Text and raises TextChanged, bringing
                // the count to 1.
                FusenResult delete = Run(fusen, f => ButtonOf(f, "削除").PerformClick());
                Assert.Equal(FusenResult.Abort, delete);
                Assert.Equal("", fusen.Text);
                Assert.Equal(1, changed);
            }
        }

        [Fact]
        public void EnabledDeleteButton_DisablesTheDeleteButtonAndRaisesItsEvent()
        {
            using (var fusen = new ACInputFusen())
            {
                int changed = 0;
                fusen.EnabledDeleteButtonChaged += (s, e) => changed++;
                // Setting the property before Execute raises its change event once and makes the
                // form open with the delete button disabled.
                fusen.EnabledDeleteButton = false;
                bool enabled = true;
                Run(fusen, f =>
                {
                    enabled = ButtonOf(f, "削除").Enabled;
                    ButtonOf(f, "ｷｬﾝｾﾙ").PerformClick();
                });
                Assert.False(enabled);
                Assert.Equal(1, changed);
            }
        }
    }
}

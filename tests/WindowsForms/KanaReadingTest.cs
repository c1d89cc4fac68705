/*
 * One xUnit test checks that SSKanaReading copies characters typed into a plain TextBox to its
 * output SSTextBox and reports what does not fit through Converted. Characters are injected as
 * WM_CHAR messages through Mono's static NativeWindow dispatcher, found by reflection, so every
 * window on the input handle sees them.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SELROTEC.ACLibrary.Windows.Forms;
using Xunit;

namespace SELROTEC.Tests.WindowsForms
{
    public class KanaReadingTest
    {
        [Fact]
        public void KanaReading_CopiesDirectlyTypedCharactersToTheOutput()
        {
            TextBox input = new TextBox();
            // MaxLength 3 lets only abc fit in the output, and the test expects the leftover d to
            // arrive through Converted.
            SSTextBox output = new SSTextBox { MaxLength = 3 };
            string converted = null;
            using (SSKanaReading reading = new SSKanaReading())
            using (Form f = Host.Show(input, output))
            {
                reading.InputControl = input;
                reading.OutPutControl = output;
                reading.Converted += delegate (object s, KanaConvertedEventArgs e) { converted = e.KanaString; };
                // Mono hands each window message to every NativeWindow of the handle through this dispatcher.
                MethodInfo dispatch = null;
                foreach (MethodInfo mi in typeof(NativeWindow).GetMethods(BindingFlags.Static | BindingFlags.NonPublic))
                    if (mi.Name == "WndProc" && mi.GetParameters().Length == 4) dispatch = mi;
                Type msg = dispatch.GetParameters()[1].ParameterType;
                foreach (char c in "abcd")
                    dispatch.Invoke(null, new object[] { input.Handle, Enum.ToObject(msg, 0x0102), (IntPtr)c, IntPtr.Zero });
                Host.Pump();
                Assert.Equal("abcd", input.Text);
                Assert.Equal("abc", output.Text);
                Assert.Equal("d", converted);
            }
        }
    }
}

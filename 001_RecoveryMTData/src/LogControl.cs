/*
 * Appends lines to errorlog.log in the executable's folder, encoded as Shift-JIS.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace RecoveryMTData
{
  public class LogControl
  {
    public static void WriteLog(string message)
    {
      File.AppendAllText(Path.Combine(Application.StartupPath, "errorlog.log"),
        message + Environment.NewLine, Encoding.GetEncoding("shift-jis"));
    }

    public static void WriteLog(string programID, string aoCode, string clientCode, string message)
    {
      // The three codes are joined with no separator between them, then a tab, then the message.
      string outStr = programID + aoCode + clientCode + "\t" + message; 
      File.AppendAllText(Path.Combine(Application.StartupPath, "errorlog.log"),
        outStr + Environment.NewLine, Encoding.GetEncoding("shift-jis"));
    }
   
  }
}

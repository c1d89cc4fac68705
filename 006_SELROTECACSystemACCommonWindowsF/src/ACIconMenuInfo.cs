/*
 * Describes one icon menu entry by path and title and produces its icon on demand. IconImage calls
 * GetIconImage on every read, so each read returns a new bitmap, or null, that the caller owns.
 * Files get their associated icon, folders get a large shell icon, and any other path yields null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using SELROTEC.ACLibrary.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    public class ACIconMenuInfo : ICloneable {
        public ACIconMenuInfo() {
        }

        [DefaultValue("")]
        public string FilePath {
            get;
            set;
        }

        [DefaultValue("")]
        public string Title {
            get;
            set;
        }

        [Browsable(false)]
        public Image IconImage {
            get {
                return GetIconImage(FilePath);
            }
        }

        public static Image GetIconImage(string filePath) {
            Image image = null;
            if (File.Exists(filePath)) {

                // Icon.ExtractAssociatedIcon rejects UNC paths, so the icon is taken from an empty
                // file with the same name in the temp folder. The extension then decides the icon.
                // That file is created only if absent, and it is deleted afterwards with any
                // failure ignored.
                var iconUri = new Uri(filePath);
                if (iconUri.IsUnc) {
                    string program = Path.GetTempPath() + Path.GetFileName(filePath);
                    if (!File.Exists(program)) {
                        using (new StreamWriter(program)) {
                            // 空のファイルを生成して閉じます
                        }
                    }
                    image = System.Drawing.Icon.ExtractAssociatedIcon(program).ToBitmap();

                    try {
                        File.Delete(program);
                    } catch {
                    }

                } else {
                    image = System.Drawing.Icon.ExtractAssociatedIcon(filePath).ToBitmap();
                }


            } else if (Directory.Exists(filePath)) {
                UnsafeNativeMethods.SHFILEINFO shinfo = new UnsafeNativeMethods.SHFILEINFO();
                // The shell is asked for the folder's large icon, and the returned handle is
                // converted to a bitmap.
                UnsafeNativeMethods.SHGetFileInfo(filePath, 0x09, ref shinfo, (uint)System.Runtime.InteropServices.Marshal.SizeOf(shinfo),
                    UnsafeNativeMethods.SHGFI_ICON | UnsafeNativeMethods.SHGFI_LARGEICON);
                image = System.Drawing.Icon.FromHandle(shinfo.hIcon).ToBitmap();
            }

            return image;
        }

        /// <summary>
        /// Copies only the two strings, so the clone and the original can be edited independently.
        /// </summary>
        public object Clone() {
            return new ACIconMenuInfo() { FilePath = this.FilePath, Title = this.Title };
        }
    }
}

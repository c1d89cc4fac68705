/*
 * Right-aligned byte copy between two arrays that may differ in length.
 */
namespace SELROTEC.ACSystem.ACCommon.LegacyUtil.Backbone.Cobol
{
    internal static class MemUtils
    {
        #region MemUtils

        /// <summary>
        /// 自リトルエンディアン時あわせ  インストアが R→L
        /// </summary>
        /// <param name="dst">コピー先byte配列</param>
        /// <param name="src">コピー元byte配列</param>
        internal static void CopyByteArray(byte[] dst, byte[] src)
        {
            int srcCounter = src.Length - 1;
            int dstCounter = dst.Length - 1;

            // Both indexes run backward and stop when either array is exhausted. src 0x01 0x02
            // copied into a 4-byte dst fills dst[2] and dst[3], and a longer src loses its first
            // bytes.
            while (true)
            {
                if ((srcCounter < 0) | (dstCounter < 0))
                    break;

                dst[dstCounter] = src[srcCounter];

                srcCounter--;
                dstCounter--;
            }

        }
        #endregion
    }
}

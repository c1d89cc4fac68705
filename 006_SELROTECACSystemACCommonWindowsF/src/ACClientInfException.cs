using System;

namespace SELROTEC.ACSystem.ACCommon.Util
{
    /// <summary>
    /// 関与先情報の処理で発生した例外です。
    /// </summary>
    public class ACClientInfException : Exception
    {
        /// <summary>
        /// メッセージとエラーの種類を指定して作成します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="errorType">エラーの種類</param>
        public ACClientInfException(string message, ACClientInfErrorType errorType)
            : base(message)
        {
            this.ErrorType = errorType;
        }

        /// <summary>
        /// エラーの種類を取得します。
        /// </summary>
        public ACClientInfErrorType ErrorType { get; private set; }
    }
}

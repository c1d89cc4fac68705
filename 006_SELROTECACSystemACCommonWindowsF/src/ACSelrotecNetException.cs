using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms  {
    /// <summary>
    /// SELROTEC.Net.MessageDispatcherで使用する例外クラスです。
    /// </summary>
    [Serializable]
    public class ACSelrotecNetException : Exception {

        /// <summary>
        /// ACSelrotecNetException クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ACSelrotecNetException()
            : this(string.Empty) {
            // ErrorCode starts at zero unless the (int, string) constructor sets it.
            ErrorCode = 0;
        }

        /// <summary>
        /// 指定したメッセージを使用して、ACSelrotecNetException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外の原因を説明するメッセージ。</param>
        public ACSelrotecNetException(string message)
            : base(message) {
            // Zero means no error code was given.
            ErrorCode = 0;
        }

        /// <summary>
        /// 指定したメッセージと内部例外を使用して、ACSelrotecNetException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外の原因を説明するメッセージ。</param>
        /// <param name="innerException">現在の例外の原因となった例外。</param>
        public ACSelrotecNetException(string message, Exception innerException)
            : base(message, innerException) {
            // Zero means no error code was given, even when an inner exception is wrapped.
            ErrorCode = 0;
        }

        /// <summary>
        /// 指定したシリアル化情報とストリーミング コンテキストを使用して、ACSelrotecNetException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="info">スローされている例外に関する、シリアル化されたオブジェクト データを保持する SerializationInfo。</param>
        /// <param name="context">転送元または転送先についてのコンテキスト情報を含んでいる StreamingContext。</param>
        protected ACSelrotecNetException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            ErrorCode = info.GetInt32("ErrorCode");
        }

        /// <summary>
        /// 指定したエラーコードとメッセージを使用して、ACSelrotecNetException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="errorCode">エラーコード。</param>
        /// <param name="message">例外の原因を説明するメッセージ。</param>
        public ACSelrotecNetException(int errorCode, string message)
            : this(message) {
            // The message constructor runs first and sets zero, so this assignment must come after
            // it to take effect.
            ErrorCode = errorCode;
        }

        /// <summary>
        /// エラーコードを取得または設定します。
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// System.Runtime.Serialization.SerializationInfo を使用して、シリアル化に必要なデータでオブジェクトを設定します。
        /// </summary>
        /// <param name="info">スローされている例外に関する、シリアル化されたオブジェクト データを保持する SerializationInfo。</param>
        /// <param name="context">転送元または転送先についてのコンテキスト情報を含んでいる StreamingContext。</param>
        /// <exception cref="System.ArgumentException"> info が null です。</exception>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Checked before anything is written into info.
            if (info == null) {
                throw new ArgumentException("info");
            }

            // ErrorCode is stored under the key "ErrorCode" before the base data.
            info.AddValue("ErrorCode", ErrorCode);
            base.GetObjectData(info, context);
        }
    }

}

/*
 * Defines an exception that carries an internal DdsExceptionContext next to the usual message and
 * inner exception. Public constructors leave that context null, while the internal ones set it.
 * GetObjectData writes the context under the key "ExceptionContext", and the protected
 * serialization constructor reads it back under the same key, so the two keys must change
 * together.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception
{
    /// <summary>
    /// <para>このクラスは、RENLAREX DDSの内部エラー(Error Code != DDS_RETCODE_OK)が発生した時に送出されます。</para>
    /// <para>開発結果の製品では、開発時に発生した全てのDDS起因の<see cref="BusNetworkException"/>は、製品内で適切な挙動に対応する様、
    /// catch処理を捕捉するか、catch処理を捕捉可能な場所までpublicなAPI境界を移動しなければなりません。
    /// なぜならば、製品では搬送やDB等、上流の挙動に依存するため、単体で全ての問題を解決出来ないからです。
    /// また、例え注入された、またはコンストラクタで与えられたDDS Participantに依存していても、Participantの依存を解決する事が、
    /// 必ずしもDDSの問題を解消する訳でもありません。
    /// 本クラスは、DDSが起因により発生し、他の製品内の機能で対応出来ない、特異的な問題が発生している場合にのみ送出されます。</para>
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Serializable]
    public class BusNetworkException : System.Exception
    {
        /// <summary>
        /// Set only by the internal constructors or by deserialization, so it is null for
        /// exceptions built through the public constructors.
        /// </summary>
        internal DdsExceptionContext context { get; }

        public BusNetworkException()
        {
        }

        public BusNetworkException(string message)
            : base(message)
        {
        }

        public BusNetworkException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        protected BusNetworkException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            Guard.ArgumentNotNull(info, "info");

            // GetValue throws SerializationException if the "ExceptionContext" entry is missing,
            // so data produced without GetObjectData's AddValue cannot be read back.
            this.context = (DdsExceptionContext)info.GetValue("ExceptionContext", typeof(DdsExceptionContext));
        }

        /// <summary>
        /// Only the context is set here, so Message stays the base Exception default.
        /// </summary>
        internal BusNetworkException(DdsExceptionContext context)
        {
            this.context = context;
        }

        internal BusNetworkException(DdsExceptionContext context, string message)
            : base(message)
        {
            this.context = context;
        }

        internal BusNetworkException(DdsExceptionContext context, string message, System.Exception innerException)
            : base(message, innerException)
        {
            this.context = context;
        }

        /// <summary>
        /// シリアライズします。
        /// ベース型で定義される <see cref="G:System.Exception.Message"/>プロパティは、 このオーバーライド内で適切なシリアル化コードを呼び出します。
        /// </summary>
        /// <param name="info">オブジェクトのデータをシリアライズするために必要なすべてのデータが入っている SerializationInfo。</param>
        /// <param name="context">SerializationInfo に関連付けられているコンテキスト情報が入っている StreamingContext。</param>
        /// <exception cref="ArgumentNullException"><c>info</c> is null.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {

            Guard.ArgumentNotNull(info, nameof(info));
            // this.context is the property, because the parameter named context is the
            // StreamingContext; a null property is stored as null.
            info.AddValue("ExceptionContext", this.context);

            base.GetObjectData(info, context); // 次のシリアライザーがExceptionのシリアライズする様に依頼する
        }
    }
}

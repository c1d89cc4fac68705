/*
 * Connects .NET handlers to the browser's DWebBrowserEvents2 connection point by giving each
 * subscribed handler its own sink object. Adding a handler looks up the connection point on first
 * use, advises a new sink and stores the handler in it. Removing a handler finds the sink that
 * holds it and unadvises that sink. The sink list and the connection point are shared state
 * guarded by lock(this), and the connection point is released when the last sink goes or on
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    /// <summary>
    /// Internet Explorer の接続ポイントに <see cref="DWebBrowserEvents2_SinkHelper"/> を接続して、
    /// <see cref="DWebBrowserEvents2_Event"/> のイベントを中継します。
    /// ランタイムが COM オブジェクトごとに作成します。
    /// </summary>
    internal sealed class DWebBrowserEvents2_EventProvider : DWebBrowserEvents2_Event, IDisposable
    {
        /// <summary>
        /// Cast once in the constructor, so a COM object without IConnectionPointContainer makes
        /// construction throw InvalidCastException.
        /// </summary>
        private readonly IConnectionPointContainer _connectionPointContainer;
        /// <summary>
        /// Null until the first Advise and again after the last Unadvise, so it is set only while
        /// sinks are connected.
        /// </summary>
        private IConnectionPoint _connectionPoint;
        private readonly List<DWebBrowserEvents2_SinkHelper> _sinkHelpers = new List<DWebBrowserEvents2_SinkHelper>();

        /// <summary>
        /// イベントの発生元となる COM オブジェクトを指定して作成します。
        /// </summary>
        /// <param name="pointContainer">IConnectionPointContainer を実装する COM オブジェクト</param>
        public DWebBrowserEvents2_EventProvider(object pointContainer)
        {
            _connectionPointContainer = (IConnectionPointContainer)pointContainer;
        }

        public event DWebBrowserEvents2_OnQuitEventHandler OnQuit
        {
            add
            {
                lock (this)
                {
                    // Every add advises a separate sink, so adding the same handler twice makes
                    // two connections and each remove undoes only one of them.
                    Advise().m_OnQuitDelegate = value;
                }
            }
            remove
            {
                lock (this)
                {
                    // Find returns null when no sink holds this handler, and Unadvise ignores
                    // null, so removing an unknown handler does nothing.
                    Unadvise(_sinkHelpers.Find(sink => sink.m_OnQuitDelegate != null && sink.m_OnQuitDelegate.Equals(value)));
                }
            }
        }

        public event DWebBrowserEvents2_NewProcessEventHandler NewProcess
        {
            add
            {
                lock (this)
                {
                    Advise().m_NewProcessDelegate = value;
                }
            }
            remove
            {
                lock (this)
                {
                    Unadvise(_sinkHelpers.Find(sink => sink.m_NewProcessDelegate != null && sink.m_NewProcessDelegate.Equals(value)));
                }
            }
        }

        /// <summary>
        /// 新しいシンクを接続ポイントに接続します。
        /// </summary>
        private DWebBrowserEvents2_SinkHelper Advise()
        {
            if (_connectionPoint == null)
            {
                Guid iid = typeof(DWebBrowserEvents2).GUID;
                _connectionPointContainer.FindConnectionPoint(ref iid, out _connectionPoint);
            }

            var sink = new DWebBrowserEvents2_SinkHelper();
            int cookie;
            // The cookie identifies this sink to the connection point and is the only key Unadvise
            // accepts later.
            _connectionPoint.Advise(sink, out cookie);
            sink.m_dwCookie = cookie;
            _sinkHelpers.Add(sink);
            return sink;
        }

        /// <summary>
        /// シンクの接続を解除し、最後のシンクであれば接続ポイントを解放します。
        /// </summary>
        private void Unadvise(DWebBrowserEvents2_SinkHelper sink)
        {
            if (sink == null)
            {
                return;
            }

            _connectionPoint.Unadvise(sink.m_dwCookie);
            _sinkHelpers.Remove(sink);
            // The connection point is dropped together with the last sink, and the next add looks
            // it up again.
            if (_sinkHelpers.Count == 0)
            {
                Marshal.ReleaseComObject(_connectionPoint);
                _connectionPoint = null;
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                foreach (var sink in _sinkHelpers)
                {
                    _connectionPoint.Unadvise(sink.m_dwCookie);
                }
                _sinkHelpers.Clear();
                if (_connectionPoint != null)
                {
                    Marshal.ReleaseComObject(_connectionPoint);
                    _connectionPoint = null;
                }
            }
            GC.SuppressFinalize(this);
        }
    }
}

/*
 * Wraps an object so that a using block runs an optional cleanup action on it. If the object is a
 * COM object, it is then released fully with Marshal.FinalReleaseComObject. Dispose is implemented
 * explicitly, so it is reached through IDisposable, as using does.
 */
using System;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms {
    internal class ComRef<T> : IDisposable where T : class {
        private readonly Action<T> _deleter;
        private readonly T _instance;

        public T Instance {
            get { return _instance; }
        }

        public ComRef(T instance, Action<T> deleter) { // deleter
            _instance = instance;
            _deleter = deleter;
        }

        public ComRef(T instance) : this(instance, null) { // deleter
        }

        /// <summary>
        /// The finally makes the COM release happen even when the deleter throws. A null instance
        /// skips both steps.
        /// </summary>
        void IDisposable.Dispose() {
            try {
                if (_deleter != null && _instance != null) {
                    _deleter(_instance);
                }
            } finally {
                if (_instance != null && System.Runtime.InteropServices.Marshal.IsComObject(_instance)) {
                    System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_instance);
                }
            }
        }
    }
}

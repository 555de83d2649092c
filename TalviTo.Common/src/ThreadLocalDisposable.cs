/*
 * Gives each thread its own lazily created IDisposable value and disposes all created values when
 * the owner is disposed. The ThreadLocal factory wraps the caller's factory so each new value is
 * also recorded in a bag. Dispose walks that bag, because disposing a ThreadLocal does not dispose
 * its values. Errors from any step are joined into one message and thrown after all values have
 * been tried.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;

namespace TalviTo.Common
{
    public class ThreadLocalDisposable<T> : IDisposable where T : IDisposable
    {
        private static object _synch = new object();

        private ThreadLocal<T> _threadLocal;
        private bool _disposed;
        /// <summary>
        /// Holds every value made on any thread, so Dispose can reach values that ThreadLocal
        /// exposes only to their own thread.
        /// </summary>
        private ConcurrentBag<T> _values = new ConcurrentBag<T>();

        public ThreadLocalDisposable(Func<T> valueFactory)
        {
            _threadLocal = new ThreadLocal<T>(() =>
            {
                T value = valueFactory();
                _values.Add(value);
                return value;
            });
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call throws rather than returning quietly.
            if (_disposed)            
                throw new ObjectDisposedException("ThreadLocalDisposable is already disposed.");

            string disposeExc = string.Empty;

            if (disposing)
            {
                // Set before cleanup so Value and IsValid report disposed even if cleanup below
                // fails.
                _disposed = true;

                if (_threadLocal != null)
                {
                    try
                    {
                        lock (ThreadLocalDisposable<T>._synch)
                        {
                            _threadLocal.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        disposeExc = $"Exception disposing ThreadLocalDisposable thread local storage member instance: {ex.ToString()}";
                    }
                    finally
                    {
                        _threadLocal = null;
                    }
                }

                foreach (T value in _values)
                {
                    try
                    {
                        value.Dispose();
                    }
                    catch( Exception ex)
                    {
                        if (!string.IsNullOrEmpty(disposeExc))
                            disposeExc += "\n";

                        disposeExc += $"Exception disposing ThreadLocalDisposable thread local storage value instance: {ex.ToString()}";
                    }
                }
            }

            // Thrown only after every value's Dispose was attempted, so one failure does not leave
            // the rest undisposed.
            if( !string.IsNullOrEmpty(disposeExc) )
                throw new ObjectDisposedException(disposeExc);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        public override string ToString()
        {
            return _threadLocal.ToString();
        }

        public bool IsValid => _threadLocal != null && !_disposed;

        /// <summary>
        /// After disposal this returns default and never runs the factory, so no new value is
        /// created.
        /// </summary>
        public T Value => (_disposed || _threadLocal == null) ? default(T) : _threadLocal.Value;
    }
}

/*
 * Keeps one object per type in a lock-guarded dictionary and hands it back on request.
 * TinyIoCContainer stores instances in a SafeDictionary keyed by the generic type argument. A
 * later Register for the same type replaces the earlier instance and disposes it if it implements
 * IDisposable. Resolve returns null for types never registered, and AssemblyExtensions lists an
 * assembly's types despite load failures.
 */
namespace TinyIoC
{
#pragma warning disable 1591

    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Linq;
    using System.Security.Permissions;

    #region SafeDictionary

    /// <summary>
    /// .NET 3.5 Compatible ThreadSafe dictionary using reader/writer locks.
    /// </summary>
    /// <typeparam name="TKey">Key</typeparam>
    /// <typeparam name="TValue">Value</typeparam>
    internal class SafeDictionary<TKey, TValue> : IDisposable
    {
        private readonly object _Padlock = new object();
        private readonly Dictionary<TKey, TValue> _Dictionary = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Write-only indexer: under the lock, an existing value for the key is disposed when it is
        /// IDisposable before the new value takes its place, while a new key is simply added.
        /// </summary>
        public TValue this[TKey key]
        {
            set
            {
                lock (_Padlock)
                {
                    TValue current;
                    if (_Dictionary.TryGetValue(key, out current))
                    {
                        (current as IDisposable)?.Dispose();
                    }

                    _Dictionary[key] = value;
                }
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_Padlock)
            {
                return _Dictionary.TryGetValue(key, out value);
            }
        }

        public bool Remove(TKey key)
        {
            lock (_Padlock)
            {
                return _Dictionary.Remove(key);
            }
        }

        public void Clear()
        {
            lock (_Padlock)
            {
                _Dictionary.Clear();
            }
        }

        public IEnumerable<TKey> Keys => _Dictionary.Keys;

        /// <summary>
        /// Disposes the items if they are disposable.
        /// </summary>
        public void Dispose()
        {
            lock (_Padlock)
            {
                // Disposes every stored value that implements IDisposable but leaves the entries
                // in the dictionary.
                foreach (var disposable in _Dictionary.Values.Where(item => item is IDisposable).Select(item => item as IDisposable))
                {
                    disposable?.Dispose();
                }
            }

            GC.SuppressFinalize(this);
        }
    }
    #endregion

    #region AssemblyExtensions
    static class AssemblyExtensions
    {
        /// <summary>
        /// Returns an empty array when the assembly cannot be read or enumerated, instead of
        /// throwing.
        /// </summary>
        public static Type[] SafeGetTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (System.IO.FileNotFoundException)
            {
                return new Type[] { };
            }
            catch (NotSupportedException)
            {
                return new Type[] { };
            }
            catch (ReflectionTypeLoadException rtle)
            {
                // The exception's Types array holds null for each type that failed to load, so
                // only the loaded ones are kept.
                return rtle.Types.Where(t => t != null).ToArray();
            }
        }
    }
    #endregion

    #region TinyIoCContainer
    public sealed class TinyIoCContainer
    {
        private readonly SafeDictionary<Type, object> _RegisteredTypes = new SafeDictionary<Type, object>();

        public static TinyIoCContainer Current { get; } = new TinyIoCContainer();

        public void Register<RegisterType>(RegisterType instance) where RegisterType : class
        {
            // The key is the generic argument, not the instance's runtime type: after
            // Register<IFoo>(foo), Resolve<IFoo>() finds it but Resolve<Foo>() does not.
            _RegisteredTypes[typeof(RegisterType)] = instance;
        }

        public ResolveType Resolve<ResolveType>() where ResolveType : class
        {
            object instance;
            // The lookup result is ignored, because a missing key leaves instance null and the
            // cast of null yields null.
            _RegisteredTypes.TryGetValue(typeof(ResolveType), out instance);
            return (ResolveType)instance;
        }
    }
    #endregion
}

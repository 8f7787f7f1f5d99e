/*
 * Keeps a per-thread, string-keyed store of arbitrary objects in a static dictionary indexed by
 * managed thread id. Every static accessor first resolves the calling thread's _context through
 * getContext, which creates that context on first use under a lock. The typed overloads use the
 * type's full name as the key, so SetValue<T>(value) and GetValue<T>() address the same entry.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace VALBETRO.XBRL
{
    public class ThreadLocalContext
    {
        public class _context
        {
            int m_id = -1;
            public Dictionary<string, object> m_values = new Dictionary<string, object>();
            public _context(int p_id)
            {
                m_id = p_id;
            }

            public int ThreadId { get { return m_id; } }

            /// <summary>
            /// A missing key returns default(T). A stored value of another type makes the cast
            /// throw InvalidCastException.
            /// </summary>
            public T GetValue<T>(String p_key)
            {
                if (m_values.ContainsKey(p_key))
                {
                    return (T)m_values[p_key];
                }
                else
                {
                    return default(T);
                }
            }

            public void SetValue<T>(String p_key, T p_value)
            {
                if (m_values.ContainsKey(p_key))
                {
                    m_values[p_key] = p_value;
                }
                else
                {
                    m_values.Add(p_key, p_value);
                }
            }

            public bool ContainsValue(String p_key)
            {
                return m_values.ContainsKey(p_key);
            }
        }

        static Dictionary<int, _context> gs_threadlocaldictionary = new Dictionary<int, _context>();

        /// <summary>
        /// The lock guards the shared thread-id dictionary while the entry is looked up or added.
        /// Each context returned is keyed to the calling thread's id.
        /// </summary>
        static _context getContext()
        {
            lock (gs_threadlocaldictionary)
            {
                int v_tid = Thread.CurrentThread.ManagedThreadId;
                if (gs_threadlocaldictionary.ContainsKey(v_tid))
                {
                    return gs_threadlocaldictionary[v_tid];
                }
                else
                {
                    _context v_context = new _context(v_tid);
                    gs_threadlocaldictionary.Add(v_tid, v_context);
                    return v_context;
                }
            }
        }

        public static T GetValue<T>(String p_key)
        {
            return getContext().GetValue<T>(p_key);
        }

        public static T GetValue<T>()
        {
            return getContext().GetValue<T>(typeof(T).FullName);
        }

        public static void SetValue<T>(String p_key, T p_value)
        {
            getContext().SetValue<T>(p_key, p_value);
        }
        public static void SetValue<T>(T p_value)
        {
            getContext().SetValue<T>(typeof(T).FullName, p_value);
        }

        public static bool ContainsValue(String p_key)
        {
            return getContext().ContainsValue(p_key);
        }

        public static bool ContainsValue<T>()
        {
            return getContext().ContainsValue(typeof(T).FullName);
        }
        /// <summary>
        /// A stored value equal to default(T), such as null, counts as absent. In that case a new T
        /// is built through its public parameterless constructor and stored under
        /// typeof(T).FullName, so T needs such a constructor.
        /// </summary>
        public static T GetOrCreateValue<T>()
        {
            T value = GetValue<T>();
            if (object.Equals(value, default(T)))
            {
                value = (T)typeof(T).GetConstructor(new Type[] { }).Invoke(new object[] { });
                SetValue<T>(value);
                return value;
            }
            return value;
        }
    }
}

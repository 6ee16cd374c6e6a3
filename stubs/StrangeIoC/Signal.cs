// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl): a listener event, add/remove, dispatch.
using System;

namespace strange.extensions.signal.impl
{
    public class Signal
    {
        public event Action Listener;
        public void Dispatch() => Listener?.Invoke();
    }

    public class Signal<T>
    {
        public event Action<T> Listener;
        public void AddListener(Action<T> callback) => Listener += callback;
        public void RemoveListener(Action<T> callback) => Listener -= callback;
        public void Dispatch(T type1) => Listener?.Invoke(type1);
    }

    public class Signal<T, U>
    {
        public event Action<T, U> Listener;
        public void Dispatch(T type1, U type2) => Listener?.Invoke(type1, type2);
    }

    public class Signal<T, U, V>
    {
        public event Action<T, U, V> Listener;
        public void Dispatch(T type1, U type2, V type3) => Listener?.Invoke(type1, type2, type3);
    }
}

// Namespaces the code imports but takes nothing from (a namespace reaches other assemblies only
// through a type in it).
namespace strange.extensions.context.api { static class NamespaceAnchor { } }
namespace strange.extensions.command.impl { static class NamespaceAnchor { } }

// Stand-in for UnityEngine.Events: UnityAction, and UnityEvent with the persistent calls a scene
// file wires (a target object, a method name, an optional object argument), which Instantiate
// copies onto the copied objects, and the listeners code adds at run time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object argument;
    }

    [Serializable]
    public class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> m_Calls = new List<PersistentCall>();

        /// <summary>Wires a call as the scene file would: target.methodName(), or with the argument.</summary>
        public void AddPersistentListener(Object target, string methodName, Object argument = null) =>
            m_Calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        protected void InvokePersistent()
        {
            foreach (var call in m_Calls.ToArray())
            {
                var method = call.target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                try
                {
                    method.Invoke(call.target, method.GetParameters().Length == 0 ? null : new object[] { call.argument });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            InvokePersistent();
            foreach (var l in listeners.ToArray()) l();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) => InvokePersistent();
    }
}

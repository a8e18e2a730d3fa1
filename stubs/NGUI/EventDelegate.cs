// Stand-in for NGUI's EventDelegate; NGUI itself is not rebuilt.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A method on a target found by name, private ones included, with one Parameter a method parameter.</summary>
public class EventDelegate
{
    public class Parameter
    {
        readonly Object obj;
        readonly string member;

        public Parameter(Object obj) { this.obj = obj; }
        /// <summary>Passes the object's member of that name, read when the delegate runs.</summary>
        public Parameter(Object obj, string member) { this.obj = obj; this.member = member; }

        public object value
        {
            get
            {
                if (member == null) return obj;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                PropertyInfo p = obj.GetType().GetProperty(member, flags);
                return p != null ? p.GetValue(obj) : obj.GetType().GetField(member, flags).GetValue(obj);
            }
        }
    }

    readonly MonoBehaviour target;
    readonly MethodInfo method;
    Parameter[] mParameters;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        method = Engine.Method(target.GetType(), methodName);
        mParameters = new Parameter[method.GetParameters().Length];
    }

    public Parameter[] parameters { get { return mParameters; } }

    /// <summary>
    /// Adds a copy holding the Parameter objects del holds now, so a delegate reused with a new
    /// parameters[0] keeps each button's own; nothing when the list has one for the same target and method.
    /// </summary>
    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        foreach (EventDelegate d in list)
            if (d.target == del.target && d.method == del.method) return;
        EventDelegate copy = (EventDelegate)del.MemberwiseClone();
        copy.mParameters = (Parameter[])del.mParameters.Clone();
        list.Add(copy);
    }

    /// <summary>Calls each delegate whose target is not destroyed; an inactive target still runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            if (d.target == null) continue;
            ParameterInfo[] ps = d.method.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                args[i] = d.mParameters[i] != null ? d.mParameters[i].value : null;
            d.method.Invoke(d.target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

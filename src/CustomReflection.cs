using UnityEngine;

using System;
using System.Reflection;

/// <summary>
/// A small class to simply the access of the reflection
/// </summary>
public class CustomReflection {

    /// <summary>
    /// Search to Class path «theClass» on all AppDomain. i.e: Test_Namespace.Namespace1.MyClass
    /// In case the class is founded return true and the type, otherwise return false and null
    /// </summary>      
    public static bool IsClassExist(string theClass, out Type type)
    {
        type = null;

        type = SearchClass(theClass);

        if (type == null)
        {
            return false;
        }

        return true;
    }

    public static bool IsClassExist(string theClass)
    {
        Type tp = SearchClass(theClass);

        if (tp == null)
        {
            return false;
        }

        return true;
    }

    public static Type SearchClass(string theClass)
    {
        Type tp = null;

        // The first assembly that defines the name wins, and later duplicates are never seen.
        foreach (Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
        {
            // Needs the namespace-qualified name, with '+' for nested types; unknown names give
            // null, not an exception.
            tp = ass.GetType(theClass);
            if (tp != null)
            {
                break;
            }
        }

        return tp;
    }

    /// <summary>
    /// Get a method by name from type, support the binding flags, the binder, and params type + modifiers
    /// </summary>      
    public static MethodInfo GetMethodLikeJesus(System.Type tp, string str, BindingFlags bf, Binder b, System.Type[] tps, ParameterModifier[] pms)
    {
        return tp.GetMethod(str, bf, b, tps, pms);
    }

    public static PropertyInfo GetPropertyLikeJesus(System.Type tp, string str)
    {
        // Finds public properties only; same-named indexers raise AmbiguousMatchException.
        return tp.GetProperty(str);
    }

    public static FieldInfo GetFieldLikeJesus(System.Type tp, string str)
    {
        // Finds public fields only, and returns null when none matches.
        return tp.GetField(str);
    }
}

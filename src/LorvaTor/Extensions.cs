using System;
using UnityEngine;
using UnityEngine.Events;

namespace LorvaTor
{
    /// <summary>
    /// Helpers for the scene tree and for callbacks that may be null. FindDeepChild searches depth
    /// first, going through each child's whole subtree before its next sibling, so the first match
    /// in that order wins. The generic form returns the found transform's component, or default
    /// when nothing matches. The InvokeSafe overloads call only when there is something to call.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// The descendant of that name at any depth; null when absent.
        /// </summary>
        public static Transform FindDeepChild(this Transform i_Parent, string i_Name)
        {
            for (int i = 0; i < i_Parent.childCount; i++)
            {
                Transform child = i_Parent.GetChild(i);
                // A child named i_Name is taken before its own subtree is searched; otherwise the
                // recursion returns the first match found below it, or null.
                Transform found = child.name == i_Name ? child : child.FindDeepChild(i_Name);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static T FindDeepChild<T>(this Transform i_Parent, string i_Name)
        {
            Transform child = i_Parent.FindDeepChild(i_Name);
            // A missing descendant gives default, which is null for component types, instead of
            // calling GetComponent on null.
            return child == null ? default : child.GetComponent<T>();
        }

        public static void InvokeSafe(this Action i_Action)
        {
            i_Action?.Invoke();
        }

        public static void InvokeSafe(this UnityEvent i_Event)
        {
            i_Event?.Invoke();
        }
    }
}

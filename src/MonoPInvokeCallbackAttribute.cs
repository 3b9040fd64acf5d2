/*
 * Attribute that takes a delegate type; its constructor ignores the argument.
 */
using System;

    public sealed class MonoPInvokeCallbackAttribute : System.Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

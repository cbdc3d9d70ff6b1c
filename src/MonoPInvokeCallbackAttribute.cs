/*
 * Defines a sealed attribute whose constructor takes a Type and keeps nothing, so applying it
 * marks a member by its presence alone.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

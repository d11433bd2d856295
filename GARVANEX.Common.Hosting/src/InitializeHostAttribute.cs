/*
 * Marks methods that InitializeHostStrategy looks up by attribute when the host is initialized.
 */
using System;

namespace GARVANEX.Common.Hosting
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class InitializeHostAttribute : Attribute
    {
    }
}

/*
 * Holds the assembly and file version strings as constants, so the assembly attributes below can
 * reference them at compile time.
 */
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion(AssemblyInfoHelper.AssemblyVersion)]
[assembly: AssemblyFileVersion(AssemblyInfoHelper.AssemblyFileVersion)]

internal class AssemblyInfoHelper
{
    internal const string AssemblyVersion = "4.0.0.0";
    internal const string AssemblyFileVersion = "7.0.9.0";
}

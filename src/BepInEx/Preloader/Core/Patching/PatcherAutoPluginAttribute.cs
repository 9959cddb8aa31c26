using System;
using System.Diagnostics;

namespace BepInEx.Preloader.Core.Patching
{
    /// <summary>
    /// <para>Generates a PatcherPluginInfo attribute from the assembly metadata attributes.</para>
    /// <para>The type on which the attribute is placed can be a type that is BaseUnityPlugin or a subclass of it.</para>
    /// <para>Guid is generated from AssemblyCompany and AssemblyProduct attributes as $"{company}.{product}".</para>
    /// <para>Name is taken from AssemblyProduct and Version is taken from AssemblyVersion. Both can also be set via the constructor.</para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    [Conditional("CodeGeneration")]
    internal sealed class PatcherAutoPluginAttribute : Attribute
    {
        /// <summary>
        /// The constructor is empty because a source generator reads the arguments from source.
        /// Conditional("CodeGeneration") keeps the attribute out of the compiled output unless that
        /// symbol is defined.
        /// </summary>
        public PatcherAutoPluginAttribute(string? id = null, string? name = null, string? version = null)
        {
        }
    }
}

using System;
using System.Diagnostics;

namespace BepInEx
{
    /// <summary>
    /// <para>Generates a BepInPlugin attribute from the assembly metadata attributes.</para>
    /// <para>The type on which the attribute is placed can be a type that is BaseUnityPlugin or a subclass of it.</para>
    /// <para>Guid is generated from AssemblyCompany and AssemblyProduct attributes as $"{company}.{product}".</para>
    /// <para>Name is taken from AssemblyProduct and Version is taken from AssemblyVersion. Both can also be set via the constructor.</para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    [Conditional("CodeGeneration")]
    internal sealed class BepInAutoPluginAttribute : Attribute
    {
        /// <summary>
        /// The constructor is empty because only a source generator reads these arguments.
        /// Conditional("CodeGeneration") drops the attribute from compiled output unless that
        /// symbol is defined.
        /// </summary>
        public BepInAutoPluginAttribute(string? id = null, string? name = null, string? version = null)
        {
        }
    }
}

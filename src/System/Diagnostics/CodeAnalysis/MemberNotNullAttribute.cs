using System;

namespace System.Diagnostics.CodeAnalysis {
  /// <summary>Specifies that the specified members should be considered non-<see langword="null"/> after the target method returns.</summary>
  /// <remarks>This attribute can be used to let the compiler know that all of the specified members should be considered non-<see langword="null"/> after the target method has returned, irrespective of other nullability rules.</remarks>
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true, Inherited = false), ExcludeFromCodeCoverage]
  internal sealed class MemberNotNullAttribute : Attribute {
    /// <summary>Initializes a new instance of the <see cref="MemberNotNullAttribute"/> class with the specified non-<see langword="null"/> member.</summary>
    /// <param name="member">The name of the member that will be non-<see langword="null"/>.</param>
    public MemberNotNullAttribute(string member) {
      // The single name is wrapped into a one-element array, so Members is always an array:
      // "field" gives ["field"].
      this.Members = new[] { member };
    }

    /// <summary>Initializes a new instance of the <see cref="MemberNotNullAttribute"/> class with the specified non-<see langword="null"/> members.</summary>
    /// <param name="members">The names of the members that will be non-<see langword="null"/>.</param>
    public MemberNotNullAttribute(
       params string[] members) {
      // The params array is stored as passed. If a caller passes its own array, Members refers to
      // that same array.
      this.Members = members;
    }

    /// <summary>Gets the names of the members that will be non-<see langword="null"/>.</summary>
    /// <value>The names of the members that will be non-<see langword="null"/>.</value>
    public string[] Members { get; }
  }
}

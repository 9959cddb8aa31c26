namespace System.Diagnostics.CodeAnalysis {
  /// <summary>Indicates that the specified parameter is expected to be a constant.</summary>
  /// <remarks>
  /// <para>Binary code analyzers and compiler can emit warnings if passed non-constant parameter.</para>
  /// </remarks>
  [ExcludeFromCodeCoverage, AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
  internal sealed class ConstantExpectedAttribute : Attribute {
    /// <summary>Minimum allowed value for the constant.</summary>
    public object? Min { get; set; }

    /// <summary>Maximum allowed value for the constant.</summary>
    public object? Max { get; set; }
  }
}

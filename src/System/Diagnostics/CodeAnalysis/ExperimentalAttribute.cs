namespace System.Diagnostics.CodeAnalysis {
  /// <summary>Indicates that an API is experimental and it may change in the future.</summary>
  /// <remarks>This attribute allows call sites to be flagged with a diagnostic that indicates that an experimental feature is used. Authors can use this attribute to ship preview features in their assemblies.</remarks>
  [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate, Inherited = false), ExcludeFromCodeCoverage]
  internal sealed class ExperimentalAttribute: Attribute {
    /// <summary>Represents the identifier that is used to qualify the diagnostic.</summary>
    /// <remarks>The diagnostic identifier is required by the compiler when generating the warning.</remarks>
    /// <param name="diagnosticId">The diagnostic identifier required by analyzers to provide more information about the diagnostic and to configure suppressions.</param>
    public ExperimentalAttribute(string diagnosticId) {
      // The id is stored without any check. Analyzers report it when code uses the marked API.
      this.DiagnosticId = diagnosticId;
    }

    /// <summary>Gets the diagnostic identifier that is required by the compiler when generating the warning.</summary>
    /// <value>The diagnostic identifier that is required by analyzers to provide more information about the diagnostic and to configure suppressions.</value>
    public string DiagnosticId { get; }

    /// <summary>Gets or sets the URL for corresponding documentation for the diagnostic ID.</summary>
    /// <value>The corresponding documentation for the diagnostic ID.</value>
    public string? UrlFormat { get; set; }
  }
}

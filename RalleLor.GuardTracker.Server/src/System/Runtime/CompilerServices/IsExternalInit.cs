namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets the compiler emit init-only setters (positional records) for .NET Framework 4.8,
    /// which does not declare this type.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}

namespace TinyIoC
{
    #region Builtin Action enums

    // Action to use when registering a duplicate implementation
    public enum DuplicateImplementationActions
    {
        /// <summary>
        /// RegisterSingle is 0 and so is the default value; the later members follow in order.
        /// </summary>
        RegisterSingle = 0,
        RegisterMultiple,
        Fail
    }

    // Result of ResolveUnregisteredType delegate
    public enum UnregisteredResolutionActions
    {
        /// <summary>
        /// AttemptResolve is 0, so an unset field means resolution is attempted.
        /// </summary>
        AttemptResolve = 0,
        Fail,
        GenericsOnly
    }

    // Choices for behavior when a named resolution attempt fails
    public enum NamedResolutionFailureActions
    {
        /// <summary>
        /// The zero default falls back to an unnamed registration when a named one is missing.
        /// </summary>
        AttemptUnnamedResolution = 0,
        Fail
    }
    #endregion
}

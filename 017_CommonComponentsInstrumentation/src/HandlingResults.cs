namespace CommonComponents.Instrumentation {
    /// <summary>
    /// Hide is 0, so an unset HandlingResults reads as Hide.
    /// </summary>
    public enum HandlingResults {
        Hide = 0,
        Wrapped = 1,
        Propagate = 2
    }
}

namespace CommonComponents.Instrumentation {
    /// <summary>
    /// Hide is 0, so an unset HandlingResults reads as Hide.
    /// The other names are the ones the other generations of the code use, as aliases.
    /// </summary>
    public enum HandlingResults {
        Hide = 0,
        HandledAndContinued = Hide,
        LogCallerRethrowing = Hide,
        Wrapped = 1,
        HandledAndWrapped = Wrapped,
        Wrapping = Wrapped,
        Propagate = 2,
        Unhandled = Propagate,
        Rethrowing = Propagate
    }
}

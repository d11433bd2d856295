namespace CommonComponents.Instrumentation {
    /// <summary>
    /// Values rise from Normal 1 to Debug 4. LogEntryTemplate defaults to Debug.
    /// </summary>
    public enum InstrumentationLevel {
        Normal = 1,
        Support = 2,
        Troubleshooting = 3,
        Debug = 4
    }
}

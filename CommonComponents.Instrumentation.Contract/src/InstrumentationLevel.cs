namespace CommonComponents.Instrumentation {
    /// <summary>
    /// Values rise from Normal 1 to Debug 4. LogEntryTemplate defaults to Debug.
    /// Lower is more important: loggers write an entry when its level is at most the current one.
    /// The other names are the ones the other generations of the code use, as aliases.
    /// </summary>
    public enum InstrumentationLevel {
        Off = -1,
        Undefined = Off,
        Critical = 0,
        Normal = 1,
        Standard = Normal,
        BusinessLogic = Normal,
        Minimal = Normal,
        _1_ErrorState = Normal,
        Support = 2,
        Important = Support,
        Info = Support,
        High = Support,
        _2_Important = Support,
        Troubleshooting = 3,
        Information = Troubleshooting,
        Medium = Troubleshooting,
        Trace = Troubleshooting,
        _3_Information = Troubleshooting,
        Debug = 4,
        Verbose = Debug,
        Full = Debug,
        _4_Alert = 5
    }
}

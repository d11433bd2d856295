namespace CommonComponents.Communication.Strategies
{
    /// <summary>
    /// Ñîäåðæèò êëþ÷è ê äàííûì, âîçðàùàþùèìñÿ ñòðàòåãèåé îáðàáîòêè îøèáîê.
    /// </summary>
    public static class ExceptionHandlingKeys
    {
        /// <summary>
        /// Êëþ÷ ê îáúåêòó, ïðåäñòàâëÿþùåìó èíôîðìàöèþ î âîçíèêøåé ôàòàëüíîé îøèáêå.
        /// </summary>
        public static readonly string CommunicationFaultDetailKey = "CommunicationFaultDetailKey";
        /// <summary>
        /// Êëþ÷ ê áàçîâîìó ñîîáùåíèþ îá îøèáêå.
        /// </summary>
        public static readonly string CommunicationFaultMessageKey = "CommunicationFaultMessage";
        /// <summary>
        /// Êëþ÷ ê èñõîäíîìó ýêçåìïëÿðó èñêëþ÷åíèÿ.
        /// </summary>
        public static readonly string InnerExceptionKey = "SourceExceptionInstance";
    }
}

namespace CommonComponents.VersionVerification
{
    /// <summary>
    /// Answers whether the versions of the components hosted here meet their requirements.
    /// </summary>
    public interface ISubsystemComponentVersionsChecker
    {
        bool AreComponentVersionsUpToDate();
    }
}

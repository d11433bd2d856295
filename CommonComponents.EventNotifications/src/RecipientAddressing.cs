namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Способ адресации получателя.
    /// </summary>
    public enum RecipientAddressing
    {
        /// <summary>
        /// По идентификатору безопасности учетной записи Windows.
        /// </summary>
        WindowsIdentitySecurityId = 0,
    }
}

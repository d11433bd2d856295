namespace CommonComponents.Uc.Infrastructure.Layout.Providers
{
	/// <summary>
	/// Indices of the background refresh thread's events in its WaitAny array.
	/// </summary>
	internal enum ManualResetEvents
	{
		StopEvent = 0,
		KickEvent = 1
	}
}

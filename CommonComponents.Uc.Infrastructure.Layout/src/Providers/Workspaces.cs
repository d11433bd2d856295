namespace CommonComponents.Uc.Infrastructure.Layout.Providers
{
	/// <summary>
	/// Workspaces of the shell that the providers show their views in; a name is the workspace's
	/// key in WorkItem.Workspaces.
	/// </summary>
	internal enum Workspaces
	{
		TaskpaneWorkspace
	}
}

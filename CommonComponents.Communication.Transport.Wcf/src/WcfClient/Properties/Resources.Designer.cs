namespace CommonComponents.Communication.Transport.WcfClient.Properties
{
	#region using


	#endregion

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources
	{
		static System.Resources.ResourceManager resourceMan;
		static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (ReferenceEquals(resourceMan, null))
				{
					System.Resources.ResourceManager temp = new System.Resources.ResourceManager("CommonComponents.Communication.Transport.WcfClient.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}

				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string EM_ChannelFactory_NotCreated
		{
			get
			{
				return ResourceManager.GetString("EM_ChannelFactory_NotCreated", resourceCulture);
			}
		}

		internal static string EM_TransportChannel_SubmitError
		{
			get
			{
				return ResourceManager.GetString("EM_TransportChannel_SubmitError", resourceCulture);
			}
		}
	}
}

using System;
using System.Collections.ObjectModel;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	/// <summary>
	/// The PresentationContext for Subsystems.
	/// </summary>
	public class SubsystemPresentationContext : PresentationContext
	{
		#region Private Fields

		private ITypedDataContextItem<string> windowListTitleItem;

		private ITypedDataContextItem<string> ucTitleItem;

		private ITypedDataContextItem<int> versionMinorItem;

		private ITypedDataContextItem<int> versionMajorItem;

		private ITypedDataContextItem<int> versionBuildItem;

		private ITypedDataContextItem<int> versionRevisionItem;

		private ITypedDataContextItem<ReadOnlyCollection<AboutItemInfo>> aboutInfoCollectionItem;

		#endregion Private Fields

		#region Ctors

		/// <summary>
		/// Creates a <see cref="T:SubsystemPresentationContext"/> instance.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="featureContext">The feature context.</param>
		public SubsystemPresentationContext(Guid id, FeatureContextBase featureContext)
			: base(id, null, featureContext)
		{
		}

		#endregion Ctors

		/// <summary>
		/// Initializes the instance.
		/// </summary>
		protected override void Initialize()
		{
			// The base items are set up first; the items below are added to InternalContext after
			// them.
			base.Initialize();
			this.ucTitleItem = new ValidatableDataContextItem<string>("UcTitle", string.Empty);
			// The version parts default to 0 and carry no validator, so any int, negative
			// included, is accepted.
			this.versionRevisionItem = new ValidatableDataContextItem<int>("VersionRevision", 0);
			this.versionBuildItem = new ValidatableDataContextItem<int>("VersionBuild", 0);
			this.versionMinorItem = new ValidatableDataContextItem<int>("VersionMinor", 0);
			this.versionMajorItem = new ValidatableDataContextItem<int>("VersionMajor", 0);

			// WindowListTitle alone starts as null, unlike UcTitle which starts empty, so null
			// here means the value was never set.
			this.windowListTitleItem = new ValidatableDataContextItem<string>("WindowListTitle", (string)null);
			// The default is an empty read-only list, never null, and the GuardIsNotNull validator
			// rejects a later null assignment with ArgumentNullException named after the item.
			this.aboutInfoCollectionItem = new ValidatableDataContextItem<ReadOnlyCollection<AboutItemInfo>>("AboutInfoCollection", new ReadOnlyCollection<AboutItemInfo>(new System.Collections.Generic.List<AboutItemInfo>()), v => this.GuardIsNotNull(v), null);

			this.InternalContext.Add(this.windowListTitleItem);
			this.InternalContext.Add(this.versionMajorItem);
			this.InternalContext.Add(this.versionMinorItem);
			this.InternalContext.Add(this.versionBuildItem);
			this.InternalContext.Add(this.versionRevisionItem);
			this.InternalContext.Add(this.aboutInfoCollectionItem);
			this.InternalContext.Add(this.ucTitleItem);
		}

		/// <summary>
		/// Validators do not throw themselves; they put the exception into data.throwException.
		/// </summary>
		private void GuardIsNotNull<TType>(ValidationData<TType> data)
		{
			if (object.Equals(data.newValue, null))
			{
				data.throwException = new ArgumentNullException(data.currentItem.Name);
			}
		}

		/// <summary>
		/// Treats an empty string like null, so both are reported as ArgumentNullException.
		/// </summary>
		private void GuardIsNotNullAndEmpty(ValidationData<string> data)
		{
			if (string.IsNullOrEmpty(data.newValue))
			{
				data.throwException = new ArgumentNullException(data.currentItem.Name);
			}
		}

		/// <summary>
		/// The revision of the HostApplication. If this value is not set, then this value is determined from the mainform#s AssemblyVersion attribute.
		/// </summary>
		public int VersionRevision
		{
			get => this.versionRevisionItem.ContextItemValue;

			// Stored as given; there is no range check on the version parts.
			set => this.versionRevisionItem.ContextItemValue = value;
		}

		/// <summary>
		/// The build of the HostApplication. If this value is not set, then this value is determined from the mainform#s AssemblyVersion attribute.
		/// </summary>
		public int VersionBuild
		{
			get => this.versionBuildItem.ContextItemValue;

			set => this.versionBuildItem.ContextItemValue = value;
		}

		/// <summary>
		/// The major version of the HostApplication. If this value is not set, then this value is determined from the mainform#s AssemblyVersion attribute
		/// </summary>
		public int VersionMajor
		{
			get => this.versionMajorItem.ContextItemValue;

			set => this.versionMajorItem.ContextItemValue = value;
		}

		/// <summary>
		/// The minor version of the HostApplication. If this value is not set, then this value is determined from the mainform#s AssemblyVersion attribute
		/// </summary>
		public int VersionMinor
		{
			get => this.versionMinorItem.ContextItemValue;

			set => this.versionMinorItem.ContextItemValue = value;
		}

		/// <summary>
		/// Gets or sets the UC title.
		/// </summary>
		/// <value>The UC title.</value>
		public string UcTitle
		{
			get => this.ucTitleItem.ContextItemValue;

			set => this.ucTitleItem.ContextItemValue = value;
		}

		/// <summary>
		/// Value for use in the DockingContainer Window list as it shows this value on the entry which belongs to the sub system.
		/// If you want the ApplicationName to be shown in the DockingContainer Window list the set this property as the desired value.
		/// If this value is not set then it will be set the application name by the DiAppl. 
		/// </summary>
		public string WindowListTitle
		{
			get => this.windowListTitleItem.ContextItemValue;

			set => this.windowListTitleItem.ContextItemValue = value;
		}

		/// <summary>
		/// Optional collection of about info items.
		/// </summary>
		public ReadOnlyCollection<AboutItemInfo> AboutInfoCollection
		{
			get => this.aboutInfoCollectionItem.ContextItemValue;
			// Assigning null is rejected by the validator set up in Initialize.
			set => this.aboutInfoCollectionItem.ContextItemValue = value;
		}
	}
}

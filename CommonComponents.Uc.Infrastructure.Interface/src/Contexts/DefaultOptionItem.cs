/*
 * Describes one typed option value kept as a data context item, together with its user-facing
 * name, description, string conversion and validation. Reading stored text goes through
 * Deserializer, which checks the raw string, converts it with the supplied converter and then
 * checks the resulting value; Serializer turns an item back into text. Assigning ContextItemValue
 * runs the value check first, so a rejected value never reaches the base item. The editor name and
 * editor settings are stored as lifetime policies in the primary policy container: SetEditorPolicy
 * fills them and EditorSettings reads them back.
 */
using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	public class DefaultOptionItem<TItem> : TypedDataContextItem<TItem>, IDefaultOptionItem
	{
		/// <summary>
		/// Keys under which SetEditorPolicy stores the editor and its settings and
		/// GetEditorSettings looks them up; being protected, subclasses can use the same keys.
		/// </summary>
		protected const string OptionEditorPolicyKey = "OptionEditor";
		protected const string OptionEditorSettingsPolicyKey = "OptionEditorSettings";

		private string ufName;
		private string description;
        private IPolicyContainer primaryPolicy;
        private IPolicyContainer policy;
		private Converter<string, IDataContextItem> deserializer;
        private Converter<IDataContextItem, string> serializer;
        private Validator<string> stringValidator;
		private Validator<TItem> itemValidator;

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultOptionItem{TItem}"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="primaryPolicy">The primary policy.</param>
		/// <param name="ufName">The user-friendly name.</param>
		/// <param name="description">The description.</param>
		/// <param name="value">The value.</param>
		/// <param name="deserializer">The deserializer.</param>
		/// <param name="serializer">The serializer.</param>
		/// <param name="stringValidator">The string validator.</param>
		/// <param name="itemValidator">The item validator.</param>
		public DefaultOptionItem(string name, IPolicyContainer primaryPolicy, string ufName, string description, TItem value
			, Converter<string, IDataContextItem> deserializer, Converter<IDataContextItem, string> serializer
            , Validator<string> stringValidator, Validator<TItem> itemValidator)
			:base(name, value, true)
		{
			// Every argument except name and value is required, and an empty ufName or description
			// is rejected the same way as null.
			if (string.IsNullOrEmpty(ufName))
				throw new ArgumentNullException("ufName");

			if (primaryPolicy == null)
				throw new ArgumentNullException("primaryPolicy");

			if (string.IsNullOrEmpty(description))
				throw new ArgumentNullException("description");

			if (deserializer == null)
				throw new ArgumentNullException("deserializer");

            if (serializer == null)
                throw new ArgumentNullException("serializer");

            if (stringValidator == null)
                throw new ArgumentNullException("stringValidator");

            if (itemValidator == null)
                throw new ArgumentNullException("itemValidator");

			this.ufName = ufName;
			this.description = description;
			this.deserializer = deserializer;
            this.serializer = serializer;
            this.stringValidator = stringValidator;
			this.itemValidator = itemValidator;
			this.primaryPolicy = primaryPolicy;
            // Policy exposes this container built over primaryPolicy, while editor policies are
            // written to primaryPolicy itself.
            policy = new PolicyContainer(this.primaryPolicy);
		}

		/// <summary>
		/// Sets the editor policy.
		/// </summary>
		/// <param name="editor">Редактор, который будет показан на экране. Должен имплементировать интерфейс 
		/// <see cref="IOptionEditor"/> Если <c>null</c> или пустая строка, то редактор не будет отображен</param>
		/// <param name="settings">Настройки редактора. Если <c>null</c>, то редактор может редактировать параметр,
		/// сбрасывать его состояние по умолчанию и быть видимым.</param>
		protected void SetEditorPolicy(string editor, OptionEditorSettings settings)
		{
			// The editor name is required here; a null or empty value throws instead of being
			// stored.
			if (string.IsNullOrEmpty(editor))
				throw new ArgumentNullException("editor");

            // Without explicit settings the editor gets full rights: editable, resettable and
            // visible.
            OptionEditorSettings settingsReal = settings
				?? new OptionEditorSettings()
				   {
                       CanEdit = true
                       , CanReset = true
                       , Visible = true
					};

            IPolicyList<ILifetimePolicy> policyList = PrimaryPolicy.Acquire<ILifetimePolicy>();
            
            // Entries already present are kept, so the first call per primary container wins and
            // later calls cannot replace the editor or its settings.
            if (!policyList.Contains(OptionEditorPolicyKey))
                policyList.Add(OptionEditorPolicyKey, new SingletonLifetimePolicy(editor));

            if (!policyList.Contains(OptionEditorSettingsPolicyKey))
                policyList.Add(OptionEditorSettingsPolicyKey, new SingletonLifetimePolicy(settingsReal));
		}

        protected IPolicyContainer PrimaryPolicy
        {
            get { return primaryPolicy; }
        }

        private OptionEditorSettings GetEditorSettings()
        {
            ILifetimePolicy policy;

            IPolicyList<ILifetimePolicy> policyList = PrimaryPolicy.Acquire<ILifetimePolicy>();

            // Returns null when SetEditorPolicy has never stored settings in the primary
            // container.
            if (policyList.TryGet(OptionEditorSettingsPolicyKey, out policy))
                return policy.GetValue<OptionEditorSettings>();
            else
                return null;
        }

		#region IDefaultOptionItem

        public string Description
        {
            get { return description; }
        }

		public string UfName
		{
			get { return ufName; }
		}

        public IPolicyContainer Policy
        {
            get { return policy; }
        }

        public OptionEditorSettings EditorSettings
        {
            get { return GetEditorSettings(); }
        }

        public string Serializer(IDataContextItem item)
        {
            // Null items are rejected before they reach the supplied serializer.
            if (item == null)
                throw new ArgumentNullException("item");

            return serializer(item);
        }

		public IDataContextItem Deserializer(string stringValue)
		{
			string faultMessage;

			// The text is checked before conversion and the converted value again after it, so
			// both checks must pass; for ufName "Timeout" and message "must be positive" the
			// exception text is "Ошибка [must be positive] при проверке параметра: [Timeout].".
			if (!Validate(stringValue, out faultMessage))
				throw new FormatException(string.Format("Ошибка [{1}] при проверке параметра: [{0}].", ufName, faultMessage));

			IDataContextItem item = deserializer(stringValue);

			// ItemValue is cast to TItem when it is checked, so the deserializer has to produce an
			// item whose value is a TItem.
			if (!Validate(item.ItemValue, out faultMessage))
                throw new FormatException(string.Format("Ошибка [{1}] при проверке параметра: [{0}].", ufName, faultMessage));

			return item;
		}

		public bool Validate(string stringValue, out string message)
        {
            if (stringValidator != null)
                return stringValidator(this, stringValue, out message);

            message = string.Empty;
            return true;
        }

		public bool Validate(object itemValue, out string message)
        {
            if (stringValidator != null)
                return itemValidator(this, (TItem)itemValue, out message);

            message = string.Empty;
            return true;
        }

		#endregion

		public override TItem ContextItemValue 
		{ 
			get { return base.ContextItemValue; }
			set
			{
				string faultMessage;
				// The check runs before the base setter, so a rejected value leaves the stored
				// value unchanged and surfaces as a FormatException.
				if (!Validate(value, out faultMessage))
					throw new FormatException(string.Format("Ошибка [{1}] при проверке параметра: [{0}].", ufName, faultMessage));

				base.ContextItemValue = value;
			}
		}
	}
}

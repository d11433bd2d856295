using System;

namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
	/// <summary>
	/// Класс содержит настройки инструмента ленте.
	/// Настройки которые вводятся пользователем все делятся на две части:
	/// параметры которые можно задать хранятся в структуре ToolData в экземпляре этого класса, такие как Caption, Visible, Order и т.п..
	/// параметры задаваемые для ленты не пользователем, а текущим состоянием в OwnerContext хранятся в самом экземпляре этого класса. Например ToolForShortcutList
	/// </summary>
	public class UcRibbonToolInstanceSettings
	{


		/// <summary>
		/// Starts false. The (tool) constructor sets fields directly, so it stays false; the
		/// (string) constructor goes through the setters, so it starts true.
		/// </summary>
		bool changed = false;
        /// <summary>
        /// A new value for each instance, so two settings objects with the same Key still have
        /// different Ids.
        /// </summary>
        string id = Guid.NewGuid().ToString();
        /// <summary>
        /// -1 is the value used until an order is assigned.
        /// </summary>
        int order = -1;

		string key;
		bool isFirstInGroup;
        bool recentlyUsed;
        bool spring;
        bool visible;
        string buttonGroup;
        string caption;
        string containerName;
        string keyTip;
        UcRibbonToolSize minimumSize;
        UcRibbonToolSize preferredSize;
        UcRibbonToolDisplayStyle displayStyle;
        UcRibbonDropDownArrowStyle dropDownArrowStyle;

        /// <summary>
        /// конструктор ленточного инструмента
        /// </summary>
        /// <param name="tool">Контекст инструмента ленты</param>
        public UcRibbonToolInstanceSettings(UcRibbonToolContext tool)
		{
            if (tool == null)
            {
                throw new ArgumentNullException("tool");
            }
			// Writes the fields directly, unlike the string constructor, so IsChanged stays false.
			key = tool.ItemName;
			recentlyUsed = true;
        }

        /// <summary>
        /// конструктор ленточного инструмента
        /// </summary>
        /// <param name="key"></param>
        public UcRibbonToolInstanceSettings(string key)
        {
            // An empty key is rejected as well as null, but both raise ArgumentNullException.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }
            // Uses the setters, so RecentlyUsed marks the instance as changed straight after
            // construction.
            Key = key;
            RecentlyUsed = true;
        }

        /// <summary>
        /// конструктор ленточного инструмента
        /// </summary>
        /// <param name="key"></param>
        /// <param name="isFirstInGroup"></param>
        public UcRibbonToolInstanceSettings(string key, bool isFirstInGroup)
            : this(key)
        {
            IsFirstInGroup = isFirstInGroup;
        }


        /// <summary>
        /// конструктор ленточного инструмента
        /// </summary>
        /// <param name="key"></param>
        /// <param name="preferredSize"></param>
        public UcRibbonToolInstanceSettings(string key, UcRibbonToolSize preferredSize)
            : this(key)
        {
            PreferredSize = preferredSize;
        }

        /// <summary>
        /// конструктор ленточного инструмента
        /// </summary>
        /// <param name="key"></param>
        /// <param name="preferredSize"></param>
        /// <param name="isFirstInGroup"></param>
        /// <param name="buttonGroup"></param>
        public UcRibbonToolInstanceSettings(string key, UcRibbonToolSize preferredSize, bool isFirstInGroup, string buttonGroup)
            : this(key)
        {
            PreferredSize = preferredSize;
            ButtonGroup=buttonGroup;
            IsFirstInGroup = isFirstInGroup;
        }

        /// <summary>
        /// Неявное преоборазование в ToolInstanceSettings.
        /// </summary>
        public static implicit operator UcRibbonToolInstanceSettings(string key)
		{
			// Lets a plain key string be used where settings are expected; a null or empty string
			// throws.
			return new UcRibbonToolInstanceSettings(key);
		}

		/// <summary>
		/// Неявное преоборазование в ToolInstanceSettings.
		/// </summary>
		public static implicit operator UcRibbonToolInstanceSettings(UcRibbonToolContext tool)
		{
			// Goes through the string constructor, so unlike new
			// UcRibbonToolInstanceSettings(tool) the result starts with IsChanged true. A null
			// tool throws NullReferenceException here.
			return new UcRibbonToolInstanceSettings(tool.ItemName);
		}
        void SetChanged()
        {
            changed = true;
        }

        /// <summary>
        /// сброс изменений
        /// </summary>
        public void ResetChanged()
        {
            changed = false;
        }

        #region properies
        /// <summary>
        /// Id для привязки к экземпляру инструмента.
        /// </summary>
        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// ключ - иденитификатор инструмента.
        /// </summary>
        public string Key
        {
            get { return key; }
            
			// Changing Key does not call SetChanged, so it does not affect IsChanged.
			internal set
            { key = value; }
        }


        /// <summary>
        /// true если со времени создания были какие-то изменения в данных
        /// </summary>
        public bool IsChanged
        {
            get { return changed; }
        }

        /// <summary>
        /// раставляет в true свойство IsFirstInGroup для элемента ленты.<br/>
        /// Устанавлиевает IsChanged в true
        /// </summary>
        public bool IsFirstInGroup
        {
            get { return isFirstInGroup; }
            // Every assignment marks the settings as changed, even when the value is the same.
            set
            {
                isFirstInGroup = value;
                SetChanged();
            }
        }


        /// <summary>
        /// Устанавливает признак, что инструмент был недавно вызван.
        /// </summary>
        public bool RecentlyUsed
        {
            get { return recentlyUsed; }
            set
            {
                recentlyUsed = value;
                SetChanged();
            }
        }



        /// <summary>
        ///  Устанавливает признак, что инструмент является растягивающимся.
        /// </summary>
        public bool Spring
        {
            get { return spring; }
            set
            {
                spring = value;
                SetChanged();
            }
        }

        /// <summary>
        /// Всплывающая подсказка для ToolBar'a
        /// </summary>
        public string KeyTip
        {
            get { return keyTip; }
            set
            {
                keyTip = value;
                SetChanged();
            }
        }


        /// <summary>
        /// Видимый или не видимый.
        /// </summary>
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
                SetChanged();
            }
        }

        /// <summary>
        /// Группа кнопок.
        /// </summary>
        public string ButtonGroup
        {
            get
            {
                return buttonGroup;
            }
            set
            {
                buttonGroup = value;
                SetChanged();
            }
        }

        /// <summary>
        /// Отображаемый текст.
        /// </summary>
        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
                SetChanged();
            }
        }



        /// <summary>
        /// порядок.
        /// </summary>
        public int Order
        {
            get { return order; }
            set
            {
                order = value;
                SetChanged();
            }
        }

        /// <summary>
        /// минимальный размер кнопки.
        /// </summary>
        public UcRibbonToolSize MinimumSize
        {
            get { return minimumSize; }
            set
            {
                minimumSize = value;
                SetChanged();
            }
        }

        /// <summary>
        /// Предполагаемый размер кнопки.
        /// </summary>
        public UcRibbonToolSize PreferredSize
        {
            get { return preferredSize; }
            set
            {
                preferredSize = value;
                SetChanged();
            }
        }

        /// <summary>
        /// Стиль отображения кнопки.
        /// </summary>
        public UcRibbonToolDisplayStyle DisplayStyle
        {
            get { return displayStyle; }
            set
            {
                displayStyle = value;
                SetChanged();
            }
        }


        /// <summary>
        /// Раположение элемента
        /// </summary>
        public UcRibbonDropDownArrowStyle DropDownArrowStyle
        {
            get { return dropDownArrowStyle; }
            set
            {
                dropDownArrowStyle = value;
                SetChanged();
            }
        }


        /// <summary>
        /// Имя контейнера, в который помещаются вложенные кнопки.
        /// </summary>
        public string ContainerName
        {
            get
            {
                return containerName;
            }
			// Not tracked by IsChanged, and only settable inside this assembly.
			internal set
            {
                containerName = value;

            }
        }
        #endregion
    }
}

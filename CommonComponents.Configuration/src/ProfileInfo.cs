/*
 * Names a configuration profile and holds at most one ProfileData per type key, attached to it.
 * Every dictionary read or write goes through one lock, so threads can share an instance. The
 * factory form of AttachData creates an entry lazily on first request, while GetData and
 * TryGetData only read.
 */
namespace CommonComponents.Configuration
{
	using System;
	using System.Collections.Generic;

	public sealed class ProfileInfo
	{
		public string Name { get; private set; }

		/// <summary>
		/// Only Default uses this constructor, so it is the sole instance with an empty name; the
		/// public constructor rejects null or empty names.
		/// </summary>
		private ProfileInfo()
		{
			Name = String.Empty;
		}

		public ProfileInfo(string name)
		{
			if (String.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException("name");
			}

			Name = name;
		}

		private Dictionary<Type, ProfileData> _data = new Dictionary<Type, ProfileData>(1);

		private Object _data_lock = new Object();

		public void AttachData(ProfileData data)
		{
			if (data == null) throw new ArgumentNullException("data");

			lock (_data_lock)
			{
				// The key is the runtime type, and Add throws if that type is already attached.
				_data.Add(data.GetType(), data);
			}
		}

		public delegate TProfileData ProfileDataFunc<TProfileData>(ProfileInfo profileInfo);

		public TProfileData AttachData<TProfileData>(ProfileDataFunc<TProfileData> createDataFunc)
			where TProfileData : ProfileData
		{
			if (createDataFunc == null) throw new ArgumentNullException("createDataFunc");

			ProfileData data;
			lock (_data_lock)
			{
				if (!_data.TryGetValue(typeof(TProfileData), out data))
				{
					data = createDataFunc(this);
					if (data == null) throw new InvalidOperationException();

					// The key is TProfileData rather than the runtime type, so a factory returning
					// a subclass is still found by the requested type.
					_data.Add(typeof(TProfileData), data);
				}
			}

			return (TProfileData)data;
		}

		public bool TryGetData<TProfileData>(out TProfileData result)
			where TProfileData : ProfileData
		{
			ProfileData data;
			lock (_data_lock)
			{
				if (_data.TryGetValue(typeof(TProfileData), out data))
				{
					result = (TProfileData)data;
					return true;
				}
			}

			result = default(TProfileData);
			return false;
		}

		public TProfileData GetData<TProfileData>()
			where TProfileData : ProfileData
		{
			ProfileData data;
			lock (_data_lock)
			{
				if (!_data.TryGetValue(typeof(TProfileData), out data))
					throw new InvalidOperationException(String.Format("Не найдены дополнительные данные типа {0}", typeof(TProfileData).FullName));
			}

			return (TProfileData)data;
		}

		public static readonly ProfileInfo Default = new ProfileInfo();
	}
}

using System;
using System.Collections.Generic;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
	/// <summary>
	/// Предоставляет разбор и доступ к адресу шаблона.
	/// </summary>
	[Serializable]
	public class TemplateAddress
	{
		/// <summary>
		/// Создает экземпляр TemplateAddress.
		/// </summary>
		public TemplateAddress()
		{

		}

		/// <summary>
		/// Создает экземпляр TemplateAddress.
		/// </summary>
		public TemplateAddress(Uri uriAddress)
		{
			// Parse never returns false for a non-null Uri, so this constructor does not signal
			// failure; a relative Uri may throw on access to Host.
			Parse(uriAddress);
		}

		/// <summary>
		/// Создает экземпляр TemplateAddress.
		/// </summary>
		public TemplateAddress(string address) :this(new Uri(address))
		{
		}

		/// <summary>
		/// Возвращает имя контейнера.
		/// </summary>
		public string ContainerName { get; set; }

		/// <summary>
		/// Возвращает тип контейнера.
		/// </summary>
		public string ContainerType { get; set; }

		/// <summary>
		/// Возвращает версию контейнера.
		/// </summary>
		public string ContainerVersion { get; set; }

		/// <summary>
		/// Возвращает имя хоста.
		/// </summary>
		public string Host { get; set; }

		/// <summary>
		/// Возвращает схему адреса.
		/// </summary>
		public string Scheme { get; set; }

		/// <summary>
		/// Возвращает имя шаблона.
		/// </summary>
		public string TemplateName { get; set; }


		/// <summary>
		/// Возвращает результат, указывающий, относится ли адрес к указанному типу контейнера.
		/// </summary>
		public static bool IsContainerType(Uri uri, string containerType)
		{
			if (uri == null) throw new ArgumentNullException("uri", "uri is null.");
			if (String.IsNullOrEmpty(containerType)) throw new ArgumentException("containerType is null or empty.", "containerType");

			TemplateAddress result;
			if (!TryParse(uri, out result))
			{
				return false;
			}

			// An ordinal-culture, case-sensitive comparison; a Uri without a type segment leaves
			// ContainerType null and never matches.
			return String.Compare(result.ContainerType, containerType) == 0;
		}

		/// <summary>
		/// Попытаться выполнить разбор указанного Uri и вернуть результат, указывающий на успешность выполнения.
		/// </summary>
		public static bool TryParse(Uri uri, out TemplateAddress address)
		{
			if (uri == null) throw new ArgumentNullException("uri");

			address = new TemplateAddress();
			return address.Parse(uri);
		}

		/// <summary>
		/// Попытаться выполнить разбор указанного адреса и вернуть результат, указывающий на успешность выполнения.
		/// </summary>
		public static bool TryParse(string address, out TemplateAddress resultAddress)
		{
			if (String.IsNullOrEmpty(address)) throw new ArgumentException("address is null or empty.", "address");

			resultAddress = null;

			// A malformed string returns false instead of letting the Uri constructor throw.
			if (!Uri.IsWellFormedUriString(address, UriKind.Absolute))
				return false;

			return TryParse(new Uri(address), out resultAddress);
		}

		/// <summary>
		/// Попытаться выполнить разбор указанного адреса и вернуть результат, указывающий на успешность выполнения.
		/// Также в адрес вносятся изменения в соответствии с указанной базовой информацией - подстановка [current-host], [current-schema]
		/// </summary>
		public static bool TryParse(string address, TemplateAddress baseTemplateAddress, out TemplateAddress resultAddress)
		{
			if (String.IsNullOrEmpty(address)) 
				throw new ArgumentException("address is null or empty.", "address");

			if (baseTemplateAddress == null) 
				throw new ArgumentNullException("baseTemplateAddress", "baseTemplateAddress is null.");

			resultAddress = null;

			// Tokens are replaced before the well-formedness check, so the check runs on the final
			// address.
			string normalizedAddress = address
				.Replace("[current-host]", baseTemplateAddress.Host)
				.Replace("[current-schema]", baseTemplateAddress.Scheme);

			if (!Uri.IsWellFormedUriString(normalizedAddress, UriKind.Absolute))
				return false;

			return TryParse(new Uri(normalizedAddress), out resultAddress);
		}


		/// <summary>
		/// Выполняет разбор указанного Uri.
		/// </summary>
		public bool Parse(Uri uri)
		{
			if (uri == null) throw new ArgumentNullException("uri");

			Scheme = uri.Scheme;
			Host = uri.Host;

			var len = uri.Segments.Length;

			if (len > 1) ContainerType = uri.Segments[1].Replace("/", "");
			if (len > 2) ContainerName = uri.Segments[2].Replace("/", "");
			if (len > 3) ContainerVersion = uri.Segments[3].Replace("/", "");
			if (len > 4) TemplateName = uri.Segments[4].Replace("/", "");

			return true;
		}

		/// <summary>
		/// Выполняет разбор в соответствии с саммари спецификации TemplateReference.
		/// </summary>
		public bool Parse(TemplateReferenceType reference)
		{
			if (reference == null) throw new ArgumentNullException("reference");
			if (reference.reference == null) throw new ArgumentNullException("reference.reference");

			// Values set on the reference override those taken from the URI; a null attribute
			// keeps the URI value.
			if (!Uri.IsWellFormedUriString(reference.reference, UriKind.Absolute)) return false;
			if (!Parse(new Uri(reference.reference))) return false;

			var containerRef = reference as TemplateContainerRefType;
			if (containerRef != null)
			{
				ContainerType = containerRef.containerType ?? ContainerType;
				ContainerName = containerRef.container ?? ContainerName;
				ContainerVersion = containerRef.version ?? ContainerVersion;
			}

			// Checked separately from the container reference, so a type deriving from both gets
			// both overrides.
			var templateRef = reference as TemplateRefType;
			if (templateRef != null)
			{
				TemplateName = templateRef.template ?? TemplateName;
			}

			return true;
		}

		/// <summary>
		/// Выполняет разбор в соответствии с саммари спецификации TemplateReference с заменой специальных токенов.
		/// </summary>
		public bool Parse(TemplateReferenceType reference, TemplateAddress baseTemplateAddress)
		{
			if (reference == null) throw new ArgumentNullException("reference");
			// Unlike the overload above, an empty reference string is also rejected here.
			if (string.IsNullOrEmpty(reference.reference)) throw new ArgumentNullException("reference.reference");
			if (baseTemplateAddress == null) throw new ArgumentNullException("baseTemplateAdress");

			string normalizedAddress = reference.reference
				.Replace("[current-host]", baseTemplateAddress.Host)
				.Replace("[current-schema]", baseTemplateAddress.Scheme);

			if (!Uri.IsWellFormedUriString(normalizedAddress, UriKind.Absolute)) return false;
			if (!Parse(new Uri(normalizedAddress))) return false;

			var containerRef = reference as TemplateContainerRefType;
			if (containerRef != null)
			{
				ContainerType = containerRef.containerType ?? ContainerType;
				ContainerName = containerRef.container ?? ContainerName;
				ContainerVersion = containerRef.version ?? ContainerVersion;
			}

			var templateRef = reference as TemplateRefType;
			if (templateRef != null)
			{
				TemplateName = templateRef.template ?? TemplateName;
			}

			return true;
		}


		/// <summary>
		/// Выполняет разбор указанного адреса с заменой специальных символиов из базового адреса.
		/// </summary>
		public bool Parse(string address, TemplateAddress baseTemplateAddress)
		{
			if (String.IsNullOrEmpty(address)) throw new ArgumentException("address is null or empty.", "address");
			if (baseTemplateAddress == null) throw new ArgumentNullException("baseTemplateAddress", "baseTemplateAddress is null.");

			string normalizedAddress = address
				.Replace("[current-host]", baseTemplateAddress.Host)
				.Replace("[current-schema]", baseTemplateAddress.Scheme);

			if (!Uri.IsWellFormedUriString(normalizedAddress, UriKind.Absolute))
				return false;

			if (!Parse(new Uri(normalizedAddress))) return false;

			return true;
		}


		/// <summary>
		/// Возвращает URI в соответствии с проанализированной информацией.
		/// </summary>
		public Uri MakeUri()
		{
			// Port -1 means no port is written. Null parts become empty, so "a/b//" can arise and
			// round-trip to a different address.
			UriBuilder uriBuilder = new UriBuilder(
				Scheme,
				Host,
				-1,
				String.Format("{0}/{1}/{2}/{3}/",
					ContainerType ?? String.Empty,
					ContainerName ?? String.Empty,
					ContainerVersion ?? String.Empty,
					TemplateName ?? String.Empty));

			return uriBuilder.Uri;
		}

		/// <summary>
		/// Определяет, является ли текущий экземпляр адреса равным указанному экземпляру по всем основным параметрам.
		/// </summary>
		public bool Compare(TemplateAddress tAddress)
		{
			// Compares all six parts ordinally, matching Equals.
			if (tAddress == null) return false;

			if (tAddress.ContainerName == ContainerName &&
				tAddress.ContainerType == ContainerType &&
				tAddress.ContainerVersion == ContainerVersion &&
				tAddress.Host == Host &&
				tAddress.Scheme == Scheme &&
				tAddress.TemplateName == TemplateName) return true;

			return false;
		}

		/// <summary>
		/// Определяет, является ли текущий экземпляр адреса равным указанному экземпляру по указанным параметрам.
		/// </summary>
		public bool Compare(TemplateAddress tAddress, IEnumerable<TemplateAddressParts> checkPartEnum)
		{
			if (checkPartEnum == null) throw new ArgumentNullException("checkPartEnum", "checkPartEnum is null.");
			if (tAddress == null) return false;

			// A copy is taken so Remove does not change the caller's sequence; duplicates in it
			// have no extra effect.
			var parts = new List<TemplateAddressParts>(checkPartEnum);
			if (parts.Remove(TemplateAddressParts.Host))
			{
				if (tAddress.Host != Host) return false;
			}

			if (parts.Remove(TemplateAddressParts.Scheme))
			{
				if (tAddress.Scheme != Scheme) return false;
			}

			if (parts.Remove(TemplateAddressParts.TemplateName))
			{
				if (tAddress.TemplateName != TemplateName) return false;
			}

			if (parts.Remove(TemplateAddressParts.ContainerName))
			{
				if (tAddress.ContainerName != ContainerName) return false;
			}

			if (parts.Remove(TemplateAddressParts.ContainerType))
			{
				if (tAddress.ContainerType != ContainerType) return false;
			}

			if (parts.Remove(TemplateAddressParts.ContainerVersion))
			{
				if (tAddress.ContainerVersion != ContainerVersion) return false;
			}

			return true;
		}
		
		// Summary:
		//     Определяет, равен ли указанный объект текущему объекту.
		public override bool Equals(object obj)
		{
			// Object.Equals here is reference equality.
			if (base.Equals(obj))
			{
				// одинаковые ссылки
				return true;
			}

			TemplateAddress address = obj as TemplateAddress;
			if (address == null)
			{
				return false;
			}

			if (address.ContainerName == this.ContainerName &&
				address.ContainerType == this.ContainerType &&
				address.ContainerVersion == this.ContainerVersion &&
				address.Host == this.Host &&
				address.Scheme == this.Scheme &&
				address.TemplateName == this.TemplateName)
			{
				return true;
			}

			return false;
		}

		// Summary:
		//     Служит хэш-функцией для конкретного типа.
		public override int GetHashCode()
		{
			// The hash comes from the URI string, so two equal addresses must produce the same
			// string; a null Scheme or Host makes UriBuilder throw here.
			return this.ToString().GetHashCode();
		}

		// Summary:
		//     Возвращает строку, которая представляет текущий объект.
		public override string ToString()
		{
			// The trailing slash added by MakeUri is trimmed from the string form.
			return MakeUri().ToString().TrimEnd('/');
		}
	}
}

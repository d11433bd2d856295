using System;
using System.Collections.Generic;

namespace GARVANEX.Configuration.Server.Admin
{
	/// <summary>
	/// Операции, доступные при текущем состоянии наборов изменений.
	/// </summary>
	[Serializable]
	public class AvailableOperations
	{
		public bool NewConfigVersion { get; set; }
		public bool NewSettingsVersion { get; set; }
		public bool EditChangeset { get; set; }
		public bool ViewChangeset { get; set; }
	}

	/// <summary>
	/// Версия конфигурации: профили с телами и переменными.
	/// </summary>
	[Serializable]
	public class ConfigVersion
	{
		public DateTime VersionDate { get; set; }
		public string Description { get; set; }
		public List<Profile> Profiles { get; set; } = new List<Profile>();
	}

	[Serializable]
	public class Profile
	{
		public bool Global { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public bool Deleted { get; set; }
		public string DeleteDescription { get; set; }
		public byte[] Body { get; set; }
		public List<Variable> Variables { get; set; } = new List<Variable>();
	}

	[Serializable]
	public class Variable
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public string RegExp { get; set; }
		public string Format { get; set; }
		public string DefaultValue { get; set; }
		public bool Optional { get; set; }
		public bool Deleted { get; set; }
		public string DeleteDescription { get; set; }
	}

	/// <summary>
	/// Конфигурационный контекст: узел каталога (BindingString - его DN) под именем, данным администратором.
	/// </summary>
	[Serializable]
	public class Context
	{
		public string Name { get; set; }
		public List<Context> ChildContexts { get; set; } = new List<Context>();
		public Guid ObjectGuid { get; set; }
		public string BindingString { get; set; }
	}

	/// <summary>
	/// Узел структуры каталога (Active Directory).
	/// </summary>
	[Serializable]
	public class ADNode
	{
		private List<ADNode> _childNodes = new List<ADNode>();

		public string Name { get; set; }
		public Guid ObjectGUID { get; set; }
		public string DistinguishedName { get; set; }

		public IEnumerable<ADNode> ChildNodes
		{
			get { return _childNodes; }
			set { _childNodes = new List<ADNode>(value); }
		}
	}

	public enum ChangesetState
	{
		Pending,
		Applied
	}

	/// <summary>
	/// Набор изменений: новая версия конфигурации, ожидающая ввода в действие своих настроек.
	/// </summary>
	[Serializable]
	public class ChangesetInfo
	{
		public Guid Id { get; set; }
		public DateTime Created { get; set; }
		public string Comment { get; set; }
		public ChangesetState State { get; set; }
		public DateTime VersionDate { get; set; }
		public string Description { get; set; }
	}

	[Serializable]
	public class Changeset : ChangesetInfo
	{
		public List<Profile> Profiles { get; set; } = new List<Profile>();
		public List<Context> Contexts { get; set; } = new List<Context>();
		public List<VariableValue> Values { get; set; } = new List<VariableValue>();
	}

	/// <summary>
	/// Значение переменной профиля в конфигурационном контексте.
	/// </summary>
	[Serializable]
	public class VariableValue
	{
		public string Profile { get; set; }
		public string Variable { get; set; }
		public Guid ContextObjectGuid { get; set; }
		public string Value { get; set; }
	}
}

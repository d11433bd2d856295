/*
 * Reads application settings, letting a command-line argument of the form /name:value override the
 * appSettings entry of the same name. AppSetting turns a raw string from an AppSettingSource or
 * from SetRawValue into a typed value, using TryParseFunc or ParseFunc and falling back to
 * Default. It caches that value under a lock until SetRawValue supplies a new string.
 * ScalarAppSetting adds an optional inclusive Min/Max range check during that load.
 */
using System;
using System.Configuration;

using GARVANEX.Common.Extensions;

namespace GARVANEX.Common.Configuration {
	///<summary>Менеджер конфигурации приложения.</summary>
	public class ConfigurationManager {
		#region Methods

		/// <summary>
		/// Matches the /name: prefix case-insensitively and returns the rest lowercased and
		/// trimmed; for argName "port" and argument "/PORT: 80 " it returns "80". The first
		/// matching argument wins, and null means none matched.
		/// </summary>
		public static string GetCommandLineArgValue(string argName) {
			foreach (var argument in Environment.GetCommandLineArgs()) {
				if (argument.ToLower().StartsWith(string.Format("/{0}:", argName.ToLower()))) {
					return argument.Substring(argName.Length + 2).ToLower().Trim();
				}
			}
			return null;
		}

		///<summary>Получает эффективную настройку (учитывающую командную строку).</summary>
		///<param name="paramName">Наименование параметра.</param>
		///<param name="parseCommandLine">Toгда <c>true</c> при обращении парсит коммандную строку.</param>
		///<returns>Значение параметра.</returns>
		public static string GetAppParam(string paramName, bool parseCommandLine) {
			string cmdLine = null;
			if (parseCommandLine) {
				cmdLine = GetCommandLineArgValue(paramName);
			}
			// An empty command-line value counts as absent, so "/name:" alone still falls through
			// to the config file, where a missing key yields null.
			if (string.IsNullOrEmpty(cmdLine)) {
				return System.Configuration.ConfigurationManager.AppSettings[paramName];
			}
			return cmdLine.Trim();
		}

		#endregion
	}

	public abstract class AppSettingSource {
		public abstract string GetRawValue();
	}

	public class ConfigAppSettingSource : AppSettingSource {
		private string _appSettingName;

		public ConfigAppSettingSource(string appSettingName) {
			_appSettingName = appSettingName;
		}

		public override string GetRawValue() {
			return System.Configuration.ConfigurationManager.AppSettings[_appSettingName];
		}
	}

	public class AppSetting<TValue> {
		#region private fields

		private object _value_lock = new object();

		private AppSettingSource _source;
		private string _rawValue;
		private TValue _value;
		private bool _value_loaded = false;

		#endregion private fields

		#region public members

		public AppSetting() { }

		public AppSetting(AppSettingSource source) {
			_source = source;
		}

		public void SetRawValue(string rawValue) {
			// Raw values can be pushed only into a setting without a source; otherwise
			// Check.Assert throws ApplicationException.
			Utils.Check.Assert(_source == null);
			lock (_value_lock) {
				_rawValue = rawValue;
				// Clearing the flag makes the next LoadValue parse the new string instead of
				// returning the cached value.
				_value_loaded = false;
			}
		}

		public TValue LoadValue() {
			if (!_value_loaded) {
				lock (_value_lock) {
					// Checked again inside the lock so that two threads racing past the first test
					// parse only once.
					if (!_value_loaded) {
						_source.IfNotNull(source => {
							_rawValue = source.GetRawValue();
						});
						// A missing value yields Default without running Validate.
						if (_rawValue == null) {
							_value = Default;
						} else {
							var rawValueIsEmptyString = _rawValue.Length == 0;
							if (TryParseFunc != null) {
								// TryParseFunc takes precedence over ParseFunc; an empty string
								// that fails to parse falls back to Default, while any other
								// unparseable string throws.
								if (TryParseFunc(_rawValue, out _value)) {
									Validate(_value);
								} else if (rawValueIsEmptyString) {
									_value = Default;
								} else {
									throw new InvalidOperationException();
								}
							} else if (ParseFunc != null) {
								_value = ParseFunc(_rawValue);
								Validate(_value);
							} else {
								throw new InvalidOperationException();
							}
						}
						// Set only after a successful parse, so if parsing or Validate throws, the
						// next call tries again.
						_value_loaded = true;
					}
				}
			}
			return _value;
		}

		public TValue Default { get; set; }
		public Func<string, TValue> ParseFunc { get; set; }
		public TryParseFunc<TValue> TryParseFunc { get; set; }
		
		public TValue Value { get { return LoadValue(); } }

		#endregion public members

		#region protected members

		protected virtual void Validate(TValue value) { }

		#endregion protected members
	}

	public class ScalarAppSetting<TValue> : AppSetting<TValue> where TValue : IComparable<TValue> {
		#region private fields

		private static readonly System.Collections.Generic.IComparer<TValue> _comparer = System.Collections.Generic.Comparer<TValue>.Default;

		private TValue _min, _max, _special;
		private bool _min_specified = false;
		private bool _max_specified = false;
		private bool _special_specified = false;

		#endregion private fields


		#region public members

		public ScalarAppSetting() { }

		public ScalarAppSetting(AppSettingSource source) : base( source ) { }

		/// <summary>
		/// Setting any of these, even to default(TValue), marks it as specified and so turns on its
		/// check.
		/// </summary>
		public TValue Min { get { return _min; } set { _min = value; _min_specified = true; } }
		public TValue Max { get { return _max; } set { _max = value; _max_specified = true; } }
		public TValue SpecialValue { get { return _special; } set { _special = value; _special_specified = true; } }

		#endregion public members

		#region protected members

		protected override void Validate(TValue value) {
			if (_min_specified && _max_specified) {
				if (_comparer.Compare(_min, _max) > 0) {
					throw new InvalidOperationException("Не выполняется условие Min <= Max");
				}
			}
			// Default and SpecialValue skip the range check. SpecialValue is exempt only
			// when it has been set.
			if (_comparer.Compare(value, Default) != 0 && !(_special_specified && _comparer.Compare(value, SpecialValue) == 0)) {
				// The range is inclusive: with Min 1, Max 10 and Default 0, the values 0, 1 and 10
				// pass while 11 throws.
				if (_min_specified && _comparer.Compare(value, _min) < 0) {
					throw new InvalidOperationException("Не выполняется условие Value >= " + _min.ToString());
				}
				if (_max_specified && _comparer.Compare(value, _max) > 0) {
					throw new InvalidOperationException("Не выполняется условие Value <= " + _max.ToString());
				}
			}
		}

		#endregion protected members
	}
}

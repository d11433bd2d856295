/*
 * Resolves template parameter expressions of the form "=path" against a data context by walking a
 * dotted chain of property names and bracketed indexes with reflection. IsSuspendedEvaluate
 * detects the leading '=' flag. SuspendedEvaluate splits the rest with a regex and starts from a
 * TemporaryObject wrapping the context, so the first fragment is normally "context". Each
 * fragment's value becomes the object the next fragment reads from, and the last value is
 * returned.
 */
namespace CommonComponents.Templates.Evaluators {
	using System;
	using System.Text.RegularExpressions;
	using System.Reflection;

	using CommonComponents.Shared;
	using CommonComponents.Templates.Types;

	public class DefaultEvaluator : AbstractEvaluator {
		/// <summary>
		/// Marks an expression for deferred evaluation; SuspendedEvaluate strips it before parsing.
		/// </summary>
		private const Char SuspendedFlag = '=';

		public DefaultEvaluator() {
		}

		/// <summary>
		/// True only for a non-empty expression starting with '=': "=context" gives true, while
		/// "context", "" and null give false.
		/// </summary>
		public override Boolean IsSuspendedEvaluate(TemplateSimpleParameterType parameter) {
			return parameter.expression != null &&
				parameter.expression.Length > 0 &&
				parameter.expression[0] == SuspendedFlag;
		}

		public override Object Evaluate(TemplateSimpleParameterType parameter, Type resultType) {
			if (parameter == null) {
				throw new ArgumentNullException("parameter");
			}
			return null;
		}

		/// <summary>
		/// Expects the expression to begin with the flag, since its first character is dropped
		/// unchecked. A null parameter or expression fails before the try block, so it is not
		/// wrapped.
		/// </summary>
		public override Object SuspendedEvaluate(TemplateSimpleParameterType parameter, Type resultType, IDataContext context) {
			if (context == null) {
				throw (new ArgumentNullException("context"));
			}
			// name is an optional identifier. Inside brackets, key is a single-quoted string whose
			// backslash escapes are kept as captured, index is digits only, and expr catches
			// anything else. For "context['user'].Name" the matches are "context['user'].", "Name"
			// and a final empty match.
			String pattern = @"((?<prop>(?<name>\w+)?(\[((\'(?<key>(\\.|[^'\\])+)')|(?<index>[0-9]+)|(?<expr>.*?))\])?)\.?)";
			Regex rgx = new Regex(pattern, RegexOptions.ExplicitCapture | RegexOptions.Singleline);
			MatchCollection matches = rgx.Matches(parameter.expression.Substring(1));

			// The wrapper makes the context reachable through an ordinary property read. A leading
			// bracket-only fragment fails, because TemporaryObject has no Item property.
			Object currentObject = new TemporaryObject() { context = context };
			Object tempResultVariable = null;
			Match lastKeyMatch = null;
			foreach (Match keyMatch in matches) {
				try {
					// The pattern also matches empty strings, for example at the end of the input,
					// and these carry no fragment.
					if (String.IsNullOrEmpty(keyMatch.Value)) {
						continue;
					}

					// A null from the previous fragment stops the chain, and the message names
					// both fragments.
					if (currentObject == null && lastKeyMatch != null ) {
						throw new InvalidOperationException(
							String.Format("Part [{0}] of expression return null value. Next part [{1}] couldn`t be evaluated.", lastKeyMatch.Value, keyMatch.Value)
							);
					}

					lastKeyMatch = keyMatch;
					Group key_Match = keyMatch.Groups["prop"];
					Group KeyNameMatch = keyMatch.Groups["name"];
					Group KeyStringValue = keyMatch.Groups["key"];
					Group KeyIntegerValue = keyMatch.Groups["index"];
					Group keyExpression = keyMatch.Groups["expr"];

					// Brackets holding neither a quoted key nor digits, such as [x] or [], are
					// rejected.
					if (keyExpression.Success) {
						throw new NotSupportedException(String.Format(
							"Индекс [{0}] не поддерживается, фрагмент выражения: [{1}]. Допустимы только целочисленные индексы и строковые индексы в одинарных кавычках.",
							keyExpression.Value, keyMatch.Value));
					}

					if (!key_Match.Success) {
						throw new InvalidOperationException(
							String.Format(
								"Не удалось разобрать фрагмент выражения: [{0}]", keyMatch.Value)
							);
					}

					if (currentObject == null) {
						throw new InvalidOperationException(
							String.Format("Вычисление фрагмента [{0}] не возможно, т.к. значение предыдущего фрагмента null", keyMatch.Value)
							);
					}

					Type objectType = currentObject.GetType();
					Object tempMarkerVariable = null;
					PropertyInfo itemPropertyInfo = null;

					// A bracket-only fragment indexes the current object itself. A data context is
					// searched by string key, and an absent key leaves null for the next fragment.
					// Other objects need a readable public Item property, and that lookup throws
					// if the type has several indexers.
					if (!KeyNameMatch.Success) {
						IDataContext dc = currentObject as IDataContext;
						if ((KeyStringValue.Success) && (dc != null)) {
							IDataContextItem tmp = null;
							if (dc.TryGetItem(KeyStringValue.Value, out tmp)) {
								tempMarkerVariable = tmp.ItemValue;
							}
						} else if (KeyStringValue.Success || KeyIntegerValue.Success) {
							itemPropertyInfo = objectType.GetProperty("Item");
							if ((itemPropertyInfo == null) ||
							    (itemPropertyInfo.CanRead == false)) {
								throw new InvalidOperationException(
									String.Format("В выражении [{0}] содержится индекс [{1}{2}], но не удалось найти индексное свойство у типа [{3}].",
												  parameter.expression, KeyStringValue.Value, KeyIntegerValue.Value, objectType.FullName));
							}

							if (KeyStringValue.Success) {
								tempMarkerVariable = itemPropertyInfo.GetValue(currentObject, new Object[] {KeyStringValue.Value});
							} else if (KeyIntegerValue.Success) {
								// A digit string beyond Int32.MaxValue throws OverflowException,
								// which the catch below wraps.
								tempMarkerVariable = itemPropertyInfo.GetValue(currentObject, new Object[] {Int32.Parse(KeyIntegerValue.Value)});
							}
						} else {
							throw new InvalidOperationException(
									String.Format("Ошибка в выражении [{0}]. Ожидалось что фрагмент [{1}] должен содержать индекс, т.к. не содержит имени свойства.",
												  parameter.expression, keyMatch.Value));
						}
						tempResultVariable = currentObject = tempMarkerVariable;
						continue;
					}

					// Finds public properties only, matched case-sensitively.
					itemPropertyInfo = objectType.GetProperty(KeyNameMatch.Value);
					if (itemPropertyInfo == null || itemPropertyInfo.CanRead == false) {
						throw new InvalidOperationException(
							String.Format("Объект типа [{0}] не содержит свойства [{1}].", objectType.FullName,
										  KeyNameMatch.Value)
							);
					}

					// A name that is itself an indexer, such as Item[2], is called with the
					// bracket value; naming an indexer without brackets is an error.
					if (itemPropertyInfo.GetIndexParameters().Length > 0) {
						if (KeyStringValue.Success) {
							tempResultVariable = 
							currentObject = itemPropertyInfo.GetValue(currentObject, new Object[] {KeyStringValue.Value});
						} else if (KeyIntegerValue.Success) {
							tempResultVariable = 
							currentObject = itemPropertyInfo.GetValue(currentObject, new Object[] { Int32.Parse(KeyIntegerValue.Value) });
						} else {
							throw new InvalidOperationException(
								String.Format("Свойство [{0}] типа [{1}] является индексом. Выражение [{2}] должно содержать парамтр индекса, но не содержит его."
												  , KeyNameMatch.Value, objectType.FullName, keyMatch.Value)
								);
						}
						continue;
					} else {
						// For a plain property, any bracket applies to the property's value. When
						// a string key is not found in a data-context value, that data context
						// itself is carried forward.
						tempMarkerVariable = itemPropertyInfo.GetValue(currentObject, null);
						IDataContext dc = tempMarkerVariable as IDataContext;
						// For name['key'], when the property value is a data context the key
						// selects one of its items; otherwise a string key is ignored. For
						// name[digits], the index selects an element of the property value.
						if (KeyStringValue.Success && dc != null) {
							IDataContextItem tmp = null;
							if (dc.TryGetItem(KeyStringValue.Value, out tmp)) {
								tempMarkerVariable = tmp.ItemValue;
							}
						} else if (KeyIntegerValue.Success && tempMarkerVariable != null) {
							// IList is tried first; any other value needs a readable Item property
							// that accepts the Int32 index.
							System.Collections.IList list = tempMarkerVariable as System.Collections.IList;
							if (list != null) {
								tempMarkerVariable = list[Int32.Parse(KeyIntegerValue.Value)];
							} else {
								PropertyInfo indexerInfo = tempMarkerVariable.GetType().GetProperty("Item");
								if ((indexerInfo == null) || (indexerInfo.CanRead == false)) {
									throw new InvalidOperationException(
										String.Format("В выражении [{0}] содержится индекс [{1}], но не удалось найти индексное свойство у типа [{2}].",
													  parameter.expression, KeyIntegerValue.Value, tempMarkerVariable.GetType().FullName));
								}
								tempMarkerVariable = indexerInfo.GetValue(tempMarkerVariable, new Object[] { Int32.Parse(KeyIntegerValue.Value) });
							}
						}
						tempResultVariable = currentObject = tempMarkerVariable;
						continue;
					}

				} catch (Exception exc) {
					// Every failure inside a fragment, including the exceptions thrown above,
					// reaches callers as an InvalidOperationException naming the whole expression,
					// with the cause as its inner exception.
					throw new InvalidOperationException(
						String.Format("Ошибка вычисления выражения [{0}]. Детальное описание во вложенном исключении.", parameter.expression)
						, exc
						);
				}
			}
			// The value of the last fragment, or null when nothing follows the '='.
			return tempResultVariable;
		}

		/// <summary>
		/// Root of the reflection walk; its only property holds the context passed to
		/// SuspendedEvaluate.
		/// </summary>
		public class TemporaryObject {
			public Object context { get; set; }
		}
	}
}

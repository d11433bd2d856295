/*
 * Wraps a template depot that holds a query template and checks it. QueryTemplate and
 * QueryTemplateContainer read the depot on each access and cast to the query types, so they throw
 * if the depot holds another kind of template. ParseTemplate records problems as error messages in
 * a child validation transaction rather than throwing, then loads the parameter collection.
 * Parameters stays null until ParseTemplate reaches that final step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.Dal;
using CommonComponents.Shared;
using CommonComponents.Templates.Query.Compilers;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Query
{
	public sealed class QueryTemplateState
	{
		public QueryTemplateState(ITemplateDepot templateDepot)
		{
			if (templateDepot == null)
				throw new ArgumentNullException("templateDepot");

			TemplateDepot = templateDepot;
		}

		#region public properties

		/// <summary>
		/// Возвращает исходные данные.
		/// </summary>
		public ITemplateDepot TemplateDepot { get; private set; }

		/// <summary>
		/// Возвращает корневую секцию шаблона.
		/// </summary>
		public QueryType QueryTemplate
		{
			get { return (QueryType)TemplateDepot.Template; }
		}

		/// <summary>
		/// Возвращает корневую секцию контейнера шаблона.
		/// </summary>
		public QueryTemplateContainerType QueryTemplateContainer
		{
			get { return (QueryTemplateContainerType)TemplateDepot.Container.TemplateContainer; }
		}

		/// <summary>
		/// Возвращает коллекцию параметров шаблона.
		/// </summary>
		public TemplateParameterCollection Parameters { get; private set; }

		#endregion (public properties)

		#region methods

		/// <summary>
		/// Collects every message rather than stopping at the first problem: the three dal
		/// attributes of the container, then the template's presence, its parameters section and
		/// its query names. Only a missing template ends parsing early, and then Parameters is not
		/// loaded. Otherwise parameters are loaded even when earlier checks failed.
		/// </summary>
		public void ParseTemplate(PolicyContainer policyContainer, TemplateValidationTransaction inValidationTransaction)
		{
			var description = TemplateDepot.Template != null ? TemplateDepot.Template.Description : null;
			// The child transaction is scoped to the depot's address and disposed on every exit,
			// including the early return.
			using (var validationTransaction = inValidationTransaction.CreateChild<TemplateAddress>("Разбор шаблона запроса", TemplateDepot.Address, "Шаблон запроса: " + (description ?? "<без описания>")))
			{
				if (string.IsNullOrEmpty(QueryTemplateContainer.dalModule))
					validationTransaction.AddErrorMessage("Контейнер шаблона запроса не содержит атрибут dalModule привязки к соединению с БД.");

				if (string.IsNullOrEmpty(QueryTemplateContainer.dalScheme))
					validationTransaction.AddErrorMessage("Контейнер шаблона запроса не содержит атрибут dalScheme привязки к соединению с БД.");

				if (string.IsNullOrEmpty(QueryTemplateContainer.dalObject))
					validationTransaction.AddErrorMessage("Контейнер шаблона запроса не содержит атрибут dalObject привязки к соединению с БД.");

				// корневая секция не может отсутствовать, т.к. определяется через литерал
				if (TemplateDepot.Template == null)
				{
					validationTransaction.AddErrorMessage("Объект шаблона недоступен. Проверьте наличие секций <Query в контейнере шаблона. " +
						" Проверьте правильность имени шаблона в строке адреса по кокторому он открыт.");

					return;
				}

				// разбираем секцию параметров
				if (QueryTemplate.Parameters == null)
					validationTransaction.AddErrorMessage("Объект шаблона не содержит секции параметров.");

				// выборки
				if (QueryTemplate.Items == null)
					validationTransaction.AddErrorMessage("Объект шаблона не содержит запросов.");
				else if (QueryTemplate.Items.Count == 0)
					validationTransaction.AddErrorMessage("Объект шаблона не содержит запросов.");
				else
				{
					// Names are checked in template order. Each empty name is reported, and the
					// first use of a name is kept while each later repeat is reported. For items
					// a, b, a only the third is reported.
					var names = new List<string>();
					foreach (var query in QueryTemplate.Items)
					{
						if (string.IsNullOrEmpty(query.name))
							validationTransaction.AddErrorMessage("Пустое имя запроса недопустимо.");
						else if (names.Contains(query.name))
							validationTransaction.AddErrorMessage("Запрос с именем [{0}] уже присутствовал в шаблоне. Дублирование имен недопустимо.", query.name);
						else
							names.Add(query.name);
					}
				}

				// загружаем параметры в кеш
				Parameters = TemplateParameterCollection.LoadParameters<QueryParameterBase, QueryParameterType>(policyContainer, validationTransaction, TemplateDepot, QueryTemplate.Parameters, "Query");
			}
		}

		#endregion (methods)
	}
}

/*
 * Compiles a dynamic SELECT template into T-SQL text, keeping all intermediate results in the
 * CompilationData that executingState.Acquire returns for the query's DynamicSelectId.
 * CompileColumnList maps public aliases to SQL expressions. BuildDynamicConditions turns
 * pre-collected condition blocks into extra WHERE entries, and it looks up column subjects in
 * those aliases, so columns must be compiled first. CompileJoinList, CompileWhereList and
 * CompileOrderList fill their fragment lists. CompileWhereList merges static filters with the
 * dynamic ones, so it needs BuildDynamicConditions to have run already. Compile finally assembles
 * columns, FROM, joins, WHERE and ORDER BY into DynamicSqlCommand. Template faults found while
 * compiling conditions are written to validation transactions, while structural gaps such as a
 * missing FROM throw.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using CommonComponents.Shared;
using CommonComponents.Templates.Converters;
using CommonComponents.Templates.Types;
using QuerySelectType = CommonComponents.Templates.Types.QuerySelectType;

namespace CommonComponents.Templates.Query.Compilers
{
    /// <summary>
    /// Each override reads and writes the same CompilationData, looked up by DynamicSelectId, so
    /// the stages communicate only through that shared state and must be called in the order their
    /// data depends on.
    /// </summary>
    public class DynamicSelectCompiler:SelectCompiler
    {
        /// <summary>
        /// sqlDbType values whose extended text is emitted as a quoted string literal.
        /// List.Contains compares exactly, so a differently cased value such as "NVarChar" is
        /// treated as a non-string expression and wrapped in parentheses.
        /// </summary>
        static readonly List<string> stringTypes = new List<string>(new string[] {"varchar", "nvarchar", "text"});

        /// <summary>
        /// Fills cd.CompiledColumns from the template's own columns and then from
        /// cd.DynamicColumns, applying the same rules to both through the shared addColumn
        /// delegate.
        /// </summary>
        public override void CompileColumnList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item)
        {
            var derSelect = (QuerySelectType) item;
            var cd = executingState.Acquire(item.DynamicSelectId);
            // Builds one column expression. It uses either the bracketed table column or the
            // column's extended Text, and it registers the expression only when the column has an
            // alias.
            Action<QuerySelectColumnType> addColumn = delegate(QuerySelectColumnType column)
                                                          {
                                                              string compiledColumn;
                                                              // если нет расширенного, по сравнению с базовым определением
                                                              // используем заготовку определения
                                                              if (column.Text == null || column.Text.Count == 0)
                                                              {
                                                                  // Example: scheme "dbo", table "Orders", column "Id"
                                                                  // gives "[dbo].[Orders].[Id]". Without a scheme the
                                                                  // result is "[Orders].[Id]".
                                                                  string compiledSchema = string.IsNullOrEmpty(column.scheme)
                                                                                              ? string.Empty
                                                                                              : string.Format("[{0}].", column.scheme);
                                                                  compiledColumn = string.Format("{0}[{1}].[{2}]", compiledSchema, column.table, column.column);
                                                              }
                                                              else
                                                              {
                                                                  // иначе используем расширенное определение
                                                                  string tmp = string.Join("", column.Text.ToArray());
                                                                  // если это строка, то заключаем ее в кавычки
                                                                  if (stringTypes.Contains(column.sqlDbType))
                                                                  {
                                                                      // Text fragments are joined with no separator, and
                                                                      // embedded quotes are doubled. Example: the text
                                                                      // O'Brien with sqlDbType "nvarchar" becomes
                                                                      // 'O''Brien'.
                                                                      tmp = string.Format("'{0}'", tmp.Replace("'", "''"));
                                                                  }
                                                                  else
                                                                  {
                                                                      // A non-string text such as "a+b" becomes "(a+b)",
                                                                      // so it stays one unit when later combined with AS,
                                                                      // comparison operators or ORDER BY directions.
                                                                      tmp = string.Format("({0})", tmp);
                                                                  }
                                                                  compiledColumn = tmp;
                                                              }

                                                              // если алиас задан, то добавляем колонку, иначе колонка просто игнорируется,
                                                              // она участвует в запросе, но не выходит наружу
                                                              if (!string.IsNullOrEmpty(column.name))
                                                              {
                                                                  // The alias is the key later used by dynamic WHERE
                                                                  // subjects and by ORDER BY column items. An
                                                                  // expression without an alias cannot be referred to
                                                                  // by those stages.
                                                                  cd.CompiledColumns.Add(column.name, compiledColumn);
                                                              }
                                                          };

            // Static template columns are handled before the dynamically added ones, and both go
            // through the same delegate.
            derSelect.Columns.ForEach( addColumn);
            // дополняем список колонок динамически добавленными
            // например колонкой с множественными селектами
            cd.DynamicColumns.ForEach(addColumn);
        }

        /// <summary>
        /// Every condition set in cd.Conditions is passed in turn to the WHERE, ORDER, GROUP and
        /// HAVING compilers. All of them report into one child transaction scoped to this query's
        /// name.
        /// </summary>
        public override void BuildDynamicConditions(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType query)
        {
            var cd = executingState.Acquire(query.DynamicSelectId);
            using (var buildValidationTransaction = validationTransaction.CreateChild("Компиляция динамических условий запроса", query.name, "Предварительно собранные динамичсекие условия"))
            {
                foreach (var conditions in cd.Conditions)
                {
                    CompileWhereConditions(services, executingState, buildValidationTransaction, processor, query, cd, conditions);
                    CompileOrderConditions(services, executingState, buildValidationTransaction, processor, query, cd, conditions);
                    CompileGroupConditions(services, executingState, buildValidationTransaction, processor, query, cd, conditions);
                    CompileHavingConditions(services, executingState, buildValidationTransaction, processor, query, cd, conditions);
                }
            }
        }

        private void CompileHavingConditions(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction buildValidationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType query, CompilationData dynamicQueryCd, QueryConditionTemplateConditionType conditions)
        {
            var having = conditions.Having;
            if (having != null)
            {
                foreach (var condition in having.Condition)
                {
                }
            }
        }

        private void CompileGroupConditions(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction buildValidationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType query, CompilationData dynamicQueryCd, QueryConditionTemplateConditionType conditions)
        {
            var group = conditions.Group;
            if (group != null)
            {
                foreach (var item in group.Items)
                {
                }
            }
        }

        private void CompileOrderConditions(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction buildValidationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType query, CompilationData dynamicQueryCd, QueryConditionTemplateConditionType conditions)
        {
            var order = conditions.Order;
            if (order != null)
            {
                foreach (var item in order.Item)
                {
                }
            }
        }

        /// <summary>
        /// Creates one filter entry for this WHERE block and registers it in DynamicWhere before
        /// any condition is compiled. Each condition is then validated step by step; a failing step
        /// adds an error and moves on to the next condition.
        /// </summary>
        private void CompileWhereConditions(ExternalServicesBase services, ExecutingState executingState,
                                            TemplateValidationTransaction buildValidationTransaction, IQueryTemplateProcessor processor,
                                            QuerySelectBaseType query, CompilationData dynamicQueryCd,
                                            QueryConditionTemplateConditionType conditions)
        {
            var where = conditions.Where;
            if (where != null)
            {
                var wherePhraseDescription = new QuerySelectFilterType() {Expression = new List<string>()};
                // The entry is added even if no condition compiles. CompileWhereList then skips it
                // because its Expression list stays empty.
                dynamicQueryCd.DynamicWhere.Add(wherePhraseDescription);

                // The child transaction is named after this method through reflection, so its
                // errors are grouped under this step of the compilation.
                using (var localValidationTransaction = buildValidationTransaction.CreateChild("Компиляция динамических условий WHERE", System.Reflection.MethodBase.GetCurrentMethod().Name, "Предварительно собранные динамичсекие условия")
                    )
                {
                    foreach (var condition in where.Condition)
                    {
                        if (condition.Item == null)
                        {
                            localValidationTransaction.AddErrorMessage("В условие не задан субъект над которым выполняется операция сравнение.");
                        }
                        else if (string.IsNullOrEmpty(condition.type))
                        {
                            localValidationTransaction.AddErrorMessage("В блоке условия не задан тип данных для определения компилятора операции.");
                        }
                        else
                        {
                            TypeInfo conditionType;
                            // The condition's type string must parse into a TypeInfo. Together
                            // with the operation name, that TypeInfo chooses the T-SQL operation
                            // compiler.
                            if (!TypeInfo.TryParse(condition.type, out conditionType))
                            {
                                localValidationTransaction.AddErrorMessage("В блоке условия задан некорректный тип: [{0}] данных для определения компилятора операции.", condition.type);
                            }
                            else if (condition.Operation == null)
                            {
                                localValidationTransaction.AddErrorMessage("В условие не задан блок операции.");
                            }
                            else if (string.IsNullOrEmpty(condition.Operation.name))
                            {
                                localValidationTransaction.AddErrorMessage("В блоке операции не задано условие операции.");
                            }
                            else
                            {
                                QueryConditionTemplatePatternType queryConditionTemplatePattern = null;
                                // The pattern is optional. If the condition's internal context has
                                // no item keyed by the pattern type's name, it stays null and is
                                // passed on as null to the argument compilers.
                                new DataContextHelper(condition.InternalContext).TryGetContextItemValue(
                                    typeof (QueryConditionTemplatePatternType).Name, out queryConditionTemplatePattern);
                                ConditionOperationCompiler operationCompiler;
                                // The lookup receives the local transaction. A failed lookup adds
                                // nothing here and just skips the condition.
                                if (QtpUtilities.TryLookupTSqlOperationCompiler(executingState.PolicyContainer,
                                                                                localValidationTransaction,
                                                                                executingState.QueryTemplateState.
                                                                                    TemplateDepot.TypesResolver,
                                                                                condition.Operation.name, conditionType,
                                                                                out operationCompiler))
                                {
                                    var args = new ConditionOperationCompilerArguments();

                                    // Only column subjects are accepted. Any other subject type is
                                    // reported, and the condition is skipped with continue.
                                    var colCondition = condition.Item as QueryConditionColumnType;
                                    if (colCondition != null)
                                    {
                                        string columnValue;
                                        // The subject name is matched against public aliases in
                                        // CompiledColumns, so CompileColumnList must already have
                                        // run. Columns without an alias can never be found here.
                                        if (!dynamicQueryCd.CompiledColumns.TryGetValue(colCondition.name, out columnValue))
                                        {
                                            localValidationTransaction.AddErrorMessage(
                                                "В условие задан субъект с именем: [{0}]. В запросе: [{1}] не найдено публичной колонки с таким именем.",
                                                colCondition.name,
                                                query.name);
                                            continue;
                                        }
                                        // The subject becomes the compiled SQL expression rather
                                        // than the alias. For example, alias "Id" might give
                                        // "[dbo].[Orders].[Id]".
                                        args.Subject = columnValue;
                                    }
                                    else
                                    {
                                        localValidationTransaction.AddErrorMessage(
                                            "В условие задан субъект тип которого не поддерживается. Тип субъекта: [{0}]" +
                                            "В данной версии запросной системы в качестве субъектов поддерживаются тольк колоки публично объявленные в шаблоне запроса.",
                                            condition.Item);
                                        continue;
                                    }

                                    // Each operand is compiled by a compiler resolved from the
                                    // operand's CLR type name under
                                    // "QueryTemplate"/"ConditionOperand". Those compilers add to
                                    // the shared args.
                                    foreach (var argument in condition.Operation.Items)
                                    {
                                        ITypeContainer compilerType;
                                        if (executingState.QueryTemplateState.TemplateDepot.TypesResolver.TryResolveTypeContainer(
                                                "QueryTemplate", "ConditionOperand",
                                                argument.GetType().Name, out compilerType) !=
                                            TypeResolvingResult.Success)
                                        {
                                            localValidationTransaction.AddErrorMessage(
                                                "Операция: [{0}] не поддерживает в качестве операнда тип: [{1}]. ",
                                                operationCompiler.Name,
                                                argument.GetType().Name);
                                            // An operand type with no registered compiler stops
                                            // the remaining operands of this condition. The error
                                            // it adds also blocks the IsValid check below.
                                            break;
                                        }

                                        CommpileArgumentArgs compileArgs =
                                            new CommpileArgumentArgs(executingState, localValidationTransaction, processor, dynamicQueryCd,
                                                                     queryConditionTemplatePattern,
                                                                     operationCompiler, args);
                                        // A fresh argument compiler is activated for each operand.
                                        // A false result stops processing the remaining operands.
                                        if (!compilerType.Activate<ConditionOperationArgumentCompilerBase>().Commpile(
                                                services,
                                                compileArgs,
                                                argument))
                                        {
                                            break;
                                        }
                                    }

                                    // IsValid reflects the whole local transaction, which spans
                                    // every condition in this WHERE block, not only the current
                                    // one.
                                    if (localValidationTransaction.Result.IsValid)
                                    {
                                        // The operation compiler turns the subject and the
                                        // collected operand arguments into one SQL predicate
                                        // string for this filter entry.
                                        wherePhraseDescription.Expression.Add( operationCompiler.Compile(executingState, localValidationTransaction, processor, query, args));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins CompiledWhereList with " AND ". Entries are already parenthesized, so "(a = 1)"
        /// and "(b &gt; 2)" give "(a = 1) AND (b &gt; 2)". Nothing is appended when the list is
        /// empty.
        /// </summary>
        void AddFilter(ExternalServicesBase services, ExecutingState executingState, QuerySelectType dynamicSelect, string filter,  StringBuilder commnad)
        {
            var compilationData = executingState.Acquire(dynamicSelect.DynamicSelectId);
            var where = Join("{0}", compilationData.CompiledWhereList, item => item, " AND ");
            // если фраза WHERE существует добавляем ее к команде
            if (!string.IsNullOrEmpty(where))
            {
                commnad.AppendLine(" ");
                commnad.AppendLine(filter);
                commnad.AppendLine(where);
            }
        }

        /// <summary>
        /// Appends ORDER BY only for non-derived selects, and only when at least one compiled order
        /// item is non-empty.
        /// </summary>
        public void AddOrderBy(ExternalServicesBase services, ExecutingState executingState, QuerySelectType dynamicSelect, StringBuilder commnad)
        {
            var compilationData = executingState.Acquire(dynamicSelect.DynamicSelectId);
            // если selectQueryDescription это производный запрос, то ему order by уже есть в базовом запросе
            if (!compilationData.IsDerivedSelect)
            {
                // Order items are joined with ", ", for example "[T].[Name] ASC, (x) DESC".
                var orderBy = Join("{0}", compilationData.CompiledOrderList, item => item, ", ");
                // если фраза ORDER BY существует добавляем ее к команде
                if (!string.IsNullOrEmpty(orderBy))
                {
                    commnad.AppendLine(" ");
                    commnad.AppendLine("ORDER BY");
                    commnad.AppendLine(orderBy);
                }
            }
        }

        /// <summary>
        /// Applies the converter to each item, drops empty results, formats the rest, and puts the
        /// operand only between items. For example, ["a", "", "b"] with ", " gives "a, b". A null
        /// or empty list, or all-empty results, give an empty string, and a null operand counts as
        /// empty.
        /// </summary>
        private static string Join<TItem>(string format, List<TItem> list, Converter<TItem, string> converter, string operand)
        {
            if (list == null || list.Count == 0)
                return string.Empty;

            operand = operand ?? string.Empty;
            StringBuilder buuilder = new StringBuilder();
            List<string> convertedList = new List<string>(list.Count);
            list.ForEach(item =>
                             {
                                 // пропускаем все пустые элементы
                                 string itemString = converter(item);
                                 if(!string.IsNullOrEmpty(itemString))
                                     convertedList.Add(string.Format(format, itemString));
                             });

            if (convertedList.Count == 0)
                return string.Empty;

            // The loop stops one short of the end so that the operand is never added after the
            // last item.
            for (int i = 0; i < convertedList.Count - 1; i++)
            {
                buuilder.Append(convertedList[i]);
                buuilder.Append(operand);
            }
            buuilder.Append(convertedList[convertedList.Count - 1]);

            return buuilder.ToString();
        }

        /// <summary>
        /// Renders a FROM or JOIN source. A table gives "[scheme].[name]", optionally followed by
        /// "AS [alias]". A derived select gives "(command) AS alias" with the alias unbracketed.
        /// Any other source type throws NotImplementedException.
        /// </summary>
        private static string CompileFrom(QuerySelectDataSourceType item)
        {
            var from = item as QuerySelectDsTableType;
            var derSelect = item as QuerySelectDsSelectType;

            if (from != null)
            {
                if (string.IsNullOrEmpty(from.name))
                    throw new ArgumentNullException("string");

                // Example: scheme "dbo", name "Orders", alias "o" gives "[dbo].[Orders] AS [o]".
                var scheme = string.IsNullOrEmpty(from.scheme) ? string.Empty : string.Format("[{0}].", from.scheme);
                if (string.IsNullOrEmpty(from.alias))
                {
                    return string.Format("{0}[{1}]", scheme, from.name);
                }
                return string.Format("{0}[{1}] AS [{2}]", scheme, from.name, from.alias);
            }

            if (derSelect != null)
            {
                // A derived select needs both a command and an alias, since the alias is required
                // to use a subquery as a source.
                if (string.IsNullOrEmpty(derSelect.Command))
                    throw new ArgumentNullException("derSelect.Command");
                if (string.IsNullOrEmpty(derSelect.alias))
                    throw new ArgumentNullException("derSelect.alias");
                return string.Format("({0}) AS {1}", derSelect.Command, derSelect.alias);
            }

            throw new NotImplementedException(string.Format("The type [{0}] is not supported", item));
        }

        /// <summary>
        /// Adds one fragment per template join to CompiledJoinList, each padded with spaces. A
        /// missing join source throws instead of being reported to the validation transaction.
        /// </summary>
        public override void CompileJoinList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item)
        {
            var derSelect = (QuerySelectType) item;
            var cd = executingState.Acquire(item.DynamicSelectId);

            derSelect.Join.ForEach(
                join =>
                    {

                        if (join.Item == null)
                        {
                            throw new InvalidOperationException("JOIN table is not found in template.");
                        }

                        // The mode is trimmed and lower-cased only for this test, so " Cross "
                        // matches. The original mode text is still what goes into the SQL.
                        if(join.mode.Trim().ToLower() == "cross")
                        {
                            // A cross join gets no ON clause, for example " cross JOIN [T] ".
                            cd.CompiledJoinList.Add(string.Format(" {0} JOIN {1} ", join.mode, CompileFrom(join.Item)));
                        }
                        else
                        {
                            // Example: mode "LEFT", source "[dbo].[B]", On "A.Id = B.Id" gives "
                            // LEFT JOIN [dbo].[B] ON A.Id = B.Id ".
                            cd.CompiledJoinList.Add(string.Format(" {0} JOIN {1} ON {2} ", join.mode, CompileFrom(join.Item), join.On));
                        }
                    });
        }

        /// <summary>
        /// Collects static template filters and then the dynamic ones from BuildDynamicConditions
        /// into CompiledWhereList. Each non-blank expression is trimmed and parenthesized.
        /// </summary>
        public override void CompileWhereList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item)
        {
            var derSelect = (QuerySelectType) item;
            var cd = executingState.Acquire(item.DynamicSelectId);

            // When the template has neither static nor dynamic WHERE filters, this returns early.
            if ((derSelect.Where == null || derSelect.Where.Count == 0) && cd.DynamicWhere.Count == 0)
            {
                return; 
            }

            // Filters with no expressions are skipped. Blank or whitespace-only expressions are
            // dropped after trimming, so "  a = 1 " becomes "(a = 1)".
            Action<QuerySelectFilterType> addWhere = delegate(QuerySelectFilterType where)
                                                         {
                                                             if (where.Expression == null ||
                                                                 where.Expression.Count == 0)
                                                             {
                                                                 return;
                                                             }

                                                             where.Expression.ForEach(
                                                                 delegate(string expression)
                                                                     {
                                                                         if (string.IsNullOrEmpty(expression))
                                                                         {
                                                                             return;
                                                                         };

                                                                         expression = expression.Trim();
                                                                         if (string.IsNullOrEmpty(expression))
                                                                         {
                                                                             return;
                                                                         };

                                                                         cd.CompiledWhereList.Add(
                                                                             string.Format("({0})",
                                                                                           expression));
                                                                     });
                                                         };

            // добавляем все WHERE определенные в статическом запросе
            if (derSelect.Where != null)
                derSelect.Where.ForEach(addWhere);
            // дополняем все WHERE динамическими определениями
            cd.DynamicWhere.ForEach(addWhere);
        }

        /// <summary>
        /// Field items become "[table].[column] direction". Column items are resolved through
        /// CompiledColumns aliases and become "(expression) direction". A direction left null
        /// defaults to ASC.
        /// </summary>
        public override void CompileOrderList(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item)
        {
            // используем заготовку определения порядка
            // если нет расширенного, по сравнению с базовым определением
            var derSelect = (QuerySelectType) item;
            var cd = executingState.Acquire(item.DynamicSelectId);

            derSelect.Order.ForEach(
                delegate(QueryConditionOrderType order)
                    {
                        if (order.Item == null)
                        {
                            throw new InvalidOperationException("JOIN table is not found in template.");
                        }

                        order.Item.ForEach(
                            delegate(QueryConditionOrderedItemType orderedItem)
                                {
                                    var elementIsField = orderedItem.Item as QueryConditionFieldType;
                                    var elementIsColumn = orderedItem.Item as QueryConditionColumnType;

                                    if (elementIsField != null)
                                    {
                                        cd.CompiledOrderList.Add(
                                            string.Format("[{0}].[{1}] {2}", elementIsField.table, elementIsField.column,
                                                          orderedItem.direction ?? "ASC"));
                                    }
                                    else
                                    {
                                        // иначе используем расширенное определение
                                        string realColumn;
                                        // A column item whose alias is not in CompiledColumns is
                                        // dropped without an error, so that ORDER BY entry quietly
                                        // disappears.
                                        if (elementIsColumn != null &&
                                            cd.CompiledColumns.TryGetValue(elementIsColumn.name, out realColumn))
                                        {
                                            cd.CompiledOrderList.Add(
                                                string.Format("({0}) {1}", realColumn, orderedItem.direction ?? "ASC"));
                                        }
                                    }
                                });
                    });

        }

        /// <summary>
        /// Assembles the final text from everything the earlier stages stored in cd, and stores it
        /// in cd.DynamicSqlCommand rather than returning it.
        /// </summary>
        public override void Compile(ExternalServicesBase services, ExecutingState executingState, TemplateValidationTransaction validationTransaction, IQueryTemplateProcessor processor, QuerySelectBaseType item)
        {
            var dynamicSelect = (QuerySelectType) item;
            var cd = executingState.Acquire(item.DynamicSelectId);

            StringBuilder commnad = new StringBuilder();

            commnad.AppendLine();
            commnad.AppendLine("SELECT ");
            // The row count is capped at 300 for every statement this method builds.
            commnad.AppendLine(" TOP 300 ");

            // A derived select that names a single column emits only that column, looked up by its
            // alias, instead of the full column list.
            if (cd.IsDerivedSelect && !string.IsNullOrEmpty(cd.SingleColumn))
            {
                commnad.AppendLine(string.Format("{0} AS [{1}]", cd.CompiledColumns[cd.SingleColumn], cd.SingleColumn));
            }
            else
            {
                // Each column is emitted as "expression AS [alias]" and the columns are joined
                // with ", ". For example, "[T].[Id] AS [Id], ('x') AS [Label]".
                commnad.AppendLine(Join("{0}", new List<KeyValuePair<string, string>>(cd.CompiledColumns),
                                        column => string.Format("{0} AS [{1}]", column.Value, column.Key), ", "));
            }

            commnad.Append("FROM ");

            // A template without a FROM source cannot produce a statement, so this throws instead
            // of recording a validation error.
            if(dynamicSelect.From == null || dynamicSelect.From.Item == null)
            {
                throw new InvalidOperationException("FROM directive is not found in template.");
            }

            commnad.AppendLine(CompileFrom(dynamicSelect.From.Item));

            // Join fragments are concatenated with no separator, because each one already starts
            // and ends with a space.
            commnad.AppendLine(Join("{0}", cd.CompiledJoinList, join => join, ""));

            // WHERE must come before ORDER BY, and both read lists that the Compile*List stages
            // must already have filled.
            AddFilter(services, executingState, dynamicSelect, "WHERE", commnad);
            AddOrderBy(services, executingState, dynamicSelect, commnad);

            cd.DynamicSqlCommand = commnad.ToString();
        }
    }
}

/*
 * Turns a condition operation into SQL text by filling placeholders in a format string.
 * ConditionOperationCompilerArguments carries the values for each use: a subject, an ordered
 * argument list, and switches for NOT and OR IS NULL. A ConditionOperationCompiler holds the fixed
 * name, operator, format, support text and cost of one operation. Compile replaces each {word}
 * token in the format with a value from the compiler or from the arguments.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Templates.Configuration;
using System.Xml.Serialization;
using CommonComponents.GenericHost.Contract;
using System.Text.RegularExpressions;
using CommonComponents.Templates.Types;
using CommonComponents.Shared;
using CommonComponents.Instrumentation.Contract;
using CommonComponents.Dal.Contract;
using CommonComponents.GenericHost.AppHost.Contract;

namespace CommonComponents.Templates.Query.Compilers
{
    public class ConditionOperationCompilerArguments
    {
        public ConditionOperationCompilerArguments()
        {
            // Created here behind a private setter, so callers add to this list instead of
            // replacing it, and it starts non-null.
            this.Arguments = new List<String>();
        }

        public String Subject
        {
            get;
            set;
        }

        public List<String> Arguments
        {
            get; private set;
        }

        public Boolean OrIsNull
        {
            get;
            set;
        }

        public Boolean Not
        {
            get;
            set;
        }
    }

    public class ConditionOperationCompiler
    {
        private static readonly Regex FormatParser = new Regex("\\{\\w+\\}");

        /// <summary>
        /// name and operation must be non-empty, while format and support may be empty but not
        /// null; each failed check raises ArgumentException.
        /// </summary>
        public ConditionOperationCompiler(
            String name
            , String operation
            , String format
            , String support
            , Int32 cost
            )
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name is null or empty.", "name");
            }

            if (String.IsNullOrEmpty(operation))
            {
                throw new ArgumentException("operation is null or empty.", "operation");
            }

            if (format == null)
            {
                throw new ArgumentException("format is null.", "format");
            }

            if (support == null)
            {
                throw new ArgumentException("support is null.", "support");
            }

            this.Format = format;
            this.Operation = operation;
            this.Name = name;
            this.Support = support;
            this.Cost = cost;
        }

        public String Operation
        {
            get;
            private set;
        }

        public String Name
        {
            get;
            private set;
        }

        public String Format
        {
            get;
            private set;
        }

        public String Support
        {
            get;
            private set;
        }

        /// <summary>
        /// Unlike the other values, Cost can still be changed after construction.
        /// </summary>
        public Int32 Cost
        {
            get;
            set;
        }

        /// <summary>
        /// Virtual so a derived compiler can replace the substitution; the base version builds its
        /// text only from this object's values and the arguments.
        /// </summary>
        public virtual String Compile
            (
            ExecutingState executingState,
            TemplateValidationTransaction validationTransaction,
            IQueryTemplateProcessor processor,
            QuerySelectBaseType item,
            ConditionOperationCompilerArguments arguments
            )
        {
            if (executingState == null)
            {
                throw new ArgumentNullException("executingState", "executingState is null.");
            }

            if (item == null)
            {
                throw new ArgumentNullException("item", "item is null.");
            }

            if (arguments == null)
            {
                throw new ArgumentNullException("arguments", "arguments is null.");
            }

            // An empty format returns an empty string before any argument is read.
            if (String.IsNullOrEmpty(this.Format))
            {
                return String.Empty;
            }

            // Example: format "{subject} {not} {operation} ({arguments}){orisnull}" with Subject
            // "t.Id", Operation "IN", Arguments ["1","2"], Not false and OrIsNull true yields
            // "t.Id  IN (1, 2) OR t.Id IS NULL ".
            String formattedUsage =
                FormatParser
                .Replace(
                     this.Format
                    , (m) =>
                    {
                        // Token names are case-sensitive: "{Subject}" falls to the default case
                        // and is removed.
                        switch (m.ToString())
                        {
                            case "{subject}":
                                {
                                    return arguments.Subject;
                                }

                            case "{operation}":
                                {
                                    return this.Operation;
                                }

                            // {argument} and {argument1} both give the first entry, and
                            // {argument2} needs at least two. With too few entries, the list
                            // indexer throws ArgumentOutOfRangeException.
                            case "{argument}":
                                {
                                    return arguments.Arguments[0];
                                }

                            case "{argument1}":
                                {
                                    return arguments.Arguments[0];
                                }

                            case "{argument2}":
                                {
                                    return arguments.Arguments[1];
                                }

                            case "{arguments}":
                                {
                                    // With an empty argument list this gives an empty string.
                                    return String.Join(", ", arguments.Arguments.ToArray());
                                }

                            case "{not}":
                                {
                                    if (!arguments.Not)
                                    {
                                        return String.Empty;
                                    }

                                    return "NOT";
                                }

                            case "{orisnull}":
                                {
                                    if (!arguments.OrIsNull)
                                    {
                                        return String.Empty;
                                    }

                                    // The subject is repeated in the null test, and the
                                    // surrounding spaces keep the clause apart from the text
                                    // around it.
                                    return String.Format(" OR {0} IS NULL ", arguments.Subject);
                                }

                            // Unrecognised tokens are removed from the output rather than left in
                            // place.
                            default:
                                {
                                    return String.Empty;
                                }
                        }
                    }
                 );

            return formattedUsage;
        }

        /// <summary>
        /// Returns the matched text with its first character uppercased when it is lowercase, so
        /// "abc" becomes "Abc".
        /// </summary>
        private static String CapText(Match m)
        {
            String text = m.ToString();

            if (Char.IsLower(text[0]))
            {
                return Char.ToUpper(text[0]) + text.Substring(1, text.Length - 1);
            }

            return text;
        }
    }
}

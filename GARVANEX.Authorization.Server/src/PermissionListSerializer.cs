/*
 * Converts a subsystem's operations, tasks and roles to a compact line-based text and back.
 * Serialization drops duplicates by kind and name, gives each operation and each task a position,
 * and writes the links between them as comma-separated positions instead of nested objects.
 * Deserialization reads the operations section up to the ":" line, then the task lines, and only
 * after both are read turns the stored positions into object references in both directions. Both
 * methods rely on the same layout: operation lines, then ":\n", then one line per task whose
 * positions point into the earlier sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonComponents.Authorization;
using GARVANEX.Common.Extensions;

namespace GARVANEX.Authorization.Server
{
    /// <summary>
    /// Класс, представляющий методы для сериализации и десериализации
    /// прав доступа. Связи между ролями и операциями сериализуются
    /// эффективнее, нежели при обычной сериализации.
    /// </summary>
    public class PermissionListSerializer
    {
        /// <summary>
        /// Every element must be an Operation or a Task, with Role as a kind of task. The
        /// operations and child tasks of every task must also appear in the list by name, otherwise
        /// the index lookups below throw KeyNotFoundException.
        /// </summary>
        public string SerializeSubsystemPermissionsToString(IList<PermissionObject> permissions)
        {
            //Составим список IndexedPermission с указанными правами
            Func<PermissionObject, string> getPrefixFunc =
                p => (p is Operation ? "o" : "t") + ":";
            // The key prefix "o:" or "t:" keeps an operation and a task with the same name apart;
            // within each kind only the first object with a given name is kept.
            var list = permissions
                .GroupBy(p => getPrefixFunc(p) + p.Name)
                .Select(gr => new IndexedPermission { Permission = gr.First() })
                .ToList();

            Dictionary<string, IndexedPermission> uniqueOperations = new Dictionary<string, IndexedPermission>();
            Dictionary<string, IndexedPermission> uniqueTasks = new Dictionary<string, IndexedPermission>();
            // Splits the kept objects by kind into name-keyed tables, which later turn a
            // referenced object's name into its index.
            for (int i = 0; i < list.Count; i++)
            {
                var ip = list[i];
                if (ip.Permission is Operation)
                {
                    if (!uniqueOperations.ContainsKey(ip.Permission.Name))
                        uniqueOperations[ip.Permission.Name] = ip;
                }
                else
                {
                    if (!uniqueTasks.ContainsKey(ip.Permission.Name))
                        uniqueTasks[ip.Permission.Name] = ip;
                }
            }
            //Отранжируем все права по порядковым номерам
            List<IndexedPermission> uniqueOperationsList = uniqueOperations.Values
                .ForAll((ip, idx) => ip.Index = idx)
                .ToList();
            // The Index of each entry is what task lines write, and the reader resolves it as the
            // position of a line in its section, so the indexes must follow the order in which the
            // lists are written below.
            List<IndexedPermission> uniqueTasksList = uniqueTasks.Values
                .ForAll((ip, idx) => ip.Index = idx)
                .ToList();

            //Начнем единовременно сериализовывать операции и задачи
            //в строку в формате, неудобном для человека (зато эффективном)
            //Формат очень простой - каждая операция/роль/задача на своей 
            //строчке, разделяются строки символом \n. Сначала операции,
            //потом символ :, потом роли и задачи.

            //Вначале сериализуем операции. Операция просто два поля, разделенные 
            //вертикальной палочкой |: имя, описание
            Func<string, string> escapeStr = str => (str ?? "").Replace("|", "{bar}");
            // Example: operations A and B, role R with operation B and child task T, and task T
            // with operation A, indexed in that order, give "A|a\nB|b\n:\nr|R|r|1|1\nt|T|t|0|\n".
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < uniqueOperationsList.Count; i++)
            {
                Operation o = (Operation)uniqueOperationsList[i].Permission;
                sb.Append(escapeStr(o.Name));
                sb.Append('|');
                // Only "|" is escaped, as "{bar}". A null name or description is written as an
                // empty string and comes back as empty, not null.
                sb.Append(escapeStr(o.Description));
                sb.Append("\n");
            }

            //Разделим секции операций и заданий разделителем :
            sb.Append(":\n");

            //Теперь серилизуем задания. Она представляет собой последовательность разделенных |
            //полей: тип (роль или задание), имя, описание, операции, задания
            //Операции и задания сериализуем в виде последовательностей через запятую
            //их номеров. Номера разыменовываются по таблицам uniqueOperations и
            //uniqueTasks
            for (int i = 0; i < uniqueTasksList.Count; i++)
            {
                Task t = (Task)uniqueTasksList[i].Permission;
                // 'r' marks a Role and 't' any other task; the reader uses this letter to choose
                // which type to create.
                sb.Append(t is Role ? 'r' : 't');
                sb.Append('|');
                sb.Append(escapeStr(t.Name));
                sb.Append('|');
                sb.Append(escapeStr(t.Description));
                sb.Append('|');
                string opsJoinStr = ",";
                List<Operation> ops = t.Operations;
                // An empty list of operations or child tasks gives an empty field, which the
                // reader accepts because it splits with RemoveEmptyEntries.
                string opsStr = string.Join(opsJoinStr, ops
                    .Select(o => uniqueOperations[o.Name].Index.ToString()).ToArray());
                sb.Append(opsStr);
                sb.Append('|');
                string tasksJoinStr = ",";
                List<Task> tasks = t.ChildTasks;
                string tasksStr = string.Join(tasksJoinStr, tasks
                    .Select(o => uniqueTasks[o.Name].Index.ToString()).ToArray());
                sb.Append(tasksStr);
                sb.Append("\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// The subsystem name is passed separately because the string does not carry it, and every
        /// created object gets it. Any parse error inside the try is rethrown as
        /// InvalidOperationException without the original exception, including a null or empty
        /// string, reading past the end of the string or a non-numeric position.
        /// </summary>
        public List<PermissionObject> DeserializeSubsystemPermissionsFromString(
            string subsystem, string serializedString)
        {
            var deserializedOperationsList = new List<Operation>();
            var deserializedTasksList = new List<TaskWithIndexes>();
            try
            {
                char[] splitChars = new[] { ',' };
                Func<string, string> unescapeStr = str => str.Replace("{bar}", "|");
                int pos = 0;

                bool stringValid = true;
                // Each operation line must have a non-empty name before "|" (the check newPos <=
                // pos also catches a missing "|", which gives -1) and ends at "\n". Its
                // description may be empty.
                while (serializedString[pos] != ':')
                {
                    int newPos = serializedString.IndexOf('|', pos);
                    if (newPos <= pos)
                    {
                        stringValid = false;
                        break;
                    }
                    string operationName = unescapeStr(serializedString.Substring(pos, newPos - pos));
                    pos = newPos + 1;

                    newPos = serializedString.IndexOf('\n', pos);
                    if (newPos < pos)
                    {
                        stringValid = false;
                        break;
                    }
                    string operationDescription = unescapeStr(serializedString.Substring(pos, newPos - pos));
                    pos = newPos + 1;

                    deserializedOperationsList.Add(new Operation
                    {
                        Name = operationName,
                        Description = operationDescription,
                        Subsystem = subsystem,
                        Tasks = new List<Task>()
                    });
                }
                if (!stringValid)
                {
                    throw new InvalidOperationException();
                }
                // The loop ended with pos on ":", so this skips it and the "\n" after it.
                pos += 2;

                // Each task line is a type letter, "|", then name, description, operation
                // positions and child-task positions. As with operations, the name must not be
                // empty but the other fields may be.
                while (pos < serializedString.Length)
                {
                    bool isRole;
                    if (serializedString[pos] == 'r')
                        isRole = true;
                    else if (serializedString[pos] == 't')
                        isRole = false;
                    else
                        throw new InvalidOperationException();
                    pos++;

                    if (serializedString[pos] != '|')
                        throw new InvalidOperationException();
                    pos++;

                    int newPos = serializedString.IndexOf('|', pos);
                    if (newPos <= pos)
                    {
                        stringValid = false;
                        break;
                    }
                    string taskName = unescapeStr(serializedString.Substring(pos, newPos - pos));
                    pos = newPos + 1;

                    newPos = serializedString.IndexOf('|', pos);
                    if (newPos < pos)
                    {
                        stringValid = false;
                        break;
                    }
                    string taskDescription = unescapeStr(serializedString.Substring(pos, newPos - pos));
                    pos = newPos + 1;

                    newPos = serializedString.IndexOf('|', pos);
                    if (newPos < pos)
                    {
                        stringValid = false;
                        break;
                    }
                    string operationsStr = serializedString.Substring(pos, newPos - pos);
                    pos = newPos + 1;

                    newPos = serializedString.IndexOf('\n', pos);
                    if (newPos < pos)
                    {
                        stringValid = false;
                        break;
                    }
                    string tasksStr = serializedString.Substring(pos, newPos - pos);
                    pos = newPos + 1;

                    var ot = new TaskWithIndexes()
                    {
                        Task = isRole ? (Task)new Role() : new Task(),
                    };
                    ot.Task.Name = taskName;
                    ot.Task.Description = taskDescription;
                    ot.Task.Subsystem = subsystem;
                    ot.Task.Operations = new List<Operation>();
                    ot.Task.ChildTasks = new List<Task>();
                    ot.Task.ParentTasks = new List<Task>();
                    // Positions are only stored at this point, because a child task can point to a
                    // line that has not been read yet.
                    ot.OperationsIndexes = operationsStr.Split(splitChars, 
                        StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s)).ToList();
                    ot.ChildTasksIndexes = tasksStr.Split(splitChars, 
                        StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s)).ToList();
                    deserializedTasksList.Add(ot);
                }
                if (!stringValid)
                {
                    throw new InvalidOperationException();
                }
            }
            catch
            {
                throw new InvalidOperationException("Некорректная строка");
            }

            // This second pass is outside the try, so a position beyond the lists that were read
            // throws ArgumentOutOfRangeException directly. Links are added in both directions,
            // operation to task and parent to child. For the line "r|R|r|1|1" in the example, the
            // role gets operation B and child task T, and T gets R as its parent.
            for (int i = 0; i < deserializedTasksList.Count; i++)
            {
                TaskWithIndexes ot = deserializedTasksList[i];
                foreach (int operationIndex in ot.OperationsIndexes)
                {
                    var operation = deserializedOperationsList[operationIndex];
                    ot.Task.Operations.Add(operation);
                    operation.Tasks.Add(ot.Task);
                }
                foreach (int taskIndex in ot.ChildTasksIndexes)
                {
                    var childTask = deserializedTasksList[taskIndex].Task;
                    ot.Task.ChildTasks.Add(childTask);
                    childTask.ParentTasks.Add(ot.Task);
                }
            }

            // Operations come first, then tasks in line order. Union also drops any items that the
            // default equality comparer for PermissionObject treats as equal.
            return deserializedOperationsList.Cast<PermissionObject>()
                .Union(deserializedTasksList.Select(ot => ot.Task).Cast<PermissionObject>())
                .ToList();            
        }

        /// <summary>
        /// Вспомогательный класс, содержащий ссылку на права
        /// и его порядковый номер
        /// </summary>
        private class IndexedPermission
        {
            /// <summary>
            /// The object whose data is written to the string.
            /// </summary>
            public PermissionObject Permission;
            /// <summary>
            /// The position written in task lines in place of a reference.
            /// </summary>
            public int Index;
        }
        
        /// <summary>
        /// Вспомогательный класс, содержащий ссылку на задачу
        /// и массивы индексов операций и заданий, входящих в задачу
        /// </summary>
        private class TaskWithIndexes
        {
            public Task Task;
            /// <summary>
            /// Positions into the operations section, resolved after all lines are read.
            /// </summary>
            public List<int> OperationsIndexes;
            /// <summary>
            /// Positions into the task section, which may point to later lines.
            /// </summary>
            public List<int> ChildTasksIndexes;
        }
    }
}

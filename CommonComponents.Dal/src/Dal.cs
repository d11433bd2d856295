using System;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Serialization;
using System.Transactions;

using CommonComponents.Dal;
using CommonComponents.Dal.ItemConfiguration;
using CommonComponents.Instrumentation;
using CommonComponents.Dal.Configuration;
using CommonComponents.GenericHost;

using CommonComponents.Configuration;

namespace CommonComponents.Dal
{
    /// <summary>
    /// аттрибут, используемый для указания отображения класса на хранимую процедуру в БД
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DbProcedureAttribute : Attribute
    {
        private string name;

        /// <summary>
        /// Конструктор аттрибута
        /// </summary>
        /// <param name="name">Имя процедуры в БД</param>
        public DbProcedureAttribute(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Имя процедуры в БД
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }

    /// <summary>
    /// аттрибут, используемый для указания отображения параметра на хранимую процедуру в БД
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DbParameterAttribute : Attribute
    {
        private int id;
        private string name;
        private string sqlType;
        private int size;
        private int precision;
        private int scale;
        private bool output;
        private string hash;

        /// <summary>
        /// Конструктор аттрибута
        /// </summary>
        /// <param name="name">Имя параметра хранимой процедуры в БД</param>
        public DbParameterAttribute(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Идентификатор параметра(для формирования сигнатуры ключа процедуры) 
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Имя параметра
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Тип параметра
        /// </summary>
        public string SqlType
        {
            get { return sqlType; }
            set { sqlType = value; }
        }

        /// <summary>
        /// Размер параметра
        /// </summary>
        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Разрядность дробной части параметра(для десятичных чисел)
        /// </summary>
        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        /// <summary>
        /// Масштаб параметра(для дробных чисел)
        /// </summary>
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Признак выходного параметра
        /// </summary>
        public bool Output
        {
            get { return output; }
            set { output = value; }
        }

        /// <summary>
        /// Контрольная сумма параметра 
        /// используется для валидации при возможной серилизации в будущих версиях
        /// </summary>
        public string Hash
        {
            get { return hash; }
            set { hash = value; }
        }

    }

    /// <summary>
    /// аттрибут, используемый для указания отображения поля класса на поле выборки из хранимой процедурыв БД
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DbColumnAttribute : Attribute
    {
        private int id;
        private string name;
        private string sqlType;
        private int size;
        private int precision;
        private int scale;
        private string hash;

        /// <summary>
        /// Конструктор аттрибута
        /// </summary>
        /// <param name="name">Имя поля выборки в БД</param>
        public DbColumnAttribute(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Идентификатор поля, используется для формирования ключа процедуры
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Имя поля выборки 
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Тип поля
        /// </summary>
        public string SqlType
        {
            get { return sqlType; }
            set { sqlType = value; }
        }

        /// <summary>
        /// Размер поля
        /// </summary>
        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Разрядность дробной части поля(для десятичных чисел)
        /// </summary>
        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        /// <summary>
        /// Масштаб поля(для дробных чисел)
        /// </summary>
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Контрольная сумма параметра 
        /// используется для валидации при возможной серилизации в будущих версиях
        /// </summary>
        public string Hash
        {
            get { return hash; }
            set { hash = value; }
        }
    }
}

namespace CommonComponents.Dal.Utility
{
    /// <summary>
    /// Оболочка для выполнения команд SQL через DAL
    /// </summary>
    public sealed class DalSqlCommandWrapper : BaseDalCommand
    {
        BaseDalCommandCache commandCache;
        SqlCommand command;

        /// <summary>
        /// Возвращает команду SQL
        /// </summary>        
        public SqlCommand Command
        {
            get
            {
                return command;
            }
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="DalSqlCommandWrapper"/>.
        /// </summary>
        /// <param name="command">Команда SQL для обертки</param>
        public DalSqlCommandWrapper(SqlCommand command)
            : this("UserDalCommand", command)
        { ;  }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="DalSqlCommandWrapper"/>.
        /// </summary>
        /// <param name="moduleName">Имя программного модуля использующего обертку(для группировки метрик по факаду)</param>
        /// <param name="command">Команда SQL для обертки</param>
        public DalSqlCommandWrapper(string moduleName, SqlCommand command)
        {
            if (String.IsNullOrEmpty(moduleName))
                throw new ArgumentNullException("moduleName");

            if (command == null)
                throw new ArgumentNullException("command");

            // Plain text commands carry no procedure name to parse, so they must use the
            // constructor that takes the schema and object names explicitly.
            if (command.CommandType != CommandType.StoredProcedure)
                throw new InvalidOperationException("Используйте другой конструктор");

            string cmdText = command.CommandText;
            // Only the first two dot-separated parts are read: "[sales].[GetOrder]" gives schema
            // "sales" and name "GetOrder"; a three-part name "db.sales.GetOrder" gives schema "db"
            // and name "sales".
            string[] namesInfo = cmdText.Split('.');

            // A name without a schema part, such as "GetOrder", falls back to the "dbo" schema.
            string schemaName = "dbo";
            string spName = String.Empty;

            if(namesInfo.Length > 1)
            {
                schemaName = namesInfo[0].Trim('[', ']');
                spName = namesInfo[1].Trim('[', ']');
            }
            else
            {
                spName = namesInfo[0].Trim('[', ']');
            }            

            // The empty second argument is passed the same way by the four-argument constructor,
            // so both build the cache with identical shape.
            this.commandCache = new BaseDalCommandCache(moduleName, String.Empty, schemaName, spName);            
            this.command = command;
        }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="DalSqlCommandWrapper"/>.
        /// </summary>
        /// <param name="moduleName">Имя программного модуля использующего обертку(для группировки метрик по факаду)</param>
        /// <param name="schemaName">Имя схемы, к которой принадлежит выполняемый объект</param>
        /// <param name="objectName">Имя выполняемого объекта</param>
        /// <param name="command">Команда SQL для обертки</param>
        public DalSqlCommandWrapper(string moduleName, string schemaName, string objectName, SqlCommand command)
            :this (new BaseDalCommandCache(moduleName, String.Empty, schemaName, objectName), command)
        { ;  }

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="DalSqlCommandWrapper"/>.
        /// </summary>
        /// <param name="baseDalCommandCache">Кэш, содержащий информаци команде, необходимую для выполнения запроса</param>
        /// <param name="command">Команда SQL для обертки</param>
        public DalSqlCommandWrapper(BaseDalCommandCache baseDalCommandCache, SqlCommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            if (Object.ReferenceEquals(baseDalCommandCache, null))
                throw new ArgumentNullException("baseDalCommandCache");

            this.commandCache = baseDalCommandCache;            
            this.command = command;
        }

        /// <inheritdoc/>
        protected override BaseDalCommandCache GetCommandCache()
        {
            return this.commandCache;
        }

        /// <inheritdoc/>
        protected override SqlCommand CreateCommand()
        {
            // The same wrapped instance is returned on every call; no new command is created per
            // execution.
            return this.command;
        }


        /// <inheritdoc/>
        protected override void Bind(SqlCommand command)
        {
            // Both base hooks are still called, in this order, although the wrapper binds no
            // parameters of its own.
            base.BeforeBind(command);
            base.AfterBind(command);
        }

        /// <inheritdoc/>
        protected override void Unbind(SqlCommand command)
        {
            base.BeforeUnBind(command);
            base.AfterUnBind(command);
        }

        /// <summary>
        /// Выполняет запрос синхронно.
        /// </summary>
        /// <returns>Количество задействованных строк(см. <see cref="IDalEngineService"/>)</returns>
        public int Execute()
        {
            // The engine is resolved from the host on each call, so DalEngineModule must have
            // registered IDalEngineService first.
            IDalEngineService svc = Host.Services.Resolve<IDalEngineService>();
            return svc.Execute(this);
        }
    }
}

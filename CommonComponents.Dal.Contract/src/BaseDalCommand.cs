using System;
using System.Data.SqlClient;

namespace CommonComponents.Dal
{
	/// <summary>
	/// Class BaseDalCommand
	/// </summary>
    public abstract class BaseDalCommand : IInternalDalCommand
    {
        /// <summary>
        /// Factory method. Create cache of DalCommand. 
        /// Use exemple : return new DalCommandCache("MODULE", "SchemaName", "objectname");
        /// or: return new DalCommandCache("OTHERMODULE","MODULE",  "SchemaName", "objectname");
        /// </summary>
        /// <returns>BaseDalCommandCache</returns>
        protected abstract BaseDalCommandCache GetCommandCache();
        /// <summary>
        /// Creates the command.
        /// </summary>
        /// <returns>SqlCommand.</returns>
        protected abstract SqlCommand CreateCommand();
        /// <summary>
        /// Binds the specified command.
        /// </summary>
        /// <param name="command">The command.</param>
        protected abstract void Bind(SqlCommand command);
        /// <summary>
        /// Unbinds the specified command.
        /// </summary>
        /// <param name="command">The command.</param>
        protected abstract void Unbind(SqlCommand command);

        /// <summary>
        /// Gets the Dal object name.
        /// </summary>
        /// <value>The Dal object name.</value>
        public ReadOnlyDalObjectName DalObjectName
        {
            get
            {
                // The cache comes from the derived factory method on every access, so the name
                // reflects whatever that method returns each time.
                BaseDalCommandCache cache = GetCommandCache();
                return cache.DalObjectName;
            }
        }

        /// <summary>
        /// Befores the bind.
        /// </summary>
        /// <param name="command">The command.</param>
        protected void BeforeBind(SqlCommand command)
        {

        }

        /// <summary>
        /// Afters the bind.
        /// </summary>
        /// <param name="command">The command.</param>
        protected void AfterBind(SqlCommand command)
        {

        }

        /// <summary>
        /// Befores the un bind.
        /// </summary>
        /// <param name="command">The command.</param>
        protected void BeforeUnBind(SqlCommand command)
        {

        }

        /// <summary>
        /// Afters the un bind.
        /// </summary>
        /// <param name="command">The command.</param>
        protected void AfterUnBind(SqlCommand command)
        {

        }

        /// <summary>
        /// Binds the parameter.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="command">The command.</param>
        /// <param name="field">The field.</param>
        protected void BindParameter(string name, SqlCommand command, object field)
        {
            try
            {
                // The field must implement IDalType; any other object fails the cast and is
                // reported as a bind error for this parameter. A default (unset) field binds as
                // null.
                command.Parameters[name].SqlValue = ((IDalType) field).BindValue;
            }
            catch (StackOverflowException)
            {
                // Fatal runtime exceptions are rethrown unchanged so they are never wrapped as
                // ordinary bind errors.
                throw;
            }
            catch (ExecutionEngineException)
            {
                throw;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Every other failure, including an unknown parameter name or a wrong field type,
                // becomes a DalBindException naming the object and the parameter.
                throw new DalBindException(this.DalObjectName, name, e);
            }
        }

        /// <summary>
        /// Binds the parameter.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="command">The command.</param>
        /// <param name="field">The field.</param>
        protected void BindParameter(int index, SqlCommand command, object field)
        {
            try
            {
                // Same as the name-based overload, but the parameter is looked up by position.
                command.Parameters[index].SqlValue = ((IDalType) field).BindValue;
            }
            catch (StackOverflowException)
            {
                throw;
            }
            catch (ExecutionEngineException)
            {
                throw;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Reading the parameter name here can throw again if the index itself was out of
                // range, replacing the bind exception.
                throw new DalBindException(this.DalObjectName, command.Parameters[index].ParameterName, e);
            }
        }

        /// <summary>
        /// Uns the bind parameter.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="command">The command.</param>
        /// <param name="field">The field.</param>
        protected void UnBindParameter(string name, SqlCommand command, object field)
        {
            // An output parameter value flows back into the field; a null SqlValue leaves the
            // field in the default (unset) state.
            try
            {
                ((IDalType)field).BindValue = command.Parameters[name].SqlValue;
            }
            catch (StackOverflowException)
            {
                throw;
            }
            catch (ExecutionEngineException)
            {
                throw;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Failures while copying a value back are reported as DalUnbindException with the
                // parameter name.
                throw new DalUnbindException(this.DalObjectName, name, e);
            }
        }

        /// <summary>
        /// Uns the bind parameter.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="command">The command.</param>
        /// <param name="field">The field.</param>
        protected void UnBindParameter(int index, SqlCommand command, object field)
        {
            // Positional counterpart of the name-based unbind.
            try
            {
                ((IDalType)field).BindValue = command.Parameters[index].SqlValue;
            }
            catch (StackOverflowException)
            {
                throw;
            }
            catch (ExecutionEngineException)
            {
                throw;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception e)
            {
                // As in binding, an out-of-range index throws again while building the message.
                throw new DalUnbindException(this.DalObjectName, command.Parameters[index].ParameterName, e);
            }

        }

        /// <summary>
        /// Creates the parameter.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dbType">Type of the db.</param>
        /// <param name="size">The size.</param>
        /// <param name="precision">The precision.</param>
        /// <param name="scale">The scale.</param>
        /// <param name="direction">The direction.</param>
        /// <returns>SqlParameter.</returns>
        protected SqlParameter CreateParameter(string name, System.Data.SqlDbType dbType, int size, byte precision, byte scale, System.Data.ParameterDirection direction)
        {
            // Size is given to the constructor; precision, scale and direction are set afterwards
            // and apply to every type, even where SQL Server ignores them.
            SqlParameter param = new SqlParameter(name, dbType, size);
            param.Precision = precision;
            param.Scale = scale;
            param.Direction = direction;

            return param;
        }


        /// <summary>
        /// Written only through the internal interface, so callers outside the library can read the
        /// count but not set it.
        /// </summary>
        private int recordsAffected;

        /// <summary>
        /// Gets the records affected.
        /// </summary>
        /// <value>The records affected.</value>
        public int RecordsAffected
        {
            get
            {
                return recordsAffected;
            }
        }
        /// <summary>
        /// Explicit interface members expose the protected hooks to the connector without making
        /// them public.
        /// </summary>
        SqlCommand IInternalDalCommand.CreateCommandInternal()
        {
            return this.CreateCommand();
        }

        void IInternalDalCommand.BindInternal(SqlCommand command)
        {
            this.Bind(command);
        }

        void IInternalDalCommand.UnbindInternal(SqlCommand command)
        {
            this.Unbind(command);
        }

        int IInternalDalCommand.RecordsAffectedInternal
        {
            get
            {
                return recordsAffected;
            }
            set
            {
                recordsAffected = value;
            }
        }

        BaseDalCommandCache IInternalDalCommand.CommandCacheInternal
        {
            get
            {
                return this.GetCommandCache();
            }
        }

        /// <summary>
        /// Not referenced by the members of this class.
        /// </summary>
        private object Locker = new object();
    }
    
}

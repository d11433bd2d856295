/*
 * Keeps a local SQL Server Compact cache of notifications in three tables: Notifications,
 * RecipientTasks and NotificationsParameters, with child rows linked to their notification by
 * notificationID. Every method that touches the database uses one lazily created connection, opens
 * it on entry, closes it in finally and rethrows any failure as NotificationsCacheExeption. Each
 * row carries a must_be_updated flag. AddNotification takes the flag from its argument,
 * SetUserProcessingStatusOfNotification and SetMustBeUpdatedStatus set it to 1, and
 * ResetMustBeUpdatedStatusIfNeed clears it. GetNotificationsToUpdateAtServer reads flagged rows,
 * and Purge removes only processed rows that are not flagged. GetAllNotifications rebuilds full
 * notifications by joining the three tables in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using System.Globalization;
using CommonComponents.EventNotifications;

namespace GARVANEX.EventNotifications
{
    internal class UserNotificationsCacheDAL : IDisposable
    {
        /// <summary>
        /// Версия кэша, с которой начался отсчёт. Кэши с номером версии раньше EarliestVersion отбрасываются.
        /// </summary>
        private const string EarliestVersion = "0.0.0.0";

        /// <summary>
        /// Cached after it is first built, so the cache file path is resolved only once per
        /// instance.
        /// </summary>
        string _connectionString;
        private static readonly Encoding OurEncoding = Encoding.UTF8;

        private string ConnectionString
        {
            get
            {
                if (string.IsNullOrEmpty(_connectionString))
                {
                    // The path comes from CurrentUserNotificationCachePathCreator on first access
                    // only, so a later change to that path is not seen by this instance.
                    _connectionString = string.Format("Data Source = {0};Persist Security Info=False", CurrentUserNotificationCachePathCreator.GetUserNotificationCacheFullPath());        
                }

                return _connectionString;
            }
        }

        private SqlCeConnection _sqlCeConnection;

        /// <summary>
        /// One SqlCeConnection is created on first use and shared by every method. The methods
        /// close it in finally but do not dispose it, so the next call reopens the same object.
        /// </summary>
        private SqlCeConnection SqlCeConnection
        {
            get
            {
                if (_sqlCeConnection == null)
                {
                    _sqlCeConnection = new SqlCeConnection();
                    _sqlCeConnection.ConnectionString = ConnectionString;
                }
                return _sqlCeConnection;
            }
        }

        /// <summary>
        /// Добавляет в кеш информацию об уведомлении.
        /// Так же добавляет параметры и получателей уведомления в соответствующие таблицы
        /// </summary>
        /// <param name="notification">Уведомление которое необходимо сохранить в кеше.</param>
        /// <param name="mustBeUpdatedAtServer">Необходимо ли обновить статус на сервере</param>        
        public void AddNotification(CachedEventNotification notification, NotificationDeliveryConfirmationStatus deliveryConfirmationStatus, NotificationUserProcessingStatus userProcessingStatus, bool mustBeUpdatedAtServer)
        {
            SqlCeTransaction transaction = null;
            try
            {
                if (SqlCeConnection.State != ConnectionState.Open)
                {
                    SqlCeConnection.Open();
                }
                transaction = SqlCeConnection.BeginTransaction();
                // The same command, with the transaction attached, is passed to both helper
                // methods. This way the notification row, its recipient tasks and its parameters
                // commit or roll back together.
                using (SqlCeCommand insert_cmd = SqlCeConnection.CreateCommand())
                {
                    insert_cmd.Transaction = transaction;
                    insert_cmd.CommandText = "INSERT INTO Notifications (id, message, message_format, creation_datetime, user_processing_status, sender_name, sender_friendly_name, must_be_updated, type_name, type_friendly_name) VALUES (@id, @message, @message_format, @creation_datetime, @user_processing_status, @sender_name, @sender_friendly_name, @must_be_updated, @type_name, @type_friendly_name)";
                    insert_cmd.Parameters.Add(new SqlCeParameter("id", notification.Id));
                    insert_cmd.Parameters.Add(new SqlCeParameter("message", notification.Message));
                    insert_cmd.Parameters.Add(new SqlCeParameter("message_format", notification.MessageFormat));
                    insert_cmd.Parameters.Add(new SqlCeParameter("creation_datetime", notification.CreationDateTime));
                    insert_cmd.Parameters.Add(new SqlCeParameter("sender_name", notification.Sender.Name));
                    insert_cmd.Parameters.Add(new SqlCeParameter("sender_friendly_name", notification.Sender.FriendlyName));
                    insert_cmd.Parameters.Add(new SqlCeParameter("user_processing_status", userProcessingStatus));
                    // The delivery_confirmation_status parameter is added to the command, but the
                    // INSERT text does not reference it.
                    insert_cmd.Parameters.Add(new SqlCeParameter("delivery_confirmation_status", deliveryConfirmationStatus));
                    // The parameter is typed TinyInt and given the bool, so true is stored as 1
                    // and false as 0. These are the values that Purge and
                    // GetNotificationsToUpdateAtServer filter on.
                    insert_cmd.Parameters.Add(new SqlCeParameter("must_be_updated", SqlDbType.TinyInt));
                    insert_cmd.Parameters["must_be_updated"].Value = mustBeUpdatedAtServer;
                    insert_cmd.Parameters.Add(new SqlCeParameter("type_name", notification.Type.Name));
                    insert_cmd.Parameters.Add(new SqlCeParameter("type_friendly_name", notification.Type.FriendlyName));
                    insert_cmd.ExecuteScalar();
                    // A null collection is skipped, and an empty one inserts nothing. Tasks are
                    // inserted before parameters, and each helper replaces the command text and
                    // parameters left by the step before it.
                    if (notification.RecipientTasks != null)
                    {
                        ExecuteInsertRecipientTasksCommand(notification, insert_cmd);
                    }
                    if (notification.Parameters != null)
                    {
                        ExecuteInsertNotificationParametersCommand(notification, insert_cmd);
                    }
                    // Commit runs only after every insert has succeeded. Any failure in a child
                    // insert lands in catch, which undoes the notification row as well.
                    transaction.Commit();
                }
            }

            catch (Exception ex)
            {
                // transaction stays null if Open or BeginTransaction throws, so Rollback is skipped
                // in that case.
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                // The caught exception is formatted into the resource message as an argument.
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileAddingNotifications, ex);
                throw new NotificationsCacheExeption(message);
            }
            finally
            {
                // This runs after both commit and rollback, so the connection is closed on every
                // exit.
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
        }

        private void ExecuteInsertNotificationParametersCommand(CachedEventNotification notification, SqlCeCommand insert_cmd)
        {
            // Clear drops the parameters of the previous statement, whose names do not match this
            // INSERT.
            insert_cmd.Parameters.Clear();
            insert_cmd.CommandText = "INSERT INTO NotificationsParameters (parameterName, parameterValue, notificationID) VALUES (@parameterName, @parameterValue, @notificationID)";
            insert_cmd.Parameters.Add(new SqlCeParameter("notificationID", notification.Id));
            insert_cmd.Parameters.Add(new SqlCeParameter("parameterName", SqlDbType.NVarChar));
            // Values are stored as UTF-8 bytes in an Image column. TuneNotifications decodes them
            // with the same OurEncoding, so the two must stay in step.
            insert_cmd.Parameters.Add(new SqlCeParameter("parameterValue", SqlDbType.Image));

            // The parameters are added once, and only their values change for each key, so the
            // statement runs once per dictionary entry. Example: three keys give three inserts
            // with the same notificationID.
            foreach (string key in notification.Parameters.Keys)
            {
                insert_cmd.Parameters["parameterName"].Value = key;
                insert_cmd.Parameters["parameterValue"].Value = OurEncoding.GetBytes(notification.Parameters[key]);
                insert_cmd.ExecuteNonQuery();
            }
        }

        private void ExecuteInsertRecipientTasksCommand(CachedEventNotification notification, SqlCeCommand insert_cmd)
        {
            insert_cmd.Parameters.Clear();
            insert_cmd.CommandText = "INSERT INTO RecipientTasks (taskName, taskFriendlyName, taskSubsystem, taskPublicNode, notificationID, taskParameter) VALUES (@taskName, @taskFriendlyName, @taskSubsystem, @taskPublicNode, @notificationID, @taskParameter)";
            insert_cmd.Parameters.Add(new SqlCeParameter("notificationID", notification.Id));
            // Empty strings are placeholders that fix the parameter names. Each value is
            // overwritten for every task in the loop.
            insert_cmd.Parameters.Add(new SqlCeParameter("taskName", string.Empty));
            insert_cmd.Parameters.Add(new SqlCeParameter("taskFriendlyName", string.Empty));
            insert_cmd.Parameters.Add(new SqlCeParameter("taskSubsystem", string.Empty));
            insert_cmd.Parameters.Add(new SqlCeParameter("taskPublicNode", string.Empty));
            insert_cmd.Parameters.Add(new SqlCeParameter("taskParameter", string.Empty));

            foreach (RecipientTask recipientTask in notification.RecipientTasks)
            {
                insert_cmd.Parameters["taskName"].Value = recipientTask.Name;
                insert_cmd.Parameters["taskFriendlyName"].Value = recipientTask.FriendlyName;
                insert_cmd.Parameters["taskSubsystem"].Value = recipientTask.SubsystemName;
                insert_cmd.Parameters["taskPublicNode"].Value = recipientTask.NodePublicName;
                insert_cmd.Parameters["taskParameter"].Value = recipientTask.ParameterName;
                // One row is inserted per RecipientTask, in the order in which RecipientTasks
                // enumerates them.
                insert_cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Удаляет записи из кэша с указанным user_processing_status и с must_be_updated = 0
        /// </summary>
        public void Purge()
        {
            // No transaction is used, so each of the three deletes takes effect on its own. A
            // failure after the first delete leaves that delete applied.
            try
            {
                if (SqlCeConnection.State != ConnectionState.Open)
                {
                    SqlCeConnection.Open();
                }

                using (SqlCeCommand delete_cmd = SqlCeConnection.CreateCommand())
                {
                    // Both parameters are shared by all three statements. Only Processed rows with
                    // must_be_updated 0 are removed, so rows still flagged for the server stay in
                    // the cache.
                    delete_cmd.Parameters.Add(new SqlCeParameter("user_processing_status", NotificationUserProcessingStatus.Processed));
                    delete_cmd.Parameters.Add(new SqlCeParameter("must_be_updated", SqlDbType.TinyInt));
                    delete_cmd.Parameters["must_be_updated"].Value = 0;

                    // The child tables are cleared first because their subqueries look up ids in
                    // Notifications. If Notifications were deleted first, the subqueries would
                    // match nothing and the child rows would stay.
                    delete_cmd.CommandText = "DELETE FROM RecipientTasks WHERE notificationID IN (SELECT id FROM Notifications WHERE (user_processing_status = @user_processing_status and must_be_updated = @must_be_updated))";
                    delete_cmd.ExecuteNonQuery();

                    delete_cmd.CommandText = "DELETE FROM NotificationsParameters WHERE notificationID IN (SELECT id FROM Notifications WHERE (user_processing_status = @user_processing_status and must_be_updated = @must_be_updated))";
                    delete_cmd.ExecuteNonQuery();

                    delete_cmd.CommandText = "DELETE FROM Notifications WHERE (user_processing_status = @user_processing_status and must_be_updated = @must_be_updated)";
                    delete_cmd.ExecuteNonQuery();
                }
            }

            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileCleaningCache, ex);
                throw new NotificationsCacheExeption(message);
            }

            finally
            {
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
        }

        public List<CachedEventNotification> GetAllNotifications()
        {
            try
            {
                if (SqlCeConnection.State != ConnectionState.Open)
                {
                    SqlCeConnection.Open();
                }

                using (SqlCeCommand select_cmd = SqlCeConnection.CreateCommand())
                {
                    using (DataTable notificationsTable = new DataTable())
                    {
                        using (DataTable recipientTasksTable = new DataTable())
                        {
                            using (DataTable notificationsParametersTable = new DataTable())
                            {
                                // Rows with user_processing_status 2 are left out. The rest come
                                // newest first, and TuneNotifications keeps that order.
                                select_cmd.CommandText = "SELECT Notifications.* FROM Notifications where (NOT(Notifications.user_processing_status = 2)) ORDER BY Notifications.creation_datetime DESC";
                                using (SqlCeDataAdapter notificationDataAdapter = new SqlCeDataAdapter(select_cmd))
                                {
                                    notificationDataAdapter.Fill(notificationsTable);
                                }
                                // Every recipient task and every parameter is loaded, including
                                // those of the excluded notifications. TuneNotifications later
                                // picks out the rows that belong to each notification.
                                select_cmd.CommandText = "SELECT RecipientTasks.* FROM RecipientTasks";
                                using (SqlCeDataAdapter recipientTasksDataAdapter = new SqlCeDataAdapter(select_cmd))
                                {
                                    recipientTasksDataAdapter.Fill(recipientTasksTable);
                                }
                                select_cmd.CommandText = "SELECT NotificationsParameters.* FROM NotificationsParameters";
                                using (SqlCeDataAdapter parametersAdapter = new SqlCeDataAdapter(select_cmd))
                                {
                                    parametersAdapter.Fill(notificationsParametersTable);
                                }
                                // The return passes through finally, so the connection is closed
                                // only after all three tables are filled and joined.
                                return TuneNotifications(notificationsTable, recipientTasksTable, notificationsParametersTable);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileSelectingNotifications, ex);
                throw new NotificationsCacheExeption(message);
            }

            finally
            {
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
        }

        public bool NotificationExistsInCache(Guid notificationID)
        {
            try
            {
                if (SqlCeConnection.State != ConnectionState.Open)
                {
                    SqlCeConnection.Open();
                }
                using (SqlCeCommand select_cmd = SqlCeConnection.CreateCommand())
                {
                    select_cmd.CommandText = "SELECT Notifications.id FROM Notifications where (Notifications.id = @id)";
                    select_cmd.Parameters.Add(new SqlCeParameter("id", notificationID));

                    // ExecuteScalar yields null when no row matches, so the result is true exactly
                    // when a Notifications row with this id exists.
                    object val = select_cmd.ExecuteScalar();
                    return val != null;
                }
            }

            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileDefineIfNotificationExists, notificationID, ex);
                throw new NotificationsCacheExeption(message);
            }

            finally
            {
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
        }

        /// <summary>
        /// For each notification row, selects the task rows and parameter rows whose notificationID
        /// equals the row's id, then builds a CachedEventNotification from them. The direct casts
        /// assume no DBNull in the columns read. A null value makes a cast throw, and
        /// GetAllNotifications wraps that error.
        /// </summary>
        private List<CachedEventNotification> TuneNotifications(DataTable notificationsTable, DataTable recipientTasksTable, DataTable parametersTable)
        {
            List<CachedEventNotification> notifications = new List<CachedEventNotification>();

            foreach (DataRow notificationRow in notificationsTable.Rows)
            {
                // The id is written into the filter expression as a quoted string and compared
                // with each row's notificationID.
                DataRow[] recipientTasksRows = recipientTasksTable.Select(string.Format("notificationID='{0}'", notificationRow["id"]));
                List<RecipientTask> recipientTasks = new List<RecipientTask>();
                foreach (DataRow recipientTaskRow in recipientTasksRows)
                {
                    recipientTasks.Add(new RecipientTask((string)recipientTaskRow["taskName"], (string)recipientTaskRow["taskFriendlyName"], (string)recipientTaskRow["taskSubsystem"], (string)recipientTaskRow["taskPublicNode"], (string)recipientTaskRow["taskParameter"]));
                }

                DataRow[] parameterRows = parametersTable.Select(string.Format("notificationID='{0}'", notificationRow["id"]));
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                foreach (DataRow parameterRow in parameterRows)
                {
                    string parameterName = (string)parameterRow["parameterName"];
                    // A repeated parameter name for one notification throws instead of
                    // overwriting. Example: two rows named "a" for the same id abort the whole
                    // read.
                    if (parameters.ContainsKey((string)parameterRow["parameterName"]))
                    {
                        throw new Exception(string.Format("Коллекция параметров уведомления {0} уже содержит параметр с именем {1}", notificationRow["id"], parameterName));
                    }
                    // Decoding with OurEncoding reverses the UTF-8 encoding applied when the
                    // parameter was inserted.
                    parameters.Add((string)parameterRow["parameterName"], OurEncoding.GetString((byte[])parameterRow["parameterValue"]));

                }

                // The constructor takes its arguments in this order: message, format, tasks, id,
                // status, creation time, sender, type, parameters.
                // GetNotificationsToUpdateAtServer uses the same order.
                notifications.Add(new CachedEventNotification(
                                                        (string)notificationRow["message"], 
                                                        (MessageFormat)notificationRow["message_format"],
                                                        recipientTasks, 
                                                        (Guid)notificationRow["id"], 
                                                        (NotificationUserProcessingStatus)notificationRow["user_processing_status"],
                                                        (DateTime)notificationRow["creation_datetime"], 
                                                        new Sender((string)notificationRow["sender_name"], (string)notificationRow["sender_friendly_name"]), 
                                                        new NotificationType((string)notificationRow["type_name"], (string)notificationRow["type_friendly_name"]), 
                                                        parameters));
            }
            return notifications;
        }

        /// <summary>
        /// Returns only header data for flagged rows. Recipient tasks and parameters come back
        /// empty because the child tables are not read.
        /// </summary>
        public List<CachedEventNotification> GetNotificationsToUpdateAtServer()
        {
            List<CachedEventNotification> notifications = new List<CachedEventNotification>();
            try
            {
                if (SqlCeConnection.State != ConnectionState.Open)
                {
                    SqlCeConnection.Open();
                }

                using (SqlCeCommand select_cmd = SqlCeConnection.CreateCommand())
                {
                    select_cmd.CommandText = "SELECT  Notifications.* FROM Notifications where (Notifications.must_be_updated = 1)";

                    // Columns are read by ordinal, which assumes this column order: id, message,
                    // message_format, user_processing_status, creation_datetime, sender_name,
                    // sender_friendly_name, an unread column at 7, type_name, type_friendly_name.
                    // Changing the table's column order breaks these reads.
                    SqlCeDataReader selectRowsReader = select_cmd.ExecuteReader();
                    while (selectRowsReader.Read())
                    {
                        Sender sender = new Sender(selectRowsReader.GetString(5), selectRowsReader.GetString(6));
                        NotificationType type = new NotificationType(selectRowsReader.GetString(8), selectRowsReader.GetString(9));
                        CachedEventNotification notification = new CachedEventNotification(selectRowsReader.GetString(1), (MessageFormat)selectRowsReader.GetInt32(2), new List<RecipientTask>(0), selectRowsReader.GetGuid(0),
                            (NotificationUserProcessingStatus)selectRowsReader.GetInt32(3), selectRowsReader.GetDateTime(4), sender, type, new Dictionary<string, string>());
                        notifications.Add(notification);
                    }
                    return notifications;
                }
            }

            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileSelectingNotifications, ex);
                throw new NotificationsCacheExeption(message);
            }

            finally
            {
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
        }

        public Dictionary<Guid, NotificationUserProcessingStatus> GetNotificationsForUpdatingUserStatus()
        {
            Dictionary<Guid, NotificationUserProcessingStatus> notifications = new Dictionary<Guid, NotificationUserProcessingStatus>();
            try
            {
                // Open is called without a state check here, unlike AddNotification, so the
                // connection must be closed on entry. Opening an already open connection throws,
                // and that error is wrapped like any other.
                SqlCeConnection.Open();
                using (SqlCeCommand select_cmd = SqlCeConnection.CreateCommand())
                {
                    select_cmd.CommandText = "SELECT Notifications.id, Notifications.user_processing_status FROM Notifications WHERE must_update_user_processing_status='1'";

                    SqlCeDataReader selectRowsReader = select_cmd.ExecuteReader();
                    while (selectRowsReader.Read())
                    {
                        // Dictionary.Add throws on a repeated id, so two rows with the same id
                        // fail the whole call.
                        notifications.Add(selectRowsReader.GetGuid(0), (NotificationUserProcessingStatus)selectRowsReader.GetInt32(1));
                    }
                }
            }

            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileGetNotificationsForUpdatingUserStatus, ex);
                throw new NotificationsCacheExeption(message);
            }

            finally
            {
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
            // The dictionary is returned after finally has closed the connection. On failure,
            // catch rethrows and nothing is returned.
            return notifications;
        }

        public void SetUserProcessingStatusOfNotification(Guid id, NotificationUserProcessingStatus userProcessingStatus)
        {
            try
            {
                // Same precondition as GetNotificationsForUpdatingUserStatus: the shared
                // connection must be closed on entry.
                SqlCeConnection.Open();
                using (SqlCeCommand update_cmd = SqlCeConnection.CreateCommand())
                {
                    // Setting must_be_updated to 1 together with the status places the row in
                    // GetNotificationsToUpdateAtServer and keeps Purge from deleting it until the
                    // flag is reset. An id with no matching row updates nothing and raises no
                    // error.
                    update_cmd.CommandText = "UPDATE Notifications SET user_processing_status = @user_processing_status, must_be_updated = @must_be_updated WHERE (id = @id)";

                    update_cmd.Parameters.Add(new SqlCeParameter("id", id));
                    update_cmd.Parameters.Add(new SqlCeParameter("user_processing_status", userProcessingStatus));
                    update_cmd.Parameters.Add(new SqlCeParameter("must_be_updated", 1));
                    update_cmd.ExecuteScalar();
                }
            }

            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileUserStatusChanging, ex);
                throw new NotificationsCacheExeption(message);
            }

            finally
            {
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
        }

        public void SetMustBeUpdatedStatus(Guid notificationID)
        {
            try
            {
                SqlCeConnection.Open();
                using (SqlCeCommand update_cmd = SqlCeConnection.CreateCommand())
                {
                    // Flags the row for the server without changing its status. An unknown id
                    // changes nothing.
                    update_cmd.CommandText = "UPDATE Notifications SET must_be_updated = '1' WHERE (id = @id)";
                    update_cmd.Parameters.Add(new SqlCeParameter("id", notificationID));
                    
                    update_cmd.ExecuteScalar();
                }
            }

            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileSetMustBeUpdatedStatus, notificationID, ex);
                throw new NotificationsCacheExeption(message);
            }

            finally
            {
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
        }

        /// <summary>
        /// Clears must_be_updated only if the cached status still equals
        /// notification.UserProcessingStatus, so a status that changed in the cache after the
        /// notification was read keeps its flag. Example: the notification carries Processed but
        /// the cache now holds NotProcessed; the select finds no row, the method returns, and the
        /// flag stays 1.
        /// </summary>
        public void ResetMustBeUpdatedStatusIfNeed(CachedEventNotification notification, NotificationDeliveryConfirmationStatus confirmationStatus)
        {

            try
            {
                SqlCeConnection.Open();
                using (SqlCeCommand update_cmd = SqlCeConnection.CreateCommand())
                {
                    using (SqlCeCommand select_cmd = SqlCeConnection.CreateCommand())
                    {
                        select_cmd.CommandText = "SELECT id FROM Notifications WHERE (Notifications.id=@id AND user_processing_status = @user_processing_status)";
                        select_cmd.Parameters.Add(new SqlCeParameter("id", notification.Id));
                        select_cmd.Parameters.Add(new SqlCeParameter("user_processing_status", (int)notification.UserProcessingStatus));
                        // The reader is disposed before the update runs on the same connection.
                        using (SqlCeDataReader reader = select_cmd.ExecuteReader())
                        {
                            if (reader.Read() == false)
                            {
                                // Returning inside try still runs finally, so the connection is
                                // closed on this path too.
                                return;
                            }
                        }
                    }

                    // Once the flag is cleared, a row whose status is Processed becomes eligible
                    // for Purge.
                    update_cmd.CommandText = "UPDATE Notifications SET must_be_updated = 0 WHERE (id = @id)";
                    update_cmd.Parameters.Add(new SqlCeParameter("id", notification.Id));
                    update_cmd.ExecuteScalar();
                }
            }

            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Messages.ErrorWhileDeliveryStatusChanging, ex);
                throw new NotificationsCacheExeption(message);
            }

            finally
            {
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
        }

        public string GetCacheVersion()
        {
            string result = null;
            try
            {
                SqlCeConnection.Open();
                using (SqlCeCommand select_cmd = SqlCeConnection.CreateCommand())
                {
                    select_cmd.CommandText = "select count(*) from INFORMATION_SCHEMA.TABLES where table_name='Version'";
                    int queryResult = Convert.ToInt32(select_cmd.ExecuteScalar());
                    if (queryResult < 1)
                    {
                       return EarliestVersion;
                    }
                    select_cmd.CommandText = "select Version.version from Version";
                    SqlCeDataReader selectRowsReader = select_cmd.ExecuteReader();
                    // Every row is read and the last one read wins. An empty Version table leaves
                    // result null.
                    while (selectRowsReader.Read())
                    {
                        result = selectRowsReader.GetString(0);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message of the caught exception is kept here. The other methods instead
                // format the whole exception into a resource string.
                throw new NotificationsCacheExeption(e.Message);
            }
            finally
            {
                if (SqlCeConnection.State == ConnectionState.Open)
                {
                    SqlCeConnection.Close();
                }
            }
            return result;
        }
        #region Члены IDisposable

        /// <summary>
        /// Only closes the shared connection; the connection object is kept. A later method call
        /// would reopen it through the SqlCeConnection property.
        /// </summary>
        public void Dispose()
        {
            if (_sqlCeConnection != null && _sqlCeConnection.State != ConnectionState.Closed)
            {
                _sqlCeConnection.Close();
            }
        }

        #endregion
    }
}

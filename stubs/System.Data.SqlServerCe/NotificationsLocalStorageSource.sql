-- Schema of the notification cache template (037's UserNotificationsCacheDAL), built into the SQLite file
-- NotificationsLocalStorageSource.sdf that 037 copies for each user. Column order matters: rows are read by ordinal.
CREATE TABLE Notifications (id uniqueidentifier NOT NULL PRIMARY KEY, message ntext NOT NULL, message_format int NOT NULL,
  user_processing_status int NOT NULL, creation_datetime datetime NOT NULL, sender_name nvarchar(256) NOT NULL,
  sender_friendly_name nvarchar(256) NOT NULL, must_be_updated tinyint NOT NULL DEFAULT 0, type_name nvarchar(256) NOT NULL,
  type_friendly_name nvarchar(256) NOT NULL, must_update_user_processing_status tinyint NOT NULL DEFAULT 0);
CREATE TABLE RecipientTasks (taskName nvarchar(256) NOT NULL, taskFriendlyName nvarchar(256) NOT NULL, taskSubsystem nvarchar(256) NOT NULL,
  taskPublicNode nvarchar(256) NOT NULL, notificationID uniqueidentifier NOT NULL, taskParameter nvarchar(256) NOT NULL);
CREATE TABLE NotificationsParameters (parameterName nvarchar(256) NOT NULL, parameterValue image NOT NULL, notificationID uniqueidentifier NOT NULL);
CREATE TABLE Version (version nvarchar(32) NOT NULL);
INSERT INTO Version VALUES ('0.0.0.1');

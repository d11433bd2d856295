/*
 * Builds Query objects for reading notifications and checks a requested period before a Query is
 * made for it. Two methods build a Query with no period, one of them with a status filter.
 * GetNotifications passes the status and both bounds only after ValidatePeriod has accepted the
 * span.
 */
using System;
using CommonComponents.EventNotifications;

namespace GARVANEX.EventNotifications
{
    internal static class NotificationsQueryHelper
    {
        /// <summary>
        /// Exclusive upper bound on the span of a requested period, so a span of exactly 90 days is
        /// refused.
        /// </summary>
        private static TimeSpan _maxPeriodForGettingNotifications = TimeSpan.FromDays(90);

        internal static Query GetNotificationsForLastWeek()
        {
            return new Query();
        }

        internal static Query GetNotProcessedNotificationsForLastWeek()
        {
            return new Query(NotificationUserProcessingStatus.NotProcessed);
        }

        internal static Query GetNotifications(NotificationUserProcessingStatus exceptedUserProcessingStatus, DateTime periodStart, DateTime periodEnd)
        {
            ValidatePeriod(periodStart, periodEnd);            
            
            // The query is built for the requested exceptedUserProcessingStatus.
            return new Query(exceptedUserProcessingStatus, periodStart, periodEnd);
        }

        private static void ValidatePeriod(DateTime periodStart, DateTime periodEnd)
        {
            // A zero span also throws, so periodEnd equal to periodStart is refused; only a
            // strictly positive span passes this check.
            if (periodEnd - periodStart <= TimeSpan.Zero)
            {
                throw new InvalidOperationException("Период для поиска уведомолений не должен быть меньше нуля.");
            }
            // Example: a span of 89 days 23 hours passes, while 90 days throws with the day count
            // 90 in the message.
            if (periodEnd - periodStart >= _maxPeriodForGettingNotifications)
            {
                throw new InvalidOperationException(string.Format("Период для поиска уведомолений не должен быть больше указанного количества дней: {0}.", _maxPeriodForGettingNotifications.Days));
            }
        }
    }
}

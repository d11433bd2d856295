using System;
using System.Data.SqlClient;
using CommonComponents.Configuration.Contract;
using CommonComponents.Instrumentation;
using GARVANEX.Common;
using GARVANEX.Common.Communication;
using GARVANEX.EventNotifications.Dto;
using GARVANEX.EventNotifications.Formatting;
using GARVANEX.EventNotifications.Repositories;
using GARVANEX.EventNotifications.Rules;
using GARVANEX.EventNotifications.Events;

namespace GARVANEX.EventNotifications.RecipientGroups
{
    /// <summary>
    /// Recipient.
    /// </summary>
    internal class RecipientInProcess : Recipient
    {
        /// <summary>
        /// Initializes a new instance of the RecipientInProcess class.
        /// </summary>
        /// <param name="name">Recipient name.</param>
        private RecipientInProcess(String name) : base(name)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RecipientInProcess class
        /// with existing ID and <paramref name="name"/>.
        /// </summary>
        /// <param name="id">Recipient's id.</param>
        /// <param name="name">Recipient name.</param>
        private RecipientInProcess(Int32 id, String name) : base(id, name)
        {
        }

        /// <summary>
        /// Recipient notification's state.
        /// </summary>
        internal RecipientStates State { get; set; }
    }
}

/*
 * Holds parameter type names as string constants; their letter case differs, for example "SID"
 * versus "string".
 */
using System;
using GARVANEX.Common.Utils;

namespace GARVANEX.EventNotifications.Entities
{
    public static class NotificationParameterTypes
    {
        public const string DivisionCode = "DivisionCode";
        public const string Sid = "SID";
        public const string String = "string";
    }
}

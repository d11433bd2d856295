/*
 * Returns false for null or empty contexts; otherwise it tests the string against one pattern.
 */
using System;
using System.Text.RegularExpressions;

namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    internal static class AzManContextsValidator
    {
       internal static bool IsValid(string context)
       {
           if (String.IsNullOrEmpty(context)) return false;
           
           // Not anchored, so a match anywhere counts. For example, "x r:a.b y" is valid because
           // it contains "r:a.b".
           Regex regex = new Regex(@"(r:|o:|t:)\w{1,}\.\w{1,}"); 
           return regex.IsMatch(context);
       }
    }
}

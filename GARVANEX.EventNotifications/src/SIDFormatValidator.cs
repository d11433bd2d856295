/*
 * Checks whether a string is a well-formed Windows SID. It has advapi32 convert the string to a
 * binary SID and then validates that structure; a failed conversion or empty input gives false.
 */
using System;
using System.Runtime.InteropServices;

namespace GARVANEX.EventNotifications
{
    internal static class SIDFormatValidator
    {

        #region P/Invokes
        [DllImport("advapi32", CharSet = CharSet.Auto)]
        private static extern bool IsValidSid(IntPtr pSid);
 
        [DllImport("advapi32", CharSet = CharSet.Auto)]
        private static extern bool ConvertStringSidToSid(
         [In, MarshalAs(UnmanagedType.LPTStr)] string stringSid,
         ref IntPtr pSID); 

        [DllImport("kernel32")]
        private static extern IntPtr LocalFree(IntPtr hMem);
        #endregion
       
        internal static bool Validate(string recipientId)
        {
            // Null or empty input returns false without calling into advapi32.
            if(String.IsNullOrEmpty(recipientId))
                return false;
            IntPtr sid = IntPtr.Zero;
            if (!ConvertStringSidToSid(recipientId, ref sid))
                return false;
            else
            {
                try
                {
                    return IsValidSid(sid);
                }
                finally
                {
                    // ConvertStringSidToSid allocates the binary SID with LocalAlloc, so it is
                    // freed here in finally, even if IsValidSid throws.
                    LocalFree(sid);
                }
            }
        }
    }
  
}

/*
 * Lets the process act as another Windows account. impersonateValidUser first reverts any
 * impersonation already in place, then logs the user on and duplicates the resulting token. It
 * impersonates the duplicate and keeps the returned context in a field. undoImpersonation later
 * uses that field to end the impersonation, so it must only be called after a successful
 * impersonateValidUser.
 */
using System;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Garlavik.Search.Segmentation
{
    /// <summary>
    ///  权限和身份认证类
    /// </summary>
    class Permission
    {
        public const int LOGON32_LOGON_INTERACTIVE = 2;
        public const int LOGON32_PROVIDER_DEFAULT = 0;

        /// <summary>
        /// Null until impersonateValidUser succeeds; it is the only state shared between the two
        /// instance methods.
        /// </summary>
        WindowsImpersonationContext impersonationContext;

        [DllImport("advapi32.dll")]
        public static extern int LogonUserA(String lpszUserName, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, ref IntPtr phToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int DuplicateToken(IntPtr hToken, int impersonationLevel, ref IntPtr hNewToken);

        //这个方法主要用于撤消客户端的模拟 
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool RevertToSelf();

        //这个方法主要用于关闭一个打开的句柄 
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool CloseHandle(IntPtr handle);



        /// <summary>
        /// Returns true only when every nested step succeeds and impersonation is active. Any
        /// failure falls through to the shared cleanup and returns false.
        /// </summary>
        public bool impersonateValidUser(String userName, String domain, String password)
        {
            WindowsIdentity tempWindowsIdentity;
            IntPtr token = IntPtr.Zero;
            IntPtr tokenDuplicate = IntPtr.Zero;

            //revert to system user
            if (RevertToSelf())
            {
                // LogonUserA returns nonzero on success and writes the new handle into token.
                if (LogonUserA(userName, domain, password,
                    LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref token) != 0)
                {
                    if (DuplicateToken(token, 2, ref tokenDuplicate) != 0)
                    {
                        tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
                        impersonationContext = tempWindowsIdentity.Impersonate();
                        if (impersonationContext != null)
                        {
                            // On success the raw handles are closed right away; only the
                            // impersonation context is kept for undoImpersonation.
                            CloseHandle(token);
                            CloseHandle(tokenDuplicate);
                            return true;
                        }
                    }
                }
            }
            // Either call may fail before it sets a handle, so only handles that are no longer
            // zero are closed.
            if (token != IntPtr.Zero)
                CloseHandle(token);
            if (tokenDuplicate != IntPtr.Zero)
                CloseHandle(tokenDuplicate);
            return false;
        }

        /// <summary>
        /// Precondition: impersonateValidUser must have returned true first; otherwise
        /// impersonationContext is null and this throws NullReferenceException.
        /// </summary>
        public void undoImpersonation()
        {
            impersonationContext.Undo();
        }

    }

}

/*
 * Shows a message box with a "don't show again" check box through the shell's SHMessageBoxCheck,
 * and clears those remembered choices from the registry. Each dialog's choice is stored under a
 * value name made of RegistryKeyPrefix followed by the caller's key. Show, Reset and ResetAll must
 * therefore use the same prefix to refer to the same value. If the native call throws, Show falls
 * back to a plain MessageBox without the check box.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Foundation.Forms
{
    public class MessageBoxCheck
    {
        /// <summary>
        /// The function is bound by ordinal 185 rather than by name, hence the numeric EntryPoint.
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "#185", ExactSpelling = true, PreserveSig = true)]
        private static extern int SHMessageBoxCheck(
                [In] IntPtr hwnd,
                [In] string pszText,
                [In] string pszTitle,
                [In] uint uType,
                [In] int iDefault,
                [In] string pszRegVal );

        /// <summary>
        /// Prepended to every registry value name; ResetAll relies on it to find only the values
        /// written with this prefix.
        /// </summary>
        private static string registryKeyPrefix = "";
        public static string RegistryKeyPrefix
        {
            get { return registryKeyPrefix; }
            set { registryKeyPrefix = value; }
        }

        /// <summary>
        /// When the user has earlier ticked the check box, SHMessageBoxCheck returns defaultResult
        /// without showing anything, so callers should pass the answer they want assumed in that
        /// case.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string registryKey, string text, string titel = " ", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, DialogResult defaultResult = DialogResult.None, MessageBoxOptions options = 0)
        {
            if (owner == null)
            {
                // Without an owner, the first open form is used so the dialog belongs to the
                // application's window; with no open forms the handle becomes zero.
                if (Application.OpenForms.Count > 0 )
                   owner = Application.OpenForms[0];
            }

            try
            {
                IntPtr handle = (owner == null) ? IntPtr.Zero : owner.Handle;
                // The button, icon, default-button and option enums are Win32 MB_ flag values in
                // separate bit ranges, so OR-ing them builds the single uType argument.
                return (DialogResult)SHMessageBoxCheck(handle, text, titel, (uint)buttons | (uint)icon | (uint)defaultButton | (uint)options, (int)defaultResult, RegistryKeyPrefix + registryKey);
            }
            catch
            {
                // fallback to MessageBox if something goes wrong
                return MessageBox.Show(owner, text, titel, buttons, icon, defaultButton, options);
            }
        }

        /// <summary>
        /// Same as the other overload, but always picks the first open form's handle as owner; the
        /// fallback MessageBox is shown without an owner.
        /// </summary>
        public static DialogResult Show(string registryKey, string text, string titel = " ", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, DialogResult defaultResult = DialogResult.None, MessageBoxOptions options = 0)
        {
            IntPtr owner;

            if (Application.OpenForms.Count > 0)
                owner = Application.OpenForms[0].Handle;
            else
                owner = IntPtr.Zero;
                
            try
            {
                return (DialogResult)SHMessageBoxCheck(owner, text, titel, (uint)buttons | (uint)icon | (uint)defaultButton | (uint)options, (int)defaultResult, RegistryKeyPrefix + registryKey);
            }
            catch
            {
                // fallback to MessageBox if something goes wrong
                return MessageBox.Show(text, titel, buttons, icon, defaultButton, options);
            }
        }

        /// <summary>
        /// Deletes one remembered choice so the dialog shows again. Returns false when the shell's
        /// key does not exist yet; DeleteValue with one argument throws if the value itself is
        /// absent.
        /// </summary>
        public static bool Reset(string registryKey)
        {
            if (String.IsNullOrEmpty(registryKey))
                throw new ArgumentException("registryKey is null or empty", "registryKey");

            string regString = @"Software\Microsoft\Windows\CurrentVersion\Explorer\DontShowMeThisDialogAgain";

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regString, true))
            {
                if (key == null)
                    return false;
                key.DeleteValue(RegistryKeyPrefix + registryKey);
                return true;
            }
        }

        public static bool ResetAll()
        {
            // An empty prefix would match every value name in the shared key, so it is refused
            // before anything is deleted.
            if (String.IsNullOrEmpty(RegistryKeyPrefix))
                throw new Exception("RegistryKeyPrefix is null or empty");

            string regString = @"Software\Microsoft\Windows\CurrentVersion\Explorer\DontShowMeThisDialogAgain";

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regString, true))
            {
                if (key == null)
                    return false;

                string[] values = key.GetValueNames();

                // Example: with prefix "App." the names "App.Save" and "App.Exit" are deleted
                // while "Other.Save" stays.
                foreach (string valueName in values)
                    if (valueName.StartsWith(RegistryKeyPrefix))
                        key.DeleteValue(valueName);

                return true;
            }
        }
    }
}

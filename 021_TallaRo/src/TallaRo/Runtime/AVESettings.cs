/*
 * Holds the runtime's user settings as an XML-serializable object, and raises change events when
 * the remote-control or smart-grabber values actually change. The Windows-shell flag is the
 * exception: it reflects the registry. The constructor reads the registry state, the
 * SetAsWindowsShell setter writes it and then reads it back, and the serialized
 * StoredSetAsWindowsShell element only mirrors that state. Other properties are plain values that
 * XmlSerializer fills from, or writes to, the settings file.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using TallaRo.Runtime.StartupServices;
using ZENLEVIO.Common;
using Microsoft.Win32;

namespace TallaRo.Runtime
{
    /// <summary>
    /// Serialized to the user settings file; SetAsWindowsShell is written as before, but the
    /// stored value is not applied on load, because the registry decides the shell state.
    /// </summary>
    [XmlRoot("Settings")]
    public class AVESettings
    {
        /// <summary>
        /// Raised from the RemoteControlEnabled and RemoteControlPassword setters, only when the
        /// new value differs from the stored one, so assigning the same value twice notifies once.
        /// </summary>
        public event EventHandler RemoteControlChanged;

        /// <summary>
        /// Raised from the EnableSmartGrabber setter, only on an actual change of value.
        /// </summary>
        public event EventHandler SmartGrabberEnableChanged;

        // Own property declarations
        private bool _isWindowsShell;

        private bool _remoteControlEnabled;
        private string _remoteControlPassword;

        private bool _enableSmartGrabber;

        [XmlElement("StarUpProgramFileName")]
        public string StarUpProgramFileName { get; set; }

        [XmlElement("RemoteControlEnabled")]
        public bool RemoteControlEnabled
        {
            get { return this._remoteControlEnabled; }
            set
            {
                // String equality here is ordinal, so a change in letter case counts as a change.
                // Two nulls compare equal and raise nothing.
                if (this._remoteControlEnabled == value)
                {
                    return;
                }

                this._remoteControlEnabled = value;
                OnRemoteControlChanged();
            }
        }

        [XmlElement("RemoteControlPassword")]
        public string RemoteControlPassword
        {
            get { return this._remoteControlPassword; }
            set
            {
                if (this._remoteControlPassword == value)
                {
                    return;
                }

                this._remoteControlPassword = value;
                OnRemoteControlChanged();
            }
        }

        [XmlElement("EnableSmartGrabber")]
        public bool EnableSmartGrabber
        {
            get { return this._enableSmartGrabber; }
            set
            {
                if (this._enableSmartGrabber == value)
                {
                    return;
                }
                this._enableSmartGrabber = value;               
                OnSmartGrabberEnableChanged();
            }
        }
        
        string language;
        [XmlElement("Language")]
        public string Language
        {
            get { return language; }
            set { language = value; }
        }

        bool _shouldRunDlOnStartup;
        [XmlElement("ShouldRunDlOnStartup")]
        public bool ShouldRunDlOnStartup { 
            get 
            { 
                return _shouldRunDlOnStartup; 
            } 
            set 
            { 
                _shouldRunDlOnStartup = value; 
            } 
        }

        List<StartupService> startupServicesList;
        [XmlArray("StartupServicesList")]
        public List<StartupService> StartupServicesList
        {
            get { return startupServicesList; }
            set { startupServicesList = value; }
        } 

        void OnRemoteControlChanged()
        {
            // Copying the delegate to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null invocation.
            EventHandler handler = RemoteControlChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        void OnSmartGrabberEnableChanged()
        {
            EventHandler handler = SmartGrabberEnableChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
        
        public AVESettings()
        {
            // Runs on every construction, including the instance XmlSerializer creates while
            // reading the file, so the shell flag always starts from the registry rather than from
            // stored XML.
            this._isWindowsShell = this.IsWindowsShell();

            // A new settings object therefore never exposes a null services list.
            this.StartupServicesList = new List<StartupService>();
        }

        [XmlIgnore]
        public bool SetAsWindowsShell
        {
            get
            {
                return this._isWindowsShell;
            }
            set
            {
                // Skipping an unchanged value avoids touching the registry, which may need
                // administrator rights.
                if (this._isWindowsShell == value)
                {
                    return;
                }

                // Afterwards the field holds whatever SetWindowsShell reads back, so a failed
                // write leaves the old value in place.
                this.SetWindowsShell(value);
            }
        }

        [XmlElement("SetAsWindowsShell")]
        public bool StoredSetAsWindowsShell
        {
            get { return this._isWindowsShell; }
            // XmlSerializer only handles public read/write properties, so the setter must exist
            // even though it discards the value read from the file.
            set { }
        }

        public bool IsDlInstalled
        {
            get
            {
                // Has no setter, so XmlSerializer leaves it out of the file. It is re-evaluated on
                // every access.
                return !string.IsNullOrEmpty(DeepLearningLocator.GetPathFromRegistry());
            }
        }

        // Own function definitions
        private bool IsWindowsShell()
        {
            try
            {
                // The first condition is that the machine-wide boot mapping sends the Shell lookup
                // to the per-user Winlogon key. If the value is missing, the default empty string
                // fails the comparison.
                string regShell = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion\IniFileMapping\system.ini\boot", "Shell", "");
                if (regShell != @"USR:Software\Microsoft\Windows NT\CurrentVersion\Winlogon")
                {
                    return false;
                }

                string currentAssemblyLocation = Assembly.GetEntryAssembly().Location;
                // The second condition is an exact string match between the per-user Shell value
                // and the entry assembly path. Any other path form or letter case counts as not
                // being the shell.
                string regShellCurrentUser = (string)Registry.GetValue(@"HKEY_Current_User\Software\Microsoft\Windows NT\CurrentVersion\Winlogon", "Shell", " ");
                if (regShellCurrentUser != currentAssemblyLocation)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Read errors are shown to the user and reported as "not the shell".
                AVEProgram.ShowMessage(ex.Message, LogLevel.Error, Translator.Tr("Error occurred while reading current Windows shell"), null);
            }

            return false;
        }

        private void SetWindowsShell(bool value)
        {
            try
            {
                if (value)
                {
                    string regShell = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion\IniFileMapping\system.ini\boot", "Shell", "");
                    // The machine-wide mapping is rewritten only when it differs. This write is
                    // usually the step that needs administrator rights, and a failure goes to the
                    // catch below.
                    if (regShell != @"USR:Software\Microsoft\Windows NT\CurrentVersion\Winlogon")
                    {
                        Registry.SetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows NT\CurrentVersion\IniFileMapping\system.ini\boot", @"Shell", @"USR:Software\Microsoft\Windows NT\CurrentVersion\Winlogon", RegistryValueKind.String);
                    }

                    string currentAssemblyLocation = Assembly.GetEntryAssembly().Location;
                    Registry.SetValue(@"HKEY_Current_User\Software\Microsoft\Windows NT\CurrentVersion\Winlogon", @"Shell", currentAssemblyLocation, RegistryValueKind.String);
                }
                else if (this.IsWindowsShell())
                {
                    using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Winlogon", true))
                        if (rk != null)
                            rk.DeleteValue("Shell");
                }

                // Re-reading the registry keeps the field consistent with what was actually
                // written.
                this._isWindowsShell = this.IsWindowsShell();
            }
            catch (Exception ex)
            {
                AVEProgram.ShowMessage(
                    Translator.Tr("Changing this setting requires administrator privileges."), 
                    LogLevel.Error, 
                    Translator.Tr("Cannot set this application as Windows shell"), 
                    ex.Message
                );
            }
        }
    }
}

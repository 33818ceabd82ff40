using ZENLEVIO.Common;
using ZENLEVIO.Common.Source;
using System;
using System.Reflection;

namespace WelreVio
{
    internal abstract class DataProvider
    {
        #region Properties

        public event ProgramStatusChangesDelegate ProgramStatusChanged;

        public ProgramControl StartProgramDelegate { get; private set; }
        public ProgramControl IterateProgramDelegate { get; private set; }
        public ProgramControl StopProgramDelegate { get; private set; }
        public GetConsoleLog ConsoleLogDelegate { get; private set; }
        public LoadProgram LoadProgramDelegate { get; private set; }
        public bool IsClientConnected { get; set; }

        public string ClientAddress
        {
            get
            {
                lock (_lockObject)
                {
                    return _clientAddress;
                }
            }

            set
            {
                lock (_lockObject)
                {
                    _clientAddress = value;
                }
            }
        }

        public string CurrentProgram
        {
            get
            {
                lock (_lockObject)
                {
                    return _currentProgram;
                }
            }

            set
            {
                lock (_lockObject)
                {
                    _currentProgram = value;
                }

                OnProgramStatusChanged();
            }
        }

        public ApplicationStatus ApplicationStatus
        {
            get { return _applicationStatus; }
            set
            {
                _applicationStatus = value;
                OnProgramStatusChanged();
            }
        }

        public readonly Version ExecutorVersion;
        #endregion

        #region Variables
        private string _currentProgram = string.Empty;
        private string _clientAddress = string.Empty;
        private ApplicationStatus _applicationStatus;

        private readonly object _lockObject = new object();
        #endregion

        #region Methods
        protected DataProvider(ProgramControl startProgramDelegate, ProgramControl iterateProgramDelegate, ProgramControl stopProgramDelegate, GetConsoleLog consoleLogDelegate, LoadProgram loadProgramDelegate)
        {
            var versionAttr = Assembly.GetExecutingAssembly().GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute;
            ExecutorVersion = new Version(versionAttr.InformationalVersion);

            StartProgramDelegate = startProgramDelegate;
            IterateProgramDelegate = iterateProgramDelegate;
            StopProgramDelegate = stopProgramDelegate;
            ConsoleLogDelegate = consoleLogDelegate;
            LoadProgramDelegate = loadProgramDelegate;
        }

        private void OnProgramStatusChanged()
        {
            if (ProgramStatusChanged != null)
            {
                ProgramStatusChanged(ApplicationStatus, CurrentProgram);
            }
        }

        public abstract void SendData(byte[] data);
        #endregion
    }
}

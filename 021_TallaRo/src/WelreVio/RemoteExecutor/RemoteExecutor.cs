using ZENLEVIO.Common;
using ZENLEVIO.Common.Source;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace WelreVio.RemoteExecutor
{
    internal abstract class BaseCommand
    {
        #region Properties
        protected DataProvider DataProvider { get; private set; }
        protected string AvExecutorWorkingDirectory
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "PribeTec", "PribeTec Studio 5.4 Runtime");
            }
        }
        #endregion

        #region Methods
        protected BaseCommand(DataProvider dataProvider)
        {
            DataProvider = dataProvider;
        }

        public abstract IEnumerable<int> SupportedCommands();
        public abstract void Invoke(int commandId, Deserializer receivedData);

        protected void ExecuteDelegate(ProgramControl _delegate)
        {
            if (_delegate != null)
            {
                _delegate();
            }
        }

        protected void SendData(byte[] data)
        {
            DataProvider.SendData(data);
        }
        #endregion
    }

    internal class BasicProgramControlCommand : BaseCommand
    {
        public BasicProgramControlCommand(DataProvider dataProvider)
            : base(dataProvider)
        {
        }

        public override IEnumerable<int> SupportedCommands()
        {
            return new []
            {
                3, //RUN PROGRAM
				4, //ITERATE PROGRAM
				5, //STOP PROGRAM
			};
        }

        public override void Invoke(int commandId, Deserializer receivedData)
        {
            switch (commandId)
            {
                case 3: // RUN PROGRAM
                    ExecuteDelegate(DataProvider.StartProgramDelegate);
                    break;

                case 4: // ITERATE PROGRAM
                    ExecuteDelegate(DataProvider.IterateProgramDelegate);
                    break;

                case 5: // STOP PROGRAM
                    ExecuteDelegate(DataProvider.StopProgramDelegate);
                    break;
            }
        }
    }

    internal class ProgramInfoCommand : BaseCommand
    {
        public ProgramInfoCommand(DataProvider dataProvider)
            : base(dataProvider)
        {
            DataProvider.ProgramStatusChanged += DataProviderOnProgramStatusChanged;
        }

        public override IEnumerable<int> SupportedCommands()
        {
            return new []
            {
                7, //GET CURRENT PROGRAM STATUS AND NAME
            };
        }

        public override void Invoke(int commandId, Deserializer receivedData)
        {
            if (commandId == 7)
            {
                SendCurrentProgramStatus(DataProvider.ApplicationStatus, DataProvider.CurrentProgram);
            }
        }

        private void SendCurrentProgramStatus(ApplicationStatus status, string programFileName)
        {
            if (programFileName == null)
            {
                programFileName = "";
            }

            var data = Serializer.Serialize(new List<object>
            {
                7, 
                (byte)status, 
                programFileName
            });
            SendData(data);
        }

        #region Events

        private void DataProviderOnProgramStatusChanged(ApplicationStatus status, string programFileName)
        {
            SendCurrentProgramStatus(status, programFileName);
        }
        #endregion
    }

    internal class ProgramManagerCommand : BaseCommand
    {
        public ProgramManagerCommand(DataProvider dataProvider)
            : base(dataProvider)
        {
            dataProvider.ProgramStatusChanged += DataProviderOnProgramStatusChanged;
        }

        public override IEnumerable<int> SupportedCommands()
        {
            return new []
            {
                8, //DEPLOMENT FILE
				9, //DEPLOMENT AND RUN PROGRAM
				16, //OPEN PROGRAM - NOT RUN
			};
        }

        public override void Invoke(int commandId, Deserializer receivedData)
        {
            switch (commandId)
            {
                case 8: // DEPLOMENT FILE
                    DeployFileCommand(receivedData);
                    break;

                case 9:// DEPLOMENT AND RUN PROGRAM
                    DeployAndRunCommand(receivedData);
                    break;

                case 16: //OPEN PROGRAM - NOT RUN
                    OpenProgramCommand(receivedData);
                    break;
            }
        }

        #region Events

        private void DataProviderOnProgramStatusChanged(ApplicationStatus status, string programFileName)
        {
            if (status == ApplicationStatus.Idle ||
                status == ApplicationStatus.Error ||
                status == ApplicationStatus.ExceptionCaught ||
                status == ApplicationStatus.Loading)
            {
                _programStopped = true;
            }
        }
        private bool _programStopped;

        #endregion
        #region Private

        private bool StopCurrentProgram()
        {
            const int maxTimeToWaitInMs = 60000;
            const int intervalInMs = 50;

            int timeWaitedInMs = 0;

            _programStopped = false;
            ExecuteDelegate(DataProvider.StopProgramDelegate);

            while (DataProvider.ApplicationStatus == ApplicationStatus.Running && !_programStopped)
            {
                Thread.Sleep(intervalInMs);
                timeWaitedInMs += intervalInMs;

                if (timeWaitedInMs > maxTimeToWaitInMs)
                {
                    return false;
                }
            }

            return true;
        }

        private void DeployAndRunCommand(Deserializer reader)
        {
            if (StopCurrentProgram())
            {
                string file = DeployFileCommand(reader);

                DataProvider.LoadProgramDelegate(file);
                ExecuteDelegate(DataProvider.StartProgramDelegate);
            }
        }

        private void OpenProgramCommand(Deserializer reader)
        {
            if (StopCurrentProgram())
            {
                var programPath = GetFilePath(reader.ReadString(), false);

                if (DataProvider.LoadProgramDelegate != null)
                {
                    DataProvider.LoadProgramDelegate(programPath);
                }
            }
        }

        private string DeployFileCommand(Deserializer reader)
        {
            string filePath = reader.ReadString();

            var data = reader.ReadRawData();
            string file = GetFilePath(filePath, true);

            using (var fs = new FileStream(file, FileMode.Create))
            {
                fs.Write(data.Array, data.Offset, data.Count);
            }

            return file;
        }

        private string GetFilePath(string file, bool createDirectory)
        {
            var baseDirectory = Path.GetFullPath(AvExecutorWorkingDirectory);
            var filePath = Path.GetFullPath(Path.Combine(baseDirectory, file));

            if (!IsInsideDirectory(filePath, baseDirectory))
            {
                return "";
            }

            var directory =  new FileInfo(filePath).DirectoryName;

            if (directory == null)
            {
                return "";
            }

            if (!Directory.Exists(directory) && createDirectory)
            {
                Directory.CreateDirectory(directory);
            }

            return filePath;
        }

        private static bool IsInsideDirectory(string path, string baseDirectory)
        {
            string root = baseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }

    internal class ScreenshotCommand : BaseCommand
    {
        public ScreenshotCommand(DataProvider dataProvider) : base(dataProvider)
        {
        }

        public override IEnumerable<int> SupportedCommands()
        {
            return new []
            {
                17 //SCREENSHOT
			};
        }

        public override void Invoke(int commandId, Deserializer receivedData)
        {
            var screenshotMsg = CaptureScreen();
            DataProvider.SendData(screenshotMsg);
        }

        #region Private
        private static byte[] CaptureScreen()
        {
            byte[] data = null;
            bool captured = CaptureWholeDesktopScreen(ref data);
            if (!captured)
            {
                string err = GetErrorMessage();
                return Serializer.Serialize(new List<object>
                {
                    18, 
                    false, 
                    err
                });
            }

            return Serializer.Serialize(new List<object>
            {
                18, 
                true, 
                data
            });
        }

        private static string GetErrorMessage()
        {
            return "Cannot capture screenshot. Please make sure that a user session on remote computer is active.";
        }

        private static void GetDataFromBitmap(Bitmap bitmap, out byte[] data)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                data = stream.ToArray();
            }
        }

        private static unsafe bool IsTransparentBitmap(Bitmap b)
        {
            if (b.PixelFormat != PixelFormat.Format32bppArgb)
            {
                return false;
            }

            var rect = new Rectangle(0, 0, b.Width, b.Height);
            var bitmapData = b.LockBits(rect, ImageLockMode.ReadOnly, b.PixelFormat);
            int scanSize = b.Height*bitmapData.Stride/4;
            const int rowscale = 40;
            var p = (int*) (void*) bitmapData.Scan0;
            int transparent = Color.FromArgb(0, 0, 0, 0).ToArgb();

            for (int i = 0; i < scanSize; i += rowscale)
            {
                if (p[i] != transparent)
                {
                    b.UnlockBits(bitmapData);
                    return false;
                }
            }

            b.UnlockBits(bitmapData);

            return true;
        }

        private static bool CaptureWholeDesktopScreen(ref byte[] data)
        {
            var virtualScreen = SystemInformation.VirtualScreen;

            if (virtualScreen.Width == 0 || virtualScreen.Height == 0)
            {
                return false;
            }

            using (var bitmap = new Bitmap(virtualScreen.Width, virtualScreen.Height))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    try
                    {
                        g.CopyFromScreen(virtualScreen.Left, virtualScreen.Top, 0, 0, bitmap.Size);
                    }
                    catch (Exception)
                    {
                        return false;
                    }

                    if (IsTransparentBitmap(bitmap))
                    {
                        return false;
                    }

                    GetDataFromBitmap(bitmap, out data);
                }
            }

            return true;
        }
        #endregion
    }

    internal class LogCommand : BaseCommand
    {
        public LogCommand(DataProvider dataProvider) : base(dataProvider)
        {
        }

        public override IEnumerable<int> SupportedCommands()
        {
            return new []
            {
                19
            };
        }

        public override void Invoke(int commandId, Deserializer receivedData)
        {
            if (commandId != 19)
            {
                return;
            }

            string logs = string.Empty;

            if (DataProvider.ConsoleLogDelegate != null)
            {
                DataProvider.ConsoleLogDelegate(out logs);
            }

            var data = Serializer.Serialize(new List<object>
            {
                20, 
                logs
            });
            DataProvider.SendData(data);
        }
    }

    internal class FileCommands : BaseCommand
    {
        public FileCommands(DataProvider dataProvider) : base(dataProvider)
        {
        }

        public override IEnumerable<int> SupportedCommands()
        {
            return new []
            {
                25,
                33,
                35,
            };
        }

        public override void Invoke(int commandId, Deserializer receivedData)
        {
            switch (commandId)
            {
                case 25:
                    ProcessGetDirectoryDataCommand(receivedData);
                    break;
                case 33:
                    RemoveFiles(receivedData);
                    break;
				case 35:
					UploadFile(receivedData);
					break;
            }
        }

        private void ProcessGetDirectoryDataCommand(Deserializer receivedData)
        {
            int requestId = receivedData.ReadInt32();
            string path = receivedData.ReadString();
            List<string> extensions = receivedData.ReadStringArray();
            DirectoryFileList list = LocalComputerDataProvider.ListItems(LocalComputerDataProvider.DirNameToValidPath(path, AvExecutorWorkingDirectory), extensions.ToArray());
            var data = Serializer.Serialize(new List<object>
            {
                32,
                requestId,
                list
            });

            DataProvider.SendData(data);
        }

        private void RemoveFiles(Deserializer receivedData)
        {
            int requestId = receivedData.ReadInt32();
            string path = receivedData.ReadString();
            List<string> files = receivedData.ReadStringArray();
            string error = LocalComputerDataProvider.RemoveFiles(path, files);
            var data = Serializer.Serialize(new List<object>
            {
                34,
                requestId,
                error
            });

            DataProvider.SendData(data);
        }

        private void UploadFile(Deserializer receivedData)
        {
            int requestId = receivedData.ReadInt32();
            string dirPath = receivedData.ReadString();

            MyFileInfo info = receivedData.ReadFileInfo();
            ArraySegment<byte> data = receivedData.ReadRawData();

            string error = LocalComputerDataProvider.UploadSingleFile(dirPath, info, data);
            var response = Serializer.Serialize(new List<object>
            {
                36,
                requestId,
                error,
            });

            DataProvider.SendData(response);
        }
    }
}

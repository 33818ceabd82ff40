using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using WelreVio.Program;

namespace WelreVio.Data
{
    /// <summary>
    /// Ordered from the strongest support to none.
    /// </summary>
    public enum PortSupportType
    {
        Main,
        Secondary,
        Tertiary,
        ExplicitOnly,
        None
    }

    /// <summary>
    /// Flags are combined bitwise. New values must use unused powers of two.
    /// </summary>
    [Flags]
    public enum PortViewFlags
    {
        None = 0x0,
        Hidden = 0x1,
        ArrayNavigation = 0x2,
    }

    public class PortEventArgs : EventArgs
    {
        public InstancedPort Port { get; private set; }
        public PortEventArgs(InstancedPort port)
        {
            Port = port;
        }
    }

    public class PortModifiedEventArgs : PortEventArgs
    {
        public bool IsDataUpdated { get; set; }
        /// <summary>
        /// IsDataUpdated stays settable so handlers can change it after the event is raised.
        /// </summary>
        public PortModifiedEventArgs(InstancedPort port, bool isDataUpdated)
            : base(port)
        {
            IsDataUpdated = isDataUpdated;
        }
    }

    public class PortRemovedEventArgs : PortEventArgs
    {
        /// <summary>
        /// Success reports whether the removal actually happened, so listeners can tell a real
        /// removal from a failed attempt.
        /// </summary>
        public bool Success { get; set; }
        public PortRemovedEventArgs(InstancedPort port, bool success)
            : base(port)
        {
            Success = success;
        }
    }

    public interface IDataView: IDisposable
    {
        event EventHandler<PortModifiedEventArgs> PortAdded;
        event EventHandler<PortRemovedEventArgs> PortRemoved;
        event EventHandler<PortEventArgs> PortNavigationRequested;

        void AddPort(InstancedPort port);
        bool RemovePort(InstancedPort port);
        /// <summary>
        /// Returns true when some data was updated, judging by how the parameterless overload is
        /// documented.
        /// </summary>
        bool UpdateData(Func<InstancedPort, bool> predicate);
        /// <summary>
        /// Updates data for all ports
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if call to <see cref="UpdateData(Func{InstancedPort, bool})"/> returned <see langword="true"/>.
        /// </returns>
        bool UpdateData();
        void UpdatePortType(InstancedPort port);
        void UpdatePortName(InstancedPort port);
        bool ContainsPort(InstancedPort port);
        void SaveViewState(XmlElement node);
        void LoadViewState(XmlElement node);
        PortViewFlags GetPortFlags(InstancedPort port);
        void SetPortFlags(InstancedPort port, PortViewFlags value);
        void ResetViewState();
        void Clear();
        /// <summary>
        /// Unlike Clear, this also restores defaults.
        /// </summary>
        void Reset(); // clears and resets with default values to ensure the object is ready for adding new ports.
        IEnumerable<InstancedPort> Ports { get; }
        int PortCount { get; }
        PortSupportType GetViewPortSupportLevel(InstancedPort port);
        bool IsPortSupported(InstancedPort port);
        bool ExecutionMode { get; set; }
        PreviewQualityLevel Quality { get; set; }
        bool IsEmpty { get; }
        bool ShowViewInfo { get; set; }
        string Comment { get; set; }

        void SuspendPainting();
        void ResumePainting(bool invalidate);

        /// <summary>
        /// Port events raised while suspended can remain pending; see HasPendingPortEvents.
        /// </summary>
        void SuspendPortEvents();

        /// <summary>
        /// completeResume selects a full resume rather than a partial one; callers must pass the
        /// value matching their suspend pattern.
        /// </summary>
        void ResumePortEvents(bool completeResume);

        bool HasPendingPortEvents { get; }

        /// <summary>
        /// Suspends all view updates, which are usually called when data is updated. Used with <see cref="ResumeUpdate()"/>.
        /// </summary>
        /// <remarks>
        /// A call to <see cref="ResumeUpdate()"/> should be placed in a finally block so it is always called.
        /// </remarks>
        void SuspendUpdate();

        /// <summary>
        /// Resumes the view updates.
        /// </summary>
        void ResumeUpdate();
    }
}

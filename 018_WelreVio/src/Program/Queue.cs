/*
 * Defines the graph items that act on a queue: pop and peek with a timeout, size, flush and push,
 * each deriving from QueueAccessRepoItem and exposing its ports through InternalGetInputs and
 * InternalGetOutputs. Ports that carry queue values (QueueAccessInput, QueueAccessOutput_Timeout)
 * exist only while a queue is attached, and SyncToQueuePortChange rebuilds them. The remaining
 * ports are fixed QueueRepoInput and QueueRepoOutput objects created once in each constructor.
 * Each Clone looks up the matching queue for the new filter instance and builds a fresh item of
 * the same kind around it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using ZENLEVIO.Common;

using WelreVio.Repository;

namespace WelreVio.Program
{
  /// <summary>
  /// Shared base for the timed reads. Subclasses supply only the access kind, name, tip and Clone,
  /// so pop and peek get identical ports.
  /// </summary>
  public abstract class QueueRead_TimeoutRepoItem : QueueAccessRepoItem
  {
    readonly QueueRepoInput inputTimeout;
    readonly QueueRepoOutput outSuccessPort;
    /// <summary>
    /// Not readonly because SyncToQueuePortChange replaces it whenever the attached queue changes.
    /// Null means no queue and therefore no value output.
    /// </summary>
    QueueAccessOutput outputPort;

    public QueueRead_TimeoutRepoItem(QueuePort port) : base(port)
    {
      // The timeout input defaults to 500 ms, accepts integers from 0 upward and is hidden by
      // default. Both fixed ports are built first, and SyncToQueuePortChange then creates the
      // value output from the current port.
      inputTimeout = new QueueRepoInput("inTimeout", "Maximum wait time in ms", new PinDataType("Integer<0, INF>"), new Int(500)) { DefaultHiddenState = PortDefaultHiddenState.Hidden };
      outSuccessPort = new QueueRepoOutput("outSuccess", "True if value was read successfully", new PinDataType("Bool"));
      SyncToQueuePortChange();
    }

    protected override void SyncToQueuePortChange()
    {
      // With a queue attached, each call creates a new QueueAccessOutput_Timeout bound to this
      // item. Without one, the value output is dropped.
      if (port != null)
      {
        outputPort = new QueueAccessOutput_Timeout(this);
      }
      else
      {
        outputPort = null;
      }
    }

    /// <summary>
    /// The timeout input is listed whether or not a queue is attached.
    /// </summary>
    protected override IList<IRepoInput> InternalGetInputs()
    {
      return new List<IRepoInput>
      {
        inputTimeout
      };
    }

    protected override IList<IRepoOutput> InternalGetOutputs()
    {
      // The value output comes first, then outSuccess. With no queue, only outSuccess remains.
      if (outputPort != null)
        return new List<IRepoOutput>
        {
          outputPort,
          outSuccessPort
        };

      return new List<IRepoOutput>
      {
        outSuccessPort
      };
    }
  }

  public class QueuePop_TimeoutRepoItem : QueueRead_TimeoutRepoItem
  {
    public QueuePop_TimeoutRepoItem(QueuePort port) : base(port) { }

    public override QueueAccessKind AccessKind { get => QueueAccessKind.Pop_Timeout; }
    public override CustomFilterType Clone(FilterInstance newInstance)
    {
      // Rejects a null instance. The initializer sets instance only after the constructor has run,
      // so SyncToQueuePortChange in the base constructor sees just the port returned by
      // FindSiblingQueue.
      if (newInstance == null) throw new ArgumentNullException("newInstance");
      return new QueuePop_TimeoutRepoItem(this.FindSiblingQueue(newInstance)) { instance = newInstance };
    }
    public override string Name { get => "Queue_Pop_Timeout"; }
    public override string Tip { get => Translator.Tr("Removes and returns an element from the front of a queue, effectively reducing its size by one; returns Nil if queue is empty for specified amount of time."); }
  }

  public class QueuePeek_TimeoutRepoItem : QueueRead_TimeoutRepoItem
  {
    public QueuePeek_TimeoutRepoItem(QueuePort port) : base(port) { }

    public override QueueAccessKind AccessKind { get => QueueAccessKind.Peek_Timeout; }
    public override CustomFilterType Clone(FilterInstance newInstance)
    {
      if (newInstance == null) throw new ArgumentNullException("newInstance");
      return new QueuePeek_TimeoutRepoItem(this.FindSiblingQueue(newInstance)) { instance = newInstance };
    }
    public override string Name { get => "Queue_Peek_Timeout"; }
    public override string Tip { get => Translator.Tr("Returns element from queue without removing it; returns Nil if queue is empty for specified amount of time."); }
  }

  /// <summary>
  /// Fixed output port with a name, tip and type. Property is always Empty, and the other flags
  /// keep their default values unless a caller sets them.
  /// </summary>
  class QueueRepoOutput : IRepoOutput
  {
    public virtual string Name { get; set; }
    public PortPropertyName Property { get; protected set; }
    public string Tip { get; set; }
    public PinDataType Type { get; protected set; }
    public bool IsDiagnostic { get; protected set; }
    public PortDefaultHiddenState DefaultHiddenState { get; protected set; }
    public virtual bool IsValid { get => true; }
    public string[] PortsExpandedByDefault { get; }
    string[] IRepoOutput.PersistentProperties { get; }
    bool IRepoOutput.CanHideInResults { get => true; }
    public bool LabeledByDefault { get; set; }
    public QueueRepoOutput(string name, string tip, PinDataType type)
    {
      Name = name;
      Property = PortPropertyName.Empty;
      Tip = tip;
      Type = type;
    }
    /// <summary>
    /// Finds the port with the same name among the other item's outputs. First throws
    /// InvalidOperationException when none matches, so the other item must expose an output with
    /// this name.
    /// </summary>
    public virtual IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem) => repoItem.Outputs.First((outp) => outp.Name == this.Name);
  }

  class QueueRepoInput : IRepoInput
  {
    public virtual string Name { get; set; }
    public PortPropertyName Property { get; set; }
    public string Tip { get; set; }
    public PinDataType Type { get; protected set; }
    public Data DefaultData { get; protected set; }
    public bool IsMandatory { get; protected set; }
    public PortDefaultHiddenState DefaultHiddenState { get; set; }
    AutoconnectHint IRepoInput.AutoconnectHint { get => AutoconnectHint.None; }
    public bool AllowedSingleton { get; set; }
    public bool RequiresConditionalData { get; set; }
    public virtual bool IsValid { get => true; }
    public bool IsExpandedByDefault { get; set; }

    /// <summary>
    /// defaultValue is stored as DefaultData, and IsMandatory stays false for every port built
    /// here.
    /// </summary>
    public QueueRepoInput(string name, string tip, PinDataType type, Data defaultValue)
    {
      this.Name = name;
      this.Property = PortPropertyName.Empty;
      this.Tip = tip;
      this.Type = type;
      this.DefaultData = defaultValue;
    }

    /// <summary>
    /// The same name lookup as the output version, but over the other item's inputs, with the same
    /// exception when no name matches.
    /// </summary>
    public virtual IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem) => repoItem.Inputs.First((outp) => outp.Name == this.Name);
  }
  /// <summary>
  /// Exposes a single Integer output and no queue-dependent ports, so SyncToQueuePortChange has
  /// nothing to rebuild.
  /// </summary>
  public class QueueSizeRepoItem : QueueAccessRepoItem
  {
    readonly QueueRepoOutput sizePort;

    public QueueSizeRepoItem(QueuePort port) : base(port)
    {
      sizePort = new QueueRepoOutput("outSize", "Queue size port", new PinDataType("Integer"));
    }

    protected override void SyncToQueuePortChange() { }

    public override QueueAccessKind AccessKind { get => QueueAccessKind.Size; }
    public override CustomFilterType Clone(FilterInstance newInstance)
    {
      if (newInstance == null) throw new ArgumentNullException("newInstance");
      return new QueueSizeRepoItem(this.FindSiblingQueue(newInstance)) { instance = newInstance };
    }
    protected override IList<IRepoOutput> InternalGetOutputs()
    {
      return new List<IRepoOutput>
      {
        this.sizePort
      };
    }
    public override string Name { get => "Queue_Size"; }
    public override string Tip { get => Translator.Tr("Returns current queue size."); }
  }

  /// <summary>
  /// Adds no ports of its own; the operation is selected by AccessKind Flush.
  /// </summary>
  public class QueueFlushRepoItem : QueueAccessRepoItem
  {
    public QueueFlushRepoItem(QueuePort port) : base(port) { }

    protected override void SyncToQueuePortChange() { }

    public override QueueAccessKind AccessKind { get => QueueAccessKind.Flush; }
    public override CustomFilterType Clone(FilterInstance newInstance)
    {
      if (newInstance == null) throw new ArgumentNullException("newInstance");
      return new QueueFlushRepoItem(this.FindSiblingQueue(newInstance)) { instance = newInstance };
    }
    public override string Name { get => "Queue_Flush"; }
    public override string Tip { get => Translator.Tr("Removes all elements from a queue."); }
  }

  public class QueuePushRepoItem : QueueAccessRepoItem
  {
    QueueAccessInput inputPort;
    readonly QueueRepoInput inputOverflowControl;
    readonly QueueRepoOutput outSuccessPort;

    public QueuePushRepoItem(QueuePort port) : base(port)
    {
      // SyncToQueuePortChange runs before the fixed ports are created, which works because it
      // touches only inputPort. Unlike the timed reads, it checks Queue rather than port.
      SyncToQueuePortChange();

      // Overflow control defaults to Null and is hidden. The tip describes blocking until space is
      // free as the default behaviour.
      inputOverflowControl = new QueueRepoInput("inOverflowControl", "Queue overflow control.", new PinDataType("QueueOverflowControl*"), new Amr.Null()) { DefaultHiddenState = PortDefaultHiddenState.Hidden };
      // The port is held in outSuccessPort but published as outOverflow, and it reports whether
      // the overflow action ran.
      outSuccessPort = new QueueRepoOutput("outOverflow", "True if queue was full and overflow action was performed.", new PinDataType("Bool"));
    }

    protected override void SyncToQueuePortChange()
    {
      if (this.Queue != null)
      {
        inputPort = new QueueAccessInput(this);
      }
      else
      {
        inputPort = null;
      }
    }


    public override QueueAccessKind AccessKind { get => QueueAccessKind.Push; }
    public override CustomFilterType Clone(FilterInstance newInstance)
    {
      if (newInstance == null) throw new ArgumentNullException("newInstance");
      return new QueuePushRepoItem(this.FindSiblingQueue(newInstance)) { instance = newInstance };
    }
    protected override IList<IRepoInput> InternalGetInputs()
    {
      // Overflow control comes first, then the value input when a queue is attached.
      if (inputPort != null)
        return new List<IRepoInput>
        {
          inputOverflowControl,
          inputPort
        };

      return new List<IRepoInput>
      {
        inputOverflowControl
      };
    }
    protected override IList<IRepoOutput> InternalGetOutputs()
    {
      return new List<IRepoOutput>
      {
        outSuccessPort
      };
    }
    public override string Name { get => "Queue_Push"; }
    public override string Tip { get => Translator.Tr("Adds an element to a queue. If queue is full the function works accordingly to inOverflowControl settings. By default blocks and waits for space."); }
  }
}

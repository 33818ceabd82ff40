using System;
using System.Collections.Generic;
using System.Linq;
using GenicamLib;
using GenicamLib.GenApi;

namespace Genicam
{
    /// <summary>How an integer node's value is meant to be shown.</summary>
    public enum IntegerRepresentation
    {
        Linear,
        Logarithmic,
        Boolean,
        PureNumber,
        HexNumber,
        IPV4Address,
        MACAddress
    }
}
namespace GenicamKit
{
    public enum CacheMode
    {
        NoCache,
        WriteThrough,
        WriteAround
    }

    public partial class GenException
    {
        internal unsafe GenException(GenError* error)
            : base(error->Message)
        {
        }

        /// <summary>Runs a native call and turns the error it raises into a GenApiException.</summary>
        internal static unsafe T Call<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (NativeException ex)
            {
                throw new GenApiException((GenApiError*)ex.Error);
            }
        }

        internal static void Call(Action call) => Call(() => { call(); return 0; });
    }

    internal partial class NodeSetHandle
    {
        internal unsafe NodeSetHandle(IGenNodeSet* nodeSet)
        {
            m_ptr = nodeSet;
        }

        private unsafe void free()
        {
            Native.Free(m_ptr);
            m_ptr = null;
        }
    }

    public partial class GenNodeSet
    {
        private readonly Dictionary<string, Node> m_Nodes = new Dictionary<string, Node>();

        internal unsafe GenNodeSet(IGenNodeSet* nodeSet)
        {
            m_NodeSet = new NodeSetHandle(nodeSet);
        }

        internal unsafe SimNodeSet Set => m_NodeSet.Get()->Set;

        /// <summary>The node of the given name, or null when the description has none.</summary>
        public unsafe Node PeekNode(string name)
        {
            if (m_Nodes.TryGetValue(name, out Node node))
                return node;
            if (name == null || !Set.Nodes.TryGetValue(name, out SimNode sim))
                return null;
            INode* native = Native.New<INode>(sim);
            switch (sim.Kind)
            {
                case "Integer": node = new IntegerNode(this, native); break;
                case "Float": node = new FloatNode(this, native); break;
                case "Boolean": node = new BooleanNode(this, native); break;
                case "String": node = new StringNode(this, native); break;
                case "Enumeration": node = new EnumerationNode(this, native); break;
                case "Command": node = new CommandNode(this, native); break;
                case "Category": node = new CategoryNode(this, native); break;
                case "Register": node = new RegisterNode(this, native); break;
                default: node = new Node(this, native); break;
            }
            m_Nodes[name] = node;
            return node;
        }

        internal unsafe Node PeekNode(sbyte* name) => PeekNode(Module1.adi(name));

        public unsafe Node GetNode(string name)
        {
            fixed (sbyte* asciiName = System.Text.Encoding.ASCII.GetBytes(name + "\0").Select(b => (sbyte)b).ToArray())
                return GetNode(asciiName);
        }

        public unsafe GenFileAccess FileAccess => m_FileAccess ?? (m_FileAccess = new GenFileAccess(this, Native.New<IGenFileAccess>(Set)));
    }

    public partial class GenFileAccess
    {
        private unsafe SimNodeSet Files => m_FileAccess->Set;

        public unsafe bool HasFile(string name) => Files.Files.ContainsKey(name);

        public unsafe void UploadFile(string name, byte[] data) => GenException.Call(() => Files.UploadFile(name, data));
    }

    public partial class Node
    {
        internal unsafe Node(GenNodeSet parent, INode* node)
        {
            m_Parent = parent;
            m_BaseNode = node;
            m_Name = node->Node.Name;
            m_DisplayName = node->Node.DisplayName;
            m_ToolTip = node->Node.ToolTip;
            m_Description = node->Node.Description;
        }

        internal unsafe SimNode Sim
        {
            get
            {
                EnsureNotDisposed();
                return m_BaseNode->Node;
            }
        }

        public string Description => m_Description;

        public bool IsImplemented() => Sim.Implemented;

        public bool IsReadable() => Sim.Implemented && Sim.Readable;

        public bool IsWriteable() => Sim.Implemented && Sim.Writable;

        public CacheMode GetCacheMode() => (CacheMode)Sim.CacheMode;

        /// <summary>The GenApi interface the node implements first, e.g. IInteger.</summary>
        public string GetPrimaryInterfaceName() => "I" + Sim.Kind;

        private IList<Node> CreateSelectorsList() => Sim.Selectors.Select(m_Parent.PeekNode).Where(n => n != null).ToList().AsReadOnly();
    }

    public sealed partial class CategoryNode
    {
        internal unsafe CategoryNode(GenNodeSet parent, INode* node)
            : base(parent, node)
        {
            m_Elements = node->Node.Features.AsReadOnly();
        }
    }

    public sealed partial class CommandNode
    {
        internal unsafe CommandNode(GenNodeSet parent, INode* node)
            : base(parent, node)
        {
            m_Node = (ICommand*)node;
        }

        public void Execute() => GenException.Call(() => Sim.Execute());

        /// <summary>The stand-in's commands finish within Execute.</summary>
        public bool IsDone() => true;
    }

    public sealed partial class BooleanNode
    {
        internal unsafe BooleanNode(GenNodeSet parent, INode* node)
            : base(parent, node)
        {
            m_Node = (IBoolean*)node;
        }

        public bool GetValue() => Sim.Bool;

        public void SetValue(bool value) => GenException.Call(() => Sim.SetBool(value));
    }

    public sealed partial class IntegerNode
    {
        internal unsafe IntegerNode(GenNodeSet parent, INode* node)
            : base(parent, node)
        {
            m_Node = (IInteger*)node;
        }

        public long GetValue() => Sim.Int;

        public void SetValue(long value) => GenException.Call(() => Sim.SetInt(value));

        public long GetMin() => Sim.Min;

        public long GetMax() => Sim.Max;

        public long GetInc() => Sim.Inc;

        public bool HasMin() => Sim.Min != long.MinValue;

        public string GetUnit() => Sim.Unit;

        public Genicam.IntegerRepresentation GetRepresentation() => (Genicam.IntegerRepresentation)Sim.Representation;
    }

    public sealed class FloatNode : Node
    {
        internal unsafe FloatNode(GenNodeSet parent, INode* node)
            : base(parent, node)
        {
        }

        public override string GetString() => GetValue().ToString(System.Globalization.CultureInfo.InvariantCulture);

        public double GetValue() => Sim.Float;

        public void SetValue(double value) => GenException.Call(() => Sim.SetFloat(value));

        public double GetMin() => Sim.FMin;

        public double GetMax() => Sim.FMax;

        public bool HasMin() => Sim.FMin != double.MinValue;

        public bool HasMax() => Sim.FMax != double.MaxValue;

        public bool HasInc() => Sim.FInc > 0;

        public double GetInc() => Sim.FInc;

        public string GetUnit() => Sim.Unit;

        public int GetDisplayPrecision() => Sim.Precision;
    }

    public sealed partial class StringNode
    {
        internal unsafe StringNode(GenNodeSet parent, INode* node)
            : base(parent, node)
        {
            m_Node = (IString*)node;
        }

        public string GetValue() => Sim.Text;

        public void SetValue(string value) => GenException.Call(() => Sim.SetText(value));

        public int GetMaxLength() => Sim.MaxLength;
    }

    public sealed partial class EnumerationNode
    {
        internal unsafe EnumerationNode(GenNodeSet parent, INode* node)
            : base(parent, node)
        {
            m_Node = (IEnumeration*)node;
        }

        public long GetIntValue() => Sim.Int;

        public void SetIntValue(long value) => GenException.Call(() => Sim.SetEntry(value));

        public string GetStringValue() => Sim.ValueText();

        public IList<Entry> GetAllEntries() => Sim.Entries.Select(e => new Entry(e)).ToList();

        public IList<Entry> GetImplementedEntries() => GetAllEntries();

        public IList<Entry> GetAvailableEntries() => Sim.Entries.Where(e => e.Available).Select(e => new Entry(e)).ToList();

        public partial class Entry
        {
            internal Entry(SimEntry entry)
            {
                m_Name = m_DisplayName = m_Description = m_ToolTip = entry.Name;
                m_Value = entry.Value;
            }
        }
    }

    public sealed class RegisterNode : Node
    {
        internal unsafe RegisterNode(GenNodeSet parent, INode* node)
            : base(parent, node)
        {
        }

        public long GetLength() => Sim.Register.Length;

        public void Write(byte[] data) => GenException.Call(() => Sim.WriteRegister(data));
    }
}

using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace WelreVio.Program
{
    /// <summary>
    /// One attribute saved with a port or macrofilter: its kind, the port (parameter) it is about and its text value.
    /// </summary>
    public class Attribute
    {
        public Attribute(AttributeType type, string parameter, string value)
        {
            Type = type;
            Parameter = parameter;
            Value = value;
        }

        public AttributeType Type { get; }

        public string Parameter { get; }

        public string Value { get; set; }

        public Attribute Clone() => new Attribute(Type, Parameter, Value);
    }

    /// <summary>
    /// The attributes of one owner (a port), at most one of each kind; setting a kind to null removes it.
    /// </summary>
    public class AttributeCollection : IEnumerable<Attribute>
    {
        private readonly List<Attribute> attributes = new List<Attribute>();

        public AttributeCollection(string ownerName) { OwnerName = ownerName; }

        public string OwnerName { get; }

        public int Count => attributes.Count;

        public Attribute this[AttributeType type]
        {
            get => attributes.FirstOrDefault(a => a.Type == type);
            set
            {
                attributes.RemoveAll(a => a.Type == type);
                if (value != null)
                    attributes.Add(value);
            }
        }

        public void Add(Attribute attribute) => this[attribute.Type] = attribute;

        public bool Remove(AttributeType type) => attributes.RemoveAll(a => a.Type == type) > 0;

        public void Clear() => attributes.Clear();

        public AttributeCollection Clone()
        {
            var clone = new AttributeCollection(OwnerName);
            clone.attributes.AddRange(attributes.Select(a => a.Clone()));
            return clone;
        }

        private string Get(AttributeType type) => this[type]?.Value;

        private void Set(AttributeType type, string value) => this[type] = string.IsNullOrEmpty(value) ? null : new Attribute(type, OwnerName, value);

        public bool IsHidden
        {
            get => Get(AttributeType.Hidden) == "true";
            set => Set(AttributeType.Hidden, value ? "true" : null);
        }

        public string LabelDataSource
        {
            get => Get(AttributeType.LabelDataSource);
            set => Set(AttributeType.LabelDataSource, value);
        }

        public string Limit
        {
            get => Get(AttributeType.LimitedPort);
            set => Set(AttributeType.LimitedPort, value);
        }

        public string ElementLimit
        {
            get => Get(AttributeType.LimitedPortArrayElement);
            set => Set(AttributeType.LimitedPortArrayElement, value);
        }

        public IEnumerator<Attribute> GetEnumerator() => attributes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

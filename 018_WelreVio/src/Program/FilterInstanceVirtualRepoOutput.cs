/*
 * Exposes one named property of an existing repo output as a port of its own, taking its type,
 * name, tip and hidden state from that base output. The public constructor gets the property's
 * type from StructOutputAnalyzer and chooses a default visibility. The private constructor copies
 * those settled values onto a different base output, and CloneDeep and
 * GetCounterpartInOtherRepoItem use it to move the port to another repo item by matching the base
 * output's name. The tip is the field description from the base output's struct type, or from the
 * parent filter's type parameter when the base type is generic.
 */
using System;
using System.Linq;
using Amr;
using Type = Amr.Type;
using WelreVio.Repository;
using WelreVio.ProgramAnalysis;

namespace WelreVio.Program
{
    /// <summary>
    /// Represents a property of a filter instance output that is considered as an output itself and
    /// delivers information about this property.
    /// <para/>
    /// For now, there is one virtual repo per property.
    /// </summary>
    public class FilterInstanceVirtualRepoOutput : IRepoOutput, IRepoPort
    {
        public FilterInstanceVirtualRepoOutput(IRepoOutput baseRepo, PortPropertyName propertyName, PinDataType parentFilterTypeParam)
        {
            this.parentFilterTypeParam = parentFilterTypeParam;
            Type = StructOutputAnalyzer.GetPortType(baseRepo, (string)propertyName, parentFilterTypeParam);
            BaseRepo = baseRepo;
            Property = propertyName;
            // Status and statistics properties always start hidden; any other property starts
            // visible only when the base output lists it in PortsExpandedByDefault, and a null
            // list is treated as empty.
            if (StructOutputAnalyzer.IsStatusName(propertyName) ||
                propertyName.Equals(OutputProperty.Statistics.Name))
                DefaultHiddenState = PortDefaultHiddenState.Hidden;
            else if (BaseRepo.PortsExpandedByDefault != null && BaseRepo.PortsExpandedByDefault.Contains(propertyName.ToString()))
                DefaultHiddenState = PortDefaultHiddenState.Visible;
            else
                DefaultHiddenState = PortDefaultHiddenState.Hidden;
        }

        /// <summary>
        /// Copies the stencil's type and hidden state instead of computing them again from the new
        /// base output, so only BaseRepo differs from the stencil.
        /// </summary>
        private FilterInstanceVirtualRepoOutput(FilterInstanceVirtualRepoOutput stencil, IRepoOutput newBaseRepo)
        {
            BaseRepo = newBaseRepo;
            Property = stencil.Property;
            parentFilterTypeParam = stencil.parentFilterTypeParam;
            Type = stencil.Type;
            DefaultHiddenState = stencil.DefaultHiddenState;
            PersistentProperties = stencil.PersistentProperties;
        }

        public IRepoOutput BaseRepo { get; }

        #region RepoOutput Interface

        public bool IsDiagnostic
        {
            get { return BaseRepo.IsDiagnostic; }
        }

        public string BasePortName
        {
            get { return BaseRepo.Name; }
        }

        public string Name
        {
            get { return (BaseRepo.Name + Property).ToString(); }
        }

        public PortPropertyName Property { get; }

        public string Tip
        {
            get { return GetTip(); }
        }

        public PinDataType Type { get; }

        public bool IsValid => true;

        public string[] PortsExpandedByDefault { get; } = new string[0];

        public PortDefaultHiddenState DefaultHiddenState { get; }

        public string[] PersistentProperties { get; } = new string[0];

        public bool IsPersistent
        {
            get 
            { 
                string[] persistent = BaseRepo.PersistentProperties;
                // Persistence is decided by the base output's list, not by this port's own
                // PersistentProperties; a null list means not persistent.
                return persistent != null && persistent.Contains(Property.ToString()); 
            }
        }

        bool IRepoOutput.CanHideInResults
        {
            // A persistent property cannot be hidden in results.
            get { return !IsPersistent; }
        }

        public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem)
        {
            return CloneDeep(repoItem);
        }

        #endregion //RepoOutput Interface

        /// <summary>
        /// Looks the property up by name as a field of the type's root struct; a root that is not a
        /// struct, or a name with no matching field, gives an empty tip.
        /// </summary>
        public string GetFieldTooltip(Type amrType)
        {
            StructType structType = amrType.GetRootType() as StructType;
            if (structType != null)
            {
                int fieldIndex = structType.IndexOf(Property.ToString());
                if (fieldIndex >= 0)
                    return structType.GetFieldTip(fieldIndex);
            }

            return string.Empty;
        }

        private string GetTip()
        {
            PinDataType repoType = BaseRepo.Type;
            // With a generic base type, the field tip can only come from the parent filter's type
            // parameter, and only when that parameter is set and valid; otherwise the tip is
            // empty.
            if (repoType.IsGeneric)
            {
                if (parentFilterTypeParam?.IsValid??false)
                    return GetFieldTooltip(parentFilterTypeParam.ToAmrType());
            }
            else
            {
                return GetFieldTooltip(repoType.ToAmrType());
            }
            return string.Empty;
        }


        public FilterInstanceVirtualRepoOutput CloneDeep(IRepoItem repoItem)
        {
            // First throws InvalidOperationException if the target item has no output whose name
            // equals this base output's name.
            return new FilterInstanceVirtualRepoOutput(this, repoItem.Outputs.First(repo => repo.Name == BaseRepo.Name));
        }

        #region private fields

        // see parameter "typeParam" in FilterInstance
        private readonly PinDataType parentFilterTypeParam;

        #endregion
    }
}

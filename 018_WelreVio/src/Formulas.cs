using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Expressions;
using WelreVio.Program;
using WelreVio.Repository;
using WelreVio.UndoEngine;
using ZENLEVIO.Common;

namespace WelreVio
{
    /// <summary>
    /// The filter type of a formula block: its inputs and its outputs, each output computed by a formula
    /// over the inputs, the outputs before it and the global parameters. The block's instance ports follow
    /// this type (ResyncInstance); while interface automation is suspended, changes stay in the type.
    /// </summary>
    public class ExpressionRepoItem : CustomFilterType, ISiblingFinder<ExpressionRepoItem>
    {
        public const string AmrTypeName = "Expression";

        readonly List<ExpressionInput> inputs = new List<ExpressionInput>();
        readonly List<ExpressionOutput> outputs = new List<ExpressionOutput>();
        int automationSuspended;

        public override FilterKind FilterKind => FilterKind.ExpressionsFilter;
        public override string Name => "Formula";
        public override string Tip => Translator.Tr("Computes its outputs from formulas over its inputs.");

        public IList<ExpressionInput> Inputs => inputs.AsReadOnly();
        public IList<ExpressionOutput> Outputs => outputs.AsReadOnly();
        public ProgramModel ParentProgram => instance?.ParentProgram;
        public bool IsInterfaceAutomationSuspended => automationSuspended > 0;

        protected override IList<IRepoInput> InternalGetInputs() => inputs.Cast<IRepoInput>().ToList();
        protected override IList<IRepoOutput> InternalGetOutputs() => outputs.Cast<IRepoOutput>().ToList();

        public ExpressionInput FindInput(string name) =>
            inputs.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.InvariantCultureIgnoreCase));

        public ExpressionOutput FindOutput(string name) =>
            outputs.FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.InvariantCultureIgnoreCase));

        #region Structure

        /// <summary>Adds an input at the end; its instance input is marked internal when asked.</summary>
        public ExpressionInput AddInput(string name, PinDataType type, bool isInternal, string alias)
        {
            var input = new ExpressionInput(this, name, alias, type);
            ChangeService?.BeginTransaction();
            try
            {
                InternalAddInput(input, isInternal, inputs.Count);
                if (ChangeService != null && ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new ExpressionInputCreateUndoAction(input));
            }
            finally
            {
                ChangeService?.EndTransaction();
            }
            return input;
        }

        internal void InternalAddInput(ExpressionInput input, bool isInternal, int index)
        {
            inputs.Insert(Math.Max(0, Math.Min(index, inputs.Count)), input);
            OnInterfaceChanged();
            var instanceInput = instance?.FindInput(input);
            if (instanceInput != null)
                instanceInput.IsInternal = isInternal;
        }

        internal bool RemoveInput(ExpressionInput input)
        {
            if (!inputs.Contains(input))
                return false;
            if (ChangeService != null && ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new ExpressionInputRemoveUndoAction(input));
            instance?.FindInput(input)?.DisconnectAll();
            inputs.Remove(input);
            OnInterfaceChanged();
            return true;
        }

        internal bool MoveInput(ExpressionInput input, int delta)
        {
            int index = inputs.IndexOf(input), target = index + delta;
            if (index < 0 || delta == 0 || target < 0 || target >= inputs.Count)
                return false;
            if (ChangeService != null && ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new ExpressionInputMoveUndoAction(input));
            inputs.RemoveAt(index);
            inputs.Insert(target, input);
            OnInterfaceChanged();
            return true;
        }

        /// <summary>Adds an output computed by the formula; the formula is verified when its results are read.</summary>
        public ExpressionOutput AddOutput(string name, PinDataType type, string formula, string alias, bool isTypeExplicit)
        {
            var output = new ExpressionOutput(this, name, alias, type, formula, isTypeExplicit);
            ChangeService?.BeginTransaction();
            try
            {
                InternalAddOutput(output, outputs.Count);
                if (ChangeService != null && ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new ExpressionOutputCreateUndoAction(output));
            }
            finally
            {
                ChangeService?.EndTransaction();
            }
            return output;
        }

        internal void InternalAddOutput(ExpressionOutput output, int index)
        {
            outputs.Insert(Math.Max(0, Math.Min(index, outputs.Count)), output);
            OnInterfaceChanged();
        }

        internal bool RemoveOutput(ExpressionOutput output)
        {
            if (!outputs.Contains(output))
                return false;
            if (ChangeService != null && ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new ExpressionOutputRemoveUndoAction(output));
            outputs.Remove(output);
            OnInterfaceChanged();
            return true;
        }

        internal bool MoveOutput(ExpressionOutput output, int delta)
        {
            int index = outputs.IndexOf(output), target = index + delta;
            if (index < 0 || delta == 0 || target < 0 || target >= outputs.Count)
                return false;
            if (ChangeService != null && ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new ExpressionOutputMoveUndoAction(output));
            outputs.RemoveAt(index);
            outputs.Insert(target, output);
            OnInterfaceChanged();
            return true;
        }

        void OnInterfaceChanged()
        {
            OnInputsChanged();
            InvalidateVerification();
            if (!IsInterfaceAutomationSuspended)
                ResyncInstance();
        }

        #endregion

        #region Interface automation

        public void SuspendInterfaceAutomation() => automationSuspended++;

        public void ResumeInterfaceAutomation(bool refreshInstance = true)
        {
            if (automationSuspended > 0)
                automationSuspended--;
            if (refreshInstance && automationSuspended == 0)
                ResyncInterface(InterfaceChanges.All);
        }

        /// <summary>
        /// Brings the instance in line with the formulas: with AddInputs, a formula variable that names
        /// a labelled data source visible to the block gets an internal input connected to that source.
        /// </summary>
        public override void ResyncInterface(InterfaceChanges allowedChanges)
        {
            base.ResyncInterface(allowedChanges);
            InvalidateVerification();
            if (IsInterfaceAutomationSuspended)
                return;
            if ((allowedChanges & InterfaceChanges.AddInputs) != 0 && instance?.ParentMacro != null && !instance.ParentMacro.IsCloning)
            {
                var known = new HashSet<string>(inputs.Select(i => i.AliasOrName).Concat(outputs.Select(o => o.AliasOrName)), StringComparer.InvariantCultureIgnoreCase);
                var labelled = instance.ParentMacro.GetAvailableDataSources(instance).Where(s => s.HasLabel).ToList();
                foreach (var output in outputs.ToList())
                    foreach (var name in FormulaText.Variables(output.Formula))
                    {
                        var source = labelled.FirstOrDefault(s => s.DataSourceLabel == name);
                        if (known.Contains(name) || source == null || !(source is OutputPort sourcePort))
                            continue;
                        known.Add(name);
                        var input = AddInput(name, sourcePort.DataType, true, null);
                        var instanceInput = instance.FindInput(input);
                        if (instanceInput != null)
                            Connection.MakeConnection(sourcePort, instanceInput, ParentProgram);
                    }
            }
            ResyncInstance();
        }

        /// <summary>Labels of data sources are formula variables, so formulas are checked again.</summary>
        public void PerformLabelsUpdate() => ResyncInterface(InterfaceChanges.ModifyInputs);

        #endregion

        #region Verification

        public void InvalidateVerification()
        {
            foreach (var output in outputs)
                output.InvalidateVerification();
        }

        /// <summary>
        /// Verifies every output's formula in order: each sees the inputs, the outputs before it and the
        /// program's global parameters.
        /// </summary>
        public void VerifyFormulas()
        {
            var context = new VerificationContext();
            foreach (var input in inputs)
                context.AddVariable(input.AliasOrName, input.Type.GetTypeName());
            var program = ParentProgram;
            if (program != null)
                foreach (var global in program.AllGlobalParameters)
                    context.AddGlobal(global.Name, global.DataType.GetTypeName());
            foreach (var output in outputs)
            {
                output.VerifyFormula(context);
                context.AddVariable(output.AliasOrName, output.Type.GetTypeName());
            }
        }

        #endregion

        #region Copies and data

        public override CustomFilterType Clone(FilterInstance newInstance)
        {
            var clone = new ExpressionRepoItem();
            foreach (var input in inputs)
                clone.inputs.Add(input.Clone(clone));
            foreach (var output in outputs)
                clone.outputs.Add(output.Clone(clone));
            clone.SetParentInstance(newInstance, false);
            return clone;
        }

        protected internal override void ChangeUserType(PinDataType oldType, PinDataType newType)
        {
            foreach (var input in inputs.Where(i => i.Type.Equals(oldType)))
                input.Type = newType;
            foreach (var output in outputs.Where(o => o.Type.Equals(oldType)))
                output.Type = newType;
        }

        public ExpressionRepoItem FindSibling(ProgramModel clonedModel) =>
            instance?.FindSibling(clonedModel)?.FilterType as ExpressionRepoItem;

        /// <summary>The block's definition: its outputs with their formulas and, where the format has them, its inputs.</summary>
        public override Amr.Struct ToAmr()
        {
            var desc = Amr.Type.Env.NewData(AmrTypeName).asStruct();
            var outputList = desc["Outputs"].asList();
            foreach (var output in outputs)
                outputList.Add(output.ToAmr());
            if (HasInputsField(desc))
            {
                var inputList = desc["Inputs"].asList();
                foreach (var input in inputs)
                    inputList.Add(input.ToAmr());
            }
            return desc;
        }

        public static ExpressionRepoItem FromAmr(Amr.Struct desc)
        {
            var item = new ExpressionRepoItem();
            if (HasInputsField(desc))
                foreach (var input in desc["Inputs"].asList())
                    item.inputs.Add(ExpressionInput.FromAmr(item, input.asStruct()));
            foreach (var output in desc["Outputs"].asList())
                item.outputs.Add(ExpressionOutput.FromAmr(item, output.asStruct()));
            return item;
        }

        static bool HasInputsField(Amr.Struct desc)
        {
            try
            {
                return desc["Inputs"] != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }

    /// <summary>
    /// An input of a formula block: a named, typed variable of its formulas (the alias, when given, is the
    /// name the formulas use).
    /// </summary>
    public class ExpressionInput : IRepoInput, ISiblingFinder<ExpressionInput>
    {
        public const string AmrTypeName = "ExpressionInputDefinition";

        readonly ExpressionRepoItem parent;
        string name;
        string alias;
        PinDataType type;

        internal ExpressionInput(ExpressionRepoItem parent, string name, string alias, PinDataType type)
        {
            if (parent == null || name == null || type == null)
                throw new ArgumentNullException(parent == null ? "parent" : name == null ? "name" : "type");
            if (!DataHelper.IsValidIdentifier(name, out string message))
                throw new ArgumentException(message);
            if (parent.FindInput(name) != null || parent.FindOutput(name) != null)
                throw new ArgumentException(Translator.Tr("Specified expression input name \"{0}\" is already in use.", name));
            this.parent = parent;
            this.name = name;
            this.alias = alias ?? string.Empty;
            this.type = type;
        }

        internal ExpressionInput Clone(ExpressionRepoItem newParent) => new ExpressionInput(newParent, name, alias, type);

        public ExpressionRepoItem Parent => parent;
        public ProgramChangeService ChangeService => parent.ChangeService;
        public string AliasOrName => string.IsNullOrEmpty(alias) ? name : alias;
        public bool IsInternal => parent.Instance?.FindInput(this)?.IsInternal ?? false;

        public string Name
        {
            get => name;
            set
            {
                if (value == name)
                    return;
                if (!DataHelper.IsValidIdentifier(value, out string message))
                    throw new ArgumentException(message);
                var other = parent.FindInput(value);
                if ((other != null && other != this) || parent.FindOutput(value) != null)
                    throw new ArgumentException(Translator.Tr("Specified expression input name \"{0}\" is already in use.", value));
                Edit(new ExpressionInputEditUndoAction(this, value), () => name = value);
            }
        }

        public string Alias
        {
            get => alias;
            set => Edit(new ExpressionInputEditUndoAction(this), () => alias = value ?? string.Empty);
        }

        public PinDataType Type
        {
            get => type;
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                Edit(new ExpressionInputEditUndoAction(this), () => type = value);
            }
        }

        /// <summary>One edit in one transaction: the undo action recorded before the change, the instance resynced after it.</summary>
        void Edit(UndoAction undoAction, Action change)
        {
            ChangeService?.BeginTransaction();
            try
            {
                change();
                parent.InvalidateVerification();
                if (!parent.IsInterfaceAutomationSuspended)
                    parent.ResyncInterface(InterfaceChanges.ModifyInputs);
                if (ChangeService != null && ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(undoAction);
            }
            finally
            {
                ChangeService?.EndTransaction();
            }
        }

        public bool Remove()
        {
            ChangeService?.BeginTransaction();
            try
            {
                return parent.RemoveInput(this);
            }
            finally
            {
                ChangeService?.EndTransaction();
            }
        }

        public bool Move(int delta)
        {
            if (delta == 0)
                return false;
            ChangeService?.BeginTransaction();
            try
            {
                return parent.MoveInput(this, delta);
            }
            finally
            {
                ChangeService?.EndTransaction();
            }
        }

        public ExpressionInput FindSibling(ProgramModel clonedModel) => parent.FindSibling(clonedModel)?.FindInput(name);

        internal Amr.Struct ToAmr()
        {
            var desc = Amr.Type.Env.NewData(AmrTypeName).asStruct();
            desc["Name"].asString().Value = name;
            desc["Alias"].asString().Value = alias ?? string.Empty;
            desc["Type"].asString().Value = type.GetTypeName();
            return desc;
        }

        internal static ExpressionInput FromAmr(ExpressionRepoItem parent, Amr.Struct desc) =>
            new ExpressionInput(parent, desc["Name"].asString().Value, desc["Alias"].asString().Value, new PinDataType(desc["Type"].asString().Value));

        #region IRepoInput

        string IRepoPort.Tip => string.Empty;
        PortPropertyName IRepoPort.Property => PortPropertyName.Empty;
        PortDefaultHiddenState IRepoPort.DefaultHiddenState => PortDefaultHiddenState.Visible;
        public bool IsValid => type != null && !type.IsGeneric;
        IRepoPort IRepoPort.GetCounterpartInOtherRepoItem(IRepoItem repoItem) => repoItem.Inputs.FirstOrDefault(i => i.Name == name);
        /// <summary>Nothing is set until the user sets it or connects it.</summary>
        public Amr.Data DefaultData => new Amr.Null();
        public bool IsMandatory => true;
        bool IRepoInput.IsExpandedByDefault => false;
        public bool AllowedSingleton { get; set; }
        bool IRepoInput.RequiresConditionalData => false;
        AutoconnectHint IRepoInput.AutoconnectHint => AutoconnectHint.Default;

        #endregion
    }
}

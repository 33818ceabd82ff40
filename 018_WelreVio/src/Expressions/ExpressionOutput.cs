using System;
using System.Diagnostics;
using System.Linq;
using Amr;

using WelreVio.Program;
using WelreVio.ProgramAnalysis;
using WelreVio.Repository;


using ZENLEVIO.Common;
using WelreVio.UndoEngine;

namespace WelreVio.Expressions
{
	/// <summary>
	/// Encapsulates formula output.
	/// </summary>
	[DebuggerDisplay("{Name} ({Formula}) {GetType()}")]
	public class ExpressionOutput : IRepoOutput, ISiblingFinder<ExpressionOutput>, IMoveableItem
	{
		/// <summary>
		/// Gets the intermediate representation type name for the output description.
		/// </summary>
		/// <value>The intermediate representation type name for the output description.</value>
		public const string AmrTypeName = "ExpressionOutputDefinition";

		private ExpressionRepoItem parent;
		private string name;
		private string alias;
		private PinDataType type;
		private string formula;
		private VerificationResults verificationResults;
		private bool hasExplicitType;
		private bool hasConsistentType;
		private string[] persistentProperties;

		#region Creation & Cloning

		internal ExpressionOutput(ExpressionRepoItem parent, string name, string alias, PinDataType type, string formula, bool isTypeExplicit = false)
		{
			// The field is assigned before the null check because ValidateName and ValidateAlias
			// below read Parent through the instance overloads.
			this.parent = parent;

			if (parent == null || name == null || type == null || formula == null)
			{
				throw new NullReferenceException();
			}
			if (type.IsGeneric)
			{
				throw new InvalidOperationException("Invalid data type of expressions output.");
			}

			// Runs before name is assigned, so the uniqueness check compares against sibling
			// outputs already in the parent, not against this one.
			ValidateName(name);
			ValidateAlias(alias);

			this.name = name;
			this.alias = alias ?? string.Empty;
			this.type = type;
			this.formula = formula;
			this.hasExplicitType = isTypeExplicit;
			this.hasConsistentType = true;

			UpdatePersistentProperties();
		}

		internal ExpressionOutput Clone(ExpressionRepoItem newParent)
		{
			return new ExpressionOutput(newParent, name, alias, type, formula, hasExplicitType);
		}

		#endregion

		#region Properties

		/// <returns>Indicates whether the expression output has a type that is consistent with all its uses.</returns>
		public bool HasConsistentType
		{
			get
			{
				return hasConsistentType;
			}
			internal set
			{
				hasConsistentType = value;
			}
		}

		/// <returns>Indicates whether the output type is explicitly specified.</returns>
		public bool HasExplicitType
		{
			get
			{
				return this.hasExplicitType;
			}
			set
			{
				if (this.hasExplicitType == value)
				{
					return;
				}

				// All changes and the undo action are grouped in one transaction. The finally
				// block ends it even when resyncing throws.
				if (this.ChangeService != null)
				{
					this.ChangeService.BeginTransaction();
				}
				try
				{
					UndoEngine.UndoAction undoAction = null;
					// The undo action is created before the field changes so it can capture the
					// previous state.
					if (this.ChangeService != null && this.ChangeService.IsUndoEngineActive)
					{
						undoAction = new ExpressionOutputTypeMadeExplicitUndoAction(this);
					}

					this.hasExplicitType = value;

					// The interface resync must run before FindOutput so the instance output
					// reflects the new explicit-type flag.
					this.parent.ResyncInterface(InterfaceChanges.ModifyOutputs);
					var instanceOutput = this.parent.Instance.FindOutput(this);
					if (instanceOutput != null)
					{
						this.UpdateAttributes(instanceOutput.Attributes);
					}

					// The engine is checked again because it may become inactive during the
					// resync.
					if (this.ChangeService != null && undoAction != null && this.ChangeService.IsUndoEngineActive)
					{
						ChangeService.UndoEngine.AddUndoAction(undoAction);
					}
				}
				finally
				{
					if (this.ChangeService != null)
					{
						this.ChangeService.EndTransaction();
					}
				}
			}
		}
		/// <returns>Specified expression item.</returns>
		public ExpressionRepoItem Parent
		{
			get
			{
				return parent;
			}
		}

		/// <returns>The change service of the parent program of this expression.</returns>
		public ProgramChangeService ChangeService
		{
			get
			{
				return parent.ChangeService;
			}
		}

		/// <returns>Name of the item.</returns>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				// Returning on an equal value avoids validation, an undo entry and a resync when
				// nothing changes.
				if (name == value)
				{
					return;
				}
				// Validation runs outside the transaction, so an invalid name throws before any
				// state changes.
				ValidateName(value);

				if (this.ChangeService != null)
				{
					this.ChangeService.BeginTransaction();
				}
				try
				{
					ExpressionOutputEditUndoAction undoAction = null;
					if (this.ChangeService != null && this.ChangeService.IsUndoEngineActive)
					{
						// This overload receives the new name, unlike the other edits.
						undoAction = new ExpressionOutputEditUndoAction(this, value);
					}

					name = value;

					parent.InvalidateVerification();
					parent.ResyncInstance();

					if (this.ChangeService != null)
					{
						// Looks up the instance output after ResyncInstance so the notification
						// carries the renamed port.
						this.ChangeService.OnPortNameChanged(parent.Instance.FindOutput(this));

						if (undoAction != null && this.ChangeService.IsUndoEngineActive)
						{
							this.ChangeService.UndoEngine.AddUndoAction(undoAction);
						}
					}
				}
				finally
				{
					if (this.ChangeService != null)
					{
						this.ChangeService.EndTransaction();
					}
				}
			}
		}

		/// <returns>Alias of the item; empty string means that no alias is set.</returns>
		public string Alias
		{
			get
			{
				return alias;
			}
			// Null is normalized to empty before comparing, so setting null on an output without
			// an alias does nothing.
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}
				if (alias == value)
				{
					return;
				}
				ValidateAlias(value);

				// Unlike the other setters, alias changes are not wrapped in a transaction.
				ExpressionOutputEditUndoAction undoAction = null;
				if (this.ChangeService != null && this.ChangeService.IsUndoEngineActive)
				{
					undoAction = new ExpressionOutputEditUndoAction(this);
				}

				alias = value;
				parent.InvalidateVerification();

				if (this.ChangeService != null)
				{
					this.ChangeService.OnInstanceChanged(parent.Instance);

					if (undoAction != null && this.ChangeService.IsUndoEngineActive)
					{
						this.ChangeService.UndoEngine.AddUndoAction(undoAction);
					}
				}
			}
		}

		/// <returns>The value of <see cref="Alias"/> if not empty; otherwise, <see cref="Name"/>.</returns>
		public string AliasOrName
		{
			get
			{
				if (!string.IsNullOrEmpty(alias))
				{
					return alias;
				}
				return name;
			}
		}

		/// <returns>Type of the value created by the output.</returns>
		public PinDataType Type
		{
			get
			{
				return type;
			}
			set
			{
				if (type == value)
				{
					return;
				}
				// A null or generic type is rejected; this runs after the equality check, so
				// assigning the current type is always accepted.
				if (value == null || value.IsGeneric)
				{
					throw new InvalidOperationException("Invalid data type for expression input.");
				}

				if (this.ChangeService != null)
				{
					this.ChangeService.BeginTransaction();
				}
				try
				{
					ExpressionOutputEditUndoAction undoAction = null;
					if (this.ChangeService != null && this.ChangeService.IsUndoEngineActive)
					{
						undoAction = new ExpressionOutputEditUndoAction(this);
					}

					type = value;
					// Persistent property names depend on the type, so they are refreshed whenever
					// the type changes.
					UpdatePersistentProperties();

					// Output type requires more complex updating process:
					parent.InvalidateVerification();
					parent.ResyncInstance();

					if (undoAction != null && this.ChangeService != null && this.ChangeService.IsUndoEngineActive)
					{
						this.ChangeService.UndoEngine.AddUndoAction(undoAction);
					}
				}
				finally
				{
					if (this.ChangeService != null)
					{
						this.ChangeService.EndTransaction();
					}
				}
			}
		}

		/// <returns>Formula to calculate when this output is used.</returns>
		public string Formula
		{
			get
			{
				return formula;
			}
			set
			{
				if (formula == value)
				{
					return;
				}

				if (this.ChangeService != null)
				{
					this.ChangeService.BeginTransaction();
				}
				try
				{
					ExpressionOutputEditUndoAction undoAction = null;
					if (this.ChangeService != null && this.ChangeService.IsUndoEngineActive)
					{
						undoAction = new ExpressionOutputEditUndoAction(this);
					}

					// Null is stored as empty, so a later assignment of null compares unequal to
					// empty and records an undo step.
					formula = value ?? string.Empty;

					parent.InvalidateVerification();
					// Only the instance is notified; the port structure is unchanged, so no resync
					// is needed.
					parent.NotifyInstanceChange();

					if (undoAction != null && this.ChangeService != null && this.ChangeService.IsUndoEngineActive)
					{
						this.ChangeService.UndoEngine.AddUndoAction(undoAction);
					}
				}
				finally
				{
					if (this.ChangeService != null)
					{
						this.ChangeService.EndTransaction();
					}
				}
			}
		}

		#endregion

		#region Structure methods

		/// <summary>
		/// Removes this output from the parent item.
		/// </summary>
		/// <returns>True when success, false otherwise.</returns>
		public bool Remove()
		{
			if (this.ChangeService != null)
			{
				this.ChangeService.BeginTransaction();
			}
			try
			{
				// Connections are removed before the output is detached from the parent. If the
				// instance exists but has no matching output, FindOutput returning null would
				// throw here.
				this.parent.Instance?.FindOutput(this).DisconnectAll();
				return parent.RemoveOutput(this);
			}
			finally
			{
				if (this.ChangeService != null)
				{
					this.ChangeService.EndTransaction();
				}
			}
		}

		/// <summary>
		/// Moves this output by specified amount.
		/// </summary>
		/// <param name="delta">Delta amount to move by.</param>
		/// <returns>True when success, false otherwise.</returns>
		public bool Move(int delta)
		{
			// A zero delta returns false without opening a transaction.
			if (delta == 0)
			{
				return false; // if delta == 0 do not perform move
			}

			if (this.ChangeService != null)
			{
				this.ChangeService.BeginTransaction();
			}
			try
			{
				return parent.MoveOutput(this, delta);
			}
			finally
			{
				if (this.ChangeService != null)
				{
					this.ChangeService.EndTransaction();
				}
			}
		}

		#endregion

		#region Identifier verification

		private static bool IsNameValid(ExpressionOutput output, ExpressionRepoItem expression, string name, out string message, out IdentifierValidationResult validationResult)
		{
			message = null;

			if (!DataHelper.IsValidIdentifier(name, out message))
			{
				validationResult = IdentifierValidationResult.InvalidFormat;
				return false;
			}

			// Order matters: the prefix check comes before the length check, so a name like "x"
			// reports the missing prefix rather than being too short. The prefix test is
			// culture-sensitive and case-sensitive, so "Out1" fails.
			if (!name.StartsWith("out"))
			{
				message = Translator.Tr("Invalid name '{0}' format for formula output.\nOutput name must start with the 'out' prefix.", name);
				validationResult = IdentifierValidationResult.InvalidFormat;
				return false;
			}

			// The bare prefix passes the format and prefix checks, so it is rejected here on its
			// own; "out1" is the shortest accepted form.
			if (name == "out")
			{
				message = Translator.Tr("Output name '{0}' is too short.", name);
				validationResult = IdentifierValidationResult.InvalidFormat;
				return false;
			}

			// Uniqueness of names ignores case, so "outA" and "OUTA" collide. The item being
			// checked is left out, so keeping its current name passes; it is null when validating
			// a name for an output not yet created.
			if (expression.Outputs.Where(o => o != output).Where(o => string.Equals(o.name, name, StringComparison.InvariantCultureIgnoreCase)).Any())
			{
				message = Translator.Tr("Specified expression output name '{0}' is already in use.", name);
				validationResult = IdentifierValidationResult.AlreadyInUse;
				return false;
			}

			validationResult = IdentifierValidationResult.Valid;

			return true;
		}
		/// <summary>
		/// Indicates whether the name of the item is valid identifier (unique, legal format) within specified expression repo item.
		/// </summary>
		/// <param name="name">Name of the item, validated by this method.</param>
		/// <param name="expression">Expression that would be parent of the item, if an item (not a repo item) was created.</param>
		/// <param name="message">Validation message, if name is not valid.</param>
		/// <param name="validationResult">Result of validation.</param>
		/// <returns>True if name is valid and could be assigned to the item, false otherwise.</returns>
		public static bool IsNameValid(string name, ExpressionRepoItem expression, out string message, out IdentifierValidationResult validationResult)
		{
			return ExpressionOutput.IsNameValid(null, expression, name, out message, out validationResult);
		}
		/// <summary>
		/// Indicates whether the name of the item is valid identifier (unique, legal format) within macro item this item belongs to.
		/// </summary>
		/// <remarks>
		/// Use overloaded version, if you want to set a new name to an existing macro repository item.
		/// </remarks>
		/// <param name="name">Name of the item, validated by this method.</param>
		/// <param name="message">Validation message, if name is not valid.</param>
		/// <param name="validationResult">Result of validation.</param>
		/// <returns>True if name is valid and could be assigned to the item, false otherwise.</returns>
		public bool IsNameValid(string name, out string message, out IdentifierValidationResult validationResult)
		{
			return ExpressionOutput.IsNameValid(this, this.Parent, name, out message, out validationResult);
		}

		private void ValidateName(string name)
		{
			string message;
			IdentifierValidationResult validationResult;
			if (!(this.IsNameValid(name, out message, out validationResult)))
			{
				throw new InvalidPortOperationException(message, name);
			}
		}

		private static bool IsAliasValid(ExpressionOutput output, ExpressionRepoItem parent, string alias, out string message, out IdentifierValidationResult validationResult)
		{
			message = null;

			// Null or empty means no alias, which is always valid.
			if (string.IsNullOrEmpty(alias))
			{
				validationResult = IdentifierValidationResult.Valid;
				return true;
			}

			if (!DataHelper.IsValidIdentifier(alias, out message))
			{
				validationResult = IdentifierValidationResult.InvalidFormat;
				return false;
			}

			string aliasUniquenessError = Translator.Tr("Specified expression output alias name \"{0}\" is already in use.", alias);
			foreach (var o in parent.Outputs)
			{
				if (o == output)
				{
					continue;
				}

				// An alias may not match another output's name or alias, ignoring case, so
				// AliasOrName stays unambiguous among outputs. The output itself is skipped, so
				// its own name can be reused as its alias.
				if (string.Equals(o.name, alias, StringComparison.InvariantCultureIgnoreCase) ||
					string.Equals(o.alias, alias, StringComparison.InvariantCultureIgnoreCase))
				{
					message = aliasUniquenessError;
					validationResult = IdentifierValidationResult.AlreadyInUse;
					return false;
				}
			}

			// Input aliases share the same namespace, compared ignoring case; input names are not
			// checked here.
			foreach (var another in parent.Inputs)
			{
				if (string.Equals(another.Alias, alias, StringComparison.InvariantCultureIgnoreCase))
				{
					message = aliasUniquenessError;
					validationResult = IdentifierValidationResult.AlreadyInUse;
					return false;
				}
			}

			// Labels of data sources visible to the instance are checked too. The check is skipped
			// while the parent macro is cloning or when there is no instance, and unlike the
			// checks above it is case-sensitive.
			if (parent?.Instance?.ParentMacro != null && !parent.Instance.ParentMacro.IsCloning)
			{
				var availableSources = parent.Instance.ParentMacro.GetAvailableDataSources(parent.Instance)
					.Where(s => s.HasLabel);

				foreach (var source in availableSources)
				{
					if (string.Equals(source.DataSourceLabel, alias))
					{
						message = aliasUniquenessError;
						validationResult = IdentifierValidationResult.AlreadyInUse;
						return false;
					}
				}
			}

			validationResult = IdentifierValidationResult.Valid;
			return true;
		}
		/// <summary>
		/// Indicates whether the alias of the item is valid identifier (unique, legal format) within specified expressions repo item.
		/// </summary>
		/// <param name="alias">Alias of the item, validated by this method.</param>
		/// <param name="expression">Expression that would be parent of the item, if an item (not a repo item) was created.</param>
		/// <param name="message">Validation message, if alias is not valid.</param>
		/// <param name="validationResult">Result of validation.</param>
		/// <returns>True if alias is valid and could be assigned to the item, false otherwise.</returns>
		public static bool IsAliasValid(string alias, ExpressionRepoItem expression, out string message, out IdentifierValidationResult validationResult)
		{
			return ExpressionOutput.IsAliasValid(null, expression, alias, out message, out validationResult);
		}
		/// <summary>
		/// Indicates whether the alias of the item is valid identifier (unique, legal format) within macro item this item belongs to.
		/// </summary>
		/// <remarks>
		/// Use overloaded version, if you want to set a new alias to an existing macro repository item.
		/// </remarks>
		/// <param name="alias">Alias of the item, validated by this method.</param>
		/// <param name="message">Validation message, if alias is not valid.</param>
		/// <param name="validationResult">Result of validation.</param>
		/// <returns>True if alias is valid and could be assigned to the item, false otherwise.</returns>
		public bool IsAliasValid(string alias, out string message, out IdentifierValidationResult validationResult)
		{
			return ExpressionOutput.IsAliasValid(this, this.Parent, alias, out message, out validationResult);
		}

		private void ValidateAlias(string alias)
		{
			string message;
			IdentifierValidationResult validationResult;
			if (!(this.IsAliasValid(alias, out message, out validationResult)))
			{
				throw new InvalidPortOperationException(message, alias);
			}
		}

		#endregion

		#region Formula Analysis

		/// <summary>
		/// Indicates whether the specified name is used in this formula.
		/// </summary>
		/// <remarks>
		/// To make the result more precise verify this and all the other formulas first. Then this method takes verification results into account, not just simple string search.
		/// </remarks>
		/// <param name="name">The name to look for.</param>
		/// <returns>True if this item formula uses specified name, false otherwise.</returns>
		public bool IsUsingVariable(string name)
		{
			// Reading VerificationResults may trigger a full verification of the parent's
			// formulas. Once results are valid, names are matched exactly against recorded use
			// points.
			if (VerificationResults.IsValid)
			{
				return VerificationResults.VariableUsePoints.Any(i => i.Name == name);
			}

			// otherwise, search the formula text
			int k = 0;
			// Fallback text search ignores case and accepts a hit only on identifier boundaries.
			// For name "outA" in "outAB+outA", the hit at 0 is rejected because 'B' follows, and
			// the hit at 6 is accepted. Advancing k by one also finds overlapping matches.
			while ((k = formula.IndexOf(name, k, StringComparison.OrdinalIgnoreCase)) >= 0)
			{
				int m = k + name.Length;
				// if the identifier is not a part of other, longer identifier
				bool leftOk = k == 0 || !IsIdentifierChar(formula[k - 1]);
				bool rightOk = m >= formula.Length || !IsIdentifierChar(formula[m]);
				if (leftOk && rightOk)
				{
					return true;
				}
				k++;
			}
			return false;
		}

		private static bool IsIdentifierChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}

		#endregion

		#region IProgramItem properties

		/// <returns>Always true for an expression output.</returns>
		public bool IsValid
		{
			get
			{
				return true;
			}
		}

		/// <returns>A value indicating whether the expression this output belongs to has valid formula.</returns>
		public bool IsFormulaValid
		{
			get
			{
				return VerificationResults.IsValid;
			}
		}

		#endregion

		#region Sibling Resolution

		/// <summary>
		/// Returns port object that is a counterpart of this port in other, but identical repo item or macro instance.
		/// </summary>
		/// <remarks>
		/// Call this method to resolve port object persistent while working on a copy, preserving bindings.
		/// </remarks>
		/// <param name="repoItem">Repo item.</param>
		/// <returns>The counterpart of this port instance.</returns>
		public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem)
		{
			// Outputs are matched by Name. If several share it, the position among same-named
			// outputs in this parent picks the counterpart, falling back to the first. First()
			// throws when the other item has no output of that name.
			var outputList = repoItem.Outputs.Where(outp => outp.Name == this.Name).ToList();
			if (outputList.Count > 1)
			{
				// An index of -1 makes ElementAtOrDefault return null, so the fallback to the
				// first match applies.
				int index = this.parent.Outputs.Where(o => o.Name == this.Name).ToList().IndexOf(this);
				return outputList.ElementAtOrDefault(index) ?? outputList.First();
			}

			return outputList.First();
		}

		#endregion

		internal void UpdateAttributes(AttributeCollection attributes)
		{
			// The attribute is cleared by assigning null when the type is implicit. Its parameter
			// records the owning output name so SyncPersistentInfo can match it.
			attributes[AttributeType.ExplicitType] = this.hasExplicitType ? new Program.Attribute(AttributeType.ExplicitType, Name, "true") : null;
		}

		private void UpdatePersistentProperties()
		{
			this.persistentProperties = this.Type.GetPersistentPropertyNames();
		}

		internal void SyncPersistentInfo(AttributeCollection attributes)
		{
			var attr = attributes[AttributeType.ExplicitType];
			// An attribute stored under another output's name counts as absent and resets the
			// flag. Assigning through the property goes through the undo and resync path.
			if (attr != null && attr.Parameter == this.Name)
			{
				this.HasExplicitType = string.Equals("true", attr.Value, StringComparison.OrdinalIgnoreCase);
			}
			else
			{
				this.HasExplicitType = false;
			}
		}


		#region Verification

		internal void InvalidateVerification()
		{
			verificationResults = null;
		}

		internal bool HasVerification
		{
			get
			{
				return verificationResults != null;
			}
		}

		/// <summary>
		/// Marks verification as done with empty results so the getter does not re-verify. Existing
		/// results are kept.
		/// </summary>
		internal void CancelVerification()
		{
			if (verificationResults == null)
			{
				verificationResults = VerificationResults.Empty;
			}
		}

		/// <summary>
		/// Only computes results when none are cached. InvalidateVerification forces the next call
		/// to verify again.
		/// </summary>
		internal void VerifyFormula(VerificationContext context)
		{
			if (verificationResults == null)
			{
				verificationResults = context.VerifyFormula(name, formula, type.GetTypeName());
			}
		}

		/// <summary>
		/// Gets the verification results.
		/// </summary>
		/// <value>The verification results.</value>
		public VerificationResults VerificationResults
		{
			get
			{
				// A null cache triggers verification of every formula in the parent, which is
				// expected to fill this field.
				if (verificationResults == null)
				{
					// do full verification:
					parent.VerifyFormulas();
				}
				return verificationResults;
			}
		}

		#endregion


		#region Program Source Code intermediate representation
		internal Amr.Struct ToAmr()
		{
			Amr.Struct desc = Amr.Type.Env.NewData(AmrTypeName).asStruct();
			desc["Type"].asString().Value = this.type.GetTypeName();
			desc["Name"].asString().Value = this.name;
			// Alias is never null after construction, but an empty string is written explicitly so
			// loading always finds a value.
			desc["Alias"].asString().Value = this.alias ?? string.Empty;
			desc["Formula"].asString().Value = this.formula;
			desc["HasExplicitType"].asBool().Value = this.HasExplicitType;

			return desc;
		}

		internal static ExpressionOutput FromAmr(ExpressionRepoItem parent, Amr.Struct desc)
		{
			// Loading goes through the constructor, so saved data with an invalid, duplicate or
			// generic-typed entry throws instead of loading.
			return new ExpressionOutput(
				parent,
				desc["Name"].asString().Value,
				desc["Alias"].asString().Value,
				new PinDataType(desc["Type"].asString().Value),
				desc["Formula"].asString().Value,
				desc["HasExplicitType"].asBool().Value);
		}
		#endregion

		#region Sibling Resolution

		public ExpressionOutput FindSibling(ProgramModel clonedModel)
		{
			var clonedOutputOwner = parent.FindSibling(clonedModel);
			// Outputs are located by name in the cloned owner, relying on names being unique
			// ignoring case.
			return clonedOutputOwner.FindOutput(name);
		}

		#endregion

		public ProgramModel ParentProgram
		{
			get
			{
				return parent.ParentProgram;
			}
		}

	#region IRepoPort members

		string IRepoPort.Name
		{
			get
			{
				return name;
			}
		}

		string IRepoPort.Tip
		{
			get
			{
				return string.Empty;
			}
		}

		PortDefaultHiddenState IRepoPort.DefaultHiddenState
		{
			get
			{
				return PortDefaultHiddenState.Visible;
			}
		}

		PinDataType IRepoPort.Type
		{
			get
			{
				return type;
			}
		}

		bool IRepoOutput.IsDiagnostic
		{
			get
			{
				return false;
			}
		}

		PortPropertyName IRepoPort.Property
		{
			get
			{
				return PortPropertyName.Empty;
			}
		}

		string[] IRepoOutput.PortsExpandedByDefault
		{
			get
			{
				// A new empty array is returned on each access.
				return new string[] { };
			}
		}

		/// <summary>
		/// Array of names of port properties that can be associated with this port
		/// </summary>
		public string[] PersistentProperties
		{
			get { return persistentProperties; }
		}

		bool IRepoOutput.CanHideInResults
		{
			get
			{
				return true;
			}
		}

	#endregion
	}
}

using System;
using Amr;
using WelreVio;
using WelreVio.Program.Problems;
using WelreVio.Repository;

namespace WelreVio.Program
{
	/// <summary>
	/// Represents an abstract input with type index. Can be used to interact with input values.
	/// </summary>
	public abstract class AmrTypedInput : InputPort, IHideablePort
	{
        /// <summary>
        /// The type of the input.
        /// </summary>
        protected IRepoInput pinType;
        /// <summary>
        /// The values type.
        /// </summary>
        protected PinDataType dataType;
        /// <summary>
        /// The internal default data of the input value.
        /// </summary>
		protected Data defaultData;
        /// <summary>
        /// Contains last default data that was different from Nil if it exists.
        /// </summary>
        protected Data lastNonNilDefaultData;
        /// <summary>
        /// Flags whether default data contains default.
        /// </summary>
        /// <remarks>This field acts as a cache, since comparing pinType.DefaultData and defaultData can be expensive.</remarks>
        protected bool? containsDefaultValue;

        /// <summary>
        /// The default constructor initializing the values with info given in the stencil.
        /// </summary>
        /// <param name="pinType">Input type.</param>
        /// <param name="typeParam">Concrete type that will be asigned to generic type of current input's data.
        /// If input port's type is not generic this parameter will be ignored and PinDataType.Undefined is enough.</param>
        internal AmrTypedInput(IRepoInput pinType, PinDataType typeParam)
        {
            if(pinType == null)
                throw new ArgumentException("Pin type must not be null.");
            this.pinType = pinType;

            // The data type is worked out first, because the choice of initial values below
            // depends on whether it ends up concrete.
            dataType = FindPinDataType(pinType, typeParam);
            
            //Find a type to initialize local variables.
            if(dataType.IsValid && !dataType.IsGeneric)
                lastNonNilDefaultData = dataType.ToAmrType().NewData();
            else
                lastNonNilDefaultData = pinType.DefaultData ?? new Amr.Null();

            // The generic check uses the repository type, not the resolved dataType. A generic pin
            // whose type was made concrete still skips InternalSetDefaultData and shares the same
            // instance as lastNonNilDefaultData.
            if(pinType.Type.IsGeneric)
                defaultData = lastNonNilDefaultData;
            else InternalSetDefaultData(pinType.DefaultData);

            // Right after construction the value is taken to be the default, so the cache is
            // filled without comparing the values.
            containsDefaultValue = true;

            DefaultDataUndefined = true;

            connectionMode = ConnectionMode.Normal;
            // A mandatory input starts out not ready until something is connected or set.
            if(pinType.IsMandatory)
                connectionMode.SetFlags(ConnectionMode.ModeFlags.Unready);
        }

        /// <summary>
        /// Creates new AmrTypedInput with default data and state of the given <paramref name="stencil"/>.
        /// </summary>
        /// <param name="stencil">An InputPort to base the state of the newly created input on.</param>
        protected AmrTypedInput(AmrTypedInput stencil)
            : base(stencil)
        {
            pinType = stencil.pinType;
            dataType = stencil.dataType;
            // Deep copies keep the new port from sharing mutable data with the stencil. The
            // stencil's defaultData must not be null here.
            defaultData = stencil.defaultData.CloneDepth();
            lastNonNilDefaultData = stencil.lastNonNilDefaultData.CloneDepth();
            containsDefaultValue = stencil.containsDefaultValue;

            connectionMode = stencil.connectionMode;

            ExternalValue = stencil.ExternalValue;
        }

        /// <summary>
        /// Calculates the actual type of the input by matching generic and concrete types.
        /// </summary>
        /// <param name="pinType">Type of the input.</param>
        /// <param name="typeParam">Data type present on the input.</param>
        protected PinDataType FindPinDataType(IRepoInput pinType, PinDataType typeParam)
        {
            // Concretize is used only when a concrete type parameter is given. If the type
            // parameter is itself generic, the repository type is kept unchanged.
            if(pinType.Type.IsGeneric && !typeParam.IsGeneric)
                return pinType.Type.Concretize(typeParam);
            return pinType.Type;
        }

		/// <summary>
		/// Marks whether the default data of this input has been changed on the user's demand.
		/// </summary>
		public bool DefaultDataUndefined{get; protected set;}

        /// <summary>
        /// Determines if there's an AMR type for this input's value, as well as
        /// an Amr input type in repository.
        /// </summary>
        public override bool IsValid
        {
            get { return dataType.IsValid && pinType.IsValid; }
        }

        /// <summary>
        /// Returns an object describing the problem with this port.
        /// </summary>
        /// <returns>A problem description or <c>null</c> when there's no reason to show an alert icon.</returns>
        public override IProgramProblem GetProblemDescription()
        {
        	// This should only be called on an invalid port. Calling it on a valid one throws
        	// instead of returning null.
        	if(IsValid) throw new ApplicationException("Valid object can't return the problem description.");
            return new InvalidPortDescription(this);
        }

        /// <summary>
        /// Czy wejście jest ustawiane z zewnątrz.
        /// </summary>
        public string ExternalValue { get; set; }

        /// <summary>
        /// Input type.
        /// </summary>
		public IRepoInput InputType { get { return pinType; } }

        /// <summary>
        /// Typ danych wejścia, które są dostarczane bezpośrednio, nie przez nakładkę.
        /// </summary>
        public override PinDataType DataType
        {
            get { return dataType; }
        }

        /// <summary>
        /// Wartość domyślna wejścia.
        /// </summary>
        /// <remarks>
        /// Wartość domyślna jest używana gdy żadna wartość nie jest podana.
        /// Wartość domyślna może być X-rozszerzalna (na dłuższą niż typ wejścia).
        /// 
        /// Jeżeli wejściem zewnętrznym jest kanał po nałożeniu operacji podkanałów
        /// o tym wymiarze (lub wielu wymiarach), wartość domyślna wejścia
        /// wewnętrznego jest sekwencją wartości domyślnych dla wejścia zewnętrznego
        /// (nie metakonstruktem). Wartość samego wejścia wewnętrznego nie jest
        /// uwzględniana w tym przypadku.
        /// 
        /// Jeżeli wejściem zewnętrznym jest zwykła nieskanałowa wartość,
        /// wartość domyślna wejścia wewnętrznego to jej kopia, traktowana
        /// jako wartość domyślna dla wewnętrznej wartości ze wszystkimi
        /// zmianami, których użytkownik dokonał na polu wartości wejścia
        /// wewnętrznego.
        /// </remarks>
        public Data DefaultData
        {
            get
            {
                if(defaultData == null) return null;
                
                // A clone is returned because the stored instance is changed in place by later
                // assignments.
                return defaultData.Clone();
            }

            set {
            	SetDefaultData(value);
            	// Setting the value through this property counts as a user change. SetDefaultData
            	// on its own leaves the flag as it is.
            	DefaultDataUndefined = false;
            }
        }

        /// <summary>
        /// Flags whether default data of this input contains values of default type of a pin given by the repository.
        /// </summary>
        public bool ContainsDefaultValue
        {
            get
            {
                if (!containsDefaultValue.HasValue)
                {
                    // The value counts as default if it is missing, if it equals the repository
                    // default, or if it equals a newly created value of the type. The result is
                    // cached until the next non-Nil assignment.
                    containsDefaultValue = defaultData == null || defaultData.Equals(InputType.DefaultData) ||
                                            DataType.ToAmrType().IsDefaultValue(defaultData);
                }

                return containsDefaultValue.Value;
            }
        }

		/// <summary>
		/// Gives origin input a chance to inspect a default data that will be assigned to it and do appropriate things 
		/// when necessary that will eventuate in an action added to undo engine.
		/// </summary>
		protected virtual void OnBeforeDefaultDataChanged(Data newData){}

        /// <summary>
        /// Gets the value of the input's default data that was different from Nil the last time it is known.
        /// This value may be updated only when a change of type of data on the port is ordered.
        /// </summary>
        public Data LastNonNilDefaultData
        {
            // This returns a copy, because the stored instance may be the one that defaultData
            // also refers to.
            get { return lastNonNilDefaultData.Clone(); }
        }

        protected ConnectionMode connectionMode = ConnectionMode.Normal;
        protected internal override ConnectionMode ConnectionMode { get { return connectionMode; } }

        /// <summary>
        /// The abstract method called (from the SetDefaultData method) when the DefaultData property has been changed (for any reason).
        /// </summary>
        public abstract void OnDefaultDataChanged();

        /// <summary>
        /// Gets a value indicating whether this instance is hiddable.
        /// When is hiddable, after using right mouse button, in context menu is shown hide/show button.
        /// </summary>
        public abstract bool IsHiddable { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is internal.
        /// If is internal it's not visible in context menu, and can't be used in user's macrofilter.
        /// It's used in "classes and procedures" module.
        /// </summary>
        public abstract bool IsInternal { get; set; }

        public abstract bool IsHidden{ get; set;}
        public abstract bool IsExpanded{ get; internal set;}
        public abstract IAmrInputsContainer ParentContainer{ get; }

		/// <summary>
		/// Sets the Input Default Data
		/// </summary>
		/// <param name="data">The reference of the data of the port which is set as default</param>
        /// <remarks>SetDefaultData method saves information about change (unless the action is the result of actions already recorded in Undo Engine).
        /// If the provided value is Nil or null and the input's type is not nillable, the default value from the input type is assumed,
        /// or a new value of the input's data type when the input type has none.</remarks>
        public void SetDefaultData(Data data)
        {
        	// The undo action is added before any change is made, presumably so it can capture the
        	// value as it is now. While the undo engine is not active, the change is not recorded.
        	if(ChangeService != null && ChangeService.IsUndoEngineActive)
        		ChangeService.UndoEngine.AddUndoAction(new InputConstValueChangedUndoAction(this));
        	
			// The subclass sees the value before it is stored and may add its own undo actions, so
			// these follow the one added above.
			OnBeforeDefaultDataChanged(data);

			InternalSetDefaultData(data);

            OnDefaultDataChanged();
        }

        internal void InternalSetDefaultData(Data value)
        {
            // For a null or Nil value with a concrete valid type there are three cases. A nillable
            // type keeps a Nil value of its own type, a non-nillable type falls back to the
            // repository default, and with no usable repository default it gets a new value of the
            // type. A null value with a generic or invalid type matches no branch and leaves the
            // default data as it was.
            if ((value == null || value.IsNil) && dataType.IsValid && !dataType.IsGeneric)
            {
                if(dataType.IsNillable)
                {
                    defaultData = dataType.ToAmrType().NewData();
                    defaultData.AssignFrom(value);
                }
                else if(pinType.DefaultData != null && !(pinType.DefaultData is Amr.Null))
                    InternalSetDefaultData(pinType.DefaultData);
                else
                {
                    // Both fields share the fresh instance, so a later non-Nil assignment writes
                    // into this value instead of into an older one.
                    defaultData = dataType.ToAmrType().NewData();
                    lastNonNilDefaultData = defaultData;
                }
                
                containsDefaultValue = true;
            }
            else if (value != null)
            {
                // Assigns the stored non-Nil instance and overwrites it in place, so defaultData
                // and lastNonNilDefaultData point to the same object afterwards. That is why the
                // getters return clones: a caller that changed the returned value would otherwise
                // change both fields.
                defaultData = lastNonNilDefaultData;
                defaultData.AssignFrom(value);

                // The value may be anything at this point, so the cache is cleared and
                // ContainsDefaultValue works it out again on its next read.
                containsDefaultValue = null;
            }
        }

        /// <summary>
        /// Sets default value of current input to correspond with new pinType.Type and other previous values.
        /// </summary>
        internal void RefreshDefaultDataType()
        {
            // Generic types have no concrete data to build, so the default data is left as it is.
            if (dataType.IsGeneric) return;

            // An invalid type falls back to Amr.Null as a placeholder, so later reads of
            // LastNonNilDefaultData still return an object and not null.
            lastNonNilDefaultData = dataType.IsValid ? dataType.ToAmrType().NewData() : new Amr.Null();
            // The current default is copied into the newly created instance of the new type. A Nil
            // or null value follows the fallback rules of InternalSetDefaultData instead.
            InternalSetDefaultData(defaultData);
            DefaultDataUndefined = false;
        }
	}

    public static class AmrTypeExtensions
    {
        /// <summary>
        /// Checks if the given <paramref name="data"/> equals a new value of the given <paramref name="type"/>.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="data">Data to check against the type.</param>
        public static bool IsDefaultValue(this Amr.Type type, Amr.Data data)
        {
            // A new instance is created on every call, so the comparison is made against a freshly
            // built default value each time.
            return type.NewData().Equals(data);
        }                
    }
}

/*
 * Shows and edits the parameters for creating a template-matching model in a property grid, and
 * writes the user's edits back to the model manager's parameters. The constructor reads the
 * default parameters once, builds one row per parameter that applies to the current model type,
 * and sets the help panel. UpdateProperties re-reads the current parameters and pushes them into
 * the rows that already exist. DataChanged does the reverse: it finds the edited parameter by its
 * port name and converts the grid value into the parameter's native type. Rows must be built
 * before UpdateProperties runs, because that is when the row fields are assigned.
 */
using System.Windows.Forms;
using BravaRex;
using ZENLEVIO.Common;
using ZENLEVIO.Controls;
using PropertyType = ZENLEVIO.Controls.PropertyType;

namespace TallaRo.Data.Dialogs
{
    internal class PropertiesDataManager
    {
        /// <summary>
        /// Holds one typed data value per parameter, and each value's type carries the range the
        /// grid allows. For example, pyramid levels accept 0 to 12, and MaxPyramidLevel wraps that
        /// range in an optional type, so it can also be empty. Scale has two variants: the GBTM2
        /// pair accepts only 0.2 to 5, while MinScale and MaxScale accept 0 up to float.MaxValue.
        /// </summary>
        private class PropertiesAmrParameters
        {
            public readonly Amr.Data MinPyramidLevel = new Amr.IntType(0, 12).NewData();
            public readonly Amr.Data MaxPyramidLevel = new Amr.OptionalType(new Amr.IntType(0, 12)).NewData();
            public readonly Amr.Data EdgeMagnitudeThreshold = new Amr.FloatType(0f, float.MaxValue).NewData();
            public readonly Amr.Data EdgeHysteresis = new Amr.FloatType(0f, float.MaxValue).NewData();
            /// <summary>
            /// Angles take the environment's "Real" type rather than a bounded FloatType, so no
            /// range is given here.
            /// </summary>
            public readonly Amr.Data MinAngle = Amr.Type.Env.NewData("Real");
            public readonly Amr.Data MaxAngle = Amr.Type.Env.NewData("Real");
            public readonly Amr.Data AnglePrecision = new Amr.FloatType(0.001f, 10f, 0.1f).NewData();
            public readonly Amr.Data MinScale = new Amr.FloatType(0f, float.MaxValue, 0.1f).NewData();
            public readonly Amr.Data MaxScale = new Amr.FloatType(0f, float.MaxValue, 0.1f).NewData();
            public readonly Amr.Data MinScaleGBTM2 = new Amr.FloatType(0.2f, 5f, 0.1f).NewData();
            public readonly Amr.Data MaxScaleGBTM2 = new Amr.FloatType(0.2f, 5f, 0.1f).NewData();
            public readonly Amr.Data ScalePrecision = new Amr.FloatType(0.001f, 10f, 0.1f).NewData();
            public readonly Amr.Data EdgeCompleteness = new Amr.FloatType(0.01f, 1f).NewData();
            /// <summary>
            /// The enum's type is looked up from the environment by name and created with the
            /// argument 1; ReadValues later overwrites the selection from the parameters.
            /// </summary>
            public readonly Amr.Data GradientDifferenceTolerance = new Amr.EnumType().NewData(Amr.Type.Env.GetType("AngleDifferenceTolerance"), 1);
            public readonly Amr.Data SmoothingStdDev = new Amr.FloatType(0f, float.MaxValue, 0.1f).NewData();
        }
        
        /// <summary>
        /// Each port name has three uses: it names the grid row in PropertiesFactory.Produce, it is
        /// the key that DataChanged switches on, and it is the text passed to Translate for the
        /// row's display name. Changing a name here changes all three together.
        /// </summary>
        const string MinPyramidLevelName = "inMinPyramidLevel";
        const string MaxPyramidLevelName = "inMaxPyramidLevel";
        const string EdgeMagnitudeThresholdName = "inEdgeMagnitudeThreshold";
        const string EdgeHysteresisName = "inEdgeHysteresis";
        const string MinAngleName = "inMinAngle";
        const string MaxAngleName = "inMaxAngle";
        const string AnglePrecisionName = "inAnglePrecision";
        const string MinScaleName = "inMinScale";
        const string MaxScaleName = "inMaxScale";
        const string ScalePrecisionName = "inScalePrecision";
        const string EdgeCompletenessName = "inEdgeCompleteness";
        const string GradientDifferenceToleranceName = "inGradientDifferenceTolerance";
        const string SmoothingStdDevName = "inSmoothingStdDev";

        /// <summary>
        /// Supplies the model type, the default and current parameter sets, and the parameters
        /// object that DataChanged writes into.
        /// </summary>
        private readonly ModelManager _modelManager;
        /// <summary>
        /// Tooltip texts are translated once, when the instance is created, and passed to each row
        /// as it is produced.
        /// </summary>
        private string MinPyramidLevelTip = Translator.Tr("Defines the index of the lowest reduced resolution level used to speed up computations");
        private string MaxPyramidLevelTip = Translator.Tr("Defines the number of reduced resolution levels used to speed up computations");
        private string EdgeMagnitudeThresholdTip = Translator.Tr("Higher threshold for edge magnitude");
        private string EdgeHysteresisTip = Translator.Tr("Threshold hysteresis value for edge magnitude");
        private string MinAngleTip = Translator.Tr("Start of range of possible rotations");
        private string MaxAngleTip = Translator.Tr("End of range of possible rotations");
        private string AnglePrecisionTip = Translator.Tr("Defines angular resolution of the matching process");
        private string MinScaleTip = Translator.Tr("Start of range of possible scales");
        private string MaxScaleTip = Translator.Tr("End of range of possible scales");
        private string ScalePrecisionTip = Translator.Tr("Defines scale resolution of the matching process");
        private string EdgeCompletenessTip = Translator.Tr("Determines what fraction of the edges will be present in the created model");
        private string GradientDifferenceToleranceTip = Translator.Tr("Determines what gradient angles are considered to be similar");
        private string SmoothingStdDevTip = Translator.Tr("Standard deviation of the gaussian smoothing applied before edge extraction");

        /// <summary>
        /// Rewritten from the current parameters on every ReadCurrentValues call, then serialized
        /// into the rows.
        /// </summary>
        private readonly PropertiesAmrParameters _propertiesData = new PropertiesAmrParameters();
        /// <summary>
        /// Filled once from the default parameters in the constructor, and passed to the factory as
        /// each row's default value.
        /// </summary>
        private readonly PropertiesAmrParameters _propertiesDefauldData = new PropertiesAmrParameters();

        /// <summary>
        /// The defaults must be read before FillPropertyControl runs, because every Produce call
        /// except MaxPyramidLevel takes its default from _propertiesDefauldData. The help-page
        /// handler is attached only when the code is not running inside the designers; there the
        /// click has no handler.
        /// </summary>
        public PropertiesDataManager(ModelManager modelManager, PropertiesControl properties)
        {
            if (!BravaRexDesignersHelpers.IsPartOfBravaRexDesigners())
                properties.RequestHelpPage += (sender, url) => WelreVio.TallaRoHelp.Show(url);

            _modelManager = modelManager;
            ReadValues(_propertiesDefauldData, _modelManager.Parameters.DefaultParameters);
            FillPropertyControl(properties);
            SetHelp(properties);
        }

        /// <summary>
        /// Has an event-handler signature so it can be attached to an event. For each model type it
        /// refreshes exactly the rows that FillPropertyControl created for that type, so the row
        /// fields it uses have been assigned as long as the model type matches the one the grid was
        /// built with.
        /// </summary>
        public void UpdateProperties(object sender, System.EventArgs e)
        {
            ReadCurrentValues();

            // The elastic edge model has no pyramid rows, so they are skipped.
            if (_modelManager.Parameters.ModelType != TMModelType.EdgeModel_Elastic)
            {
                _minPyramidLevelProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.MinPyramidLevel));
                _maxPyramidLevelProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.MaxPyramidLevel));
            }

            if (_modelManager.Parameters.ModelType == TMModelType.SimpleEdgeModel ||
                _modelManager.Parameters.ModelType == TMModelType.EdgeModel2 ||
                _modelManager.Parameters.ModelType == TMModelType.EdgeModel_Elastic)
            {
                _edgeMagnitudeThresholdProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.EdgeMagnitudeThreshold));
                _edgeHysteresisProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.EdgeHysteresis));

                // Edge completeness exists only for the non-elastic edge models; gradient
                // tolerance exists only for the elastic one.
                if (_modelManager.Parameters.ModelType != TMModelType.EdgeModel_Elastic)
                    _edgeCompletenessProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.EdgeCompleteness));
                else
                    _gradientDifferenceToleranceProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.GradientDifferenceTolerance));

                _smoothingStdDevProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.SmoothingStdDev));
            }

            _minAngleProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.MinAngle));
            _maxAngleProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.MaxAngle));

            if (_modelManager.Parameters.ModelType != TMModelType.EdgeModel_Elastic)
                _anglePrecisionProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.AnglePrecision));

            // GrayModel2 rows were built from the GBTM2 values with their 0.2 to 5 range, so they
            // are refreshed from those same fields.
            if (_modelManager.Parameters.ModelType == TMModelType.GrayModel2)
            {
                _minScaleProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.MinScaleGBTM2));
                _maxScaleProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.MaxScaleGBTM2));
            }
            else
            {
                _minScaleProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.MinScale));
                _maxScaleProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.MaxScale));
            }

            if (_modelManager.Parameters.ModelType != TMModelType.EdgeModel_Elastic)
                _scalePrecisionProperty.UpdateValue(Amr.Type.WriteDataToRValue(_propertiesData.ScalePrecision));
        }

        /// <summary>
        /// Runs when the user edits a row, with e.PortName naming the row. e.Value is a struct
        /// whose element 1 is a union, and that union's Value is the edited data. It is unwrapped
        /// before the switch for every port. A port name that is not listed changes nothing.
        /// </summary>
        public void DataChanged(object sender, PropertyChangedArgs e)
        {
            ParametersManager amrModelParameters = _modelManager.Parameters;
            Amr.Data valueToSet = e.Value.asStruct()[1].asUnion().Value;
            switch (e.PortName)
            {
                case MinPyramidLevelName:
                    amrModelParameters.MinPyramidLevel = valueToSet.asInt().Value;
                    break;
                case MaxPyramidLevelName:
                    // The optional pyramid level is rebuilt from the whole e.Value as an
                    // "Integer*" type instead of using the unwrapped union, so that an empty entry
                    // can be detected. An empty value becomes null; otherwise the integer is
                    // stored. For example, clearing the field sets MaxPyramidLevel to null, and
                    // entering 4 sets it to 4.
                    Amr.Data valueToSetOpt = Amr.Type.CreateDataFromRValue(Amr.Type.Env.GetType("Integer*"), e.Value);
                    amrModelParameters.MaxPyramidLevel = valueToSetOpt.asOptional().IsNil ? null : valueToSetOpt.asOptional().Value.asInt().Value;
                    break;
                case EdgeMagnitudeThresholdName:
                    amrModelParameters.EdgeMagnitudeThreshold = valueToSet.asReal().Value;
                    break;
                case EdgeHysteresisName:
                    amrModelParameters.EdgeHysteresis = valueToSet.asReal().Value;
                    break;
                case MinAngleName:
                    amrModelParameters.MinAngle = valueToSet.asReal().Value;
                    break;
                case MaxAngleName:
                    amrModelParameters.MaxAngle = valueToSet.asReal().Value;
                    break;
                case AnglePrecisionName:
                    amrModelParameters.AnglePrecision = valueToSet.asReal().Value;
                    break;
                case MinScaleName:
                    amrModelParameters.MinScale = valueToSet.asReal().Value;
                    break;
                case MaxScaleName:
                    amrModelParameters.MaxScale = valueToSet.asReal().Value;
                    break;
                case ScalePrecisionName:
                    amrModelParameters.ScalePrecision = valueToSet.asReal().Value;
                    break;
                case EdgeCompletenessName:
                    amrModelParameters.EdgeCompleteness = valueToSet.asReal().Value;
                    break;
                case GradientDifferenceToleranceName:
                    // The enum arrives as its text. Only "Low", "Standard" and "High" are mapped;
                    // any other string leaves the stored tolerance unchanged.
                    switch (valueToSet.asString().Value)
                    {
                        case "Low":
                            amrModelParameters.GradientDifferenceTolerance = AngleDifferenceTolerance.Low;
                            break;
                        case "Standard":
                            amrModelParameters.GradientDifferenceTolerance = AngleDifferenceTolerance.Standard;
                            break;
                        case "High":
                            amrModelParameters.GradientDifferenceTolerance = AngleDifferenceTolerance.High;
                            break;
                    }
                    break;
                case SmoothingStdDevName:
                    amrModelParameters.SmoothingStdDev = valueToSet.asReal().Value;
                    break;
            }
        }

        /// <summary>
        /// The help button is always shown. Inside the designers the URL is null, which matches the
        /// constructor not attaching the help-page handler there. The title and text are chosen by
        /// the same edge-model test used for the rows: the three edge model types get the edge
        /// text, and every other type gets the gray text.
        /// </summary>
        private void SetHelp(PropertiesControl properties)
        {
            properties.HelpButtonVisible = true;
            string helpUrl = "machine_vision_guide/TemplateMatching.html";
            if (BravaRexDesignersHelpers.IsPartOfBravaRexDesigners())
                helpUrl = null;

            if (_modelManager.Parameters.ModelType == TMModelType.SimpleEdgeModel ||
                _modelManager.Parameters.ModelType == TMModelType.EdgeModel2 ||
                _modelManager.Parameters.ModelType == TMModelType.EdgeModel_Elastic)
            {
                properties.ShowHelp(Translator.Tr("Creating Edge Model"), Translator.Tr("Creates a model for edge-based template matching."), helpUrl, Properties.Resources.CreateModel);
            }
            else
            {
                properties.ShowHelp(Translator.Tr("Creating Gray Model"), Translator.Tr("Creates a model for NCC or SAD template matching."), helpUrl, Properties.Resources.CreateModel);
            }
        }

        /// <summary>
        /// Redrawing is suspended while the rows are rebuilt, and the finally block resumes it even
        /// if a Produce call throws. The order of the AddProperty calls sets the row order: pyramid
        /// levels, smoothing, edge thresholds, angles, angle precision, scales, scale precision,
        /// completeness, then tolerance.
        /// </summary>
        private void FillPropertyControl(PropertiesControl properties)
        {
            properties.SuspendRedrawing();
            try
            {
                // Removes any existing rows first, so calling this again does not add duplicate
                // rows.
                properties.ClearProperties(true);

                // Current values are loaded before the rows are made, so each row starts with the
                // model's current setting and not the holder's initial data.
                ReadCurrentValues();
                Amr.Struct rValue;

                if (_modelManager.Parameters.ModelType != TMModelType.EdgeModel_Elastic)
                {
                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.MinPyramidLevel);
                    _minPyramidLevelProperty = PropertiesFactory.Produce(properties, MinPyramidLevelName, _propertiesData.MinPyramidLevel.Type, rValue, _propertiesDefauldData.MinPyramidLevel, MinPyramidLevelTip);
                    properties.AddProperty(_minPyramidLevelProperty);
                    (_minPyramidLevelProperty as PropertyType.RValue).AlternativeName = Translate(MinPyramidLevelName);

                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.MaxPyramidLevel);
                    // Unlike the other rows, the default for MaxPyramidLevel is an explicit
                    // Amr.Null, meaning the default is empty rather than the value taken from the
                    // default parameters.
                    _maxPyramidLevelProperty = PropertiesFactory.Produce(properties, MaxPyramidLevelName, _propertiesData.MaxPyramidLevel.Type, rValue, new Amr.Null(), MaxPyramidLevelTip);
                    properties.AddProperty(_maxPyramidLevelProperty);
                    (_maxPyramidLevelProperty as PropertyType.RValue).AlternativeName = Translate(MaxPyramidLevelName);
                }

                // Smoothing and the two edge-magnitude thresholds apply to all three edge model
                // types, including the elastic one.
                if (_modelManager.Parameters.ModelType == TMModelType.SimpleEdgeModel ||
                    _modelManager.Parameters.ModelType == TMModelType.EdgeModel2 ||
                    _modelManager.Parameters.ModelType == TMModelType.EdgeModel_Elastic)
                {
                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.SmoothingStdDev);
                    _smoothingStdDevProperty = PropertiesFactory.Produce(properties, SmoothingStdDevName, _propertiesData.SmoothingStdDev.Type, rValue, _propertiesDefauldData.SmoothingStdDev, SmoothingStdDevTip);
                    properties.AddProperty(_smoothingStdDevProperty);
                    (_smoothingStdDevProperty as PropertyType.RValue).AlternativeName = Translate(SmoothingStdDevName);

                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.EdgeMagnitudeThreshold);
                    _edgeMagnitudeThresholdProperty = PropertiesFactory.Produce(properties, EdgeMagnitudeThresholdName, _propertiesData.EdgeMagnitudeThreshold.Type, rValue, _propertiesDefauldData.EdgeMagnitudeThreshold, EdgeMagnitudeThresholdTip);
                    properties.AddProperty(_edgeMagnitudeThresholdProperty);
                    (_edgeMagnitudeThresholdProperty as PropertyType.RValue).AlternativeName = Translate(EdgeMagnitudeThresholdName);

                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.EdgeHysteresis);
                    _edgeHysteresisProperty = PropertiesFactory.Produce(properties, EdgeHysteresisName, _propertiesData.EdgeHysteresis.Type, rValue, _propertiesDefauldData.EdgeHysteresis, EdgeHysteresisTip);
                    properties.AddProperty(_edgeHysteresisProperty);
                    (_edgeHysteresisProperty as PropertyType.RValue).AlternativeName = Translate(EdgeHysteresisName);
                }

                rValue = Amr.Type.WriteDataToRValue(_propertiesData.MinAngle);
                _minAngleProperty = PropertiesFactory.Produce(properties, MinAngleName, _propertiesData.MinAngle.Type, rValue, _propertiesDefauldData.MinAngle, MinAngleTip);
                properties.AddProperty(_minAngleProperty);
                (_minAngleProperty as PropertyType.RValue).AlternativeName = Translate(MinAngleName);

                rValue = Amr.Type.WriteDataToRValue(_propertiesData.MaxAngle);
                _maxAngleProperty = PropertiesFactory.Produce(properties, MaxAngleName, _propertiesData.MaxAngle.Type, rValue, _propertiesDefauldData.MaxAngle, MaxAngleTip);
                properties.AddProperty(_maxAngleProperty);
                (_maxAngleProperty as PropertyType.RValue).AlternativeName = Translate(MaxAngleName);

                // The elastic model has no angle-precision or scale-precision rows; it still gets
                // angle and scale ranges.
                if (_modelManager.Parameters.ModelType != TMModelType.EdgeModel_Elastic)
                {
                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.AnglePrecision);
                    _anglePrecisionProperty = PropertiesFactory.Produce(properties, AnglePrecisionName, _propertiesData.AnglePrecision.Type, rValue, _propertiesDefauldData.AnglePrecision, AnglePrecisionTip);
                    properties.AddProperty(_anglePrecisionProperty);
                    (_anglePrecisionProperty as PropertyType.RValue).AlternativeName = Translate(AnglePrecisionName);
                }

                // For GrayModel2 the scale rows use the GBTM2 types, so the grid limits scale to
                // the 0.2 to 5 range. DataChanged still writes these edits to MinScale and
                // MaxScale.
                if (_modelManager.Parameters.ModelType == TMModelType.GrayModel2)
                {
                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.MinScaleGBTM2);
                    _minScaleProperty = PropertiesFactory.Produce(properties, MinScaleName, _propertiesData.MinScaleGBTM2.Type, rValue, _propertiesDefauldData.MinScaleGBTM2, MinScaleTip);
                    properties.AddProperty(_minScaleProperty);
                    (_minScaleProperty as PropertyType.RValue).AlternativeName = Translate(MinScaleName);

                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.MaxScaleGBTM2);
                    _maxScaleProperty = PropertiesFactory.Produce(properties, MaxScaleName, _propertiesData.MaxScaleGBTM2.Type, rValue, _propertiesDefauldData.MaxScaleGBTM2, MaxScaleTip);
                    properties.AddProperty(_maxScaleProperty);
                    (_maxScaleProperty as PropertyType.RValue).AlternativeName = Translate(MaxScaleName);
                }
                else
                {
                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.MinScale);
                    _minScaleProperty = PropertiesFactory.Produce(properties, MinScaleName, _propertiesData.MinScale.Type, rValue, _propertiesDefauldData.MinScale, MinScaleTip);
                    properties.AddProperty(_minScaleProperty);
                    (_minScaleProperty as PropertyType.RValue).AlternativeName = Translate(MinScaleName);

                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.MaxScale);
                    _maxScaleProperty = PropertiesFactory.Produce(properties, MaxScaleName, _propertiesData.MaxScale.Type, rValue, _propertiesDefauldData.MaxScale, MaxScaleTip);
                    properties.AddProperty(_maxScaleProperty);
                    (_maxScaleProperty as PropertyType.RValue).AlternativeName = Translate(MaxScaleName);
                }

                if (_modelManager.Parameters.ModelType != TMModelType.EdgeModel_Elastic)
                {
                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.ScalePrecision);
                    _scalePrecisionProperty = PropertiesFactory.Produce(properties, ScalePrecisionName, _propertiesData.ScalePrecision.Type, rValue, _propertiesDefauldData.ScalePrecision, ScalePrecisionTip);
                    properties.AddProperty(_scalePrecisionProperty);
                    (_scalePrecisionProperty as PropertyType.RValue).AlternativeName = Translate(ScalePrecisionName);
                }

                // Completeness applies only to the two non-elastic edge models, and gradient
                // tolerance below only to the elastic one, so each edge type gets exactly one of
                // the two.
                if (_modelManager.Parameters.ModelType == TMModelType.SimpleEdgeModel || _modelManager.Parameters.ModelType == TMModelType.EdgeModel2)
                {
                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.EdgeCompleteness);
                    _edgeCompletenessProperty = PropertiesFactory.Produce(properties, EdgeCompletenessName, _propertiesData.EdgeCompleteness.Type, rValue, _propertiesDefauldData.EdgeCompleteness, EdgeCompletenessTip);
                    properties.AddProperty(_edgeCompletenessProperty);
                    (_edgeCompletenessProperty as PropertyType.RValue).AlternativeName = Translate(EdgeCompletenessName);
                }

                if (_modelManager.Parameters.ModelType == TMModelType.EdgeModel_Elastic)
                {
                    rValue = Amr.Type.WriteDataToRValue(_propertiesData.GradientDifferenceTolerance);
                    _gradientDifferenceToleranceProperty = PropertiesFactory.Produce(properties, GradientDifferenceToleranceName, _propertiesData.GradientDifferenceTolerance.Type, rValue, _propertiesDefauldData.GradientDifferenceTolerance, GradientDifferenceToleranceTip);
                    properties.AddProperty(_gradientDifferenceToleranceProperty);
                    (_gradientDifferenceToleranceProperty as PropertyType.RValue).AlternativeName = Translate(GradientDifferenceToleranceName);
                }
            }
            finally
            {
                properties.ResumeRedrawing();
            }
        }
        /// <summary>
        /// Turns a port name into the display label by passing it through the translator.
        /// </summary>
        private string Translate(string text)
        {
            return Translator.Tr(text);
        }

        /// <summary>
        /// Each field is assigned only in FillPropertyControl, and only when the row applies to the
        /// model type; fields for rows that do not apply stay null.
        /// </summary>
        private BaseProperty _minPyramidLevelProperty;
        private BaseProperty _maxPyramidLevelProperty;
        private BaseProperty _edgeMagnitudeThresholdProperty;
        private BaseProperty _edgeHysteresisProperty;
        private BaseProperty _minAngleProperty;
        private BaseProperty _maxAngleProperty;
        private BaseProperty _anglePrecisionProperty;
        private BaseProperty _minScaleProperty;
        private BaseProperty _maxScaleProperty;
        private BaseProperty _scalePrecisionProperty;
        private BaseProperty _edgeCompletenessProperty;
        private BaseProperty _gradientDifferenceToleranceProperty;
        private BaseProperty _smoothingStdDevProperty;

        /// <summary>
        /// Copies a parameter set into a holder field by field, converting each value into the data
        /// type of the matching field. A nullable MaxPyramidLevel becomes either an Amr.Int or an
        /// Amr.Null; for example, null gives Amr.Null and 3 gives Amr.Int(3).
        /// </summary>
        private void ReadValues(PropertiesAmrParameters properties, InternalModelParameters parameters)
        {
            properties.MinPyramidLevel.asInt().Value = parameters.MinPyramidLevel;
            properties.MaxPyramidLevel.asOptional().Value = parameters.MaxPyramidLevel.HasValue ? new Amr.Int(parameters.MaxPyramidLevel.Value) : new Amr.Null();
            properties.EdgeMagnitudeThreshold.asFloat().Value = parameters.EdgeMagnitudeThreshold;
            properties.EdgeHysteresis.asFloat().Value = parameters.EdgeHysteresis;
            properties.MinAngle.asFloat().Value = parameters.MinAngle;
            properties.MaxAngle.asFloat().Value = parameters.MaxAngle;
            properties.AnglePrecision.asFloat().Value = parameters.AnglePrecision;
            properties.MinScale.asFloat().Value = parameters.MinScale;
            properties.MaxScale.asFloat().Value = parameters.MaxScale;
            // The GBTM2 pair is filled from the same MinScale and MaxScale only when the manager's
            // current model type is GrayModel2. That test reads _modelManager, not the parameters
            // argument, and for other types these fields keep their initial data.
            if (_modelManager.Parameters.ModelType == TMModelType.GrayModel2)
            {
                properties.MinScaleGBTM2.asFloat().Value = parameters.MinScale;
                properties.MaxScaleGBTM2.asFloat().Value = parameters.MaxScale;
            }
            properties.ScalePrecision.asFloat().Value = parameters.ScalePrecision;
            properties.EdgeCompleteness.asFloat().Value = parameters.EdgeCompleteness;
            // The enum's selection is set to the integer value of the tolerance enum, so that
            // integer must match the position of the same item in the environment's
            // AngleDifferenceTolerance type.
            properties.GradientDifferenceTolerance.asEnum().Selected = (int)parameters.GradientDifferenceTolerance;
            properties.SmoothingStdDev.asFloat().Value = parameters.SmoothingStdDev;
        }

        /// <summary>
        /// Refreshes _propertiesData from the current parameters; called before building the rows
        /// and before each UpdateProperties.
        /// </summary>
        private void ReadCurrentValues()
        {
            ReadValues(_propertiesData, _modelManager.Parameters.CurrentParameters);
        }
    }
}

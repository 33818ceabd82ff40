/*
 * Provides the shared base for deep-learning training parameters. Most subclasses build a facade
 * object in their constructor and register its attributed properties as dynamic properties. Each
 * subclass supplies its own static XmlSerializer. SerializeToString and DeserializeFromString
 * round-trip through XML, and deserialization copies the result into this instance through
 * CopyFrom. AssignFacade pushes parameter values onto a facade by reflection, with
 * stopping-condition overrides. ImportFromFacade pulls facade values back into the parameters.
 * IsValid combines attribute checks on writable properties with the dynamic properties' own
 * checks, and Clone relies on the subclass constructor plus CopyFrom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using TallaRo.GridSearch;
using System.ComponentModel;
using TallaRo.Data.Dialogs.DeepLearning.Windows;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters
{
    /// <summary>
    /// Implements base properties for all Deep Learning methods
    /// </summary>
    public abstract class DLBaseParameter : BaseParameter
    {
        /// <summary>
        /// Each subclass returns a static instance, because XmlSerializer objects built with
        /// XmlAttributeOverrides are not cached by the framework and would generate a new assembly
        /// each time they are created.
        /// </summary>
        protected abstract XmlSerializer Serializer { get; }

        public override string SerializeToString()
        {
            return base.SerializeToString(Serializer);
        }

        public override void DeserializeFromString(string data)
        {
            DeserializeFromString(Serializer, data);
        }

        public override void Assign(
          object dataToSet,
          BaseParameter defaultParameter,
          int? maxIterations,
          int? maxTime,
          int? noImprovement,
          float? validation)
        {
          // dataToSet must be a PropertyFacade; anything else becomes null through the "as" cast,
          // and AssignFacade's first line then throws.
          AssignFacade(dataToSet as PropertyFacade, defaultParameter, maxIterations, maxTime, noImprovement, validation);
        }

        internal virtual void AssignFacade(
          PropertyFacade facade,
          BaseParameter defaultParameter,
          int? maxIterationCount,
          int? maxTimeInMinutes,
          int? noImprovementIterationsCount,
          float? validationAccuracy)
        {
          var type = facade.GetType();
          int specialPropertiesSetCount = 0;
          foreach (var item in GetParameterProperties())
          {
            // Read-only parameters are skipped. Every other parameter must have a public property
            // of the same name on the facade, otherwise an exception stops the assignment partway.
            if (item.Readonly)
              continue;

            var property = type.GetProperty(item.Name);
            if (property == null)
              throw new Exception("Property not found");

            // Stopping-condition parameters take the matching argument when it is not null. For
            // example, a MaxIterations item with Value 100 gets 500 when maxIterationCount is 500
            // and keeps 100 when it is null.
            object valueToSet = item.Value;
            switch (item.StoppingCondition)
            {
              case SpecialProperty.MaxIterations:
                if (maxIterationCount != null)
                  valueToSet = maxIterationCount;
                specialPropertiesSetCount++;
                break;
              case SpecialProperty.ValidationAccuracy:
                if (validationAccuracy != null)
                  valueToSet = validationAccuracy;
                specialPropertiesSetCount++;
                break;
              case SpecialProperty.NoImprovement:
                if (noImprovementIterationsCount != null)
                  valueToSet = noImprovementIterationsCount;
                specialPropertiesSetCount++;
                break;
              case SpecialProperty.Duration:
                if (maxTimeInMinutes != null)
                  valueToSet = maxTimeInMinutes;
                specialPropertiesSetCount++;
                break;
              default:
                break;
            }

            // When both the override and the stored value are null, the parameter's DefaultValue
            // is used.
            if (valueToSet == null)
              valueToSet = item.DefaultValue;

            // For enums, use an other enum than the one from Studio assembly
            if (item.EnumType != null)
            {
              object newValue;
              // Only a non-empty string is parsed, by name, into item.EnumType; Enum.Parse throws
              // on a name the enum lacks. Any other value is replaced by the enum's zero value
              // from Activator.CreateInstance.
              if (!string.IsNullOrEmpty(valueToSet as string))
                newValue = Enum.Parse(item.EnumType, valueToSet as string);
              else
                newValue = Activator.CreateInstance(item.EnumType);
              valueToSet = newValue;
            }
            property.SetValue(facade, valueToSet, null);
          }
        }

        internal virtual void ImportFromFacade(PropertyFacade baseFacade, bool ignoreDefault)
        {
          foreach (var property in baseFacade.GetType().GetProperties())
          {
            // Facade properties without a parameter of the same name are ignored.
            var dynamicProp = GetParameter(property.Name);
            if (dynamicProp == null)
              continue;

            var value = property.GetValue(baseFacade, null);

            // With ignoreDefault set, a value is skipped when it equals the property's
            // DefaultValueAttribute, or when it is an int or float equal to 0 or a bool equal to
            // false. Such values leave the parameter as it was.
            if (ignoreDefault)
            {
              var defaultAttr = property.GetCustomAttributes(true).OfType<DefaultValueAttribute>().FirstOrDefault();
              if (defaultAttr != null && defaultAttr.Value.Equals(value))
                continue;

              Type t = property.GetType();
              if (t.IsValueType && (Activator.CreateInstance(t)).Equals(value))
                continue;

              // below is a workaround to ignore numbers and booleans which are default
              if (value is int)
              {
                int val = (int)value;
                if (val == 0)
                  continue;
              }
              if (value is float)
              {
                float val = (float)value;
                if (val == 0)
                  continue;
              }
              if (value is bool)
              {
                bool val = (bool)value;
                if (val == false)
                  continue;
              }
            }

            try
            {
              // Writing is tried in turn: the value directly, with an enum turned into its name
              // for string parameters (for example Mode.Fast becomes "Fast"); then
              // Convert.ChangeType to the parameter's type; then Enum.Parse from a string. If all
              // three throw, the parameter is left unchanged and no error is reported.
              if (value != null && value.GetType().IsEnum && dynamicProp.Type == typeof(string))
                SetValue(property.Name, value.ToString());
              else
                SetValue(property.Name, value);
            }
            catch
            {
              try
              {
                SetValue(property.Name, Convert.ChangeType(value, dynamicProp.Type));
              }
              catch
              {
                try
                {
                  SetValue(property.Name, Enum.Parse(dynamicProp.Type, value as string));
                }
                catch { }
              }
            }
          }
        }

        public override bool IsValid(ref string errorMessage, BaseParameter defaultValue)
        {
          var sb = new StringBuilder();
          Type type = GetType();
          bool allValid = true;

          // Public properties without a setter are left out; the others are checked by
          // IsPropertyValid, and each reason it returns goes on its own line.
          foreach (var prop in type.GetProperties())
          {
            if (!prop.CanWrite)
              continue; // skip invalid properties

            var value = prop.GetValue(this, null);

            List<string> reasons = null;
            if (!IsPropertyValid(type, prop.Name, value, out reasons))
            {
              foreach (var item in reasons)
              {
                sb.AppendLine(item);
              }

              allValid = false;
            }
          }

          // Each failing dynamic property adds one line: its name, followed by ": " and its errors
          // joined by spaces when it gives any.
          foreach (var prop in DynamicProperties)
          {
            var currErrors = new List<string>();
            bool isValid = prop.IsValid(currErrors);
            if (!isValid)
            {
              string message = prop.Name;

              if (currErrors.Any())
              {
                string errorMsg = string.Join(" ", currErrors);
                message += ": " + errorMsg;
              }

              sb.AppendLine(message);
              allValid = false;
            }
          }

          // errorMessage is written only on failure; when everything is valid the caller's value
          // is kept.
          if (!allValid)
            errorMessage = sb.ToString();

          return allValid;
        }

        private void CopyFromObject(object rhs)
        {
          // Throws InvalidCastException when the object is not a DLBaseParameter;
          // DeserializeFromString catches that along with other failures.
          CopyFrom((DLBaseParameter)rhs);
        }

        public void CopyFrom(DLBaseParameter rhs)
        {
          // Status, scores, times and output paths are copied field by field. Dynamic property
          // values are then matched by name, and names found on only one side are skipped.
          this.Status = rhs.Status;
          this.Score = rhs.Score;
          this.RawTestSetScore = rhs.RawTestSetScore;
          this.StartTime = rhs.StartTime;
          this.EndTime = rhs.EndTime;
          this.ModelPath = rhs.ModelPath;
          this.ReportFile = rhs.ReportFile;

          foreach (var rhsProperty in rhs.DynamicProperties)
          {
            var myProp = this.DynamicProperties.Where(dp => dp.Name == rhsProperty.Name).FirstOrDefault();
            if (myProp != null)
              myProp.Value = rhsProperty.Value;
          }
        }

        protected void DeserializeFromString(XmlSerializer serializer, string data)
        {
          // A null or empty string leaves the object unchanged.
          if (string.IsNullOrEmpty(data))
            return;

          try
          {
            using (StringReader reader = new StringReader(data))
            {
              var result = serializer.Deserialize(reader);
              CopyFromObject(result);
            }
          }
          catch { }
        }

        /// <summary>
        /// Create a copy of the object
        /// </summary>
        /// <returns></returns>
        public override BaseParameter Clone()
        {
          // The runtime type needs a public parameterless constructor. That constructor builds a
          // fresh facade and its dynamic properties, and CopyFrom then overwrites their values by
          // name.
          var result = Activator.CreateInstance(this.GetType()) as DLBaseParameter;
          result.CopyFrom(this);
          return result;
        }

        /// <summary>
        /// Add dynamic properties. The facade must have all properties decorated with ParameterAttribute in order to work.
        /// </summary>
        /// <param name="obj">The facade</param>
        public void AddDynamicProperties(object obj)
        {
          foreach (var prop in obj.GetType().GetProperties())
          {
            // Properties for which ReadFromReflection returns null are skipped; each accepted one
            // is marked as coming from the facade and appended.
            var item = ParameterProperty.ReadFromReflection(prop, obj);
            if (item != null)
            {
              item.Source = PropertySource.Facade;
              DynamicProperties.Add(item);
            }
          }
        }
    }

    /// <summary>
    /// Parameters for Deep Features training
    /// </summary>
    public class DFParameters : DLBaseParameter
    {
        /// <summary>
        /// Built once per type and kept static, since an XmlSerializer created with overrides is
        /// not reused by the framework.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(DFParameters), new XmlAttributeOverrides());
        protected override XmlSerializer Serializer => serializer;

        public TallaRo.Data.Dialogs.DeepLearning.Config.Supervised.SupervisedFlavor1Facade Flavor1
        {
          get;
          set;
        }

        public DFParameters()
        {
          // The facade must exist before AddDynamicProperties reads it by reflection; its
          // properties become this object's dynamic parameters.
          Flavor1 = new Config.Supervised.SupervisedFlavor1Facade();
          this.AddDynamicProperties(Flavor1);
        }
    }

    /// <summary>
    /// Parameters for Deep Autoencoder training
    /// </summary>
    public class DA1Parameters : DLBaseParameter
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(DA1Parameters), new XmlAttributeOverrides());
        protected override XmlSerializer Serializer => serializer;

        public TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised.UnsupervisedFlavor1Facade Flavor1 { get; set; }

        public DA1Parameters()
        {
          Flavor1 = new Config.Unsupervised.UnsupervisedFlavor1Facade();
          this.AddDynamicProperties(Flavor1);
        }
    }

    /// <summary>
    /// Parameters for Deep Anomaly Detection training, multi class
    /// </summary>
    public class DA2ParametersPC : DLBaseParameter
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(DA2ParametersPC), new XmlAttributeOverrides());
        protected override XmlSerializer Serializer => serializer;

        /// <summary>
        /// Held in a private field, so XmlSerializer, which handles only public members, does not
        /// write it; its values are reachable only through the dynamic properties registered from
        /// it.
        /// </summary>
        private TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised.Unsupervised2Flavor1Facade Facade;

        public DA2ParametersPC()
        {
          Facade = new TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised.Unsupervised2Flavor1Facade();
          this.AddDynamicProperties(Facade);
        }
    }

    /// <summary>
    /// Parameters for Deep Anomaly Detection training, one class
    /// </summary>
    public class DA2ParametersPD : DLBaseParameter
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(DA2ParametersPD), new XmlAttributeOverrides());
        protected override XmlSerializer Serializer => serializer;

        /// <summary>
        /// Held in a private field, so XmlSerializer leaves it out; its settings are exposed only
        /// through the registered dynamic properties.
        /// </summary>
        private TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised.Unsupervised2Flavor2Facade Facade;

        public DA2ParametersPD()
        {
          Facade = new TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised.Unsupervised2Flavor2Facade();
          this.AddDynamicProperties(Facade);
        }
    }

    /// <summary>
    /// Point localization training
    /// </summary>
    public class PLParameters : DLBaseParameter
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(PLParameters), new XmlAttributeOverrides());
        protected override XmlSerializer Serializer => serializer;

        public TallaRo.Data.Dialogs.DeepLearning.Config.PointLocalization.PointLocalizationFlavor1Facade FlavorFacade { get; set; }

        public PLParameters()
        {
          // Created before registration so that AddDynamicProperties can read its attributed
          // properties.
          FlavorFacade = new TallaRo.Data.Dialogs.DeepLearning.Config.PointLocalization.PointLocalizationFlavor1Facade();
          this.AddDynamicProperties(FlavorFacade);
        }
    }

    /// <summary>
    /// Object localization training
    /// </summary>
    public class LRParameters : DLBaseParameter
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(LRParameters), new XmlAttributeOverrides());
        protected override XmlSerializer Serializer => serializer;

        public TallaRo.Data.Dialogs.DeepLearning.Config.ObjectLocalizationFlavor1Facade FlavorFacade { get; set; }

        public LRParameters()
        {
          FlavorFacade = new TallaRo.Data.Dialogs.DeepLearning.Config.ObjectLocalizationFlavor1Facade();
          this.AddDynamicProperties(FlavorFacade);
        }
    }

    /// <summary>
    /// Inspection Training
    /// </summary>
    public class ISParameters : DLBaseParameter
    {
        /// <summary>
        /// Unlike the other subclasses, this one registers no facade; its parameters are the
        /// attribute-marked properties below, which IsValid checks through IsPropertyValid because
        /// they are writable.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(ISParameters), new XmlAttributeOverrides());
        protected override XmlSerializer Serializer => serializer;

        #region Members

        /// <summary>
        /// Gets or sets the maximum iteration count.
        /// </summary>
        [IsParameter, IsGreaterOrEqual(1)]
        public int? MaximumIterationCount { get; set; }

        /// <summary>
        /// Gets or sets the network depth.
        /// </summary>
        [IsParameter, InRange(1, 5)]
        public int? NetworkDepth { get; set; }
        #endregion
    }

    /// <summary>
    /// Object Classifier Training
    /// </summary>
    public class COParameters : DLBaseParameter
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(COParameters), new XmlAttributeOverrides());
        protected override XmlSerializer Serializer => serializer;

        public TallaRo.Data.Dialogs.DeepLearning.Config.Classification.ClassificationFlavor1Facade Facade { get; set; }

        public COParameters()
        {
          // The classification facade is created first, then its attributed properties are added
          // as dynamic parameters.
          Facade = new TallaRo.Data.Dialogs.DeepLearning.Config.Classification.ClassificationFlavor1Facade();
          this.AddDynamicProperties(Facade);
        }
    }
}

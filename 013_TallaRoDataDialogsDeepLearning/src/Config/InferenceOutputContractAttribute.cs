/*
 * Marks a method with an inference output it expects, by id and type name; AllowMultiple lets one
 * method carry several such marks.
 */
using System;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using Newtonsoft.Json;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    class InferenceOutputContractAttribute : Attribute
    {
        public string ExpectedId { get; set; }
        public string ExpectedType { get; set; }
        public bool Optional { get; set; }
        public InferenceOutputType Type { get; set; }
        /// <summary>
        /// This overload leaves Type at its enum default.
        /// </summary>
        public InferenceOutputContractAttribute(string expectedId, string expectedType, bool optional = false)
        {
            ExpectedId = expectedId;
            ExpectedType = expectedType;
            Optional = optional;
        }
        /// <summary>
        /// This overload leaves Optional false.
        /// </summary>
        public InferenceOutputContractAttribute(string expectedId, string expectedType, InferenceOutputType type)
        {
            ExpectedId = expectedId;
            ExpectedType = expectedType;
            Type = type;
        }
    }
}

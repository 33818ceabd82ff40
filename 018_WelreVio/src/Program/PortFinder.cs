namespace WelreVio.Program
{
    using System;

    /// <summary>
    /// Class containing predicates for portfinder
    /// </summary>
    public static class PortFinder
    {
        /// <summary>
        /// Returns a filter that finds input ports in macro instance
        /// </summary>
        /// <param name="macroInstance">macro instance to match</param>
        /// <returns>predicate</returns>
        public static Func<InstancedPort, bool> GetMacroInputPortFinder(MacrofilterInstance macroInstance)
        {
            return port =>
            {
                // Every finder first limits matches to ports of the given macro instance.
                if (port.ParentInstance != macroInstance)
                {
                    return false;
                }

                // A port counts as an input either by being a variant input or by being a
                // start-port property whose base type is Input.
                if (port.OriginalPort is MacrofilterVariantInput)
                {
                    return true;
                }

                var startPort = port.OriginalPort as MacrofilterVariantStartPortProperty;

                // The null-conditional gives null for other port types, and null never equals
                // Input, so the result is false.
                return startPort?.Parent.BasePortType == MacrofilterStartPortProperty.StartPortSourceType.Input;
            };
        }

        /// <summary>
        /// Returns a filter that finds register ports in macro instance
        /// </summary>
        /// <param name="macroInstance">macro instance to match</param>
        /// <returns>predicate</returns>
        public static Func<InstancedPort, bool> GetMacroRegisterPortFinder(MacrofilterInstance macroInstance)
        {
            return port =>
            {
                if (port.ParentInstance != macroInstance)
                {
                    return false;
                }

                // Register ports are found the same way: either a register start port or a
                // start-port property with base type Register.
                if (port.OriginalPort is RegisterVariantStartPort)
                {
                    return true;
                }

                var startPort = port.OriginalPort as MacrofilterVariantStartPortProperty;

                return startPort?.Parent.BasePortType == MacrofilterStartPortProperty.StartPortSourceType.Register;
            };
        }

        /// <summary>
        /// Returns a filter that finds end and end out ports in macro instance
        /// </summary>
        /// <param name="macroInstance">macro instance to match</param>
        /// <returns>predicate</returns>
        public static Func<InstancedPort, bool> GetMacroEndPortFinder(MacrofilterInstance macroInstance)
        {
            return port =>
            {
                if (port.ParentInstance != macroInstance)
                {
                    return false;
                }

                // One type check covers both end ports and end-out ports.
                return port.OriginalPort is VariantEndPort;
            };
        }

        /// <summary>
        /// Returns a filter that finds ports which belong to <see cref="FilterInstance"/> filter instance
        /// that belongs to the specified macro instance
        /// </summary>
        /// <param name="parentInstance">Parent instance of finded ports</param>
        /// <param name="macroInstance">Macro instance that parent belongs to</param>
        /// <returns>Predicate that finds port corresponding to the parameters</returns>
        public static Func<InstancedPort, bool> GetInstancePortFinder(FilterInstance parentInstance, MacrofilterInstance macroInstance)
        {
            return port =>
            {
                if (port.ParentInstance != macroInstance)
                {
                    return false;
                }

                // Ports that do not come from a filter instance port are never matched.
                var originalPort = port.OriginalPort as IFilterInstancePort;
                return (originalPort != null) && (originalPort.ParentFilter == parentInstance);
            };
        }
    }
}

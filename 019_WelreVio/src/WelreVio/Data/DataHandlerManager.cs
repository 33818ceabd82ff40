using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TallaRo.Data.Dialogs;

namespace WelreVio.Data
{
    /// <summary>
    /// Loads plug-in assemblies and hands out the data dialog that supports a data type.
    /// </summary>
    public class DataHandlerManager
    {
        public static DataHandlerManager Instance { get; } = new DataHandlerManager();

        /// <summary>
        /// Raised with a message for each assembly that could not be loaded.
        /// </summary>
        public event Action<string> AssemblyLoadFailed;

        private readonly List<Type> dialogTypes = new List<Type>();

        /// <summary>
        /// Loads an assembly and registers its data dialogs; a missing file is skipped silently.
        /// </summary>
        public bool TryLoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }

            try
            {
                Assembly assembly = Assembly.LoadFrom(path);
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }

                foreach (Type type in types)
                {
                    if (typeof(IDataDialog).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                        && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                        && !dialogTypes.Contains(type))
                    {
                        dialogTypes.Add(type);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                AssemblyLoadFailed?.Invoke(Path.GetFileName(path) + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Loads every assembly (*.dll) of a folder.
        /// </summary>
        public void TryLoadFromDirectory(string directory)
        {
            foreach (string file in Directory.GetFiles(directory, "*.dll"))
            {
                TryLoadFromFile(file);
            }
        }

        /// <summary>
        /// Creates a new dialog whose DataTypes hold the type name, or null when no loaded dialog does.
        /// </summary>
        public IDataDialog GetDialogEditor(string typeName)
        {
            foreach (Type type in dialogTypes)
            {
                var dialog = (IDataDialog)Activator.CreateInstance(type, true);
                if (dialog.DataTypes != null && dialog.DataTypes.Contains(typeName))
                {
                    return dialog;
                }

                dialog.Dispose();
            }

            return null;
        }
    }
}

/*
 * Describes one module-level queue in the generated C++ and emits its extern declaration, its
 * definition sized by the queue's maximum size, and code that fills it with the queue's default
 * data. The constructor decides once how the initial items will be produced. Either they are
 * generated as C++ constants, with the module prepared for constant initialization, or they are
 * loaded from a resource file registered with the module's parent under a unique name.
 * EmitInitialization later branches on whether that file name was set. The item type selects
 * between the simple and the complex queue container template.
 */
using System;

using WelreVio.Program;
using Amr;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Descriptor of global queue.
    /// </summary>
    class GlobalQueue
    {
        /// <summary>
        /// Added to the module's includes, and passed as public only when the queue itself is
        /// public.
        /// </summary>
        const string CppHeaderName = "\"System/GlobalQueue.h\"";

        readonly string name;
        readonly QueuePort queue;
        readonly PinDataType itemType;
        readonly bool isSimpleType;
        /// <summary>
        /// Stays null when the initial items can be emitted as constants; otherwise it holds the
        /// resource file name, combined with the constants directory when one is configured.
        /// </summary>
        readonly string avdataInitFileName;

        /// <summary>
        /// Throws on an empty name, a null queue, or an item type that is missing, invalid or
        /// generic.
        /// </summary>
        public GlobalQueue(string name, QueuePort queue, ModuleNode parent)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");
            if (queue == null)
                throw new ArgumentNullException("queue");

            this.name = name;
            this.queue = queue;
            // The queue's data type is an array type, and the element type of that array becomes
            // the item type.
            itemType = queue.DataType.GetArrayItemType();
            if (itemType == null || !itemType.IsValid || itemType.IsGeneric)
                throw new CodeGenException(string.Format("Invalid data type of queue \"{0}\".", queue.Name));
            // Lightweight POD item types use the simple container, and the access node pops them
            // into plain local variables instead of reference locks.
            isSimpleType = TypesTranslator.IsLightweightPODType(itemType.GetBasicType());

            //add cpp include headers (GlobalQueue.h)
            parent.AddIncludeHeder(CppHeaderName, (queue.Access == GlobalParameterAccess.Public));

            //check initial value
            if (ConstGenerator.CanInitConstVariableWith(queue.DefaultData))
            {
                // Null marks the constant path for EmitInitialization.
                avdataInitFileName = null;
                //prepare module for constant initializations
                ConstGenerator.PrepareModuleForConstInitialization(queue.DefaultData, parent);
            }
            else
            {
                //switch to avdata file load
                avdataInitFileName = queue.Name + ".init.avdata";

                // Avoid resource name duplication
                int numSuffix = 1;
                // Finds an unused resource name, ignoring case. For queue "Q" it tries
                // "Q.init.avdata", then "Q.init1.avdata", "Q.init2.avdata" and so on until no
                // existing file matches.
                while (parent.Parent.ResourceFiles.Exists(
                    delegate(FileItem file)
                    {
                        return file.Name.Equals(avdataInitFileName, StringComparison.InvariantCultureIgnoreCase);
                    }
                    ))
                {
                    // The suffix starts at 1 and grows by one for each name already taken.
                    avdataInitFileName = string.Format("{0}.init{1}.avdata", queue.Name, numSuffix++);
                }
                //serialize file to string
                parent.Parent.ResourceFiles.Add(new FileItem(avdataInitFileName, DataHelper.CreateAvdataFile(queue.DefaultData)));
                //if the file is placed in the other dir
                if (!string.IsNullOrEmpty(parent.Settings.ConstsSourceDir))
                    avdataInitFileName = System.IO.Path.Combine(parent.Settings.ConstsSourceDir, avdataInitFileName);
                // Loading the file needs the serialization header, which is added as a private
                // include.
                parent.AddIncludeHeder("\"Serialization/Serialization.h\"", false);
            }
        }

        /// <summary>
        /// Gets queue name.
        /// </summary>
        public string Name { get { return name; } }
        /// <summary>
        /// Gets base queue port object.
        /// </summary>
        public QueuePort BaseQueue { get { return queue; } }
        /// <summary>
        /// Gets queue item type.
        /// </summary>
        public PinDataType ItemType { get { return itemType; } }
        /// <summary>
        /// Gets value indicated whether underlying data type is PO (lightweight data type).
        /// </summary>
        public bool IsSimpleType { get { return isSimpleType; } }
        /// <summary>
        /// Decides whether the queue gets an extern declaration, whether its definition is static,
        /// and whether its header include is public.
        /// </summary>
        public bool IsPublic { get { return queue.Access == GlobalParameterAccess.Public; } }

        /// <summary>
        /// Builds the container type from the item type, for example "avs::SimpleGlobalQueue&lt; T
        /// &gt;" for a lightweight item type, where T is the translated C++ name of the item type.
        /// </summary>
        string GetContainerCppTypeName()
        {
            return string.Format("avs::{0}< {1} >",
                (isSimpleType ? "SimpleGlobalQueue" : "ComplexGlobalQueue"),
                TypesTranslator.GetCppTypeName(itemType));
        }

        /// <summary>
        /// Private queues get no extern declaration, so only public queues can be referenced from
        /// other modules.
        /// </summary>
        public void EmitDeclaration(CodeBuilder code)
        {
            if (!IsPublic)
                return;

            code.AppendCodeLine(CodeClass.Normal, "extern {0} {1};", GetContainerCppTypeName(), name);
        }

        public void EmitDefinition(CodeBuilder code)
        {
            int size = queue.MaxQueueSize;
            // The maximum queue size is the constructor argument of the definition, and private
            // queues are made static. For a private queue named q of size 8 this emits "static
            // <container> q(8);".
            code.AppendCodeLine(CodeClass.Normal, "{0}{1} {2}({3});", IsPublic ? "" : "static ", GetContainerCppTypeName(), name, size);
        }

        /// <summary>
        /// Picks a form for each pushed item: a literal, a default-constructed value for default
        /// empty data, or a named temporary filled by constant initialization.
        /// </summary>
        void EmitPushInitialItem(Data data, NameScope localNameScope, CodeBuilder code)
        {
            if (data.IsNil || ConstGenerator.CanEmitLiteralConstFor(data.Type))
            {
                code.AppendCodeLine(CodeClass.Normal, "{0}.Push({1});", name, ConstGenerator.EmitLiteralConst(data));
            }
            else if (ConstGenerator.IsDefaultEmptyData(data))
            {
                code.AppendCodeLine(CodeClass.Normal, "{0}.Push({1}());", name, TypesTranslator.GetCppTypeName(itemType));
            }
            else if (ConstGenerator.CanInitConstVariableWith(data))
            {
                // The temporary's name is made unique and reserved in the local scope, so several
                // complex items pushed in sequence get distinct variables.
                string newItemName = localNameScope.GenerateUniqueName("tmpQueueItem", true);
                localNameScope.ReserveName(newItemName);
                code.AppendCodeLine(CodeClass.Normal, "{0} {1};", TypesTranslator.GetCppTypeName(itemType), newItemName);
                ConstGenerator.EmitConstVariableInit(newItemName, data, code);
                code.AppendCodeLine(CodeClass.Normal, "{0}.Push({1});", name, newItemName);
            }
            else
            {
                //can't happen. Other constants require AVDATA load 
                throw new CodeGenException(string.Format("Unable to generate initial value for queue \"{0}\".", queue.FullLocationDescription));
            }
        }

        /// <summary>
        /// Reads the whole default array from the resource file into a temporary of the queue's
        /// array type, then pushes its elements one by one in index order.
        /// </summary>
        void EmitAVDataLoad(NameScope localNameScope, CodeBuilder code)
        {
            //load whole array into temporary array variable
            string arrayVarName = localNameScope.GenerateUniqueName(string.Format("tmp{0}Init", queue.Name), false);
            localNameScope.ReserveName(arrayVarName);
            code.AppendCodeLine(CodeClass.Normal, "{0} {1};", TypesTranslator.GetCppTypeName(queue.DataType), arrayVarName);
            // The call is given the file name and the type name as string literals, plus the
            // temporary that receives the data.
            code.AppendCodeLine(CodeClass.Normal, "avs::ReadDataFromFile( {0}, {1}, {2} );",
                ConstGenerator.EmitString(avdataInitFileName), ConstGenerator.EmitString(queue.DataType.GetTypeName()), arrayVarName);
            //copy array elements
            string arrayIndexName = localNameScope.GenerateUniqueName("i", false);
            code.AppendEmptyLine();
            // Loops over the loaded array's Size(), so the pushed count follows the file contents.
            code.AppendCodeLine(CodeClass.Normal, "for( int {0} = 0; {0} < {1}.Size(); ++{0} )", arrayIndexName, arrayVarName);
            code.AddIndent();
            code.AppendCodeLine(CodeClass.Normal, "{0}.Push({1}[{2}]);", name, arrayVarName, arrayIndexName);
            code.RemoveIndent();
        }

        /// <summary>
        /// Emits nothing when the default data is null, of unknown type, nil, or an empty array.
        /// </summary>
        public void EmitInitialization(NameScope localNameScope, CodeBuilder code)
        {
            Data initData = queue.DefaultData;
            if (initData == null || initData.TypeKind == TypeKind.Unknown || initData.IsNil)
                return;
            if (initData.TypeKind != TypeKind.Array)
                throw new CodeGenException("Global queue default data is not an array.");
            Amr.List initArray = initData.asList();
            if (initArray.Count == 0)
                return;

            //verify if the queue can hold initial data
            if (!TypesConversion.AreTypesSameTypedefs(initArray.ItemType, itemType.ToAmrType()))
                throw new CodeGenException(string.Format("Invalid items data type of queue default value for queue \"{0}\".", queue.FullLocationDescription));
            // The default items must fit the queue: five items with a maximum size of 4 stop
            // generation here.
            if (initArray.Count > queue.MaxQueueSize)
                throw new CodeGenException(string.Format("Queue \"{0}\" have too many initial items.", queue.FullLocationDescription));

            //emit queue content
            if (avdataInitFileName != null)
            {
                // The file path was chosen in the constructor when the data could not be
                // initialized as constants.
                EmitAVDataLoad(localNameScope, code);
            }
            else
            {
                //push each initial item
                for (int i = 0; i < initArray.Count; ++i)
                    EmitPushInitialItem(initArray[i], localNameScope, code);
            }
            // A structuring pause follows the initialization whenever any content was emitted.
            code.AppendStructuringPause();
        }
    }
}

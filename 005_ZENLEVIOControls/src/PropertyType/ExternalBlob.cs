/*
 * Shows a value whose literal is an "ExternalData" struct holding its encoded form in a "Content"
 * blob, and keeps a decoded copy for display and plugins. unpackData reads that blob back into
 * typed data. packData sets the decoded copy as the Content field of Value's second element and
 * refreshes LiteralUnion from it. SetValueFromData and UpdateControl go through packData, so edits
 * reach Value before the base class refreshes. Restoring from nil and setting the default instead
 * replace Value outright and drop the decoded copy.
 */
using System;
using Amr;

namespace ZENLEVIO.Controls.PropertyType
{
    class ExternalBlob : RValue
    {
        /// <summary>
        /// Null means no decoded copy is held, and the string and unwrapped-data getters then fall
        /// back to the literal.
        /// </summary>
        private Amr.Data unpackedData;


        public ExternalBlob(PropertiesControl controller,
            string name, Amr.Type type, Amr.Struct value, BaseProperty parent) : base(controller, name, type, value, parent)
        {
        }

        private void packData()
        {
            // Nothing is written until SetValueFromData has supplied data.
            if (unpackedData == null)
            {
                return;
            }
            Value[1].asUnion().Value.asStruct().SetField("Content", unpackedData);
            this.LiteralUnion = Value[1].asUnion();
        }

        private Amr.Data unpackData()
        {
            // A nil literal is returned unchanged, and a literal of any type other than
            // ExternalData gives null.
            if (LiteralUnion.Value.TypeKind == Amr.TypeKind.NIL)
            {
                return LiteralUnion.Value;
            }

            if (LiteralUnion.Value.TypeName != "ExternalData")
            {
                return null;
            }

            Amr.Blob blob = LiteralUnion.Value.asStruct()["Content"].asBlob();

            Amr.Data result;
            // An empty blob gives new data of FullType instead of being read.
            if (blob.Size > 0)
            {
                unsafe
                {
                    // The blob's bytes are pinned so the reader gets a raw pointer and length;
                    // optional and conditional values are read with the unwrapped type.
                    fixed (byte* dataPtr = blob.Data)
                    {
                        Amr.Reader reader = new Amr.Reader(dataPtr, blob.Data.Length);

                        if (Optional || Conditional)
                        {
                            result = UnwrappedType.ReadDataFromBinary(reader, UnwrappedTypeRef);
                        }
                        else
                        {
                            result = FullType.ReadDataFromBinary(reader, FullTypeRef);
                        }
                    }
                }
            }
            else
            {
                result = FullType.NewData();
            }

            return result;
        }

        public override string GetValueAsString()
        {
            if (unpackedData != null)
            {
                return unpackedData.ToString();
            }

            return LiteralUnion.Value.ToString();
        }

        public override Amr.Data GetValueAsUnwrappedData()
        {
            if (unpackedData != null)
            {
                return unpackedData;
            }

            return base.GetValueAsUnwrappedData();
        }

        public override void SetValueFromData(Amr.Data data)
        {
            unpackedData = data;
            packData();
            Invalidate();
        }

        public override void UpdateControl()
        {
            packData();
            base.UpdateControl();
        }

        public override void RestoreFromNil()
        {
            ParentController.SuspendRedrawing();
            InvalidateCachedTypes();
            // The decoded copy is dropped so display falls back to the restored literal;
            // storedValue is consumed once and cleared, and DefaultData applies only when neither
            // source exists.
            unpackedData = null;

            Amr.Data tmp = ParentController.GetRestoredValue(this);
            if (tmp != null)
            {
                Value.AssignFrom(Amr.Type.WriteDataToRValue(tmp));
            }
            else
            {
                if (storedValue != null)
                {
                    Value.AssignFrom(storedValue);
                    storedValue = null;
                }
                else if (storedValue == null)
                {
                    Value.AssignFrom(Amr.Type.WriteDataToRValue(DefaultData));
                }
            }

            this.LiteralUnion = Value["Literal"].asUnion();
            unpackData();
            UpdateControl();
            ParentController.UpdateData(GetRootProperty(), ChangeReason.RestoreFromNil, GetFullName());
            Invalidate();
            ParentController.ResumeRedrawing();
        }

        public override void SetDefaultData()
        {
            if (IsManualDefaultMode)
            {
                ParentController.RemoteSetDefaultData(this);
                return;
            }
            InvalidateCachedTypes();
            ParentController.SuspendRedrawing();
            Value.AssignFrom(Amr.Type.WriteDataToRValue(DefaultData));
            this.LiteralUnion = Value["Literal"].asUnion();
            // Cleared after the literal is replaced, so the packData in UpdateControl writes
            // nothing over the default.
            unpackedData = null;
            UpdateControl();
            ParentController.UpdateData(GetRootProperty(), ChangeReason.DefaultValueSet, GetFullName());
            Invalidate();
            ParentController.ResumeRedrawing();
        }
    }
}

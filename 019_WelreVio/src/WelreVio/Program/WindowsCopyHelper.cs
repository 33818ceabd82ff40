/*
 * Moves AVS values, filter instances and program-editor items through the Windows clipboard. Each
 * kind uses its own custom format name, and CopyHelper does the byte serialization. Copy methods
 * wrap the buffer in a DataObject. Paste methods first check that the format is present and that
 * the byte array is at least 8 bytes long before passing it back to CopyHelper. Values also accept
 * plain Unicode text when the destination's root type is a string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Amr;
using WelreVio.Data;

namespace WelreVio.Program
{
    /// <summary>
    /// Implements helper functionality for easy copying of various AVS objects using Windows clipboard.
    /// </summary>
    public static class WindowsCopyHelper
    {
        /// <summary>
        /// These four names are the clipboard format keys. Copy and paste must use the same
        /// constant, or GetDataPresent will not find the data.
        /// </summary>
        public const string DataFormatString = "AVS_FILTERS_AMR_COPY";
        public const string DataValueFormatString = "AVS_VALUE_AMR_COPY";
        public const string DataGlobalParameterFormatString = "AVS_GLOBAL_PARAMETER_AMR_COPY";
        public const string DataPEFormatString = "AVS_PE_ITEMS_AMR_COPY";

        public static IDataObject CopyValue(Amr.Data amrData, Amr.Type type)
        {
            DataObject dataObject = new DataObject();
            FillDataObject(amrData, type, dataObject);
            return dataObject;
        }

        /// <summary>
        /// The caller can pass an existing IDataObject, so a value can be added to a data object
        /// that already holds other formats.
        /// </summary>
        public static void FillDataObject(Amr.Data amrData, Amr.Type type, IDataObject dataObject)
        {
            var buffer = CopyHelper.FillDataObjectToBuffer(amrData, type);
            dataObject.SetData(DataValueFormatString, buffer);
        }

        public static Amr.Data PasteValue(IDataObject copiedData, Amr.Type destinationType)
        {
            // Running the full check first means a buffer that is too short, or a text payload
            // aimed at a non-string type, returns null here instead of reaching the conversions
            // below.
            if (!CanPasteValue(copiedData, destinationType))
                return null;

            // The binary value format is checked before text, so when both are on the clipboard
            // the typed copy wins over its text form.
            if (copiedData.GetDataPresent(DataValueFormatString))
                return CopyHelper.PasteValueFromBuffer(copiedData.GetData(DataValueFormatString) as byte[], destinationType);

            if (copiedData.GetDataPresent(DataFormats.UnicodeText))
            {
                string text = copiedData.GetData(DataFormats.UnicodeText) as string;
                if (text == null)
                    return null;

                return new Amr.String(text);
            }

            return null;
        }

        /// <summary>
        /// Clipboard access can throw, for example when another process holds the clipboard, so any
        /// exception is turned into false. Invalid or generic input types are rejected before the
        /// clipboard is read.
        /// </summary>
        public static bool CanPasteValue(AmrTypedInput input)
        {
            try
            {
                return input.DataType.IsValid
                    && !input.DataType.IsGeneric
                    && CanPasteValue(Clipboard.GetDataObject(), input.DataType.ToAmrType());
            }
            catch
            {
                return false;
            }
        }

        public static bool CanPasteValue(IDataObject copiedData, Amr.Type destinationType)
        {
            if (copiedData == null)
                return false;

            if (copiedData.GetDataPresent(DataValueFormatString))
            {
                var bytes = copiedData.GetData(DataValueFormatString) as byte[];
                // A buffer shorter than 8 bytes is rejected here, so CopyHelper never receives a
                // truncated or missing payload.
                if (bytes == null || bytes.Length < 8)
                    return false;

                return CopyHelper.CanPasteValueFromBuffer(bytes, destinationType);
            }

            // The text fallback applies only when there is no binary value and the destination's
            // root type kind is String; for example, text pasted into a numeric input is refused.
            return copiedData.GetDataPresent(DataFormats.UnicodeText)
                && destinationType.GetRootType().Kind == TypeKind.String;
        }

        /// <summary>
        /// This checks only the filter format, not values or program-editor items, and treats any
        /// clipboard exception as "nothing to paste".
        /// </summary>
        public static bool CanPaste()
        {
            try
            {
                var copiedData = Clipboard.GetDataObject();
                return copiedData != null && copiedData.GetDataPresent(DataFormatString);
            }
            catch
            {
                return false;
            }
        }

        public static IDataObject CopyFilters(IEnumerable<FilterInstance> selectedInstances)
        {
            var byteData = CopyHelper.CopyFiltersToBuffer(selectedInstances);
            if (byteData == null)
            {
                return null;
            }
            else
            {
                DataObject dataObject = new DataObject();
                dataObject.SetData(DataFormatString, byteData);
                return dataObject;
            }
        }

        /// <summary>
        /// Missing data or format returns null before the section is checked, so a null section
        /// throws ArgumentException only when there is filter data to insert.
        /// </summary>
        public static List<FilterInstance> InsertCopiedFilters(IDataObject copiedData, MacrofilterVariantSection section, int index)
        {
            if (copiedData == null || !copiedData.GetDataPresent(DataFormatString))
                return null;

            if (section == null)
                throw new ArgumentException();

            var bytes = copiedData.GetData(DataFormatString) as byte[];
            if (bytes == null || bytes.Length < 8)
                return null;

            return CopyHelper.InsertCopiedFiltersFromBuffer(bytes, section, index);
        }

        /// <summary>
        /// If CopyHelper returns no buffer, the result is null instead of an empty DataObject,
        /// which matches CopyFilters.
        /// </summary>
        public static IDataObject CopyPEItems(List<object> items)
        {
            var buffer = CopyHelper.CopyPEItemsToBuffer(items);
            if (buffer == null)
                return null;

            return new DataObject(DataPEFormatString, buffer);
        }

        /// <summary>
        /// Returns false, not null, on an absent format or a short buffer; otherwise it returns
        /// CopyHelper's own success result.
        /// </summary>
        public static bool InsertCopiedPEItems(IDataObject copiedData, ProgramModule module)
        {
            if (copiedData == null || !copiedData.GetDataPresent(DataPEFormatString))
                return false;

            var bytes = copiedData.GetData(DataPEFormatString) as byte[];
            if (bytes == null || bytes.Length < 8)
                return false;

            return CopyHelper.InsertCopiedPEItemsFromBuffer(bytes, module);
        }
    }
}

/*
 * Reads a small sample of a recorder data section into RecorderInput as raw bytes: the first value
 * and the last value. The public Get looks up two sections through Parent, one for the element
 * Type and one for the byte size, and then calls the private Get to read from BR. ValueAtIndex
 * picks a typed reader by TypeOfValue, and ToString uses it for the first and last index.
 */
using ELSAVIO.Common.Logging;
using System;
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionDataRecorderInput : ParentAndReader, ISectionDataRecorderInput
    {
        public Type TypeOfValue { get; private set; }
        public int SizeOfTypeOfValue { get; private set; }
        public int NumberOfValues { get; protected set; }
        private byte[] RecorderInput { get; set; }

        public void Get(long aStreamPosition)
        {
            // Parent must already know both sections: the info section supplies the element Type
            // and the input section supplies the data size in bytes.
            ISectionBasics sectionInfoRecorder = Parent.GetSection(Enums.SectionName.SectionInfoRecorder);
            ISectionBasics sectionDataRecorderInput = Parent.GetSection(Enums.SectionName.RECORDER_INPUT_SECTION);
            Get(aStreamPosition, sectionDataRecorderInput.Size, sectionInfoRecorder.Type);
        }

        private void Get(long aStreamPosition, long numberOfBytesToRead, Type aType)
        {
            Logger.Warn("NotCompleted!");
            TypeOfValue = aType;
            // Marshal.SizeOf gives the element width, for example 2 for short and 4 for int or
            // float; a null Type throws here.
            SizeOfTypeOfValue = Marshal.SizeOf(TypeOfValue);
            BR.BaseStream.Position = aStreamPosition;

            NumberOfValues = 2;
            // Slot 0 keeps the first value. Slot 1 is overwritten with the section's last value,
            // or keeps the second value if the size check below fails.
            RecorderInput = new byte[NumberOfValues * SizeOfTypeOfValue];

            // Near the stream end ReadBytes can return fewer bytes; only those are copied, so the
            // missing bytes stay zero.
            byte[] firstValues = BR.ReadBytes(NumberOfValues * SizeOfTypeOfValue);
            Array.Copy(firstValues, RecorderInput, firstValues.Length);

            // The bytes from the section start to the stream end; the section size is checked
            // against this before seeking.
            long remainingBytes = BR.BaseStream.Length - aStreamPosition;
            // Example with floats: a 400-byte section at position 1000 in a 2000-byte stream
            // passes, and the seek goes to 1000 + 400 - 4 = 1396, where the last value starts.
            if (numberOfBytesToRead >= SizeOfTypeOfValue && numberOfBytesToRead <= remainingBytes)
            {
                BR.BaseStream.Seek(aStreamPosition + numberOfBytesToRead - SizeOfTypeOfValue, System.IO.SeekOrigin.Begin);
                byte[] lastValue = BR.ReadBytes(SizeOfTypeOfValue);
                Array.Copy(lastValue, 0, RecorderInput, (NumberOfValues - 1) * SizeOfTypeOfValue, Math.Min(lastValue.Length, SizeOfTypeOfValue));
            }
            else
            {
                Logger.Warn(string.Format("Section size {0} exceeds the recording data.", numberOfBytesToRead));
            }
            
            Parent.DoLog(GetType().Name, string.Format("--- End {0}: (Read {1} bytes) ---", ToString(), numberOfBytesToRead), aStreamPosition, numberOfBytesToRead);
            Parent.DecrLogLevel();
            // Restoring the start position leaves the caller's stream position unchanged.
            BR.BaseStream.Position = aStreamPosition;
        }
        public void GetData(long aStreamPosition)
        {
            Logger.Error("NotImplemented!");
        }

        /// <summary>
        /// Only indexes 0 and 1 hold data, and a larger index makes BitConverter throw; any other
        /// TypeOfValue, including null before Get, returns the string instead of a number.
        /// </summary>
        public object ValueAtIndex(int index)
        {
            if (TypeOfValue == typeof(Int16))
            {
                return Int16ValueAtIndex(index);
            }
            else if (TypeOfValue == typeof(Int32))
            {
                return Int32ValueAtIndex(index);
            }
            else if (TypeOfValue == typeof(float))
            {
                return SingleValueAtIndex(index);
            }
            else
            {
                return "Invalid SectionType";
            }
        }

        public float SingleValueAtIndex(int index)
        {
            return BitConverter.ToSingle(RecorderInput, index * SizeOfTypeOfValue);
        }
        public Int16 Int16ValueAtIndex(int index)
        {
            return BitConverter.ToInt16(RecorderInput, index * SizeOfTypeOfValue);
        }
        public Int32 Int32ValueAtIndex(int index)
        {
            return BitConverter.ToInt32(RecorderInput, index * SizeOfTypeOfValue);
        }

        public override string ToString()
        {
            // Before Get, NumberOfValues is 0, so the last index is -1; the null TypeOfValue then
            // returns the string without touching the buffer.
            return string.Format("{0}: SectionType {1}; Size {2}; NumberOfValues {3}; value[0] {4} ... value[{5}] {6}",
                GetType().Name, TypeOfValue, SizeOfTypeOfValue, NumberOfValues, ValueAtIndex(0),  NumberOfValues - 1, ValueAtIndex(NumberOfValues - 1));
        }

        public SectionDataRecorderInput(SOT parent) : base(parent)
        {
        }
    }
}

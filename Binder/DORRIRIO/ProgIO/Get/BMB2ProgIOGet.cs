using System;
using Binder.Converter;
using Binder.DORRIRIO.MODBusAddress;
using Binder.DORRIRIO.ProgIO.Common;
using Binder.MODBus;
using Binder.ValueTypes;

namespace Binder.DORRIRIO.ProgIO.Get
{
    /// <summary>
    /// Reads a time program from the MB2 controller over MODBus:
    /// program number -> ProgStartRead -> name, section count and the sections
    /// (addresses from DORRIRIO_MODBusAddress.txt, section n at Section1_* + n * i32SectionAddressDistance)
    /// </summary>
    public class BMB2ProgIOGet
    {
        public delegate void MessageEventDelegate(string strMessage);

        /// <summary>
        /// On Error Show Window with Message
        /// </summary>
        public static event MessageEventDelegate EventMessage;

        /// <summary>
        /// Register distance of two sections
        /// </summary>
        public const int i32SectionAddressDistance = 0x30;

        private void ThrowEventMessage(string strMessage)
        {
            if (String.IsNullOrEmpty(strMessage) == false && EventMessage != null)
                EventMessage(strMessage);
        }

        /// <summary>
        /// Message for an empty program
        /// </summary>
        public string ProgramEmpty(int i32ProgType, int i32No)
        {
            return ((i32ProgType == (int)BMB2ProgIOCommon.enProgType.Week ? "Week" : "Time") + " program " + (i32No + 1).ToString() + " is empty.");
        }

        /// <summary>
        /// Get a program; true on error
        /// </summary>
        public bool GetProgram(string strCOMPort, byte btSlaveAddress, int i32No, out BMB2ProgIO.stMB2Prog stMB2ProgInfo, int i32ParameterCount)
        {
            stMB2ProgInfo = new BMB2ProgIO.stMB2Prog();
            stMB2ProgInfo.i32ProgNo = i32No;
            stMB2ProgInfo.enTypeOfProg = BMB2ProgIO.enProgType.Time;

            BMB2ProgIOCommon.EventMessage += new BMB2ProgIOCommon.MessageEventDelegate(ThrowEventMessage);
            try
            {
                UInt16 ui16ErrorCode;
                if (new BMB2ProgIOCommon().WriteProgNumber(strCOMPort, btSlaveAddress, i32No, true))
                    return (SetError(ref stMB2ProgInfo, "Selecting program " + (i32No + 1).ToString() + " failed."));
                if (new BMB2ProgIOCommon().CommandSetAndWaitForExecutionDone(strCOMPort, btSlaveAddress, i32No, Convert.ToUInt32(BMB2ProgIO.enControlWordValues.ProgStartRead), out ui16ErrorCode))
                    return (SetError(ref stMB2ProgInfo, ui16ErrorCode != 0 ? ProgramEmpty(0, i32No) : "Reading program " + (i32No + 1).ToString() + " failed."));

                string strValue;
                if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.SectionCount, 0, BValueTypes.enValueType.TypeWordUInt16, out strValue, ref stMB2ProgInfo))
                    return (true);
                ushort ui16Count = BConverter.ConvertString2UInt16(strValue, 0);
                if (ui16Count == 0 || ui16Count > BMB2ProgIO.ui16MaxProgstepsMax)
                    return (SetError(ref stMB2ProgInfo, ProgramEmpty(0, i32No)));

                if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.ProgName, 0, BValueTypes.enValueType.TypeString, out strValue, ref stMB2ProgInfo))
                    return (true);
                stMB2ProgInfo.strProgName = strValue.TrimEnd('\0', ' ');
                stMB2ProgInfo.ui16ProgStepsCountGet = ui16Count;
                stMB2ProgInfo.stSection = new BMB2ProgIO().GetInitialSections(ui16Count, i32ParameterCount);

                for (int i = 0; i < ui16Count; i++)
                {
                    ThrowEventMessage("Reading section " + (i + 1).ToString());
                    int i32Offset = i * i32SectionAddressDistance;
                    for (int p = 0; p < i32ParameterCount; p++)
                    {
                        if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_SP1, i32Offset + 2 * p, BValueTypes.enValueType.TypeFloat32, out strValue, ref stMB2ProgInfo)) return (true);
                        stMB2ProgInfo.stSection[i].flSetPoint[p] = BConverter.ConvertFloatString2Single(strValue, 0);
                        if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_TolMin1, i32Offset + 2 * p, BValueTypes.enValueType.TypeFloat32, out strValue, ref stMB2ProgInfo)) return (true);
                        stMB2ProgInfo.stSection[i].flTolMin[p] = BConverter.ConvertFloatString2Single(strValue, 0);
                        if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_TolMax1, i32Offset + 2 * p, BValueTypes.enValueType.TypeFloat32, out strValue, ref stMB2ProgInfo)) return (true);
                        stMB2ProgInfo.stSection[i].flTolMax[p] = BConverter.ConvertFloatString2Single(strValue, 0);
                    }
                    if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_SectionTime, i32Offset, BValueTypes.enValueType.TypeUInt32, out strValue, ref stMB2ProgInfo)) return (true);
                    stMB2ProgInfo.stSection[i].dt32SectionTime = new DateTime().AddSeconds(BConverter.ConvertString2UInt32(strValue, 0));

                    if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_ControlTrack, i32Offset, BValueTypes.enValueType.TypeWordUInt16, out strValue, ref stMB2ProgInfo)) return (true);
                    ushort ui16Tracks = BConverter.ConvertString2UInt16(strValue, 0);
                    for (int t = 0; t < BMB2ProgIO.i32TracksCount; t++)
                        stMB2ProgInfo.stSection[i].blTracks[t] = ((ui16Tracks >> t) & 1) == 1;

                    if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_RepeatCycleAndTargetSectionNo, i32Offset, BValueTypes.enValueType.TypeWordUInt16, out strValue, ref stMB2ProgInfo)) return (true);
                    ushort ui16Repeat = BConverter.ConvertString2UInt16(strValue, 0);
                    stMB2ProgInfo.stSection[i].ui8RepeatCycles = (byte)(ui16Repeat >> 8);
                    stMB2ProgInfo.stSection[i].ui8TargetSection = (byte)(ui16Repeat & 0xFF);

                    if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_WeekDay, i32Offset, BValueTypes.enValueType.TypeUInt32, out strValue, ref stMB2ProgInfo)) return (true);
                    stMB2ProgInfo.stSection[i].ui32WeekDay = BConverter.ConvertString2UInt32(strValue, 0);
                    if (Read(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_Jump, i32Offset, BValueTypes.enValueType.TypeUInt32, out strValue, ref stMB2ProgInfo)) return (true);
                    stMB2ProgInfo.stSection[i].ui32Jump = BConverter.ConvertString2UInt32(strValue, 0);
                }
                ThrowEventMessage("Program " + (i32No + 1).ToString() + " read.");
                return (false);
            }
            finally
            {
                BMB2ProgIOCommon.EventMessage -= new BMB2ProgIOCommon.MessageEventDelegate(ThrowEventMessage);
            }
        }

        private bool Read(string strCOMPort, byte btSlaveAddress, BMB2MODBusAddress.enMODBusAddress enAddress, int i32Offset, BValueTypes.enValueType enType, out string strValue, ref BMB2ProgIO.stMB2Prog stMB2ProgInfo)
        {
            int i32Address = new BMB2MODBusAddress().GetAddress(enAddress);
            BMODBus.stMODBus stAnswer = (enType == BValueTypes.enValueType.TypeString)
                ? new BMODBus().ReadValue(strCOMPort, btSlaveAddress, Convert.ToUInt16(i32Address), enType, (ushort)BMB2ProgIO.i32ProgNameCharacterCount)
                : new BMODBus().ReadValue(strCOMPort, btSlaveAddress, i32Address + i32Offset, enType);
            strValue = stAnswer.strValue ?? "";
            if (i32Address < 0 || String.IsNullOrEmpty(stAnswer.strErrorMessage) == false || stAnswer.strValue == null)
                return (SetError(ref stMB2ProgInfo, enAddress.ToString() + ": " + (i32Address < 0 ? "no MODBus address" : stAnswer.strErrorMessage)));
            return (false);
        }

        private bool SetError(ref BMB2ProgIO.stMB2Prog stMB2ProgInfo, string strError)
        {
            stMB2ProgInfo.blError = true;
            stMB2ProgInfo.strError = strError;
            ThrowEventMessage(strError);
            return (true);
        }
    }
}

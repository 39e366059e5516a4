using System;
using Binder.Converter;
using Binder.DORRIRIO.MODBusAddress;
using Binder.DORRIRIO.ProgIO.Common;
using Binder.DORRIRIO.ProgIO.Get;
using Binder.MODBus;
using Binder.ValueTypes;

namespace Binder.DORRIRIO.ProgIO.Send
{
    /// <summary>
    /// Writes a time program to the MB2 controller over MODBus:
    /// program number -> name, section count and the sections -> ProgStartWrite
    /// (addresses as BMB2ProgIOGet reads them)
    /// </summary>
    public class BMB2ProgIOSend
    {
        public delegate void MessageEventDelegate(string strMessage);

        /// <summary>
        /// On Error Show Window with Message
        /// </summary>
        public static event MessageEventDelegate EventMessage;

        private void ThrowEventMessage(string strMessage)
        {
            if (String.IsNullOrEmpty(strMessage) == false && EventMessage != null)
                EventMessage(strMessage);
        }

        /// <summary>
        /// Send a program; true on error
        /// </summary>
        public bool SendProgram(string strCOMPort, byte btSlaveAddress, int i32No, BMB2ProgIO.stMB2Prog stMB2Prog2Send)
        {
            if (stMB2Prog2Send.stSection == null || stMB2Prog2Send.stSection.Length == 0)
            {
                ThrowEventMessage("Program has no sections.");
                return (true);
            }
            BMB2ProgIOCommon.EventMessage += new BMB2ProgIOCommon.MessageEventDelegate(ThrowEventMessage);
            try
            {
                if (new BMB2ProgIOCommon().WriteProgNumber(strCOMPort, btSlaveAddress, i32No, false))
                    return (true);

                string strName = (stMB2Prog2Send.strProgName ?? "");
                strName = strName.Substring(0, Math.Min(strName.Length, BMB2ProgIO.i32ProgNameCharacterCount)).PadRight(BMB2ProgIO.i32ProgNameCharacterCount, '\0');
                if (Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.ProgName, 0, BValueTypes.enValueType.TypeString, strName)
                    || Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.SectionCount, 0, BValueTypes.enValueType.TypeWordUInt16, stMB2Prog2Send.stSection.Length.ToString()))
                    return (true);

                for (int i = 0; i < stMB2Prog2Send.stSection.Length; i++)
                {
                    ThrowEventMessage("Writing section " + (i + 1).ToString());
                    BMB2ProgIO.stMB2ProgSection st = stMB2Prog2Send.stSection[i];
                    int i32Offset = i * BMB2ProgIOGet.i32SectionAddressDistance;
                    for (int p = 0; st.flSetPoint != null && p < st.flSetPoint.Length; p++)
                        if (Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_SP1, i32Offset + 2 * p, BValueTypes.enValueType.TypeFloat32, BConverter.ConvertFloat2DecimalPointString(st.flSetPoint[p]))
                            || Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_TolMin1, i32Offset + 2 * p, BValueTypes.enValueType.TypeFloat32, BConverter.ConvertFloat2DecimalPointString(st.flTolMin[p]))
                            || Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_TolMax1, i32Offset + 2 * p, BValueTypes.enValueType.TypeFloat32, BConverter.ConvertFloat2DecimalPointString(st.flTolMax[p])))
                            return (true);

                    int i32Tracks = 0;
                    for (int t = 0; st.blTracks != null && t < st.blTracks.Length && t < BMB2ProgIO.i32TracksCount; t++)
                        if (st.blTracks[t]) i32Tracks |= 1 << t;
                    uint ui32Seconds = (uint)BConverter.ConvertDateTimeTicks2Sec(st.dt32SectionTime.Ticks);

                    if (Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_SectionTime, i32Offset, BValueTypes.enValueType.TypeUInt32, ui32Seconds.ToString())
                        || Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_ControlTrack, i32Offset, BValueTypes.enValueType.TypeWordUInt16, i32Tracks.ToString())
                        || Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_RepeatCycleAndTargetSectionNo, i32Offset, BValueTypes.enValueType.TypeWordUInt16, ((st.ui8RepeatCycles << 8) | st.ui8TargetSection).ToString())
                        || Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_WeekDay, i32Offset, BValueTypes.enValueType.TypeUInt32, st.ui32WeekDay.ToString())
                        || Write(strCOMPort, btSlaveAddress, BMB2MODBusAddress.enMODBusAddress.Section1_Jump, i32Offset, BValueTypes.enValueType.TypeUInt32, st.ui32Jump.ToString()))
                        return (true);
                }

                UInt16 ui16ErrorCode;
                if (new BMB2ProgIOCommon().CommandSetAndWaitForExecutionDone(strCOMPort, btSlaveAddress, i32No, Convert.ToUInt32(BMB2ProgIO.enControlWordValues.ProgStartWrite), out ui16ErrorCode))
                {
                    ThrowEventMessage("Writing program " + (i32No + 1).ToString() + " failed.");
                    return (true);
                }
                ThrowEventMessage("Program " + (i32No + 1).ToString() + " written.");
                return (false);
            }
            finally
            {
                BMB2ProgIOCommon.EventMessage -= new BMB2ProgIOCommon.MessageEventDelegate(ThrowEventMessage);
            }
        }

        private bool Write(string strCOMPort, byte btSlaveAddress, BMB2MODBusAddress.enMODBusAddress enAddress, int i32Offset, BValueTypes.enValueType enType, string strValue)
        {
            int i32Address = new BMB2MODBusAddress().GetAddress(enAddress);
            BMODBus.stMODBus stAnswer = new BMODBus().WriteValue(strCOMPort, btSlaveAddress, i32Address + i32Offset, enType, strValue);
            if (i32Address >= 0 && String.IsNullOrEmpty(stAnswer.strErrorMessage))
                return (false);
            ThrowEventMessage(enAddress.ToString() + ": " + (i32Address < 0 ? "no MODBus address" : stAnswer.strErrorMessage));
            return (true);
        }
    }
}

/*
 * Wraps the program transfer helpers BMB2ProgIOCommon, BMB2ProgIOGet and BMB2ProgIOSend for a
 * device reached by COM port and slave address. It also builds empty program sections for callers
 * to fill. Each public transfer method attaches this instance's forwarding handler to the helper's
 * static message event, makes the call, and detaches the handler again on each return path. Helper
 * messages therefore reach subscribers of this class's EventMessage only while a call runs.
 * SendProgram runs DeleteProgram for the same number before sending.
 */
using System;
using Binder.DORRIRIO.ProgIO.Get;
using Binder.DORRIRIO.ProgIO.Common;
using Binder.Converter;
using Binder.DORRIRIO.ProgIO.Send;

namespace Binder.DORRIRIO.ProgIO
{
    public class BMB2ProgIO
    {
        //A)
        //Create DLL event generator
        public delegate void MessageEventDelegate(string strMessage);
        /// <summary>
        /// Static, so all instances and all forwarded helper messages share one subscriber list.
        /// </summary>
        public static event MessageEventDelegate EventMessage;

        /// <summary>
        /// Null or empty messages are dropped; any other message goes to all current subscribers.
        /// </summary>
        private void ThrowEventMessage(string strMessage)
        {
            if (String.IsNullOrEmpty(strMessage)) return;
            
            //Sends message to delegate for any send reason
            if (EventMessage != null) EventMessage(strMessage);
        }

        /// <summary>
        /// Handler attached to BMB2ProgIOGet.EventMessage in GetProgram; filters and forwards like
        /// ThrowEventMessage.
        /// </summary>
        private void ThrowEventMessage_BMB2ProgIOGet(String strMessage)
        {
            if (String.IsNullOrEmpty(strMessage)) return;
            
            //Sends message to delegate for any send reason
            if (EventMessage != null) EventMessage(strMessage);
        }

        /// <summary>
        /// Handler attached to the Common and Send helpers' events in DeleteProgram and
        /// SendProgram.
        /// </summary>
        private void ThrowEventMessage_BMB2ProgIOSend(String strMessage)
        {
            if (String.IsNullOrEmpty(strMessage)) return;
            
            //Sends message to delegate for any send reason
            if (EventMessage != null) EventMessage(strMessage);
        }

        /// <summary>
        /// Fixed length of blTracks in each section built by GetInitialSection.
        /// </summary>
        public const int i32TracksCount = 16;
        public const int i32SetPointCountMax = 6;
        public const ushort ui16MaxProgstepsMax = 100;
        public const int i32WaitForProgramReadyToReadMaxInMilliSec = 500;
        public const int i32WaitForProgramPerCheckInMilliSec = 10;
        /// <summary>
        /// Equals uint.MaxValue.
        /// </summary>
        public const uint ui32Default = 0xFFFFFFFF;
        public const int i32ProgNameCharacterCount = 72;
        public const int i32ProgInfoTextCharacterCount = 72;
        public BMB2ProgIO(){}

        /// <summary>
        /// A count of zero or less returns a section whose arrays are all null. Otherwise the three
        /// float arrays get one slot per parameter and blTracks gets i32TracksCount entries, all
        /// zero or false.
        /// </summary>
        public BMB2ProgIO.stMB2ProgSection GetInitialSection(int i32ParameterCount)
        {
            BMB2ProgIO.stMB2ProgSection stSection = new stMB2ProgSection();
            if (!(i32ParameterCount > 0)) return stSection;

            stSection.flSetPoint = new float[i32ParameterCount];
            stSection.flTolMin = new float[i32ParameterCount];
            stSection.flTolMax = new float[i32ParameterCount];
            stSection.blTracks = new Boolean[i32TracksCount];
            return stSection;
        }

        /// <summary>
        /// Returns null for fewer than one section. Each element gets its own arrays, so editing
        /// one section never changes another.
        /// </summary>
        public BMB2ProgIO.stMB2ProgSection[] GetInitialSections(int i32SectionCount,int i32ParameterCount)
        {
            if (i32SectionCount < 1) return null;
            BMB2ProgIO.stMB2ProgSection[] stMB2ProgSection = new BMB2ProgIO.stMB2ProgSection[i32SectionCount];
            for (int i = 0; i < stMB2ProgSection.Length; i++) stMB2ProgSection[i] = GetInitialSection(i32ParameterCount);
            return stMB2ProgSection;
        }

        /// <summary>
        /// The delete command is sent only when WriteProgNumber returns false; when it returns
        /// true, the method returns true without sending it. False comes back only if the command
        /// cannot be set and completed. A non-zero result code is reported through ProgramEmpty's
        /// message, and the method still returns true.
        /// </summary>
        public bool DeleteProgram(string strCOMPort, byte btSlaveAddress, int i32No)
        {
            BMB2ProgIOCommon.EventMessage += new BMB2ProgIOCommon.MessageEventDelegate(ThrowEventMessage_BMB2ProgIOSend);
            if (!new BMB2ProgIOCommon().WriteProgNumber(strCOMPort, btSlaveAddress, i32No, false))
            {
                ushort ui16Result;
                if (!new BMB2ProgIOCommon().CommandSetAndWaitForExecutionDone(strCOMPort, btSlaveAddress, i32No, Convert.ToUInt32(BMB2ProgIO.enControlWordValues.ProgDelete), out ui16Result))
                {
                    // Removing with a new delegate works because delegates compare equal by target
                    // and method. Leaving the handler attached would add another subscription on
                    // each call, so later messages would be forwarded more than once.
                    BMB2ProgIOCommon.EventMessage -= new BMB2ProgIOCommon.MessageEventDelegate(ThrowEventMessage_BMB2ProgIOSend);
                    return false;
                }
                if (ui16Result != 0) ThrowEventMessage_BMB2ProgIOSend(new BMB2ProgIOGet().ProgramEmpty(0, i32No));
            }
            BMB2ProgIOCommon.EventMessage -= new BMB2ProgIOCommon.MessageEventDelegate(ThrowEventMessage_BMB2ProgIOSend);
            return true;
        }

        /// <summary>
        /// The result of DeleteProgram is ignored; the returned value reflects only the send.
        /// </summary>
        public bool SendProgram(string strCOMPort, byte btSlaveAddress, int i32No, BMB2ProgIO.stMB2Prog stMB2Prog2Send)
        {
            bool blResult = false;
            DeleteProgram(strCOMPort, btSlaveAddress, i32No);
            BMB2ProgIOSend.EventMessage += new BMB2ProgIOSend.MessageEventDelegate(ThrowEventMessage_BMB2ProgIOSend);
            blResult = new BMB2ProgIOSend().SendProgram(strCOMPort, btSlaveAddress, i32No, stMB2Prog2Send);
            BMB2ProgIOSend.EventMessage -= new BMB2ProgIOSend.MessageEventDelegate(ThrowEventMessage_BMB2ProgIOSend);
            return blResult;
        }

        /// <summary>
        /// stMB2ProgInfo is whatever BMB2ProgIOGet.GetProgram assigns, also when the result is
        /// false.
        /// </summary>
        public bool GetProgram(string strCOMPort, byte btSlaveAddress, int i32No, out BMB2ProgIO.stMB2Prog stMB2ProgInfo, int i32ParameterCount)
        {
            bool blResult = false;
            BMB2ProgIOGet.EventMessage += new BMB2ProgIOGet.MessageEventDelegate(ThrowEventMessage_BMB2ProgIOGet);
            blResult = new BMB2ProgIOGet().GetProgram(strCOMPort, btSlaveAddress, i32No, out stMB2ProgInfo, i32ParameterCount);
            BMB2ProgIOGet.EventMessage -= new BMB2ProgIOGet.MessageEventDelegate(ThrowEventMessage_BMB2ProgIOGet);
            return blResult;
        }

        public enum enProgType
        {
            Time=0,
            Week=1
        }
        /// <summary>
        /// As a struct holding array references, a copy shares its arrays with the original, so
        /// changing an element through a copy changes both.
        /// </summary>
        public struct stMB2ProgSection
        {
            public float[] flSetPoint;
            public float[] flTolMin;
            public float[] flTolMax;
            public System.DateTime dt32SectionTime;
            public Boolean[] blTracks;
            public byte ui8RepeatCycles;
            public byte ui8TargetSection;
            public uint ui32WeekDay;//If JumpMode = 1 or 2, Wenn Repeat Cycles > 0, will springen nur auf die 2. Section(XXXX 0010)
            public uint ui32Jump;
            public string[] strMODBusAddressWriteSP;
        }
        public struct stMB2Prog
        {
            public int i32ProgNo;
            /// <summary>
            /// Holds any boxed enum value, such as an enProgType member; its type is not checked
            /// here.
            /// </summary>
            public System.Enum enTypeOfProg;
            /// <summary>
            /// send= ui16ProgStepsCountSend,get= ui16ProgStepsCountGet
            /// </summary>
            public ushort ui16ProgStepsCountGet;
            public Boolean blJump;
            public BMB2ProgIO.stMB2ProgSection[] stSection;
            public String strProgName;
            public string strInfoText;
            public string strError;
            public Boolean blError;
        }
        /// <summary>
        /// Its underlying type is uint; DeleteProgram passes ProgDelete as a control word through
        /// Convert.ToUInt32.
        /// </summary>
        public enum enControlWordValues : uint
        {
            none                                    = 0x0000,
            ProgStartRead                           = 0x000B,
            ProgStartWrite                           = 0x000C,
            ProgDelete                              = 0x0006,
            CommandSet                              =0x0080
        }
    }
}

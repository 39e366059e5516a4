/*
 * Runs the program read/write handshake with a controller over Modbus. WriteProgNumber writes the
 * program number. CommandSetAndWaitForExecutionDone sets the command bit in the control word,
 * checks the error-code register through ReadErrorCode, and then polls the control word until it
 * reads back the expected value. Every bool method returns true on failure and false on success.
 * Progress and error texts go to the static EventMessage, which all instances share.
 */
using System;
using System.Threading;

using Binder.CommonStaticConstant;
using Binder.Converter;
using Binder.MODBus;
using Binder.Converter.Bytes;
using Binder.LogFile;
using Binder.ValueTypes;

using Binder.DORRIRIO.MODBusAddress;

namespace Binder.DORRIRIO.ProgIO.Common
{
    public class BMB2ProgIOCommon
    {
        public delegate void MessageEventDelegate(string strMessage);

        /// <summary>
        /// On Error Show Window with Message
        /// </summary>
        public static event MessageEventDelegate EventMessage;

        public enum enProgType : int
        {
            Time = 0,
            Week,
            TimeSingleFile
        }
        /// <summary>
        /// Shared Modbus instance used for some of the calls; other calls create a fresh BModBus.
        /// </summary>
        BMODBus cMODBus = new BMODBus();


        /// <summary>
        /// Read/Write Program
        /// </summary>
        /// <param name="strCOMPort"></param>
        /// <param name="btSlaveAddress"></param>
        /// <param name="i32No"></param>
        /// <param name="blRead">false:Write</param>
        public bool WriteProgNumber(string strCOMPort, byte btSlaveAddress, int i32No,bool blRead)
        {
            // Messages show the program number 1-based, so i32No 0 is reported as "Program 1".
            if (blRead)
                ThrowEventMessage("Prepare Reading Program " + (i32No+1).ToString ());
            else
                ThrowEventMessage("Prepare Writing Program " + (i32No+1).ToString());
            int i32MODBusAddress = new BMB2MODBusAddress().GetAddress(BMB2MODBusAddress.enMODBusAddress.ProgramNo);

            // The number is sent as decimal text and written as an unsigned 16-bit word.
            BMODBus.stMODBus Answer = new BMODBus().WriteValue(strCOMPort, btSlaveAddress, i32MODBusAddress, ValueTypes.BValueTypes.enValueType.TypeWordUInt16, i32No.ToString());
            BMODBus.stMODBus AnswerRead = cMODBus.ReadValue(strCOMPort, btSlaveAddress, i32MODBusAddress, ValueTypes.BValueTypes.enValueType.TypeWordUInt16);
            // Only the write answer's error message decides the result; a non-empty message means
            // failure (true).
            if (string.IsNullOrEmpty(Answer.strErrorMessage) == false)
            {
                ThrowEventMessage(Answer.strErrorMessage);
                return true;
            }
            return false;
        }
        public bool CommandSetAndWaitForExecutionDone(string strCOMPort, byte btSlaveAddress, int i32No,UInt32 ui32ControlValue,out UInt16 ui16ErrorCode)
        { 
            ThrowEventMessage("Sending Command ");
            int i32MODBusAddress = new BMB2MODBusAddress().GetAddress(BMB2MODBusAddress.enMODBusAddress.ControlWord);
            // ORs in the CommandSet bit, so the control bits the caller passes are kept.
            ui32ControlValue |= Convert.ToUInt32(BMB2ProgIO.enControlWordValues.CommandSet);
            BMODBus.stMODBus Answer = cMODBus.WriteValue(strCOMPort, btSlaveAddress, i32MODBusAddress, ValueTypes.BValueTypes.enValueType.TypeUInt32LowHigh, ui32ControlValue.ToString());
            // Assigned before the check so the out parameter always has a value, 0 meaning no
            // error.
            ui16ErrorCode = 0;
            // The control-word address is passed only so it appears in the error log entry.
            if (ReadErrorCode(strCOMPort, btSlaveAddress, i32MODBusAddress, out ui16ErrorCode))
            {
                if(ui16ErrorCode!=0)
                    return true;
            }
            bool blWaitForEndOfExecution = false;
            // At most 50 polls, each followed by a sleep of i32WaitForProgramPerCheckInMilliSec,
            // so the total wait scales with that constant.
            for (int i = 0; i < 50; i++)//50*10ms=5s
            {
                BMODBus.stMODBus AnswerRead = cMODBus.ReadValue(strCOMPort, btSlaveAddress, i32MODBusAddress, ValueTypes.BValueTypes.enValueType.TypeUInt32LowHigh);
                // Unreadable answers become UInt32.MaxValue, which can never equal a value masked
                // with 0x7F, so a failed read counts as "not ready".
                UInt32 ui32ControlRead = BConverter.ConvertString2UInt32(AnswerRead.strValue, UInt32.MaxValue);
                // Only the low 7 bits of the written value are expected back, e.g. a written 0x85
                // must read back as 0x05.
                if (ui32ControlRead == (ui32ControlValue & 0x7F))//High Bit kann ignoriert werden, da nur von "Remote Set" kommend. Das geht über share nur über Via GPRS in Zukunft.
                {
                    blWaitForEndOfExecution = true;
                    break;
                }
                else
                {
                    ThrowEventMessage("Waiting for controller to be ready to read/write Program " + i);
                    Thread.Sleep(BMB2ProgIO.i32WaitForProgramPerCheckInMilliSec);
                }
            }
            // A timeout after all polls is reported and returned as failure (true).
            if (blWaitForEndOfExecution == false)
            {
                ThrowEventMessage("Reading Program " + i32No.ToString() + " failed. Controller not ready to read/write Program.");
                return true;
            }
            else
                return false;
        }
        public bool ReadErrorCode(string strCOMPort, byte btSlaveAddress, int i32MODBusAddress, out UInt16 ui16ErrorCode)
        {
            ui16ErrorCode = 0;
            int i32MODBusAddressErrorCode = new BMB2MODBusAddress().GetAddress(BMB2MODBusAddress.enMODBusAddress.Errorcode);
            BMODBus.stMODBus AnswerRead = new BMODBus().ReadValue(strCOMPort, btSlaveAddress, i32MODBusAddressErrorCode, ValueTypes.BValueTypes.enValueType.TypeWordUInt16);
            // The 0 already in ui16ErrorCode is passed as the fallback for an unparsable answer.
            ui16ErrorCode = BConverter.ConvertString2UInt16(AnswerRead.strValue, ui16ErrorCode);
            if (ui16ErrorCode != 0)
            {
                // Convert.ToUInt16 throws for addresses below 0 or above 65535, so only 16-bit
                // addresses can be logged here.
                new BLogFile().LogEventsDirect2File("COM Port = " + strCOMPort + " , Slave Address = " + BConverter.Convert2String(btSlaveAddress) + ".  MODBus Address = " + BConverter.ConvertUInt32ToHexString(Convert.ToUInt16(i32MODBusAddress)) + "MODBus Error Code = " + BConverter.ConvertUInt32ToHexString(ui16ErrorCode));
                return true;
            }
            return false;
        }
        /// <summary>
        /// Null or empty messages are dropped before the event is raised.
        /// </summary>
        private void ThrowEventMessage(string strMessage)
        {
            if (string.IsNullOrEmpty(strMessage))
                return;
            if (EventMessage != null)
                EventMessage(strMessage);
        }
    }
}

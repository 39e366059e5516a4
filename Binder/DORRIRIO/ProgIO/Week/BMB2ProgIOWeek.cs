/*
 * Deletes, sends and reads week programs on a controller reached by COM port and MODBus slave
 * address, handing the transfer to BMB2ProgIO. While each call runs, BMB2ProgIO's static message
 * event is relayed to this class's own static EventMessage. Send and read first require the
 * device's config ini path to be set and to report at least one parameter. After a successful
 * read, each section is given its setpoint write address from that ini. Failure or a skipped call
 * returns true and success returns false; the static helpers build fresh program lines and track
 * arrays for new steps.
 */
using System;
using System.Linq;
using Binder.DORRIRIO.ReadConfig.FileIO;
using Binder.DORRIRIO.Week;
using Binder.MODBus.Info;
using Binder.Converter;
using Binder.XML.Option;

namespace Binder.DORRIRIO.ProgIO.Week
{
    public class BMB2ProgIOWeek
    {
        public const int i32ProgsMax = 5;
        public const int i32ProgsStepsMax = 100;

        #region Event
        /// <summary>
        /// Event for the Sender of Message
        /// </summary>
        /// <param name="strMessage">Message</param>
        public delegate void MessageEventDelegate(string strMessage);

        /// <summary>
        /// Send string.Message - EventArgs
        /// </summary>
        public static event MessageEventDelegate EventMessage;

        /// <summary>
        /// Throw Message
        /// </summary>
        /// <param name="strMessage">Message</param>
        private void ThrowEventMessage(string strMessage)
        {
            // The null check lets the relay do nothing, instead of throwing, when no one is
            // subscribed.
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        #endregion Event

        #region 180918
        #region ProgWeek
        public bool ProgramDeleteWeek(BMB2.stDORRIRIO stMB2Device, int i32No)
        {
            bool blReturn = false;

            #region InfoCenterString
            if (String.IsNullOrEmpty(stMB2Device.strCOMPort))
                return true;
            #endregion InfoCenterString

            // The handler is subscribed just before the call and removed right after it, so
            // messages raised during the delete reach this class's listeners and the static event
            // does not keep this instance referenced afterwards. Removal works because a new
            // delegate for the same method and instance compares equal.
            BMB2ProgIO.EventMessage += new BMB2ProgIO.MessageEventDelegate(ThrowEventMessage);
            blReturn = new BMB2ProgIO().DeleteProgram(
                    stMB2Device.strCOMPort
                    , stMB2Device.btMODBusSlaveAddress
                    , i32No);
            BMB2ProgIO.EventMessage -= new BMB2ProgIO.MessageEventDelegate(ThrowEventMessage);

            return blReturn;
        }

        /// <summary>
        /// Send ProgIO to APTCOM3 Cotroller
        /// </summary>
        /// <param name="stMB2Device">MB2Device</param>
        /// <param name="i32No">Program Number</param>
        /// <param name="stMB2Prog2Send">Program Info</param>
        public bool ProgramSendWeek(BMB2.stDORRIRIO stMB2Device, int i32No, BMB2ProgIO.stMB2Prog stMB2Prog2Send)
        {
            return ProgramSendWeek(
                    stMB2Device.strCOMPort
                    , stMB2Device.btMODBusSlaveAddress
                    , i32No
                    , stMB2Prog2Send
                    , stMB2Device.strPathConfigIni);
        }

        /// <summary>
        /// Send ProgIO to APTCOM3 Cotroller
        /// </summary>
        /// <param name="strCOMPort">COM-Port</param>
        /// <param name="btSlaveAddress">MODBus-SalveAdresse</param>
        /// <param name="i32No">Program Number</param>
        /// <param name="stMB2Prog2Send">Program Info</param>
        private bool ProgramSendWeek(string strCOMPort, byte btSlaveAddress, int i32No, BMB2ProgIO.stMB2Prog stMB2Prog2Send, string strPathConfigIni)
        {
            bool blReturn = false;

            #region ConfigIni from Controller
            // The ini must be set and must report a positive parameter count before anything is
            // sent. The count itself is not passed on to SendProgram.
            if (String.IsNullOrEmpty(strPathConfigIni))
                return true;

            int i32ParCnt = new BMB2ReadConfigFileIO().GetParameterCountFromIni(strPathConfigIni);
            if (!(i32ParCnt > 0))
                return true;
            #endregion ConfigIni from Controller

            BMB2ProgIO.EventMessage += new BMB2ProgIO.MessageEventDelegate(ThrowEventMessage);
            blReturn = new BMB2ProgIO().SendProgram
                            (strCOMPort
                            , btSlaveAddress
                            , i32No
                            , stMB2Prog2Send
                            );
            BMB2ProgIO.EventMessage -= new BMB2ProgIO.MessageEventDelegate(ThrowEventMessage);

            return blReturn;
        }

        /// <summary>
        /// Get ProgIO from APTCOM3 Cotroller
        /// </summary>
        /// <param name="stMB2Device">MB2Device</param>
        /// <param name="i32No">Program Number</param>
        /// <param name="stMB2ProgInfoGet">Return Program Info</param>
        public bool ProgramGetWeek(BMB2.stDORRIRIO stMB2Device, int i32No, out BMB2ProgIO.stMB2Prog stMB2ProgInfoGet)
        {
            return ProgramGetWeek(
                    stMB2Device.strCOMPort
                    , stMB2Device.btMODBusSlaveAddress
                    , i32No
                    , out stMB2ProgInfoGet
                    , stMB2Device.strPathConfigIni);
        }

        /// <summary>
        /// Get ProgIO from APTCOM3 Cotroller
        /// </summary>
        /// <param name="strCOMPort">COM-Port</param>
        /// <param name="btSlaveAddress">MODBus-SalveAdresse</param>
        /// <param name="i32No">Program Number</param>
        /// <param name="stMB2ProgInfoGet">Return Program Info</param>
        private bool ProgramGetWeek(string strCOMPort, byte btSlaveAddress, int i32No, out BMB2ProgIO.stMB2Prog stMB2ProgInfoGet, string strPathConfigIni)
        {
            bool blReturn = false;
            // Assigned first so that the out parameter holds an empty program on every early
            // return.
            stMB2ProgInfoGet = new BMB2ProgIO.stMB2Prog();

            #region ConfigIni from Controller
            if (String.IsNullOrEmpty(strPathConfigIni))
                return true;

            int i32ParCnt = new BMB2ReadConfigFileIO().GetParameterCountFromIni(strPathConfigIni);
            if (!(i32ParCnt > 0))
                return true;
            #endregion ConfigIni from Controller

            BMB2ProgIO.EventMessage += new BMB2ProgIO.MessageEventDelegate(ThrowEventMessage);
            // Unlike the send path, the parameter count read from the ini is handed to GetProgram
            // here.
            blReturn = new BMB2ProgIO().GetProgram(
                    strCOMPort
                    , btSlaveAddress
                    , i32No
                    , out stMB2ProgInfoGet
                    , i32ParCnt);
            BMB2ProgIO.EventMessage -= new BMB2ProgIO.MessageEventDelegate(ThrowEventMessage);

            // A failed read returns at once, leaving the sections without setpoint addresses.
            if (blReturn)
                return true;

            #region Read SetpointAdress from Ini
            // Each section gets the result of the same ini lookup with the same arguments. The
            // flag is true for program numbers 25 and above.
            for(int i = 0; i < stMB2ProgInfoGet.stSection.Length; i++)
                #region Day >= Daily, Set Program-Bit in ReadSP
                stMB2ProgInfoGet.stSection[i].strMODBusAddressWriteSP = new BMB2ReadConfigFileIO().GetMODBusAddressWriteSPFromIni(strPathConfigIni, (i32No >= 25), i32ParCnt);
                #endregion Day >= Daily, Set Program-Bit in ReadSP
            #endregion Read SetpointAdress from Ini

            return blReturn;
        }
        #endregion ProgWeek        
        #endregion 180918

        /// <summary>
        /// Builds one new program line per MODBus address entry, or returns null for a null or
        /// empty input. Each line starts from BMB2Week.stProgramWeekLineNew and takes the entry's
        /// default value as its text.
        /// </summary>
        public static BMB2Week.stProgramWeekLine[] GetProgramStepNewLine(BMODBusInfo.stMODBusAddressInfo[] stMODInfo, BMODBusInfo.stMODBusAddressInfo stMODInfoTracks)
        {
            if (stMODInfo == null)
                return null;

            if (!(stMODInfo.Length > 0))
                return null;

            BMB2Week.stProgramWeekLine[] stArray = new BMB2Week.stProgramWeekLine[stMODInfo.Length];

            for(int i = 0; i < stArray.Length; i++)
            {
                stArray[i] = BMB2Week.stProgramWeekLineNew;
                #region Handling Units
                if (Equals(stMODInfo[i].enValueTyp, ValueTypes.BValueTypes.enValueType.TypeFloat32))
                {
                    #region Create String show View and write File
                    // Float defaults are parsed and re-rendered at the float-precision option,
                    // with the zero formatted at that precision passed as Convert2String's second
                    // argument. The option is read again for every float entry.
                    float f32Default = BConverter.ConvertString<float>(stMODInfo[i].strValueDefault, 0);
                    int i32Precision = new BXMLOption().GetValue<int>(BXMLOption.enValue.i32FloatPrecision);
                    string strCheckDefault = BConverter.Convert2String(0f, "0.00", i32Precision);
                    stArray[i].strValue = BConverter.Convert2String(f32Default, strCheckDefault, i32Precision);
                    #endregion Create String show View and write File
                }
                else
                    stArray[i].strValue = stMODInfo[i].strValueDefault;
                #endregion Handling Units

                #region CreateTracks
                // The tracks condition depends only on stMODInfoTracks and i == 0, so at most the
                // first line gets a fresh track array. The other lines keep whatever
                // stProgramWeekLineNew holds.
                if (i == 0//Wenn Eine MenuOption und
                    &&
                    stMODInfoTracks.i32MODBusAddressReadSP > 0)//im MenuConfig ein Tracks Para
                    stArray[i].blTracks = GetTrackArrayNew;
                #endregion CreateTracks
            }

            return stArray;
        }

        /// <summary>
        /// Returns a new array on every get, with one false entry per BMB2Week.enTrackNo member, so
        /// callers never share an array. The loop only restates the false that new bool[] already
        /// gives.
        /// </summary>
        public static bool[] GetTrackArrayNew
        {
            get
            {
                bool[] blArray = new bool[Enum.GetValues(typeof(BMB2Week.enTrackNo)).Length];
                for(int i = 0; i < blArray.Length; i++)
                    blArray[i] = false;

                return blArray;
            }
        }

        #region Enumerator
        /// <summary>
        /// Sunday is 0 here, and the day groups are numbered 7 to 10.
        /// </summary>
        public enum enWeekDay : uint
        {
            Sunday = 0
            , Monday
            , Tuesday
            , Wednesday
            , Thursday
            , Friday
            , Saturday
            , Mon_Fri
            , Sat_Sun
            , Mon_Sat
            , Daily//Normalweek
        };

        /// <summary>
        /// Same names as enWeekDay in another order, with Daily first. Sunday is 0 there but 7
        /// here, so converting between the two must go by name, not by number.
        /// </summary>
        public enum enWeekDaySort:uint
        {
            Daily = 0
            , Monday
            , Tuesday
            , Wednesday
            , Thursday
            , Friday
            , Saturday
            , Sunday
            , Mon_Fri
            , Sat_Sun
            , Mon_Sat
        };
        #endregion Enumerator
    }
}

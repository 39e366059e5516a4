using System;
using Binder.Exceptions;
using Binder.DORRIRIO.ProgIO;
using Binder.DORRIRIO.ProgIO.OpenForm;
using Binder.fDORRIRIO.DeviceSelect;
using Binder.fDORRIRIO.ProgNoAsk;
using Binder.DORRIRIO.ReadConfig.OpenForm;
using Binder.LogFile;


namespace Binder.DORRIRIO
{
    ///<summary>
    ///\brief Serial Communication Chamber / device no DLL.
    ///</summary>
    public class BMB2
    {
        #region Activ Variables

        public const string strPathSubConfig = "Config";
        private string strIPNull            = "0.0.0.0";                ///< no IP noch Port selected
        #endregion

        #region Constant Value

        public const string strNotUsed           = "not used";         ///< Not used lbText Box 
        public const int i32TracksCount           = 3;                  ///< no Tracks in Controller
        public const int i32MainBoardSWMainVersionNo = 337;
        #endregion

        #region Constant Text

        public const string Comtype     = "DORRIRIO TCP/IP";         //of the DLL
        public const string Controllertype = "DORRIRIO";                 //of the DLL
        public const string strFindStringMAC = "MAC:";
        public const string strFindStringPort = "Port:";
        public const string strNewMB2Selected = "New chamber selected"; ///< external / DORRIRIO event

        #endregion

        #region Event handler


        /// <summary>
        /// Event delegate message string
        /// </summary>
        /// <param name="strMessage">Message</param>
        public delegate void MessageEventDelegate(string strMessage);

        /// <summary>
        /// Message event
        /// </summary>
        public static event MessageEventDelegate EventMessage;

        /// <summary>
        /// Throw message event
        /// </summary>
        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        #endregion

        #region General Devic Structure
        public struct stDORRIRIO
        {
            public string strCOMPort;               ///< "COMX"
            public string strIP;                    ///< 
            public byte   btMODBusSlaveAddress;     ///< device no, 
            public string strPathConfigIni;         ///< With .ini of device
            public string strError;                 ///
            public string strChamberType;	        ///< "H" for Hygromat else Climatic 
            public bool blError;                    ///< true in Error case
            public bool blNewSelected;              ///< True when new chamber selected
        }

        public stDORRIRIO stMB2Init()
        {
            stDORRIRIO   stMB2Device;

            stMB2Device = new stDORRIRIO();

            stMB2Device.strIP               = strIPNull;
            stMB2Device.btMODBusSlaveAddress = 1;               /// \brief MODBUS own address

            stMB2Device.blError = false;
            stMB2Device.strError = null;

            return stMB2Device;

        }
        #endregion
        #region MODBus Value List .ini Key
        public enum enIniSection : int {
                Common = 0, 
                Recording, 
                WeekProgram,
                TimeProgram,
                Value };
        public enum enIniKeyCommon : int {
                DeviceType         = 0,
                ControllerType     = 1,
                ChamberType        = 2,
        };
        public enum enIniKeyProg : int {
                Enable = 0,
                AV,
                Track16bBit,
                ProgsMax,
                ProgStepsMax,
                RampStepPerProgStep
        };
        public enum enIniKeyValue : int {
                ValueName = 0,
                MODBusReadPV ,
                MODBusReadSP ,
                MODBusWriteSP,
                ValueType,
                LimitLow,
                LimitHigh,
                ValueDefault,
                ValueStep,
                UnitType,
                ValueTextEN};
        #endregion

        #region Constructors


        /// <summary>
        /// Costructor Main
        /// </summary>
        public BMB2()
        {
        }

        #endregion
        #region Prog list Sort regarding motorola 16 bit implementation 

        /// <summary>
        /// Sort a programme list for recording if MSB and LSB are avialble for checking only
        /// </summary>
        /// <param name="List">Prog. list as string array</param>
        /// <returns></returns>
        public Boolean ProgListSort(string[][][] List)
        {
            return false;
        }
        #endregion
        #region Device Dialog Function

        public stDORRIRIO SelectedDeviceDialogStart()
        {
            stDORRIRIO   stMB2Device = new BMB2().stMB2Init();

            stMB2Device.blError = SelectedDeviceDialogOpen(ref stMB2Device);
            stMB2Device.blError = stMB2Device.blError || (stMB2Device.strIP == null);
            stMB2Device.blError = stMB2Device.blError || (!string.IsNullOrEmpty(stMB2Device.strError));

            return stMB2Device;
        }

        /// <summary>
        /// Read the device configuration .ini file via its form
        /// </summary>
        /// <param name="stMB2Device">Chamber device info</param>
        /// <returns></returns>
        public Boolean ReadMODBusReadOutIniFile(ref stDORRIRIO stMB2Device)
        {
            BMB2ReadConfigOpenForm  BMB2ReadConfigOpenForm;

            BMB2ReadConfigOpenForm = new BMB2ReadConfigOpenForm();

            if (BMB2ReadConfigOpenForm.ReadAPTCOM3iniFileWindowCall(ref stMB2Device))
                return true;
            return false;
        }

        #endregion

        #region 64 kB Program IO functions
        /// <summary>
        /// Set stMB2Device & IniFile Configurations
        /// </summary>
        /// <param name="stMB2Device">Setup device info</param>
        /// <param name="blWeekProg">True Week adr false time prog</param>
        /// <param name="stMB2ProgIORead">Prog. Info</param>
        /// <returns>true in error case</returns>
        public bool ProgGet(stDORRIRIO stMB2Device, bool blWeekProg, out BMB2ProgIO.stMB2Prog stMB2ProgIORead)
        {
            int i32ProgNo;

            stMB2ProgIORead = new BMB2ProgIO.stMB2Prog();

            i32ProgNo = AskProgNo(blWeekProg, stMB2ProgIORead.i32ProgNo);

            if (i32ProgNo < 0)
                return true;

            stMB2Device.blError = stMB2Device.blError || new BMB2ProgIOOpenForm().ProgGetOpenForm(stMB2Device, i32ProgNo, out stMB2ProgIORead);

            return stMB2Device.blError;
        }
        /// <summary>
        /// Set stMB2Device & IniFile Configurations, Motorola => Read0x 80, 0.., 0xFF
        /// </summary>
        /// <param name="stMB2Device">Setup device info</param>
        /// <param name="blWeekProg">True Week adr false time prog</param>
        /// <param name="stMB2ProgIOSend">Prog. Info</param>
        /// <param name="i32ProgNo">User selections</param>
        /// <returns>true in error case</returns>
        public bool ProgSend(stDORRIRIO stMB2Device, bool blWeekProg, BMB2ProgIO.stMB2Prog stMB2ProgIOSend, int i32ProgNo)
        {
            i32ProgNo = AskProgNo(blWeekProg, i32ProgNo);
            if (i32ProgNo < 0)
                return true;

            BMB2ProgIOOpenForm BMB2ProgIOOpenForm = new BMB2ProgIOOpenForm();

            BMB2ProgIOOpenForm.SetstMB2ProgInfo = stMB2ProgIOSend;
            stMB2Device.blError = stMB2Device.blError || BMB2ProgIOOpenForm.ProgSendOpenForm(stMB2Device, i32ProgNo, stMB2ProgIOSend);

            return stMB2Device.blError;
        }
        /// <summary>
        /// Set stMB2Device & IniFile Configurations, Motorola => Read0x 80, 0.., 0xFF
        /// </summary>
        /// <param name="stMB2Device">Setup device info</param>
        /// <param name="blWeekProg">True Week adr false time prog</param>
        /// <param name="i32ProgNo">User selections</param>
        /// <returns>true in error case</returns>
        public bool ProgDelete(stDORRIRIO stMB2Device, bool blWeekProg, int i32ProgNo)
        {
            i32ProgNo = AskProgNo(blWeekProg, i32ProgNo);
            if (i32ProgNo < 0)
                return true;

            BMB2ProgIOOpenForm BMB2ProgIOOpenForm = new BMB2ProgIOOpenForm();

            stMB2Device.blError = stMB2Device.blError || BMB2ProgIOOpenForm.ProgDeleteOpenForm(stMB2Device, i32ProgNo);

            return stMB2Device.blError;
        }
        /// <summary>
        /// Ask user, which prog
        /// </summary>
        /// <param name="blWeekProg">True Week adr false time prog</param>
        /// <param name="i32ProgNoOld">Prog no before</param>
         /// <returns>new prog no or -1</returns>
        public int AskProgNo(bool blWeekProg, int i32ProgNoOld)
        {
            BfMB2ProgNoAsk  BfMB2ProgNoAsk;     //Form Prog No set 

            BfMB2ProgNoAsk = new BfMB2ProgNoAsk();

            BfMB2ProgNoAsk.SetWeekProg = blWeekProg;
            BfMB2ProgNoAsk.ShowDialog();

            if (BfMB2ProgNoAsk.GetOK == false)
                return -1;

            return BfMB2ProgNoAsk.GetProgNo;
        }
        #endregion
        #region Errpr Handler/Mesage of the DLL

        //Device Dialog on DORRIRIO top: .ini errors checked not!
        /// <summary>
        /// Open TCP/IP Setup Box
        /// </summary>
        /// <param name="stMB2Device">Chamber device info</param>
        /// <returns>true in error case</returns>
        private bool SelectedDeviceDialogOpen(ref  stDORRIRIO stMB2Device)
        {
            BfMB2DeviceSelect BfMB2DeviceSelect;

            BfMB2DeviceSelect = new BfMB2DeviceSelect();

            BfMB2DeviceSelect.SetIPBevor = stMB2Device.strIP;
            BfMB2DeviceSelect.ShowDialog();

            stMB2Device.blNewSelected = BfMB2DeviceSelect.GetOK;
            if (BfMB2DeviceSelect.GetOK == false)   // Cancel hit!
                return false;

            stMB2Device.strIP               = BfMB2DeviceSelect.GetIPOnly;
            stMB2Device.strCOMPort          = BfMB2DeviceSelect.GetSelectedDevice;
            stMB2Device.btMODBusSlaveAddress = BfMB2DeviceSelect.GetMODBusSlaveAddress;

            ThrowEventMessage(strNewMB2Selected);

            return false;
        }
        #endregion
    }

}

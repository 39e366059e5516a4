/*
 * Reads the controller's configuration text over MODBus and stores it as a config file, either
 * through a modal info form or on a background thread. ReadAPTCOM3ConfigStartThread subscribes to
 * the static message events of BMODBus and BThreadings and then starts the thread. The thread
 * reads the register range block by block, unsubscribes, writes the file and finally sets the done
 * flag. Callers poll GetDone and then read GetPathConfig.
 */
using System;
using System.Threading;
using Binder.LogFile;
using Binder.fDORRIRIO.ModBusInfoForm;
using Binder.StringFunctions;
using Binder.Threadings;
using Binder.MODBus;
using Binder.MODBus.Info;
using Binder.ValueTypes;
using Binder.Converter;
using Binder.List;
using Binder.DORRIRIO.ReadConfig.FileIO;
using Binder.XML.Option;

namespace Binder.DORRIRIO.ReadConfig.OpenForm
{
    public class BMB2ReadConfigOpenForm
    {
        #region Event
        public delegate void MessageEventDelegate(string strMessage);
        public static event MessageEventDelegate EventMessage;
        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        /// <summary>
        /// Relays BMODBus messages, and the next method relays BThreadings messages, to this
        /// class's event. Each is added to and removed from its own source event.
        /// </summary>
        private void ThrowEventMessage_BMODBus(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        private void ThrowEventMessage_BThreadings(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        #endregion Event

        private Thread tMB2ReadConfig = null;
        private bool blDone = false;
        public bool GetDone { get { return blDone; } }
        private string strPathConfig = null;
        public string GetPathConfig { get { return strPathConfig; } }

        /// <summary>
        /// Inclusive register range of the config text: 0x1400 registers, which at two bytes each
        /// matches i32ReadBytesMax.
        /// </summary>
        readonly private ushort[] ui16MODBusAddressAPTCOMConfigRange = { 0x5000, 0x63FF };//20480dec, 25599dec
        private enum enMODBusAddressAPTCOMConfigRange
        {
            Start = 0
            , End
        };
        /// <summary>
        /// Number of registers fetched per request, not a byte offset; each request asks for twice
        /// this many bytes.
        /// </summary>
        private const int i32ReadAddressOffset = 0x0050;//80
        private const int i32ReadBytesMax = 0x2800;//10240

        /// <summary>
        /// Returns true when the dialog is not confirmed. In that case blNewSelected still records
        /// the result, but the rest of the device struct is left as it was passed. On confirmation
        /// the whole struct is replaced by the form's copy and false is returned.
        /// </summary>
        public bool ReadAPTCOM3iniFileWindowCall(ref BMB2.stDORRIRIO stMB2Device)
        {
            BfMB2ModBusInfoForm FormMB2ModBusInfo;
            FormMB2ModBusInfo = new BfMB2ModBusInfoForm();
            FormMB2ModBusInfo.SetFunction = BfMB2ModBusInfoForm.enMB2Function.GetAptComIni;
            FormMB2ModBusInfo.SetstMB2Device = stMB2Device;
            FormMB2ModBusInfo.ShowDialog();

            #region Exit
            stMB2Device.blNewSelected = FormMB2ModBusInfo.GetOK;

            if (!FormMB2ModBusInfo.GetOK)
                return true;
            #endregion Exit

            stMB2Device = FormMB2ModBusInfo.GetstMB2Device;

            return false;
        }

        public bool ReadAPTCOM3ConfigStartThread(BMB2.stDORRIRIO st)
        {
            try
            {
                // static events: bound only while reading, else each reader ever made stays alive and relays every message
                BMODBus.EventMessage += new BMODBus.MessageEventDelegate(ThrowEventMessage_BMODBus);
                BThreadings.EventMessage += new BThreadings.MessageEventDelegate(ThrowEventMessage_BThreadings);

                #region Wenn noch ein Ini lesder, diesen löschen
                // Only one reader thread is kept: a thread still held in the field is killed
                // through BThreadings before the field is reused.
                if (tMB2ReadConfig != null)
                    BThreadings.Kill(ref tMB2ReadConfig);
                #endregion Wenn noch ein Ini lesder, diesen löschen

                //thread start prozedur mit parameter bb (BMB2.stDORRIRIO)
                tMB2ReadConfig = new Thread(ReadAPTCOM3ConfigAndSaveToFileThread);
                tMB2ReadConfig.Start(st);
            }
            catch(Exception x)
            {
                ThrowEventMessage("Creating Read Config Thread Failed");
                new BLogFile().LogEvents(x);
                return true;
            }

            return false;
        }

        #region Ini einlsesn in Thread
        private void ReadAPTCOM3ConfigAndSaveToFileThread(object ob)
        {
            BMB2.stDORRIRIO stMB2Device = (BMB2.stDORRIRIO)ob;

            #region Read Config APTCOM from Controller
            string strRead = ReadAPTCOM3Config(stMB2Device.strCOMPort, stMB2Device.btMODBusSlaveAddress);
            // Unsubscribed as soon as the read ends, whether or not it returned text, so the
            // relays live only for one read.
            BMODBus.EventMessage -= new BMODBus.MessageEventDelegate(ThrowEventMessage_BMODBus);
            BThreadings.EventMessage -= new BThreadings.MessageEventDelegate(ThrowEventMessage_BThreadings);
            
            if (String.IsNullOrEmpty(strRead))
            {
                blDone = true;//Fenster schliessen, ohne Config-Datei
                return;
            }

            strRead = strRead.Trim();//letzet Space entfernen
            #endregion Read Config APTCOM from Controller

            #region Write file
            // strPathConfig is set only here, so an empty read keeps the value from an earlier
            // run.
            strPathConfig = new BMB2ReadConfigFileIO().WriteToConfigFile(strRead, stMB2Device.strCOMPort);
            #endregion Write file

            blDone = true;
        }

        private string ReadAPTCOM3Config(string strCOMPort, byte btMODBusSlaveAddress)
        {
            ThrowEventMessage("Start Reading Controller Config ...");
            System.Text.StringBuilder sbConfigData = new System.Text.StringBuilder(0x2BE8);
            ushort ui16MODBusAddress = ui16MODBusAddressAPTCOMConfigRange[(int)enMODBusAddressAPTCOMConfigRange.Start];
            BMODBus cMODBus = new BMODBus();

            int i32MODBusAddressOffset = i32ReadAddressOffset;            
            // Upper bound on requests: 10240 / (80 × 2) = 64 blocks, plus one spare pass.
            int i32MODBusReadDatenCountMax4Us = Convert.ToInt32(Math.Ceiling(i32ReadBytesMax / ((Decimal)i32MODBusAddressOffset * 2)));
            i32MODBusReadDatenCountMax4Us += 1;//Reserve für Stop Bit
            for (int i = 0; i < i32MODBusReadDatenCountMax4Us; i++)
            {
                //Check RangeEnd
                if (ui16MODBusAddress + i32ReadAddressOffset > ui16MODBusAddressAPTCOMConfigRange[(int)enMODBusAddressAPTCOMConfigRange.End])
                    i32MODBusAddressOffset = BConverter.ConvertInt32ToUInt16(ui16MODBusAddressAPTCOMConfigRange[(int)enMODBusAddressAPTCOMConfigRange.End] - ui16MODBusAddress + 1, 0);
                #region i32MODBusAddressOffset
                // The range-end check above shortens a block to the registers that are left. At
                // 0x63B0 that is 0x63FF − 0x63B0 + 1 = 80, and at 0x6400 it is 0, which ends the
                // loop on the spare pass.
                if (i32MODBusAddressOffset <= 0)
                    break;
                #endregion i32MODBusAddressOffset

                ThrowEventMessage("Reading Address : " + ui16MODBusAddress.ToString("X4"));
                #region MODBus_4xRead_2Register_String
                // Reads the block as a string of two bytes per register. An empty result ends the
                // loop without appending anything.
                string strStatus = cMODBus.ReadValue(
                                        strCOMPort,
                                        btMODBusSlaveAddress,
                                        ui16MODBusAddress,
                                        BValueTypes.enValueType.TypeString,
                                        BConverter.ConvertInt32ToUInt16(i32MODBusAddressOffset * 2, 0)).strValue;
                
                #region statusData
                if (!String.IsNullOrEmpty(strStatus))
                    sbConfigData = sbConfigData.Append(strStatus);
                else
                    break;
                #endregion statusData

                ThrowEventMessage("Done");
                #endregion MODBus_4xRead_2Register_String

                #region Letze Adresse gelesen
                // A block whose text, after ZeroClear, is shorter than the bytes requested is
                // taken as the end of the config. Its text has already been appended.
                if(BStringFunctions.ZeroClear(strStatus).Length < i32MODBusAddressOffset * 2)
                {
                    break;
                }
                #endregion Letze Adresse gelesen

                ui16MODBusAddress += BConverter.ConvertInt32ToUInt16(i32MODBusAddressOffset, 0);

                Thread.Sleep(1);
            }

            try
            {
                // ZeroClear runs again over the whole text. An exception here returns null, which
                // the thread treats like an empty read.
                string strDecoded = BStringFunctions.ZeroClear(sbConfigData.ToString());
                ThrowEventMessage("Reading Config Done");
                return strDecoded;
            }
            catch
            {
                ThrowEventMessage("Reading Config Failed");
                return null;
            }
        }
        #endregion Ini einlsesn in Thread
    }
}

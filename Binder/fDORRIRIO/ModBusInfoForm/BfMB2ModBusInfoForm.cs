/*
 * A progress window that runs one device operation in the background and closes itself when that
 * operation finishes. Before showing it, the caller sets the function, device and program number
 * through the Set properties, plus the program data when sending. Form_Shown then starts either a
 * configuration reader (BMB2ReadConfigOpenForm) or a program transfer (BMB2ProgIOThreads). A
 * Windows Forms timer ticks every 500 ms, advances the progress bar and polls the started object.
 * Once that object reports done, its results are copied into blOK, stMB2DeviceGlobal or
 * stMB2ProgInfoGlobal and the form closes, leaving the outcome in the Get properties. Status
 * messages from the static events of both worker classes are shown in lbStatus and written to the
 * log.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Binder.Enums;
using Binder.FileIO;
using Binder.fDORRIRIO.ModBusInfoForm;
using Binder.InvokeControlls;
using Binder.LogFile;
using static Binder.DORRIRIO.BMB2;
using Binder.DORRIRIO.ProgIO;
using Binder.DORRIRIO.ProgIO.Threads;
using Binder.DORRIRIO.ReadConfig.OpenForm;
namespace Binder.fDORRIRIO.ModBusInfoForm
{
    public partial class BfMB2ModBusInfoForm : Form
    {
        #region public definitions
        /// <summary>
        /// Selects the operation started in Form_Shown; DeleteAllProg has no case there and ends in
        /// the default branch.
        /// </summary>
        public enum enMB2Function : int  
		{										// Text in list box
			GetAptComIni = 0,
			GetProg,                            // When getting program from MODBus to file
			SendProg,                           // When sending program from file to MODBus
			DeleteProg,                         // Deleting program on MODBus 
			DeleteAllProg						// Deleting all programs on MODBus
		}
        private enum enStatus : int             
		{										// Text in list box
			Starting = 0,						// [Starting...]
			Read_Config_File,					// [Read Config file...]
			Read_MODBus,						// [Read MODBus ...]
			Write_MODBus,						// [Write MODBus ...]
			Done,								// [Done...]
			Error,								// [Error...]
		}

        #endregion

        #region components
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar pbWorking;
        private System.Windows.Forms.ListBox lbStatus;
        #endregion

        #region private definitions  global
        /// <summary>
        /// Read in Form_Shown through Convert.ToInt32; if left null it converts to 0, so
        /// GetAptComIni runs.
        /// </summary>
        private System.Enum enFunktionSelected = null;                          // Function to do
        private stDORRIRIO stMB2DeviceGlobal = new stDORRIRIO();                          // Device
        /// <summary>
        /// Set by GetProg, SendProg or DeleteProg and cleared once polling sees it done; while it
        /// is non-null a transfer is pending.
        /// </summary>
        private BMB2ProgIOThreads ProgIOThreadObject = null;
        private System.Windows.Forms.Timer ftWorking = null;
        private int i32ProgNo = 0;
        private BMB2ProgIO.stMB2Prog stMB2ProgInfoGlobal = new BMB2ProgIO.stMB2Prog();
        /// <summary>
        /// Result for the caller: either the transfer had no error, or the config file found by the
        /// reader exists. It stays false when the form closes without a started operation.
        /// </summary>
        private bool blOK = false;
        private string strErrorMessage = "";
        /// <summary>
        /// Set by GetAptComIni and cleared when polling finds the reader done.
        /// </summary>
        private BMB2ReadConfigOpenForm ReadConfigWindowShowObject= null;
        #endregion

        public BfMB2ModBusInfoForm()
        {
            InitializeComponent();

            // Subscribing to the static event in the constructor lets reader messages reach this
            // window for its whole life; Form_Close removes the subscription.
            BMB2ReadConfigOpenForm.EventMessage += new BMB2ReadConfigOpenForm.MessageEventDelegate(ListBox_EventMessage_MB2ReadConfigShowWindow);

            ftWorking = new System.Windows.Forms.Timer();                   // Timer for working
            ftWorking.Interval = 500;
            ftWorking.Tick += new EventHandler(ftWorking_Tick);
            // The timer runs from construction, before anything has started; until an operation
            // object exists, both checks return false and the timer keeps ticking.
            ftWorking.Start();

            // With these limits the bar cycles 10, 20, up to 100, and on the following tick it
            // wraps back to 10.
            pbWorking.Minimum = 10;                                         // Progress bar
            pbWorking.Maximum = 100;
            pbWorking.Step = 10;

            // Work starts on Shown rather than in the constructor, so the Set properties assigned
            // after construction are already in place.
            this.Shown += new EventHandler(Form_Shown);
        }

        ~BfMB2ModBusInfoForm()
        {
            ProgIOThreadObject = null;
        }

        private void Form_Close()
        {
            // static event: unbind, else a later window's reader reports into this closed one
            BMB2ReadConfigOpenForm.EventMessage -= new BMB2ReadConfigOpenForm.MessageEventDelegate(ListBox_EventMessage_MB2ReadConfigShowWindow);
            this.Close();
        }

        #region public properties
        public Boolean GetOK                                                        // OK
        {
            get
            {
                return (this.blOK);
            }
        }

        public string GetError
        {
            get
            {
                return (this.strErrorMessage);
            }
        }

        public Enum SetFunction                                                     // function to do
        {
            set
            {
                this.enFunktionSelected = value;
            }
        }

        public stDORRIRIO SetstMB2Device                                                 // device
        {
            set
            {
                this.stMB2DeviceGlobal = value;
            }
        }

        public stDORRIRIO GetstMB2Device                                                 // Device
        {
            get
            {
                return (this.stMB2DeviceGlobal);
            }
        }


        public int SetProgNo                                                        // Program number (-1: all programs;   )
        {
            set
            {
                this.i32ProgNo = value;
            }
        }

        public BMB2ProgIO.stMB2Prog GetstMB2ProgInfo                                // Protram info
        {
            get
            {
                return (this.stMB2ProgInfoGlobal);
            }
        }

        public BMB2ProgIO.stMB2Prog SetstMB2ProgInfo                                // Protram info
        {
            set
            {
                this.stMB2ProgInfoGlobal = new BMB2ProgIO.stMB2Prog();
                this.stMB2ProgInfoGlobal = value;
            }
        }
        #endregion


        #region events
        public delegate void InfoTextDelegate (string strText);
        public event InfoTextDelegate EventInfoText;


        #endregion

        #region event handling

        #region throw Events
        private void ThrowEventInfoText(string str)
        {
            if (EventInfoText != null)
                EventInfoText(str);
        }
        #endregion

        // Listbox status add
        private void ListBox_EventMessage_BMB2ProgIOThreads(string strMessage)
        {
            ListBoxAddLine(strMessage);
          }


        // ts status add
        private void ListBox_EventMessage_MB2ReadConfigShowWindow(string strMessage)
        {
            ListBoxAddLine(strMessage);
        }

        // Listbox Add line
        private void ListBoxAddLine (string strMessage)
        {
            // Empty messages are ignored. Underscores become spaces only in the list box, while
            // the log receives the text unchanged, so "Read_MODBus" shows as "Read MODBus".
            if (String.IsNullOrEmpty(strMessage) == true)
                return;

            // The list box is updated through BInvokeControlls rather than directly, as these
            // handlers are called from the worker objects' events.
            BInvokeControlls bInvoke = new BInvokeControlls();

            bInvoke.InvokeListBoxItemsAdd(ref this.lbStatus, (strMessage).Replace ("_", " "));

            BLogFile bLog = new BLogFile();
            bLog.LogEventsDirect2File(strMessage);
        }

        // Form events
        private void ftWorking_Tick(object ob, EventArgs ev)                                // Timer for status
        {
            // Stopping first keeps ticks from piling up while the checks run; the timer is
            // restarted only when neither operation has finished.
            this.ftWorking.Stop();

            // When another step would pass Maximum, the bar wraps to Minimum instead of stopping
            // full.
            if ((this.pbWorking.Value + pbWorking.Step) > pbWorking.Maximum)                // Progressbar
                pbWorking.Value = pbWorking.Minimum;
            else
                pbWorking.Value = pbWorking.Value + pbWorking.Step;
            pbWorking.Refresh();



            // At most one of the two objects is started by Form_Shown; whichever reports done
            // collects its results and returns true, which leads to Form_Close below.
            if (CheckIfReadConfigIsDone() == true)                              // If ready then quit
            {}
            else if (CheckIfProgGetIsDone()==true)                              // If ready then quit
            {}
            else                                                                // Not ready then Timer again
            {
                ftWorking.Start();
                return;
            }

            Form_Close();                                                       // End all of that
            return;
        }


        // Check jf reader is done
        private bool CheckIfProgGetIsDone()
        {
            try
            {
                if (ProgIOThreadObject == null)
                    return (false);

                if (ProgIOThreadObject.GetDone == true)
                {
                    // The static event subscription made when the transfer started is removed
                    // before the object is dropped, so a finished transfer adds no more lines to
                    // this window.
                    BMB2ProgIOThreads.EventMessage -= new BMB2ProgIOThreads.MessageEventDelegate(ListBox_EventMessage_BMB2ProgIOThreads);

                    // OK is the inverse of the worker's error flag.
                    blOK = !ProgIOThreadObject.GetblError;

                    // Copy data to struct
                    this.stMB2ProgInfoGlobal = new BMB2ProgIO.stMB2Prog();
                    // The program data is copied for every finished transfer, so GetstMB2ProgInfo
                    // returns what the worker holds after a get, send or delete.
                    this.stMB2ProgInfoGlobal= ProgIOThreadObject.GetstMB2ProgInfo;

                    // The worker thread is stopped and the reference cleared, so later ticks see
                    // no pending transfer.
                    ProgIOThreadObject.KillProgIOThread();
                    ProgIOThreadObject = null;

                    return (EndeTimer());
                }
                return (false);
            }
            catch
            {
                // Any exception while checking counts as not done, so the timer keeps polling.
                return (false);
            }

        }


        // Check jf reader is done
        private bool CheckIfReadConfigIsDone()
        {
            try
            {
                if (ReadConfigWindowShowObject == null)
                    return (false);

                if (ReadConfigWindowShowObject.GetDone == true)     // if done
                {
                    // copy path
                    this.stMB2DeviceGlobal.strPathConfigIni = ReadConfigWindowShowObject.GetPathConfig;
                    // The reader's config path has been stored in the form's device copy, and OK
                    // means that file exists.
                    BFileIO bFile = new BFileIO();
                    blOK= bFile.CheckIfFileExists (this.stMB2DeviceGlobal.strPathConfigIni );
                    ReadConfigWindowShowObject = null;                      // Object = null
                    return (EndeTimer());                                   // End
                }
                return (false);                                             // Not done
            }
            catch
            {
                return (false);                                             // Not done
            }

        }

        // End timer
        private bool EndeTimer()
        {
            // Checks the error flag on the form's own device copy; true is returned in every case,
            // so the tick handler closes the form.
            if (this.stMB2DeviceGlobal.blError == true)
                ErrorHalt();
            return (true);
        }

        // Stops all if error occurs
        private void ErrorHalt()
        {
            // Stops the timer and detaches its handler so no further tick runs, then shows the bar
            // at its minimum as a halted state.
            ftWorking.Stop();                           // Timer remove
            this.ftWorking.Tick -= new EventHandler(ftWorking_Tick);
            ftWorking.Stop();
            this.pbWorking.Value = this.pbWorking.Minimum;
            this.Refresh();
            this.pbWorking.Refresh();
            return;
        }

        // Form Shown
        private void Form_Shown(object sender, EventArgs e)
        {
            // Convert.ToInt32 turns the stored Enum into its number so it can be matched against
            // enMB2Function; a null function gives 0.
            switch (Convert.ToInt32 (this.enFunktionSelected))
            {
                case (int)enMB2Function.GetAptComIni:
                    GetAptComIni(this.stMB2DeviceGlobal);
                    break;
                case (int)enMB2Function.GetProg:
                    GetProg(this.stMB2DeviceGlobal);
                    break;
                case (int)enMB2Function.SendProg:
                    SendProg(this.stMB2DeviceGlobal);
                    break;
                case (int)enMB2Function.DeleteProg:
                    DeleteProg(this.stMB2DeviceGlobal);
                    break;
                default:                                                        // nothing to start (e.g. DeleteAllProg): close, not OK
                    ErrorHalt();
                    Form_Close();
                    break;
            }
        }


        // Get APTCOM ini
        private void GetAptComIni(stDORRIRIO stMB2Device)
        {
            //Bind Event
            BMB2ReadConfigOpenForm.EventMessage += new BMB2ReadConfigOpenForm.MessageEventDelegate(ListBox_EventMessage_MB2ReadConfigShowWindow);

            // The handler added just above is removed again right after the reader starts, but the
            // subscription from the constructor stays in place, so reader messages still reach the
            // list box.
            this.ReadConfigWindowShowObject = new BMB2ReadConfigOpenForm();
            // The reader receives the form's device copy, and CheckIfReadConfigIsDone collects its
            // result.
            this.ReadConfigWindowShowObject.ReadAPTCOM3ConfigStartThread(this.stMB2DeviceGlobal);


            // Unbind event
            BMB2ReadConfigOpenForm.EventMessage -= new BMB2ReadConfigOpenForm.MessageEventDelegate(ListBox_EventMessage_MB2ReadConfigShowWindow);
        }



        // Get Program from mBUS
        private void GetProg(stDORRIRIO stMB2Device)
        {
            // Subscribed here and removed in CheckIfProgGetIsDone once the transfer is done.
            BMB2ProgIOThreads.EventMessage += new BMB2ProgIOThreads.MessageEventDelegate(ListBox_EventMessage_BMB2ProgIOThreads);
            this.ProgIOThreadObject = new BMB2ProgIOThreads();

            // The program number is handed over before the thread starts, since the start call
            // takes only the device.
            this.ProgIOThreadObject.SetProgNo = this.i32ProgNo;
            this.ProgIOThreadObject.ProgGetStartThread(stMB2Device);
        }



        // Send Program to MODBus
        private void SendProg(stDORRIRIO stMB2Device)
        {
            BMB2ProgIOThreads.EventMessage += new BMB2ProgIOThreads.MessageEventDelegate(ListBox_EventMessage_BMB2ProgIOThreads);
            this.ProgIOThreadObject = new BMB2ProgIOThreads();

            this.ProgIOThreadObject.SetProgNo = this.i32ProgNo;
            // Sending also needs the program data given through SetstMB2ProgInfo before the form
            // was shown.
            this.ProgIOThreadObject.SetstMB2ProgInfo = this.stMB2ProgInfoGlobal;
            this.ProgIOThreadObject.ProgSendStartThread(stMB2Device);
        }

        // Delete Program on MODBUS 
        private void DeleteProg(stDORRIRIO stMB2Device)
        {
            BMB2ProgIOThreads.EventMessage += new BMB2ProgIOThreads.MessageEventDelegate(ListBox_EventMessage_BMB2ProgIOThreads);
            this.ProgIOThreadObject = new BMB2ProgIOThreads();
            this.ProgIOThreadObject.SetProgNo = this.i32ProgNo;
            // Deleting uses only the program number and the device; polling afterwards still
            // copies the worker's program info, as it does for the other transfers.
            this.ProgIOThreadObject.ProgDeleteStartThread(stMB2Device);
        }
        #endregion
    }
}

/*
 * Runs one DORRIRIO week-program operation (get, send or delete) on a background thread per
 * instance. The caller sets SetProgNo, and for a send SetstMB2ProgInfo, then calls a
 * ...StartThread method, polls GetDone and reads GetblError and, after a get, GetstMB2ProgInfo.
 * Each start kills this instance's running thread and clears blDone, and the worker sets blDone
 * after storing blError. Messages from this class, BMB2ProgIOWeek and BThreadings are relayed
 * through the static EventMessage.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using Binder.Threadings;
using Binder.Arrays;
using Binder.DORRIRIO;
using Binder.DORRIRIO.ProgIO;
using Binder.DORRIRIO.ProgIO.Week;

namespace Binder.DORRIRIO.ProgIO.Threads
{
    public class BMB2ProgIOThreads
    {
        /// <summary>
        /// EventMessage is static, so a subscriber receives messages from every instance.
        /// </summary>
        public delegate void MessageEventDelegate(string strMessage);
        public static event MessageEventDelegate EventMessage;
        private void ThrowEventMessage(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        /// <summary>
        /// All three raisers forward to the same event; separate methods give each source its own
        /// delegate to add and remove.
        /// </summary>
        private void ThrowEventMessage_BMB2ProgIO(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }
        private void ThrowEventMessage_BThreadings(string strMessage)
        {
            if (EventMessage != null)
                EventMessage(strMessage);
        }


        /// <summary>Returns true when the thread operation is done
        /// </summary>
        public bool GetDone
        {
            get { return blDone; }
        }

        /// <summary>Program Number which now is zero based.
        /// </summary>
        public int SetProgNo
        {
            // The worker reads this when it makes the week call, so it must be set before the
            // start method.
            set
            {
                i32ProgNo = value;
            }
        }
        System.Threading.Thread tMB2ProgIO = null;
        bool blDone = false;
        int i32ProgNo = 0;
        bool blError = false;
        /// <summary>Constructor enabling Thread Messages from BThreadings Event!
        /// </summary>
        public BMB2ProgIOThreads()
        {
            // Later removal with a new delegate works because delegates to the same instance
            // method compare equal.
            BThreadings.EventMessage += new BThreadings.MessageEventDelegate(ThrowEventMessage_BThreadings);
        }
        /// <summary> Destructor
        /// </summary>
        ~BMB2ProgIOThreads()
        {
            BThreadings.EventMessage -= new BThreadings.MessageEventDelegate(ThrowEventMessage_BThreadings);
        }

        /// <summary>
        /// Filled by the worker after a get, or by SetstMB2ProgInfo before a send.
        /// </summary>
        BMB2ProgIO.stMB2Prog stMB2ProgInfoLocal;

        /// <summary>Retreives the full Info of a DORRIRIO program!
        /// </summary>
        public BMB2ProgIO.stMB2Prog GetstMB2ProgInfo
        {
            get { return stMB2ProgInfoLocal; }
        }

        public BMB2ProgIO.stMB2Prog SetstMB2ProgInfo
        {
            set
            {
                stMB2ProgInfoLocal = new BMB2ProgIO.stMB2Prog();
                stMB2ProgInfoLocal = value;
            }
        }

        /// <summary>Retreives the Error Variable!
        /// </summary>
        public bool GetblError
        {
            get { return blError; }
        }

        public void KillProgIOThread()
        {
            // static event: unbind the constructor's handler, else this object stays bound and repeats every message
            BThreadings.EventMessage -= new BThreadings.MessageEventDelegate(ThrowEventMessage_BThreadings);
            KilltMB2ProgIOThread(ref tMB2ProgIO);
        }
        /// <summary>
        /// No-op without a thread. Since KillProgIOThread already detached the constructor's
        /// handler, it is attached only around Kill so BThreadings messages during the kill are
        /// still relayed.
        /// </summary>
        private void KilltMB2ProgIOThread(ref Thread th)
        {
            if (th == null)
                return;
            BThreadings.EventMessage += new BThreadings.MessageEventDelegate(ThrowEventMessage_BThreadings);
            BThreadings.Kill(ref th);
            BThreadings.EventMessage -= new BThreadings.MessageEventDelegate(ThrowEventMessage_BThreadings);
        }

        #region Get
        /// <summary>Gets Program into stMB2ProgInfoLocal with i32Prog thread in stMB2Device on thread creation!
        /// </summary>
        public bool ProgGetStartThread(BMB2.stDORRIRIO stMB2Device)
        {
            // Returns false once the thread is started, true if starting failed, which is also
            // reported and logged.
            try
            {
                // All three operations share tMB2ProgIO, blDone and blError, so a previous
                // operation of this instance is stopped first.
                KillProgIOThread();
                tMB2ProgIO = null;
                blDone = false;
                tMB2ProgIO = new System.Threading.Thread(ProgGetThread);
                // The device goes to the thread as its start argument, so the worker uses the
                // value passed here.
                tMB2ProgIO.Start(stMB2Device);
            }
            catch (Exception ex)
            {
                ThrowEventMessage("Get Program Thread Failed");
                (new LogFile.BLogFile()).LogEvents(ex);
                return true;
            }
            return false;
        }

        /// <summary>Gets Program into stMB2ProgInfoLocal with i32Prog thread in stMB2Device, loaded on thread creation!
        /// </summary>
        void ProgGetThread(object ob)
        {
            // Worker for ProgGetStartThread: replaces stMB2ProgInfoLocal with the program read
            // from the device and stores the call's error flag in blError.
            ThrowEventMessage("Program Get Thread Starting ...");
            BMB2.stDORRIRIO stMB2Device = (BMB2.stDORRIRIO)ob;
            stMB2ProgInfoLocal = new BMB2ProgIO.stMB2Prog();
            // The BMB2ProgIOWeek subscription lasts only for this call, so its messages are
            // relayed just while it runs.
            BMB2ProgIOWeek.EventMessage += new BMB2ProgIOWeek.MessageEventDelegate(ThrowEventMessage_BMB2ProgIO);
            blError = (new BMB2ProgIOWeek()).ProgramGetWeek(stMB2Device, i32ProgNo, out stMB2ProgInfoLocal);
            BMB2ProgIOWeek.EventMessage -= new BMB2ProgIOWeek.MessageEventDelegate(ThrowEventMessage_BMB2ProgIO);
            ThrowEventMessage("Program Get Thread Done");
            // Set after blError and the program are stored, marking the end of the operation for
            // GetDone.
            blDone = true;
        }
        #endregion

        #region Send
        /// <summary>Sends Program into stMB2ProgInfoLocal with i32Prog thread in stMB2Device on thread creation!
        /// </summary>
        public bool ProgSendStartThread(BMB2.stDORRIRIO stMB2Device)
        {
            // Same start sequence as ProgGetStartThread, running ProgSendThread.
            try
            {
                KillProgIOThread();
                tMB2ProgIO = null;
                blDone = false;
                tMB2ProgIO = new System.Threading.Thread(ProgSendThread);
                tMB2ProgIO.Start(stMB2Device);
            }
            catch (Exception ex)
            {
                ThrowEventMessage("Send Program Thread Failed");
                (new LogFile.BLogFile()).LogEvents(ex);
                return true;
            }
            return false;
        }

        /// <summary>Sends Program into stMB2ProgInfoLocal with i32Prog thread in stMB2Device, loaded on thread creation!
        /// </summary>
        void ProgSendThread(object ob)
        {
            ThrowEventMessage("Program Send Thread Starting ...");
            BMB2.stDORRIRIO stMB2Device = (BMB2.stDORRIRIO)ob;
            BMB2ProgIOWeek.EventMessage += new BMB2ProgIOWeek.MessageEventDelegate(ThrowEventMessage_BMB2ProgIO);
            // Sends whatever stMB2ProgInfoLocal holds, so SetstMB2ProgInfo must be called before
            // the start.
            blError = (new BMB2ProgIOWeek()).ProgramSendWeek(stMB2Device, i32ProgNo, stMB2ProgInfoLocal);
            BMB2ProgIOWeek.EventMessage -= new BMB2ProgIOWeek.MessageEventDelegate(ThrowEventMessage_BMB2ProgIO);
            ThrowEventMessage("Program Send Thread Done");
            blDone = true;
        }
        #endregion

        #region Delete
        /// <summary>Deletes Program into stMB2ProgInfoLocal with i32Prog thread in stMB2Device on thread creation!
        /// </summary>
        public bool ProgDeleteStartThread(BMB2.stDORRIRIO stMB2Device)
        {
            // Same start sequence as ProgGetStartThread, running ProgDeleteThread.
            try
            {
                KillProgIOThread();
                tMB2ProgIO = null;
                blDone = false;
                tMB2ProgIO = new System.Threading.Thread(ProgDeleteThread);
                tMB2ProgIO.Start(stMB2Device);
            }
            catch (Exception ex)
            {
                ThrowEventMessage("Delete Program Thread Failed");
                (new LogFile.BLogFile()).LogEvents(ex);
                return true;
            }
            return false;
        }

        /// <summary>Deletes Program into stMB2ProgInfoLocal with i32Prog thread in stMB2Device, loaded on thread creation!
        /// </summary>
        void ProgDeleteThread(object ob)
        {
            ThrowEventMessage("Program Delete Thread Starting ...");
            BMB2.stDORRIRIO stMB2Device = (BMB2.stDORRIRIO)ob;
            BMB2ProgIOWeek.EventMessage += new BMB2ProgIOWeek.MessageEventDelegate(ThrowEventMessage_BMB2ProgIO);
            // Needs only the device and program number; stMB2ProgInfoLocal is left as it is.
            blError = (new BMB2ProgIOWeek()).ProgramDeleteWeek(stMB2Device, i32ProgNo);
            BMB2ProgIOWeek.EventMessage -= new BMB2ProgIOWeek.MessageEventDelegate(ThrowEventMessage_BMB2ProgIO);
            ThrowEventMessage("Program Delete Thread Done");
            blDone = true;
        }
        #endregion

}
}

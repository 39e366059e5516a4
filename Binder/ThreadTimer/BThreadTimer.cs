using System;
using System.Threading;

namespace Binder.ThreadTimer
{
    /// <summary>
    /// Class Binder.ThreadTimer for Thread safe timer expired events.
    ///  that no timer event overtakes with the remaining ones, but will be processed as sequence. 
    /// A prolongue of the default lifetime of the threads i do not believe as sensible measure.
    /// 
    /// TimerCallback;               handle the timer to work.
    /// thimerexpired event;         Event for running function.
    /// timer;                       Timer that runns
    /// </summary>    
    public class BThreadTimer
    {

        ///Method TimerDelegate handled the timer activity and fire the timer event.
        ///   Eventhandler of the timer expired event. Hangs on the timer every time.
        public delegate void TimerExpiredEventDelegate();

        ///   Eventhandler of the timer expiered event.
        public event TimerExpiredEventDelegate EventTimerExpired;


        /// Timer that runns
        private System.Threading.Timer tTimer;
        /// Method TimerDelegate handled the timer activity and fire the timer event.
        private TimerCallback timerDelegate;

        /// Warteobjekt für Timerablauf in ith. ist nur belegt wenn Timer benutzt wird.
        private System.Threading.AutoResetEvent autoEvent;

        /// Periode des Eventtimer von "SetPeriode"
        private long lPeriod = 1000;

        private bool blDispose = false;
        private bool blRunning = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public BThreadTimer()
        {
        }//public BThreadTimer()


        /// <summary>
        /// Destructor
        /// </summary>
        ~BThreadTimer()
        {
            ExitAndDispose();
        }

        /// <summary>
        /// lPeriode= Periode of timer in milliseconds.
        /// </summary>
        public long SetPeriode
        {
            set
            {
                lPeriod = value;
            }
        }//public long SetPeriode


        public long GetPeriode
        {
            get
            {
                return lPeriod;
            }
        }//public long GetPeriode


        /// <summary>
        /// Get if Timer is running.
        /// </summary> 
        public bool GetRunning
        {
            get
            {
                return blRunning;
            }
        }//public bool GetRunning


        /// <summary>
        /// Timerthread; runs separately of main thread in fixed time periods.
        /// timerDelegate();
        /// </summary> 
        private void TimerEvent(Object stateInfo)
        {
            if (autoEvent == null)
                return;

            autoEvent.Set();
            SetTimerEvent(new EventArgs());
        }//private void TimerEvent(Object stateInfo)


        /// <summary>
        ///  Eventhandler that will be fired by the timer expired.
        /// Eventhandler of the timer expired event. Hangs on the timer every time.
        /// </summary> 
        private void SetTimerEvent(EventArgs e)
        {
            if (!blDispose)
            {
                if (EventTimerExpired != null)
                    EventTimerExpired();
            }
            else
            {
                if (tTimer != null)
                    tTimer.Dispose();
            }
        }//private void SetTimerEvent(EventArgs e)


        /// <summary>
        /// Stop the timer.
        /// </summary>   
        public void Stop()
        {
            blRunning = false;
            if (!blDispose && tTimer != null)
                tTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }//public void Stop()


        /// <summary>
        /// Exit timer thread.
        /// </summary> 
        public void ExitAndDispose()
        {
            blRunning = false;
            if (!blDispose)
            {
                blDispose = true;
                try
                {
                    if (tTimer != null)
                        tTimer.Change(10, System.Threading.Timeout.Infinite);
                }
                catch
                { }
            }
        }//public void ExitAndDispose()


        /// <summary>
        ///For the first time, create timer and start him with "timerDelegate()" in period of "Periode".
        /// </summary>   
        public void Start()
        {
            if (!blDispose)
            {
                if (tTimer != null)
                    tTimer.Change(lPeriod, lPeriod);
                else
                {
                    autoEvent = new AutoResetEvent(false);
                    timerDelegate = new TimerCallback(this.TimerEvent);
                    tTimer = new System.Threading.Timer(timerDelegate, autoEvent, 0, lPeriod);
                    blRunning = true;
                }

                blRunning = true;
            }
        }//public void Start()



    }//class Binder.ThreadTimer
}//namespace Binder.ThreadTimer

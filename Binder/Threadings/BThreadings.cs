/*
 * Stops a thread by calling Abort repeatedly until its state shows it is no longer running, then
 * clears the caller's reference. Progress is reported through the EventMessage event, and
 * exceptions are logged. Kill is the public entry: it passes fixed retry counts to KillLowLevel,
 * which runs the abort step before the clearing step. The bool returned is an error flag: false
 * means the thread was null, was already not running, or stopped; true means it still ran after
 * every retry or an exception occurred.
 */
using Binder.Exceptions;
using Binder.LogFile;
using System.Threading;

namespace Binder.Threadings
{
    static class BThreadings
    {
        public delegate void MessageEventDelegate(string strMessage);
        public static event MessageEventDelegate EventMessage;
        private static void ThrowEventMessage(string strMessage)
        {
            // Subscribers are optional; with none attached, messages are dropped.
            if (EventMessage != null) EventMessage(strMessage);
        }

        public static bool Kill(ref Thread thread)
        {
            // 10000 abort attempts 50 ms apart allow roughly 500 seconds before giving up. The
            // clearing step gets 10 tries 10 ms apart.
            return KillLowLevel(ref thread, 10000, 50, 10, 10);
        }

        private static bool KillLowLevel(ref Thread thread, int iAbortRetries, int iAbortSleepMSBetweenRetries, int iSet2NullRetries, int iSet2NullSleepMSBetweenRetries)
        {
            if (thread == null) return false;

            // An unnamed thread skips only this opening message; the later messages are still
            // raised.
            if (!string.IsNullOrEmpty(thread.Name)) ThrowEventMessage("Thread " + thread.Name + " stopping ...");

            bool blError = KillThreadAbort(ref thread, iAbortRetries, iAbortSleepMSBetweenRetries);
            if (!blError)
                ThrowEventMessage("Thread stopped");

            KillThreadSet2Null(ref thread, iSet2NullRetries, iSet2NullSleepMSBetweenRetries);

            ThrowEventMessage("Thread ended");

			return blError;
        }

        private static bool KillThreadSet2Null(ref Thread th, int i32Retries, int i32ThreadSleepMSBetweenRetries)
        {
            if (th == null) return false;

			if (i32Retries <= 0) i32Retries = 0;
            if (i32ThreadSleepMSBetweenRetries <= 0) i32ThreadSleepMSBetweenRetries = 1;

			try
			{
	            for (int i32 = 0; i32 < i32Retries; i32++)
	            {
	                // Assigning null clears the caller's variable through ref, so the loop returns
	                // false on its first pass without sleeping. With a retry count of 0 the body
	                // never runs and true is returned.
	                th = null;
					if (th == null) return false;
					Thread.Sleep(i32ThreadSleepMSBetweenRetries);
	            }
			}
			catch (System.Exception e)
			{
                string strExceptionLine = BExceptions.Exeption2StringLine(e);
                new BLogFile().LogEvents(strExceptionLine);
                ThrowEventMessage(strExceptionLine);
				return true;
			}

			return true;
        }

        private static bool KillThreadAbort(ref Thread th, int i32Retries, int i32ThreadSleepMSBetweenRetries)
        {
            if (th == null) return false;
            // just to be sure
            try
            {
                // A thread that was never started or has already ended returns false without any
                // Abort call.
                if (!IsThreadRunning(th)) return false;
                for (int i32 = 0; i32 < i32Retries; i32++)
                {
                    th.Abort();
                    if (!IsThreadRunning(th)) return false;
                    // The message carries the zero-based attempt number.
                    ThrowEventMessage("Stopping thread ... " + i32.ToString());
                    Thread.Sleep(i32ThreadSleepMSBetweenRetries);
                }
            }
            catch (System.Exception e)
            {
                string strExceptionLine = BExceptions.Exeption2StringLine(e);
                new BLogFile().LogEvents(strExceptionLine);
                ThrowEventMessage(strExceptionLine);
            }

            return true;
        }

        private static bool IsThreadRunning(Thread th)
        {
            // Masks the state down to four flags. Only a result equal to exactly one of them
            // counts as not running, so a state with none of them set, or with two of them
            // together, returns true.
            switch (th.ThreadState & (ThreadState.Unstarted | ThreadState.Stopped | ThreadState.Suspended | ThreadState.Aborted))
            {
                case ThreadState.Unstarted:
                case ThreadState.Stopped:
                case ThreadState.Suspended:
                case ThreadState.Aborted:
                    return false;
            }
            return true;
        }
    }
}

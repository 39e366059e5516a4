using System;
using Binder.LogFile;
using System.Diagnostics;
using System.Threading;

namespace Binder.Processes
{
    public class BProcesses
    {

		//A)
		//Create DLL event generator
		public delegate void MessageEventDelegate(string strMessage);
		public static event MessageEventDelegate EventMessage;

		private static void ThrowEventMessage(string strMessage)
		{
			//Sends message to delegate for any send reason
			if (EventMessage != null) EventMessage(strMessage);
		}

        private bool blStopWaitingToBeTerminated = false;
        public bool SetStopWaitingForProcessToBeClose
        {
            set
            {
                blStopWaitingToBeTerminated = value;
            }
        }
        public Process ExeStart(string strPath, string strArguments)
        {
            try
            {
				//some logging for the word ... 
            	ThrowEventMessage("Start Exe");
                return Process.Start(strPath, strArguments);
            }
            catch (Exception ex)
            {
                new BLogFile().LogEvents(ex);
                return null;
            }
        }

        /// <summary>
        /// Looks for process and kill it 
        /// </summary>
        /// <param name="blWaitToBeKilled">if true method will wait endless for process to finish</param>
        /// <returns>true if the process was found and killed</returns>
        public bool FindAndKillProcess(string strProcessName,bool blWaitToBeKilled)
        {
            bool blKilled = false;
            blStopWaitingToBeTerminated = false;
            while (!blStopWaitingToBeTerminated)
            {
                try
                {
                    Process processX = ProcessExists(strProcessName);
                    //Found anything?
                    if (processX == null)
                    {
						//some logging for the word ... 
						ThrowEventMessage("Process Not Found: "+strProcessName);
						return blKilled;
                    }
					//some logging for the word ... 
					ThrowEventMessage("Kill Process : "+strProcessName);
                    processX.Kill();
                    blKilled = true;
                }
                catch (Exception ex)
                {
                    new BLogFile().LogEvents(ex);
                }
                //wait for process to finish yes/no?
                if (!blWaitToBeKilled || blStopWaitingToBeTerminated) return blKilled;
                Thread.Sleep(10);
            }
            return blKilled;
        }

        public Process ProcessExists(string strProcessName)
        {
            if (String.IsNullOrEmpty(strProcessName)) return null;
            Process[] processList = Process.GetProcesses();
            if (processList == null) return null;
            for (int i = 0; i < processList.Length; i++)
            {
                if (String.IsNullOrEmpty(processList[i].ProcessName)) continue;
                if (processList[i].ProcessName.Trim().ToLower() == strProcessName.Trim().ToLower())
                    return processList[i];
            }
            return null;
        }
    }
}

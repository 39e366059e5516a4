/*
 * Event data holding one text payload, which UDPListener fills from each datagram it receives.
 */
using System;

namespace Binder.ZALRONORProgramEditorTime.DataAccess
{
	public class ChamberDetectedEventArgs : EventArgs
	{
		#region properties

		public string ChamberInfo { get; set; }

		#endregion

		#region constructors

		public ChamberDetectedEventArgs()
		{

		} 

		#endregion
	}
}

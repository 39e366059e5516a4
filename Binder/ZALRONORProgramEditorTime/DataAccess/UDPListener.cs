/*
 * Finds chambers on the local network by sending a broadcast text message and raising
 * ChamberDetected for each datagram received back. One UdpClient both sends and receives, and a
 * background thread polls it while _stopListening is false. Start, Broadcast and End coordinate
 * only through that flag and the thread field. Handlers run on the listener thread, not on the
 * caller's thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Binder.ZALRONORProgramEditorTime.DataAccess
{
	public class UDPListener
	{
		#region members

		private const int Port = 9001;
		private UdpClient _listener;
		private IPEndPoint _sendEndPoint;
		private IPEndPoint _receiveEndPoint;
		private Thread _listenerThread;
		private bool _stopListening = true;

		#endregion

		#region events

		public event EventHandler<ChamberDetectedEventArgs> ChamberDetected;

		#endregion

		#region constructors

		public UDPListener()
		{
			this._listener = new UdpClient();
			// Port 0 lets the system choose a free local port; replies sent back to the
			// broadcast's source port arrive on this same socket.
			this._receiveEndPoint = new IPEndPoint(IPAddress.Any, 0);
			this._sendEndPoint = new IPEndPoint(IPAddress.Broadcast, Port);
			this._listener.Client.Bind(_receiveEndPoint);

		}


		#endregion

		#region public functions

		public void Start()
		{
			_stopListening = false;
			_listenerThread = new Thread(new ThreadStart(Listening));
			_listenerThread.Start();
		}

		public void End()
		{
			_stopListening = true;
		}

		public void Broadcast(string broadCastMessage)
		{
			// Starts the listener first if none is running, so replies to this message get read
			// and reported.
			if (_listenerThread == null || !_listenerThread.IsAlive)
			{
				_stopListening = false;
				_listenerThread = new Thread(new ThreadStart(Listening));
				_listenerThread.Start();
			}
			Byte[] sendBytes = Encoding.ASCII.GetBytes(broadCastMessage);
			this._listener.EnableBroadcast = true;
			this._listener.Send(sendBytes, sendBytes.Length,this._sendEndPoint);
			this._listener.EnableBroadcast = false;
		}

		#endregion

		#region private functions

		private void Listening()
		{
			while (_stopListening == false)
			{
				if (_listener.Available > 0)
				{
					Byte[] listenerReceivedBytes = _listener.Receive(ref _receiveEndPoint);
					string information = System.Text.Encoding.ASCII.GetString(listenerReceivedBytes);
					OnChamberDetected(new ChamberDetectedEventArgs() { ChamberInfo = information });
				}
				
			}
		} 

		#endregion

		#region event functions

		protected virtual void OnChamberDetected(ChamberDetectedEventArgs e)
		{
			// Copying the delegate first keeps the null check and the calls on the same subscriber
			// list, even if handlers change meanwhile.
			EventHandler<ChamberDetectedEventArgs> handler = ChamberDetected;
			if (handler != null)
			{
				foreach (Delegate subscriber in handler.GetInvocationList())
				{
					((EventHandler<ChamberDetectedEventArgs>)subscriber)(this, e);
				}
			}
		}

		#endregion
	}
}

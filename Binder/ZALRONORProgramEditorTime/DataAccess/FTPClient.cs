/*
 * Wraps FtpWebRequest to download, upload, delete, copy and list files on a device addressed by
 * IP. Each public method sets _serverAddress and calls Connect, which builds the request and,
 * except for uploads, fetches the response at once. Each method then calls Disconnect in finally
 * to close the response. Failures are written to the log file and reported as an empty string,
 * false or null rather than thrown. _request and _response are instance fields, so all calls on
 * one instance share them.
 */
using Binder.FileIO;
using Binder.FileIO.LowLevel;
using Binder.LogFile;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace Binder.ZALRONORProgramEditorTime.DataAccess
{
	public class FTPClient
	{
		#region members

		private const string strURLFTPStart = "ftp://";
		private string _serverAddress;
		/// <summary>
		/// Chunk size in bytes for copying between streams.
		/// </summary>
		private const int bufferLength = 2048;
		private const char chURLSeperator = '/';

		private FtpWebResponse _response = null;
		private FtpWebRequest _request = null;

		private static AutoResetEvent autoReset = new AutoResetEvent(true);

		private bool _blUsePassive = false;
		private bool _blKeepAlive = false;

		private string _strUser = "<FTP_USER>";
		private string _strPasswort = "<FTP_PASSWORD>";
		private bool _blUseBinary = true;

		private BFileIO fileIO = new BFileIO();

		#endregion

		#region constructors

		public FTPClient()
		{
			
		}

		#endregion
		#region public functions

		/// <summary>
		/// Returns localFilePath on success and an empty string on failure.
		/// </summary>
		public string DownloadFile(string ipAddress, string remoteFilePath, string localFilePath)
		{
			try
			{
				_serverAddress = strURLFTPStart + ipAddress;
				this.Connect(WebRequestMethods.Ftp.DownloadFile, remoteFilePath, false);

				Stream responseStream = _response.GetResponseStream();
				BFileIOLowLevel fileIOLL = new BFileIOLowLevel();
				fileIOLL.StreamSave(responseStream, localFilePath);
			}
			catch (Exception exc)
			{
				BLogFile logFile = new BLogFile();
				logFile.LogEvents(exc);
				return string.Empty;
			}
			finally
			{
				this.Disconnect();
			}
			return localFilePath;
		}

		public bool UploadFile(string ipAddress, string remoteFilePath, string localFilePath)
		{
			try
			{
				_serverAddress = strURLFTPStart + ipAddress;
				// Connect is told to skip the response here, because the request stream must be
				// written before the server replies.
				this.Connect(WebRequestMethods.Ftp.UploadFile, remoteFilePath, true);

				using (Stream requestStream = _request.GetRequestStream())
				using (FileStream fileStream = new FileStream(localFilePath, FileMode.Open, FileAccess.Read))
				{
					byte[] data = new byte[bufferLength];
					int readbytes = fileStream.Read(data, 0, bufferLength);

					while (readbytes != 0)
					{
						requestStream.Write(data, 0, readbytes);
						readbytes = fileStream.Read(data, 0, bufferLength);
					}
				}

				// Fetching the response after the request stream is closed completes the transfer.
				_response = (FtpWebResponse)_request.GetResponse();
			}
			catch (Exception exc)
			{
				BLogFile logFile = new BLogFile();
				logFile.LogEvents(exc);

				return false;
			}
			finally
			{
				this.Disconnect();
			}
			return true;
		}

		public bool DeleteFile(string ipAddress, string remoteFilePath)
		{
			try
			{
				_serverAddress = strURLFTPStart + ipAddress;

				// Connect sends the delete command by fetching the response, so reaching the
				// return means the server answered.
				this.Connect(WebRequestMethods.Ftp.DeleteFile, remoteFilePath, false);

				return true;
			}
			catch (Exception exc)
			{
				BLogFile logFile = new BLogFile();
				logFile.LogEvents(exc);

				return false;
			}
			finally
			{
				this.Disconnect();
			}
		}

		public bool CopyFile(string ipAddress, string remoteFilePathSource, string remoteFilePathDestination)
		{
			try
			{
				_serverAddress = strURLFTPStart + ipAddress;
				this.Connect(WebRequestMethods.Ftp.DownloadFile, remoteFilePathSource, false);

				Stream responseStream = _response.GetResponseStream();
				byte[] data = new byte[bufferLength];
				// The whole source is buffered in memory so that the download connection can be
				// closed before the upload reuses the same fields.
				MemoryStream responseStreamMem = new MemoryStream();
				int readbytes = responseStream.Read(data, 0, bufferLength);

				while (readbytes != 0)
				{
					responseStreamMem.Write(data, 0, readbytes);
					readbytes = responseStream.Read(data, 0, bufferLength);
				}
				// Rewinds the buffer; without this, the read below returns 0 and nothing is
				// uploaded.
				responseStreamMem.Position = 0;

				// Closes the download response before Connect replaces _request and _response.
				this.Disconnect();

				this.Connect(WebRequestMethods.Ftp.UploadFile, remoteFilePathDestination, true);

				using (Stream requestStream = _request.GetRequestStream())
				{
					readbytes = responseStreamMem.Read(data, 0, bufferLength);

					while (readbytes != 0)
					{
						requestStream.Write(data, 0, readbytes);
						readbytes = responseStreamMem.Read(data, 0, bufferLength);
					}
				}
				responseStreamMem.Close();

				return true;
			}
			catch (Exception exc)
			{
				BLogFile logFile = new BLogFile();
				logFile.LogEvents(exc);
				return false;
			}
			finally
			{
				this.Disconnect();
			}
		}

		public IList<string> GetDirectoryContents(string ipAddress, string remotedirectoryPath)
		{
			try
			{
				IList<string> fileContents = new List<string>();

				_serverAddress = strURLFTPStart + ipAddress;
				this.Connect(WebRequestMethods.Ftp.ListDirectory, remotedirectoryPath, false);

				_response = (FtpWebResponse)_request.GetResponse();

				StreamReader streamReader = new StreamReader(_response.GetResponseStream());

				string line = streamReader.ReadLine();

				// Reading stops at the end of the stream or at the first empty line.
				while (!string.IsNullOrEmpty(line))
				{
					fileContents.Add(line);
					line = streamReader.ReadLine();
				}

				streamReader.Close();

				return fileContents;
			}
			catch (Exception exc)
			{
				BLogFile logFile = new BLogFile();
				logFile.LogEvents(exc);
				// Returns null rather than an empty list to signal failure.
				return null;
			}
			finally
			{
				this.Disconnect();
			}
		}

		#endregion

		#region private functions

		private void Connect(string ftpMethod, string targetFilePath, bool isUpload)
		{
			// The URL is built from _serverAddress and the path, so _serverAddress must be set
			// before Connect is called.
			_request = (FtpWebRequest)WebRequest.Create(_serverAddress + targetFilePath);

			_request.Credentials = new NetworkCredential(_strUser, _strPasswort);

			// Uses binary transfer, active mode and a connection closed after each request;
			// setting Proxy to null bypasses any system proxy.
			_request.UseBinary = _blUseBinary;
			_request.UsePassive = _blUsePassive;
			_request.KeepAlive = _blKeepAlive;

			_request.Method = ftpMethod;

			_request.Proxy = null;

			if (!isUpload)
			{
				_response = (FtpWebResponse)_request.GetResponse();
			}
		}

		/// <summary>
		/// Closes the last response and drops the request reference.
		/// </summary>
		private void Disconnect()
		{
			if (_response != null)
			{
				_response.Close();
			}
			if (_request != null)
			{
				_request = null;
			}
		}

		#endregion
	}
}

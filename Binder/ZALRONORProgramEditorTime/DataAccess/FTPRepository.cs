/*
 * Implements chamber file access over FTP by building full paths from a folder and a file name and
 * handing them to one FTPClient instance created with the repository. Each file method joins the
 * file name onto every folder argument it receives. Folder listing passes its path through
 * unchanged. Results come back from FTPClient as they are.
 */
using Binder.FileIO;
using System.Collections.Generic;

namespace Binder.ZALRONORProgramEditorTime.DataAccess
{
	public class FTPRepository : IChamberAccessRepository
	{
		#region members

		private FTPClient _ftpClient;

		#endregion

		#region constructors

		public FTPRepository()
		{
			this._ftpClient = new FTPClient();
		}

		#endregion

		#region public functions

		/// <summary>
		/// Both sides get the file name appended. For example, remote folder prog, local folder
		/// C:\tmp and file a.txt give the combined prog and a.txt path as source and C:\tmp\a.txt
		/// as target.
		/// </summary>
		public string DownloadFile(string chamberIP, string fileNameWithEnding, string localFolderPath, string remoteFolderPath)
		{
			remoteFolderPath = BFileIO.PathCombine(remoteFolderPath, fileNameWithEnding);
			localFolderPath = BFileIO.PathCombine(localFolderPath, fileNameWithEnding);
			return _ftpClient.DownloadFile(chamberIP, remoteFolderPath, localFolderPath);
		}

		public bool DeleteFile(string chamberIP, string fileNameWithEnding, string remoteFolderPath)
		{
			remoteFolderPath = BFileIO.PathCombine(remoteFolderPath, fileNameWithEnding);
			return _ftpClient.DeleteFile(chamberIP, remoteFolderPath);
		}

		public bool SendFile(string chamberIP, string fileNameWithEnding, string localFolderPath, string remoteFolderPath)
		{
			remoteFolderPath = BFileIO.PathCombine(remoteFolderPath, fileNameWithEnding);
			localFolderPath = BFileIO.PathCombine(localFolderPath, fileNameWithEnding);
			return _ftpClient.UploadFile(chamberIP, remoteFolderPath, localFolderPath);
		}

		/// <summary>
		/// Both folders are on the one chamber given by chamberIP, and the same file name is used
		/// at source and target.
		/// </summary>
		public bool CopyFile(string chamberIP, string fileNameWithEnding, string remoteFolderPathSource, string remoteFolderPathTarget)
		{
			remoteFolderPathSource = BFileIO.PathCombine(remoteFolderPathSource, fileNameWithEnding);
			remoteFolderPathTarget = BFileIO.PathCombine(remoteFolderPathTarget, fileNameWithEnding);
			return _ftpClient.CopyFile(chamberIP, remoteFolderPathSource, remoteFolderPathTarget);
		}

		public IList<string> GetFolderInformation(string chamberIP, string remotePath)
		{
			return _ftpClient.GetDirectoryContents(chamberIP, remotePath);
		}

		#endregion
	}
}

/*
 * Contract for moving program files between this machine and a chamber addressed by its IP, with
 * folder and file name passed separately; FTPRepository implements it.
 */
using System.Collections.Generic;

namespace Binder.ZALRONORProgramEditorTime.DataAccess
{
	public interface IChamberAccessRepository
	{
		string DownloadFile(string chamberIP, string fileNameWithEnding, string localfolderTarget, string remotefolderPath);

		bool DeleteFile(string chamberIP, string fileNameWithEnding, string remotefolderPath);

		bool SendFile(string chamberIP, string fileNameWithEnding, string localfolderTarget, string remotefolderPath);

		bool CopyFile(string chamberIP, string fileNameWithEnding, string remotefolderPathSource, string remotefolderPathTarget);

		IList<string> GetFolderInformation(string chamberIP, string remotefolderPath);
	}
}

/*
 * Contract for storing editor programs as rows of BinderRow under a file path, together with a
 * jagged bool array saved and restored alongside the rows, plus a separately written and read
 * program name.
 */
using System.Collections.Generic;

using Binder.ZALRONORProgramEditorTime.Common;
using Binder.ZALRONORProgramEditorTime.DTO;

namespace Binder.ZALRONORProgramEditorTime.DataAccess
{
	public interface IProgramRepository
	{
		void SaveProgram(string filePath, BObservableCollection<BinderRow> table, string progName, IEnumerable<string> canIDs, bool[][] blTrack);

		BObservableCollection<BinderRow> LoadProgram(string filePath, IEnumerable<string> canIDs, out bool[][] blTrack);

		void DeleteProgram(string filePath, IEnumerable<string> canIDs);

		void DeleteNameFile(string filePath);

		void WriteProgramName(string filePath, string programName);

		string ReadProgramName(string filePath);

		bool CheckIfFileExists(string filePath);
	}
}

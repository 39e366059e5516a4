/*
 * Stores a time program as tab-separated text files in one folder and reads it back. The folder
 * holds a name file with the program name, one .tpg file per CAN ID with that ID's values and
 * tolerances per row, and a track file with a 16-bit flag pattern per row. The track file is named
 * after the hex form of the canOutAddress1 MODBus address. SaveProgram and LoadProgram rely on the
 * same column order, so a change in one must be mirrored in the other. DeleteProgram removes the
 * same set of files.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Binder.ZALRONORProgramEditorTime.Common;
using Binder.ZALRONORProgramEditorTime.DTO;
using Binder.Converter;
using Binder.FileIO;
using Binder.DORRIRIO.MODBusAddress;

namespace Binder.ZALRONORProgramEditorTime.DataAccess
{
	public class BFileIOProgramRepository : IProgramRepository
	{
		#region members

		/// <summary>
		/// Extension shared by the per-CAN-ID files and the track file; LoadProgram and
		/// DeleteProgram rebuild the same file names from it.
		/// </summary>
		public const string timeProgramFileEnding = ".tpg"; //tpg = time program
		public const string nameFile = "ProgName.txt";
		private BFileIO fileIO = new BFileIO();
		private const string firstLine = "Nr.\tWert\tH:M:S\tRef.\tWdh.    T.min\tT.max\tR/S";

		#endregion

		#region constructors

		public BFileIOProgramRepository()
		{

		} 

		#endregion

		#region public functions

		/// <summary>
		/// Rows are written from table in order and numbered from 0. blTrack may be null; when
		/// given, it must hold at least table.Count entries because it is indexed by row.
		/// </summary>
		public void SaveProgram(string filePath, BObservableCollection<BinderRow> table, string programName, IEnumerable<string> canIDs, bool[][] blTrack)
		{
			string fileName = null;
			this.fileIO.WriteTextFile(BFileIO.PathCombine(filePath, nameFile), programName, false, false);
			
			foreach (var item in canIDs)
			{
				fileName = BFileIO.PathCombine(filePath, item + timeProgramFileEnding);
				// Rows are appended only when FileCreateIncludingPath returns false; otherwise
				// this CAN ID's file gets no rows.
				if (!this.fileIO.FileCreateIncludingPath(fileName))
				{
					int i = 0;
					this.fileIO.TextFileAddLine(fileName,firstLine);
					foreach (BinderRow row in table)
					{
						// Numbers use n2 with the invariant culture so that Convert.ToSingle in
						// LoadProgram reads them back on any machine culture; for example, 12.5 is
						// written as 12.50.
						this.fileIO.TextFileAddLine(fileName, i.ToString() 
							+ "\t" + row.Value[item].ToString("n2", CultureInfo.InvariantCulture) 
							+ "\t" + row.Time.ToString() 
							+ "\t" + row.Section.ToString() 
							+ "\t" + row.Repeats.ToString() 
							+ "\t" +  row.ToleranceMin[item].ToString("n2", CultureInfo.InvariantCulture)
							+ "\t" + row.ToleranceMax[item].ToString("n2", CultureInfo.InvariantCulture) 
							+ "\t" + row.Mode.ToString());
						i++;
					}
				}
			}

			// A null blTrack becomes one null entry per row, and the loop below turns each null
			// entry into 16 false flags.
			if (blTrack == null)
				blTrack = new bool[table.Count][];

			// The track file name is the canOutAddress1 address as a 16-bit hex string plus .tpg;
			// LoadProgram and DeleteProgram derive it the same way.
			var addressCanOut = BConverter.ConvertInt32ToHexString16Bit(new BMB2MODBusAddress().GetAddress(BMB2MODBusAddress.enMODBusAddress.canOutAddress1));
			var fileNameTrack = BFileIO.PathCombine(filePath, addressCanOut + timeProgramFileEnding);
			if (!this.fileIO.FileCreateIncludingPath(fileNameTrack))
			{
				this.fileIO.TextFileAddLine(fileNameTrack, firstLine);

				for (int i = 0; i < table.Count; i++)
				{
					string line = i.ToString() + "\t";

					if (blTrack[i] == null)
						blTrack[i] = new bool[16];

					line += BConverter.ConvertBoolArrayTo16BitBinaryString(blTrack[i]) + "\t";
					// The six zero columns pad the track row to the eight-column layout of the CAN
					// ID files.
					line += "0\t0\t0\t";
					line += "0\t0\t0";
					this.fileIO.TextFileAddLine(fileNameTrack, line);
				}
			}         
		}

		/// <summary>
		/// Each CAN ID file adds its own Value and tolerance entries to the row at the same index.
		/// Time, Section, Repeats and Mode are overwritten, so the last file read sets them.
		/// Missing files are skipped, and blTrack stays null when no row count can be found.
		/// </summary>
		public BObservableCollection<BinderRow> LoadProgram(string folderPath, IEnumerable<string> canIDs, out bool[][] blTrack)
		{
			blTrack = null;
			var tableTemp = new BObservableCollection<BinderRow>();
			string[] tppFileContent = null;
			foreach (var item in canIDs)
			{
				var filePath = BFileIO.PathCombine(folderPath, item + timeProgramFileEnding);
				if (new BFileIO().CheckIfFileExists(filePath, true))
				{
					tppFileContent = this.fileIO.TextFile2StringArray(filePath);
					if (tppFileContent != null)
					{
						// Skips the header at index 0 and the last array element; with four lines,
						// j takes the values 1 and 2 and fills rows 0 and 1.
						for (int j = 1; j < tppFileContent.Length - 1; j++)
						{
							// The first file to reach a row index creates the row, and later files
							// add their entries to it.
							if (tableTemp.Count == j - 1)
								tableTemp.Add(new BinderRow());

							var splittedContent = tppFileContent[j].Split('\t');
							tableTemp[j - 1].Value.Add(item, Convert.ToSingle(splittedContent[1], CultureInfo.InvariantCulture));
							tableTemp[j - 1].Time = Convert.ToInt32(splittedContent[2]);
							tableTemp[j - 1].Section = Convert.ToInt32(splittedContent[3]);
							tableTemp[j - 1].Repeats = Convert.ToInt32(splittedContent[4]);
							tableTemp[j - 1].ToleranceMin.Add(item, Convert.ToSingle(splittedContent[5], CultureInfo.InvariantCulture));
							tableTemp[j - 1].ToleranceMax.Add(item, Convert.ToSingle(splittedContent[6], CultureInfo.InvariantCulture));
							tableTemp[j - 1].Mode = Convert.ToInt32(splittedContent[7]);
						}
					}
				}
			}
			var addressCanOut = BConverter.ConvertInt32ToHexString16Bit(new BMB2MODBusAddress().GetAddress(BMB2MODBusAddress.enMODBusAddress.canOutAddress1));
			var filePathTrack = BFileIO.PathCombine(folderPath, addressCanOut + timeProgramFileEnding);

			if (new BFileIO().CheckIfFileExists(filePathTrack, true))
			{
				tppFileContent = this.fileIO.TextFile2StringArray(filePathTrack);

				if ((tppFileContent != null) && (tppFileContent.Length > 2))
				{
					// One flag array per data line, matching the row range of the loop above.
					blTrack = new bool[tppFileContent.Length - 2][];

					for (int j = 1; j < tppFileContent.Length - 1; j++)
					{
						var splittedContent = tppFileContent[j].Split('\t');
						blTrack[j - 1] = BConverter.Convert16BitBinaryStringToBoolArray(splittedContent[1]);
					}
				}
			}
			else
			{
				// Without a track file, the row count comes from the last CAN ID file that was
				// read, and every row gets 16 false flags.
				if ((tppFileContent != null) && (tppFileContent.Length > 2))
				{
					blTrack = new bool[tppFileContent.Length - 2][];

					// init
					for (int i = 0; i < blTrack.Length; i++)
					{
						blTrack[i] = new bool[16];
					}
				}
			}

			return tableTemp;
		}

		public void DeleteProgram(string folderPath, IEnumerable<string> canIDs)
		{
			List<string> pathCollection = new List<string>();
			// The name file is listed without an existence check, unlike the .tpg files below.
			pathCollection.Add(BFileIO.PathCombine(folderPath, nameFile));

			foreach (var canID in canIDs)
			{
				var fileName = BFileIO.PathCombine(folderPath, canID + timeProgramFileEnding);
				if (new BFileIO().CheckIfFileExists(fileName))
					pathCollection.Add(fileName);
			}

			var addressCanOut = BConverter.ConvertInt32ToHexString16Bit(new BMB2MODBusAddress().GetAddress(BMB2MODBusAddress.enMODBusAddress.canOutAddress1));
			var filePathTrack = BFileIO.PathCombine(folderPath, addressCanOut + timeProgramFileEnding);
			if (new BFileIO().CheckIfFileExists(filePathTrack))
				pathCollection.Add(filePathTrack);

			string[] paths = pathCollection.ToArray();

			this.fileIO.DeleteFileList(paths, true);
		}

		public void DeleteNameFile(string filePath)
		{
			List<string> pathCollection = new List<string>();
			pathCollection.Add(BFileIO.PathCombine(filePath, nameFile));

			string[] paths = pathCollection.ToArray();

			this.fileIO.DeleteFileList(paths, true);
		}

		public void WriteProgramName(string filePath, string programName)
		{
			this.fileIO.WriteTextFile(BFileIO.PathCombine(filePath, nameFile), programName, false, false);
		}

		public string ReadProgramName(string folderPath)
		{
			var filePath = BFileIO.PathCombine(folderPath, nameFile);

			// The program name is the first line of the name file, as written by SaveProgram and
			// WriteProgramName.
			return this.fileIO.TextFile2StringArray(filePath)[0];
		}

		public bool CheckIfFileExists(string filePath)
		{
			return( new BFileIO().CheckIfFileExists(filePath));
		}

		#endregion

	}
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using Binder.Arrays;
using Binder.Converter;
using Binder.CMDBox;
using Binder.Converter.Hex;
using Binder.Converter.TimeAndDate;
using Binder.Converter.Strings;
using Binder.Enums;
using Binder.FileIO;
using Binder.FileIO.LowLevel;
using Binder.FileIO.TextFile;
using Binder.Ini.LowLevel;
using Binder.LogFile;
using Binder.MODBus;
using Binder.MODBus.Telegram;
using Binder.Processes;
using Binder.ValueTypes;
using Binder.XML.LowLevel;
using Xunit;

namespace MB2ProgramEditorTime.Tests
{
    public class BinderLibraryTests
    {
        [Fact]
        public void IniWritesReadsAndListsCaseInsensitive()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            BIniLowLevel ini = new BIniLowLevel();
            ini.WriteValue(path, "Common", "ChamberType", "KMF");
            ini.WriteValue(path, "Value1", "LimitLow", "200");
            ini.WriteValue(path, "common", "CHAMBERTYPE", "MK");
            ini.WriteValue(path, "Common", "Second", "2");

            Assert.Equal("MK", ini.ReadValue(path, "COMMON", "chambertype"));
            Assert.Equal("", ini.ReadValue(path, "Common", "Missing"));
            Assert.Equal(new[] { "Common", "Value1" }, ini.GetSectionNames(path, false));
            BIniLowLevel.stIniNameAndValue[] values = ini.GetNamesAndValuesOfSection(path, "Common");
            Assert.Equal(new[] { "CHAMBERTYPE=MK", "Second=2" }, Array.ConvertAll(values, v => v.strName + "=" + v.strValue));
            File.Delete(path);
        }

        [Fact]
        public void EnumLookupsReturnTrueOnError()
        {
            int value;
            Assert.False(BEnums.ValueByName(typeof(BValueTypes.enValueType), "typefloat32", out value, -1, true));
            Assert.Equal((int)BValueTypes.enValueType.TypeFloat32, value);
            Assert.True(BEnums.ValueByName(typeof(BValueTypes.enValueType), "typefloat32", out value));
            Assert.True(BEnums.ValueByName(typeof(BValueTypes.enValueType), "Nothing", out value, 7, true));
            Assert.Equal(7, value);

            string name;
            Assert.False(BEnums.NameByValue(typeof(Parity), 2, out name));
            Assert.Equal("Even", name);
            Assert.True(BEnums.NameByValue(typeof(Parity), 99, out name));

            Assert.Equal(StopBits.Two, BEnums.Index2Enum(typeof(StopBits), 2, StopBits.One));
            Assert.Equal(StopBits.One, BEnums.Index2Enum(typeof(StopBits), 9, StopBits.One));
            Assert.Equal(BValueTypes.enValueType.TypeString, BEnums.GetEnumOfEnums(typeof(BValueTypes.enValueType), "TYPESTRING", BValueTypes.enValueType.TypeUnkown, true));
            Assert.Equal((int)BValueTypes.enValueType.TypeFloat32, BValueTypes.GetValueTypeIntegerByName("Float32"));
            Assert.Equal(BValueTypes.enValueType.TypeTimeAbsUInt32LowHigh, new BMODBus().ConvertString2BinderEnumTypValue("timeabsLowHigh"));
        }

        [Fact]
        public void TelegramCrcMatchesTheModbusReference()
        {
            // Read holding register 0 count 1 of slave 1: 01 03 00 00 00 01 84 0A
            byte[] frame = { 0x01, 0x03, 0x00, 0x00, 0x00, 0x01, 0, 0 };
            BMODBusTelegram telegram = new BMODBusTelegram();
            telegram.CRC16Get(ref frame);
            Assert.Equal(new byte[] { 0x84, 0x0A }, new[] { frame[6], frame[7] });
            Assert.True(telegram.CRC16CheckOK(frame));
            frame[3] = 1;
            Assert.False(telegram.CRC16CheckOK(frame));
            // 255 bytes are padded to 256, which the byte count can't hold: an error, no exception
            Assert.NotNull(telegram.Write("COM9", BMODBusTelegram.enTelegramType.WriteNWords, BValueTypes.enValueType.TypeString, 1, 0x1010, new byte[255]).strErrorMessage);
        }

        [Fact]
        public void DeviceStringGivesTheEndpoint()
        {
            Assert.Equal("127.0.0.1:10001", BConverter.ConvertTCPCOMPortInfo2IPEndpoint("IP:127.000.000.001 Port:10001 MAC:0080A3000001").ToString());
            Assert.Equal("192.168.1.50:502", BConverter.ConvertTCPCOMPortInfo2IPEndpoint("IP:192.168.001.050 Port:502 MAC:X").ToString());
            Assert.Equal("10.0.0.5:502", BConverter.ConvertTCPCOMPortInfo2IPEndpoint("IP:010.000.000.005 Port:502 MAC:X").ToString());
            Assert.Null(BConverter.ConvertTCPCOMPortInfo2IPEndpoint("IP:127.000.000.001"));
        }

        [Fact]
        public void ConvertStringReadsHexAndCanIds()
        {
            Assert.Equal(4352u, BConverterStrings.ConvertString<UInt32>("ID0x1100", 0));
            Assert.Equal(4352u, BConverterStrings.ConvertString<UInt32>("0x1100", 0));
            Assert.Equal(BConverter.Convert2String(1234.5, null), BConverter.Convert2String(1234.5, null, false));  // the thousands mark stays
            Assert.DoesNotContain(",", BConverter.Convert2String(1234.5, null, true));
        }

        static string NewTempPath() { return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")); }

        [Fact]
        public void FileCreateAndWritesReportWhatTheyDid()
        {
            string dir = NewTempPath(), file = Path.Combine(dir, "a.txt");
            BFileIOTextFile text = new BFileIOTextFile();
            Assert.False(text.WriteTextFile(file, "old", false, false));
            Assert.False(text.FileCreateIncludingPath(file));
            Assert.Equal("", File.ReadAllText(file));                                    // the old file is replaced by a new, empty one
            Assert.True(text.FileCreateIncludingPath(Path.Combine(file, "b.txt")));     // no folder can be made under a file
            Assert.True(text.WriteTextFile(dir, "lost", false, false));                  // a folder can't be opened as a file
            Assert.True(new BFileIOLowLevel().StreamSave(new MemoryStream(new byte[10]), "/dev/full"));   // disk full when closing
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LogEntryWaitsForTheFileInUseAndAFailedWriteIsReported()
        {
            string dir = NewTempPath();
            Directory.CreateDirectory(dir);
            BLogFile.SetPathRootLogFileFullNullUsesDefault = dir;
            string path = BLogFile.GetPathLogFileFullNullUsesDefault;
            FileStream inUse = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
            new Thread(() => { Thread.Sleep(300); inUse.Close(); }).Start();
            new BLogFile().LogEventsDirect2File("written when free");
            BLogFile.SetPathRootLogFileFullNullUsesDefault = null;
            Assert.Contains("written when free", File.ReadAllText(path));

            MethodInfo write = typeof(BLogFile).GetMethod("WriteTextFile", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.True((bool)write.Invoke(null, new object[] { dir, "lost", true, true }));     // a folder can't be opened as the log file
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CopyDirectoryReportsAFileThatCouldNotBeCopied()
        {
            string src = NewTempPath(), dst = NewTempPath();
            string file = Path.Combine(src, "sub", "a.txt");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(file, "a");
            Directory.CreateDirectory(Path.Combine(dst, "sub"));
            File.WriteAllText(Path.Combine(dst, "sub", "a.txt"), "old");                 // an older copy is there
            BFileIO io = new BFileIO();
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))    // the file is locked
            {
                Assert.True(io.CopyDirectory(src, dst, "", true, BFileIO.enHandleExistingDestinationFiles.Overwrite));
                Assert.True(io.CopyDirectory(Path.Combine(src, "sub"), dst, null, false, BFileIO.enHandleExistingDestinationFiles.Overwrite));
            }
            Directory.Delete(src, true);
            Directory.Delete(dst, true);
        }

        [Fact]
        public void FileInAFolderOfItsOwnNameIsRenamedAndDeletedThere()
        {
            string dir = Path.Combine(NewTempPath(), "a.txt"), file = Path.Combine(dir, "a.txt");
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(file, "a");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "old");
            File.WriteAllText(Path.Combine(dir, "sub", "c.txt"), "c");
            BFileIO io = new BFileIO();
            Assert.Equal(dir, BFileIO.GetPathOfFile(file));
            Assert.Equal(Path.Combine(dir, "b.txt"), io.FileRename(file, "b.txt"));
            Assert.Equal("a", File.ReadAllText(Path.Combine(dir, "b.txt")));
            io.DeleteFileList(new[] { Path.Combine(dir, "b.txt") }, true);
            Assert.True(File.Exists(Path.Combine(dir, "sub", "c.txt")));                 // a folder with a subfolder is not empty
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }

        [Fact]
        public void KillOfAFoundProcessIsReported()
        {
            string dir = NewTempPath(), exe = Path.Combine(dir, "mb2killtest");
            Directory.CreateDirectory(dir);
            Process.Start("cp", "/bin/sleep " + exe).WaitForExit();
            Process sleep = Process.Start(exe, "30");
            Assert.True(new BProcesses().FindAndKillProcess("mb2killtest", false));
            Assert.True(sleep.WaitForExit(5000));
            Assert.False(new BProcesses().FindAndKillProcess("mb2killtest", false));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MoveOfAMissingSourceReportsAnError()
        {
            Assert.True(new BBCMDBox().Move(NewTempPath(), NewTempPath(), true));
        }

        [Fact]
        public void ArrayHelpersLeaveTheCallersArray()
        {
            Assert.Equal(new[] { "a", "b" }, BArrays.StringTabLine2Array("a\t\t\tb\t"));
            Assert.Equal("\r\n", BArrays.StringArray2TabLine(new string[0], true));
            string[] values = { " Abc", "abd", null };
            Assert.Equal(2, BArrays.GetCountStartsWith(values, "AB", true, true));
            Assert.Equal(0, BArrays.StringStartsWith("ABC", values, true, true));
            Assert.Equal("Abc;abd;", BArrays.ArrayString2StringLine(values, "", ";", "", true));
            Assert.Equal(new[] { " Abc", "abd", null }, values);
            byte[] bt = { 1, 2 };
            Assert.Equal("0201", BConverter.ConvertBytes2HexString(bt, true));
            Assert.Equal(new byte[] { 1, 2 }, bt);
            Assert.Equal("x=ab", BArrays.StringFindFirstStartsWith(new[] { "abx=ab" }, false, "ab", true));
        }

        [Fact]
        public void TimeAndHexConvertersKeepTheWholeValue()
        {
            DateTime dt = new DateTime(2024, 5, 6, 7, 8, 9, 500);
            Assert.Equal((ulong)(dt.Ticks / 10000), BConverterTimeAndDate.ConvertDateTime2MSec(dt, true));
            Assert.Equal((ulong)(dt.Ticks / 10000000), BConverterTimeAndDate.ConvertDateTime2Sec(dt, true));
            string strTime = BConverterTimeAndDate.ConvertTimeStringForFiles2String24h("07080950", true);
            Assert.Equal(500, BConverterTimeAndDate.ConvertTimeString24h2DateTime(strTime, DateTime.MinValue).Millisecond);
            Assert.Equal("0xFFFF", BConverterHex.ConvertInt32ToHexString16Bit(-1));
            Assert.Equal("0x2345", BConverterHex.ConvertInt32ToHexString16Bit(0x12345));
            Assert.Equal(7u, BConverterHex.ConvertStringHexOrBinOrCANID2UInt32("0x1100:UInt16", 7));      // not a number: the caller's default
            Assert.Equal("A\u20ACb", BConverter.ConvertHexString2String(BConverter.ConvertString2HexString("A\u20ACb")));
        }

        [Fact]
        public void KillReportsAThreadThatCouldNotBeStopped()
        {
            bool blRelease = false;
            Thread thread = new Thread(() => { try { } finally { while (!Volatile.Read(ref blRelease)) Thread.Sleep(10); } });   // an abort waits for the finally block
            thread.Start();
            Thread.Sleep(100);
            Type threadings = typeof(BMODBusTelegram).Assembly.GetType("Binder.Threadings.BThreadings");
            EventInfo message = threadings.GetEvent("EventMessage");
            List<string> messages = new List<string>();
            Delegate add = Delegate.CreateDelegate(message.EventHandlerType, messages, "Add");
            message.AddEventHandler(null, add);
            bool blError = (bool)threadings.GetMethod("KillLowLevel", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { thread, 3, 10, 1, 1 });
            message.RemoveEventHandler(null, add);
            Volatile.Write(ref blRelease, true);
            Assert.True(blError);
            Assert.DoesNotContain("Thread stopped", messages);
        }

        [Fact]
        public void XmlOptionValuesAreStoredAsText()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            BXMLLowLevel.WriteValue(path, "Option\\Text", "a < b & c");
            Assert.Equal("a < b & c", BXMLLowLevel.ReadString(path, "Option\\Text"));

            Type option = typeof(BXMLLowLevel).Assembly.GetType("Binder.XML.Option.BXMLOption");
            FieldInfo file = option.GetField("strPathOptionXml", BindingFlags.NonPublic | BindingFlags.Static);
            file.SetValue(null, path);
            object lastUsed = option.GetMethod("GetValue", new[] { typeof(Enum) }).MakeGenericMethod(typeof(string))
                .Invoke(Activator.CreateInstance(option, true), new[] { Enum.Parse(option.GetNestedType("enValue"), "strPathProgPCLastUsed") });
            file.SetValue(null, null);
            Assert.NotNull(lastUsed);
            Assert.Equal(lastUsed, BXMLLowLevel.ReadString(path, "Option\\strPathProgPCLastUsed"));
            File.Delete(path);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Binder.ZALRONORProgramEditorTime.Common;
using Binder.ZALRONORProgramEditorTime.DTO;
using Binder.ZALRONORProgramEditorTime.Logic;
using Xunit;

namespace MB2ProgramEditorTime.Tests
{
    /// <summary>Job L1: BinderRowManager's program transfer against a real FTP server (pyftpdlib) on 127.0.0.1:21.</summary>
    public class FtpTransferTests
    {
        const string Ip = "127.0.0.1";
        static readonly List<string> CanIDs = new List<string> { "1100", "1102" };

        // Starts pyftpdlib over a temp folder holding the chamber's program slots 1 and 2 (empty).
        static Process StartServer(string root, string user, string password)
        {
            Directory.CreateDirectory(Path.Combine(root, "Program/User0/ProgramTime/1"));
            Directory.CreateDirectory(Path.Combine(root, "Program/User0/ProgramTime/2"));
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"-m pyftpdlib -i {Ip} -p 21 -w -d \"{root}\" -u \"{user}\" -P \"{password}\"") { UseShellExecute = false, RedirectStandardError = true });
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient(Ip, 21).Close(); return server; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            server.Kill();
            throw new Exception("FTP server did not start");
        }

        // Runs a call of the manager and waits for the completion event it raises.
        static T Await<T>(Action<EventHandler<T>> subscribe, Action call)
        {
            T result = default(T);
            ManualResetEvent done = new ManualResetEvent(false);
            subscribe((s, e) => { result = e; done.Set(); });
            call();
            Assert.True(done.WaitOne(20000), typeof(T).Name + " not raised");
            return result;
        }

        static string Temp() { return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")); }

        [Fact]
        public void ProgramIsSentListedGotCopiedAndDeleted()
        {
            string root = Temp(), local = Temp(), slot1 = FTPPaths.ProgramDirectory + "1", slot2 = FTPPaths.ProgramDirectory + "2";
            Process server = StartServer(root, "<FTP_USER>", "<FTP_PASSWORD>");
            try
            {
                BinderRowManager manager = new BinderRowManager();
                BObservableCollection<BinderRow> rows = new BObservableCollection<BinderRow>();
                for (int i = 0; i < 2; i++)
                {
                    BinderRow row = new BinderRow { Time = 600 * (i + 1), Section = i, Repeats = i, Mode = 1 - i };
                    foreach (string id in CanIDs) { row.Value.Add(id, 20.5f + i); row.ToleranceMin.Add(id, -1f); row.ToleranceMax.Add(id, 2.25f); }
                    rows.Add(row);
                }
                manager.Save(rows, local, "Dry heat", CanIDs, null);
                int progressed = 0;
                manager.FileTransferProgressed += (s, e) => progressed = e.FinishedTransactions;

                TransferCompletedEventArgs sent = Await<TransferCompletedEventArgs>(h => manager.SendProgramCompleted += h, () => manager.SendProgram(Ip, local, slot1, CanIDs));
                Assert.True(sent.isSuccesful);
                Assert.Equal(3, progressed);
                Assert.Equal("Dry heat", File.ReadAllLines(Path.Combine(root, "Program/User0/ProgramTime/1/ProgName.txt"))[0]);

                ProgramListEventArgs list = Await<ProgramListEventArgs>(h => manager.ProgramListCreated += h, () => manager.GetListOfPrograms(Ip));
                Assert.Equal(new[] { "Dry heat=1", manager.EmptySlot + "=2" }, list.ListOfPrograms.Select(p => p.Key + "=" + p.Value).OrderBy(p => p.Substring(p.Length - 1)));

                bool[][] track;
                GetProgramCompletedEventArgs got = Await<GetProgramCompletedEventArgs>(h => manager.GetProgramCompleted += h, () => manager.GetProgram(Ip, Temp(), slot1, CanIDs, out track));
                Assert.Equal("Dry heat", got.ProgramName);
                Assert.Equal(2, got.LoadedProgram.Count);
                for (int i = 0; i < 2; i++)
                    foreach (string id in CanIDs)
                        Assert.Equal(new object[] { rows[i].Time, rows[i].Section, rows[i].Repeats, rows[i].Mode, rows[i].Value[id], rows[i].ToleranceMin[id], rows[i].ToleranceMax[id] },
                            new object[] { got.LoadedProgram[i].Time, got.LoadedProgram[i].Section, got.LoadedProgram[i].Repeats, got.LoadedProgram[i].Mode, got.LoadedProgram[i].Value[id], got.LoadedProgram[i].ToleranceMin[id], got.LoadedProgram[i].ToleranceMax[id] });

                // an empty slot has no program to get: a failed transfer
                Assert.Null(Await<GetProgramCompletedEventArgs>(h => manager.GetProgramCompleted += h, () => manager.GetProgram(Ip, Temp(), slot2, CanIDs, out track)).LoadedProgram);

                Assert.True(Await<TransferCompletedEventArgs>(h => manager.CopyProgramCompleted += h, () => manager.CopyPrograms(Ip, slot1, slot2, CanIDs)).isSuccesful);
                foreach (string file in new[] { "ProgName.txt", "1100.tpg", "1102.tpg" })
                    Assert.Equal(File.ReadAllBytes(Path.Combine(root, "Program/User0/ProgramTime/1", file)), File.ReadAllBytes(Path.Combine(root, "Program/User0/ProgramTime/2", file)));

                Assert.True(Await<TransferCompletedEventArgs>(h => manager.DeleteProgramCompleted += h, () => manager.DeleteProgram(Ip, slot1, CanIDs)).isSuccesful);
                Assert.Empty(Directory.GetFiles(Path.Combine(root, "Program/User0/ProgramTime/1")));
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void RefusedLoginComesBackAsFailedTransfer()
        {
            string root = Temp(), slot1 = FTPPaths.ProgramDirectory + "1", slot2 = FTPPaths.ProgramDirectory + "2";
            Process server = StartServer(root, "someone", "else");
            try
            {
                BinderRowManager manager = new BinderRowManager();
                string local = Temp();
                manager.Save(new BObservableCollection<BinderRow>(), local, "Refused", CanIDs, null);
                Assert.False(Await<TransferCompletedEventArgs>(h => manager.SendProgramCompleted += h, () => manager.SendProgram(Ip, local, slot1, CanIDs)).isSuccesful);
                Assert.Null(Await<ProgramListEventArgs>(h => manager.ProgramListCreated += h, () => manager.GetListOfPrograms(Ip)).ListOfPrograms);
                bool[][] track;
                Assert.Null(Await<GetProgramCompletedEventArgs>(h => manager.GetProgramCompleted += h, () => manager.GetProgram(Ip, Temp(), slot1, CanIDs, out track)).LoadedProgram);
                Assert.False(Await<TransferCompletedEventArgs>(h => manager.CopyProgramCompleted += h, () => manager.CopyPrograms(Ip, slot1, slot2, CanIDs)).isSuccesful);
                Assert.False(Await<TransferCompletedEventArgs>(h => manager.DeleteProgramCompleted += h, () => manager.DeleteProgram(Ip, slot1, CanIDs)).isSuccesful);
                Assert.Empty(Directory.GetFiles(Path.Combine(root, "Program/User0/ProgramTime/1")));
            }
            finally
            {
                server.Kill();
                server.WaitForExit();
                Directory.Delete(root, true);
            }
        }
    }
}

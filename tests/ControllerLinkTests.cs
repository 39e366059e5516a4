using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Binder.DORRIRIO;
using Binder.DORRIRIO.ProgIO;
using Binder.DORRIRIO.ProgIO.OpenForm;
using Binder.DORRIRIO.ProgIO.Threads;
using Binder.DORRIRIO.ReadConfig.OpenForm;
using Binder.fDORRIRIO.DeviceSelect;
using Binder.fDORRIRIO.ModBusInfoForm;
using Binder.fDORRIRIO.ProgNoAsk;
using Binder.FileIO;
using Binder.MODBus;
using Binder.MODBus.Telegram;
using Binder.TCPIP.DORRIRIO;
using Binder.ValueTypes;
using Binder.ZALRONORDirect;
using Binder.ZALRONORDirect.TCPIP;
using Binder.ZALRONORProgramEditorTime.Logic;
using Xunit;

namespace MB2ProgramEditorTime.Tests
{
    /// <summary>The stand-in controller of stubs/, started with mono on a free port</summary>
    public class ControllerStub : IDisposable
    {
        public const string MAC = "00-80-A3-00-00-01";
        static readonly string folder = Path.GetDirectoryName(typeof(ControllerStub).Assembly.Location);
        public static readonly string Ini = Path.Combine(folder, "MB2ControllerStub.ini");
        public readonly int Port = FreePort();
        readonly Process process;

        public ControllerStub() : this(null) { }

        /// <summary>A stand-in that serves the config ini at the path given (null: its own)</summary>
        internal ControllerStub(string config)
        {
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "MB2ControllerStub.exe") + "\" " + Port + (config == null ? "" : " \"" + config + "\"")) { UseShellExecute = false, RedirectStandardOutput = true });
            while (!process.StandardOutput.ReadLine().Contains("listening")) { }
        }

        public string Device { get { return DeviceAt(Port); } }
        public static string DeviceAt(int port) { return "IP:127.000.000.001 Port:" + port + " MAC:" + MAC; }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose() { process.Kill(); process.WaitForExit(); }
    }

    public class ControllerLinkTests : IClassFixture<ControllerStub>
    {
        readonly ControllerStub stub;
        public ControllerLinkTests(ControllerStub stub) { this.stub = stub; }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++) Thread.Sleep(20);
            Assert.True(done());
        }

        BMB2.stDORRIRIO Device(string comPort)
        {
            BMB2.stDORRIRIO device = new BMB2().stMB2Init();
            device.strCOMPort = comPort;
            device.strPathConfigIni = ControllerStub.Ini;
            return device;
        }

        BMB2ProgIOThreads Run(Func<BMB2ProgIOThreads, bool> start, int progNo, BMB2ProgIO.stMB2Prog prog = default(BMB2ProgIO.stMB2Prog))
        {
            BMB2ProgIOThreads thread = new BMB2ProgIOThreads { SetProgNo = progNo, SetstMB2ProgInfo = prog };
            Assert.False(start(thread));
            WaitFor(() => thread.GetDone);
            return thread;
        }

        static BMB2ProgIO.stMB2Prog Program(string name, int sections)
        {
            BMB2ProgIO.stMB2Prog prog = new BMB2ProgIO.stMB2Prog { strProgName = name, stSection = new BMB2ProgIO().GetInitialSections(sections, 2) };
            for (int i = 0; i < sections; i++)
            {
                BMB2ProgIO.stMB2ProgSection s = prog.stSection[i];
                s.flSetPoint[0] = 293.15f + 20 * i; s.flSetPoint[1] = 50.5f + i;
                s.flTolMin[0] = -1.5f; s.flTolMin[1] = -5f - i; s.flTolMax[0] = 2.25f; s.flTolMax[1] = 5f;
                s.blTracks[i * 7] = true;
                prog.stSection[i].dt32SectionTime = new DateTime().AddSeconds(3600 * (i + 1) + 30);
                prog.stSection[i].ui8RepeatCycles = (byte)(i == 2 ? 3 : 255);
                prog.stSection[i].ui8TargetSection = (byte)(i == 2 ? 1 : 0);
                prog.stSection[i].ui32WeekDay = (uint)i;
                prog.stSection[i].ui32Jump = (uint)(i % 2);
            }
            return prog;
        }

        static string[] Describe(BMB2ProgIO.stMB2Prog prog)
        {
            return prog.stSection.Select(s => string.Join(" ", s.flSetPoint.Concat(s.flTolMin).Concat(s.flTolMax)) + " " + s.dt32SectionTime.Ticks + " "
                + string.Concat(s.blTracks.Select(t => t ? "1" : "0")) + " " + s.ui8RepeatCycles + " " + s.ui8TargetSection + " " + s.ui32WeekDay + " " + s.ui32Jump).ToArray();
        }

        [Fact]
        public void ConfigIsReadIntoTheMacIniAndTheValuesAreBuiltFromIt()
        {
            BMB2ReadConfigOpenForm config = new BMB2ReadConfigOpenForm();
            Assert.False(config.ReadAPTCOM3ConfigStartThread(Device(stub.Device)));
            WaitFor(() => config.GetDone);
            Assert.Equal(Path.Combine(BFileIO.GetExePath, "Config", "MAC-" + ControllerStub.MAC + ".ini"), config.GetPathConfig);
            Assert.Equal(File.ReadAllText(ControllerStub.Ini).Trim(), File.ReadAllText(config.GetPathConfig).Trim());

            ValueReadEventArgs read = null;
            ChamberSpecificValueManager values = new ChamberSpecificValueManager();
            values.ReadFinished += (s, e) => read = e;
            values.ReadMB2ValuesFromChamber(new ChamberData { PathIni = config.GetPathConfig });
            WaitFor(() => read != null);
            Assert.Equal(new[] { "0x1100 Temperature 293.15 233.15 453.15 Temperature", "0x1102 Humidity 50 10 98 HumidityRelative" },
                read.ListSettings.Select(v => string.Join(" ", v.ModbusAddress, v.DisplayName, v.StandardValue, v.LimitLow, v.LimitHigh, (Binder.Converter.Units.BConverterUnits.enUnitCANID)v.Unit)));
        }

        [Fact]
        public void ConfigFillingTheWholeRangeIsReadWhole()
        {
            string ini = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini"), text = File.ReadAllText(ControllerStub.Ini).Trim();
            File.WriteAllText(ini, text + "\r\n;" + new string('x', 0x2800 - text.Length - 3));     // 0x5000-0x63FF, two characters a register
            using (ControllerStub full = new ControllerStub(ini))
            {
                BMB2ReadConfigOpenForm config = new BMB2ReadConfigOpenForm();
                Assert.False(config.ReadAPTCOM3ConfigStartThread(Device(full.Device)));
                WaitFor(() => config.GetDone);
                Assert.Equal(File.ReadAllText(ini), File.ReadAllText(config.GetPathConfig));
                File.WriteAllText(config.GetPathConfig, text);                                  // the stand-in's own config again
            }
            File.Delete(ini);
        }

        [Fact]
        public void SentProgramComesBackEqualWithTheSetPointAddressesOfTheConfig()
        {
            BMB2ProgIO.stMB2Prog sent = Program("Climate test", 3);
            Assert.False(Run(t => t.ProgSendStartThread(Device(stub.Device)), 1, sent).GetblError);

            BMB2ProgIOThreads get = Run(t => t.ProgGetStartThread(Device(stub.Device)), 1);
            Assert.False(get.GetblError);
            BMB2ProgIO.stMB2Prog got = get.GetstMB2ProgInfo;
            Assert.Equal(new object[] { "Climate test", (ushort)3 }, new object[] { got.strProgName, got.ui16ProgStepsCountGet });
            Assert.Equal(Describe(sent), Describe(got));
            Assert.All(got.stSection, s => Assert.Equal(new[] { "0x1100", "0x1102" }, s.strMODBusAddressWriteSP));
        }

        [Fact]
        public void DeletedProgramIsReportedEmpty()
        {
            Assert.False(Run(t => t.ProgSendStartThread(Device(stub.Device)), 2, Program("To delete", 1)).GetblError);
            Assert.False(Run(t => t.ProgDeleteStartThread(Device(stub.Device)), 2).GetblError);

            BMB2ProgIOThreads get = Run(t => t.ProgGetStartThread(Device(stub.Device)), 2);
            Assert.True(get.GetblError);
            Assert.Equal("Time program 3 is empty.", get.GetstMB2ProgInfo.strError);
        }

        [Fact]
        public void ExceptionRepliesAndADeadPortComeBackAsErrors()
        {
            Assert.Contains("Invalid Parameter Address", new BMODBus().ReadValue(stub.Device, 1, 0x7000, BValueTypes.enValueType.TypeWordUInt16).strErrorMessage);
            Assert.Contains("Invalid Parameter Address", new BMODBus().WriteValue(stub.Device, 1, 0x5000, BValueTypes.enValueType.TypeWordUInt16, "1").strErrorMessage);
            Assert.NotNull(new BMODBus().ReadValue(stub.Device, 1, 0x10000, BValueTypes.enValueType.TypeWordUInt16).strErrorMessage);
            Assert.NotNull(new BMODBus().WriteValue(stub.Device, 1, -1, BValueTypes.enValueType.TypeWordUInt16, "1").strErrorMessage);
            Assert.Contains("Invalid Function", new BMODBusTelegram().Read(stub.Device, BMODBusTelegram.enTelegramType.ReadNWords04, BValueTypes.enValueType.TypeInt16, 1, 0, 1).strErrorMessage);
            Assert.True(new BTCPIPMB2().CheckIfDORRIRIO(stub.Device, 1));

            string dead = ControllerStub.DeviceAt(ControllerStub.FreePort());
            Assert.False(new BTCPIPMB2().CheckIfDORRIRIO(dead, 1));
            BMB2ProgIOThreads get = Run(t => t.ProgGetStartThread(Device(dead)), 0);
            Assert.True(get.GetblError);
            Assert.Equal("Selecting program 1 failed.", get.GetstMB2ProgInfo.strError);

            BMB2ReadConfigOpenForm config = new BMB2ReadConfigOpenForm();
            config.ReadAPTCOM3ConfigStartThread(Device(dead));
            WaitFor(() => config.GetDone);
            Assert.Null(config.GetPathConfig);
        }

        [Fact]
        public void EveryValueTypeWrittenReadsBackAsItself()
        {
            foreach (var written in new[] { Tuple.Create(BValueTypes.enValueType.TypeFloat32, "-3.5"), Tuple.Create(BValueTypes.enValueType.TypeFloat32LowHigh, "-3.5"),
                Tuple.Create(BValueTypes.enValueType.TypeUInt32LowHigh, "305419896"), Tuple.Create(BValueTypes.enValueType.TypeInt16, "-2") })
            {
                Assert.Null(new BMODBus().WriteValue(stub.Device, 1, 0x1010, written.Item1, written.Item2).strErrorMessage);
                Assert.Equal(written.Item2, new BMODBus().ReadValue(stub.Device, 1, 0x1010, written.Item1).strValue);
            }
        }

        [Fact]
        public void Float32LowHighIsFloat32WithItsRegistersSwapped()
        {
            // -3.5 as Float32 stands in the registers 0000 60C0, as Float32LowHigh in 60C0 0000 (written here as UInt32 0x60C00000)
            Assert.Null(new BMODBus().WriteValue(stub.Device, 1, 0x1010, BValueTypes.enValueType.TypeUInt32, "1623195648").strErrorMessage);
            Assert.Equal("-3.5", new BMODBus().ReadValue(stub.Device, 1, 0x1010, BValueTypes.enValueType.TypeFloat32LowHigh).strValue);
        }

        [Fact]
        public void SecondOperationOfAThreadObjectIsDoneOnlyWhenItIsDone()
        {
            BMB2ProgIOThreads thread = Run(t => t.ProgSendStartThread(Device(stub.Device)), 4, Program("Twice", 2));
            Assert.False(thread.ProgGetStartThread(Device(stub.Device)));
            Assert.False(thread.GetDone);
            WaitFor(() => thread.GetDone);
            Assert.Equal("Twice", thread.GetstMB2ProgInfo.strProgName);
        }

        [Fact]
        public void FailedGetInTheProgressWindowIsReportedAsError()
        {
            BMB2ProgIO.stMB2Prog prog;
            Assert.True(new BMB2ProgIOOpenForm().ProgGetOpenForm(Device(ControllerStub.DeviceAt(ControllerStub.FreePort())), 0, out prog));
        }

        [Fact]
        public void FailedDeleteAndSendInTheProgressWindowAreReportedAsErrors()
        {
            string dead = ControllerStub.DeviceAt(ControllerStub.FreePort());
            Assert.True(new BMB2ProgIOOpenForm().ProgDeleteOpenForm(Device(dead), 0));
            Assert.True(new BMB2ProgIOOpenForm().ProgSendOpenForm(Device(dead), 0, Program("Lost", 1)));
        }

        /// <summary>A ZALRONORDirect device on a free port that answers each request line with answer(request)</summary>
        static TcpListener ZalronorDirectDevice(Func<string, string> answer)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            string body = answer(new StreamReader(stream).ReadLine());
                            byte[] reply = Encoding.ASCII.GetBytes(body.Length + "\r\n" + body);
                            stream.Write(reply, 0, 1);      // the length in two pieces
                            Thread.Sleep(200);
                            stream.Write(reply, 1, reply.Length - 1);
                        }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return listener;
        }

        [Fact]
        public void ProgressWindowWithNothingToStartClosesNotOK()
        {
            BfMB2ModBusInfoForm form = new BfMB2ModBusInfoForm { SetFunction = BfMB2ModBusInfoForm.enMB2Function.DeleteAllProg, SetstMB2Device = Device(stub.Device) };
            bool blHung = false;
            System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 5000 };
            guard.Tick += (s, e) => { guard.Stop(); blHung = true; form.Close(); };
            guard.Start();
            form.ShowDialog();
            guard.Dispose();
            Assert.False(blHung);
            Assert.False(form.GetOK);
            form.Dispose();
        }

        [Fact]
        public void ZalronorDirectRepliesArriveWholeAndCanIdsAfterABlankAreAsked()
        {
            TcpListener listener = ZalronorDirectDevice(request => request.StartsWith("ConfigGetAPTCOMPolling") ? "ChamberName=KMF\r\nTemperature= ID0x00001100" : request.Split(':')[1] + ":Befehl=Temperature");
            string[] lines, names, values, canIds;
            Assert.Null(new BBCWDirect().GetAPTCOM3CfgFileInfos(ControllerStub.DeviceAt(((IPEndPoint)listener.LocalEndpoint).Port), out lines, out names, out values, out canIds));
            listener.Stop();
            Assert.Equal(new[] { "KMF", "ID0x00001100" }, values);
            Assert.Equal(new[] { "Befehl=Temperature\r\n" }, canIds);
        }

        [Fact]
        public void ZalronorDirectRepliesWithoutTheAskedPartComeBackAsErrors()
        {
            TcpListener listener = ZalronorDirectDevice(request => request.StartsWith("ConfigGetAPTCOMPolling") ? "Temperature= ID0x00001100"
                : request.StartsWith("ZALRONORDirectGetCANIDInfo") ? "HexAdress=0x1100\r\nLimitLow=ID0x00001101\r\nLimitHigh=100\r\nReadWrite=rw"
                : request == "CANIDGetValue:00001100" ? "CANIDGetValue:00001100:20.5" : "CANIDGetValue:00001101");   // the limit's value is missing
            string device = ControllerStub.DeviceAt(((IPEndPoint)listener.LocalEndpoint).Port);
            string[] lines;
            Assert.NotNull(new BBCWDirectTCPIP().ZALRONORDirectGetAPTCOM3ConfigFile(device, out lines));
            Assert.Equal("Missing Value", new BBCWDirect().ValueReceive(device, "ID0x00001100").strErrorMessage);
            listener.Stop();
        }

        static void OnDialog<T>(Action<T> act) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null) return;
                Application.Idle -= idle;
                act(form);
            };
            Application.Idle += idle;
        }

        static void Click(Form form, string button) { ((Button)form.Controls.Find(button, true)[0]).PerformClick(); }

        [Fact]
        public void DeviceDialogHandsOnTheDeviceStringAndProgramNumberDialogTheZeroBasedNumber()
        {
            string refused = null;
            OnDialog<BfMB2DeviceSelect>(f =>
            {
                f.Controls.Find("tbIP", true)[0].Text = "127.0.1";
                f.Controls.Find("tbMAC", true)[0].Text = ControllerStub.MAC;
                Click(f, "btOK");
                refused = f.Controls.Find("lbError", true)[0].Text;
                f.Controls.Find("tbIP", true)[0].Text = "127.0.0.1";
                Click(f, "btOK");
            });
            BMB2.stDORRIRIO device = new BMB2().SelectedDeviceDialogStart();
            Assert.NotEmpty(refused);
            Assert.Equal(new object[] { ControllerStub.DeviceAt(10001), "127.000.000.001", (byte)1, true, false },
                new object[] { device.strCOMPort, device.strIP, device.btMODBusSlaveAddress, device.blNewSelected, device.blError });

            OnDialog<BfMB2DeviceSelect>(f => Click(f, "btCancel"));
            Assert.False(new BMB2().SelectedDeviceDialogStart().blNewSelected);

            OnDialog<BfMB2ProgNoAsk>(f => { ((NumericUpDown)f.Controls.Find("nudProgNo", true)[0]).Value = 3; Click(f, "btOK"); });
            Assert.Equal(2, new BMB2().AskProgNo(false, 0));
            OnDialog<BfMB2ProgNoAsk>(f => Click(f, "btCancel"));
            Assert.Equal(-1, new BMB2().AskProgNo(false, 0));
        }
    }
}

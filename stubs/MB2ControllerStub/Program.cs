// MB2ControllerStub: a stand-in for the MB2 ("DORRIRIO") controller of a climate chamber, a device we don't have.
// It listens on 127.0.0.1:<port> and answers the MODBus RTU frames (over TCP) that BMODBusTelegram sends:
// 03 read words, 06 write word, 16 write words, CRC checked (no answer to a bad CRC), an exception reply
// (01 function, 02 address) for what it does not serve. Registers:
//   0x0000       serial number 3370001 (BTCPIPMB2.CheckIfDORRIRIO: serial / 10000 == 337)
//   0x1000-23FF  program transfer registers as DORRIRIO_MODBusAddress.txt lays them out; the control word
//                (0x1000, low word first) with CommandSet 0x80 runs ProgStartRead 0x0B, ProgStartWrite 0x0C or
//                ProgDelete 0x06 on the program slot in ProgramNo (0x1004), then reads back without 0x80;
//                Errorcode (0x1002) is 1 for an empty slot
//   0x5000-63FF  the config ini text (MB2ControllerStub.ini beside the exe, or the file given), two characters per word
// It also answers discovery broadcasts from this machine (senders 127.x or 0.0.0.0): "GetConfigDirect" on UDP 9001 (chamber answer) and
// the XPort query on UDP 30718.
// Start: mono MB2ControllerStub.exe <port> [config.ini]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

class Program
{
    const string strMAC = "00-80-A3-00-00-01";
    const int i32ControlWord = 0x1000, i32ErrorCode = 0x1002, i32ProgramNo = 0x1004, i32TransferStart = 0x1003, i32TransferEnd = 0x2400;
    const int i32ConfigStart = 0x5000, i32ConfigEnd = 0x6400;

    static readonly ushort[] regs = new ushort[0x10000];
    static readonly Dictionary<int, ushort[]> slots = new Dictionary<int, ushort[]>();
    static int i32Port;
    static string strConfig;

    static void Main(string[] args)
    {
        i32Port = int.Parse(args[0]);
        strConfig = File.ReadAllText(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MB2ControllerStub.ini"));
        regs[0] = 3370001 >> 16; regs[1] = 3370001 & 0xFFFF;
        byte[] btConfig = Encoding.ASCII.GetBytes(strConfig);
        for (int i = 0; i < btConfig.Length; i++)
            regs[i32ConfigStart + i / 2] |= (ushort)(btConfig[i] << (i % 2 == 0 ? 8 : 0));

        Answer(9001, bt => Encoding.ASCII.GetString(bt).StartsWith("GetConfigDirect") ? Encoding.ASCII.GetBytes(ChamberAnswer()) : null);
        Answer(30718, bt => bt.Length == 4 && bt[3] == 0xF6 ? XPortAnswer() : null);

        TcpListener listener = new TcpListener(IPAddress.Loopback, i32Port);
        listener.Start();
        Console.WriteLine("MB2 controller stand-in listening on 127.0.0.1:" + i32Port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static string ChamberAnswer()
    {
        return "IP:127.000.000.001 Port:" + i32Port + " MAC:" + strMAC + " Chambertype:" + Ini("ChamberType") + " Controllertype:DORRIRIO"
            + " COMType:DORRIRIO TCP/IP ProgramController:" + Ini("Enable") + "\r\n";
    }

    static byte[] XPortAnswer()
    {
        byte[] bt = new byte[30];
        bt[3] = 0xF7;                                           // XPort: answer to the query 0xF6, MAC at the end
        string[] strHex = strMAC.Split('-');
        for (int i = 0; i < 6; i++)
            bt[24 + i] = Convert.ToByte(strHex[i], 16);
        return bt;
    }

    static string Ini(string strKey)
    {
        return Regex.Match(strConfig, "^" + strKey + "=(.*?)\r?$", RegexOptions.Multiline).Groups[1].Value;
    }

    static void Answer(int i32UDPPort, Func<byte[], byte[]> answer)
    {
        UdpClient udp;
        try { udp = new UdpClient(new IPEndPoint(IPAddress.Any, i32UDPPort)); }
        catch (SocketException ex) { Console.WriteLine("UDP " + i32UDPPort + ": " + ex.Message); return; }
        new Thread(() =>
        {
            while (true)
            {
                IPEndPoint ipeSender = new IPEndPoint(IPAddress.Any, 0);
                byte[] btAnswer = answer(udp.Receive(ref ipeSender));
                if (btAnswer != null && (IPAddress.IsLoopback(ipeSender.Address) || ipeSender.Address.Equals(IPAddress.Any)))   // answers stay on this machine (0.0.0.0: a sender in the namespace)
                    udp.Send(btAnswer, btAnswer.Length, ipeSender);
            }
        }) { IsBackground = true }.Start();
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            byte[] bt = new byte[300];
            int i32Count = 0, i32Length = 8;
            while (i32Count < i32Length)
            {
                int i32Read = stream.Read(bt, i32Count, bt.Length - i32Count);
                if (i32Read <= 0)
                    return;
                i32Count += i32Read;
                if (i32Count >= 7)
                    i32Length = bt[1] == 16 ? 9 + bt[6] : bt[1] == 3 || bt[1] == 6 ? 8 : i32Count;
            }
            if (Crc(bt, i32Length) != (bt[i32Length - 2] | bt[i32Length - 1] << 8))
                return;
            byte[] btAnswer;
            lock (regs)
                btAnswer = Execute(bt);
            Array.Resize(ref btAnswer, btAnswer.Length + 2);
            int i32Crc = Crc(btAnswer, btAnswer.Length);
            btAnswer[btAnswer.Length - 2] = (byte)i32Crc;
            btAnswer[btAnswer.Length - 1] = (byte)(i32Crc >> 8);
            stream.Write(btAnswer, 0, btAnswer.Length);
        }
    }

    static byte[] Execute(byte[] bt)
    {
        int i32Address = bt[2] << 8 | bt[3], i32Words = bt[1] == 6 ? 1 : bt[4] << 8 | bt[5];
        bool blRead = In(i32Address, i32Words, 0, 2) || In(i32Address, i32Words, i32ControlWord, i32TransferEnd) || In(i32Address, i32Words, i32ConfigStart, i32ConfigEnd);
        if (bt[1] != 3 && bt[1] != 6 && bt[1] != 16)
            return new byte[] { bt[0], (byte)(bt[1] | 0x80), 1 };
        if (bt[1] == 3 ? !blRead : !In(i32Address, i32Words, i32ControlWord, i32TransferEnd))
            return new byte[] { bt[0], (byte)(bt[1] | 0x80), 2 };
        if (bt[1] == 3)
        {
            byte[] btAnswer = new byte[3 + 2 * i32Words];
            btAnswer[0] = bt[0]; btAnswer[1] = 3; btAnswer[2] = (byte)(2 * i32Words);
            for (int i = 0; i < i32Words; i++)
            {
                btAnswer[3 + 2 * i] = (byte)(regs[i32Address + i] >> 8);
                btAnswer[4 + 2 * i] = (byte)regs[i32Address + i];
            }
            return btAnswer;
        }
        int i32Data = bt[1] == 6 ? 4 : 7;
        for (int i = 0; i < i32Words; i++)
            regs[i32Address + i] = (ushort)(bt[i32Data + 2 * i] << 8 | bt[i32Data + 2 * i + 1]);
        if (i32Address <= i32ControlWord + 1 && i32Address + i32Words > i32ControlWord)
            Command();
        return new byte[] { bt[0], bt[1], bt[2], bt[3], bt[4], bt[5] };
    }

    static bool In(int i32Address, int i32Words, int i32Start, int i32End)
    {
        return i32Address >= i32Start && i32Address + i32Words <= i32End;
    }

    static void Command()
    {
        int i32Command = regs[i32ControlWord] | regs[i32ControlWord + 1] << 16;
        if ((i32Command & 0x80) == 0)
            return;
        int i32Slot = regs[i32ProgramNo], i32Words = i32TransferEnd - i32TransferStart;
        bool blFull = slots.ContainsKey(i32Slot);
        switch (i32Command & 0x7F)
        {
            case 0x0C:
                ushort[] slot = new ushort[i32Words];
                Array.Copy(regs, i32TransferStart, slot, 0, i32Words);
                slots[i32Slot] = slot;
                blFull = true;
                break;
            case 0x0B:
                Array.Clear(regs, i32TransferStart, i32Words);
                if (blFull)
                    Array.Copy(slots[i32Slot], 0, regs, i32TransferStart, i32Words);
                regs[i32ProgramNo] = (ushort)i32Slot;
                break;
            case 0x06:
                slots.Remove(i32Slot);
                break;
        }
        regs[i32ErrorCode] = (ushort)(blFull ? 0 : 1);
        regs[i32ControlWord] = (ushort)(i32Command & 0x7F);
        regs[i32ControlWord + 1] = 0;
    }

    static int Crc(byte[] bt, int i32Length)
    {
        int i32Crc = 0xFFFF;
        for (int i = 0; i < i32Length - 2; i++)
        {
            i32Crc ^= bt[i];
            for (int j = 0; j < 8; j++)
                i32Crc = (i32Crc & 1) != 0 ? (i32Crc >> 1) ^ 0xA001 : i32Crc >> 1;
        }
        return i32Crc;
    }
}

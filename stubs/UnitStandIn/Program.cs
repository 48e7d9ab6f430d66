// Stand-in for the LPG telemetry unit on its USB serial port, for running the project here.
// A Modbus RTU slave on the unit's end of a pseudo-terminal pair (stubs/with-unit.sh starts it):
// one space of 16-bit registers, read with 04 and written with 06/16, and one space of coils, read
// with 01 and written with 05. It answers from its memory, loaded at start from the memory file
// (stubs/unit-memory.txt), which writes change. Other functions, bad CRCs and other unit ids get no
// answer; broadcasts (unit 0 and 0xFF) are carried out and never answered. While it runs it lists
// its port in the registry the way the unit's USB bridge driver does, and removes it on SIGTERM/SIGINT.
// Usage: mono UnitStandIn.exe <pty of the unit's end> <memory file>
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Mono.Unix;
using Mono.Unix.Native;

namespace UnitStandIn
{
    public static class Program
    {
        private const string PortsKey = @"HARDWARE\DEVICEMAP\SERIALCOMM";
        private const string PortValueName = @"\Device\Silabser0";
        // The program's end of the pty pair, as with-unit.sh links it
        private const string PortName = "/dev/ttyUSB0";
        // A pause this long (ms) between bytes drops an unfinished request
        private const int FrameGap = 3;

        private static readonly ushort[] _registers = new ushort[65536];
        private static readonly bool[] _coils = new bool[65536];
        private static byte _unitId = 1;
        private static ushort _unitIdRegister = 0xF000;

        public static int Main(string[] args)
        {
            LoadMemory(args[1]);
            var port = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            new Thread(() => Serve(port)) { IsBackground = true }.Start();

            using (var key = Registry.LocalMachine.CreateSubKey(PortsKey))
                key.SetValue(PortValueName, PortName);
            Console.WriteLine("ready: unit " + _unitId + " on " + args[0]);

            UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGINT) });

            using (var key = Registry.LocalMachine.OpenSubKey(PortsKey, true))
                key.DeleteValue(PortValueName, false);
            Console.WriteLine("stopped");
            return 0;
        }

        /// <summary>
        /// Reads requests, answers each in one write as soon as it is complete
        /// </summary>
        private static void Serve(FileStream port)
        {
            var buffer = new List<byte>();
            var chunk = new byte[512];
            var sinceLastByte = Stopwatch.StartNew();

            while (true)
            {
                int count;
                try
                {
                    count = port.Read(chunk, 0, chunk.Length);
                }
                catch (IOException)
                {
                    // the pty pair is gone (socat stopped): nothing more comes
                    return;
                }
                if (count <= 0)
                {
                    Thread.Sleep(1);
                    continue;
                }
                if (sinceLastByte.ElapsedMilliseconds > FrameGap) buffer.Clear();
                sinceLastByte.Restart();
                for (int i = 0; i < count; i++) buffer.Add(chunk[i]);

                while (buffer.Count >= 2)
                {
                    int length = RequestLength(buffer);
                    if (length == 0)
                    {
                        // unknown function: its length is unknown too, so drop what came
                        buffer.Clear();
                        break;
                    }
                    if (buffer.Count < length) break;

                    var request = buffer.GetRange(0, length).ToArray();
                    buffer.RemoveRange(0, length);
                    var answer = Answer(request);
                    if (answer != null)
                    {
                        port.Write(answer, 0, answer.Length);
                        port.Flush();
                    }
                }
            }
        }

        /// <summary>
        /// Length of the request at the buffer's start, from its function code; 0 for other functions
        /// </summary>
        private static int RequestLength(List<byte> buffer)
        {
            switch (buffer[1])
            {
                case 1:
                case 4:
                case 5:
                case 6:
                    return 8;
                case 16:
                    return buffer.Count < 7 ? 9 : 9 + buffer[6];
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Carries out one request; returns the answer with its CRC, or null when none is due
        /// </summary>
        private static byte[] Answer(byte[] request)
        {
            int length = request.Length;
            ushort crc = Crc(request, length - 2);
            if (request[length - 2] != (byte)crc || request[length - 1] != (byte)(crc >> 8)) return null;

            bool broadcast = request[0] == 0 || request[0] == 0xFF;
            if (!broadcast && request[0] != _unitId) return null;

            var address = (ushort)(request[2] << 8 | request[3]);
            var quantityOrValue = (ushort)(request[4] << 8 | request[5]);
            var answer = new List<byte> { request[0], request[1] };

            switch (request[1])
            {
                case 1:
                    var bits = new byte[(quantityOrValue + 7) / 8];
                    for (int i = 0; i < quantityOrValue; i++)
                        if (_coils[(ushort)(address + i)]) bits[i / 8] |= (byte)(1 << (i % 8));
                    answer.Add((byte)bits.Length);
                    answer.AddRange(bits);
                    break;
                case 4:
                    answer.Add((byte)(quantityOrValue * 2));
                    for (int i = 0; i < quantityOrValue; i++)
                    {
                        ushort value = _registers[(ushort)(address + i)];
                        answer.Add((byte)(value >> 8));
                        answer.Add((byte)value);
                    }
                    break;
                case 5:
                    _coils[address] = quantityOrValue == 0xFF00;
                    answer.AddRange(new[] { request[2], request[3], request[4], request[5] });
                    break;
                case 6:
                    WriteRegister(address, quantityOrValue);
                    answer.AddRange(new[] { request[2], request[3], request[4], request[5] });
                    break;
                case 16:
                    for (int i = 0; i < quantityOrValue; i++)
                        WriteRegister((ushort)(address + i), (ushort)(request[7 + 2 * i] << 8 | request[8 + 2 * i]));
                    answer.AddRange(new[] { request[2], request[3], request[4], request[5] });
                    break;
            }

            if (broadcast) return null;
            crc = Crc(answer.ToArray(), answer.Count);
            answer.Add((byte)crc);
            answer.Add((byte)(crc >> 8));
            return answer.ToArray();
        }

        private static void WriteRegister(ushort address, ushort value)
        {
            _registers[address] = value;
            if (address == _unitIdRegister) _unitId = (byte)value;
        }

        /// <summary>
        /// Modbus CRC-16 (polynomial 0xA001 reflected, start 0xFFFF) of the first count bytes
        /// </summary>
        private static ushort Crc(byte[] bytes, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= bytes[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        /// <summary>
        /// Loads the memory file; its format is described at its top
        /// </summary>
        private static void LoadMemory(string path)
        {
            foreach (var rawLine in File.ReadAllLines(path))
            {
                var line = rawLine.Split('#')[0].Trim();
                if (line.Length == 0) continue;
                var parts = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
                var rest = parts.Length > 2 ? parts[2] : "";

                if (parts[0] == "id")
                {
                    _unitId = byte.Parse(parts[1]);
                    continue;
                }
                var address = ushort.Parse(parts[1], NumberStyles.HexNumber);
                switch (parts[0])
                {
                    case "idreg":
                        _unitIdRegister = address;
                        break;
                    case "reg":
                        foreach (var value in rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                            _registers[address++] = ushort.Parse(value, NumberStyles.HexNumber);
                        break;
                    case "coil":
                        _coils[address] = rest == "1";
                        break;
                    case "text":
                        for (int i = 0; i < rest.Length; i++)
                            _registers[address + i / 2] |= (ushort)((byte)rest[i] << (i % 2 * 8));
                        break;
                    case "time":
                        var time = DateTime.ParseExact(rest, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        uint packed = (uint)(time.Second | time.Minute << 6 | time.Hour << 12 | time.Day << 17
                            | time.Month << 22 | (time.Year - 2000) << 26);
                        _registers[address] = (ushort)packed;
                        _registers[address + 1] = (ushort)(packed >> 16);
                        _registers[address + 2] = 0;
                        break;
                    default:
                        throw new FormatException("Unknown memory line: " + rawLine);
                }
            }
            _registers[_unitIdRegister] = _unitId;
        }
    }
}

// Stand-in for the pet-microchip reader, not part of the program: answers the reader's serial
// protocol (../../shared/design.md) on stdin/stdout. stubs/reader joins it to a pseudo-terminal
// through socat. It keeps one chip in its memory; a write changes that chip, and a full firmware
// load changes the application it reports.
using System;
using System.Collections.Generic;
using System.IO;

namespace ReaderSim
{
    public static class Program
    {
        static int app_id = 2, app_version = 3;
        static byte[] fdxb, uid = new byte[4], phones = Hex("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");
        static bool phone_memory = true;
        static string fail = "";
        static byte[] image;
        static int image_received;

        public static int Main(string[] args)
        {
            for (int i = 0; i < args.Length; i++) {
                switch (args[i]) {
                    case "--app": app_id = int.Parse(args[++i]); break;
                    case "--version": app_version = int.Parse(args[++i]); break;
                    case "--fdxb": fdxb = Hex(args[++i]); break;
                    case "--uid": uid = Hex(args[++i]); break;
                    case "--phones": phones = Hex(args[++i]); break;
                    case "--fail": fail = args[++i]; break;
                    case "--no-phone-memory": phone_memory = false; break;
                    default: Console.Error.WriteLine("ReaderSim: unknown option " + args[i]); return 2;
                }
            }
            Stream input = Console.OpenStandardInput();
            Stream output = Console.OpenStandardOutput();
            byte[] body;
            while ((body = ReadFrame(input)) != null) {
                byte[] answer = Answer(body);
                output.Write(answer, 0, answer.Length);
                output.Flush();
            }
            return 0;
        }

        /// <summary>Reads one FE 00 … FE 01 frame and returns its body with doubled FE undone; null at the end of input.</summary>
        static byte[] ReadFrame(Stream input)
        {
            List<byte> body = null;
            int b;
            while ((b = input.ReadByte()) != -1) {
                if (b != 0xFE) {
                    if (body != null) body.Add((byte)b);
                    continue;
                }
                int next = input.ReadByte();
                if (next == 0x00) body = new List<byte>();
                else if (next == 0x01 && body != null) return body.ToArray();
                else if (next == 0xFE && body != null) body.Add(0xFE);
                else if (next == -1) break;
            }
            return null;
        }

        static byte[] Answer(byte[] body)
        {
            if (body.Length == 0) return new byte[] { 0x80 };
            switch (body[0]) {
                case 0x04:
                    return new byte[] { 0x84, (byte)app_id, (byte)app_version };
                case 0x03:
                    if (body.Length > 1 && body[1] == 0x0C) return Write(body);
                    if (fdxb == null) return new byte[] { 0x7E };
                    if (!phone_memory) return Concat(new byte[] { 0x13 }, fdxb);
                    return Concat(new byte[] { 0x10 }, fdxb, phones, uid);
                case 0x05:
                    if (fail == "lock" || body.Length < 3) return new byte[0];
                    image = new byte[(body[1] << 8) | body[2]];
                    image_received = 0;
                    return new byte[] { 0x85 };
                case 0x06:
                    int offset = body.Length < 3 ? -1 : (body[1] << 8) | body[2];
                    int length = body.Length - 3;
                    if (fail == "slice" || image == null || offset < 0 || offset + length > image.Length) return new byte[] { 0x00 };
                    Array.Copy(body, 3, image, offset, length);
                    image_received += length;
                    return new byte[] { 0x86 };
                case 0x07:
                    if (image == null || image_received < image.Length) return new byte[] { 0x00 };
                    if (image.Length >= 2) {
                        app_id = image[0];
                        app_version = image[1];
                    }
                    image = null;
                    return new byte[] { 0x87 };
            }
            return new byte[] { 0x00 };
        }

        /// <summary>Body 03 0C slot, 8 phone bytes (16 for slot 2), 4 UID, 8 FDX-B.</summary>
        static byte[] Write(byte[] body)
        {
            if (fdxb == null) return new byte[] { 0x7E };
            int slot = body.Length > 2 ? body[2] : -1;
            int count = slot == 2 ? 16 : 8;
            if (slot < 0 || slot > 2 || body.Length != 3 + count + 4 + 8) return new byte[] { 0x00 };
            Array.Copy(body, 3, phones, slot == 1 ? 8 : 0, count);
            return new byte[] { 0x80 };
        }

        static byte[] Concat(params byte[][] parts)
        {
            MemoryStream ms = new MemoryStream();
            foreach (byte[] part in parts) ms.Write(part, 0, part.Length);
            return ms.ToArray();
        }

        static byte[] Hex(string text)
        {
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(text.Substring(2 * i, 2), 16);
            return bytes;
        }
    }
}

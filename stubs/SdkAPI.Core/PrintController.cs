// Replaces the printer SDK's PrintController. SendZplOverRaw and SendZplOverTcp do the real work
// over TCP; SendZplUSB stands in for a USB printer and writes what it would send to a file.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SdkAPI.Core
{
    public static class PrintController
    {
        public static void SendZplOverRaw(string address, string zpl, int port, string xPos, string yPos)
        {
            using (var client = new TcpClient(address, port))
            using (var stream = client.GetStream())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(ApplyOffset(zpl, xPos, yPos));
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        public static void SendZplOverTcp(string address, string zpl, int port, string xPos, string yPos)
        {
            SendZplOverRaw(address, zpl, port, xPos, yPos);
        }

        /// <summary>
        /// Stand-in for the USB printer: appends the label to printed/&lt;printerName&gt;.zpl beside the program.
        /// </summary>
        public static void SendZplUSB(string printerName, string zpl, string xPos, string yPos)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printed");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, printerName + ".zpl"), ApplyOffset(zpl, xPos, yPos));
        }

        /// <summary>
        /// When both offsets are set, puts ^LH&lt;xPos&gt;,&lt;yPos&gt; after each ^XA.
        /// </summary>
        private static string ApplyOffset(string zpl, string xPos, string yPos)
        {
            if (string.IsNullOrEmpty(xPos) || string.IsNullOrEmpty(yPos))
            {
                return zpl;
            }
            return zpl.Replace("^XA", $"^XA^LH{xPos},{yPos}");
        }
    }
}

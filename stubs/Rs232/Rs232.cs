// Replacement for the third-party Rs232 serial-port class the configurator was written against (not served).
// Port n is the device named by the appSettings key "COMn" of CALROREX.exe.config (default /dev/ttyS(n-1)).
// Mono's SerialPort cannot open a pseudo-terminal (it sets DTR, which a pty refuses), so a device that it
// cannot open, such as the RAU stand-in's pty, is opened through libc instead.
using System;
using System.Configuration;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;

namespace CALROREX
{
	public class Rs232
	{
		public enum Mode { NonOverlapped }
		public enum DataParity { Parity_None }
		public enum DataStopBit { StopBit_1 }
		public Mode WorkingMode;
		// What the last Read received, followed by zeros up to the count asked for
		public byte[] InputStream = new byte[0];
		public string InputStreamstring = "";

		private SerialPort port;
		private int fd = -1;

		[DllImport("libc")] private static extern int open(string path, int flags);
		[DllImport("libc")] private static extern int read(int fd, byte[] buffer, int count);
		[DllImport("libc")] private static extern int write(int fd, byte[] buffer, int count);
		[DllImport("libc")] private static extern int tcflush(int fd, int queue);
		[DllImport("libc")] private static extern int close(int fd);

		public bool IsOpen { get { return fd >= 0 || (port != null && port.IsOpen); } }

		public void Open(int number, int baud, int bits, DataParity parity, DataStopBit stop, int bufferSize)
		{
			string path = ConfigurationManager.AppSettings["COM" + number] ?? "/dev/ttyS" + (number - 1);
			try {
				port = new SerialPort(path, baud, Parity.None, bits, StopBits.One);
				port.Open();
			}
			catch (IOException) {
				port = null;
				fd = open(path, 0x902);   // O_RDWR | O_NOCTTY | O_NONBLOCK
				if (fd < 0)
					throw new IOException("Can't open " + path);
			}
		}

		public void ClearInputBuffer()
		{
			if (fd >= 0)
				tcflush(fd, 0);   // TCIFLUSH
			else
				port.DiscardInBuffer();
		}

		public void Write(byte[] data)
		{
			if (fd >= 0)
				write(fd, data, data.Length);
			else
				port.Write(data, 0, data.Length);
		}

		// Reads what has arrived, up to count bytes
		public int Read(int count)
		{
			InputStream = new byte[count];
			int n = fd >= 0 ? Math.Max(0, read(fd, InputStream, count))
			                : port.BytesToRead > 0 ? port.Read(InputStream, 0, Math.Min(count, port.BytesToRead)) : 0;
			InputStreamstring = Encoding.ASCII.GetString(InputStream, 0, n);
			return n;
		}

		public void Close()
		{
			if (fd >= 0)
				close(fd);
			else if (port != null)
				port.Close();
			fd = -1;
			port = null;
		}
	}
}

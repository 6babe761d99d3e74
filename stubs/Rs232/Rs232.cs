// Replacement for the third-party Rs232 serial-port class the configurator was written against (not served).
namespace CALROREX
{
	public class Rs232
	{
		public enum Mode { NonOverlapped }
		public enum DataParity { Parity_None }
		public enum DataStopBit { StopBit_1 }
		public Mode WorkingMode;
		public bool IsOpen { get { return false; } }
		public byte[] InputStream = new byte[0];
		public string InputStreamstring = "";
		public void Open(int port, int baud, int bits, DataParity parity, DataStopBit stop, int bufferSize) { }
		public void ClearInputBuffer() { }
		public void Write(byte[] data) { }
		public int Read(int count) { return 0; }
		public void Close() { }
	}
}

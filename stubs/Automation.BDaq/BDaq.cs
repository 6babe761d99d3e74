// Stand-in for Advantech's DAQ driver assembly (Automation.BDaq) and its USB-4711A board, a device that is not here.
// Only what the DLS program calls: InstantAiCtrl reads a simulated detector signal, the voltage of a photodetector under
// light scattered by particles in Brownian motion: a mean level with fluctuations that decay exponentially in time.
using System;

namespace Automation.BDaq
{
    public enum ErrorCode
    {
        Success = 0
    }

    public class DeviceInformation
    {
        public DeviceInformation(string deviceDescription)
        {
            Description = deviceDescription;
        }

        public string Description { get; set; }
    }

    public class InstantAiCtrl : IDisposable
    {
        private static readonly Random random = new Random();
        private static double fluctuation;

        public DeviceInformation SelectedDevice { get; set; }

        public ErrorCode Read(int startChannel, int channelCount, double[] dataScaled)
        {
            lock (random)
            {
                for (int i = 0; i < channelCount; i++)
                {
                    // Ornstein-Uhlenbeck step: correlation 0.99 from one sample to the next (decay time about 100 samples)
                    double gauss = Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
                    fluctuation = 0.99 * fluctuation + Math.Sqrt(1 - 0.99 * 0.99) * gauss;
                    dataScaled[i] = 2.0 + 0.3 * fluctuation;
                }
            }
            return ErrorCode.Success;
        }

        public void Dispose()
        {
        }
    }
}

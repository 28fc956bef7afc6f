/*
 * Console demo: passes the five command-line arguments to FindTheDevice and prints each found name
 * with its Bop value, both counts and the returned error string.
 */
#:project ../src/MegCal_v01.csproj
using System;

namespace MegCal_v01
{
    class Example
    {
        // Arguments: device file, Gauss, output type, operating voltage, outputs.
        static void Main(string[] args)
        {
            // Both arrays have 255 slots, which matches the largest value a byte count can hold.
            string[] deviceName = new string[255];
            float[] bop = new float[255];
            byte totalDeviceFound = 0;
            UInt16 totalFileLines = 0;
            // Fewer than five arguments throws IndexOutOfRangeException, and a non-numeric second
            // argument makes float.Parse throw FormatException.
            string errString = new FindDevice().FindTheDevice(args[0], float.Parse(args[1]), args[2], args[3], args[4],
                                                              ref deviceName, ref bop, ref totalDeviceFound, ref totalFileLines);
            for (int i = 0; i < totalDeviceFound; i++)
                Console.WriteLine(deviceName[i] + ", Bop " + bop[i]);
            Console.WriteLine("TotalDeviceFound: " + totalDeviceFound);
            Console.WriteLine("TotalFileLines: " + totalFileLines);
            Console.WriteLine("Error: " + errString);
        }
    }
}

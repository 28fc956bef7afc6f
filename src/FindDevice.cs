/*
 * Scans a comma-separated device file line by line and collects the devices whose third field,
 * read as a Bop value, is at or below the given Gauss and whose fifth to seventh fields match the
 * requested filters. Matching names and Bop values are written into caller-supplied arrays.
 * Problems are gathered into a single returned string rather than stopping the scan.
 */
using System;
using System.Globalization;
using System.IO;

namespace MegCal_v01
{
    class FindDevice
    {
        private FileStream fs;
        private StreamReader sr;
        /// <summary>
        /// Returns an empty string when the file opened and every line parsed and fit; otherwise it
        /// returns comma-separated messages.
        /// </summary>
        public string FindTheDevice(string DeviceFileName, float Gauss,
                                    string OutputType, string OperatingVoltage, string Outputs,
                                    ref string[] DeviceName, ref float[] Bop, ref byte TotalDeviceFound, ref UInt16 TotalFileLines)
        {
            string errString = "";

            // Slots that no match fills are left as "None" with Bop 0.
            for(int i = 0; i < DeviceName.Length; i++)
            {
                DeviceName[i] = "None";
                Bop[i] = 0;
            }
            try
            {
                fs = new FileStream(DeviceFileName, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs);
            }
            catch (FileNotFoundException) 
            {
                errString += "FileNotFountException (" + DeviceFileName + "), ";
            }
            // The counters are reset only when the file opened, so on a missing file they keep the
            // caller's earlier values.
            if(errString == "")
            {
                TotalDeviceFound = 0;
                TotalFileLines = 0;
                while (sr.Peek() > -1) //Peek()<--如果下一個字符存在, 回傳下一個字符, 否則回傳-1
                {
                    string tempLine = sr.ReadLine();
                    // Every line counts, skipped ones included, so error messages give true file
                    // line numbers.
                    TotalFileLines++;
                    string[] tempData = tempLine.Split(',');
                    // Lines without exactly seven comma-separated fields, or with no number in the third,
                    // are skipped and reported by their line number.
                    if(tempData.Length == 7 && float.TryParse(tempData[2], CultureInfo.InvariantCulture, out float tempBop))
                    {
                        // For example, with Gauss 50 a line with Bop 35 is tested against the
                        // filters, and one with Bop 60 is ignored silently.
                        if (Gauss >= tempBop)
                        {
                            bool found = true;
                            // A filter value of "none" matches any field.
                            if (!((OutputType == tempData[4]) || (OutputType == "none"))) found = false;
                            if (!((OperatingVoltage == tempData[5]) || (OperatingVoltage == "none"))) found = false;
                            if (!((Outputs == tempData[6]) || (Outputs == "none"))) found = false;
                            // Each match takes the next slot, in file order; with none left, or past 255, it is reported.
                            if (found && TotalDeviceFound < Math.Min(DeviceName.Length, byte.MaxValue))
                            {
                                DeviceName[TotalDeviceFound] = tempData[0];
                                Bop[TotalDeviceFound] = tempBop;
                                TotalDeviceFound++;
                            }
                            else if (found) errString += "Too many devices(line: " + TotalFileLines.ToString() + "), ";
                        }
                    }
                    else errString += "The file MagCal_device.dat content error(line: " + TotalFileLines.ToString() + "), ";
                }
                sr.Close();
            }
            return errString;
        }
    }
}

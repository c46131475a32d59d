/*
 * Reads a grid file path, latitude, longitude and altitude from the command line, then prints the
 * geoid height for that position and the altitude without and with the correction.
 */
using System;
using System.Globalization;

namespace FSXToAndroid
{
    // Example caller: GRID LATITUDE LONGITUDE ALTITUDE
    static class Program
    {
        static void Main(string[] args)
        {
            AltitudeCorrection correction = new AltitudeCorrection(args[0]);
            if (!correction.IsFileFound)
                return;
            // The invariant culture makes the dot the decimal separator whatever the machine's
            // locale.
            double latitude = double.Parse(args[1], CultureInfo.InvariantCulture);
            double longitude = double.Parse(args[2], CultureInfo.InvariantCulture);
            double altitude = double.Parse(args[3], CultureInfo.InvariantCulture);

            Console.WriteLine("Geoid height: " + correction.MathCorrection(latitude, longitude, altitude, true));
            Console.WriteLine("Uncorrected: " + correction.MathCorrection(latitude, longitude, altitude, false));
            // Only the third call sees the switch turned on.
            correction.CorrectionON_OFF = true;
            Console.WriteLine("Corrected: " + correction.MathCorrection(latitude, longitude, altitude, false));
        }
    }
}

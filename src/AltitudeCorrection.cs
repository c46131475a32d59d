/*
 * Reads a table of signed per-cell altitude offsets from a file and applies it to an ellipsoid
 * altitude, looked up on a quarter-degree grid. If reading fails, a message box is shown,
 * IsFileFound turns false and the arrays stay null. The CorrectionON_OFF setter decides whether
 * MathCorrection adds the offset.
 */
using System;
using System.Windows.Forms;

namespace FSXToAndroid
{
    class AltitudeCorrection
    {
        //Sbyte value
        byte[] alt_byte;
        sbyte[] alt_sbyte;
        //Correction on/off
        bool correctionON_OFF = false;

        bool fileFound = true;

        //ctr
        public AltitudeCorrection(string file)
        {
            try
            {
                alt_byte = System.IO.File.ReadAllBytes(file);
                alt_sbyte = new sbyte[alt_byte.Length];
                // BlockCopy copies the raw bits, so each byte is read as a signed value from -128
                // to 127.
                Buffer.BlockCopy(alt_byte, 0, alt_sbyte, 0, alt_byte.Length);
            }
            catch (Exception)
            {
                MessageBox.Show("File \"geo15.dat\" has not been finded or is damaged" + Environment.NewLine +
                                "File \"geo15.dat\" has to be located in the same folder as \"FSXToAndroid.exe\" file is");
 
                fileFound = false;
            }
        }

        //Method returns flag is file was found and open
        public bool IsFileFound
        {
            get { return fileFound; }
        }

        //Property which switches correction on or off
        public bool CorrectionON_OFF
        {
            set { correctionON_OFF = value; }
        }

        //Math altitude correction
        public double MathCorrection(double latitude, double longitude, double altitudeWGS84, bool onlyOrthometricHeight)
        {
            double altitude = 0;

            //index showing at right geoid height in file geo15.dat
            int index;

            if (latitude > 90 || latitude < -90 || longitude > 180 || longitude < -180)
                altitude = 0;
            else
            {
                // Rows of 1440 quarter-degree cells run south from latitude 90, and longitude is
                // shifted into 0..360; latitude 45, longitude -90 gives 180*1440 + 1080 = 260280.
                index = (int)(Math.Truncate((90 - latitude) * 4) * 1440);
                if (longitude < 0)
                    longitude += 360;
                index += (int)(Math.Truncate(longitude * 4));

                // 1038240 is 721 rows of 1440 cells; outside it, or outside valid coordinates, the
                // result is 0.
                if (index < 0 || index >= 1038240)
                    altitude = 0;
                else if (onlyOrthometricHeight)
                    altitude = alt_sbyte[index] * (-1);
                else
                {
                    if (correctionON_OFF)
                        altitude = Math.Round((altitudeWGS84 + alt_sbyte[index]), 1);
                    if (!correctionON_OFF)
                        altitude = Math.Round(altitudeWGS84, 1);
                }
            }

            return altitude;
        }
    }
}

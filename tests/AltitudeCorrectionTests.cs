/*
 * Tests loading and altitude correction by writing a temporary grid of zero bytes with one chosen
 * cell set, loading it, and checking what MathCorrection returns for positions that should read
 * that cell. A separate case checks that a missing file leaves the grid reported as not found.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FSXToAndroid
{
    public class AltitudeCorrectionTests
    {
        //Loads a full grid of zeros with one cell set
        static AltitudeCorrection Load(int index, byte value)
        {
            byte[] grid = new byte[1038240];
            grid[index] = value;
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, grid);
            AltitudeCorrection correction = new AltitudeCorrection(file);
            // Deleting the file right after construction shows the later calls need only the
            // loaded object.
            File.Delete(file);
            return correction;
        }

        [Fact]
        public void LoadsGrid()
        {
            Assert.True(Load(0, 0).IsFileFound);
        }

        [Fact]
        public void MissingFileShowsMessageBoxAndIsNotFound()
        {
            int closed = 0;
            // A Windows Forms timer ticks through the message loop, so it can fire while the
            // constructor is blocked on its modal message box. It closes and counts whatever forms
            // are open.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Close();
                    closed++;
                }
            };
            timer.Start();
            AltitudeCorrection correction = new AltitudeCorrection(Path.Combine(Path.GetTempPath(), "missing", "geo15.dat"));
            timer.Stop();

            Assert.True(closed > 0);
            Assert.False(correction.IsFileFound);
        }

        [Fact]
        public void CorrectsRoundedAltitudeOnlyWhenSwitchedOn()
        {
            //Cell 256360 is latitude 45.3, longitude 10.1; byte 251 is -5
            AltitudeCorrection correction = Load(256360, 251);
            // With the switch off, the altitude only comes back rounded to one decimal, so 350.14
            // gives 350.1. Switched on, the set cell shifts it to 345.1.
            Assert.Equal(350.1, correction.MathCorrection(45.3, 10.1, 350.14, false));
            correction.CorrectionON_OFF = true;
            Assert.Equal(345.1, correction.MathCorrection(45.3, 10.1, 350.14, false));
        }

        [Fact]
        public void GivesGeoidHeightAlone()
        {
            Assert.Equal(5, Load(256360, 251).MathCorrection(45.3, 10.1, 350, true));
        }

        //Out of range, the cell set is the one the position would point at
        [Theory]
        [InlineData(89.75, 0.5, 1442, 5)]
        [InlineData(90, -0.25, 1439, 5)]
        [InlineData(-90, 0, 1036800, 5)]
        [InlineData(90.1, 0, 0, 0)]
        [InlineData(-90.1, 0, 1036800, 0)]
        [InlineData(90, 181, 724, 0)]
        [InlineData(90, -181, 716, 0)]
        public void ReadsCellFromLatitude90AndLongitude0(double latitude, double longitude, int index, double expected)
        {
            Assert.Equal(expected, Load(index, 251).MathCorrection(latitude, longitude, 0, true));
        }
    }
}

/*
 * Drives the Poll form as its scan timer would. Each test writes key=value lines to a temp file
 * named in WINSCARD_READER, calls the private ReaderScanTimer_Tick by reflection, then reads
 * private labels and panels back by field name. xUnit builds a new instance per test, so each test
 * gets its own form and file, and Dispose removes both.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Poll
{
    /// <summary>
    /// Each test writes the reader file that the stand-in winscard of stubs/ plays, shows the real
    /// form (which runs its Load handler) and runs ReaderScanTimer_Tick as the timer would.
    /// </summary>
    public class PollTests : IDisposable
    {
        const string Supported = "reader=Circle CIR315 CL 0\nfirmware=CIR315 V1.05\nserial=RS001-000123\n";
        const string Mifare1K  = "atr=3B 8F 80 01 80 4F 0C A0 00 00 03 06 03 00 01 00 00 00 00 6A\nuid=04 A2 3B 91\n";

        /// <summary>
        /// GetTempFileName creates the empty file at once, so the path exists before any Tick
        /// writes to it.
        /// </summary>
        readonly string readerFile = Path.GetTempFileName();
        readonly Poll form         = new Poll();

        public PollTests()
        {
            // Field initializers run before this body, so the form already exists, but Show raises
            // Load only after the variable holds this test's path; the variable is process-wide,
            // and each test overwrites it.
            Environment.SetEnvironmentVariable("WINSCARD_READER", readerFile);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(readerFile);
        }

        void Tick(string reader)
        {
            File.WriteAllText(readerFile, reader);
            // The handler is private, so it is found by name with NonPublic. A null sender is
            // passed, and any exception it throws arrives wrapped in TargetInvocationException.
            typeof(Poll).GetMethod("ReaderScanTimer_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        T Field<T>(string name)
        {
            return (T)typeof(Poll).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        string Text(string label)
        {
            return Field<Label>(label).Text;
        }

        /// <summary>
        /// labels holds name=value pairs split on '|', and only the text after the first '=' is
        /// compared, trailing spaces included. panel names the one panel that must be visible, so
        /// an empty panel requires all four to be hidden.
        /// </summary>
        void AssertCard(string atr, string type, string panel, string labels)
        {
            Assert.Equal(atr, Text("atrValueLab"));
            Assert.Equal(type, Text("cardTypeValueLab"));
            foreach (string name in new[] { "TypeAPanel", "TypeBPanel", "FelicaPanel", "OtherPanel" })
            {
                Assert.Equal(name == panel, Field<Panel>(name).Visible);
            }
            foreach (string pair in labels.Split('|'))
            {
                Assert.Equal(pair.Split('=')[1], Text(pair.Split('=')[0]));
            }
        }

        [Fact]
        public void SupportedReaderIsShownAndOthersLeaveItBlank()
        {
            Tick(Supported);
            Assert.Equal("Circle CIR315 CL 0", Text("readerNameLab"));
            Assert.Equal("CIR315 V1.05", Text("fwVerLab"));
            Assert.Equal("RS001-000123", Text("snLab"));
            // Zero equals SCARD_S_SUCCESS.
            Assert.Equal(0, Field<int>("retcode"));

            // Both an unlisted reader name and an empty file must blank all three reader labels,
            // even after they were filled above.
            foreach (string reader in new[] { "reader=Other Reader 0\n", "" })
            {
                Tick(reader);
                Assert.Equal("", Text("readerNameLab") + Text("fwVerLab") + Text("snLab"));
            }
        }

        [Theory]
        [InlineData(Mifare1K, "MIFARE 1K", "OtherPanel", "otherUidValueLab=04 A2 3B 91 ")]
        [InlineData("atr=3B 81 80 01 80 80\nuid=04 11 22 33 44 55 66\nats=06 75 77 81 02 80\n", "ISO14443-4A", "TypeAPanel",
                    "typeAUidValueLab=04 11 22 33 44 55 66 |typeAAtsValueLab=06 75 77 81 02 80 ")]
        [InlineData("atr=3B 88 80 01 12 34 56 78 33 81 81 50 5F\nuid=11 22 33 44\n", "ISO14443-4B", "TypeBPanel",
                    "typeBUidValueLab=11 22 33 44 |typeBAdValueLab=12 34 56 78|typeBPiValueLab=33 81 81|typeBMbliValueLab=50")]
        [InlineData("atr=3B 8F 80 01 80 4F 0C A0 00 00 03 06 11 00 3B 00 00 00 00 42\nuid=01 27 00 5D 4B 0C 7A 11\npmm=03 32 4B 02 4F 49 93 FF\n",
                    "FELICA", "FelicaPanel", "felicaIdmValueLab=01 27 00 5D 4B 0C 7A 11 |felicaPmmValueLab=03 32 4B 02 4F 49 93 FF ")]
        public void PcscCardShowsItsTypeAndFields(string card, string type, string panel, string labels)
        {
            Tick(Supported + card);
            // The card text must start with its atr line: for "atr=3B 81 80 01 80 80\n..." this
            // cuts the four-character prefix and adds a space, giving "3B 81 80 01 80 80 ".
            string atr = card.Substring(4, card.IndexOf('\n') - 4) + " ";
            AssertCard(atr, type, panel, labels);
        }

        [Fact]
        public void NonPcscReaderDecodesTheAutoPollAnswerAndClearsWithNoTag()
        {
            string reader = "reader=Circle CIR215 PICC 0\nfirmware=CIR215 2.10\nserial=RS215-000001\natr=3B 8A 80 01 00 31 C1 73 C8 40 00 00 90 00 90\n";

            Tick(reader + "target=20 12 01 00 44 20 07 04 11 22 33 44 55 66 06 75 77 81 02 80\n");
            AssertCard("3B 8A 80 01 00 31 C1 73 C8 40 00 00 90 00 90 ", "ISO14443-4A", "TypeAPanel",
                       "typeAUidValueLab=04 11 22 33 44 55 66 |typeAAtsValueLab=06 75 77 81 02 80 ");

            // Without the target line the card area must clear fully: no ATR, no type, every panel
            // hidden.
            Tick(reader);
            AssertCard("", "", "", "typeAUidValueLab=");
        }

        [Fact]
        public void CardTakenAwayClearsTheCardArea()
        {
            Tick(Supported + Mifare1K);
            Assert.Equal("MIFARE 1K", Text("cardTypeValueLab"));

            Tick(Supported);
            AssertCard("", "", "", "otherUidValueLab=");
            Assert.Equal("Circle CIR315 CL 0", Text("readerNameLab"));
        }
    }
}

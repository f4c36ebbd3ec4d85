/*
 * Unit tests of how PhoneNumber packs numbers into reader memory and of how IniFile reads and
 * writes; they need no UI thread, and touching Env.Root runs Env's setup.
 */
using System.IO;
using Xunit;

namespace tFxPet2.Tests
{
    public class PhoneNumberTests
    {
        [Fact]
        public void WriteThenRead_PacksTwoCharactersABytePaddedWithSpaces()
        {
            // Eight characters fill the four bytes at offsets 1 to 4, and the rest of the 8-byte
            // slot, offsets 5 to 8, becomes 0xFF; offsets 0 and 9 stay 0. Reading back gives all
            // 16 positions, the last eight as spaces.
            byte[] buffer = new byte[10];
            PhoneNumber.write_to("+34 61#5", buffer, 1);
            Assert.Equal(new byte[] { 0, 0xA3, 0x4F, 0x61, 0xB5, 0xFF, 0xFF, 0xFF, 0xFF, 0 }, buffer);
            Assert.Equal("+34 61#5        ", PhoneNumber.read_from(buffer, 1));
        }

        [Fact]
        public void ErasedMemory_ReadsAsSpaces()
        {
            Assert.Equal(new string(' ', 16), PhoneNumber.read_from(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }, 0));
        }

        /// <summary>
        /// Index 15 still accepts a digit and index 16 refuses it, matching 16 positions per slot;
        /// # is allowed and a letter is not.
        /// </summary>
        [Theory]
        [InlineData(15, '9', true)]
        [InlineData(3, '#', true)]
        [InlineData(16, '1', false)]
        [InlineData(0, 'a', false)]
        public void ValidCharacters(int index, char c, bool valid)
        {
            Assert.Equal(valid, PhoneNumber.is_valid_char(index, c));
        }
    }

    public class IniFileTests
    {
        [Fact]
        public void MissingFileOrKey_ReadsEmpty_WritingCreatesAndReplaces()
        {
            string path = Path.Combine(Env.Root, "ini", "new", "test.ini");
            // Removing the folders as well checks that the first write creates the missing
            // directories.
            if (Directory.Exists(Path.GetDirectoryName(path))) Directory.Delete(Path.GetDirectoryName(path), true);
            IniFile ini = new IniFile(path);
            Assert.Equal("", ini.IniReadValue("General", "Serial"));

            ini.IniWriteValue("General", "Serial", "COM3");
            ini.IniWriteValue("Other", "Serial", "COM9");
            ini.IniWriteValue("General", "Cultura", "fr-FR");
            ini.IniWriteValue("General", "Serial", "/dev/ttyUSB0");

            IniFile again = new IniFile(path);
            Assert.Equal("/dev/ttyUSB0", again.IniReadValue("General", "Serial"));
            Assert.Equal("fr-FR", again.IniReadValue("General", "Cultura"));
            Assert.Equal("COM9", again.IniReadValue("Other", "Serial"));
            Assert.Equal("", again.IniReadValue("General", "Missing"));
            // Rewriting Serial replaces its line in place instead of appending, sections keep the
            // order they were first written in, and no blank lines are written.
            Assert.Equal(new[] { "[General]", "Serial=/dev/ttyUSB0", "Cultura=fr-FR", "[Other]", "Serial=COM9" }, File.ReadAllLines(path));
        }
    }
}

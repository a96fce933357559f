using Xunit;

namespace LaserProtect.Tests
{
    public class CrcTests
    {
        [Fact]
        public void CheckRecieveAcceptsOnlyAnIntactFrameOfItsCount()
        {
            ProjectSerialize ps = new ProjectSerialize();
            byte[] body = { 0xAA, 0x03, 0x03, 0x10, 0x20, 0x30 };
            byte[] crc = ps.DoCheckSum(body);
            byte[] frame = { 0xAA, 0x03, 0x03, 0x10, 0x20, 0x30, crc[0], crc[1] };
            Assert.True(ps.CheckRecieve(frame));

            byte[] changed = (byte[])frame.Clone();
            changed[4] ^= 0x01;
            Assert.False(ps.CheckRecieve(changed));

            byte[] shorter = { 0xAA, 0x03, 0x03, 0x10, 0x20, 0x30, crc[0] };
            Assert.False(ps.CheckRecieve(shorter));
        }
    }
}

/*
 * Checks the two checksum routines directly, with no device: ProjectSerialize.CheckRecieve, and
 * frmMain's private CheckData reached by reflection. Each case builds a valid frame by appending
 * the two bytes DoCheckSum returns for the body and confirms it passes. It then flips one bit or
 * changes the length and confirms that the check fails.
 */
using System.Reflection;
using Xunit;

namespace LaserProtect.Tests
{
    /// <summary>
    /// The checksum rules every device exchange rests on.
    /// </summary>
    public class CrcTests
    {
        [Fact]
        public void CheckRecieveAcceptsOnlyAnIntactFrameOfItsCount()
        {
            ProjectSerialize ps = new ProjectSerialize();
            byte[] body = { 0xAA, 0x03, 0x03, 0x10, 0x20, 0x30 };
            byte[] crc = ps.DoCheckSum(body);
            byte[] frame = { 0xAA, 0x03, 0x03, 0x10, 0x20, 0x30, crc[0], crc[1] };
            // The intact eight-byte frame passes. Flipping one bit of a body byte must fail, and
            // so must dropping the last checksum byte.
            Assert.True(ps.CheckRecieve(frame));

            byte[] changed = (byte[])frame.Clone();
            changed[4] ^= 0x01;
            Assert.False(ps.CheckRecieve(changed));

            byte[] shorter = { 0xAA, 0x03, 0x03, 0x10, 0x20, 0x30, crc[0] };
            Assert.False(ps.CheckRecieve(shorter));
        }

        [Fact]
        public void CheckDataAcceptsAReplyClosedByItsCrcOfAnyLength()
        {
            using (frmMain form = new frmMain())
            {
                // CheckData is private, so it is looked up with NonPublic and called through
                // Invoke on the form instance.
                MethodInfo checkData = typeof(frmMain).GetMethod("CheckData", BindingFlags.Instance | BindingFlags.NonPublic);
                // The handshake reply the stand-in sends, and a 136-byte information reply.
                byte[] handshake = { 0xAA, 0xBB, 0, 0, 0, 0, 0, 0 };
                byte[] info = new byte[136];
                info[0] = 0xAA;
                info[1] = 0xF0;
                info[30] = 0x4D;
                foreach (byte[] reply in new[] { handshake, info })
                {
                    // The checksum covers every byte except the last two and is written into those
                    // two. The layout is the same whether the reply is 8 bytes or 136.
                    byte[] body = new byte[reply.Length - 2];
                    System.Array.Copy(reply, body, body.Length);
                    byte[] crc = form.ps.DoCheckSum(body);
                    reply[reply.Length - 2] = crc[0];
                    reply[reply.Length - 1] = crc[1];
                    Assert.True((bool)checkData.Invoke(form, new object[] { reply }));
                    // The array is changed in place after it passes, so flipping bit 0x40 of byte
                    // 3 must turn the result to false.
                    reply[3] ^= 0x40;
                    Assert.False((bool)checkData.Invoke(form, new object[] { reply }));
                }
                // A two-byte array and an empty one must both return false rather than throw.
                Assert.False((bool)checkData.Invoke(form, new object[] { new byte[] { 0xFF, 0xFF } }));
                Assert.False((bool)checkData.Invoke(form, new object[] { new byte[0] }));
            }
        }
    }
}

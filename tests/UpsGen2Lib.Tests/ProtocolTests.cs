/*
 * Tests the library's framing over a pseudo-terminal pair: frames the library sends are read back
 * and compared byte for byte, and replies written from the device side must either update device
 * data or leave it unchanged and set the parser's error.
 */
using UpsGen2Lib.Protocols.BinaryProtocol;
using UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter;
using Xunit;

namespace UpsGen2Lib.Tests
{
    /// <summary>
    /// Framing both ways through the library's port, command handler and protocol parser.
    /// </summary>
    public class ProtocolTests
    {
        [Fact]
        public void RequestFrames_AreByteExact()
        {
            using Connection c = new Connection();

            c.Ups.cmdHandler.CMD_Get_SingleParameter(UpsParametersID_R2.UPS_PARA_SHUTDOWN_DELAY);
            // Size byte 0x03 is followed by exactly three more bytes.
            Assert.Equal(new byte[] { 0x01, 0x03, 0x07, 0x03, 0x04 }, c.ReadFrame());

            c.Ups.cmdHandler.CMD_Set_SingleParamter(new UpsParameterTransferStruct
            {
                Id = UpsParametersID_R2.UPS_PARA_SHUTDOWN_DELAY,
                isEnabled = true,
                Value = 0x1234
            });
            // Value 0x1234 is sent low byte first, as 0x34, 0x12.
            Assert.Equal(new byte[] { 0x01, 0x06, 0x07, 0x03, 0x01, 0x34, 0x12, 0x04 }, c.ReadFrame());
        }

        [Fact]
        public void Reply_AfterJunk_InTwoWrites_Decodes()
        {
            using Connection c = new Connection();

            // Two junk bytes come before the frame's start byte 0x01.
            c.Write(0xFF, 0x00, 0x01, 0x05, 0x01, 0x41);
            // The pause splits the reply across reads, so the parser must keep the partial frame.
            System.Threading.Thread.Sleep(50);
            c.Write(0xE8, 0x03, 0x04);

            // Bytes 0xE8, 0x03 read low byte first give 1000.
            Assert.True(Wait.Until(() => c.Ups.UpsiDataObj.DeviceInformation.InputVoltage == 1000));
        }

        [Fact]
        public void Reply_WithWrongEndByte_IsInvalid_AndChangesNothing()
        {
            using Connection c = new Connection();
            // The protocol is a private field, reached by reflection to read its Error.
            BinaryProtocol protocol = (BinaryProtocol)typeof(UpsGen2Lib.Upsi_2406_1208.CommandHandler.CommandHandler)
                .GetField("comPortTransferHandler", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!
                .GetValue(c.Ups.cmdHandler)!;

            // Same reply as before, but ending in 0x05 instead of 0x04.
            c.Write(0x01, 0x05, 0x01, 0x41, 0xE8, 0x03, 0x05);

            Assert.True(Wait.Until(() => protocol.Error == Errors.INVALID));
            Assert.Equal(0, c.Ups.UpsiDataObj.DeviceInformation.InputVoltage);
        }
    }
}

/*
 * Feeds hand-built byte arrays to the data objects and checks the decoded properties. The inputs
 * are parameter records, one at a time and as a block, a whole battery transfer structure, and
 * little-endian word and text registers of a battery and a charger. Each input is made by
 * BinaryProtocol.ConvertStructToBytes or written out byte by byte, so no port is involved.
 */
using System.Linq;
using System.Text;
using UpsGen2Lib.BatteryDataStructure;
using UpsGen2Lib.BatteryDataStructure.ViewModels;
using UpsGen2Lib.CommonDevices.Batteries;
using UpsGen2Lib.CommonDevices.Ltc3350;
using UpsGen2Lib.Protocols.BinaryProtocol;
using UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter;
using Xunit;

namespace UpsGen2Lib.Tests
{
    /// <summary>
    /// Decoding of reply payloads into the data objects.
    /// </summary>
    public class DataObjectTests
    {
        /// <summary>
        /// Every record shares min 1, max 600, standard 30 and enabled 1, so only the id and the
        /// value differ between calls.
        /// </summary>
        static byte[] Record(UpsParametersID_R2 id, ushort value) =>
            BinaryProtocol.ConvertStructToBytes(new UpsParameterStruct
            {
                Id = id, Min = 1, Max = 600, stdValue = 30, isEnabled = 1, Value = value
            });

        [Fact]
        public void UpsParameters_TakeOneRecord_AndABlock_AndIgnoreAWrongLength()
        {
            UpsParameters parameters = new UpsParameters();

            parameters.WriteSingleParameterFromBinary(Record(UpsParametersID_R2.UPS_PARA_SHUTDOWN_DELAY, 120));
            Assert.Equal(120, parameters.Shutdown_Delay.Value);
            Assert.Equal(600, parameters.Shutdown_Delay.Max);
            Assert.True(parameters.Shutdown_Delay.IsEnabled);

            // A block of three records whose third is cut to 5 bytes. The two whole records must
            // still be taken, and nothing is asserted about the cut one.
            parameters.WriteAllParamterFromBinary(Record(UpsParametersID_R2.UPS_PARA_LOAD_SENSOR, 5)
                .Concat(Record(UpsParametersID_R2.UPS_PARA_MODBUS_BYTE_ORDER, 7))
                .Concat(Record(UpsParametersID_R2.UPS_PARA_MODBUS_ADDRESS, 9)[..5]).ToArray());
            Assert.Equal(5, parameters.Load_Sensor.Value);
            Assert.Equal(7, parameters.MODBUS_Byte_Order.Value);

            // A record cut to 9 bytes is refused, so Shutdown_Delay keeps the 120 written above.
            parameters.WriteSingleParameterFromBinary(Record(UpsParametersID_R2.UPS_PARA_SHUTDOWN_DELAY, 99)[..9]);
            Assert.Equal(120, parameters.Shutdown_Delay.Value);
        }

        [Fact]
        public void BatteryAllData_FillsEveryView_FromATransferStructure()
        {
            BatteryTransferStructure battery = new BatteryTransferStructure();
            battery.Info.ManufacturerName = "ACME";
            battery.Info.Version_Data = 3;
            battery.Limits.NominalVoltage = 70000;
            battery.Limits.MinChargeTemperature = -10;
            // Two flags combined with |. The view must report exactly these two as true, and the
            // others checked below as false.
            battery.Limits.Features = BatteryFeatures.HAS_TEMP_SENSOR | BatteryFeatures.Feature8;
            battery.Table.Voltage_100 = 13800;
            battery.Table.Peukert_5 = 1.25f;
            // A negative counter checks that signed fields keep their sign through the bytes.
            battery.Counters.SumOfTemperatures = -40;

            BatteryAllData data = new BatteryAllData();
            data.SetFieldsFromByteArray(BinaryProtocol.ConvertStructToBytes(battery));

            Assert.Equal("ACME", data.Info.ManufacturerName);
            Assert.Equal(3, data.Info.Version_Data);
            Assert.Equal(70000u, data.LimitValues.NominalVoltage);
            Assert.Equal(-10, data.LimitValues.MinChargeTemperature);
            Assert.Equal(13800, data.VoltageTable.Voltage_100);
            Assert.Equal(1.25f, data.PeukertTable.Peukert_5);
            Assert.Equal(-40, data.Counters.SumOfTemperatures);
            Assert.True(data.Features.HasTempSensor && data.Features.Feature8);
            Assert.False(data.Features.HasBatteryActivation || data.Features.Feature7);
        }

        [Fact]
        public void StdSBS_And_LTC3350_DecodeWordAndTextRegisters()
        {
            StdSBS battery = new StdSBS();
            // Little-endian 0x18, 0xFC is 0xFC18, which as a signed 16-bit word is 64536 − 65536 =
            // −1000.
            byte[] current = { 0x18, 0xFC };
            battery.ValueHandler(StdSBSRegisters.Current, ref current);
            Assert.Equal(-1000, battery.Current);
            // The trailing NUL bytes must be dropped for the name to compare equal to LiFePO4.
            byte[] name = Encoding.ASCII.GetBytes("LiFePO4\0\0");
            battery.ValueHandler(StdSBSRegisters.DeviceName, ref name);
            Assert.Equal("LiFePO4", battery.DeviceName);

            LTC3350 charger = new LTC3350();
            // 0x34, 0x12 read low byte first gives 0x1234.
            byte[] vcap = { 0x34, 0x12 };
            charger.ValueHandler(Ltc3350Registers.VCAP_VOLTAGE_VALUE, ref vcap);
            Assert.Equal(0x1234, charger.MeasuredVcapVoltage);
        }
    }
}

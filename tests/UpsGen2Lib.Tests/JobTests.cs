using System;
using System.Linq;
using System.Threading;
using UpsGen2Lib.BatteryDataStructure;
using UpsGen2Lib.CommonDevices.Batteries;
using UpsGen2Lib.CommonDevices.Ltc3350;
using UpsGen2Lib.Protocols.BinaryProtocol;
using UpsGen2Lib.Upsi_2406_1208.CommandHandler;
using UpsGen2Lib.Upsi_2406_1208.DataObjects;
using UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter;
using Xunit;

namespace UpsGen2Lib.Tests
{
    /// <summary>
    /// The library's jobs, each through Upsi_2406_1208 and its CommandHandler against the device
    /// stand-in on a pseudo-terminal pair.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void ConnectVcom_WithoutName_FindsNoDeviceHere()
        {
            Upsi_2406_1208.Upsi_2406_1208 ups = new Upsi_2406_1208.Upsi_2406_1208();

            // Without a port name, no device is found on this machine.
            ups.ConnectVcom();

            Assert.False(ups.VcomFound);
            Assert.False(ups.UpsiDataObj.DeviceInformation.IsConnected);
        }

        [Fact]
        public void ConnectVcom_And_ConnectRS232_OpenTheNamedPort()
        {
            using PtyPair pair = new PtyPair();
            Upsi_2406_1208.Upsi_2406_1208 ups = new Upsi_2406_1208.Upsi_2406_1208();

            ups.ConnectRS232(pair.LibraryEnd);
            Assert.True(ups.UpsiDataObj.DeviceInformation.IsConnected);
            Assert.Equal(pair.LibraryEnd, ups.UpsiDataObj.DeviceInformation.SerialPort);
            ups.DiconnectPort();

            // The same port can be opened again after DiconnectPort, by either connect call.
            ups.ConnectVcom(pair.LibraryEnd);
            Assert.True(ups.VcomFound && ups.UpsiDataObj.DeviceInformation.IsConnected);
            Assert.Equal(pair.LibraryEnd, ups.UpsiDataObj.DeviceInformation.SerialPort);
            ups.DiconnectPort();

            Assert.Throws<ArgumentException>(() => ups.ConnectRS232(""));
        }

        [Fact]
        public void DiconnectPort_ClosesIt()
        {
            using Connection c = new Connection(standIn: true);

            c.Ups.DiconnectPort();

            Assert.False(c.Ups.UpsiDataObj.DeviceInformation.IsConnected);
            Assert.False(c.Ups.SerialPort.IsOpen);
        }

        [Fact]
        public void StartTransfer_FillsInformation_Parameters_AndBothPolls()
        {
            using Connection c = new Connection(standIn: true);
            Upsi_DataObjects data = c.Ups.UpsiDataObj;
            DeviceInformations info = data.DeviceInformation;

            c.Ups.StartTransfer();

            // Waiting on ComModulId and on a parameter maximum makes sure both the information
            // replies and the parameter block have arrived before the texts and limits are
            // compared.
            Assert.True(Wait.Until(() => info.ComModulId == 2 && data.UpsParamter.MODBUS_Byte_Order.Max == 1));
            Assert.Equal(("UPSI-2406", "2.4.1", "LiFePO4 12V 7Ah", "1208-B"),
                         (info.ProductName, info.FirmwareVersion, info.BatteryName, info.HwVersion));
            Assert.Equal(247, data.UpsParamter.MODBUS_Address.Max);
            Assert.Equal(1, data.UpsParamter.RS232_StaticSignal.Max);

            // BatteryA_SystemPresent shows that the service poll has been answered; the measured
            // values are compared after it.
            Assert.True(Wait.Until(() => data.UpsService.BatteryA_SystemPresent));
            Assert.True(info.IsOutputEnabled);
            Assert.Equal(new[] { 24000, 500, 12000, 300, 13108, 200, 25, 42, 95, 100, 45, 0 },
                         new int[] { info.InputVoltage, info.InputCurrent, info.OutputVoltage, info.OutputCurrent,
                                 info.BatteryVoltage, info.BatteryCurrent, info.BatteryTemperature, info.BatteryCycles,
                                 info.BatterySoc, info.BatterySoh, info.CpuTemperature, info.UpsErrorCode });

            // The ADC poll moves to its next channel on each call and cycles through four. Four
            // calls therefore cover CPU temperature, output current, input voltage and analog
            // read, which are all checked below.
            for (int i = 0; i < 4; i++)
                c.Ups.cmdHandler.SendCmd_10_SecondIntervall();

            Assert.True(Wait.Until(() => data.Adc.CpuTemperature == 45 && data.LTC3350.VcapVoltageReferencDacSetting == 0x3F &&
                                         data.UpsService.UpsLoaderEnable));
            Assert.Equal((300, 24000, 1000), (data.Adc.OutputCurrent, data.Adc.InputVoltage, data.Adc.AnalogReadVoltage));
            Assert.Equal(10, data.LTC3350.CapacitanceAndEsrMeasPeriod);
            Assert.True(data.UpsService.UpsOutputEnable);
        }

        [Fact]
        public void ServiceCommands_SendTheirFrames_AndTheRepliesUpdateUpsService()
        {
            using Connection c = new Connection(standIn: true);

            c.Ups.cmdHandler.CMD_Set_UpsOutput(true);
            c.Ups.cmdHandler.CMD_Set_UpsCharger(true);
            c.Ups.cmdHandler.CMD_Set_BatteryPresent(true);

            // Each frame has size 04 for one data byte, with index 06 and commands 0x13, 0x14 and
            // 0x11. One frame carries FF as its data byte and the other two carry 01.
            Assert.True(c.Received("01040613FF04"));
            Assert.True(c.Received("010406140104"));
            Assert.True(c.Received("010406110104"));
            Assert.True(Wait.Until(() => c.Ups.UpsiDataObj.UpsService.BatteryA_SystemPresent));
            Assert.True(c.Ups.UpsiDataObj.UpsService.UpsOutputEnable);
            Assert.True(c.Ups.UpsiDataObj.UpsService.UpsLoaderEnable);
        }

        [Fact]
        public void Parameters_AreRead_Set_AndReadBack()
        {
            using Connection c = new Connection(standIn: true);
            UpsParameters parameters = c.Ups.UpsiDataObj.UpsParamter;

            c.Ups.cmdHandler.CMD_Get_AllParameters();
            Assert.True(Wait.Until(() => parameters.MODBUS_Byte_Order.Max == 1));

            c.Ups.cmdHandler.CMD_Set_SingleParamter(new UpsParameterTransferStruct
            {
                Id = UpsParametersID_R2.UPS_PARA_SHUTDOWN_DELAY, isEnabled = false, Value = 300
            });
            Assert.True(Wait.Until(() => parameters.Shutdown_Delay.Value == 300));
            // Clearing the local value first means the wait below can only pass on the device's
            // reply to the read.
            parameters.Shutdown_Delay.Value = 0;
            c.Ups.cmdHandler.CMD_Get_SingleParameter(UpsParametersID_R2.UPS_PARA_SHUTDOWN_DELAY);
            Assert.True(Wait.Until(() => parameters.Shutdown_Delay.Value == 300));
            Assert.False(parameters.Shutdown_Delay.IsEnabled);

            int sent = c.Frames.Count;
            // Neither the unused id nor the list-size id may produce a frame, so after 300 ms the
            // recorded frame count must not have grown.
            c.Ups.cmdHandler.CMD_Set_SingleParamter(new UpsParameterTransferStruct { Id = UpsParametersID_R2.UPS_PARA_DUMMY_NOT_USE });
            c.Ups.cmdHandler.CMD_Set_SingleParamter(new UpsParameterTransferStruct { Id = UpsParametersID_R2.UPS_PARA_SIZE_OF_LIST });
            Thread.Sleep(300);
            Assert.Equal(sent, c.Frames.Count);
        }

        [Fact]
        public void StandardParameterValues_AreRestored()
        {
            using Connection c = new Connection(standIn: true);
            UpsParameters parameters = c.Ups.UpsiDataObj.UpsParamter;
            c.Ups.cmdHandler.CMD_Set_SingleParamter(new UpsParameterTransferStruct
            {
                Id = UpsParametersID_R2.UPS_PARA_SHUTDOWN_DELAY, isEnabled = true, Value = 300
            });
            Assert.True(Wait.Until(() => parameters.Shutdown_Delay.Value == 300));

            c.Ups.cmdHandler.CMD_Set_StandardParameterValues();
            c.Ups.cmdHandler.CMD_Get_AllParameters();

            Assert.True(c.Received("0103017A04"));
            Assert.True(Wait.Until(() => parameters.Shutdown_Delay.Value == 120));
        }

        [Fact]
        public void FlashMode_HwAndSn_AndBatteryDataFromI2C_SendExactFrames()
        {
            using Connection c = new Connection(standIn: true);

            c.Ups.cmdHandler.CMD_Set_FirmwareFlashMode();
            c.Ups.cmdHandler.CMD_Set_HwAndSn("HW1", "SN12");
            c.Ups.cmdHandler.CMD_Get_BatteryDataFromI2C(0x16, 0x0D00);

            // Flash mode is command 0x28 on the service index with no data, so the size is 03.
            Assert.True(c.Received("0103062804"));
            Assert.True(c.Received("01190623" + "485731000000000000" + "534E3132000000000000000000" + "04"));
            // Size 06 for three data bytes: the 0x16 address, then 0x0D00 low byte first as 00 0D.
            Assert.True(c.Received("0106062616000D04"));
        }

        [Fact]
        public void BatteryData_IsWrittenToTheEeprom_AndReadBack()
        {
            using Connection c = new Connection(standIn: true);
            var source = new BatteryDataStructure.ViewModels.BatteryAllData();
            source.Info.BatteryName = "LiFePO4 12V";
            source.LimitValues.NominalCapacity = 7000;
            source.Features.HasBatteryActivation = true;
            source.VoltageTable.Voltage_50 = 12800;
            source.PeukertTable.Peukert_1 = 1.1f;
            source.Counters.OperatingTimeInSeconds = 3600;

            BatteryTransferStructure battery = new BatteryTransferStructure
            {
                Info = source.Info.GetDataAsStructure(),
                Limits = source.LimitValues.GetDataAsStructure_V3(),
                Table = source.VoltageTable.GetTableAsStructure(),
                Counters = source.Counters.GetDataAsStructure()
            };
            battery.Limits.Features = source.Features.GetFeatures();
            BatteryPeukertVoltageTableStructure peukert = source.PeukertTable.GetTableStructure();
            battery.Table.Peukert_1 = peukert.Peukert_1;

            BatteryDataStructure.ViewModels.BatteryAllData eeprom = c.Ups.UpsiDataObj.EEPromBatteryData;
            eeprom.Status_WriteEEPROM = 0xFF;
            c.Ups.cmdHandler.CMD_Set_BatteryDataToEEPROM(BinaryProtocol.ConvertStructToBytes(battery));
            Assert.True(Wait.Until(() => eeprom.Status_WriteEEPROM == 0));

            c.Ups.cmdHandler.CMD_Get_BatteryDataFromUPS();
            Assert.True(Wait.Until(() => eeprom.Info.BatteryName == "LiFePO4 12V"));
            Assert.Equal(7000u, eeprom.LimitValues.NominalCapacity);
            Assert.True(eeprom.Features.HasBatteryActivation);
            Assert.Equal(12800, eeprom.VoltageTable.Voltage_50);
            Assert.Equal(1.1f, eeprom.PeukertTable.Peukert_1);
            Assert.Equal(3600u, eeprom.Counters.OperatingTimeInSeconds);

            Assert.Throws<ArgumentNullException>(() => c.Ups.cmdHandler.CMD_Set_BatteryDataToEEPROM(null!));
            // A 251-byte array is already over the accepted length.
            Assert.Throws<ArgumentOutOfRangeException>(() => c.Ups.cmdHandler.CMD_Set_BatteryDataToEEPROM(new byte[251]));
        }

        [Fact]
        public void CommandToUps_ReadsBatteryA_AndLtc3350Registers()
        {
            using Connection c = new Connection(standIn: true);

            // The second argument is the register address. The replies land in Battery_A and
            // LTC3350 and are decoded as in DataObjectTests.
            c.Ups.cmdHandler.CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_BatteryAIndex, (byte)StdSBSRegisters.Voltage);
            c.Ups.cmdHandler.CMD_Send_CommandToUps(UpsCmdDeviceIndex.Cmd_Ltc3350Index, (byte)Ltc3350Registers.VIN_VOLTAGE_VALUE);

            Assert.True(Wait.Until(() => c.Ups.UpsiDataObj.Battery_A.Voltage == 13108));
            Assert.True(Wait.Until(() => c.Ups.UpsiDataObj.LTC3350.MeasuredVinVoltage == 0x5D00));
        }
    }

    public class StopTransferTests
    {
        [Fact]
        public void StopTransfer_StopsBothPolls()
        {
            using Connection c = new Connection(standIn: true);
            c.Ups.StartTransfer();
            Assert.True(Wait.Until(() => c.Ups.UpsiDataObj.UpsService.BatteryA_SystemPresent));

            c.Ups.StopTransfer();
            // The pause lets frames already in flight arrive before the count is taken.
            Thread.Sleep(300);
            int sent = c.Frames.Count;
            // A poll still running would add frames during this ten-second wait, so an equal count
            // shows that both polls have stopped.
            Thread.Sleep(10000);

            Assert.Equal(sent, c.Frames.Count);
        }
    }
}

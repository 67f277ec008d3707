// The library's example: connects to the UPS, polls it for a few seconds and prints what arrived.
// Usage: dotnet run --project examples/UpsMonitor -- [port]
// Without a port it searches for the UPS by its USB vendor/product id.
using System;
using System.Reflection;
using System.Threading;
using UpsGen2Lib.Upsi_2406_1208;
using UpsGen2Lib.Upsi_2406_1208.DataObjects;
using UpsGen2Lib.Upsi_2406_1208.DataObjects.UpsParameter;

// Runs the calls in a fixed order: ConnectVcom, Init and StartTransfer, a three-second wait, the
// printout from the data object, then StopTransfer before DiconnectPort. The printed values are
// whatever the transfer filled in during the wait, and exit code 1 means no port was found or the
// port did not open.
Upsi_2406_1208 ups = new Upsi_2406_1208();
ups.ConnectVcom(args.Length > 0 ? args[0] : null);
// VcomFound and IsConnected are separate checks: the first fails when no port was chosen, the
// second when the chosen port did not open.
if (!ups.VcomFound)
{
    Console.WriteLine("No UPS found by its USB vendor/product id; give its port.");
    return 1;
}
DeviceInformations info = ups.UpsiDataObj.DeviceInformation;
if (!info.IsConnected)
{
    Console.WriteLine("Could not open the port.");
    return 1;
}

ups.Init();
ups.StartTransfer();
Thread.Sleep(3000);

Console.WriteLine($"{info.ProductName} on {info.SerialPort}: firmware {info.FirmwareVersion}, hardware {info.HwVersion}, COM module {info.ComModulId}");
Console.WriteLine($"Input:   {info.InputVoltage} mV, {info.InputCurrent} mA");
Console.WriteLine($"Output:  {(info.IsOutputEnabled ? "on" : "off")}, {info.OutputVoltage} mV, {info.OutputCurrent} mA");
Console.WriteLine($"Battery: {info.BatteryName}, {info.BatteryVoltage} mV, {info.BatteryCurrent} mA, SoC {info.BatterySoc} %, SoH {info.BatterySoh} %, " +
                  $"{info.BatteryCycles} cycles, {info.BatteryTemperature} °C, present: {ups.UpsiDataObj.UpsService.BatteryA_SystemPresent}");
Console.WriteLine($"CPU:     {info.CpuTemperature} °C, error code {info.UpsErrorCode}");
Console.WriteLine("Parameters:");
// Reflection walks each public field of UpsParameters; each must hold an UpsParameterObj for the
// cast, and its name, padded to 22 characters, labels the line.
foreach (FieldInfo field in typeof(UpsParameters).GetFields())
{
    UpsParameterObj parameter = (UpsParameterObj)field.GetValue(ups.UpsiDataObj.UpsParamter);
    Console.WriteLine($"  {field.Name,-22} {parameter.Value,5} ({parameter.Min}..{parameter.Max}, standard {parameter.StdValue}{(parameter.IsEnabled ? "" : ", disabled")})");
}

ups.StopTransfer();
ups.DiconnectPort();
return 0;
